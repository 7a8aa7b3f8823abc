/*
 * Runs the revive ("continue") flow after the ninja dies, then reports the finished run.
 * ContinueBtnShow uses the continue count, the friend lists, the own-character list and the player
 * title to choose between a paused continue board (friend, own character, or one paid continue)
 * and going straight to game over through SkipContinueGame and CountDownGameOver. A choice on the
 * board goes through ContinueCharacter or MoneyContinueCharacter into ContinueGame. ContinueGame
 * unpauses, lifts the ninja to height 200 and schedules NinjaShowAfterDie, which logs the segment
 * and grants revive skills. FinalScoreBoardShow restores the pre-continue ninja and, in Normal and
 * Battle modes, makes sure the server is reachable. OnFinalScoreBoardShow then sends per-segment
 * distances, ninja ids and item counts with FinishGame4.
 */
using System;
using MySecret;
using UnityEngine;

public partial class CSNinja : MonoBehaviour
{
	private void ContinueBtnShow()
	{
		// The death cause is stored per continue slot, with index 0 for the first death, so the
		// final report can send all six DeathKind entries; iDeathKind is cleared for the next
		// life.
		this.DeathKind[this.iContinueNum] = this.iDeathKind;
		this.iDeathKind = 0;
		CSAudioControl.singleAudio.StopBGMusic(false);
		this.isSkillTrigger = true;
		// Sets the global grey factor to 1 for the death screen; NinjaShowAfterDie sets it back to
		// -1 when play resumes.
		Shader.SetGlobalFloat("_NotColor_GreyFactor", 1f);
		this.HidePressHint();
		this.HideSkillLogoLeft();
		// Saves the move rate so ContinueGame can put it back after the revive.
		this.flPreMoveRate = PublicHolder.Instance.GlobalData.flmoveRate;
		// Cancels any pending scheduled call of this method so the board is not opened twice.
		base.CancelInvoke("ContinueBtnShow");
		// In an active tutorial that is not a title exam there is no continue: the run ends at
		// once and the tutorial result is shown.
		if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Tutorial && !PublicHolder.Instance.GlobalData.isTitleExam && PublicHolder.Instance.GlobalData.Tutorial.CheckIfTutorial())
		{
			this.myTrans.parent = Camera.mainCamera.transform;
			this.isContinueForCoin = false;
			this.isContinuePause = false;
			PublicHolder.Instance.GlobalData.theGameState = GameState.GameOver;
			Time.timeScale = 1f;
			this.csTutorialHint.ShowResult(true);
			return;
		}
		// Outside the tutorial proper, or in a title exam, the friend continue (slot 0) is skipped
		// by moving straight to continue 1.
		if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Tutorial && (!PublicHolder.Instance.GlobalData.Tutorial.CheckIfTutorial() || PublicHolder.Instance.GlobalData.isTitleExam) && this.iContinueNum == 0)
		{
			this.iContinueNum = 1;
		}
		this.DisableTrailRender();
		bool flag = false;
		// Slot 0 is the friend continue. It is offered if either the local or the network friend
		// list has entries; otherwise the count moves on to the own-character continues.
		if (this.iContinueNum == 0)
		{
			if (this.listOfContinueNinja.Count > 0 || PublicHolder.Instance.GlobalData.ListOfContinueNinja.Count > 0)
			{
				flag = true;
			}
			else
			{
				this.iContinueNum++;
			}
		}
		if (flag)
		{
			this.CompleteShowContinueBtn(false);
		}
		else if (this.listOfOurCharacter.Count > 0)
		{
			// Own-character continues need a rising title: continue 1 needs HalfMaster, 2 needs
			// Asura and 3 needs Thunder. For example, iContinueNum 2 with title Asura opens the
			// own-character board, while iContinueNum 4 never does and falls through to the paid
			// continue check.
			if (this.iContinueNum == 1 && PublicHolder.Instance.GlobalData.Title.Title >= FinalTitle.HalfMaster)
			{
				flag = true;
			}
			else if (this.iContinueNum == 2 && PublicHolder.Instance.GlobalData.Title.Title >= FinalTitle.Asura)
			{
				flag = true;
			}
			else if (this.iContinueNum == 3 && PublicHolder.Instance.GlobalData.Title.Title >= FinalTitle.Thunder)
			{
				flag = true;
			}
			if (flag)
			{
				this.CompleteShowContinueBtn(false);
			}
			else if (!this.isMoneyContinueNinja)
			{
				// One paid continue is allowed per run; isMoneyContinueNinja is set when it is
				// taken, so a later death skips it.
				if (this.isConditionForMoneyContinue())
				{
					this.CompleteShowContinueBtn(true);
				}
				else
				{
					this.SkipContinueGame();
				}
			}
			else
			{
				this.SkipContinueGame();
			}
		}
		else if (!this.isMoneyContinueNinja)
		{
			// With no own characters left, the paid continue is still offered once the continue
			// count is past the free slots the title covers, e.g. title HalfMaster with
			// iContinueNum 2.
			if ((PublicHolder.Instance.GlobalData.Title.Title >= FinalTitle.Thunder && this.iContinueNum > 3) || (PublicHolder.Instance.GlobalData.Title.Title >= FinalTitle.Asura && this.iContinueNum > 2) || (PublicHolder.Instance.GlobalData.Title.Title >= FinalTitle.HalfMaster && this.iContinueNum > 1))
			{
				if (this.isConditionForMoneyContinue())
				{
					this.CompleteShowContinueBtn(true);
				}
				else
				{
					this.SkipContinueGame();
				}
			}
			else
			{
				this.SkipContinueGame();
			}
		}
		else
		{
			this.SkipContinueGame();
		}
		// Whatever was chosen, any live BaiFa attack objects are removed.
		if (this.TheBaiFaAttack != null)
		{
			this.TheBaiFaAttack.GetComponent<CSBaiFaAttack>().DestroyAll();
		}
	}

	/// <summary>
	/// Only the title decides whether the paid continue may be offered.
	/// </summary>
	private bool isConditionForMoneyContinue()
	{
		return PublicHolder.Instance.GlobalData.Title.Title >= FinalTitle.HalfMaster;
	}

	private void CompleteShowContinueBtn(bool isMoneyContinue = false)
	{
		this.CancelNinjaAction();
		this.DisableNinjaSkill();
		this.TrailRender.localPosition = new Vector3(0f, 0f, 2f);
		// timeScale 0 pauses gameplay while the board is up; ContinueGame or CountDownGameOver set
		// it back to 1.
		Time.timeScale = 0f;
		this.theContinueBoard = UnityEngine.Object.Instantiate(this.ObjContinueLogic) as GameObject;
		CSContinueNinjaLogic component = this.theContinueBoard.GetComponent<CSContinueNinjaLogic>();
		this.theBlack.active = true;
		if (!isMoneyContinue)
		{
			// With iContinueNum 0 the friend panel is shown, otherwise the own-character panel.
			if (this.iContinueNum == 0)
			{
				component.ShowContinueFriend();
			}
			else
			{
				component.ShowOurCharacter();
			}
		}
		else
		{
			// Marks the paid continue as used and switches the ninja in use back to the one from
			// before any continue, which MoneyContinueCharacter then puts on screen.
			this.isMoneyContinueNinja = true;
			PublicHolder.Instance.GlobalData.ninjaInUse.HandleNinja((NinjaName)this.iPreContinueNinja);
			component.ShowLastContinueCharacter();
		}
		// ignoretimescale is needed because timeScale is 0 here; without it the fade to alpha 0.6
		// would not advance.
		iTween.ColorTo(this.theBlack, iTween.Hash(new object[]
		{
			"a",
			0.6f,
			"time",
			0.1f,
			"ignoretimescale",
			true
		}));
		// isContinuePause marks that the board is waiting for a choice.
		this.isContinuePause = true;
		this.isContinueForCoin = false;
	}

	/// <summary>
	/// The price index is the continue number minus one, clamped into the table: iContinueNum 1
	/// reads ninjaPrice[0], and counts past the end reuse the last price.
	/// </summary>
	public byte GetContinuePrice()
	{
		return this.ninjaPrice[Mathf.Clamp(this.iContinueNum - 1, 0, this.ninjaPrice.Length - 1)];
	}

	/// <summary>
	/// iChar indexes the options shown on the board. In slot 0 the first listOfContinueNinja.Count
	/// options are local friends and the rest map into the global ListOfContinueNinja; e.g. with 3
	/// local friends, iChar 4 is network entry 1. In later slots iChar indexes listOfOurCharacter.
	/// </summary>
	public void ContinueCharacter(int iChar)
	{
		if (this.iContinueNum == 0)
		{
			// Local friends cost nothing. The friend's ninja, weapon, sword and skin are copied
			// into ninjaInUse with the current dragon, and RecoveryTime is set to now after the
			// continue starts.
			if (iChar < this.listOfContinueNinja.Count)
			{
				this.iContinueIndex = this.listOfContinueNinja[iChar];
				this.isNetFriend = false;
				CSGlobalData.FriendProperty friendProperty = PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[this.iContinueIndex];
				PublicHolder.Instance.GlobalData.ninjaInUse.HandleNinja(new CSGlobalData.NinjaProperty(friendProperty.ninja, friendProperty.NinjaLevel, friendProperty.weaponID, friendProperty.SwordLevel, friendProperty.SkinIndex), new CSGlobalData.DragonProperty((DragonName)(this.iDragonIndex + 1), 0));
				this.ChangeNinjaOutLook((int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName, true, PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex, false);
				this.ContinueGame();
				friendProperty.RecoveryTime = DateTime.Now;
			}
			else
			{
				// Network friends cost 100 coins. Without enough coins the choice is stored in
				// iContinueNinja, the coin shop opens and isContinueForCoin marks that the board
				// is waiting on a purchase.
				if (PublicHolder.Instance.GlobalData.Bank.Coins < 100UL)
				{
					PublicHolder.Instance.GlobalData.iContinueNinja = iChar;
					this.csBtnManager.ShowBuyCoin(1);
					this.isContinueForCoin = true;
					return;
				}
				this.iContinueIndex = iChar - this.listOfContinueNinja.Count;
				this.isNetFriend = true;
				CSGlobalData.ContinueNinjaProperty continueNinjaProperty = PublicHolder.Instance.GlobalData.ListOfContinueNinja[iChar - this.listOfContinueNinja.Count];
				// Coins are spent only in Normal mode; other modes continue for free.
				if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Normal)
				{
					PublicHolder.Instance.GlobalData.Bank.UseCoin2(100UL, "9");
				}
				PublicHolder.Instance.GlobalData.ninjaInUse.HandleNinja(new CSGlobalData.NinjaProperty(continueNinjaProperty.Ninja, continueNinjaProperty.NinjaLv, continueNinjaProperty.weaponID, continueNinjaProperty.SwordLv, continueNinjaProperty.SkinIndex), new CSGlobalData.DragonProperty((DragonName)(this.iDragonIndex + 1), 0));
				this.ChangeNinjaOutLook((int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName, true, PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex, false);
				this.ContinueGame();
			}
		}
		else
		{
			// Own-character continues are paid in jades at GetContinuePrice.
			ulong continuePrice = this.GetContinuePrice();
			if (PublicHolder.Instance.GlobalData.Bank.Jades >= continuePrice)
			{
				int iCharIndex = this.listOfOurCharacter[iChar];
				if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Normal)
				{
					PublicHolder.Instance.GlobalData.Bank.UseJade2(continuePrice, "6");
				}
				PublicHolder.Instance.GlobalData.ninjaInUse.HandleNinja((NinjaName)iCharIndex);
				this.ChangeNinjaOutLook((int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName, true, PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex, false);
				this.ContinueGame();
				// The used character is removed after continuing so it cannot be picked again; its
				// index was read before the removal.
				this.listOfOurCharacter.RemoveAt(iChar);
			}
			else
			{
				// With too few jades, the same coin-shop path as above runs, with ShowBuyCoin(0).
				PublicHolder.Instance.GlobalData.iContinueNinja = iChar;
				this.csBtnManager.ShowBuyCoin(0);
				this.isContinueForCoin = true;
			}
		}
	}

	/// <summary>
	/// Used for the paid continue, where CompleteShowContinueBtn already set the ninja in use, so
	/// only the look is refreshed before resuming.
	/// </summary>
	public void MoneyContinueCharacter()
	{
		this.ChangeNinjaOutLook((int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName, true, PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex, false);
		this.ContinueGame();
	}

	public void ContinueGame()
	{
		// Resumes play after any continue choice and cancels a pending ContinueBtnShow so the
		// board cannot reopen.
		base.CancelInvoke("ContinueBtnShow");
		this.NinjaUnattck(2f, false);
		if (PublicHolder.Instance.GlobalData.theGameMode != GameMode.Tutorial || PublicHolder.Instance.GlobalData.isTitleExam)
		{
			CSAudioControl.singleAudio.PlayAu_ContinueGame();
		}
		// The ninja is made kinematic and gravity-free while it is moved off screen.
		base.rigidbody.useGravity = false;
		base.rigidbody.isKinematic = true;
		if (this.theContinueBoard != null)
		{
			UnityEngine.Object.Destroy(this.theContinueBoard);
		}
		this.isContinuePause = false;
		this.isContinueForCoin = false;
		PublicHolder.Instance.GlobalData.isLineChasing = false;
		this.isLineStateChasing = false;
		this.isLineReachNinjaFoot = false;
		this.isLineFallOver = false;
		this.isLineToNotSeenPos = true;
		this.isDying = false;
		this.isDisableNinjaAction = true;
		// Detaches the ninja from the camera, which CountDownGameOver and the tutorial path parent
		// it to, and places it at height 200. NinjaShowAfterDie runs half a second later, with
		// time running at scale 1.
		this.myTrans.parent = Camera.mainCamera.transform.parent;
		this.myTrans.localEulerAngles = Vector3.zero;
		this.isNinjaShowAfterDie = true;
		this.myTrans.position = new Vector3(this.myTrans.position.x, 200f, 0f);
		base.Invoke("NinjaShowAfterDie", 0.5f);
		this.NinjaAnim.animation.Play("fall");
		// The black overlay fades out only if it is shown; BlackATo0 runs on this object when the
		// fade ends.
		if (this.theBlack.activeSelf)
		{
			iTween.ColorTo(this.theBlack, iTween.Hash(new object[]
			{
				"a",
				0,
				"time",
				0.1f,
				"oncomplete",
				"BlackATo0",
				"oncompletetarget",
				base.gameObject
			}));
		}
		Time.timeScale = 1f;
		this.flmoveFactor = 2f;
		this.csCamera.enabled = true;
		if (this.TrBambooInsideNinja != null)
		{
			UnityEngine.Object.Destroy(this.TrBambooInsideNinja.gameObject);
		}
		// The move rate saved in ContinueBtnShow is restored.
		PublicHolder.Instance.GlobalData.flmoveRate = this.flPreMoveRate;
		// Bamboo and blade deaths each leave a white smoke puff at the ninja's position and clear
		// their flag.
		if (this.isBambooDie)
		{
			UnityEngine.Object.Instantiate(this.ObjSmokeWhite, this.myTrans.position, Quaternion.identity);
			this.isBambooDie = false;
		}
		if (this.isBladeDie)
		{
			UnityEngine.Object.Instantiate(this.ObjSmokeWhite, this.myTrans.position, Quaternion.identity);
			this.isBladeDie = false;
		}
		CSAudioControl.singleAudio.PlayBGWhenContinue();
	}

	private void NinjaShowAfterDie()
	{
		// RunDistance[n] holds the total distance when life n ended, stored before the count is
		// raised. For example, a first death at 1200 stores RunDistance[0] = 1200, and
		// iContinueNum becomes 1.
		this.RunDistance[this.iContinueNum] = (int)this.flDistance;
		this.iContinueNum++;
		PublicHolder.Instance.GlobalData.CurrentDailyMission.AddCurAmount(DMType.UseContinueCount, 1U);
		this.SetWeaponIndexToDefault();
		this.ShowSkillLogoAndScore(false);
		this.NinjaDataInGame();
		// ControlID[n-1] records which ninja ran after continue n; the bounds keep the write
		// inside six entries.
		if (this.iContinueNum >= 1 && this.iContinueNum <= 6)
		{
			this.ControlID[this.iContinueNum - 1] = (byte)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName;
		}
		this.ClearScreen(false);
		// Undoes the grey screen set by ContinueBtnShow.
		Shader.SetGlobalFloat("_NotColor_GreyFactor", -1f);
		this.CircleChangeToColor();
		this.EnableTrailRender();
		this.jumpCount.Value = 0;
		this.isDisableNinjaAction = true;
		this.isBambooDie = false;
		PublicHolder.Instance.GlobalData.isLineChasing = false;
		this.isDown = true;
		this.isFly = false;
		this.isDying = false;
		this.isRotate = false;
		this.myTrans.position = new Vector3(this.myTrans.position.x, this.myTrans.position.y, 0f);
		this.PlayNinjaHeadAnim(0, 0.5f);
		// isClickMoneyContinue stays set for the rest of the run and adds 9 to the continueUse
		// code in the final report.
		if (this.isMoneyContinueNinja)
		{
			this.isClickMoneyContinue = true;
		}
		// Revive bonuses are skipped only during an active tutorial that is not a title exam.
		if (PublicHolder.Instance.GlobalData.theGameMode != GameMode.Tutorial || PublicHolder.Instance.GlobalData.isTitleExam || !PublicHolder.Instance.GlobalData.Tutorial.CheckIfTutorial())
		{
			// Title Legend or the paid continue grants Thunder, with a protect-shield value of 10
			// for a paid continue and 8 otherwise. Title Wanted gives 5. Lower titles get
			// WuMingDao and StartUnattackWarning(4).
			if (PublicHolder.Instance.GlobalData.Title.Title >= FinalTitle.Legend || this.isMoneyContinueNinja)
			{
				this.AddGetAmount(DictionarySkillTime.Thunder);
				this.AddSkillAmount(DictionarySkillTime.Thunder);
				if (this.isMoneyContinueNinja)
				{
					this.CheckProtectShieldLv(DictionarySkillTime.Thunder, 10f);
				}
				else
				{
					this.CheckProtectShieldLv(DictionarySkillTime.Thunder, 8f);
				}
			}
			else if (PublicHolder.Instance.GlobalData.Title.Title >= FinalTitle.Wanted)
			{
				this.AddGetAmount(DictionarySkillTime.Thunder);
				this.AddSkillAmount(DictionarySkillTime.Thunder);
				this.CheckProtectShieldLv(DictionarySkillTime.Thunder, 5f);
			}
			else
			{
				this.AddSkillAmount(DictionarySkillTime.WuMingDao);
				this.StartUnattackWarning(4f);
			}
			// Ninja-specific extras depend on the skill level of the current skin: Sigui at
			// SecondSkill or above gains Fire.
			if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.Sigui && PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex) >= NinjaSkillType.SecondSkill)
			{
				this.AddGetAmount(DictionarySkillTime.Fire);
				this.AddSkillAmount(DictionarySkillTime.Fire);
				this.CheckFire(false, false);
			}
			// Baifa gets Boost. At exactly SecondSkill it gets a boost of 100; at ThirdSkill or
			// above its god skill is reset and restarted with BaifaGodSkillTime.
			if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.Baifa)
			{
				if (PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex) == NinjaSkillType.SecondSkill)
				{
					this.AddGetAmount(DictionarySkillTime.Boost);
					this.AddSkillAmount(DictionarySkillTime.Boost);
					this.CheckBoostLevel(false, 100f, false);
				}
				else if (PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex) >= NinjaSkillType.ThirdSkill)
				{
					this.AddGetAmount(DictionarySkillTime.Boost);
					this.AddSkillAmount(DictionarySkillTime.Boost);
					this.ResetBaifaGodSkill();
					this.initBaifaGodSkill(this.BaifaGodSkillTime, false);
				}
			}
			// XiaoHei gets a scroll: GenerateScroll(true) at ThirdSkill or above,
			// GenerateScroll(false) at SecondSkill, and nothing below.
			if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.XiaoHei)
			{
				NinjaSkillType skillLevelIndex = PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex);
				if (skillLevelIndex >= NinjaSkillType.ThirdSkill)
				{
					this.AddGetAmount(DictionarySkillTime.Scroll);
					this.GenerateScroll(true);
				}
				else if (skillLevelIndex == NinjaSkillType.SecondSkill)
				{
					this.AddGetAmount(DictionarySkillTime.Scroll);
					this.GenerateScroll(false);
				}
			}
		}
	}

	private void SetWeaponIndexToDefault()
	{
		PublicHolder.Instance.GlobalData.iWeaponIndex = 0;
	}

	private void SetFanTuanIndexToDefault()
	{
		PublicHolder.Instance.GlobalData.iFanTuanIndex = 0;
		// Unlike the weapon index, the FanTuan index is also written to stored data.
		CSDataTool.Instance.SetInt("iFanTuanIndex", 0, true);
	}

	/// <summary>
	/// Declines the continue and goes to the game-over sequence.
	/// </summary>
	public void SkipContinueGame()
	{
		this.isContinuePause = false;
		this.isContinueForCoin = false;
		this.CountDownGameOver();
	}

	public void ClearWhenOver(bool isOnlyEnemy = false)
	{
		if (PublicHolder.Instance.GlobalData.AllEnemys.Count > 0)
		{
			// Walking from the end keeps unvisited indices in place even if a RemoveFromList
			// handler shrinks the list. Null or inactive entries are skipped, and the list is
			// cleared afterwards either way.
			for (int i = PublicHolder.Instance.GlobalData.AllEnemys.Count - 1; i >= 0; i--)
			{
				if (PublicHolder.Instance.GlobalData.AllEnemys[i] != null && PublicHolder.Instance.GlobalData.AllEnemys[i].activeSelf)
				{
					PublicHolder.Instance.GlobalData.AllEnemys[i].SendMessage("RemoveFromList");
				}
			}
			PublicHolder.Instance.GlobalData.AllEnemys.Clear();
		}
		if (PublicHolder.Instance.GlobalData.AllSmallEnemys.Count > 0)
		{
			for (int j = PublicHolder.Instance.GlobalData.AllSmallEnemys.Count - 1; j >= 0; j--)
			{
				if (PublicHolder.Instance.GlobalData.AllSmallEnemys[j] != null && PublicHolder.Instance.GlobalData.AllSmallEnemys[j].activeSelf)
				{
					PublicHolder.Instance.GlobalData.AllSmallEnemys[j].SendMessage("RemoveFromList");
				}
			}
			PublicHolder.Instance.GlobalData.AllSmallEnemys.Clear();
		}
		// isOnlyEnemy stops after the two enemy lists, leaving coins, benefits and the horn object
		// alone.
		if (isOnlyEnemy)
		{
			return;
		}
		if (PublicHolder.Instance.GlobalData.AllCoins.Count > 0)
		{
			for (int k = PublicHolder.Instance.GlobalData.AllCoins.Count - 1; k >= 0; k--)
			{
				if (PublicHolder.Instance.GlobalData.AllCoins[k] != null && PublicHolder.Instance.GlobalData.AllCoins[k].activeSelf)
				{
					PublicHolder.Instance.GlobalData.AllCoins[k].SendMessage("RemoveFromList");
				}
			}
			PublicHolder.Instance.GlobalData.AllCoins.Clear();
		}
		if (PublicHolder.Instance.GlobalData.AllBenefit.Count > 0)
		{
			for (int l = PublicHolder.Instance.GlobalData.AllBenefit.Count - 1; l >= 0; l--)
			{
				if (PublicHolder.Instance.GlobalData.AllBenefit[l] != null && PublicHolder.Instance.GlobalData.AllBenefit[l].activeSelf)
				{
					// Benefits are destroyed directly instead of being messaged.
					UnityEngine.Object.Destroy(PublicHolder.Instance.GlobalData.AllBenefit[l]);
				}
			}
			PublicHolder.Instance.GlobalData.AllBenefit.Clear();
		}
		if (this.theHornCD != null)
		{
			UnityEngine.Object.Destroy(this.theHornCD);
		}
	}

	public void CountDownGameOver()
	{
		// Ends the run: hides the game UI, re-parents the ninja to the camera, closes any continue
		// board and sets GameOver with normal time.
		if (this.TrGameUI.gameObject.activeSelf)
		{
			this.HideMovtionBtns();
			this.TrGameUI.GetComponent<CSOnEnable>().Hide();
		}
		this.myTrans.parent = Camera.mainCamera.transform;
		if (this.theHornCD != null)
		{
			UnityEngine.Object.Destroy(this.theHornCD);
		}
		this.isContinueForCoin = false;
		this.isContinuePause = false;
		PublicHolder.Instance.GlobalData.theGameState = GameState.GameOver;
		Time.timeScale = 1f;
		if (this.theContinueBoard != null)
		{
			UnityEngine.Object.Destroy(this.theContinueBoard);
		}
		// With open buttons pending, their container is moved to z 80; CheckListOpenBtnsCount runs
		// after 0.5 seconds in either case.
		if (this.ListOpenBtns.Count > 0)
		{
			this.ObjOpenBtnContainer.transform.localPosition = new Vector3(this.ObjOpenBtnContainer.transform.localPosition.x, this.ObjOpenBtnContainer.transform.localPosition.y, 80f);
		}
		base.Invoke("CheckListOpenBtnsCount", 0.5f);
	}

	public void FinalScoreBoardShow()
	{
		// Puts back the ninja from before any continue so the swaps do not stick, then reports the
		// run.
		PublicHolder.Instance.GlobalData.ninjaInUse.HandleNinja((NinjaName)this.iPreContinueNinja);
		if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Normal || PublicHolder.Instance.GlobalData.theGameMode == GameMode.Battle)
		{
			// If the heartbeat fails, the handler is removed and then added, so it is never
			// attached twice. A wait circle is shown, EnableServer(false) is called, and the
			// report waits for OnNetStatusChanged. Other modes go straight to
			// AfterFinalScoreBoardShow with no server check.
			if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
			{
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= this.OnNetStatusChanged;
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += this.OnNetStatusChanged;
				CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
				PublicHolder.Instance.GlobalData.EnableServer(false);
			}
			else
			{
				this.OnNetStatusChanged(true);
			}
		}
		else
		{
			this.AfterFinalScoreBoardShow();
		}
	}

	private void OnNetStatusChanged(bool isSuccess)
	{
		// Hides the wait circle on any status change. Only success unsubscribes and sends the
		// report, so after a failure the handler stays attached for the next event.
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		if (isSuccess)
		{
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= this.OnNetStatusChanged;
			this.OnFinalScoreBoardShow();
		}
	}

	private void OnFinalScoreBoardShow()
	{
		CSGlobalData globalData = PublicHolder.Instance.GlobalData;
		uint score = (uint)this.Score_Total;
		uint num = (uint)this.CoinTotal;
		// GetCoinAdd is a percent bonus: with CoinTotal 500 and coinAdd 20, num = 500 * 1.2 = 600,
		// truncated to a whole uint.
		int coinAdd = PublicHolder.Instance.GlobalData.ActSystem.GetCoinAdd();
		if (coinAdd > 0)
		{
			num = (uint)((float)num * (1f + (float)coinAdd * 0.01f));
		}
		uint time = (uint)this.gameTime;
		uint friendId = 0U;
		uint continueId = 0U;
		byte continueUse = 0;
		this.Curpn = PublicHolder.Instance.GlobalData.GetPerformByScore(score);
		int num2 = 0;
		int num3 = 0;
		// Looks up the friend who gave the slot-0 continue, with bounds and null checks; on an
		// exception the message is logged and the ids stay 0.
		try
		{
			if (this.iContinueNum >= 1)
			{
				// isNetFriend picks the list that iContinueIndex points into, as set by
				// ContinueCharacter.
				if (this.isNetFriend)
				{
					if (this.iContinueIndex >= 0 && this.iContinueIndex < PublicHolder.Instance.GlobalData.ListOfContinueNinja.Count)
					{
						CSGlobalData.ContinueNinjaProperty continueNinjaProperty = PublicHolder.Instance.GlobalData.ListOfContinueNinja[this.iContinueIndex];
						if (continueNinjaProperty != null)
						{
							continueId = continueNinjaProperty.Id;
							num2 = continueNinjaProperty.weaponID;
							num3 = continueNinjaProperty.SwordLv;
						}
					}
				}
				else if (this.iContinueIndex >= 0 && this.iContinueIndex < PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend.Count)
				{
					CSGlobalData.FriendProperty friendProperty = PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[this.iContinueIndex];
					if (friendProperty != null)
					{
						friendId = friendProperty.id;
						num2 = friendProperty.weaponID;
						num3 = friendProperty.SwordLevel;
					}
				}
			}
		}
		catch (Exception ex)
		{
			PublicHolder.Instance.GlobalData.Logger(" exception on final score board show :" + ex.Message, false);
		}
		// The continueUse code is 0 for no continue, iContinueNum for a local friend or own
		// characters, and 4 + iContinueNum when a network friend was used, plus 9 after a paid
		// continue. For example, a network friend, two continues and a paid continue give 4 + 2 +
		// 9 = 15.
		if (this.iContinueNum == 0)
		{
			continueUse = 0;
		}
		else
		{
			if (!this.isNetFriend)
			{
				continueUse = (byte)this.iContinueNum;
			}
			else
			{
				continueUse = (byte)(4 + this.iContinueNum);
			}
			if (this.isClickMoneyContinue)
			{
				continueUse = (byte)(continueUse + 9);
			}
		}
		PublicHolder.Instance.GlobalData.CurrentDailyMission.AddCurAmount(DMType.Distance, (uint)this.flDistance);
		PublicHolder.Instance.GlobalData.CurrentDailyMission.AddCurAmount(DMType.Score, (uint)this.Score_Total);
		PublicHolder.Instance.GlobalData.CurrentDailyMission.AddCurAmount(DMType.Coin, num);
		PublicHolder.Instance.GlobalData.CurrentDailyMission.AddCurAmount(DMType.DeathTime, 1U);
		PublicHolder.Instance.GlobalData.CurrentDailyMission.UpdateCurrent();
		// Closes the last segment. With a first death at 1200 and the final one at 2000,
		// RunDistance starts {1200, 2000}, so distance below is 800, the run of the first
		// continued ninja.
		this.RunDistance[this.iContinueNum] = (int)this.flDistance;
		uint amount = globalData.SingleDailyAmout[(int)globalData.CurrentDailyMission.Type];
		uint distance;
		// A negative ControlID entry takes the zero branch, so that segment is sent as zeros.
		if (this.ControlID[0] >= 0)
		{
			distance = (uint)(this.RunDistance[1] - this.RunDistance[0]);
		}
		else
		{
			distance = 0U;
		}
		CSNinja.ContinueNinjaInfo continueNinjaInfo;
		// Segments 2 to 4 also send the ninja's level, weapon id and weapon level, read from
		// NinjaList by the ninja id.
		if (this.ControlID[1] >= 0)
		{
			continueNinjaInfo = new CSNinja.ContinueNinjaInfo((uint)(this.RunDistance[2] - this.RunDistance[1]), (byte)this.ControlID[1], (byte)globalData.NinjaList[this.ControlID[1]].Level, (uint)globalData.NinjaList[this.ControlID[1]].Weapon.weaponID, (byte)globalData.NinjaList[this.ControlID[1]].Weapon.curLevel);
		}
		else
		{
			continueNinjaInfo = new CSNinja.ContinueNinjaInfo(0U, 0, 0, 0U, 0);
		}
		CSNinja.ContinueNinjaInfo continueNinjaInfo2;
		if (this.ControlID[2] >= 0)
		{
			continueNinjaInfo2 = new CSNinja.ContinueNinjaInfo((uint)(this.RunDistance[3] - this.RunDistance[2]), (byte)this.ControlID[2], (byte)globalData.NinjaList[this.ControlID[2]].Level, (uint)globalData.NinjaList[this.ControlID[2]].Weapon.weaponID, (byte)globalData.NinjaList[this.ControlID[2]].Weapon.curLevel);
		}
		else
		{
			continueNinjaInfo2 = new CSNinja.ContinueNinjaInfo(0U, 0, 0, 0U, 0);
		}
		CSNinja.ContinueNinjaInfo continueNinjaInfo3;
		if (this.ControlID[3] >= 0)
		{
			continueNinjaInfo3 = new CSNinja.ContinueNinjaInfo((uint)(this.RunDistance[4] - this.RunDistance[3]), (byte)this.ControlID[3], (byte)globalData.NinjaList[this.ControlID[3]].Level, (uint)globalData.NinjaList[this.ControlID[3]].Weapon.weaponID, (byte)globalData.NinjaList[this.ControlID[3]].Weapon.curLevel);
		}
		else
		{
			continueNinjaInfo3 = new CSNinja.ContinueNinjaInfo(0U, 0, 0, 0U, 0);
		}
		// The handler is removed and then added so OnFinishGame is attached only once; pending
		// sends are dropped before FinishGame4.
		PublicHolder.Instance.NetworkCallback.Callback_FinishGame4_Event -= this.OnFinishGame;
		PublicHolder.Instance.NetworkCallback.Callback_FinishGame4_Event += this.OnFinishGame;
		globalData.client.ClearAllSendPackages();
		CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
		PublicHolder.Instance.GlobalData.Logger("R      SelfweaponID" + globalData.ninjaInUse.Weapon.weaponID.ToString(), true);
		PublicHolder.Instance.GlobalData.Logger("R       ThezeroCtnSwordId" + num2.ToString(), true);
		PublicHolder.Instance.GlobalData.Logger("R          TheFirstNinja.NinjaSword " + continueNinjaInfo.NinjaSword.ToString(), true);
		PublicHolder.Instance.GlobalData.Logger("R      TheSecondNinja.NinjaSword" + continueNinjaInfo2.NinjaSword.ToString(), true);
		PublicHolder.Instance.GlobalData.Logger("R       TheThirdNinja.NinjaSword" + continueNinjaInfo3.NinjaSword.ToString(), true);
		ulong pvpMatchID = 0UL;
		// The PVP match id is sent only for Battle runs.
		if (globalData.theGameMode == GameMode.Battle)
		{
			pvpMatchID = globalData.PvpMathchId;
		}
		// The friend id is sent for local friends and the continue id for network friends. The
		// argument order is positional, so keep it intact when editing.
		globalData.client.FinishGame4(globalData.myId, globalData.DeviceInfo, globalData.GameToken, amount, score, num, (uint)this.flDistance, time, (byte)this.Curpn, (byte)globalData.iFanTuanIndex, (byte)globalData.iWeaponIndex, this.itemAmount[1], this.itemAmount[0], (int)this.itemTime[0], this.itemAmount[4], (int)this.itemTime[4], this.itemAmount[3], (int)this.itemTime[3], this.itemAmount[2], (int)this.itemTime[2], this.itemAmount[5], (int)this.itemTime[5], this.itemAmount[7], (int)this.itemTime[7], this.itemAmount[8], (int)this.itemTime[8], this.itemAmount[9], (int)this.itemTime[9], this.itemAmount[10], (int)this.itemTime[10], this.itemAmount[11], (int)this.itemTime[11], this.itemAmount[12], (int)this.itemTime[12], this.itemAmount[13], (int)this.itemTime[13], this.itemAmount[14], (int)this.itemTime[14], this.itemAmount[15], (int)this.itemTime[15], this.itemAmount[16], (int)this.itemTime[16], this.itemAmount[17], (int)this.itemTime[17], this.buyAmount[1], this.buyAmount[0], this.buyAmount[4], this.buyAmount[3], this.buyAmount[2], this.getAmount[1], this.getAmount[4], this.getAmount[3], this.getAmount[2], this.getAmount[5], this.iUpgradeToolTag2, (byte)((this.iUpgradeToolTag1 != 1) ? 0 : 1), (uint)this.PauseCount, (uint)this.PauseTime, (uint)this.TotalJumpCount, (uint)this.TotalRollDownCount, (byte)globalData.SingleDailyAmout[6], (uint)this.TotalFlyTime, continueUse, (!this.isNetFriend) ? friendId : continueId, distance, continueNinjaInfo.NinjaID, continueNinjaInfo.NInjaLv, continueNinjaInfo.NinjaSword, continueNinjaInfo.NinjaSwordLv, continueNinjaInfo.Distance, continueNinjaInfo2.NinjaID, continueNinjaInfo2.NInjaLv, continueNinjaInfo2.NinjaSword, continueNinjaInfo2.NinjaSwordLv, continueNinjaInfo2.Distance, continueNinjaInfo3.NinjaID, continueNinjaInfo3.NInjaLv, continueNinjaInfo3.NinjaSword, continueNinjaInfo3.NinjaSwordLv, continueNinjaInfo3.Distance, (byte)(PublicHolder.Instance.GlobalData.isSpeedMode ? 1 : 0), (uint)this.Score_Base, (uint)this.CoinNum, globalData.SingleDailyAmout[3], (uint)this.KillEnemy, (uint)this.KillEnemyScore, (uint)this.Obstacle, (uint)this.ObstacleScore, (uint)this.CoinScore, (uint)this.CoinCount, (uint)this.CoinTotalNum, this.itemAmount[18], (int)this.itemTime[18], pvpMatchID, this.DeathKind[0], this.DeathKind[1], this.DeathKind[2], this.DeathKind[3], this.DeathKind[4], this.DeathKind[5], (uint)this.iClearScreenNum, (uint)this.iInjuredNum, this.itemAmount[6], (int)this.itemTime[6], this.buyAmount[6], this.getAmount[6], (uint)globalData.ninjaInUse.Weapon.weaponID, (uint)globalData.ninjaInUse.Weapon.curLevel, (uint)num2, (uint)num3, true);
	}

	/// <summary>
	/// Per-segment report of one continued ninja: the distance it ran, ninja id, level, weapon id
	/// and weapon level; all zeros when the slot is unused.
	/// </summary>
	private struct ContinueNinjaInfo
	{
		public ContinueNinjaInfo(uint distance, byte NinjaID, byte NInjaLv, uint NinjaSword, byte NinjaSwordLv)
		{
			this.Distance = distance;
			this.NinjaID = NinjaID;
			this.NInjaLv = NInjaLv;
			this.NinjaSword = NinjaSword;
			this.NinjaSwordLv = NinjaSwordLv;
		}

		public uint Distance;

		public byte NinjaID;

		public byte NInjaLv;

		public uint NinjaSword;

		public byte NinjaSwordLv;
	}
}
