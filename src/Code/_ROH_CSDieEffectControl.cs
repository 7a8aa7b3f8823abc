/*
 * On Start, spawns one of two death effects under this object at its origin, and picks the second
 * one when CSNinja.singleNinja.CheckIfBaifaInSkill() returns true.
 */
using UnityEngine;

public class CSDieEffectControl : MonoBehaviour {

	public GameObject ObjDieEffect_Normal;//死亡特效-正常
	public GameObject ObjDieEffect_Baifa;//死亡特效-拜發

	void Start () {

		GameObject objEffect=null;

		if(CSNinja.singleNinja.CheckIfBaifaInSkill()==false)
		{
			objEffect=(GameObject)Instantiate(ObjDieEffect_Normal);
		}
		else
		{
			objEffect=(GameObject)Instantiate(ObjDieEffect_Baifa);
		}

		objEffect.transform.parent=this.transform;
		objEffect.transform.localPosition=Vector3.zero;
	}

}
