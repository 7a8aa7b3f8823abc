/*
 * Drives a bouncing ball enemy. Start sizes and places it and registers it in the shared
 * AllSmallEnemys list. Update scrolls it, pulls it down with gravity, bounces it off the floor at
 * y -50 and turns its eye toward the ninja. The exits (DestroySelf, scrolling off the left edge,
 * game state 0) all go through RemoveFromList, and OnDestroy repeats the list removal.
 */
using UnityEngine;

public class CSEnemy_Ball : MonoBehaviour {
	Transform myTrans;
	float speed;
	public int Height;
	public int Scale;
	public GameObject dieEffect;
	public bool isOnFire;
	public float SpeedFactor=1;

	public Transform TrFallPoint;

	bool isLineSupport;
	
	int iOpenDis;
	bool isEyeOpen;
	public Transform TrNinja;
	public Transform TrEyeBall;
	public Transform TrEyeInBall;
	public float fTest;

	// Use this for initialization
	void Start () {	
		// Eye-opening trigger distance, 50 to 399 units, since the integer Random.Range excludes
		// its upper bound.
		iOpenDis=Random.Range(50,400);
		isOnFire=false;
		myTrans = transform;
		// Scale 0 means random: rand 0 to 9 out of 0 to 99 gives a one-in-ten chance of double
		// size; otherwise the prefab scale is kept.
		if(Scale==0)
		{
			int rand=Random.Range(0,100);
			if(rand<10)
			{
				myTrans.localScale = Vector3.one*2;
			}
		}
		else
		{
			myTrans.localScale= Vector3.one*Scale;
		}

		if(Height==0)
		{
			Height =Random.Range(-30,100);
		}

		if(TrFollowTarget!=null && !TrFollowTarget.name.Contains("TrLastTarget"))
		{
			myTrans.position=new Vector3(TrFollowTarget.transform.position.x+disgap,myTrans.position.y,myTrans.position.z);
		}

		PublicHolder.Instance.GlobalData.AllSmallEnemys.Add(gameObject);
		speed = 0f;
		myTrans.position = new Vector3(myTrans.position.x,Height,myTrans.position.z);
	}
	
	// Update is called once per frame
	void Update () {
		if(PublicHolder.Instance.GlobalData==null)
			return;
		if(PublicHolder.Instance.GlobalData.theGameState==GameState.Gaming
			|| PublicHolder.Instance.GlobalData.theGameState==GameState.GameOver)
		{
			{
				// Until the ball is within 240 units right of the camera, only this drift applies.
				// Gravity, bouncing and the eye start once it is inside that range.
				if(myTrans.position.x>=Camera.mainCamera.transform.position.x+240)
				{
					myTrans.position +=Vector3.right*CSNinja.adjustDeltaTime*(100-PublicHolder.Instance.GlobalData.flBaseMoveRate*PublicHolder.Instance.GlobalData.flmoveRate);
				}
				else
				{
					myTrans.position += new Vector3((-20-50*(PublicHolder.Instance.GlobalData.flmoveRate-1))*CSNinja.adjustDeltaTime*SpeedFactor, 0f, 0f);
					
					if(TrNinja!=null)
					{
						if(!isEyeOpen)
						{
							// The eye opens once, when the ninja comes within iOpenDis or has
							// already passed the ball. After that the pupil is offset fTest units
							// along the direction to the ninja.
							if((TrNinja.position-myTrans.position).magnitude<iOpenDis || TrNinja.position.x>myTrans.position.x)
							{
								iTween.ScaleTo(TrEyeBall.gameObject,iTween.Hash("y",1f,"time",0.1f,"easetype", iTween.EaseType.spring));
								isEyeOpen=true;
							}
						}
						else
						{
							Vector3 dirToNinja=(TrNinja.position-TrEyeInBall.position).normalized;
							
							TrEyeInBall.localPosition=new Vector3(dirToNinja.x*fTest,dirToNinja.y*fTest,TrEyeInBall.localPosition.z);
						}
					}
					// speed is a vertical velocity lowered 400 units per second each frame. A
					// bounce flips its sign, so the ball climbs back to roughly the height it fell
					// from.
					speed -= CSNinja.adjustDeltaTime * 400;
					myTrans.Translate(Vector3.up * speed*CSNinja.adjustDeltaTime, Space.World);
					if(myTrans.position.y<=-50)
					{
						// Bounces happen only right of TrFallPoint; past it the ball keeps falling
						// below -50 until it is removed off screen.
						if(myTrans.position.x>TrFallPoint.position.x)
						{
							float iy=myTrans.localScale.y;
							iTween.ScaleTo(gameObject,iTween.Hash("y",iy*0.85f,"time",0.1f,"easetype", iTween.EaseType.spring));
							iTween.ScaleTo(gameObject,iTween.Hash("y",iy*1.2f,"time",0.1f,"delay",0.1f,"easetype", iTween.EaseType.spring));
							iTween.ScaleTo(gameObject,iTween.Hash("y",iy,"time",0.1f,"delay",0.2f,"easetype", iTween.EaseType.spring));
							
							myTrans.position = new Vector3(myTrans.position.x,-50,myTrans.position.z);
							speed = -speed;
						}
					}
				}
			}
			if(myTrans.position.x<Camera.mainCamera.transform.position.x-260)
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
		Instantiate(dieEffect,myTrans.position,Quaternion.identity);
		CSAudioControl.singleAudio.PlayEnemyDead();
		CSNinja.singleNinja.AddEnemyAmount(EnemyType.Ball);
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

	//OnFireSkill
	public void SetOnFire()
	{
		isOnFire=true;
	}

	public Transform TrFollowTarget;
	public float disgap;
	
	void OnDestroy()
	{
		if(PublicHolder.Instance.GlobalData)
			if(PublicHolder.Instance.GlobalData.AllSmallEnemys.Contains(gameObject))
				PublicHolder.Instance.GlobalData.AllSmallEnemys.Remove(gameObject);
	}
}
