/*
 * Shows a floating score popup for a defeated enemy. It pins itself to the main camera and spawns
 * the sprite prefab that matches iScoreAdd as its child. It then rises, springs in scale, fades
 * the sprite to transparent and destroys itself. All of this happens in Start; nothing runs per
 * frame.
 */
using UnityEngine;

public class CSEnemyToScore : MonoBehaviour
{
	public int iScoreAdd=100;
	
	public bool isSiguiFire;
	public GameObject[] ObjScore;
	public GameObject ObjBlue200;
	
	void Start ()
	{
		// Parenting to the camera puts the clamp below in camera-local units, keeping the popup
		// within ±170 by ±100 of the view centre. For example, a hit at local (250, -130) ends at
		// (170, -100, 150).
		transform.parent=Camera.mainCamera.transform;
		float mY=transform.localPosition.y;
		float mX=transform.localPosition.x;
		if(mY>100)
		{
			mY=100;
		}
		else if(mY<-100)
		{
			mY=-100;
		}
		if(mX>170)
		{
			mX=170;
		}
		else if(mX<-170)
		{
			mX=-170;
		}
		transform.localPosition = new Vector3(mX,mY,150);
		GameObject mO=null;
		// Listed values pick fixed slots, and any other value, such as 50, falls to ObjScore[1].
		// The 750 case needs ObjScore to hold at least twelve entries.
		switch(iScoreAdd)
		{
			case 10:mO=(GameObject)Instantiate(ObjScore[0]);
				break;
			case 200:
				if(isSiguiFire)
				{
					mO=(GameObject)Instantiate(ObjBlue200);
				}
				else
				{
					mO=(GameObject)Instantiate(ObjScore[2]);
				}
				break;
			case 300:
				if(PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName==NinjaName.Baifa && PublicHolder.Instance.GlobalData.isPauseCollectSkill && !CSNinja.isChangingBG)
				{
					mO=(GameObject)Instantiate(ObjScore[9]);//小白发的fever
				}
				else
				{
					mO=(GameObject)Instantiate(ObjScore[3]);
				}
				break;
			case 400:mO=(GameObject)Instantiate(ObjScore[4]);
				break;
			case 500:mO=(GameObject)Instantiate(ObjScore[5]);
				break;
			case 600:mO=(GameObject)Instantiate(ObjScore[6]);
				break;
			case 1000:mO=(GameObject)Instantiate(ObjScore[7]);
				break;
			//山-海  特殊调整 res 208,246
			case 150:mO=(GameObject)Instantiate(ObjScore[8]);
				break;
			case 450:mO=(GameObject)Instantiate(ObjScore[10]);
				break;
			case 750:mO=(GameObject)Instantiate(ObjScore[11]);
				break;
				
			default:mO=(GameObject)Instantiate(ObjScore[1]);
				break;
		}
		mO.transform.parent=transform;
		mO.transform.localPosition=Vector3.zero;
		mO.transform.localScale=Vector3.one;
		iTween.MoveTo (this.gameObject, iTween.Hash("y",this.transform.position.y+20, "time",0.5f,"islocal",true));
		iTween.ScaleTo(this.gameObject,iTween.Hash("scale",Vector3.one,"time",0.5f,"islocal",true,"easetype", iTween.EaseType.spring));
		
		// Value 10 gets its own fade timings and a 2-second life instead of 0.8 seconds.
		if(iScoreAdd==10)
		{
			BanPackedSpriteColorTo.Begin(mO,1.0f,new Color(1,1,1,0),1f);
			Destroy(gameObject,2.0f);
		}
		else
		{
			BanPackedSpriteColorTo.Begin(mO,0.3f,new Color(1,1,1,0),0.5f);
			Destroy(gameObject,0.8f);
		}
	}
	
	void DestroySelf()
	{
		Destroy(gameObject);
	}
}
