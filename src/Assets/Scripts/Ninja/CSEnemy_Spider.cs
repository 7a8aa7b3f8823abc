/*
 * Drops a spider enemy from above on a sine curve once it nears the screen. It also scrolls the
 * spider with the road, plays a jump sound once and removes it off screen, keeping it in
 * AllSmallEnemys meanwhile.
 */
using UnityEngine;

public class CSEnemy_Spider : MonoBehaviour {
	Transform myTrans;
	public bool isRandom;
	public int Height;
	float speed;
	int targetSpeed;
	bool isDown,isUp;
	public bool isOnFire;
	public GameObject dieEffect;
	public float angle;
	int downDis;
	public Transform TrFollowTarget;
	public float disgap;
	public byte bTag=0;

	bool isPlaySound;

	// Use this for initialization
	void Start () {
		myTrans = transform;
		if(Height==0)
		{
			Height =Random.Range(-80,50);
		}
		if(TrFollowTarget!=null && !TrFollowTarget.name.Contains("TrLastTarget"))
		{
			myTrans.position=new Vector3(TrFollowTarget.transform.position.x+disgap,180,0);
		}
		else
		{
			myTrans.position=new Vector3(myTrans.position.x,120,0);
		}
		// Drop depth from y 180 to the target Height, which defaults to a value from -80 to 49.
		downDis=180-Height;

		angle=0;

		PublicHolder.Instance.GlobalData.AllSmallEnemys.Add(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if(PublicHolder.Instance.GlobalData==null)
			return;
		
		if(PublicHolder.Instance.GlobalData.theGameState==GameState.Gaming)
		{
			// angle climbs 1.5π per second up to π/2, then 0.5π per second up to 3π/5. The spider
			// reaches its lowest point after a third of a second and rises slightly over 0.2
			// seconds more. With Height -20, downDis is 200: y is 180 - 222 = -42 at π/2 and about
			// -31 at 3π/5.
			if(angle<Mathf.PI*3/5)
			{
				if(myTrans.position.x<Camera.mainCamera.transform.position.x+250)
				{
					if(angle<Mathf.PI/2)
					{
						angle += CSNinja.adjustDeltaTime*Mathf.PI*1.5f;
					}
					else
					{
						angle += CSNinja.adjustDeltaTime*Mathf.PI*0.5f;
					}
					
					//这里180参照山头out块的高度  ，错位160
					myTrans.position = new Vector3(myTrans.position.x,180-Mathf.Sin(angle)*downDis*1.11f,0);
				}
			}
			
			myTrans.position+=new Vector3((100-PublicHolder.Instance.GlobalData.flBaseMoveRate*PublicHolder.Instance.GlobalData.flmoveRate)*CSNinja.adjustDeltaTime,0,0);
			
			//跳的音效
			if(!isPlaySound)
			{
				// The sound plays once, on the first frame the spider is below y 80. bTag 0 picks
				// the normal clip and any other value the steel one.
				if(myTrans.position.y<80)
				{
					isPlaySound=true;
					if(bTag==0)
					{
						CSAudioControl.singleAudio.PlayAu_Spider_Normal();
					}
					else
					{
						CSAudioControl.singleAudio.PlayAu_Spider_Steel();//钢蜘蛛跳起音效只有一种
					}
				}
			}
			
			if(myTrans.position.x<Camera.mainCamera.transform.position.x-260)
			{
				RemoveFromList();
			}
		}
	}

	public void SetOnFire()
	{
		isOnFire=true;
	}
	
	void DestroySelf()
	{
		Instantiate(dieEffect,myTrans.position,Quaternion.identity);
		CSAudioControl.singleAudio.PlayEnemyDead();
		CSNinja.singleNinja.AddEnemyAmount(EnemyType.Spider);
		RemoveFromList();
	}
	
	void RemoveFromList()
	{
		if(PublicHolder.Instance.GlobalData.AllSmallEnemys.Contains(gameObject))
		{
			PublicHolder.Instance.GlobalData.AllSmallEnemys.Remove(gameObject);
		}
		Destroy(gameObject);
	}
	
	void OnDestroy()
	{
		if(PublicHolder.Instance.GlobalData)
			if(PublicHolder.Instance.GlobalData.AllSmallEnemys.Contains(gameObject))
				PublicHolder.Instance.GlobalData.AllSmallEnemys.Remove(gameObject);
	}
}
