/*
 * Handles the ninja's trigger collisions during play and the reactions that follow them: picked-up
 * items start skills, coins or treasure banners, and enemy or hazard contacts are either absorbed
 * by an active protection or end in injury or death. OnTriggerEnter does the sorting. A first
 * if/else chain handles item tags, then the collider must carry an "enemy" tag to go further, and
 * a second chain picks exactly one outcome in priority order. Death paths set isDying, iDeathKind
 * and physics flags, and schedule the continue button through BeforeContinueBtnShow. The first
 * non-lethal hazard hit starts the chasing line through FuncLineChase, and a second hit while it
 * is chasing is fatal.
 */
using System;
using MySecret;
using SmoothMoves;
using UnityEngine;

public partial class CSNinja : MonoBehaviour
{
	private void GenGetTreasureEffect()
	{
		// Shared pickup feedback: head animation, pickup sound and an effect placed at an offset
		// of (10, 8) from the ninja. The effect is parented to the main camera, so it moves with
		// the view rather than staying where the pickup happened.
		PlayNinjaHeadAnim(1, 0.5f);
		CSAudioControl.singleAudio.PlayAu_NinjaGetSkillball();
		GameObject effect = (GameObject)UnityEngine.Object.Instantiate(ObjUpToolExp, myTrans.position + new Vector3(10f, 8f, 0f), Quaternion.identity);
		effect.transform.parent = Camera.mainCamera.transform;
	}

	private void GetTreasureInGame(int _idx)
	{
		// Indices 0 to 7 each pick a sprite animation number and a text entry; the text index is
		// always the index plus 8 (for example 3 maps to entry 11). Any other index returns before
		// the banner tweens, so nothing is shown.
		switch (_idx)
		{
		case 0:
			PSTreasureInGame.DoAnim(201);
			STTreasureInGame.Text = PublicHolder.Instance.WordsInNinja.StrWordsInNinja[8];
			break;
		case 1:
			PSTreasureInGame.DoAnim(106);
			STTreasureInGame.Text = PublicHolder.Instance.WordsInNinja.StrWordsInNinja[9];
			break;
		case 2:
			PSTreasureInGame.DoAnim(1001);
			STTreasureInGame.Text = PublicHolder.Instance.WordsInNinja.StrWordsInNinja[10];
			break;
		case 3:
			PSTreasureInGame.DoAnim(1002);
			STTreasureInGame.Text = PublicHolder.Instance.WordsInNinja.StrWordsInNinja[11];
			break;
		case 4:
			PSTreasureInGame.DoAnim(202);
			STTreasureInGame.Text = PublicHolder.Instance.WordsInNinja.StrWordsInNinja[12];
			break;
		case 5:
			PSTreasureInGame.DoAnim(203);
			STTreasureInGame.Text = PublicHolder.Instance.WordsInNinja.StrWordsInNinja[13];
			break;
		case 6:
			PSTreasureInGame.DoAnim(204);
			STTreasureInGame.Text = PublicHolder.Instance.WordsInNinja.StrWordsInNinja[14];
			break;
		case 7:
			PSTreasureInGame.DoAnim(205);
			STTreasureInGame.Text = PublicHolder.Instance.WordsInNinja.StrWordsInNinja[15];
			break;
		default:
			return;
		}
		// Stopping earlier tweens first means a quick second pickup restarts the slide instead of
		// fighting a hide tween that is already queued.
		iTween.Stop(PSTreasureInGame.transform.parent.gameObject);
		iTween.MoveTo(PSTreasureInGame.transform.parent.gameObject, iTween.Hash("x", 0, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInBack));
		// This hide tween is queued at the same moment as the show tween. Its 4 s delay counts
		// from this call, so the banner slides in over 0.5 s, stays until 4 s, then slides back to
		// local x 150 over 1 s.
		iTween.MoveTo(PSTreasureInGame.transform.parent.gameObject, iTween.Hash("x", 150, "time", 1f, "delay", 4f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
	}

	private void BeforeContinueBtnShow(float _time = 1f)
	{
		// Cancelling first keeps at most one pending ContinueBtnShow, and each call restarts the
		// timer. For example, a call at 0 s followed by another at 0.5 s shows the button at 1.5
		// s, not at 1 s.
		CancelInvoke("ContinueBtnShow");
		Invoke("ContinueBtnShow", _time);
	}

	private void MeetBoostSkillBall()
	{
		AddGetAmount(DictionarySkillTime.Boost);
		AddSkillAmount(DictionarySkillTime.Boost);
		// A Baifa ninja whose skill level index is at least ThirdSkill restarts the god skill for
		// BaifaGodSkillTime instead of taking the normal boost.
		if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.Baifa && PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex) >= NinjaSkillType.ThirdSkill)
		{
			ResetBaifaGodSkill();
			initBaifaGodSkill(BaifaGodSkillTime, false);
		}
		else
		{
			CheckBoostLevel(false, 4f, false);
		}
		// A flying monkey is switched to falling, so the boost does not leave it in flight.
		if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.monkey && isFly)
		{
			isFly = false;
			isDown = true;
		}
	}

	private void MeetFireSkillBall()
	{
		AddGetAmount(DictionarySkillTime.Fire);
		AddSkillAmount(DictionarySkillTime.Fire);
		CheckFire(false, false);
	}

	private void MeetThunderSkillBall()
	{
		AddGetAmount(DictionarySkillTime.Thunder);
		AddSkillAmount(DictionarySkillTime.Thunder);
		CheckProtectShieldLv(DictionarySkillTime.Thunder, PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillTime(SkillName.Thunder));
	}

	private void MeetWaterSkillBall()
	{
		// XiaoShimei at ThirdSkill or above, when isFiveYuanJian is not set, gets the water blade,
		// which is counted under ShuiJian and not under Water. Every other case gets the ice
		// sword.
		if (!isFiveYuanJian && PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.XiaoShimei && PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex) >= NinjaSkillType.ThirdSkill)
		{
			AddSkillAmount(DictionarySkillTime.ShuiJian);
			CheckWaterBlade(false, PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillTime(SkillName.Water));
		}
		else
		{
			AddGetAmount(DictionarySkillTime.Water);
			AddSkillAmount(DictionarySkillTime.Water);
			CheckIceSword(false);
		}
	}

	private void MeetMagnetSkillBall()
	{
		isGetMagnet = true;
		AddGetMagnetCount();
		CheckAutoCoinLv(false);
	}

	/// <summary>
	/// Public so magnet pickups counted from elsewhere feed the same Magnet get and skill tallies
	/// as a touched magnet ball.
	/// </summary>
	public void AddGetMagnetCount()
	{
		AddGetAmount(DictionarySkillTime.Magnet);
		AddSkillAmount(DictionarySkillTime.Magnet);
	}

	private void OnTriggerEnter(Collider collider)
	{
		// Test mode sets the unattackable flag before the game-state check, so it is set on every
		// trigger contact, even outside Gaming.
		if (isTesting)
		{
			isUnattackable.Value = true;
		}
		if (PublicHolder.Instance.GlobalData.theGameState != GameState.Gaming)
		{
			return;
		}
		if (collider.CompareTag("tutorialHint"))
		{
			// The collider and the hint marker are disabled right away, so each tutorial hint
			// fires once.
			CheckTutorialHint((collider.GetComponent<CSEndObject>()).StrTutorialHint);
			collider.enabled = false;
			(collider.GetComponent<CSEndObject>()).TrTutorialHint.gameObject.SetActive(false);
			(collider.GetComponent<CSEndObject>()).isTutorialHintTrigger = true;
		}
		// Fire, boost and thunder balls are taken only while the background is not changing. The
		// other item tags are taken regardless of that flag.
		if (collider.CompareTag("item_fire") && !isChangingBG)
		{
			CSAudioControl.singleAudio.PlayAu_NinjaGetSkillball();
			// The daily mission count, the effect and the destroy all run before the isDying
			// check. A ball touched while dying is still consumed and counted but grants nothing.
			if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Normal)
			{
				PublicHolder.Instance.GlobalData.CurrentDailyMission.AddCurAmount(DMType.SkillBall, 1u);
			}
			GenGetTreasureEffect();
			UnityEngine.Object.Destroy(collider.gameObject);
			if (isDying)
			{
				return;
			}
			MeetFireSkillBall();
		}
		else if (collider.CompareTag("item_boost") && !isChangingBG)
		{
			if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Normal)
			{
				PublicHolder.Instance.GlobalData.CurrentDailyMission.AddCurAmount(DMType.SkillBall, 1u);
			}
			GenGetTreasureEffect();
			UnityEngine.Object.Destroy(collider.gameObject);
			// A boost ball is spent without effect while rush or the Baifa god skill is already
			// running.
			if (isDying || isOpenRush || isBaifaGodSkill)
			{
				return;
			}
			MeetBoostSkillBall();
		}
		else if (collider.CompareTag("item_thunder") && !isChangingBG)
		{
			if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Normal)
			{
				PublicHolder.Instance.GlobalData.CurrentDailyMission.AddCurAmount(DMType.SkillBall, 1u);
			}
			// The sky darkening runs even when the thunder skill itself is then skipped for dying
			// or rush.
			SkyToBlack();
			BlackFladeOut();
			GenGetTreasureEffect();
			UnityEngine.Object.Destroy(collider.gameObject);
			if (isDying || isOpenRush)
			{
				return;
			}
			MeetThunderSkillBall();
		}
		else if (collider.CompareTag("item_roll"))
		{
			UnityEngine.Object.Destroy(collider.gameObject);
			// Scroll pickups have no dying check and do not count toward the SkillBall mission.
			// XiaoHei at ThirdSkill or above gets the true variant of GenerateScroll.
			NinjaSkillType skillLevelIndex = PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex);
			if (skillLevelIndex >= NinjaSkillType.ThirdSkill && PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.XiaoHei)
			{
				GenerateScroll(true);
			}
			else
			{
				GenerateScroll(false);
			}
			AddGetAmount(DictionarySkillTime.Scroll);
			GenGetTreasureEffect();
		}
		else if (collider.CompareTag("item_water"))
		{
			if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Normal)
			{
				PublicHolder.Instance.GlobalData.CurrentDailyMission.AddCurAmount(DMType.SkillBall, 1u);
			}
			GenGetTreasureEffect();
			UnityEngine.Object.Destroy(collider.gameObject);
			if (isDying || isOpenRush)
			{
				return;
			}
			MeetWaterSkillBall();
		}
		else if (collider.CompareTag("item_autoCoin"))
		{
			if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Normal)
			{
				PublicHolder.Instance.GlobalData.CurrentDailyMission.AddCurAmount(DMType.SkillBall, 1u);
			}
			GenGetTreasureEffect();
			UnityEngine.Object.Destroy(collider.gameObject);
			if (isDying)
			{
				return;
			}
			MeetMagnetSkillBall();
		}
		else if (collider.CompareTag("item_bigCoin"))
		{
			// Sends ten coin trails toward TrCoinDes, reusing pooled objects from qCoinTrail and
			// instantiating p_coinTrail only when the pool is empty. A null entry from the pool
			// skips its turn, so fewer than ten trails can appear.
			GameObject coinObject = null;
			for (int i = 0; i < 10; i++)
			{
				if (CSEnemyInit.qCoinTrail.Count <= 0)
				{
					coinObject = (GameObject)UnityEngine.Object.Instantiate(p_coinTrail, collider.transform.position, Quaternion.identity);
				}
				else
				{
					coinObject = CSEnemyInit.qCoinTrail.Dequeue();
					if (coinObject == null)
					{
						continue;
					}
					coinObject.SetActive(true);
				}
				CSCoin_Trail coinTrail = coinObject.GetComponent<CSCoin_Trail>();
				// Each trail starts with CoinValue 0 and is then reset toward its target.
				coinTrail.CoinValue = 0;
				coinTrail.target = TrCoinDes;
				coinTrail.ResetCoinTrail();
			}
			GenGetTreasureEffect();
			UnityEngine.Object.Destroy(collider.gameObject);
			if (isDying)
			{
				return;
			}
		}
		else if (collider.CompareTag("item_upgradeTool"))
		{
			CSItem_useful itemUseful = collider.GetComponent<CSItem_useful>();
			// Tool tag 0 only sets iUpgradeToolTag1 and shows banner 0. Any other tag is stored as
			// a byte in iUpgradeToolTag2 and used as the banner index, so tags above 7 are stored
			// but show no banner.
			switch (itemUseful.iToolTag)
			{
			case 0:
				iUpgradeToolTag1 = 1;
				GetTreasureInGame(0);
				break;
			default:
				iUpgradeToolTag2 = (byte)itemUseful.iToolTag;
				GetTreasureInGame(iUpgradeToolTag2);
				break;
			}
			GenGetTreasureEffect();
			UnityEngine.Object.Destroy(collider.gameObject);
			if (isDying)
			{
				return;
			}
		}
		// Item tags end here unless they also contain "enemy". The chain below picks one outcome
		// in priority order: friend ninja, ZhenYuan, active protections, water blade, scroll, then
		// the hazard kinds.
		if (!collider.tag.Contains("enemy"))
		{
			return;
		}
		if (collider.tag.Contains("ninja") && collider.gameObject.activeSelf)
		{
			// Disabling the collider stops repeat triggers while the delayed CustomerExp runs 0.08
			// s later.
			collider.enabled = false;
			Invoke("CustomerExp", 0.08f);
			CSAudioControl.singleAudio.PlayAu_NinjaKillFriend();
			NinjaAnim.CrossFade("attack3");
			collider.gameObject.SendMessage("DismissOnScreen");
			GameObject friendCoin = (GameObject)UnityEngine.Object.Instantiate(ObjFriendCoin, collider.transform.position + new Vector3(0f, 0f, -30f), Quaternion.identity);
			friendCoin.transform.parent = Camera.mainCamera.transform;
			GameObject scoreEffect = (GameObject)UnityEngine.Object.Instantiate(EnemyToScore, collider.transform.position + new Vector3(-15f, 10f, 0f), Quaternion.identity);
			scoreEffect.transform.parent = Camera.mainCamera.transform;
			scoreEffect.GetComponent<CSEnemyToScore>().iScoreAdd = 10;
			CoinNum += 10f;
			// The collected total is scaled by Add_Coin as a percent. With Add_Coin 20, CoinTotal
			// grows by 10 × 1.2 = 12 while CoinNum grows by 10.
			CoinTotal += 10f * (1f + (float)Add_Coin * 0.01f);
			if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Normal)
			{
				PublicHolder.Instance.GlobalData.CurrentDailyMission.AddCurAmount(DMType.Friend, 1u);
			}
			// The kill banner appears whenever the count at index 3 is a multiple of five, which
			// includes 0, and it displays that count.
			if (PublicHolder.Instance.GlobalData.SingleDailyAmout[3] % 5 == 0)
			{
				theKillFriendEffect = (GameObject)UnityEngine.Object.Instantiate(ObjKillFriend);
				theKillFriendEffect.GetComponent<CSKillFriendAnim>().STKillNum.Text = PublicHolder.Instance.GlobalData.SingleDailyAmout[3].ToString();
			}
		}
		else if (theZhenYuan != null)
		{
			// While ZhenYuan exists, every active enemy is destroyed and turned into energy, and
			// the blade plays its effect. This branch is checked before the protection flags.
			if (collider.gameObject.activeSelf)
			{
				// Enemies found in AllSmallEnemys pass false as the third argument to
				// EnemyTurnToEnergy, and all others pass true. The water blade branch below uses
				// the same split.
				if (PublicHolder.Instance.GlobalData.AllSmallEnemys.Contains(collider.gameObject))
				{
					EnemyTurnToEnergy(collider.transform.position, 3, false, false);
				}
				else
				{
					EnemyTurnToEnergy(collider.transform.position, 3, true, false);
				}
				collider.gameObject.SendMessage("DestroySelf");
				theZhenYuan.GetComponent<CSBlade_WuMingDao>().ZhenYuanExp();
			}
		}
		else if (theProShield != null || isOnBoosting || isChangingBG || isThundering || isOpenRush || isUnattackable.Value || theDragon != null || theDragon2 != null || theTianLun != null || isBaifaGodSkill)
		{
			if (collider.gameObject.activeSelf)
			{
				collider.enabled = false;
				if (PublicHolder.Instance.GlobalData.AllSmallEnemys.Contains(collider.gameObject))
				{
					EnemyTurnToEnergy(collider.transform.position, 3, false, false);
				}
				else
				{
					EnemyTurnToEnergy(collider.transform.position, 3, true, false);
				}
				collider.gameObject.SendMessage("DestroySelf");
			}
		}
		else if (isHaveWaterBlade)
		{
			// The water blade absorbs the hit the same way and tells the IceRing about the contact
			// when the blade object is still present.
			if (collider.gameObject.activeSelf)
			{
				if (PublicHolder.Instance.GlobalData.AllSmallEnemys.Contains(collider.gameObject))
				{
					EnemyTurnToEnergy(collider.transform.position, 3, false, false);
				}
				else
				{
					EnemyTurnToEnergy(collider.transform.position, 3, true, false);
				}
				collider.gameObject.SendMessage("DestroySelf");
				if (TheWaterBlade != null)
				{
					TheWaterBlade.GetComponent<IceRing>().ColliderWithEnemy();
				}
			}
		}
		else if (isHaveRoll && !collider.tag.Contains("bone"))
		{
			PublicHolder.Instance.GlobalData.CurrentDailyMission.AddCurAmount(DMType.UseToiletPaper, 1u);
			collider.enabled = false;
			GameObject whiteSmoke = (GameObject)UnityEngine.Object.Instantiate(ObjSmokeWhite, myTrans.position, Quaternion.identity);
			whiteSmoke.transform.parent = myTrans;
			CSAudioControl.singleAudio.PlayAu_NinjaUseToiletPaper();
			UnityEngine.Object.Instantiate(ObjToiletFall, myTrans.position, Quaternion.identity);
			PSToiletPaper.transform.localScale = Vector3.zero;
			isHaveRoll = false;
			// A fire scroll also clears the screen and starts the fire skill, the same way a fire
			// ball does.
			if (isHaveFireRoll)
			{
				isHaveFireRoll = false;
				ClearScreen(true);
				AddGetAmount(DictionarySkillTime.Fire);
				AddSkillAmount(DictionarySkillTime.Fire);
				CheckFire(false, false);
			}
			NinjaUnattck(2f, true);
			AddSkillAmount(DictionarySkillTime.Scroll);
		}
		else if (collider.tag.Contains("spider") || collider.tag.Contains("ball") || collider.tag.Contains("bat") || collider.tag.Contains("dart"))
		{
			CSAudioControl.singleAudio.PlayAu_BloodHit();
			NinjaAnim.CrossFade("hitted");
			BloodShow();
			GameObject hitEffect = UnityEngine.Object.Instantiate(spiderAttack, myTrans.position, Quaternion.identity) as GameObject;
			hitEffect.transform.parent = myTrans;
			// A non-fatal hit: TieJia turns its own position into 30 energy, the ninja gets 0.25 s
			// of unattackability, and the line chase starts or, if it is already chasing, kills.
			if (!isDying)
			{
				if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.TieJia)
				{
					EnemyTurnToEnergy(myTrans.position, 30, false, false);
				}
				NinjaUnattck(0.25f, false);
				FuncLineChase();
			}
		}
		else if (collider.tag.Contains("bamboo") && !isBambooDie)
		{
			// The death animation and blood play before the dying check, so a bamboo that hits a
			// ninja who is already dying still shows and only restarts the continue timer.
			NinjaAnim.animation.Stop();
			NinjaAnim.animation.Play("die3");
			CSAudioControl.singleAudio.PlayAu_BloodStab();
			BloodShow();
			if (isDying)
			{
				BeforeContinueBtnShow();
				return;
			}
			collider.enabled = false;
			isDying = true;
			((collider.transform).GetComponent<CSEnemy_flyBamboo>()).enabled = false;
			(collider.GetComponent<BoxCollider>()).enabled = false;
			collider.transform.parent = myTrans;
			collider.transform.localPosition = new Vector3(50f, -16f, 20f);
			TrBambooInsideNinja = collider.transform;
			myTrans.parent = Camera.mainCamera.transform;
			flmoveFactor = 0f;
			flPreMoveRate = PublicHolder.Instance.GlobalData.flmoveRate;
			csCamera.enabled = false;
			myTrans.localPosition = new Vector3(PublicHolder.Instance.GlobalData.iLeftLimit + 14, myTrans.localPosition.y, myTrans.localPosition.z);
			CancelNinjaAction();
			isBambooDie = true;
			PlayNinjaHeadAnim(2, 0.5f);
			BeforeContinueBtnShow();
			iDeathKind = 1;
		}
		else if (collider.tag.Contains("saw"))
		{
			// Saw deaths have no dying guard and set no iDeathKind. The rigidbody becomes
			// non-kinematic with gravity, so the ninja falls.
			isDying = true;
			NinjaAnim.animation.Stop();
			NinjaAnim.animation.Play("die2");
			isDisableNinjaAction = true;
			CancelNinjaAction();
			base.rigidbody.isKinematic = false;
			base.rigidbody.useGravity = true;
			PlayNinjaHeadAnim(2, 0.5f);
			BeforeContinueBtnShow();
		}
		else if (collider.tag.Contains("bomb") || collider.tag.Contains("Fireart") || collider.tag.Contains("firepider"))
		{
			if (isDying)
			{
				BeforeContinueBtnShow();
				return;
			}
			isDying = true;
			NinjaAnim.animation.Stop();
			NinjaAnim.animation.Play("die2");
			isDisableNinjaAction = true;
			CancelNinjaAction();
			base.rigidbody.isKinematic = false;
			base.rigidbody.useGravity = true;
			// The bomb is destroyed and replaced by smoke parented to the camera; iDeathKind 2
			// marks this death.
			UnityEngine.Object.Destroy(collider.gameObject);
			GameObject bombSmoke = (GameObject)UnityEngine.Object.Instantiate(ObjBombSmoke, myTrans.position, Quaternion.identity);
			bombSmoke.transform.parent = Camera.mainCamera.transform;
			PlayNinjaHeadAnim(2, 0.5f);
			BeforeContinueBtnShow();
			CSAudioControl.singleAudio.PlayAu_BombExp();
			iDeathKind = 2;
		}
		else if (collider.tag.Contains("bone"))
		{
			((collider.transform).GetComponent<CSEnemy_RoadBone>()).isFalling = true;
			CSAudioControl.singleAudio.PlayAu_MeetBone();
		}
		else if (collider.tag.Contains("blade"))
		{
			// Blade and grandBam hits are ignored entirely while isFirstPlayGame is set.
			if (isFirstPlayGame)
			{
				return;
			}
			CSEnemy_Blade enemyBlade = (collider.transform).GetComponent<CSEnemy_Blade>();
			((AutoSpriteBase)enemyBlade.theBlade.GetComponent<PackedSprite>()).DoAnim(1);
			CSAudioControl.singleAudio.PlayAu_BloodStab();
			if (isDying)
			{
				BeforeContinueBtnShow();
				return;
			}
			collider.enabled = false;
			isDisableNinjaAction = true;
			CancelNinjaAction();
			flmoveFactor = 0f;
			isBladeDie = true;
			PlayNinjaHeadAnim(2, 0.5f);
			// The outcome depends on height: below -32 the ninja falls under gravity, at exactly
			// -32 it plays die1, and above -32 it is impaled on the blade.
			if (myTrans.position.y < -32f)
			{
				if (!isDying)
				{
					BeforeContinueBtnShow();
				}
				NinjaAnim.animation.Play("hitted");
				base.rigidbody.isKinematic = false;
				base.rigidbody.useGravity = true;
			}
			else if (myTrans.position.y == -32f)
			{
				NinjaAnim.animation.Play("die1");
				if (!isDying)
				{
					BeforeContinueBtnShow();
				}
			}
			else
			{
				// Heights 1 to 3 set fixed local offsets. For any other height, Unity's parent
				// setter keeps the current world position.
				myTrans.parent = collider.transform;
				switch (enemyBlade.Height)
				{
				case 1:
					myTrans.localPosition = new Vector3(-4f, 70f, 0f);
					break;
				case 2:
					myTrans.localPosition = new Vector3(0f, 40f, 0f);
					break;
				case 3:
					myTrans.localPosition = new Vector3(-2f, 20f, 0f);
					break;
				}
				// At timeScale 0.1, Invoke's scaled delay of 0.1 s takes about 1 real second, and
				// die4 at speed 20 plays at an effective real-time speed of 2.
				Time.timeScale = 0.1f;
				if (!isDying)
				{
					BeforeContinueBtnShow(0.1f);
				}
				NinjaAnim.animation.Play("die4");
				NinjaAnim["die4"].speed = 20f;
			}
			// Set only after the branches, which is why the inner checks above still see isDying
			// as false.
			isDying = true;
			iDeathKind = 3;
		}
		else
		{
			if (!collider.tag.Contains("grandBam"))
			{
				return;
			}
			if (isFirstPlayGame)
			{
				return;
			}
			CSAudioControl.singleAudio.PlayAu_BloodStab();
			CSBamboo bamboo = (collider.transform).GetComponent<CSBamboo>();
			if (collider.gameObject.activeSelf)
			{
				collider.gameObject.SendMessage("PlayBloodAnim");
			}
			if (isDying)
			{
				return;
			}
			collider.enabled = false;
			isDisableNinjaAction = true;
			CancelNinjaAction();
			flmoveFactor = 0f;
			isBladeDie = true;
			PlayNinjaHeadAnim(2, 0.5f);
			if (myTrans.position.y < -32f)
			{
				if (!isDying)
				{
					BeforeContinueBtnShow();
				}
				NinjaAnim.animation.Play("hitted");
				base.rigidbody.isKinematic = false;
				base.rigidbody.useGravity = true;
			}
			else if (myTrans.position.y == -32f)
			{
				NinjaAnim.animation.Play("die1");
				if (!isDying)
				{
					BeforeContinueBtnShow();
				}
			}
			else
			{
				Time.timeScale = 0.1f;
				myTrans.parent = collider.transform;
				// The local y comes from the bamboo height; for example, Height 3 gives 3 × 6 - 48
				// = -30.
				myTrans.localPosition = new Vector3(4.74f, bamboo.Height * 6 - 48, 0f);
				if (!isDying)
				{
					BeforeContinueBtnShow(0.1f);
				}
				NinjaAnim.animation.Play("die4");
				NinjaAnim["die4"].speed = 20f;
			}
			isDying = true;
			iDeathKind = 4;
		}
	}

	private void CustomerExp()
	{
		CSAudioControl.singleAudio.PlayAu_BloodStab();
		GameObject attackEffect = UnityEngine.Object.Instantiate(customerAttack, myTrans.position, Quaternion.identity) as GameObject;
		attackEffect.transform.parent = TrFriendNinja.transform;
		attackEffect.transform.localPosition = new Vector3(0f, 0f, -30f);
		// The energy conversion runs 0.15 s later, about 0.23 s after the friend was hit, at
		// TrFriendNinja's position at that time.
		Invoke("CustomerTurnToEnergy", 0.15f);
	}

	private void CustomerTurnToEnergy()
	{
		EnemyTurnToEnergy(TrFriendNinja.transform.position, 5, false, false);
	}

	private void BloodShow()
	{
		GameObject blood = (GameObject)UnityEngine.Object.Instantiate(ObjBlood, myTrans.position + new Vector3(-50f, 0f, 0f), Quaternion.identity);
		blood.transform.parent = Camera.mainCamera.transform;
	}

	private void HidePressHint()
	{
		TrPressSkillHint.gameObject.SetActive(false);
	}

	private void FuncLineChase()
	{
		// The first hit starts the chase and counts one injury. A hit while the line is already
		// chasing ends the run with iDeathKind 5.
		if (!PublicHolder.Instance.GlobalData.isLineChasing)
		{
			// The skill hint is shown only if a skill is ready and the hint is not already
			// visible, and it hides itself after 6 s.
			if (PublicHolder.Instance.GlobalData.isSkillReady && !TrPressSkillHint.gameObject.activeInHierarchy)
			{
				TrPressSkillHint.gameObject.SetActive(true);
				Invoke("HidePressHint", 6f);
			}
			CheckChaseLv(false);
			PublicHolder.Instance.GlobalData.isLineChasing = true;
			isLineStateChasing = true;
			isNinjaRetreat = true;
			isNinjaGoForward = false;
			isLineReachNinjaFoot = false;
			isLineToNotSeenPos = false;
			iInjuredNum++;
		}
		else
		{
			// The ninja drops under gravity with all movement and line states cleared. A monkey
			// also loses its cloud.
			isDying = true;
			base.rigidbody.isKinematic = false;
			base.rigidbody.useGravity = true;
			isLineReachNinjaFoot = false;
			isLineToNotSeenPos = false;
			isLineStateChasing = false;
			isDown = false;
			isFly = false;
			isJump = false;
			PlayNinjaHeadAnim(2, 0.5f);
			isLineFallOver = true;
			if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.monkey)
			{
				HideCloud();
			}
			iDeathKind = 5;
		}
	}

	private void NinjaDisappear()
	{
		isLineToNotSeenPos = true;
		// Moves the ninja to y 200, keeping x and z, and marks the line as having reached the
		// off-screen position.
		myTrans.position = new Vector3(myTrans.position.x, 200f, myTrans.position.z);
	}
}
