/*
 * Runs a pooled flying enemy. ResetData builds its sprite child, picks the flight mode and height,
 * places it and adds it to AllSmallEnemys. Update moves it only while the state is Gaming or
 * GameOver. Past 240 units right of the camera it drifts with the scroll. Once inside that band,
 * mode 2 flies a sine wave leftward, and any other mode parks at a fixed offset from the camera,
 * counts down flStopTime, then rushes left. RemoveFromList either deactivates it into
 * CSEnemyInit.qBat or destroys it, and InitialData clears the fields and schedules ResetData
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSEnemy_bat : MonoBehaviour {

	/// <summary>
	/// Cached in Start before the first ResetData call; all positioning and rotation go through it.
	/// </summary>
	Transform myTrans;
	/// <summary>
	/// 2 selects the sine-wave flight and any other nonzero value selects park-and-rush; 0 makes
	/// ResetData pick 1 or 2 at random.
	/// </summary>
	public int BatTag;
	/// <summary>
	/// Scales the phase speed: angle grows by pi times CurveTime per adjusted second, so 1 gives
	/// half a wave per second.
	/// </summary>
	public float CurveTime=1f;
	/// <summary>
	/// Base y of the flight; ResetData replaces 0 with a random value in [downY, upY).
	/// </summary>
	public float Height ;
	/// <summary>
	/// Sine amplitude in world units; ResetData replaces 0 with a random value from 10 to 59.
	/// </summary>
	public int Curve;
	/// <summary>
	/// Offset right of the camera where a park-and-rush bat stops; ResetData sets it to 180 or 150.
	/// </summary>
	public int Xstop =0;
	/// <summary>
	/// Multiplies the scroll term in the sine-wave flight only.
	/// </summary>
	public float SpeedFactor=1;
	
	/// <summary>
	/// Parked wait in seconds: under 0.3 the pre-rush animation starts, and at or below 0 the rush
	/// begins. Its leftover negative value also sizes the first rush step.
	/// </summary>
	public float flStopTime;
	public bool isRushing;
	public bool isMoving;
	float angle;
	
	/// <summary>
	/// Chooses the ObjBat prefab and the sound set (0 plays bat sounds, any other value crow
	/// sounds); ResetData overrides it for scenes 1, 2, 3 and 6.
	/// </summary>
	public int BatKind;
	/// <summary>
	/// Needs at least three entries, because ResetData indexes 0, 1 and 2.
	/// </summary>
	public GameObject[] ObjBat;
	/// <summary>
	/// The sprite instance parented under this object; it is destroyed in InitialData and when the
	/// bat is pooled.
	/// </summary>
	GameObject theBat;

	public Transform TrParent;
	public GameObject dieEffect;
	public bool isOnFire;

	public int upY;
	public int downY;
	
	/// <summary>
	/// When set and its name does not contain "TrLastTarget", ResetData places the bat at the
	/// target's x plus disgap.
	/// </summary>
	public Transform TrFollowTarget;
	public float disgap=0;
	
	/// <summary>
	/// Set on the first frame inside the 240-unit band so the stop time is chosen only once per
	/// use; InitialData clears it.
	/// </summary>
	bool isReset = false;
	/// <summary>
	/// False at the start of a rush so that the first rush frame applies the catch-up step.
	/// </summary>
	bool isAdjusted = false;
	/// <summary>
	/// Zeroes BatTag, Height and Curve so ResetData randomizes them again, unless a caller sets
	/// them within the 0.005 s before ResetData runs.
	/// </summary>
	public void InitialData()
	{
		GetComponent<Collider>().enabled = true;
		angle = 0;
		BatTag = 0;
		Height = 0;
		Curve = 0;
		CurveTime = 1f;
		SpeedFactor = 1f;
		flStopTime = 1;
		BatKind = 0;
		isMoving = false;
		isOnFire = false;
		isReset = false;
		if(theBat != null)
		{
			Destroy(theBat);
		}
		Invoke("ResetData" , 0.005f);
	}
	
	bool hasPlayedSound = false;
	/// <summary>
	/// Fields that are already nonzero (BatTag, Height, Curve) are kept, so a spawner can preset
	/// them. myTrans must already be cached.
	/// </summary>
	public void ResetData()
	{
		isMoving = false;
		hasPlayedSound = false;
		angle = 0;
		if(BatTag == 0)//随机选择
		{
			// The int overload excludes the upper bound, so this yields 1 or 2.
			BatTag = Random.Range(1,3);
		}
		myTrans.localEulerAngles = Vector3.zero;
		myTrans.localScale = Vector3.one;
		// Other scene indices leave BatKind as it was.
		switch (CSNinja.singleNinja.GetSceneIndex ()) {
		case 1:
		case 3:
			BatKind = 1;
			break;
		case 2:
		case 6:
			BatKind = 2;
			break;
		}

		// Kind 0 uses ObjBat[0], kind 2 uses ObjBat[2], and every other value, including 1, falls
		// to ObjBat[1].
		switch(BatKind)
		{
		case 0:
			theBat = Instantiate(ObjBat[0] , transform.position , Quaternion.identity) as GameObject;
			break;
		case 2:
			theBat = Instantiate(ObjBat[2] , transform.position , Quaternion.identity) as GameObject;
			break;
		default:
			theBat = Instantiate(ObjBat[1] , transform.position , Quaternion.identity) as GameObject;
			break;
		}
		
		
		theBat.transform.parent = transform;
		theBat.transform.localPosition = Vector3.zero;
		
		if(BatTag == 2)//曲线飞行
		{
			if(Height == 0)
			{
				Height = Random.Range(downY , upY);
			}
			if(Curve == 0)
			{
				Curve = Random.Range(10, 60);
			}
			
			
			
		}
		else
		{	//跟随飞行
			if(Height == 0)
			{
				Height = Random.Range(downY , upY);
			}
			
			// The park offset is larger when the isIphone5 flag is set.
			if(PublicHolder.Instance.GlobalData.isIphone5)
				Xstop  = 180;
			else
				Xstop  = 150;

			// Clears the flag so that the pre-rush animation can trigger again on this use.
			isRushing = false;
		}
		
		// During a background change, kind 2 is turned 180 degrees around y. Every other case
		// keeps zero rotation.
		if (CSNinja.isChangingBG) {
			if (BatKind == 2) {
				myTrans.localEulerAngles = new Vector3 (0, 180f, 0);
			}
		} else {
			myTrans.localEulerAngles = Vector3.zero;
		}
		if (TrFollowTarget != null && !TrFollowTarget.name.Contains ("TrLastTarget")) {
			myTrans.position = new Vector3(TrFollowTarget.transform.position.x + disgap , Height ,0);
		}
		else
		{
			myTrans.position = new Vector3(myTrans.position.x , Height , 0);
		}
		
		theBat.GetComponent<PackedSprite>().DoAnim(0);
		
		PublicHolder.Instance.GlobalData.AllSmallEnemys.Add(gameObject);
	}
	
	void Start () {
		myTrans = this.transform;
		ResetData();
	}
	
	// Update is called once per frame
	void Update () {
		if(PublicHolder.Instance.GlobalData == null)
		{
			return;
		}
		if(PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming
		   || PublicHolder.Instance.GlobalData.theGameState == GameState.GameOver)
		{
			//根据视野外的位置来判断
			if(myTrans.position.x > Camera.mainCamera.transform.position.x + 240)
			{
				// Net x speed is 100 minus flmoveRate times flBaseMoveRate; with a product of 300
				// the bat moves 200 units per second left.
				myTrans.position += Vector3.right * CSNinja.adjustDeltaTime
					*(100 + -1* PublicHolder.Instance.GlobalData.flmoveRate * PublicHolder.Instance.GlobalData.flBaseMoveRate);
			}
			else
			{//进入屏幕后取消声音开始计时
				if(!isReset)
				{
					isReset = true;
					//如果正好是特殊的击杀会长时间悬停 倒计时
					if(CSNinja.isChangingBG || CSNinja.singleNinja.isOnBoosting || CSNinja.isOpenRush){
						flStopTime = 0;
					}
					else
					{
						flStopTime = 1;
					}
				}
				
				if(BatTag == 2)
				{
					if (!hasPlayedSound) {
						hasPlayedSound = true;
						if(BatKind == 0)
						{
							CSAudioControl.singleAudio.PlayBatAppear();
						}
						else
						{
							CSAudioControl.singleAudio.PlayCrowAppear();
						}
					}
					// Example with CurveTime 1 and Curve 40: after 0.5 s angle is pi/2 and y is
					// Height+40.
					angle += CSNinja.adjustDeltaTime * Mathf.PI * CurveTime;
					
					if(!CSNinja.isChangingBG)
					{
						myTrans.position += new Vector3(( (50) -PublicHolder.Instance.GlobalData.flmoveRate * PublicHolder.Instance.GlobalData.flBaseMoveRate * SpeedFactor) * CSNinja.adjustDeltaTime , 0 ,0);
					}
					else	//大顺速度
					{
						// During a background change only the base rate is used, scaled by 1.2,
						// and flmoveRate is ignored.
						myTrans.position += new Vector3(((50)-PublicHolder.Instance.GlobalData.flBaseMoveRate * 1.2f * SpeedFactor) *  CSNinja.adjustDeltaTime , 0 ,0);
					}
					myTrans.position = new Vector3(myTrans.position.x , Height + Mathf.Sin(angle) * Curve , myTrans.position.z);
					// The tilt is largest (40 degrees) where sin is 0 and is 0 at the peaks. The
					// sign is positive while cos is negative, which is the falling half of the
					// wave.
					if(Mathf.Cos(angle) < 0)
					{
						myTrans.localEulerAngles = new Vector3(myTrans.localEulerAngles.x , myTrans.localEulerAngles.y , (1 - Mathf.Abs(Mathf.Sin(angle))) * 40);
					}
					else
					{
						myTrans.localEulerAngles = new Vector3(myTrans.localEulerAngles.x , myTrans.localEulerAngles.y , (1 - Mathf.Abs(Mathf.Sin(angle))) * -40);
					}
				}
				else
				{
					
					if(!isMoving)
					{
						Vector3 vector = Camera.mainCamera.transform.position;
						
						// From here the x is clamped to camera x + Xstop every frame, so the
						// parked bat keeps pace with the camera.
						if(myTrans.position.x <= vector.x + Xstop)
						{
							myTrans.position = new Vector3(vector.x + Xstop , myTrans.position.y, myTrans.position.z);
							
							flStopTime -= CSNinja.adjustDeltaTime;
							if(flStopTime > 0)
							{
								// isRushing makes the pre-rush animation fire once in the last 0.3
								// s.
								if(flStopTime < 0.3f && !isRushing)
								{
									if(theBat != null) //防止冲突
									{
										theBat.GetComponent<PackedSprite>().DoAnim(1);
									}
									
									isRushing = true;
								}
							}
							else
							{
								if(theBat != null)
								{
									theBat.GetComponent<PackedSprite>().DoAnim(2);
								}
								
								isAdjusted = false;
								// Leaves the camera-relative clamp and moves under the camera's
								// parent for the rush.
								myTrans.parent = Camera.mainCamera.transform.parent;
								isMoving = true;
								myTrans.localScale = new Vector3(1.2f , 1 , 1);
								
								if(BatKind == 0)
								{
									CSAudioControl.singleAudio.PlayBatRush();
								}
								else
								{
									CSAudioControl.singleAudio.PlayCrowRush();
								}
							}
						}
						else
						{
						
							myTrans.position +=  Vector3.right * CSNinja.adjustDeltaTime
								* (100 +-1* PublicHolder.Instance.GlobalData.flmoveRate * PublicHolder.Instance.GlobalData.flBaseMoveRate);
							if (!hasPlayedSound) {
								// Example: with Xstop 150 the sound fires once x is at or below
								// camera x + 160.
								if(myTrans.position.x <= vector.x + Xstop + 10)//要小于上面的bat.x
								{
									hasPlayedSound = true;
									if(BatKind == 0)
									{
										CSAudioControl.singleAudio.PlayBatAppear();
									}
									else
									{
										CSAudioControl.singleAudio.PlayCrowAppear();
									}
								}
							}
						}
						
					}
					else
					{
						if(!isAdjusted)
						{
							isAdjusted = true;
							// Applies the overshoot: flStopTime is now zero or negative, so with
							// dt 0.02 and flStopTime -0.01 the step covers 0.03 s at -300 minus
							// the scroll product.
							myTrans.position += new Vector3((CSNinja.adjustDeltaTime - flStopTime)
								* (-300 - PublicHolder.Instance.GlobalData.flmoveRate * PublicHolder.Instance.GlobalData.flBaseMoveRate), 0 , 0);
						}
						else if(!CSNinja.isChangingBG){
							myTrans.position += new Vector3( CSNinja.adjustDeltaTime
								*(-300 - PublicHolder.Instance.GlobalData.flmoveRate * PublicHolder.Instance.GlobalData.flBaseMoveRate) ,0,0 );
						}
						else
						{
							// During a background change the rush uses twice the base rate and
							// ignores flmoveRate.
							myTrans.position += new Vector3( CSNinja.adjustDeltaTime
								*(-300 - PublicHolder.Instance.GlobalData.flBaseMoveRate * 2) ,0,0 );
						}
					}
				}
			}
			
			//从视野和中删除
			if(myTrans.position.x < Camera.mainCamera.transform.position.x - 260)
			{
				RemoveFromList();
			}
		}
		
		// In GameMenu it is recycled right away, whatever its position.
		if(PublicHolder.Instance.GlobalData.theGameState == GameState.GameMenu)
		{
			RemoveFromList();
		}
		
	}
	
	public void SetOnFire()
	{
		isOnFire = true;
	}
	
	/// <summary>
	/// Counts the kill, spawns the death effect and sound, then recycles through RemoveFromList.
	/// </summary>
	void DestroySelf()
	{
		AddAmountToDailyAmount();
		Instantiate(dieEffect , myTrans.position , Quaternion.identity);
		CSAudioControl.singleAudio.PlayEnemyDead();
		CSNinja.singleNinja.AddEnemyAmount(EnemyType.Bat);
		RemoveFromList();
	}
	/// <summary>
	/// This path enqueues only while qBat holds 5 or fewer entries; otherwise the object is
	/// destroyed.
	/// </summary>
	void RemoveFromList()
	{
		if(PublicHolder.Instance.GlobalData.AllSmallEnemys.Contains(gameObject))
		{
			PublicHolder.Instance.GlobalData.AllSmallEnemys.Remove(gameObject);
		}
		if(CSEnemyInit.qBat.Count <= 5){ 
			
			if(theBat != null)
			{
				Destroy(theBat);
			}
			gameObject.SetActive(false);
			PublicHolder.Instance.GlobalData.HideEnemy(this.gameObject);
			CSEnemyInit.qBat.Enqueue(gameObject);
		}else{
			Destroy(this.gameObject);
		}
	}
	/// <summary>
	/// Checks that GlobalData is still present before touching its list, since this runs during
	/// teardown too.
	/// </summary>
	void OnDestroy() {
		if(PublicHolder.Instance.GlobalData 
		   && PublicHolder.Instance.GlobalData.AllSmallEnemys.Contains(gameObject))
		{
			PublicHolder.Instance.GlobalData.AllSmallEnemys.Remove(gameObject);
		}
	}
	
	void AddAmountToDailyAmount()
	{
		// Kills during a background change or rush mode do not count toward the daily mission.
		if(!CSNinja.isChangingBG && !CSNinja.isOpenRush)
		{
			PublicHolder.Instance.GlobalData.CurrentDailyMission.AddCurAmount(DMType.KillBatCount , 1);
		}
	}
}
