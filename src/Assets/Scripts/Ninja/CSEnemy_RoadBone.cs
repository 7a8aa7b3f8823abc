/*
 * Moves a bone obstacle on the road. Start shows its decoration, places it and registers it in
 * AllEnemys. Update scrolls it and, while isFalling is set, drops and spins it. A blade above it
 * sets isFalling when that blade leaves, and the bone leaves the list through RemoveFromList,
 * DestroySelf or OnDestroy.
 */
using UnityEngine;

public class CSEnemy_RoadBone : MonoBehaviour {
	Transform myTrans;
	public GameObject dieEffect;
	
	public Transform TrFallPoint;

	public float Height;
	public int Rotation;

	//1沙子    2杂草
	public int DecorateType;
	public Transform[] TrDecorate;//0,1 杂草周围沙子    2,3石头周围沙子

	public bool isFalling;

	public Transform TrFollowTarget;
	public float disgap;
	
	// Use this for initialization
	void Start () {
		
		// Types 1 and 2 enable TrDecorate[0] or TrDecorate[1]; any other value shows neither.
		if(DecorateType==1 || DecorateType==2)
		{
			TrDecorate[DecorateType-1].renderer.enabled=true;
		}
		
		myTrans = transform;
		
		// Only a bone placed beside a follow target stays put; without one it starts falling at
		// once.
		if(TrFollowTarget!=null && !TrFollowTarget.name.Contains("TrLastTarget"))
		{
			myTrans.position=new Vector3(TrFollowTarget.transform.position.x+disgap,Height,myTrans.position.z);
			isFalling=false;
		}
		else
		{
			myTrans.position=new Vector3(myTrans.position.x,Height,myTrans.position.z);
			isFalling=true;
		}
		myTrans.localEulerAngles = new Vector3(myTrans.localEulerAngles.x,myTrans.localEulerAngles.y,Rotation);

		PublicHolder.Instance.GlobalData.AllEnemys.Add(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if(PublicHolder.Instance.GlobalData==null)
			return;
		if(PublicHolder.Instance.GlobalData.theGameState==GameState.Gaming)
		{
			// Same fall-point motion as the blades, so a bone and the blade on it move together.
			if(TrFallPoint!=null)
			{
				if(myTrans.position.x>TrFallPoint.position.x)
				{
					myTrans.position +=Vector3.right*CSNinja.adjustDeltaTime*(100-PublicHolder.Instance.GlobalData.flBaseMoveRate*PublicHolder.Instance.GlobalData.flmoveRate);
				}
				else
				{
					myTrans.position += new Vector3((100-PublicHolder.Instance.GlobalData.flBaseMoveRate*PublicHolder.Instance.GlobalData.flmoveRate)*CSNinja.adjustDeltaTime, -100 * CSNinja.adjustDeltaTime, 0f);
				}
			}
			if(isFalling)
			{
				// Falling adds 100 units per second downward and 500 degrees per second of spin,
				// on top of the fall-point sinking.
				myTrans.position+=new Vector3(0,-100*CSNinja.adjustDeltaTime,0);
				myTrans.localEulerAngles += new Vector3(0,0,CSNinja.adjustDeltaTime*500f);
			}
			if(myTrans.position.x<Camera.mainCamera.transform.position.x-300)
			{
				RemoveFromList();
			}
		}
		if(PublicHolder.Instance.GlobalData.theGameState==0)
		{
			RemoveFromList();
		}
	}
	
	void DestroySelf()
	{
		Instantiate(dieEffect,transform.position,Quaternion.identity);
		if(PublicHolder.Instance.GlobalData.AllEnemys.Contains(gameObject))
		{
			PublicHolder.Instance.GlobalData.AllEnemys.Remove(gameObject);
		}
		CSAudioControl.singleAudio.PlayEnemyDead();
		Destroy(gameObject);
	}
	
	void RemoveFromList()
	{
		if(PublicHolder.Instance.GlobalData.AllEnemys.Contains(gameObject))
		{
			PublicHolder.Instance.GlobalData.AllEnemys.Remove(gameObject);
		}
		Destroy(gameObject);
	}

	void OnDestroy()
	{
		if(PublicHolder.Instance.GlobalData)
			if(PublicHolder.Instance.GlobalData.AllEnemys.Contains(gameObject))
				PublicHolder.Instance.GlobalData.AllEnemys.Remove(gameObject);
	}
}
