/*
 * Spawns two blade-attack effects as children, 0.1 seconds apart, and destroys itself and them at
 * 0.3 seconds.
 */
using UnityEngine;

public class CSEnemy_SpiderAttack : MonoBehaviour {
	public GameObject bladeAttack;
	public int iRotate;

	// Use this for initialization
	void Start () {
		if(iRotate==1)
		{
			BladeAttack();
			Invoke("BladeAttack",0.1f);
		}
		else
		{
			Invoke("BladeAttack",0.1f);
			Invoke("BladeAttack",0.2f);
		}
		Invoke("DestroySelf",0.3f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void BladeAttack()
	{
		GameObject mO=Instantiate(bladeAttack,transform.position,Quaternion.Euler(0,0,Random.Range(0,360))) as GameObject;
		
		
		//新蜘蛛 和  右边刀的 蜘蛛的角度调整
		if(iRotate>=1)
		{
			iRotate++;
			if(iRotate==2)
			{
				mO.transform.localEulerAngles = new Vector3 (0,0,60);
			}
			else
			{
				mO.transform.localEulerAngles = new Vector3 (0,0,120);
				
				//右边刀的蜘蛛特效速度调整
				mO.transform.FindChild("RipSparks").particleEmitter.maxSize=30;
				mO.transform.FindChild("RipSparks").particleEmitter.minSize=30;
			}
		}
		
		mO.transform.parent=transform;
	}
	
	void DestroySelf()
	{
		Destroy(gameObject);
	}
}
