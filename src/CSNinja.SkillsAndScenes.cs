/*
 * Handles the ninja's skill activations and the dragon ride between scenes. Each Check method
 * spawns or replaces an effect object, ties it to myTrans, and, when
 * GlobalData.isPauseCollectSkill is set and csSkillUp.isSkillReduce is false, starts csSkillUp's
 * empty soul block for a time derived from the skill's duration. The scene change runs as a chain:
 * GoToNewScene flies the dragon and schedules the horn and countdown, and ChangeBG waits until the
 * ninja is free before showing the dragon. PrepareForNewScene then stops the dragon and, half a
 * second later, SceneChange loads the next scene. Many steps are reached through Invoke by
 * method-name string, so renaming those methods silently breaks the delayed calls. Flags such as
 * isOnBoosting, isThundering and isDisableNinjaAction, and the TrDragon/DragonAnim pair picked by
 * SelectDragon, are shared across these methods.
 */
using UnityEngine;
using SmoothMoves;
using MySecret;

public partial class CSNinja : MonoBehaviour {	
	
	/// <summary>
	/// Any existing shield is destroyed before a new one is created, so only one is held in
	/// theThuShield. The count chosen here is passed to the shield's InitThuShield and also scales
	/// the soul block time.
	/// </summary>
	public  void  CheckThunderLv(DictionarySkillTime _skillType) {

		float flKeepTime = PublicHolder.Instance.GlobalData.ninjaInUse.GetWeaponSkillTime(); 

		int iBaiFaShieldCount =2;		
		// With the GuangJian sword or weapon index 1, the count comes from the weapon's count
		// clamped to 2..7. A count of 9 gives 7, and 1 gives 2. Every other case uses 3.
		if (PublicHolder.Instance.GlobalData.ninjaInUse.SwordName == SwordName.GuangJian || PublicHolder.Instance.GlobalData.iWeaponIndex == 1) {
			iBaiFaShieldCount = (int)PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.count;
			
			iBaiFaShieldCount = Mathf.Clamp(iBaiFaShieldCount ,2,7);
		} else {
			iBaiFaShieldCount = 3;
		}				
		
		if (theThuShield != null) {
			Destroy(theThuShield);
		}
		
		if (PublicHolder.Instance.GlobalData.isPauseCollectSkill && !csSkillUp.isSkillReduce) {
			if (PublicHolder.Instance.GlobalData.iWeaponIndex != 0) {
				if (PublicHolder.Instance.GlobalData.iWeaponIndex != 0) {
					// This overrides the earlier count, so the shield itself is also initialised
					// with 6. The block then lasts 6 * 0.8 + 2 = 6.8 seconds.
					iBaiFaShieldCount = 6;						
				}
				csSkillUp.StartEmptySoulBlock(true, (iBaiFaShieldCount * 0.8f) + 2);
			} else {
				if (PublicHolder.Instance.GlobalData.ninjaInUse.SwordName == SwordName.IPHONE20) {
					csSkillUp.StartEmptySoulBlock(true, flKeepTime+1);
				} else {
					// With the default count of 3, the block lasts 3 * 0.72 + 2 = 4.16 seconds.
					csSkillUp.StartEmptySoulBlock(true, (iBaiFaShieldCount * 0.72f) + 2);
				}
			}
		}
		
		theThuShield = Instantiate(thuShield, myTrans.position, Quaternion.identity) as GameObject;
		theThuShield.GetComponent<CSFollowPos>().Target = myTrans;
		isThundering = true;
		
		theThuShield.GetComponent<CSI_thuShield>().InitThuShield( _skillType , iBaiFaShieldCount);//weapon level
		
		// The collider is widened to 50 while thundering; a boost sets it to 100.
		NinjaColider.radius = 50;
		
		flCurChaseTime = 0;					
		
		// During a boost, shadows are told to stop following while the shield is active.
		if(isOnBoosting)
		{
			for(int iCount=0;iCount<theShadow.Length;iCount++)
				theShadow[iCount].GetComponent<CSNinjaShadowBehaviour>().ShadowNotFollow();
		}
	}
	
	/// <summary>
	/// Reached by Invoke 0.5 seconds after CheckDragonLv. It reads iDragonTime, so that method must
	/// set the time first. The second dragon uses disappear point 1, hit speed 4 and index 2, and
	/// an existing theDragon2 is reused rather than replaced.
	/// </summary>
	private void  CallAnotherDragon() {
		if (theDragon2 == null) {
			theDragon2 = (GameObject)Instantiate(Dragon, new Vector3(TrCoinDes.position.x, TrCoinDes.position.y, 0), Quaternion.identity);
		}
		
		CSI_Dragon dragonBehaviour = theDragon2.GetComponent<CSI_Dragon>();
		dragonBehaviour.TrFollowPos = myTrans;
		dragonBehaviour.TrDisappearPos = TrDragonDisPos[1];
		dragonBehaviour.fHaveDragonTime = iDragonTime;
		dragonBehaviour.iHitSpeed = 4;
		dragonBehaviour.iDragonIndex = 2;
	}

	/// <summary>
	/// Any nonzero weapon index fixes the dragon time at 16 seconds; otherwise it uses the weapon
	/// skill time. The soul block is set 0.5 seconds longer, matching the delay before the second
	/// dragon appears.
	/// </summary>
	public  void  CheckDragonLv() {
		if (PublicHolder.Instance.GlobalData.iWeaponIndex != 0) {
				iDragonTime = 16;
		} else {
			iDragonTime = PublicHolder.Instance.GlobalData.ninjaInUse.GetWeaponSkillTime();
		}

		if (theDragon == null) {
			// The dragon is created only if the field is empty, so a still-living dragon just gets
			// its settings refreshed.
			theDragon = (GameObject)Instantiate(Dragon, new Vector3(TrCoinDes.position.x, TrCoinDes.position.y, 0), Quaternion.identity);			
		}

		CSAudioControl.singleAudio.PlayAu_SkillGetDoubleDragon();

		CSI_Dragon dragonBehaviour = theDragon.GetComponent<CSI_Dragon>();
		dragonBehaviour.TrFollowPos = myTrans;
		dragonBehaviour.TrDisappearPos = TrDragonDisPos[0];
		dragonBehaviour.fHaveDragonTime = iDragonTime;
		dragonBehaviour.iHitSpeed = 5;
		dragonBehaviour.iDragonIndex = 1;
		Invoke("CallAnotherDragon", 0.5f);

		if (PublicHolder.Instance.GlobalData.isPauseCollectSkill && !csSkillUp.isSkillReduce) {
			csSkillUp.StartEmptySoulBlock(true, iDragonTime + 0.5f);
		}

	}
	
	public  void  CheckTianLunLv() {
		if (theTianLun != null) {
			Destroy(theTianLun);
		}
		
		theTianLun = (GameObject)Instantiate(TianLun, myTrans.position, Quaternion.identity);
		theTianLun.GetComponent<CSTianLun>().TrNinja = myTrans;
		theTianLun.GetComponent<CSFollowPos>().Target = myTrans;
	}

	public  void  CheckFireRain() {
		
		float flRainTime = 8f;

		// The rain duration comes from the weapon skill time, and the soul block uses the same
		// value.
		flRainTime = PublicHolder.Instance.GlobalData.ninjaInUse.GetWeaponSkillTime();
		if(theFireRain!=null)
		{
			Destroy(theFireRain);					
		}
		
		theFireRain = (GameObject)Instantiate(ObjFireRain);
		theFireRain.GetComponent<SkyFireGenerator>().BeginSkill(flRainTime);

		if (PublicHolder.Instance.GlobalData.isPauseCollectSkill && !csSkillUp.isSkillReduce) {
			csSkillUp.StartEmptySoulBlock(true, flRainTime);
		}
	}

	/// <summary>
	/// Reached by Invoke; CheckBoostLevel cancels any pending call so a new boost keeps the shadow
	/// camera on.
	/// </summary>
	void  DisableShadowCamera()
	{
		ObjCameraShadow.SetActive(false);
	}

	/// <summary>
	/// The duration comes from the Boost skill time, or from the weapon skill time when the boost
	/// is weapon-triggered. A fixTime of exactly 100 forces 4 seconds, and the one-shot
	/// isFiveYuanJian forces 3 and is cleared. Buying a skill ball adds 1.
	/// </summary>
	public  void  CheckBoostLevel(bool isWeaponTrigger=false, float fixTime=4 ,bool isBuySkillBallTrigger = false) 
	{
		if (ParLine == null) {
			GameObject parObj = (GameObject)Instantiate(ObjParLine);
			ParLine = parObj.GetComponent<ParticleSystem>();
		}

		CSAudioControl.singleAudio.PlayAu_WindGet();

		float flBoostTime = 2;

		if (!isWeaponTrigger)
			flBoostTime = PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillTime(SkillName.Boost);
		else
			flBoostTime = PublicHolder.Instance.GlobalData.ninjaInUse.GetWeaponSkillTime();
		
		if (fixTime == 100.0f) {
			flBoostTime = 4.0f;
		}
		
		if (isFiveYuanJian) {
			isFiveYuanJian = false;
			flBoostTime = 3;
		}
		if (isBuySkillBallTrigger)
			flBoostTime++;
	
		CancelInvoke("DisableShadowCamera");
		
		// The move rate is saved only when entering a boost, so repeated triggers keep the rate
		// from before the first boost.
		if(!isOnBoosting)
		{
			isOnBoosting = true;
			isWaitBoosting = true;			
			flPreMoveRate = PublicHolder.Instance.GlobalData.flmoveRate;
		}
		isBoostWeapon = isWeaponTrigger;
		// The boost timer is stored one second shorter and the soul block runs one second longer.
		// A 5-second boost gives flHaveBoostTime 4 and a 6-second block.
		this.flHaveBoostTime = flBoostTime-1;
		NinjaColider.radius = 100;
		
		flCurChaseTime = 0;	

		if (PublicHolder.Instance.GlobalData.isPauseCollectSkill && !csSkillUp.isSkillReduce) {
			csSkillUp.StartEmptySoulBlock(true, (flBoostTime )+1);
		}

		// For the monkey, the cloud is hidden, and a flying ninja is switched to the falling
		// state.
		if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.monkey)
		{
			HideCloud();
			if (isFly) {
				NinjaAnim.animation.Play("fall");
				isFly = false;
				isDown = true;							
			}
		}
	}	
	
	void CheckWindBlade() {
		if (theWindBlade != null) {
			Destroy(theWindBlade);
		}
		
		theWindBlade = (GameObject)Instantiate(ObjWindBlade);
		theWindBlade.transform.position = this.transform.position;
		theWindBlade.GetComponent<CSFollowPos>().Target = this.transform;
	}
	
	/// <summary>
	/// Restores a move factor of 2 and re-enables the camera script.
	/// </summary>
	void  NinjaMoveAfterShakeCamera() {
		flmoveFactor = 2f;
		csCamera.enabled = true;
	}
	
	/// <summary>
	/// This has the same setup as CallAnotherDragon but with the gold prefab. Because it shares
	/// theDragon2, an existing normal dragon is reused instead of a gold one being created.
	/// </summary>
	private void  CallAnotherGoldDragon() {
		if (theDragon2 == null) {
			theDragon2 = (GameObject)Instantiate(Dragon_Gold, new Vector3(TrCoinDes.position.x, TrCoinDes.position.y, 0), Quaternion.identity);
		}
		
		CSI_Dragon dragonBehaviour = theDragon2.GetComponent<CSI_Dragon>();
		dragonBehaviour.TrFollowPos = myTrans;
		dragonBehaviour.TrDisappearPos = TrDragonDisPos[1];
		dragonBehaviour.fHaveDragonTime = iDragonTime;
		dragonBehaviour.iHitSpeed = 4;
		dragonBehaviour.iDragonIndex = 2;
	}
	
	/// <summary>
	/// There is no weapon-index override here, and the soul block gets 3 extra seconds. This method
	/// shares theDragon with CheckDragonLv, so a living normal dragon is kept and reconfigured.
	/// </summary>
	public  void  CheckGoldDragonLv() {
		iDragonTime = PublicHolder.Instance.GlobalData.ninjaInUse.GetWeaponSkillTime();
		if (theDragon == null)
			theDragon = (GameObject)Instantiate(Dragon_Gold, new Vector3(TrCoinDes.position.x, TrCoinDes.position.y, 0), Quaternion.identity);
		
		CSAudioControl.singleAudio.PlayAu_SkillGetDoubleDragon();
		CSI_Dragon dragonBehaviour = theDragon.GetComponent<CSI_Dragon>();
		dragonBehaviour.TrFollowPos = myTrans;
		dragonBehaviour.TrDisappearPos = TrDragonDisPos[0];
		dragonBehaviour.fHaveDragonTime = iDragonTime;
		dragonBehaviour.iHitSpeed = 5;
		dragonBehaviour.iDragonIndex=1;
		Invoke("CallAnotherGoldDragon",0.5f);

		if (PublicHolder.Instance.GlobalData.isPauseCollectSkill && !csSkillUp.isSkillReduce) {
			csSkillUp.StartEmptySoulBlock(true, iDragonTime + 3f);
		}
	}
	
	/// <summary>
	/// Auto-collect lasts 12 seconds when the one-shot isFiveYuanJian is set (it is then cleared)
	/// and 20 seconds otherwise. The follower prefab is loaded from Resources once and cached in
	/// ObjCoinFollow.
	/// </summary>
	public  void  CheckAutoCoinLv(bool isWeaponTrigger=false) {
		if (isFiveYuanJian) {
			flHaveAutoCoinTime = 12;
			isFiveYuanJian = false;
		} else {
			flHaveAutoCoinTime = 20;
		}
		if (theCoinFollow != null) {
			Destroy (theCoinFollow);
		}
		if (ObjCoinFollow == null) {
			ObjCoinFollow = Resources.Load ("12CoinFollow", typeof(GameObject)) as GameObject;
		}
		theCoinFollow = Instantiate (ObjCoinFollow, myTrans.position, Quaternion.identity) as GameObject;
		theCoinFollow.transform.GetComponent<CSFollowPos>().Target = myTrans;
		// This global flag enables automatic coin pickup.
		PublicHolder.Instance.GlobalData.isAutoGetCoin = true;
		if (PublicHolder.Instance.GlobalData.isPauseCollectSkill && !csSkillUp.isSkillReduce) {
			csSkillUp.StartEmptySoulBlock(true, flHaveAutoCoinTime);
		}
	}
	
	/// <summary>
	/// CoinFollowWarning and CoinFollowAppear call each other, hiding the follower for 0.1 seconds
	/// and showing it for 0.2 seconds. The blinking stops only once theCoinFollow is null.
	/// </summary>
	void CoinFollowWarning() {
		if (theCoinFollow != null) {
			theCoinFollow.SetActive(false);
			Invoke("CoinFollowAppear",0.1f);
		}
	}
	
	void CoinFollowAppear() {
		if (theCoinFollow != null) {
			theCoinFollow.SetActive(true);
			Invoke("CoinFollowWarning",0.2f);
		}		
	}

	/// <summary>
	/// Recomputes score and skill multipliers. Percent values are scaled by 0.01, so an
	/// AbsorbEnergy time of 15 gives 0.15.
	/// </summary>
	void CheckEnergyLv() {
		Add_Level = PublicHolder.Instance.GlobalData.Title.GetLevelAdd();
		Add_Character = PublicHolder.Instance.GlobalData.ninjaInUse.GetNinjaScoreAdd();
		Add_Weapon = PublicHolder.Instance.GlobalData.ninjaInUse.GetWeaponScoreAdd();
		flEnergyAdd = PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillTime(SkillName.AbsorbEnergy) * 0.01f;
		Add_Coin = PublicHolder.Instance.GlobalData.ninjaInUse.GetTotalCoinAdd() + PublicHolder.Instance.GlobalData.Title.GetLevelAdd();
		fSpecialKillRate = PublicHolder.Instance.GlobalData.ninjaInUse.GetSpecialKillRate() * 0.01f;

		// Index 1 adds 5 and index 2 adds 10 to Add_Other, only when iContinueNum is 0. Because +=
		// accumulates, each such call adds again. Index 3 raises the special kill rate by 0.2.
		if (PublicHolder.Instance.GlobalData.iFanTuanIndex == 1) {
			if (iContinueNum == 0) Add_Other += 5;
		} else if (PublicHolder.Instance.GlobalData.iFanTuanIndex == 2) {
			if (iContinueNum == 0) Add_Other += 10;
		} else if (PublicHolder.Instance.GlobalData.iFanTuanIndex == 3) {
			fSpecialKillRate+=0.2f;
		}
		
	}

	void CheckChaseLv(bool isNextLv=false) {

		// Both the fixed and the running chase time start from the EscapeSpeed skill time.
		fFixChaseTime = flCurChaseTime = PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillTime(SkillName.EscapeSpeed);	
	}

	void  ChangeToGreyColor() {
		Shader.SetGlobalFloat("_NotColor_GreyFactor",1);
	}

	public void  NormalChangeToColor() {
		isSkillTrigger = false;
		fGreyFactor=1;
		isNormalChangeToColor=true;
	}

	/// <summary>
	/// Starts a colour reveal at radius 0, centred on the ninja's current position.
	/// </summary>
	public void CircleChangeToColor() {
		isSkillTrigger = false;
		isCircleChangeToColor=true;
		fRadius = 0;		
		TrCirclePos.position = myTrans.position;
	}
	
	/// <summary>
	/// Sets the global grey factor to -1 and starts the grey circle at radius 500, centred on the
	/// ninja.
	/// </summary>
	void CircleChangeToGrey() {
		Shader.SetGlobalFloat("_NotColor_GreyFactor",-1);
		isCircleChangeToGrey=true;
		fRadius = 500;		
		TrCirclePos.position = myTrans.position;
	}

	/// <summary>
	/// Positions the chosen dragon, parents it to the camera and starts its flight. The horn sound
	/// is scheduled at 1.7 seconds and the distance countdown at 1.5 seconds.
	/// </summary>
	public  void  GoToNewScene(int distance) {
		
		PublicHolder.Instance.GlobalData.isFireFly = false;

		AdjustDragon();
		
		TrDragon.gameObject.SetActive(true);
		//Parent to camera
		TrDragon.parent = Camera.mainCamera.transform;				
		DragonAnim.animation.Play("fly");
		DragonAnim.updateColors=true;
		
		TrDragon.gameObject.GetComponent<CSDragonMove>().DragonStartToMove();
		
		//Sound horn				
		Invoke ("PlayHornSound" ,1.7f);
		NinjaAnim.animation.Play("haojiao");
		PlayNinjaHeadAnim(3,2);
		
		iDistance = distance;
		Invoke("NewSceneCountDown" ,1.5f);
		ClearScreen(false);
	}
	
	void  PlayHornSound() {
		CSAudioControl.singleAudio.PlayAu_Horn();
	}
	
	/// <summary>
	/// An index outside 0..DragonKind-2 falls back to 0. The enum value is index + 1, so index 0
	/// maps to BlackDragon and Transporter[0].
	/// </summary>
	void  SelectDragon() {		
		if ((iDragonIndex < 0) || (iDragonIndex >= PublicHolder.Instance.GlobalData.DragonKind - 1)) {
			iDragonIndex = 0;			
		}
		
		DragonName drgName = (DragonName) (iDragonIndex + 1);
		
		switch (drgName) {
		case DragonName.BlackDragon:
			TrDragon = Transporter[0];
			DragonAnim = AnimTransporter[0];			
			break;
		case DragonName.GreenDragon:
			TrDragon = Transporter[1];
			DragonAnim = AnimTransporter[1];
			break;
		case DragonName.CuteDragon:
			TrDragon = Transporter[2];
			DragonAnim = AnimTransporter[2];
			break;
		case DragonName.Phenix:
			TrDragon = Transporter[3];
			DragonAnim = AnimTransporter[3];
			break;
		case DragonName.Satan:
			TrDragon = Transporter[4];
			DragonAnim = AnimTransporter[4];
			break;
		default:			
			TrDragon = Transporter[0];
			DragonAnim = AnimTransporter[0];
			break;
		}		
	}

	/// <summary>
	/// The countdown object is created once and kept as a child of the camera at local (0,160,360).
	/// The index is the ninja's DragonName minus 1, accepted from 0 to DragonKind-1, otherwise 0.
	/// </summary>
	void NewSceneCountDown() {
		if (theHornCD == null) {
			theHornCD = (GameObject)Instantiate(ObjHornCD);
		}

		theHornCD.transform.parent = Camera.mainCamera.transform;
		theHornCD.transform.localPosition = new Vector3(0,160,360);
		
		int iArrayIndex = (int)PublicHolder.Instance.GlobalData.ninjaInUse.DragonName-1;

		if (iArrayIndex < 0 || iArrayIndex > PublicHolder.Instance.GlobalData.DragonKind-1) {				
			iArrayIndex = 0;
		}

		theHornCD.GetComponent<CSChangeBGCD>().StartCountDown(iDistance ,iArrayIndex);
	}

	void ForceBaifaGodSkillFalse() {
		isBaifaGodSkill = false;
	}
	
	/// <summary>
	/// If boosting, disabled, above y 20, dying, thundering or in the god skill, this forces those
	/// states toward ending and retries after 0.2 seconds.
	/// </summary>
	public void ChangeBG() {

		PublicHolder.Instance.GlobalData.Logger(" change bg  " + isDisableNinjaAction.ToString() + " baifa gold "+ isBaifaGodSkill.ToString(),false);

		if (isOnBoosting || isDisableNinjaAction || myTrans.position.y > 20 || isDying || isThundering || isBaifaGodSkill) {
			iChangeBGCount ++;
			if (isOnBoosting) {
				flHaveBoostTime = 0f;
				csSkillUp.fCurTime = 1;
			}
			if (isBaifaGodSkill) {
				flBaifaGodSkillTime = 0f;
				csSkillUp.fCurTime = 1;
			}
			if (myTrans.position.y > 20) {
				if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.monkey) {
					HideCloud();
				}
				NinjaAnim.animation.Play("fall");
				isDown = true;
				myTrans.localEulerAngles = Vector3.zero;
				isSkyToOtherSide = false;
			}
			if (isOpenRush) {
				fRushingTime = 0f;
			}

			// After 20 retries, about 4 seconds, the blocking flags are cleared so a later retry
			// can proceed. NinjaShowOnNewScene resets the counter.
			if (iChangeBGCount >= 20) {
				isOnBoosting = false;
				isDisableNinjaAction = false;
				isDying = false;
				isThundering = false;
				isBaifaGodSkill = false;
			}
			Invoke("ChangeBG",0.2f);
			return;
		}
		
		HidePressHint();
		EndIniting();
		
		isChangingBG = true;
		isDragonNinjaDown = false;
		isDragonToNinja = false;
		isDragonBGMoveDown = false;
		isDragonNinjaToPos1 = false;
		isDragonNinjaToPos2 = false;
		isShowOnNewScene = false;
		isDragonOut = false;
		
		isSceneJump = false;
		isSceneDown = false;
		isScenePlace = false;
		
		// Player input stays disabled from here until the new-scene sequence re-enables it.
		isDisableNinjaAction = true;
		CancelNinjaAction();
		DragonShow();

		myTrans.localEulerAngles = Vector3.zero;
		NinjaAnim.animation.Play("fall");
		TrailRender.localPosition = new Vector3(0,0,2);
		ChangeHeadZDeath(true);
		
		// The dragon score bonus is added for the ride and subtracted again in
		// NinjaShowOnNewScene.
		Add_Other += fDragonScoreAdd;
		
	}
	
	void DragonShow() {
		isDragonNinjaDown = true;
		isDragonToNinja = true;
		
		AdjustDragon();
	}

	/// <summary>
	/// The dragon is hidden while it is reselected and reparented to the ninja, then placed
	/// off-screen at local (-600,-600). v3DragonPos holds the per-kind offset it moves toward.
	/// Scale is 0.5 for the black dragon and 0.4 for the others. Satan plays no sound.
	/// </summary>
	void AdjustDragon() {
		TrDragon.gameObject.SetActive(false);
		
		SelectDragon();
		
		TrDragon.localScale= Vector3.one * 0.5f;
		
		if ((iDragonIndex < 0) || (iDragonIndex >= PublicHolder.Instance.GlobalData.DragonKind-1)) {
			iDragonIndex = 0;			
		}
		
		DragonName drgName = (DragonName) (iDragonIndex + 1);
		
		switch (drgName) {
			case DragonName.BlackDragon:
				TrDragon.parent = myTrans;
				v3DragonPos = new Vector3(10,-90,-10);	
				TrDragon.localPosition = new Vector3(-600,-600,-10);
				TrDragon.localEulerAngles = new Vector3(0,180,10);
				CSAudioControl.singleAudio.PlayAu_BlackDragonSound();
				break;
			case DragonName.GreenDragon:
				TrDragon.localScale= Vector3.one * 0.4f;
				TrDragon.parent = myTrans;
				v3DragonPos = new Vector3(-40,-70,-10);	
				TrDragon.localPosition = new Vector3(-600,-600,-10);
				TrDragon.localEulerAngles = new Vector3(0,180,0);
				CSAudioControl.singleAudio.PlayAu_GreenDragonSound();
				break;
			case DragonName.CuteDragon:
				TrDragon.localScale= Vector3.one * 0.4f;
				TrDragon.parent = myTrans;
				v3DragonPos = new Vector3(-35,-100,-10);	
				TrDragon.localPosition = new Vector3(-600,-600,-10);
				TrDragon.localEulerAngles = new Vector3(0,180,350);
				CSAudioControl.singleAudio.PlayAu_CuteDragonSound();
				break;
			case DragonName.Phenix:
				TrDragon.localScale= Vector3.one * 0.4f;
				TrDragon.parent = myTrans;
				v3DragonPos = new Vector3(20,-80,-10);	
				TrDragon.localPosition = new Vector3(-600,-600,-10);
				TrDragon.localEulerAngles = new Vector3(0,0,350);			
				CSAudioControl.singleAudio.PlayAu_PhenixSound();
				break;
			case DragonName.Satan:
				TrDragon.localScale= Vector3.one * 0.4f;
				TrDragon.parent = myTrans;
				v3DragonPos = new Vector3(10,-90,-10);	
				TrDragon.localPosition = new Vector3(-600,-600,-10);
				TrDragon.localEulerAngles = new Vector3(0,180,0);
				break;
			default:
				TrDragon.localScale= Vector3.one * 0.4f;
				TrDragon.parent = myTrans;
				v3DragonPos = new Vector3(10,-90,-10);	
				TrDragon.localPosition = new Vector3(-400,-600,-10);
				TrDragon.localEulerAngles = new Vector3(0,180,-10);
				CSAudioControl.singleAudio.PlayAu_BlackDragonSound();
				break;
		}
		TrDragon.gameObject.SetActive(true);
		TrDragon.GetComponent<CSDragonMove>().InitDragon();
		
		// Fly is started only if no clip is running, so an animation in progress isn't restarted.
		if (!DragonAnim.animation.isPlaying) {
			DragonAnim.animation.Play("fly");
		}
		PutTextureOnDragon(iDragonIndex);
	}

	
	void ClearScreenWhenFlyToSky() {
		ClearWhenOver(true);
	}
	
	/// <summary>
	/// In operation mode 0, the on-screen movement buttons are hidden; NinjaShowOnNewScene enlarges
	/// them again in the same mode.
	/// </summary>
	void  PlayCloudMoveAnim() {
		ObjCloud.SetActive(true);
		ObjCloud.GetComponent<CSOnEnable>().Show();
		ObjCloud.transform.GetComponent<CSCloudControl>().CloundMove();
		
		if (PublicHolder.Instance.GlobalData.iOperationMode == 0) {
			HideMovtionBtns();
		}
	}
	
	public  void  DisableCurScene() {
		DestroyScene();
	}
	
	public  void  ShowDragonSky() {
		DestroyScene();
        // The outer scene prefab is chosen at iSceneNum + 2.
        ObjCurOuterScene = (GameObject)Instantiate(OuterScene[iSceneNum + 2]);        
		
		ObjCurOuterScene.transform.parent = Camera.mainCamera.transform;
		ObjCurOuterScene.transform.localPosition = Vector3.zero;

		//Change bg
		picGameBG = Resources.Load("bg" + iSceneNum.ToString(), typeof(Texture2D));						
		// A copy of the loaded texture is kept and the loaded asset is unloaded, so the copy is
		// what the background material uses.
		theGameBG = (Texture2D)Instantiate(picGameBG);
		Resources.UnloadAsset(picGameBG);
		
		GameBG.renderer.material.mainTexture = theGameBG;
	}
	
	public  void  PrepareForNewScene() {
		DragonStop();
		// The dragon stops first; the scene swap follows by Invoke 0.5 seconds later.
		Invoke("SceneChange",0.5f);
	}
	
	public  void  NinjaShowOnNewScene() {		
		iChangeBGCount = 0;
		
		isDisableNinjaAction = true;
		jumpCount.Value=0;
		
		if (PublicHolder.Instance.GlobalData.iOperationMode == 0) {
			EnlargeMovtionBtns();
		}
		
		isShowOnNewScene = true;
		Add_Other -= fDragonScoreAdd;
	}
	
	void  DragonOut() {
		myTrans.localEulerAngles = new Vector3(0,0,0);
		NinjaAnim.animation.Play("jump");
		
		TrDragon.transform.parent = Camera.mainCamera.transform;
		
		isDisableNinjaAction = true;
		isDragonOut = true;
		
		isSceneJump = true;
		
		CheckIfPhenixFireExit();
	}
	
	/// <summary>
	/// The choice counter steps through every second entry of iSceneIdx. With 5 entries the limit
	/// is int(0.5 * 6) = 3, so choices 1, 2 and 3 pick entries 0, 2 and 4. The next choice wraps to
	/// 2 and picks entry 2 again.
	/// </summary>
	void  SceneChange() {
		intSceneChoice++;
		int _sceneNum;//change to that scene num
		if (iSceneIdx.Length > 2) {
		if (intSceneChoice > (int)(0.5f*(iSceneIdx.Length +1))) {
			intSceneChoice = 2;
		}
			_sceneNum = iSceneIdx[Mathf.Clamp((intSceneChoice - 1) * 2,0,iSceneIdx.Length - 1)];
		} else {
			// With two or fewer entries, scene 0 is always used.
			_sceneNum = 0;	
		}
		
		// A scene number outside 0..iSceneNum falls back to 0.
		if (_sceneNum < 0 || _sceneNum > iSceneNum) {
			_sceneNum = 0;					
		}
		
		InitScene(_sceneNum);
		
		// Resets the colour-reveal radius and moves the line container and chase point back to y 0
		// for the new scene.
		Shader.SetGlobalFloat("_NotColor_Radius",0);
		TrLinesContainer.position = new Vector3(TrLinesContainer.position.x,0,TrLinesContainer.position.z);
		TrLineChasePoint.position = new Vector3(TrLineChasePoint.position.x,TrLinesContainer.position.y,TrLineChasePoint.position.z);
	}
	
	void  DragonStop() {
		DragonAnim.animation.Play("stop");
	}
	
	void DestroyDragonTexture() {
		if (thePic != null) {
			Destroy(thePic);					
		}
		if(picDragon!=null)
		{
			Resources.UnloadAsset(picDragon);								
		}
	}
	
	/// <summary>
	/// Frees the previous copy, then loads "dragon" plus the index and assigns a fresh copy to the
	/// matching transporter on singleNinja. The loaded asset is unloaded after copying.
	/// </summary>
	public  void  PutTextureOnDragon (int _idx) {		
		DestroyDragonTexture();
		
		picDragon = Resources.Load("dragon"+_idx.ToString(), typeof(Texture2D));
						
        thePic = (Texture2D) Instantiate(picDragon);

		singleNinja.Transporter[_idx].renderer.material.mainTexture = thePic;

		Resources.UnloadAsset(picDragon);
	}
	
	/// <summary>
	/// Opens the pause menu only in game mode 0, while gaming, and when time isn't already stopped.
	/// </summary>
	void OnApplicationPause() {				
		if (PublicHolder.Instance.GlobalData.theGameMode == 0 && Time.timeScale != 0 && PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming) {
			CSBtnManager.singleBtnManager.ClickPauseBtn();			
		}
	}	
}
