/*
 * Moves a fire projectile each frame by its velocity times CSNinja.adjustDeltaTime. It is
 * destroyed below local y -200. When it hits an enemy, the enemy is destroyed and turned into
 * energy through the ninja.
 */
using UnityEngine;

public class CSFire : MonoBehaviour {
	public float flXvalue;		// 飞行方向
	public float flYvalue;		// 飞行方向
	Transform myTrans;
	public Transform TrNinja;
	public Transform TrFire;
	
	void Start () {
		myTrans = transform;
	}
	
	void Update () {
		myTrans.position = myTrans.position + new Vector3(flXvalue * CSNinja.adjustDeltaTime, flYvalue * CSNinja.adjustDeltaTime, 0);
		
		if(myTrans.localPosition.y < -200){
			Destroy(this.gameObject);
		} 
	}
	
	void OnTriggerEnter(Collider collider) {
		// Tags must contain "enemy" but not "ninja".
		if(collider.tag.Contains("enemy") && !collider.tag.Contains("ninja")){
			if(collider.gameObject.activeSelf){
				collider.gameObject.SendMessage("DestroySelf");
			}
			
			// Small enemies pass false to EnemyTurnToEnergy; anything else passes true.
			if(PublicHolder.Instance.GlobalData.AllSmallEnemys.Contains(collider.gameObject)){
				TrNinja.GetComponent<CSNinja>().EnemyTurnToEnergy(transform.position, 3, false);
			} else {
				TrNinja.GetComponent<CSNinja>().EnemyTurnToEnergy(transform.position, 3, true); // boss is true
			}
		}
	}
	
	
}
