/*
 * Handles the character's non-gameplay side. It fills the lists of helper friends and unlocked
 * characters, sets bonus hints for the ninja in use, resets the many state flags and destroys
 * leftover skill objects, turns coin pickups into coins, score and skill energy, and moves the
 * character back to the menu. It also chains the startup and new-day pop-ups, refreshes the menu
 * labels, and times the head sprite frames with named Invoke timers. Nearly everything reads or
 * writes the shared PublicHolder.Instance.GlobalData object. HandleNinja loads a shared handler
 * that later property reads depend on, so each load must come before the reads that use it.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class CSNinja : MonoBehaviour
{
    /// <summary>
    /// Rebuilds three things: the count, listOfContinueNinja holding indices into ListAllFriend
    /// (not friend ids), and listOfOurCharacter holding NinjaName values that are unlocked and not
    /// the ninja in use. The lists are cleared first, so repeated calls never pile up entries.
    /// </summary>
    private void CheckUnlockNinjaNum()
    {
        iContinueNum = 0;
        listOfContinueNinja.Clear();
        listOfOurCharacter.Clear();

        // Indices of friends marked usable for continue, skipping the entry whose id equals the
        // player's own id.
        List<int> _aList = new List<int>();

        for (int i = 0; i < PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend.Count; i++)
        {
            if (PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[i].isCanBeUseForContinue && PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[i].id != PublicHolder.Instance.GlobalData.myId)
            {
                _aList.Add(i);
            }
        }

        // When there are not more candidates than slots, every candidate is taken. For example, 3
        // slots and 2 candidates take both, and the server is asked for more only if
        // GlobalData.ListOfContinueNinja holds fewer than the 1 missing slot.
        if (_aList.Count <= PublicHolder.Instance.GlobalData.iContinueNinjaNum)
        {
            for (int i = 0; i < _aList.Count; i++)
            {
                listOfContinueNinja.Add(_aList[i]);
            }

            if (PublicHolder.Instance.GlobalData.ListOfContinueNinja.Count < PublicHolder.Instance.GlobalData.iContinueNinjaNum - _aList.Count)
            {
                PublicHolder.Instance.GlobalData.GetContinueNinjaFromServer();
            }
        }
        else
        {
            // Draws without repeats: each pick is removed from _aList, so no friend is chosen
            // twice. The else branch guarantees _aList is larger than the slot count, so the loop
            // always ends. Random.Range with int bounds excludes the maximum, so the index stays
            // valid.
            while (listOfContinueNinja.Count < PublicHolder.Instance.GlobalData.iContinueNinjaNum)
            {
                int _iRandom = Random.Range(0, _aList.Count);
                listOfContinueNinja.Add(_aList[_iRandom]);
                _aList.RemoveAt(_iRandom);
            }
        }


        // For each chosen friend that appears in InGameFriends (looked up by SnID) and has no icon
        // yet, starts fetching a 64 by 64 profile icon.
        if (PublishChannelHandler.Singleton.InGameFriends != null)
        {
            for (int i = 0; i < listOfContinueNinja.Count; i++)
            {
                CSGlobalData.FriendProperty _friendP = PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[listOfContinueNinja[i]];

                string snID = _friendP.SnID;
                if (PublishChannelHandler.Singleton.InGameFriends != null && PublishChannelHandler.Singleton.InGameFriends.ContainsKey(snID) && !PublishChannelHandler.Singleton.InGameFriends[snID].IsGetIcon)
                {
                    PublishChannelHandler.Singleton.StartRetriveGuyProfileIcon(PublishChannelHandler.Singleton.InGameFriends[_friendP.SnID], 64, 64);
                }
            }
        }

        // HandleNinja reloads the shared ninjaHandler for each kind in turn, and IsLocked and
        // NinjaName are read right after. When the loop ends, the handler is left holding the last
        // kind.
        for (int i = 0; i < PublicHolder.Instance.GlobalData.NinjaKind; i++)
        {
            PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja((NinjaName)i);

            if (!PublicHolder.Instance.GlobalData.ninjaHandler.IsLocked && PublicHolder.Instance.GlobalData.ninjaHandler.NinjaName != PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName)
            {
                listOfOurCharacter.Add(i);
            }
        }
    }


    /// <summary>
    /// Caches the base skill of the in-use ninja's weapon. The bonus hint shows frame 1 from title
    /// Code_9 up, frame 0 from Code_4 up to Code_9, and is hidden by zero scale below Code_4.
    /// </summary>
    private void CheckSkillBaseData()
    {
        PublicHolder.Instance.GlobalData.intBaseSkill = PublicHolder.Instance.GlobalData.ninjaInUse.GetWeponBaseSkill();
        if (PublicHolder.Instance.GlobalData.Title.Title >= TitleCode.Code_4)
        {
            PSBonusHint.transform.localScale = Vector3.one;
            if (PublicHolder.Instance.GlobalData.Title.Title >= TitleCode.Code_9)
            {
                PSBonusHint.DoAnim(1);
            }
            else
            {
                PSBonusHint.DoAnim(0);
            }
        }
        else
        {
            PSBonusHint.transform.localScale = Vector3.zero;
        }


        // Only AJMD shifts the in-game coin label 12 units left and shows the coin hint; every
        // other ninja gets the label at x 0 and the hint hidden.
        if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.AJMD)
        {
            TrCoinInGame.localPosition = new Vector3(-12f, TrCoinInGame.localPosition.y, TrCoinInGame.localPosition.z);
            PSCoinHint.transform.localScale = Vector3.one;
        }
        else
        {
            TrCoinInGame.localPosition = new Vector3(0f, TrCoinInGame.localPosition.y, TrCoinInGame.localPosition.z);
            PSCoinHint.transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Stops jumping, flying and rotation, hides the cloud and zeroes the jump counter, so the next
    /// movement input starts from the ground state.
    /// </summary>
    private void CancelNinjaAction()
    {
        isDown = false;
        isFly = false;
        HideCloud();
        isJump = false;
        is0Degree = false;
        is180Degree = false;
        isSkyToOtherSide = false;
        isSkyToNormal = false;
        isRotate = false;
        jumpCount.Value = 0;
    }

    /// <summary>
    /// Ends every active skill. It clears the boost flags, detaches the shadows and destroys each
    /// spawned effect that still exists. Each destroy is null-checked, so calling this again or
    /// with no skill active does nothing extra.
    /// </summary>
    public void DisableNinjaSkill()
    {
        isSkillTrigger = false;
        isOnBoosting = false;
        isWaitBoosting = false;
        isToBoostPlace = false;
        isBoosting = false;
        isBoostWillEnd = false;

        if (ParLine != null)
        {
            Destroy(ParLine.gameObject);
        }

		ObjCameraShadow.SetActive(false);

		for (int i = 0; i < theShadow.Length; i++)
		{
			theShadow[i].GetComponent<CSNinjaShadowBehaviour>().ShadowNotFollow();
		}

        if (FireBuff != null)
        {
            Destroy(FireBuff);
        }
        // The collider radius is put back to 5 on every call, whichever skill was active.
        NinjaColider.radius = 5f;
        
        if (theProShield != null)
        {
            Destroy(theProShield);
        }

        if (theZhenYuan != null)
        {
            Destroy(theZhenYuan);
        }
        
        isCoinFollowWarning = false;

        // Turns off global automatic coin pickup together with the coin-follow object destroyed
        // below.
        PublicHolder.Instance.GlobalData.isAutoGetCoin = false;
        if (theCoinFollow != null)
        {

            Destroy(theCoinFollow);
        }
        if (theFireRain != null)
        {

            Destroy(theFireRain);
        }

        isHaveRoll = false;
        isHaveFireRoll = false;
        // The toilet paper sprite is hidden by zero scale rather than destroyed, so it can be
        // shown again later.
        PSToiletPaper.transform.localScale = Vector3.zero;
        
        if (theDragon != null)
        {
            Destroy(theDragon); 
        }
        if (theDragon2 != null)
        {

            Destroy(theDragon2);
        }

        if (theTianLun != null)
        {
            Destroy(theTianLun);
        }
        if (theThuShield != null)
        {
            Destroy(theThuShield);
        }
        if (TheBaiFaAttack != null)
        {
            // The BaiFa attack object itself is not destroyed here; its CSBaiFaAttack component is
            // told to destroy everything it spawned.
            TheBaiFaAttack.GetComponent<CSBaiFaAttack>().DestroyAll();
        }
        if (theIceSword != null)
        {
            Destroy(theIceSword);

        }
        if (theWindBlade != null)
        {
            Destroy(theWindBlade);
        }
        if (TheWaterBlade != null)
        {
            Destroy(TheWaterBlade);
        }

        ResetBaifaGodSkill();

    }



    /// <summary>
    /// Resets every listed run, rush, scene-change, death, line and continue flag to false.
    /// isUnattackable is written through its Value property.
    /// </summary>
    public void SetBoolToFalse()
    {
        isDisableNinjaAction = false;
        isNinjaShowAfterDie = false;
        isOpenRush = false;
        isRushPrepare = false;
        isRushForward = false;
        isRushBackward = false;
        isRushing = false;
        isRushEnding = false;
        isRushInputCtl = false;
        isScreenAction = false;
        isJump = false;
        isDown = false;
        isFly = false;
        isToLineDown = false;
        is0Degree = false;
        isSkyToOtherSide = false;
        isSkyToNormal = false;
        isBambooDie = false;
        isBladeDie = false;
        is180Degree = false;
        isRotate = false;
        isShowNinja = false;
        isChangingBG = false;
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
        isDying = false;
        isUnattackable.Value = false;
        isThundering = false;
        isiPhone20 = false;
        isLineStateChasing = false;
        isLineReachNinjaFoot = false;
        isLineToNotSeenPos = false;
        isLineFallOver = false;
        isContinuePause = false;
        isContinueForCoin = false;
        isHaoJiaoAnim = false;
        isMoneyContinueNinja = false;
        isClickMoneyContinue = false;
    }


    private void DisableTheBlack()
    {
        theBlack.gameObject.SetActive(false);
    }

    /// <summary>
    /// Turns a coin pickup into coins, score and skill energy. In Tutorial mode both counters rise
    /// by exactly 1 whatever coinValue is, and the tutorial hint is refreshed.
    /// </summary>
    public void CoinSupplySkill(int coinValue)
    {
        if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Tutorial)
        {
            CoinNum += 1;
            CoinTotal += 1;

            csTutorialHint.UpdateCurruntCoin();
        }
        else
        {
            if (isChangingBG)
            {
                // During a background change only 8 percent of coinValue counts, instead of 25
                // percent. CoinTotal is further raised by Add_Coin percent. Example: coinValue 10,
                // Add_Coin 20, no change under way gives CoinNum +2.5 and CoinTotal +2.5 × 1.2 =
                // +3.0.
                CoinNum += coinValue * 0.08f;
                CoinTotal += coinValue * 0.08f * (1 + Add_Coin * 0.01f);
            }
            else
            {
                CoinNum += coinValue * 0.25f;
                CoinTotal += coinValue * 0.25f * (1 + Add_Coin * 0.01f);
            }
        }

        // Score is 30 per coin value in every mode. For example, coinValue 10 adds 300 to both the
        // base score and CoinScore.
        AddScoreBase(coinValue * 30);
        CoinScore += coinValue * 30;

        // Skill energy grows by 10 × (1 + flEnergyAdd) unless collection is paused, so flEnergyAdd
        // 0.5 gives 15. Once the skill is ready, the hand hint animation starts unless it is
        // already playing.
        if (!PublicHolder.Instance.GlobalData.isPauseCollectSkill)
        {
            csSkillUp.UpgradeSkill(10f * (1 + flEnergyAdd));

            if (PublicHolder.Instance.GlobalData.isSkillReady && !PSHintInHand.animation.isPlaying)
            {
                PSHintInHand.animation.Play();
            }
        }
    }


    public void EnlargeTrailRender()
    {
        // Both ends of the selected trail are widened: 18 at the start and 100 at the end.
        theSelectedTrailRender.GetComponent<TrailRenderer>().startWidth = 18f;
        theSelectedTrailRender.GetComponent<TrailRenderer>().endWidth = 100f;
    }




    /// <summary>
    /// Moves the character from a finished run back to the menu. It clears the scene, loads the
    /// menu background (Code_13 in Battle mode, Code_12 otherwise), resets grey shading and music,
    /// and parents the character to the main camera at a fixed spot and 0.3 scale.
    /// </summary>
    public void NinjaAtMenu()
    {
        DestroyScene();

        if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Battle)
        {
            InitGameBG(BGPictureCode.Code_13 ,false);
        }
        else
        {
            InitGameBG(BGPictureCode.Code_12,false);
        }
        
        Shader.SetGlobalFloat("_NotColor_GreyFactor", 1f);

        CSAudioControl.singleAudio.PlayMenuMusic();
        CSAudioControl.singleAudio.StopBGMusic(true);

        NinjaAnim.animation.Stop();
        NinjaAnim.animation.Play("stand");


        // Trail rendering is re-enabled by name after a 0.1 second delay, not at once.
        Invoke("EnableTrailRender", 0.1f);

        PublicHolder.Instance.GlobalData.isUICameraMove = true;
        myTrans.parent = UnityEngine.Camera.mainCamera.transform;
        myTrans.transform.localPosition = new Vector3(-95, 40, 200);
        myTrans.transform.localEulerAngles = Vector3.zero;
        myTrans.localScale = Vector3.one * 0.3f;

        UpdateOpenItemView();
        UpdateCoinNum();
        UpdateJadeNum();

        // ninjaInUse is reloaded from iPreContinueNinja before its DragonName, NinjaName and
        // SkinIndex are read below. iDragonIndex is the dragon enum minus 1, and UpdateMenu1View
        // later uses it as the dragon sprite frame.
        PublicHolder.Instance.GlobalData.ninjaInUse.HandleNinja((NinjaName)iPreContinueNinja);
        iDragonIndex = (int)PublicHolder.Instance.GlobalData.ninjaInUse.DragonName - 1;

        if (csTutorialHint != null)
        {
            Destroy(csTutorialHint.gameObject);
        }

        ChangeNinjaOutLook((int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName, true, PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex, false);
        ChangeNinjaMaterialToNormal();
        PlayNinjaHeadAnim(0, 0.5f);

        // A tutorial that switched the operation mode has it put back to mode 1, once.
        if (isChangeOperationModeWhenTutorial)
        {
            PublicHolder.Instance.GlobalData.iOperationMode = 1;
            isChangeOperationModeWhenTutorial = false;
        }



        // Only on the first return to the menu: it starts the ShowLoadingPopUp chain and queues
        // the two tutorial checks.
        if (isFirstPlayGame)
        {
            isFirstPlayGame = false;

            ShowLoadingPopUp();


            PublicHolder.Instance.GlobalData.Tutorial.CheckIfNewTeaching(TutorialKind.BaseSkill);   //提醒玩家那是什么
            PublicHolder.Instance.GlobalData.Tutorial.CheckIfNewTeaching(TutorialKind.BatTeaching);
        }

        if (theBroadCast != null)
        {
            theBroadCast.SetActive(true);
        }

        TrMenuBat.gameObject.SetActive(true);


        // Runs last, so the new-day reset can happen after the menu is set up.
        CheckIfNewDayPopUp();

    }

    /// <summary>
    /// Acts only while isUpdateMessage is set. Removing the handler before adding it keeps
    /// NewDayPopUp attached at most once, even after repeated calls. The flag is cleared before the
    /// read, so a second call does not start another read.
    /// </summary>
    public void CheckIfNewDayPopUp()
    {
        if (PublicHolder.Instance.GlobalData.isUpdateMessage == true)
        {
            PublicHolder.Instance.GlobalData.MsgReadyEvent -= NewDayPopUp;
            PublicHolder.Instance.GlobalData.MsgReadyEvent += NewDayPopUp;
            PublicHolder.Instance.GlobalData.isUpdateMessage = false;
            PublicHolder.Instance.GlobalData.ReadMessageFromServer(false);
        }
    }

    /// <summary>
    /// Runs when messages are ready and detaches itself at once, so it fires once per request. It
    /// does nothing unless IsNeedInitAgain is set. Otherwise it resets the daily limits and flags
    /// and locks the buttons for 2 seconds.
    /// </summary>
    void NewDayPopUp()
    {
        PublicHolder.Instance.GlobalData.MsgReadyEvent -= NewDayPopUp;


        if (PublicHolder.Instance.GlobalData.IsNeedInitAgain == false)
        {
            return;
        }
        
        PublicHolder.Instance.GlobalData.IsNeedInitAgain = false;
        csBtnManager.DisableBtn(2f);

        PublicHolder.Instance.GlobalData.isFirstChangeCoin1 = true;
        PublicHolder.Instance.GlobalData.isFirstChangeCoin2 = true;

        PublicHolder.Instance.GlobalData.isNeedLoadDailyMissionFromServer = true;
        PublicHolder.Instance.GlobalData.isGetDragonFeedInfo = false;
        PublicHolder.Instance.GlobalData.Tutorial.IsTitleMissionInit = false;
        PublicHolder.Instance.GlobalData.BuyOpenItemIndex = 0;

        // Zeroing LoadingNewPopUp makes the next NewLoadingPopUp call start again from its first
        // step.
        LoadingNewPopUp = 0;

        PublicHolder.Instance.GlobalData.TheMonthlyCard.isGetMonthlyCard = false;

        PublicHolder.Instance.GlobalData.TotalHammerAdd = 30;

        PublicHolder.Instance.GlobalData.GetFeatherNum = 5;
        PublicHolder.Instance.GlobalData.MeatAndMilkNum = 4;
        PublicHolder.Instance.GlobalData.WeaponHammerNum = 4;

        PublicHolder.Instance.GlobalData.PvPCount = 0;

		PublicHolder.Instance.GlobalData.IsNewSystemLoading = true;
		PublicHolder.Instance.GlobalData.UpdateNewSystemLoading();
    }

    /// <summary>
    /// Steps through the new-day pop-ups using LoadingNewPopUp: 0 daily reward, 1 rank reward, 2
    /// rank competition, then any higher value checks system activities. Each call advances the
    /// index. If nothing was shown, it recurses into the next step; otherwise it stops, and the
    /// next call resumes one step later.
    /// </summary>
    public void NewLoadingPopUp()
    {
        bool _canReturn = false;
        // Example: starting at 0 with no reward and no rank reward, steps 0, 1 and 2 recurse. Step
        // 3 falls to default and stops with the index at 4, and later calls keep landing in
        // default.
        switch (LoadingNewPopUp)
        {
            case 0 :
                if (PublicHolder.Instance.GlobalData.DailyRewardSingleton.HasDailyReward)
                {
                    _canReturn = true;
                    Instantiate(Obj7DaysReward);
                }
                break;
            case 1 :
				// Both rank-reward forms can fire in the same step, and either one ends this call.
				if (PublicHolder.Instance.GlobalData.isShowRankRewardWithBoard)
				{
					_canReturn = true;
					ShowRankRewardBoard(true);
				}
				
				if (PublicHolder.Instance.GlobalData.isShowRankRewardWithoutBoard)
				{
					_canReturn = true;
					ShowRankRewardBoard(false);
				}
                break;
            // Step 2 never stops the chain, so the call always carries on to the default step.
            case 2:
                UpdateRankCompetition();
                break;
            default:
                PublicHolder.Instance.GlobalData.CheckIfNeedReadSystemActivity(ActivityType.Loading, 1);
                _canReturn = true;
                break;

        }

        LoadingNewPopUp++;
        

        if (!_canReturn)
        {
            NewLoadingPopUp();
        }
        
    }


    /// <summary>
    /// Steps through the startup pop-ups using bPopUpIdx, recursing past steps with nothing to
    /// show. The steps are: 0 nickname entry when the nickname is empty, 1 daily reward, 2 online
    /// notice (only with a non-empty address), 3 rank reward, 4 time gift sync, then default.
    /// </summary>
    public void ShowLoadingPopUp()
    {
        bool isCanReturn = false;
        switch (bPopUpIdx)
        {
            case 0:
                if (string.IsNullOrEmpty(PublicHolder.Instance.GlobalData.myNickName))
                {

                    isCanReturn = true;
                    Instantiate(ObjNameNinja);
                }
                break;

            case 1:
                if (PublicHolder.Instance.GlobalData.DailyRewardSingleton.HasDailyReward)
                {
                    isCanReturn = true;
                    Instantiate(Obj7DaysReward);

                }
                break;

            case 2:
                if (PublicHolder.Instance.GlobalData.NoticeSystem.HasOnlineNotice && !string.IsNullOrEmpty( PublicHolder.Instance.GlobalData.NoticeSystem.GetCurrentOnlineNoticeAddress(0) ))
                {
                    isCanReturn = true;
                    Instantiate(ObjOnlineNotice);

                }
                break;

            case 3:
			    if (PublicHolder.Instance.GlobalData.isShowRankRewardWithBoard)
                {
                    isCanReturn = true;
                    ShowRankRewardBoard(true);
                }

                if (PublicHolder.Instance.GlobalData.isShowRankRewardWithoutBoard)
                {
                    isCanReturn = true;
                    ShowRankRewardBoard(false);
                }
                break;

            // Step 4 only sets isSyncTimeGift and refreshes the add-friend reward. It shows
            // nothing itself, so the chain continues straight into default.
            case 4:
                isSyncTimeGift = true;
                PublicHolder.Instance.GlobalData.RefreshAddFriendReward();
                break;

            // The final step updates the message count and rank competition and checks system
            // activities. It always stops, and any later call also lands here because the index
            // only grows.
            default:
                UpdateMsgNum();

                UpdateRankCompetition();

                isCanReturn = true;
                PublicHolder.Instance.GlobalData.CheckIfNeedReadSystemActivity(ActivityType.Loading, 1);
                break;

        }

        bPopUpIdx++;
        if (!isCanReturn)
        {
            ShowLoadingPopUp();
        }
    }













    /// <summary>
    /// Loads ninjaHandler with the in-use ninja so the level labels, head frame (Suffix) and weapon
    /// picture match it. The dragon frame uses iDragonIndex as set in NinjaAtMenu.
    /// </summary>
    public void UpdateMenu1View()
    {
        PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja(PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName);

        STNinjaLv.Text = PublicHolder.Instance.GlobalData.ninjaHandler.NinjaLevel.ToString();
        STWepLv.Text = PublicHolder.Instance.GlobalData.ninjaHandler.Weapon.curLevel.ToString();

        PSMuNinjaHead.DoAnim(PublicHolder.Instance.GlobalData.ninjaHandler.Suffix, false);
        PSMuNinjaWeapon.DoAnim(PublicHolder.Instance.GlobalData.ninjaHandler.Weapon.weaponPictureID, false);

        PublicHolder.Instance.GlobalData.dragonHandler.HandleDragon(PublicHolder.Instance.GlobalData.ninjaInUse.DragonName);

        PSMuDragon.DoAnim(iDragonIndex);

        UpdateCoinNum();
        UpdateJadeNum();

        // The second menu panel is refreshed only while it is active in the hierarchy.
        if (csBtnManager.TrAllMenu2Up.gameObject.activeInHierarchy)
        {
            UpdateMenu2View();
        }
    }

    /// <summary>
    /// The fan level adds a bonus: Level_1 gives +5 score percent, Level_2 gives +10 score percent,
    /// Level_3 gives +20 crit percent, and any other index adds nothing.
    /// </summary>
    public void UpdateMenu2View()
    {
        int iScoreAdd = 0;
        int iCritOddAdd = 0;
        if (PublicHolder.Instance.GlobalData.iFanTuanIndex == (int)FanTuanSkillLevel.Level_1)
        {
            iScoreAdd = 5; 
        }
        else if (PublicHolder.Instance.GlobalData.iFanTuanIndex == (int)FanTuanSkillLevel.Level_2)
        {
            iScoreAdd = 10;
        }else if (PublicHolder.Instance.GlobalData.iFanTuanIndex == (int)FanTuanSkillLevel.Level_3)
        {
            iCritOddAdd += 20;
        }



        PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja(PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName);
        // Sums level, title, weapon and fan bonuses into one label. Example: 10 + 5 + 3 + 10 at
        // Level_2 shows "+28%".
        STNinjaScoreAdd.Text = "+" + (PublicHolder.Instance.GlobalData.ninjaHandler.GetLevelScoreAdd() + PublicHolder.Instance.GlobalData.Title.GetLevelAdd() + PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.scoreAdd + iScoreAdd
            ).ToString() + "%";
        STNinjaGoldAdd.Text = "+" + (PublicHolder.Instance.GlobalData.ninjaHandler.GetLevelCoinAdd() + PublicHolder.Instance.GlobalData.Title.GetLevelAdd()).ToString() + "%";
        STWepKillRate.Text = "+" + ((int)PublicHolder.Instance.GlobalData.ninjaHandler.Weapon.critOdds + iCritOddAdd).ToString() + "%";
    }

    public void UpdateCoinNum()
    {
        // The coin label is refreshed by name after 0.1 seconds; every call schedules its own
        // refresh.
        Invoke("RealUpdateCoinNum", 0.1f);
    }

    private void RealUpdateCoinNum()
    {
        STCoin.Text = PublicHolder.Instance.GlobalData.Bank.Coins.ToString();
    }

    public void UpdateJadeNum()
    {
        Invoke("RealUpdateJadeNum", 0.1f);
    }

    private void RealUpdateJadeNum()
    {
        STJade.Text = PublicHolder.Instance.GlobalData.Bank.Jades.ToString();
    }

    // first show of the coin and jade labels
    void InitialIIDCoin()
    {
        UpdateCoinNum();
        UpdateJadeNum();
    }

    /// <summary>
    /// Adds a coin bonus to the score and animates its label. Nothing happens during a background
    /// change. Titles from Code_9 up multiply the bonus by 5 and from Code_4 up by 3, so 100
    /// becomes 500 or 300.
    /// </summary>
    private void CoinBonusReward(uint ibonus)
    {
        if (isChangingBG)
        {
            return;
        }

        if (PublicHolder.Instance.GlobalData.Title.Title >= TitleCode.Code_9)
        {
            ibonus *= 5;
        }
        else if (PublicHolder.Instance.GlobalData.Title.Title >= TitleCode.Code_4)
        {
            ibonus *= 3;
        }

        AddScoreBase(ibonus);
        // ibonus is unsigned, so it is cast to int before adding to CoinScore.
        CoinScore += (int)ibonus;
        

        STCoinBonusValue.Text = "+" + ibonus.ToString();

        if (TrCoinBonus == null)
        {
			PublicHolder.Instance.GlobalData.Logger(" trcoin bonus not suppose to be null", true);
        }
        else
        {
            // Stopping earlier tweens first keeps a new bonus from fighting a running slide. The
            // label slides to x 150, back to 0 after 0.1 seconds, and out to 150 again after 1.5
            // seconds.
            iTween.Stop(TrCoinBonus.gameObject);
            iTween.MoveTo(TrCoinBonus.gameObject, iTween.Hash("x", 150, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.easeInBack));
            iTween.MoveTo(TrCoinBonus.gameObject, iTween.Hash("x", 0, "time", 0.3f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
            iTween.MoveTo(TrCoinBonus.gameObject, iTween.Hash("x", 150, "time", 0.5f, "delay", 1.5f, "islocal", true, "easetype", iTween.EaseType.easeInBack));
        }

        CSAudioControl.singleAudio.PlayAu_Bonus();
    }


    
    /// <summary>
    /// Plays the run clip that belongs to the in-use ninja, falling back to "run". The speed is 1 +
    /// 0.2 × flmoveRate, so flmoveRate 1.5 gives 1.3.
    /// </summary>
    public void PlayRunAnim()
    {
        switch (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName)
        {
            case NinjaName.AJMD:
                NinjaAnim.animation.Play("run-ji");
                NinjaAnim["run-ji"].speed = 1f + PublicHolder.Instance.GlobalData.flmoveRate*0.2f;
                break;
            case NinjaName.XiaoShimei:
                NinjaAnim.animation.Play("run-girl");
                NinjaAnim["run-girl"].speed = 1f + PublicHolder.Instance.GlobalData.flmoveRate * 0.2f;
                break;
            case NinjaName.Baifa:
                NinjaAnim.animation.Play("run-white");
                NinjaAnim["run-white"].speed = 1f + PublicHolder.Instance.GlobalData.flmoveRate * 0.2f;
                break;
            case NinjaName.Yuxue:
                NinjaAnim.animation.Play("run-soul");
                NinjaAnim["run-soul"].speed = 1f + PublicHolder.Instance.GlobalData.flmoveRate * 0.2f;
                break;
            default:
                NinjaAnim.animation.Play("run");
                NinjaAnim["run"].speed = 1f + PublicHolder.Instance.GlobalData.flmoveRate * 0.2f;
                break;
        }
    }




    /// <summary>
    /// Puts the character back into the menu pose at 0.3 scale and the fixed menu position, hides
    /// the cloud, then runs the time-limit gift click handler.
    /// </summary>
    public void PlayAtMenuAnim()
    {
        NinjaAnim.animation.Stop();
        NinjaAnim.animation.Play("stand");
        gameObject.transform.localScale = Vector3.one * 0.3f;
        myTrans.transform.localPosition = new Vector3(-95, 40, 200);
        HideCloud();

        ClickTimeLimitGift();
    }


    private void ShowCharacterStatus()
    {
        TrCharacterData.gameObject.SetActive(true);
    }


    /// <summary>
    /// Builds the head for ninja index _idx and skin _skinIndex in this order: skirt, head sprite,
    /// head frame 0, then head pushed to the front.
    /// </summary>
    public void ShowNinjaHead(int _idx, byte _skinIndex)
    {
        NinjaName _ninjaName = (NinjaName)_idx;
        AddSkirtToNinja(_ninjaName, _skinIndex);
        InitCurrentHead(_idx, _skinIndex);
        PlayNinjaHeadAnim(0, 0.5f);
        ChangeHeadZDeath();
    }

    /// <summary>
    /// Replaces the current head sprite. Skin 1 takes its prefab from PSAllHeadUpDress; any other
    /// skin uses PSAllHead. An index past the end of the chosen array returns before anything is
    /// created.
    /// </summary>
    private void InitCurrentHead(int _idx, byte _skinIndex)
    {
        if (theCurHead != null)
        {
            Destroy(theCurHead.gameObject);
        }


        switch (_skinIndex)
        {
            case 1:

                if (_idx >= PSAllHeadUpDress.Length)
                {
                    return;
                }

                if (PSAllHeadUpDress[_idx] != null)
                {
                    theCurHead = Instantiate(PSAllHeadUpDress[_idx]) as PackedSprite;
                }

                break;

            default:

                if (_idx >= PSAllHead.Length)
                {
                    return;
                }

                if (PSAllHead[_idx] != null)
                {
                    theCurHead = Instantiate(PSAllHead[_idx]) as PackedSprite;
                }


                break;
        }

        if (theCurHead != null)
        {
            theCurHead.transform.parent = TrHeadContainer;
            // Indices 3, 1 and 4 get their own offsets inside TrHeadContainer; every other index
            // sits at the origin. All heads are tilted 25 degrees.
            if (_idx == 3)
            {
                theCurHead.transform.localPosition = new Vector3(-0.5f, 1.5f, 0);
            }
            else if (_idx == 1)
            {
                theCurHead.transform.localPosition = new Vector3(-0.6f, 1.4f, 0);
            }
            else if (_idx == 4)
            {
                theCurHead.transform.localPosition = new Vector3(-0.3f, 1.1f, 0f);
            }
            else
            {
                theCurHead.transform.localPosition = new Vector3(0, 0, 0);
            }
            theCurHead.transform.localEulerAngles = new Vector3(0, 0, 25f);
            theCurHead.transform.localScale = Vector3.one;
        }
    }
    
    /// <summary>
    /// Moves the head in front (z −2) or behind (z 2). In touch mode, with the press-right hint
    /// visible, the hint shows frame 0 in front (only while jumpCount is below 2) and frame 1
    /// behind.
    /// </summary>
    private void ChangeHeadZDeath(bool isOnFront = true)
    {
        if (isOnFront)
        {
            if (PublicHolder.Instance.GlobalData.iOperationMode == (int)OperationMode.TouchOp && ObjPressRight.activeInHierarchy && jumpCount.Value < 2)
            {
                ObjPressRight.GetComponent<PackedSprite>().DoAnim(0);
            }

            if (theCurHead != null)
            {
                theCurHead.transform.localPosition = new Vector3(theCurHead.transform.localPosition.x, theCurHead.transform.localPosition.y, -2f);
            }
        }
        else
        {

            if (PublicHolder.Instance.GlobalData.iOperationMode == (int)OperationMode.TouchOp && ObjPressRight.activeInHierarchy)
            {
                ObjPressRight.GetComponent<PackedSprite>().DoAnim(1);
            }
        

            if (theCurHead != null)
            {
                theCurHead.transform.localPosition = new Vector3(theCurHead.transform.localPosition.x, theCurHead.transform.localPosition.y, 2f);
            }

        }
    }

    /// <summary>
    /// Sets the head frame. While dying, frame 2 is forced and any pending howl is cancelled. Frame
    /// 1 reverts to frame 0 after _time seconds.
    /// </summary>
    public void PlayNinjaHeadAnim(int _idx, float _time = 0.5f)
    {
        if (isDying)
        {
            _idx = 2;
            isHaoJiaoAnim = false;
            CancelInvoke("PlayHaoJiaoHead");
            if (theCurHead != null)
            {
                theCurHead.DoAnim(_idx);
            }
            return; 
        }
        //cancel Anim //防止挑釁的動畫打斷時, 正好第二個動畫的時間到, 因此強制先停下正在播放的動畫
        CancelInvoke("PlayNormalAnim");
        if (_idx == 1)
        {
            Invoke("PlayNormalAnim", _time);
        }
        else if (_idx == 3)
        {
            isHaoJiaoAnim = true;
            Invoke("PlayHaoJiaoHead", 1.7f);
            return;
        }
        if (!isHaoJiaoAnim && theCurHead != null)
        {
            theCurHead.DoAnim(_idx);
        }
    }

    /// <summary>
    /// Shows howl frame 3, then schedules the return to normal after 1.3 seconds.
    /// </summary>
    private void PlayHaoJiaoHead()
    {
        if (theCurHead != null)
        {
            theCurHead.DoAnim(3);
        }
        Invoke("EnableHaoJiaoAnim", 1.3f);
    }

    /// <summary>
    /// Clears the howl flag before asking for frame 0; otherwise PlayNinjaHeadAnim would ignore the
    /// request.
    /// </summary>
    private void EnableHaoJiaoAnim()
    {
        isHaoJiaoAnim = false;
        PlayNinjaHeadAnim(0, 0.5f);
    }

    /// <summary>
    /// Timer target that restores frame 0, skipped while dying so the death frame stays.
    /// </summary>
    private void PlayNormalAnim()
    {
        if (isDying)
        {
            return;
        }
        PlayNinjaHeadAnim(0, 0.5f);
    }

    /// <summary>
    /// Opens the best-record share view. It loads ninjaHandler with iPreContinueNinja, creates the
    /// share object with myTrans as its TrParent, hides the daily mission, clears grey shading, and
    /// shifts or hides parts of the final board.
    /// </summary>
    private void ClickShareBtn()
    {
        PublicHolder.Instance.GlobalData.theYixinShareType = YixinShareWordType.BestRecord;
        PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja((NinjaName)iPreContinueNinja);

        GameObject _theShare = (GameObject)Instantiate(ObjShareForFriend);
        _theShare.GetComponent<CSShareLogic>().TrParent = myTrans;

        if (csBtnManager.theDailyMission != null)
        {
            csBtnManager.theDailyMission.SetActive(false);
        }

        Shader.SetGlobalFloat("_NotColor_GreyFactor", 0);
        TrFinalBoardLeft.localPosition = new Vector3( -50, 30, 0);
        TrScoreDetail.localScale = Vector3.zero;
        TrShareBtn.localScale = Vector3.zero;
        TrfinalBoardBtn.localScale = Vector3.zero;
        

        if (theContineInfo != null)
        {
            theContineInfo.transform.localScale = Vector3.zero;
        }
    }
}
