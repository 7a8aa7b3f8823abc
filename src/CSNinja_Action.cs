/*
 * Drives the ninja's skill activation, cloud and smoke effects, invulnerability fade, kill scoring
 * and tutorial steps. CheckIfTiggerSkill checks the ready flag in PublicHolder.Instance.GlobalData
 * and calls WeaponAttack. WeaponAttack slows time to 0.1, then uses Invoke to schedule
 * SetTimeNonScale, PlaySkillName, SkillTrigger and SetNoTransBlackNotSeen. SkillTrigger starts the
 * effect chosen by the sword or the weapon index. Many steps are reached only through Invoke or
 * iTween callbacks named by string, so renaming those methods silently breaks the chain. Tutorial
 * state set by CheckTutorialHint (iFingerTag, isFreeMove, iMovtionHint) controls both skill gating
 * and which press buttons ShowActiveBtns shows.
 */
using UnityEngine;

public partial class CSNinja : MonoBehaviour {
	/// <summary>
	/// In a tutorial without free movement, only a pending finger tag of 3 may pass, and passing it
	/// advances the tutorial. The skill then fires only if it is ready and no rush, background
	/// change, boost, death or Baifa god skill is active.
	/// </summary>
	public void CheckIfTiggerSkill()
	{
		if(PublicHolder.Instance.GlobalData.theGameMode == GameMode.Tutorial 
		   && !isFreeMove
		   && iFingerTag != 3)
			return;
		if(PublicHolder.Instance.GlobalData.theGameMode == GameMode.Tutorial && !isFreeMove)
			ContinueTutorial();
		if(PublicHolder.Instance.GlobalData.isSkillReady
		   && !isOpenRush
		   && !isChangingBG
		   && !isOnBoosting
		   && !isDying
		   && !isBaifaGodSkill)
		{
			HidePressHint();
			WeaponAttack ();
			// Cleared after the attack starts, so the skill must be recharged before it can fire
			// again.
			PublicHolder.Instance.GlobalData.isSkillReady = false;
			PSHintInHand.animation.Stop();
			// Zero scale hides the in-hand hint without deactivating it.
			PSHintInHand.transform.localScale = Vector3.zero;
			csSkillUp.SetBladeToNor(false);
			
		}
	}
	/// <summary>
	/// Gives at most one coin per call: the first coin within 200 units of the ninja. RemoveAt
	/// shifts later indices down, and the break stops the loop there.
	/// </summary>
	void AbsortCoin()//飞出去的金币吸取进来
	{
		for(int i=0 ; i<PublicHolder.Instance.GlobalData.AllCoins.Count ; i++)
		{
			if((myTrans.position - PublicHolder.Instance.GlobalData.AllCoins[i].transform.position).magnitude < 200)
			{
				PublicHolder.Instance.GlobalData.AllCoins[i].transform.GetComponent<CSCoin>().TargetNinja = myTrans;
				PublicHolder.Instance.GlobalData.AllCoins[i].transform.GetComponent<CSCoin>().isToNinja = true;
				// Reparented under the camera's parent so the coin no longer follows its old
				// parent while it flies to the ninja.
				PublicHolder.Instance.GlobalData.AllCoins[i].transform.parent = Camera.mainCamera.transform.parent;
				PublicHolder.Instance.GlobalData.AllCoins.RemoveAt(i);
				break;
			}	
		}
	}
	/// <summary>
	/// Does something only when the Phenix dragon is in use. It records fire use in both counters,
	/// then calls CheckFire with the second flag set.
	/// </summary>
	void PhenixFireTrigger()
	{
		if(PublicHolder.Instance.GlobalData.ninjaInUse.DragonName == DragonName.Phenix)
		{
				AddGetAmount(DictionarySkillTime.Fire);
				AddSkillAmount(DictionarySkillTime.Fire);
				CheckFire(false,true);
		}
	}
	public void CheckIfPhenixFireExit()
	{
		if(PublicHolder.Instance.GlobalData.ninjaInUse.DragonName == DragonName.Phenix && FireBuff!=null)
		{
			// SkillTime is set on the buff's component before Destroy, which Unity carries out
			// only after the current update, so the component can still see the value.
			FireBuff.GetComponent<CSSkillFireBuff>().SkillTime = 1f;
			Destroy(FireBuff);
		}	
	}
	public void ShowCloud()
	{
			CSAudioControl.singleAudio.PlayAu_NinjaUseToiletPaper ();
			// Pending cloud steps are cancelled so a repeat call restarts the 0.15 s then 0.3 s
			// sequence instead of running it twice.
			CancelInvoke("PlayMonkeyCloud");
			CancelInvoke("MonkeyCloudMove");
			GameObject ObjCloudAppearTemp = (GameObject)Instantiate(ObjCloudAppear,myTrans.position,Quaternion.identity);
			ObjCloudAppearTemp.transform.parent = myTrans;
			// Places the appear effect 30 units below the ninja, as a child of the ninja.
			ObjCloudAppearTemp.transform.localPosition = new Vector3(0f,-30f,-30f);
			PlayNinjaHeadAnim(1,200f);
			Invoke("PlayMonkeyCloud",0.15f);
	}
	void PlayMonkeyCloud(){
			TrMonkeyCloud.localScale = Vector3.one;
			TrMonkeyCloud.animation.Play("Anim_monkeyCloudShow");
			// The trail is created once and reused until HideCloud destroys it.
			if(theCloudTrail == null)
			{
				theCloudTrail = (GameObject)Instantiate(ObjCloudTrail,myTrans.position,Quaternion.identity);
				theCloudTrail.transform.parent = TrMonkeyCloud;
				theCloudTrail.transform.localPosition = new Vector3(-30f,-20f,-30f);
			}
			Invoke("MonkeyCloudMove",0.3f);
	}
	void MonkeyCloudMove(){
			TrMonkeyCloud.animation.Play("Anim_monkeyCloudPlay");
	}
	public void HideCloud()
	{
		if(ObjPressRight.activeInHierarchy){
			ObjPressRight.GetComponent<PackedSprite>().DoAnim(0);
		}
		// Cancelling here stops a cloud that is still mid-sequence from showing again after it has
		// been hidden.
		CancelInvoke("PlayMonkeyCloud");
		CancelInvoke("MonkeyCloudMove");
		
		PlayNinjaHeadAnim(0,0.5f);
		// The disappear effect and sound play only if a trail existed, meaning the cloud had
		// actually appeared.
		if(theCloudTrail!=null)
		{
			Destroy(theCloudTrail);
			Instantiate(ObjCloudAppear,myTrans.position + new Vector3(0f,-20f,-30f),Quaternion.identity);
			CSAudioControl.singleAudio.PlayAu_NinjaUseToiletPaper ();
		}
		TrMonkeyCloud.localScale = Vector3.zero;
	}
	void SmokeShow(GameObject initSmoke,Quaternion rot,float y)
	{
		// Spawns smoke only after the ninja has moved at least 20 units in x since the last smoke,
		// or for the jump smoke. For example, with prePosX 100, x 115 spawns nothing and x 120
		// spawns and sets prePosX to 120.
		if(myTrans.position.x - prePosX >= 20f || initSmoke.name.Equals("p_smokejump"))
		{
			if(!PublicHolder.Instance.GlobalData.isNinjaFootSmoke)
			{
				GameObject TempSmoke = null;
				// Foot smoke is taken from the qSmokeFoot pool; other smoke, or foot smoke when
				// the pool is empty, is instantiated.
				if(initSmoke.name.Equals("p_smokefoot") && qSmokeFoot.Count > 0)
				{
					TempSmoke = qSmokeFoot.Dequeue();
					if(TempSmoke != null)
						TempSmoke.GetComponent<CSResueableFootSmoke>().PlayFootSmoke();
				}
				else
					TempSmoke = Instantiate(initSmoke) as GameObject;
				// A null pool entry ends the call without moving prePosX, so the next call tries
				// again.
				if(TempSmoke == null)
					return;
				TempSmoke.transform.position = new Vector3(myTrans.position.x,y,10f);
				TempSmoke.transform.eulerAngles = rot.eulerAngles;
				if(isOnBoosting)
				{
					TempSmoke.transform.localScale = Vector3.one*2f;
					// While boosting, the smoke is doubled in size and its y is fixed: -40 when
					// the ninja is exactly on flUpYvalue, otherwise -70.
					if(myTrans.position.y == flUpYvalue)
						TempSmoke.transform.position = new Vector3(TempSmoke.transform.position.x,-40f,10f);
					else
						TempSmoke.transform.position = new Vector3(TempSmoke.transform.position.x,-70f,10f);
				}
				prePosX = myTrans.position.x;
			}
		}
	}
	void SkyToBlack()
	{
		theBlack.SetActive(true);
		// Takes the depth of theBlack_noTrans so the dark overlay sits at the same z;
		// BlackToNormal later puts it back at -50.
		theBlack.transform.localPosition = new Vector3(theBlack.transform.localPosition.x,theBlack.transform.localPosition.y,theBlack_noTrans.transform.localPosition.z);
		theBlack.renderer.material.color = new Color(0f,0f,0f,0.6f);
	}
	#region attack
	public void WeaponAttack()//构造武器技能
	{
		SwordName sw = PublicHolder.Instance.GlobalData.ninjaInUse.SwordName;
		// The circle turns grey unless the default sword is used with weapon index 0.
		if(sw != SwordName.Default || PublicHolder.Instance.GlobalData.iWeaponIndex != 0)
			CircleChangeToGrey();
		NinjaUnattck(1f);
		if(sw == SwordName.YiLeiJian)
		{
			SkyToBlack();
		}
		else
		{
			theBlack_noTrans.renderer.enabled = true;
		}
		// Invoke delays run on scaled time, so at 0.1 the 0.14 s delay for SetTimeNonScale lasts
		// about 1.4 real seconds. The 0.05 s skill-name delay lasts about 0.5 real seconds.
		Time.timeScale = 0.1f;
		CSAudioControl.singleAudio.PlayAu_SkillTrigger();
		NinjaAnim.CrossFade("attack2");
		if(PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.Baifa)
			Invoke("ChangeToInSkillBaifa",0.5f);
		
		// Weapon index 1, 2 and 3 map to name indices 4, 5 and 8; any other index uses the sword's
		// enum value. For example, iWeaponIndex 2 shows name 5.
		int iSkillNameIndex = 0;
		switch(PublicHolder.Instance.GlobalData.iWeaponIndex)
		{
		case 1:iSkillNameIndex = 4;
			break;
		case 2:iSkillNameIndex = 5;
			break;
		case 3:iSkillNameIndex = 8;
			break;
		default:iSkillNameIndex=(int)sw;
			break;
		}
		// The skill-name object is created on first use and kept for later calls.
		if(theSkillName == null)
		{
			theSkillName = (GameObject)Instantiate(ObjSkillName);
		}
		TrAnim_SkillName = theSkillName.transform.FindChild("SkillNameAnim");
		TrAnim_SkillName.GetComponent<CSSkillNameControl>().ShowSkillName(iSkillNameIndex);
		
		
		TrAnim_SkillOutlook.animation.Play("Anim_SkillOutLook");
		TrAnim_SkillOutlook.animation["Anim_SkillOutLook"].speed = 15f;
		
		Invoke("SetTimeNonScale",0.14f);
		// Stays set after the attack; CheckIfBaifaInSkill reads it to apply Baifa's score bonus.
		PublicHolder.Instance.GlobalData.isPauseCollectSkill = true;
		// These five swords take effect at once; every other sword waits 0.6 s of scaled time.
		if(sw == SwordName.HeiFengJian || sw == SwordName.GuangJian 
		   || sw == SwordName.IPHONE20 || sw == SwordName.MoYanDao || sw == SwordName.BingJian)
		{
			SkillTrigger();
		}
		else{
			
		Invoke("SkillTrigger",0.6f);
		}
		Invoke("SetNoTransBlackNotSeen",0.6f);
		Invoke("PlaySkillName",0.05f);
	}
	public void ChangeToInSkillBaifa()
	{
		// Any earlier attack object is torn down first, so only one stays alive.
		if(TheBaiFaAttack != null)
		{
			TheBaiFaAttack.GetComponent<CSBaiFaAttack>().DestroyAll();
		}
		TheBaiFaAttack = (GameObject)Instantiate(ObjBaiFaAttack);
		TheBaiFaAttack.GetComponent<CSBaiFaAttack>().NinjaAnim = NinjaAnim;
		// Unlike CheckBaifaOnMenu, this also changes the dress and clears the screen without the
		// fire variant.
		ChangeNinjaDress("ninjabandage6",0);
		ClearScreen(false);
	}
	public void CheckBaifaOnMenu()
	{
		if(TheBaiFaAttack != null)
		{
			TheBaiFaAttack.GetComponent<CSBaiFaAttack>().DestroyAll();
		}
		TheBaiFaAttack = (GameObject)Instantiate(ObjBaiFaAttack);
		TheBaiFaAttack.GetComponent<CSBaiFaAttack>().NinjaAnim = NinjaAnim;
	}
	void PlaySkillName()
	{
		CSAudioControl.singleAudio.PlayAu_SkillShowSkillName();
		TrAnim_SkillName.animation.Play();
		// Set after Play so the clip runs at ten times its normal speed.
		TrAnim_SkillName.animation["Anim_SkillName"].speed = 10f;
	}
	void PlayWordSound(float time){
		Invoke ("PlaySound", time);
	}
	void PlaySound(){
	}
	
	void SetNoTransBlackNotSeen()
	{
		// Yi Lei Jian fades the overlay shown by SkyToBlack; other swords hide the overlay that
		// WeaponAttack enabled.
		if(PublicHolder.Instance.GlobalData.ninjaInUse.SwordName == SwordName.YiLeiJian)
		{
			BlackFladeOut();
		}
		else
		{
			theBlack_noTrans.renderer.enabled = false;
		}
		TrAnim_SkillName.localScale = Vector3.zero;
	}
	void BlackFladeOut()
	{
		// Fades alpha to 0 over 2 s, then iTween calls BlackToNormal on this object by name.
		iTween.ColorTo(theBlack, iTween.Hash("a", 0, "time", 2f,
                                                "oncomplete", "BlackToNormal", "oncompletetarget", gameObject));
	}
	void BlackToNormal()
	{
		theBlack.transform.localPosition = new Vector3(theBlack.transform.localPosition.x,theBlack.transform.localPosition.y,-50f);
		theBlack.SetActive(false);
	}
	
	void SkillTrigger()
	{
		isSkillTrigger = true;
		SwordName sw = PublicHolder.Instance.GlobalData.ninjaInUse.SwordName;
		// Weapon index 0 dispatches on the sword; any other index dispatches on the weapon index.
		if(PublicHolder.Instance.GlobalData.iWeaponIndex == 0)
			switch(sw)
		{
			case SwordName.Default :AddSkillAmount(DictionarySkillTime.WuMingDao);CheckZhenYuanLv(true);break;
			
			case SwordName.BingJian:AddSkillAmount(DictionarySkillTime.BingJian);CheckIceSword(true);break;

			case SwordName.LieYanDao:AddSkillAmount(DictionarySkillTime.LieYanDao);CheckFire(true,false);break;
			
			case SwordName.YiLeiJian:AddSkillAmount(DictionarySkillTime.YiLeiJian);
										CheckProtectShieldLv(DictionarySkillTime.YiLeiJian,PublicHolder.Instance.GlobalData.ninjaInUse.GetWeaponSkillTime());break;

			case SwordName.GuangJian:AddSkillAmount(DictionarySkillTime.GuangJian);CheckThunderLv(DictionarySkillTime.GuangJian);break;
			
			case SwordName.LongHaoBi :AddSkillAmount(DictionarySkillTime.LongHaoBi);CheckDragonLv();break;
			
			case SwordName.FanZunJian:AddSkillAmount(DictionarySkillTime.FanZunJian);CheckTianLunLv();break;
			
			case SwordName.IPHONE20:AddSkillAmount(DictionarySkillTime.Iphone20);CheckThunderLv(DictionarySkillTime.Iphone20);break;

			case SwordName.MoYanDao:AddSkillAmount(DictionarySkillTime.MoYanDao);CheckFireRain();break;
			
			case SwordName.HeiFengJian :AddSkillAmount(DictionarySkillTime.HeiFengJian);
					// Baifa whose skill level for the current skin index is 3 or more gets the god
					// skill; otherwise the sword gives a 4-second boost.
					if(PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.Baifa
						&&(int)PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex) >= 3)
					{
						ResetBaifaGodSkill();
						initBaifaGodSkill(BaifaGodSkillTime,true);
					}
					else
					{
						CheckBoostLevel(true,4f,false);
					}
						
						break;
			
			case SwordName.FengMoJian:AddSkillAmount(DictionarySkillTime.FengMoJian);CheckWindBlade();break;
			
			case SwordName.ShuiJian :AddSkillAmount(DictionarySkillTime.ShuiJian);CheckWaterBlade(true,0f);break;

			case SwordName.FiveYuanJian :isFiveYuanJian = true;
																// Random.Range with integers excludes its upper
																// bound, so this yields 0 to 4; the default branch
																// covers 4. Each of the five effects has a
																// one-in-five chance.
																int iRandomMagic = Random.Range(0,5);
																switch (iRandomMagic)
																{
																	case 0:MeetFireSkillBall();break;
																	case 1:MeetBoostSkillBall();break;
																	case 2:MeetThunderSkillBall();break;
																	case 3:MeetMagnetSkillBall();break;
																	default :MeetWaterSkillBall();break;
																}
																break;
			
			default:break;
		}
		else
		{
			switch(PublicHolder.Instance.GlobalData.iWeaponIndex)
			{
				// Weapon 1 acts like GuangJian and weapon 2 like LongHaoBi. Any other index only
				// casts fire rain and records no skill amount.
				case 1:
					AddSkillAmount(DictionarySkillTime.GuangJian);
				CheckThunderLv(DictionarySkillTime.GuangJian);
				break;
				case 2:

					AddSkillAmount(DictionarySkillTime.LongHaoBi);CheckDragonLv();
				break;
				default:
					CheckFireRain();
				break;
			}
		}
	}
	void SetTimeNonScale()
	{
		// Restores the attack animation and game time after the slowed skill intro.
		NinjaAnim["attack2"].speed = 1f;
		Time.timeScale = 1f;
	}
	#endregion
	#region action
	void NinjaRunTo180()
	{
		// Each flip counts as one rolling toward the daily mission.
		PublicHolder.Instance.GlobalData.CurrentDailyMission.AddCurAmount(DMType.RollingTime,1);
		isRotate = false;
		myTrans.localEulerAngles = new Vector3(180f,0f,0f);
		// The trail moves to -2 z when flipped and to +2 in NinjaRunTo0, so it stays on the same
		// side relative to the ninja.
		TrailRender.localPosition = new Vector3(0f,0f,-2f);
		ChangeHeadZDeath(false);
		if(!isOnBoosting)
			PlayRunAnim();
		else
			NinjaAnim.animation.Play("rush");
	}
	void NinjaRunTo0()
	{
		PublicHolder.Instance.GlobalData.CurrentDailyMission.AddCurAmount(DMType.RollingTime,1);
		isRotate = false;
		// Only landing back at 0 degrees resets the jump count and the down flag.
		jumpCount.Value = 0;
		isDown = false;
		myTrans.localEulerAngles = new Vector3(0f,0f,0f);
		TrailRender.localPosition = new Vector3(0f,0f,2f);
		ChangeHeadZDeath(true);
		if(!isOnBoosting)
			PlayRunAnim();
		else
			NinjaAnim.animation.Play("rush");
		
	}
	public void ClearScreen(bool isFireXiaoHei = false)
	{
		// Gives half a second of invulnerability with each clear.
		NinjaUnattck(0.5f);
		CSAudioControl.singleAudio.PlayAu_ClearScreen();
		GameObject TempGO = null;
		if(!isFireXiaoHei)
			TempGO = (GameObject)Instantiate(ObjClearScreen,myTrans.position,Quaternion.identity);
		else
			{
				TempGO = (GameObject)Instantiate(ObjClearScreen_Fire,myTrans.position,Quaternion.identity);
				// The fire variant also leaves a fire effect at the ninja's position.
				Instantiate(ObjClearFire,myTrans.position,Quaternion.identity);
			}
		TempGO.transform.parent = Camera.mainCamera.transform;
		TempGO.transform.localEulerAngles = Vector3.zero;
		// The effect is parented to the camera and pushed to a local z of 200, so it follows the
		// view.
		TempGO.transform.localPosition = new Vector3(TempGO.transform.localPosition.x,TempGO.transform.localPosition.y,200f);
		TempGO.transform.GetComponent<CSClearScreen>().TrNinja = myTrans;
		iClearScreenNum++;
	}
	public void WaterBladeClearScreen()
	{
		NinjaUnattck(0.5f);
		CSAudioControl.singleAudio.PlayAu_ClearScreen();
		
		GameObject TempGO =(GameObject)Instantiate(ObjWaterBladeClear,myTrans.position,Quaternion.identity);
		TempGO.transform.parent = Camera.mainCamera.transform;
		TempGO.transform.localEulerAngles = Vector3.zero;
		TempGO.transform.localPosition = new Vector3(TempGO.transform.localPosition.x,TempGO.transform.localPosition.y,200f);
		TempGO.transform.GetComponent<CSClearScreen>().TrNinja = myTrans;		
		// Same as ClearScreen, except that CSClearScreen is marked as the water circle.
		TempGO.transform.GetComponent<CSClearScreen>().isWaterCircle = true;
		iClearScreenNum++;
	}
	public void NinjaUnattck(float time,bool isInvisible = false)
	{
		if(isInvisible)
		{
			// The see-through fade happens only when asked for. Otherwise only the timer and flag
			// change, and the ninja keeps its look.
			if(MatNinjaChange!= null)
			{
				MatNinjaChange.shader = shaderTrans;
			}
			NinjaInvisible();
			if(theCurHead != null)
			{
				theCurHead.renderer.material.shader = shaderTrans;
			}
			if(theSkirt != null)
			{
				theSkirt.renderer.material.shader = shaderTrans;
			}
		}
		// The new time replaces any time left from an earlier call; it is not added to it.
		flUnattackTime = time;
		isUnattackable.Value = true;
	}
	void NinjaInvisible()
	{
		// Fades alpha from 1 to 0.2 in 0.1 s, waits 1.4 s, returns to 1 in 0.2 s, then restores
		// the shaders. The fade lasts about 1.7 s whatever time was passed to NinjaUnattck.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0.2f, "time", 0.1f,
                                                "onupdate", "UpdateMatAValue", "oncomplete", "NinjaToNormal", "oncompletetarget", gameObject));
	}
	void NinjaToNormal()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.2f, "to", 1f, "time", 0.2f,"delay",1.4f,
                                                "onupdate", "UpdateMatAValue", "oncomplete", "ChangeNinjaMaterialToNormal", "oncompletetarget", gameObject));
	}
	void ChangeNinjaMaterialToNormal()
	{
		if(MatNinjaChange != null)
		{
			MatNinjaChange.shader = shaderNormal;
		}
		if(theCurHead != null)
		{
			theCurHead.renderer.material.shader = shaderNormal;
		}
		if(theSkirt != null)
		{
			theSkirt.renderer.material.shader = shaderNormal;
		}
	}
	void UpdateMatAValue(float aValue)
	{
		// Every body material, plus the head and skirt, gets grey 0.5 with the given alpha.
		for(int i=0 ; i<gameObject.renderer.materials.Length;i++)
		{
			gameObject.renderer.materials[i].SetColor("_Color", new Color(0.5f,0.5f,0.5f, aValue));
		}
		if(theCurHead != null)
		{
			theCurHead.gameObject.renderer.material.SetColor("_Color", new Color(0.5f,0.5f,0.5f, aValue));
		}
		if(theSkirt != null)
		{
			theSkirt.gameObject.renderer.material.SetColor("_Color", new Color(0.5f,0.5f,0.5f, aValue));
		}
	}
	public bool CheckIfBaifaInSkill()
	{
		// True during the Baifa attack window flagged by WeaponAttack, or while the god skill
		// runs.
		return (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.Baifa && PublicHolder.Instance.GlobalData.isPauseCollectSkill) || isBaifaGodSkill;
	}
	public void EnemyTurnToEnergy(Vector3 pos,int num,bool isEnemy,bool isSiguiFire = false)
	{
		int iScoreTotal = 100;
		int iScoreSimple = 0;
		// Only num 3 and num 5 score: 3 gives the kill scoring below, 5 gives a flat 100 and
		// anything else gives 0.
		if(num == 3)
		{
			int iSpecialEnemyValue = Random.Range(0,100);
					if(!isOpenRush && !isChangingBG)
					PublicHolder.Instance.GlobalData.CurrentDailyMission.AddCurAmount(DMType.Enemy,1);
			// A roll of 0 to 99 at or below fSpecialKillRate*100 is a special kill. With a rate of
			// 0.1, rolls 0 to 10 qualify. The title rank then sets 500 (7 or more), 300 (3 or
			// more) or 200.
			if(iSpecialEnemyValue <= fSpecialKillRate*100)
				{
					if((int)PublicHolder.Instance.GlobalData.Title.Title >= 7)
					iScoreTotal = 500;
				else if((int)PublicHolder.Instance.GlobalData.Title.Title >= 3)
					iScoreTotal = 300;
				else
					iScoreTotal = 200;
				}
		else
			iScoreTotal = 100;
			// Sigui fire doubles the score. Otherwise, in Baifa's skill, 200 adds 400 to the score
			// while the popup shows 300.
			if(isSiguiFire)
			{
				iScoreTotal = 2*iScoreTotal;
			}
			else if(CheckIfBaifaInSkill())
			{
				iScoreSimple = 2*iScoreTotal;
				iScoreTotal = (int)(1.5*iScoreTotal);
			}
			
			if(num == 3)
			{
				// isEnemy false counts toward KillEnemy, true toward Obstacle.
				if(!isEnemy)
				{
					KillEnemy += 1;
					KillEnemyScore += iScoreTotal;
				}
				else
				{
					Obstacle += 1;
					ObstacleScore += iScoreTotal;
				}
			}
		}
		else if(num == 5)
		{
			iScoreTotal = 100;
		}
		else
			iScoreTotal = 0;
		// iScoreSimple is used only when the Baifa check passes again and a bonus was computed.
		if(!CheckIfBaifaInSkill() || iScoreSimple == 0)
			AddScoreBase(iScoreTotal);
		else
			AddScoreBase(iScoreSimple);
		GameObject TempGO = (GameObject)Instantiate(EnemyToScore,pos+new Vector3(-15f,0f,0f),Quaternion.identity);
		TempGO.transform.parent = Camera.mainCamera.transform;
		TempGO.GetComponent<CSEnemyToScore>().iScoreAdd = iScoreTotal;
		if(isSiguiFire)
		{
			TempGO.GetComponent<CSEnemyToScore>().isSiguiFire = true;
		}
		GameObject p_coinTrailTemp = null;
		// Spawns num coin trails, taking from CSEnemyInit.qCoinTrail first. A null pooled entry is
		// skipped and not replaced, so fewer trails appear.
		for(int i=0; i<num ; i++)
		{
			if(CSEnemyInit.qCoinTrail.Count<=0){
				p_coinTrailTemp = (GameObject)Instantiate(p_coinTrail,pos,Quaternion.identity);
			}
			else{
				p_coinTrailTemp = CSEnemyInit.qCoinTrail.Dequeue();
				if(p_coinTrailTemp == null)
					continue;
				p_coinTrailTemp.transform.position = pos;
				p_coinTrailTemp.SetActive(true);
			}
			CSCoin_Trail csCoinTrailTemp = p_coinTrailTemp.GetComponent<CSCoin_Trail>();
			// Zero value means the trail is only a visual flying to TrCoinDes.
			csCoinTrailTemp.CoinValue = 0;
			csCoinTrailTemp.target = TrCoinDes;
			csCoinTrailTemp.ResetCoinTrail();
		}
	}
	
	/// <summary>
	/// Expects at least four fields: finger tag, pause tag, pause time or focus spec, and word tag.
	/// Unparseable numbers become 0. Any exception, such as fewer fields, is caught and logged, and
	/// values parsed before it stay set.
	/// </summary>
	public void CheckTutorialHint(string[] _strHint)
	{
		try
		{
		if(csTutorialHint == null) return;
		iFingerTag = -1;
		string[] strFingerTag = _strHint;
		if(!int.TryParse(strFingerTag[0],out iFingerTag)){
			iFingerTag = 0;
		}
		if (!int.TryParse(strFingerTag[1],out iPauseTag)){
			iPauseTag = 0;
		}
		if(iPauseTag != 4){
			if (!int.TryParse(strFingerTag[2],out iPauseTime)){
				iPauseTime = 0;
			}
		}
		else{
			iPauseTime = 3;
			// With pause tag 4, the third field is split on '$' and needs at least four parts;
			// part 0 is ignored. For "a$1$50$30$5" this gives focus type 1, radii 50 and 30, and a
			// pause time of 5. The pause time stays 3 if the fifth part is missing or invalid.
			string[] str = strFingerTag[2].Split('$');
			if(str!=null && str.Length >= 4){
				if(!float.TryParse(str[1],out flFocusType)){
					flFocusType = 0;
				}
				if(!float.TryParse(str[2],out flFocusRadiusX)){
					flFocusRadiusX = 0;
				}
				if(!float.TryParse(str[3],out flFocusRadiusY)){
					flFocusRadiusY = 0;
				}
				if(str.Length>= 5){
					if (!int.TryParse(str[4],out iPauseTime)){
						iPauseTime = 3;
					}
				}
			}
		}
		
		if (!int.TryParse(strFingerTag[3],out iWordTag)){
			iWordTag = 0;
		}
		// Keeps the last two digits: 123 becomes 23.
		iWordTag %= 100;
		
		switch(iFingerTag)
		{
		case 0:
			iMovtionHint = 2;
					ShowActiveBtns();
			if(iPauseTag == 4){
				// Only finger tag 0 fetches the focus from csEnemy; tags 1 to 3 reuse whatever
				// focus the last tag-0 call stored.
				TrTutorialFocus = csEnemy.GetTutorialFocus();
				if(TrTutorialFocus != null && csTutorialHint!=null)
					csTutorialHint.ShowTutorialWordsWithFocus(flFocusType,TrTutorialFocus.position.x,TrTutorialFocus.position.y,flFocusRadiusX,flFocusRadiusY,1f,iPauseTime,iWordTag);
			}
			else
			csTutorialHint.ShowTutorialWords(iPauseTag,iPauseTime, iWordTag);
			break;
		case 1:
			if(PublicHolder.Instance.GlobalData.iOperationMode == 0)
				ObjPressRight.transform.localScale = Vector3.one;
			iFingerTag = 1;
			if(iPauseTag == 4){
				if(TrTutorialFocus != null && csTutorialHint!=null)
					csTutorialHint.ShowTutorialAnimationWithFocus(flFocusType,TrTutorialFocus.position.x,TrTutorialFocus.position.y,flFocusRadiusX,flFocusRadiusY,1f,1, iWordTag);
			}
		#region
			else{
				iMovtionHint = 1;
			csTutorialHint.ShowTutorialAnimation(1, iWordTag);
			}
		#endregion
			break;
		case 2:
			if(PublicHolder.Instance.GlobalData.iOperationMode == 0)
				ObjPressLeft.transform.localScale = Vector3.one;
			iFingerTag = 2;
			if(iPauseTag == 4){
				if(TrTutorialFocus != null && csTutorialHint!=null)
					csTutorialHint.ShowTutorialAnimationWithFocus(flFocusType,TrTutorialFocus.position.x,TrTutorialFocus.position.y,flFocusRadiusX,flFocusRadiusY,1f,2,iWordTag);
			}
			else{
				iMovtionHint = 0;
			csTutorialHint.ShowTutorialAnimation(2, iWordTag);
			}
			break;
		// This is the only finger tag that lets CheckIfTiggerSkill fire the skill during a locked
		// tutorial.
		case 3:
			iFingerTag = 3;
		if(iPauseTag == 4){
				if(TrTutorialFocus != null && csTutorialHint!=null)
					csTutorialHint.ShowTutorialAnimationWithFocus(flFocusType,TrTutorialFocus.position.x,TrTutorialFocus.position.y,flFocusRadiusX,flFocusRadiusY,1f,3,iWordTag);
			}
		else{
				iMovtionHint = 0;
			csTutorialHint.ShowTutorialAnimation(3, iWordTag);
		}
			break;
		case 4:
			iMovtionHint = 2;
			ShowActiveBtns();
			isTutorialNotControl = true;
			isFreeMove = false;
			// Tags 4 and 5 lock control, then check one second later that the ninja reached the
			// upper or lower line.
			Invoke("CheckIfNinjaAboveLine",1f);
			break;
		case 5:
			iMovtionHint = 2;
			ShowActiveBtns();
			isTutorialNotControl = true;
			isFreeMove = false;
			Invoke("CheckIfNinjaDownLine",1f);
			break;
		case 6:
			iMovtionHint = 3;
			ShowActiveBtns();
			isTutorialNotControl = false;
			isFreeMove = true;
			break;
		case 7:
			iMovtionHint = 2;
			ShowActiveBtns();
			isTutorialNotControl = true;
			isFreeMove = false;
			break;
		case 8:
			iMovtionHint = 3;
			ShowActiveBtns();
			// Resets both coin counters before showing the pass condition.
			CoinNum = 0;
			CoinTotal = 0;
			csTutorialHint.ShowPassCondition(iPauseTime,iPauseTag, iWordTag);
			isTutorialNotControl = false;
			break;
		case 9:
			iMovtionHint = 2;
			ShowActiveBtns();
			csTutorialHint.ShowResult(false);
			break;
		default:break;
		}
		}
		catch(System.Exception)
		{
			PublicHolder.Instance.GlobalData.Logger(" check tutrorial hint fail ..",false);
		}
	}
	void ContinueTutorial()
	{
		if(csTutorialHint == null)
			return;
		csTutorialHint.ContinueTutorial();
		// Locked control hides both press buttons; free control shows both.
		if(isTutorialNotControl)
		{
			iMovtionHint = 2;
			ShowActiveBtns();
		}
		else
		{
			iMovtionHint = 3;
			ShowActiveBtns();
		}
	}
	public void ShowActiveBtns()
	{
		// 0 shows only left, 1 only right, 2 neither, and any other value both. A shown button has
		// its tween stopped and its scale reset to one.
		switch(iMovtionHint)
		{
		case 0: ObjPressLeft.gameObject.SetActive(true);
			iTween.Stop(ObjPressLeft.gameObject) ;
			ObjPressLeft.transform.localScale = Vector3.one;
			ObjPressRight.gameObject.SetActive(false);break;
		case 1: ObjPressLeft.gameObject.SetActive(false); 
			ObjPressRight.gameObject.SetActive(true);
			iTween.Stop(ObjPressRight.gameObject) ;
			ObjPressRight.transform.localScale = Vector3.one;break;
		case 2: ObjPressLeft.gameObject.SetActive(false); 
			ObjPressRight.gameObject.SetActive(false);break;
		default: 
			ObjPressLeft.gameObject.SetActive(true); 
			ObjPressRight.gameObject.SetActive(true);
			iTween.Stop(ObjPressRight.gameObject) ;
			ObjPressRight.transform.localScale = Vector3.one;
			iTween.Stop(ObjPressLeft.gameObject) ;
			ObjPressLeft.transform.localScale = Vector3.one;break;
		}
	}	
	void CheckIfNinjaAboveLine()
	{
		// If the ninja is still below flUpYvalue, it plays jump2 and sets isRotate and is0Degree.
		if(myTrans.localPosition.y < flUpYvalue)
		{
			isRotate = true;
			NinjaAnim.animation.Play("jump2");
			is0Degree = true;
		}
	}
	void CheckIfNinjaDownLine()
	{
		// Mirrors CheckIfNinjaAboveLine for a ninja still at or above flUpYvalue, setting
		// is180Degree instead.
		if(myTrans.localPosition.y >= flUpYvalue)
		{
			isRotate = true;
			NinjaAnim.animation.Play("jump2");
			is180Degree = true;
		}
	}
	#endregion	
}
