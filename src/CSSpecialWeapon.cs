/*
 * Moves a projectile that, while isSpecial, waits flTimeToMove before it starts moving. It then
 * steps by moveDir times factor every frame, destroys "enemy_dart" objects it touches, and
 * destroys itself after 2 seconds.
 */
using UnityEngine;

/// <summary>
/// 特殊武器
/// </summary>
public class CSSpecialWeapon : MonoBehaviour {
	
	public Vector3 moveDir;
	Transform myTrans;
	public bool isSpecial;
	public float flTimeToMove;
	public bool isDestroyWhenCollide;
	
	public float factor = 15f;
	// Use this for initialization
	void Start () {
		myTrans = transform;
        Destroy(gameObject, 2f);
	}
	
	// Update is called once per frame
	void Update () {
		if(isSpecial){
			flTimeToMove -= CSNinja.adjustDeltaTime;
			if(flTimeToMove<0){
				isSpecial = false;
			}
		}else{
			// The step is per frame and not scaled by time: moveDir (1,0) with factor 15 moves 15
			// units each frame. z is kept.
			myTrans.localPosition = new Vector3(myTrans.localPosition.x+moveDir.x*factor,
				myTrans.localPosition.y+moveDir.y*factor,
				myTrans.localPosition.z);
		}
	}
	
	void OnTriggerEnter(Collider colider){
		if(colider.tag == "enemy_dart"){
			Destroy(colider.gameObject);
			// When false, the weapon passes through and can clear several darts.
			if(isDestroyWhenCollide){
				Destroy(gameObject);
			}
		}
	}
}
