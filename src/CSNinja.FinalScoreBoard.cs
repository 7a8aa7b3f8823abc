/*
 * Handles the end of a run: it consumes the server's reply to the game-finish submission, merges
 * the returned values into the shared global data, and then drives the final score board through a
 * chain of iTween completion callbacks and Invoke timers. OnFinishGame branches on the result code
 * in the first cell. The accepted codes lead to AfterFinalScoreBoardShow, which fills the board
 * and then either counts the bonus into the total (AddScoreToTotalScore) or jumps to
 * ClickSkipScoreAdd. Both routes reach ShowPerformAnim, then LateShowPerformAnim, CheckIfNewRecore
 * and, for a record, PlayBestScoreAnim and CheckIfPassFriend, which ends in the pass-friend
 * animation or ShowBackMenuBtn. GameOverInitial returns the scene to the menu state between runs,
 * and the statistic properties store their values combined with offsets held in global data.
 */
using System;
using UnityEngine;

public partial class CSNinja : MonoBehaviour
{
    /// <summary>
    /// 当Event发生时调用该函数
    /// </summary>
    /// <param name="isSuccess">提交游戏统计是否成功</param>
    /// <param name="tab">返回结果表格</param>
    private void OnFinishGame(bool isSuccess, DataFormat.Table tab)
    {
        PublicHolder.Instance.GlobalData.Logger(" on finsh game 4 " + isSuccess + tab, false);

        // The waiting indicator is hidden before any branch runs, so it is cleared for success,
        // failure and forced quits alike.
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;

        // Unsubscribing first makes this handler one-shot, so a later FinishGame4 event reaches it
        // only if it is subscribed again.
        PublicHolder.Instance.NetworkCallback.Callback_FinishGame4_Event -= OnFinishGame;//不管怎样都需要释放该监听

        // This run's total is captured before any server value is merged, so the comparisons below
        // set isBestScore against the best score held before this reply.
        uint uiSelfBestScore = (uint)Score_Total;

        // Only a successful reply with at least one row is parsed. Every branch reads fixed
        // columns of row 0, and the accepted path reads up to column 19, so the reply must carry
        // that many cells.
        if (isSuccess && tab != null && tab.Value.Count > 0)
        {
            int retVal;
            // The first cell is the result code. Text that is not an int becomes -10, which no
            // case lists, so it falls into the default branch and forces a quit.
            if (!int.TryParse(tab.Value[0][0], out retVal))
            {
                retVal = -10;
            }
            uint bestScoreStr = 0;
            uint iStrSuit = 0;
            byte iStrPerform = 0;

            CSGlobalData tempGlobalData = PublicHolder.Instance.GlobalData;

            switch (retVal)
            {
                #region 成功提交
                // Codes -3, 0 and 1 are all handled as an accepted submission. Only code 1 also
                // shows word 16 for 2 seconds.
                case -3://返回该回合的比赛数据
                case 0:
                case 1:
                    {
                        if(retVal == 1)
                        { CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinja[16], 2f); }

                        // Column 1 is the server's best score. An unparsable value becomes 0, so
                        // the Max below keeps the local best unchanged.
                        if (!uint.TryParse(tab.Value[0][1], out bestScoreStr))
                        { bestScoreStr = 0; }

                        // isBestScore is only ever set here, never cleared, and CheckIfNewRecore
                        // later reads it to play the record animation.
                        if (uiSelfBestScore > tempGlobalData.myBestScore)
                        {
                            isBestScore = true;
                        }

                        // The larger of the two values wins. A local best of 1200 with a server
                        // value of 1500 gives 1500; a server value of 0 keeps 1200.
                        tempGlobalData.myBestScore = (uint)Mathf.Max(tempGlobalData.myBestScore, bestScoreStr);
                        // Column 3 is passed before column 2, in that order.
                        tempGlobalData.Bank.Reset(tab.Value[0][3], tab.Value[0][2], true);

                        // Columns 6 and 7 feed the title system. A column 7 value outside 0–255
                        // fails byte parsing and becomes 0.
                        if (!uint.TryParse(tab.Value[0][6], out iStrSuit))
                        { iStrSuit = 0; }
                        if (!byte.TryParse(tab.Value[0][7], out iStrPerform))
                        { iStrPerform = 0; }

                        PublicHolder.Instance.GlobalData.Title.CoverTitleSystem(iStrSuit, iStrPerform);

                        // The flag is cleared because the daily missions are rebuilt right here
                        // from columns 8 to 18, eleven values in all.
                        PublicHolder.Instance.GlobalData.isNeedLoadDailyMissionFromServer = false;
                        PublicHolder.Instance.GlobalData.CurrentDailyMission.ResetMissionDataFromServer(tab.Value[0][8],
                            tab.Value[0][9], tab.Value[0][10], tab.Value[0][11], tab.Value[0][12],
                            tab.Value[0][13], tab.Value[0][14], tab.Value[0][15], tab.Value[0][16],
                            tab.Value[0][17], tab.Value[0][18]);

                        // The board is shown only after bank, title and mission data have been
                        // refreshed from the reply.
                        AfterFinalScoreBoardShow();

                        // The distance is truncated to a whole uint before it is added to both
                        // message counters.
                        PublicHolder.Instance.GlobalData.MsgSystem.AddAmount((uint)MessageType.Receive_Distance, (uint)flDistance);//add for message
                        PublicHolder.Instance.GlobalData.MsgSystem.AddAmount((uint)MessageType.DistanceBreakThrough, (uint)flDistance);

                        // Column 19 is compared as trimmed text against "0", so any other text,
                        // including a non-numeric value, marks a time gift.
                        if (!tab.Value[0][19].Trim().Equals("0"))//是否有赠送的时间
                        {
                            isSyncTimeGift = true;
                        }

                        break;
                    }
                #endregion
                // Codes -1 and -2 reset the scene with GameOverInitial before forcing a quit,
                // using modes 0 and 1 respectively.
                case -1:
                    //Network Exception;
                    GameOverInitial();
                    csBtnManager.GenForceQuit(0, retVal);
                    break;
                case -2:
                    //add status invald;
                    GameOverInitial();
                    csBtnManager.GenForceQuit(1, retVal);
                    break;
                // These three codes force a quit in mode 2 without calling GameOverInitial, so the
                // scene state is left as it is.
                case -6://客户端更新
                case -5://服务器维护
                case -4://账号无效
                    //除了强制数据处理，不初始化
                    csBtnManager.GenForceQuit(2, retVal);
                    break;
                // Code -100 forces a quit in mode 3, also without resetting the scene.
                case -100:
                    //账号退出
                    csBtnManager.GenForceQuit(3, retVal);
                    break;

                // Any other code, including the -10 parse fallback, applies the same best-score,
                // bank and title updates as an accepted reply. It also resets the Feather and
                // Hammer_Iron treasures from columns 4 and 5, but it neither refreshes missions
                // nor shows the board before forcing a mode-2 quit.
                default:
                    {//处理所有其他的情况，并强制踢出
                        if (!uint.TryParse(tab.Value[0][1], out bestScoreStr))
                        { bestScoreStr = 0; }

                        if (uiSelfBestScore > tempGlobalData.myBestScore)
                        {
                            isBestScore = true;
                        }

                        tempGlobalData.myBestScore = (uint)Mathf.Max(tempGlobalData.myBestScore, bestScoreStr);
                        tempGlobalData.Bank.Reset(tab.Value[0][3], tab.Value[0][2], true);
                        PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Feather, tab.Value[0][4]);
                        tempGlobalData.Treasure.Reset(TreasureName.Hammer_Iron, tab.Value[0][5]);

                        if (!uint.TryParse(tab.Value[0][6], out iStrSuit))
                        { iStrSuit = 0; }
                        if (!byte.TryParse(tab.Value[0][7], out iStrPerform))
                        { iStrPerform = 0; }

                        PublicHolder.Instance.GlobalData.Title.CoverTitleSystem(iStrSuit, iStrPerform);

                        csBtnManager.GenForceQuit(2, retVal);
                        break;
                    }
            }
        }
        else
        {
            // A failed submission or an empty table logs, shows word 17 for 5 seconds and returns
            // to the menu.
            PublicHolder.Instance.GlobalData.Logger(" check data efficient fail>>>>>>>>>>>>>>>", false);
            CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinja[17], 5f);
            csBtnManager.ClickResumeSceneToMenu();
        }
    }
    /// <summary>
    /// 处理登场后显示的武器或符箓
    /// </summary>
    private void AfterFinalScoreBoardShow()
    {
        // Only Normal and Battle modes build the score board. Every other mode at most shows the
        // tutorial result.
        if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Normal || PublicHolder.Instance.GlobalData.theGameMode == GameMode.Battle)
        {
            // A tag1 value of 1 moves one iron hammer from the TotalHammerAdd count into the
            // treasure store. Any other value does nothing.
            switch (iUpgradeToolTag1)
            {
                case 1:
                    {
                        PublicHolder.Instance.GlobalData.TotalHammerAdd--;
                        PublicHolder.Instance.GlobalData.Treasure.AddTreasure(TreasureName.Hammer_Iron, 1);
                        break;
                    }
                default: break;
            }

            // tag2 picks one item to add to the treasure store and lowers its matching counter: 1
            // is a feather (and also triggers the Phenix dragon), 2 meat, 3 milk, and 4 to 7 the
            // wind, thunder, fire and water hammers. Any other value adds nothing.
            switch (iUpgradeToolTag2)
            {
                case 1:
                    {
                        PublicHolder.Instance.GlobalData.GetFeatherNum--;
                        PublicHolder.Instance.GlobalData.dragonHandler.HandleDragon(DragonName.Phenix);
                        PublicHolder.Instance.GlobalData.Treasure.AddTreasure(TreasureName.Feather, 1);
                        break;
                    }
                case 2:
                    {
                        PublicHolder.Instance.GlobalData.Treasure.AddTreasure(TreasureName.Meat, 1);
                        PublicHolder.Instance.GlobalData.MeatAndMilkNum -= 1;
                        break;
                    }
                case 3:
                    {
                        PublicHolder.Instance.GlobalData.Treasure.AddTreasure(TreasureName.Milk, 1);
                        PublicHolder.Instance.GlobalData.MeatAndMilkNum -= 1;
                        break;
                    }
                case 4:
                    {
                        PublicHolder.Instance.GlobalData.Treasure.AddTreasure(TreasureName.Hammer_Wind, 1);
                        PublicHolder.Instance.GlobalData.WeaponHammerNum -= 1;
                        break;
                    }
                case 5:
                    {
                        PublicHolder.Instance.GlobalData.Treasure.AddTreasure(TreasureName.Hammer_Thunder, 1);
                        PublicHolder.Instance.GlobalData.WeaponHammerNum -= 1;
                        break;
                    }
                case 6:
                    {
                        PublicHolder.Instance.GlobalData.Treasure.AddTreasure(TreasureName.Hammer_Fire, 1);
                        PublicHolder.Instance.GlobalData.WeaponHammerNum -= 1;
                        break;
                    }
                case 7:
                    {
                        PublicHolder.Instance.GlobalData.Treasure.AddTreasure(TreasureName.Hammer_Water, 1);
                        PublicHolder.Instance.GlobalData.WeaponHammerNum -= 1;
                        break;
                    }
                default: break;
            }

            TrFinalBoard.gameObject.SetActive(true);
            TrFinalBoard.GetComponent<CSOnEnable>().Show();
            // Frame 0 is used for a normal run and frame 1 for speed mode. The double-score marker
            // below is visible only in speed mode.
            if (!PublicHolder.Instance.GlobalData.isSpeedMode)
            {
                PSRunMode.DoAnim(0);
            }
            else
            {
                PSRunMode.DoAnim(1);
            }
            TrDoubleScore.gameObject.SetActive(PublicHolder.Instance.GlobalData.isSpeedMode);
            ShowMission();
            // The left and right panels slide to local x -80 and 90 over 0.5 s with an overshoot
            // ease. FinalScoreBoardHide moves them back out to -300 and 300.
            iTween.MoveTo(TrFinalBoardLeft.gameObject, iTween.Hash("x", -80, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
            iTween.MoveTo(TrfinalBoardRight.gameObject, iTween.Hash("x", 90, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
            TrShareBtn.gameObject.SetActive(true);

            #region 显示继续之类属性
            // Continue info is shown only when a continue was used. Any earlier instance is
            // destroyed first, so at most one exists.
            if (iContinueNum > 0)
            {
                if (theContineInfo != null) { GameObject.Destroy(theContineInfo); }
                theContineInfo = (GameObject)GameObject.Instantiate(ObjContinueInfo);
                theContineInfo.transform.parent = TrFinalBoardLeft;
                theContineInfo.transform.localPosition = new Vector3(-60, -125, 0);
                theContineInfo.GetComponent<CSContinueInfo>().ShowFriendInfo(isNetFriend, iContinueIndex);
            }
            #endregion

            // The rating stays hidden at zero scale until LateShowPerformAnim scales it back to
            // one.
            TrPerform.localScale = Vector3.zero;
            if (!PublicHolder.Instance.GlobalData.isSpeedMode)
            {
                STFinalScore.Text = ((int)Score_Base).ToString();
            }
            else
            {
                // In speed mode the starting figure is half the total, so a total of 5000 displays
                // 2500.
                STFinalScore.Text = ((int)(Score_Total * 0.5f)).ToString();
            }

            // The bonus shown is the total minus the base, truncated. For example, 5000 − 4200
            // gives 800.
            STScoreAdd.Text = ((int)(Score_Total - Score_Base)).ToString();
            STFinalDistance.Text = ((int)(flDistance)).ToString();
            PublicHolder.Instance.GlobalData.CheckIfNeedReadSystemActivity(ActivityType.Distance_Single, (int)flDistance);

            // The coin total is capped at 8500 and the cap is remembered. A run with 9000 coins
            // shows 8500 and sets isMax.
            uint iCoinTotalNum = (uint)CoinTotal;//得到的铜钱数
            bool isMax = false;
            if (iCoinTotalNum >= 8500)
            {
                isMax = true;
                iCoinTotalNum = 8500;
            }

            int iCoinAdditionPercent = PublicHolder.Instance.GlobalData.ActSystem.GetCoinAdd();
            // The activity bonus percent becomes a multiplier, so 20 gives 1.2 and 0 gives 1.0.
            float flCoinAdditionTotalPercent = 1.0f + (float)iCoinAdditionPercent * 0.01f;

            uint iNormalCoinNum = (uint)(CoinNum * flCoinAdditionTotalPercent);

            // The total is scaled only for a positive percent, while the normal coin count above
            // is always multiplied.
            if (iCoinAdditionPercent > 0)
            {
                iCoinTotalNum = (uint)((float)iCoinTotalNum * (1.0f + (float)iCoinAdditionPercent * 0.01f));
            }

            // At the cap, the total is shown with a marker suffix and the add text is cleared.
            // Otherwise, CoinTotal 1000 with CoinNum 800 and 20% shows 960 and "+240".
            if (isMax)
            {
                STFinalCoinGet.Text = iCoinTotalNum.ToString() + "(满)";
                STFinalCoinAdd.Text = string.Empty;
            }
            else
            {
                STFinalCoinGet.Text = (iNormalCoinNum).ToString();
                STFinalCoinAdd.Text = "+" + (iCoinTotalNum - iNormalCoinNum).ToString();
            }

            // The bonus row is collapsed to zero height so that the tween below can grow it.
            TrScoreAdd.localScale = new Vector3(1f, 0, 1f);
            // A bonus above 10 grows the bonus row and then calls AddScoreToTotalScore. A smaller
            // bonus skips straight to the final total.
            if (Score_Total - Score_Base > 10)
            {
                iTween.ScaleTo(TrScoreAdd.gameObject, iTween.Hash("y", 1, "time", 0.3f, "delay", 0.5f, "oncomplete", "AddScoreToTotalScore", "oncompletetarget", this.gameObject));
            }
            else
            {
                ClickSkipScoreAdd();
            }
        }
        else
        {
			// Outside Normal and Battle, the result is shown during a title exam or when the
			// tutorial check returns false.
			if(PublicHolder.Instance.GlobalData.isTitleExam || !PublicHolder.Instance.GlobalData.Tutorial.CheckIfTutorial())
			{
				csTutorialHint.ShowResult(true);
			}
        }
    }

    /// <summary>
    /// 得到需要转变为高分的基本分数
    /// </summary>
    //得到需要转变为高分的基本分数
    private void AddScoreBase(float _score)
    {
        // Base score is doubled only for speed mode in Normal, so 50 adds 100. Battle in speed
        // mode adds it unchanged.
        if (PublicHolder.Instance.GlobalData.isSpeedMode && PublicHolder.Instance.GlobalData.theGameMode == GameMode.Normal)
        {
            Score_Base += _score * 2;
        }
        else
        {
            Score_Base += _score;
        }
    }

    /// <summary>
    /// 显示分数动画，并写入等级
    /// </summary>
    //显示分数动画，并写入等级
    private void AddScoreToTotalScore()
    {
        #region 显示分数
        // Both tweens run in parallel for 2 s after a 0.5 s delay: the total counts up from base
        // to total while the bonus counts down to 0. Only the second tween's completion continues
        // the chain, into ShowPerformAnim.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", Score_Base, "to", Score_Total, "time", 2f, "delay", 0.5f, "onupdate", "UpdateScoreValue"));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", Score_Total - Score_Base, "to", 0, "time", 2f, "delay", 0.5f, "onupdate", "UpdateAddScoreValue", "oncomplete", "ShowPerformAnim", "oncompletetarget", this.gameObject));
        #endregion

        // The score sound starts together with the tween delay, and ClickSkipScoreAdd cancels it
        // if it has not started yet.
        Invoke("PlayResultGetScore", 0.5f);
    }

    /// <summary>
    /// 更新分数
    /// </summary>
    private void UpdateScore(int iNewScore)
    {
        STFinalScore.Text = iNewScore.ToString();
    }

    /// <summary>
    /// 更新分数加成
    /// </summary>
    private void UpdateAddScore(int iNewScore)
    {
        STScoreAdd.Text = iNewScore.ToString();
    }

    private void UpdateScoreValue(float flNewScore)
    {
        // iTween onupdate passes a float, which is truncated toward zero before display.
        UpdateScore((int)flNewScore);
    }

    private void UpdateAddScoreValue(float flNewScore)
    {
        UpdateAddScore((int)flNewScore);
    }

    /// <summary>
    /// 跳过分数显示动画
    /// </summary>
    //跳过分数显示动画
    private void ClickSkipScoreAdd()
    {
        // iTween.Stop on this object ends every tween running on it, including both count tweens,
        // so their completion callbacks do not fire.
        iTween.Stop(this.gameObject);
        CancelInvoke("PlayResultGetScore");

        STFinalScore.Text = ((int)Score_Total).ToString();
        // ShowPerformAnim is called directly because the stopped tween will no longer call it.
        ShowPerformAnim();
    }

    /// <summary>
    /// 显示分数详情
    /// </summary>
    private void ClickScoreDetail()
    {
        // The detail popup is created only while no instance exists, and it receives each score
        // part truncated to int.
        if (theScoreDetail == null)
        {
            theScoreDetail = (GameObject)GameObject.Instantiate(ObjScoreDetail);
            theScoreDetail.GetComponent<CSScoreDetail>().ShowDetailScore((int)Score_Base, (int)Score_LevelAdd, (int)Score_Character, (int)Score_Weapon, (int)Score_Other, (int)Score_Total);
        }
    }

    /// <summary>
    /// 每局游戏结束置为初始状态
    /// </summary>
    //每局游戏结束置为初始状态
    public void GameOverInitial()
    {
        if (theGameCharacter != null) { GameObject.Destroy(theGameCharacter); }
        HidePressHint();

        SetWeaponIndexToDefault();
        SetFanTuanIndexToDefault();

        PublicHolder.Instance.GlobalData.theGameState = GameState.GameMenu;

        isTutorialNotControl = false;

        DisableTrailRender();
        // The ninja is parented back under the main camera and parked at a fixed position.
        myTrans.parent = Camera.mainCamera.transform;

        myTrans.position = new Vector3(-150, 200, 0);

        // CancelInvoke with no argument cancels every pending Invoke on this component, including
        // the result-board timers.
        CancelInvoke();

        csEnemy.EndInitAllStuff();

        csCamera.enabled = true;

        theBlack_noTrans.renderer.enabled = false;
        Camera.mainCamera.orthographicSize = 120;

        DisableNinjaSkill();

        EndIniting();

        CancelNinjaAction();

        ClearWhenOver(false);

        SetBoolToFalse();

        isDying = false;

        TrLineChasePoint.position = TrLineNotSeen.position;

        // Physics stops moving the body once gravity is off and the body is kinematic.
        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;

        for (int i = 0; i < TrLines.Length; i++)
        {
            TrLines[i].gameObject.SetActive(false);
        }

        TrailRender.localPosition = new Vector3(0, 0, 2);

        ChangeHeadZDeath(true);

        // The dragon is moved under the camera's parent and hidden, after its texture has been
        // released.
        TrDragon.parent = Camera.mainCamera.transform.parent;
        TrDragon.localPosition = new Vector3(0, -300, 0);

        DestroyDragonTexture();
        TrDragon.gameObject.SetActive(false);

        PublicHolder.Instance.GlobalData.isSkillReady = false;

        PSHintInHand.animation.Stop();
        PSHintInHand.transform.localScale = Vector3.zero;

        // The in-game UI is hidden only if it is currently active.
        if (TrGameUI.gameObject.activeSelf)
        {
            HideMovtionBtns();
            TrGameUI.GetComponent<CSOnEnable>().Hide();
        }
        TrFriendNinja.GetComponent<CSNinjaCustomer>().WaitForNextShow();

        // The open buttons are collapsed and the list is cleared, so CheckListOpenBtnsCount finds
        // none on the next run.
        if (ListOpenBtns.Count > 0)
        {
            for (int i = 0; i < ListOpenBtns.Count; i++)
            {
                ListOpenBtns[i].transform.localScale = Vector3.zero;
            }
            ListOpenBtns.Clear();
        }

        #region 删除已经使用过的好友的信息
        // A friend's continue entry is removed only when the index is inside the list. RemoveAt
        // shifts every later entry down by one.
        if (iContinueNum > 0 && isNetFriend && iContinueIndex >= 0 && iContinueIndex < PublicHolder.Instance.GlobalData.ListOfContinueNinja.Count)
        {
            PublicHolder.Instance.GlobalData.ListOfContinueNinja.RemoveAt(iContinueIndex);
        }
        #endregion

        if (theContinueBoard != null) { GameObject.Destroy(theContinueBoard); }
        if (theSkillName != null) { GameObject.Destroy(theSkillName); }
        // A full collection is forced once everything from the run has been released.
        System.GC.Collect();
    }

    #region 黑色转变为0动画
    //黑色转变为0动画
    private void BlackATo0()
    {
        theBlack.active = false;
    }
    #endregion

    /// <summary>
    /// 显示任务
    /// </summary>
    private void ShowMission()
    {
        // The character preview on the right panel is replaced rather than duplicated.
        // GameOverInitial destroys it as well.
        if (theGameCharacter != null) { GameObject.Destroy(theGameCharacter); }
        theGameCharacter = (GameObject)GameObject.Instantiate(ObjGameCharacter);
        theGameCharacter.transform.parent = TrfinalBoardRight;
        theGameCharacter.transform.localPosition = new Vector3(11f, 10f, 0);
        theGameCharacter.GetComponent<CSReuseablePicture>().DoAnim(PublicHolder.Instance.GlobalData.ninjaInUse.Suffix, false);
    }

    public void SetFinalBoardToInitState()
    {
        // Zero scale hides the best-score badge and both buttons, and ShowBackMenuBtn later scales
        // the buttons back to one.
        PSBestScore.transform.parent.localScale = Vector3.zero;

        TrfinalBoardBtn.localScale = Vector3.zero;
        TrShareBtn.localScale = Vector3.zero;
    }

    #region 游戏统计数值
    /// <summary>
    /// 游戏时间
    /// </summary>
    private float mGameTime = 0;//游戏时间
    private float gameTime
    {
        // The stored float holds the value minus myfloatSecretor and the getter adds it back, so
        // the read returns the written value only while myfloatSecretor is unchanged between the
        // two.
        get { return (mGameTime + PublicHolder.Instance.GlobalData.myfloatSecretor); }
        set { mGameTime = value - PublicHolder.Instance.GlobalData.myfloatSecretor; }
    }

    /// <summary>
    /// 暂停次数
    /// </summary>
    private int mPauseCount = 0;//暂停次数
    public int PauseCount
    {
        // XOR with myintSecretor is its own inverse, so reading returns what was written. Until
        // the first write, though, the initial 0 reads back as myintSecretor itself. Every int
        // counter below follows the same rule.
        get { return (mPauseCount ^ PublicHolder.Instance.GlobalData.myintSecretor); }
        set { mPauseCount = value ^ PublicHolder.Instance.GlobalData.myintSecretor; }
    }

    /// <summary>
    /// 暂停时长
    /// </summary>
    private float mPauseTime = 0;//暂停时长
    public float PauseTime
    {
        get { return (mPauseTime + PublicHolder.Instance.GlobalData.myfloatSecretor); }
        set { mPauseTime = value - PublicHolder.Instance.GlobalData.myfloatSecretor; }
    }

    /// <summary>
    /// 敌人击杀次数
    /// </summary>
    private int mKillEnemy = 0;//敌人击杀次数
    private int KillEnemy
    {
        get { return (mKillEnemy ^ PublicHolder.Instance.GlobalData.myintSecretor); }
        set { mKillEnemy = value ^ PublicHolder.Instance.GlobalData.myintSecretor; }
    }

    /// <summary>
    /// 敌人击杀得分
    /// </summary>
    private int mKillEnemyScore = 0;//敌人击杀得分
    private int KillEnemyScore
    {
        get { return (mKillEnemyScore ^ PublicHolder.Instance.GlobalData.myintSecretor); }
        set { mKillEnemyScore = value ^ PublicHolder.Instance.GlobalData.myintSecretor; }
    }

    /// <summary>
    /// 障碍物破坏数量
    /// </summary>
    private int mObstacle = 0;//障碍物破坏数量
    private int Obstacle
    {
        get { return (mObstacle ^ PublicHolder.Instance.GlobalData.myintSecretor); }
        set { mObstacle = value ^ PublicHolder.Instance.GlobalData.myintSecretor; }
    }

    /// <summary>
    /// 障碍物打破所得的分数
    /// </summary>
    private int mObstacleScore = 0;//障碍物打破所得的分数
    private int ObstacleScore
    {
        get { return (mObstacleScore ^ PublicHolder.Instance.GlobalData.myintSecretor); }
        set { mObstacleScore = value ^ PublicHolder.Instance.GlobalData.myintSecretor; }
    }

    /// <summary>
    /// 金币所得得分
    /// </summary>
    private int mCoinScore = 0;//金币所得得分
    private int CoinScore
    {
        get { return (mCoinScore ^ PublicHolder.Instance.GlobalData.myintSecretor); }
        set { mCoinScore = value ^ PublicHolder.Instance.GlobalData.myintSecretor; }
    }

    /// <summary>
    /// 铜钱数
    /// </summary>
    private int mCoinCount = 0;//铜钱数
    public int CoinCount
    {
        get { return (mCoinCount ^ PublicHolder.Instance.GlobalData.myintSecretor); }
        set { mCoinCount = value ^ PublicHolder.Instance.GlobalData.myintSecretor; }
    }

    /// <summary>
    /// 铜钱数
    /// </summary>
    private int mCoinTotalNum = 0;//铜钱数
    public int CoinTotalNum
    {
        get { return (mCoinTotalNum ^ PublicHolder.Instance.GlobalData.myintSecretor); }
        set { mCoinTotalNum = value ^ PublicHolder.Instance.GlobalData.myintSecretor; }
    }

    /// <summary>
    /// 跳跃数
    /// </summary>
    private int mTotalJumpCount = 0;//跳跃数
    private int TotalJumpCount
    {
        get { return (mTotalJumpCount ^ PublicHolder.Instance.GlobalData.myintSecretor); }
        set { mTotalJumpCount = value ^ PublicHolder.Instance.GlobalData.myintSecretor; }
    }

    /// <summary>
    /// 翻滚数
    /// </summary>
    private int mTotalRollDownCount = 0;//翻滚数
    private int TotalRollDownCount
    {
        get { return (mTotalRollDownCount ^ PublicHolder.Instance.GlobalData.myintSecretor); }
        set { mTotalRollDownCount = value ^ PublicHolder.Instance.GlobalData.myintSecretor; }
    }

    /// <summary>
    /// 飞行时长
    /// </summary>
    private float mTotalFlyTime = 0;//飞行时长
    public float TotalFlyTime
    {
        get { return (mTotalFlyTime + PublicHolder.Instance.GlobalData.myfloatSecretor); }
        set { mTotalFlyTime = value - PublicHolder.Instance.GlobalData.myfloatSecretor; }
    }
    #endregion

    /// <summary>
    /// 获得铜钱和经验值的音效
    /// </summary>
    private void PlayResultGetScore()
    {
        CSAudioControl.singleAudio.PlayAu_ResultGetScore();
    }

    #region 显示分数动画
    /// <summary>
    /// 显示分数动画
    /// </summary>
    private void ShowPerformAnim()
    {
        // The bonus row shrinks away and the score sound stops. Canceling before rescheduling
        // keeps only one LateShowPerformAnim pending if this runs twice, for example when skip is
        // pressed after the count has finished.
        iTween.ScaleTo(TrScoreAdd.gameObject, iTween.Hash("y", 0, "time", 0.3f, "delay", 0.2f, "islocal", true));

        CSAudioControl.singleAudio.StopAu_ResultGetScore();
        CancelInvoke("LateShowPerformAnim");
        Invoke("LateShowPerformAnim", 0.6f);
    }

    /// <summary>
    /// 晚点显示评分
    /// </summary>
    private void LateShowPerformAnim()
    {
        // The rating is derived from the truncated total through global data.
        Curpn = PublicHolder.Instance.GlobalData.GetPerformByScore((uint)Score_Total);

        TrPerform.localScale = Vector3.one;

        int index = (int)Curpn;
        // The rating's enum value picks the animation frame, capped at 6, so any rating above 6
        // reuses frame 6.
        PSPerfrom.DoAnim(index > 6 ? 6 : index);

        // F and E show neither base nor light and play no reward sound. D and C get light scale 1,
        // B and A 1.5, and S 2. SS and SSS use their own clips and a later sound at 0.6 s and 0.8
        // s.
        switch (Curpn)
        {
            case PerformName.F:
            case PerformName.E:
                {
                    TrPerformBase.localScale = Vector3.zero;
                    TrPerform.animation.Play("Anim_Perform1");
                    TrPerformLight.localScale = Vector3.zero;
                    break;
                }
            case PerformName.D:
            case PerformName.C:
                {
                    TrPerformBase.localScale = Vector3.one;
                    TrPerform.animation.Play("Anim_Perform1");
                    TrPerformLight.localScale = Vector3.one;

                    Invoke("PlayPerformRewardSound", 0.3f);
                    break;
                }
            case PerformName.B:
            case PerformName.A:
                {
                    TrPerformBase.localScale = Vector3.one;
                    TrPerform.animation.Play("Anim_Perform1");
                    TrPerformLight.localScale = Vector3.one * 1.5f;

                    Invoke("PlayPerformRewardSound", 0.3f);
                    break;
                }
            case PerformName.S:
                {
                    TrPerformBase.localScale = Vector3.one;
                    TrPerform.animation.Play("Anim_Perform1");
                    TrPerformLight.localScale = Vector3.one * 2;

                    Invoke("PlayPerformRewardSound", 0.3f);
                    break;
                }
            case PerformName.SS:
                {
                    TrPerformBase.localScale = Vector3.one;
                    TrPerform.animation.Play("Anim_Perform2");
                    TrPerformLight.localScale = Vector3.one * 2;

                    Invoke("PlayPerformRewardSound", 0.6f);
                    break;
                }
            case PerformName.SSS:
                {
                    TrPerformBase.localScale = Vector3.one;
                    TrPerform.animation.Play("Anim_Perform3");
                    TrPerformLight.localScale = Vector3.one * 2;

                    Invoke("PlayPerformRewardSound", 0.8f);
                    break;
                }
        }

        // The record check runs 0.3 s later for every rating.
        Invoke("CheckIfNewRecore", 0.3f);
    }

    /// <summary>
    /// 播放分数动画奖励音效
    /// </summary>
    private void PlayPerformRewardSound()
    {
        CSAudioControl.singleAudio.PlayAu_PerformReward();
    }
    #endregion

    /// <summary>
    /// 开始判定新的记录
    /// </summary>
    private void CheckIfNewRecore()
    {
        // There are three outcomes: a new all-time best, a best already flagged by OnFinishGame,
        // or neither, which goes straight to the buttons.
        int _finalScore = (int)Score_Total;
        if (_finalScore > PublicHolder.Instance.GlobalData.totalBestScore)
        {
			isBestScore = true;
			
            // Clearing these flags makes the rank and friend lists rebuild with the new score.
            hasInitRankList = false;
            hasInitFriendList = false;

            PublicHolder.Instance.GlobalData.totalBestScore = (uint)_finalScore;
            PublicHolder.Instance.GlobalData.myBestScore = (uint)_finalScore;

            // The thresholds are checked independently, so a best of 65000 checks both SkyToGround
            // and GroundBam.
            if (PublicHolder.Instance.GlobalData.totalBestScore >= 30000)
            {
                PublicHolder.Instance.GlobalData.Tutorial.CheckIfNewTeaching(TutorialKind.SkyToGround);
            }
            if (PublicHolder.Instance.GlobalData.totalBestScore >= 60000)
            {
                PublicHolder.Instance.GlobalData.Tutorial.CheckIfNewTeaching(TutorialKind.GroundBam);
            }
            if (PublicHolder.Instance.GlobalData.totalBestScore >= 80000)
            {
                PublicHolder.Instance.GlobalData.Tutorial.CheckIfNewTeaching(TutorialKind.FlyBam);
            }

            PSBestScore.DoAnim(1);
            Invoke("PlayBestScoreAnim", 0.3f);
        }
        else if (isBestScore)
        {
            hasInitRankList = false;
            hasInitFriendList = false;

            // This path overwrites myBestScore with this run's score and plays badge frame 0
            // instead of frame 1.
            PublicHolder.Instance.GlobalData.myBestScore = (uint)_finalScore;

            PSBestScore.DoAnim(0);
            Invoke("PlayBestScoreAnim", 0.3f);
        }
        else
        {
            ShowBackMenuBtn();
        }
    }

    /// <summary>
    /// 显示得到新头衔
    /// </summary>
    public void ShowNewTitle()
    {
        // The title popup is created only while no instance exists.
        if (theNewTitle == null)
        {
            theNewTitle = (GameObject)GameObject.Instantiate(ObjNewTitle);
        }
    }

    /// <summary>
    /// 显示返回菜单和分享按钮
    /// </summary>
    public void ShowBackMenuBtn()
    {
        //播放任务奖励
        if (csBtnManager.theDailyMission != null)
        {
            // The daily mission reward plays only if the mission panel exists.
            CSDailyMission tempDailyMission = csBtnManager.theDailyMission.GetComponent<CSDailyMission>();
            tempDailyMission.OnNormalReward();
        }

        // Running tweens are stopped before scaling, so a repeated call restarts the button
        // animations.
        iTween.Stop(TrShareBtn.gameObject);
        iTween.Stop(TrfinalBoardBtn.gameObject);
        iTween.ScaleTo(TrShareBtn.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f));
        iTween.ScaleTo(TrfinalBoardBtn.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "delay", 0.2f, "islocal", true));
    }

    /// <summary>
    /// 播放新的纪录达成动画
    /// </summary>
    private void PlayBestScoreAnim()
    {
        PSBestScore.transform.parent.animation.Play();
        // CheckIfPassFriend runs 0.1 s after the badge animation starts.
        Invoke("CheckIfPassFriend", 0.1f);
    }

    /// <summary>
    /// 看看是否超越了好友
    /// </summary>
    public void CheckIfPassFriend()
    {

        try
        {
            int iIdx = 0;
            int iOther = 0;

            // Idx is used as this player's position in the competition list, and the code indexes
            // the list with it.
            CSGlobalData.CompetitionProperty tempCompetition = PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition.Find(delegate(CSGlobalData.CompetitionProperty obj)
            {
                if (obj == null) { return false; }
                return obj.id == PublicHolder.Instance.GlobalData.myId;
            });

            // Walking upward from the entry just above this player, each consecutive entry whose
            // weekly high score is below myBestScore counts as passed, and the first one that is
            // not passed stops the walk. With Idx 3, lower scores at 2 and 1 and a higher one at
            // 0, iIdx is 2 and the new rank is 1.
            if (tempCompetition != null && tempCompetition.Idx > 0)
            {
                //从自己的位置往前比较，直到无法得到超越的好友
                for (int i = tempCompetition.Idx - 1; i >= 0; i--)
                {
                    if (PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition[i] != null && PublicHolder.Instance.GlobalData.myBestScore > PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition[i].thisWeekHighScore && PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition[i].id != PublicHolder.Instance.GlobalData.myId)
                    {
                        iIdx++;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // The friend list is walked with the same rule to count iOther.
            CSGlobalData.FriendProperty tempFriend = PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend.Find(delegate(CSGlobalData.FriendProperty obj)
            {
                if (obj == null) { return false; }
                return obj.id == PublicHolder.Instance.GlobalData.myId;
            });

            if (tempFriend != null && tempFriend.Idx > 0)
            {
                //从自己的位置往前比较，直到无法得到超越的好友
                for (int i = tempFriend.Idx - 1; i >= 0; i--)
                {
                    if (PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[i] != null && PublicHolder.Instance.GlobalData.myBestScore > PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[i].thisWeekHighScore && PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[i].id != PublicHolder.Instance.GlobalData.myId)
                    {
                        iOther++;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // The pass animation needs both own entries. If nobody was passed, or an entry is
            // missing, the buttons are shown instead.
            if (iIdx > 0 || iOther > 0)
            {
                if (tempCompetition != null && tempFriend != null)
                {
                    GameObject theObj = (GameObject)GameObject.Instantiate(ObjPassFriend);
                    theObj.GetComponent<CSPassFriendLogic>().ShowPassFriendAnim(tempCompetition.Idx, tempCompetition.Idx - iIdx, tempFriend.Idx, tempFriend.Idx - iOther);
                }
                else
                {
                    ShowBackMenuBtn();
                }
            }
            else
            {
                ShowBackMenuBtn();
            }

        }
        catch (System.Exception ex)
        {
            // Any exception is logged and the buttons still appear, so the results flow always
            // finishes.
            PublicHolder.Instance.GlobalData.Logger(ex.Message, false);
            ShowBackMenuBtn();
        }
    }

    /// <summary>
    /// 检查生命的符箓是否足够，然后执行动画，再显示结算
    /// </summary>
    private void CheckListOpenBtnsCount()
    {
        // Each call consumes the first open button: it plays the effect, hides and removes the
        // button, then starts OpenBtnsToScore, whose tween calls back here. This repeats until the
        // list is empty.
        if (ListOpenBtns.Count > 0 && ListOpenBtns[0] != null)
        {
            CSAudioControl.singleAudio.PlayAu_NinjaGetSkillball();

            GameObject theObj = (GameObject)GameObject.Instantiate(p_OpenReward, ListOpenBtns[0].transform.position, Quaternion.identity);
            ListOpenBtns[0].transform.localScale = Vector3.zero;
            ListOpenBtns.RemoveAt(0);
            OpenBtnsToScore();
        }
        else
        {
            theBlack.active = true;
            iTween.Stop(theBlack);
            CSAudioControl.singleAudio.PlayBGOver();
            // Once no buttons remain, the black overlay fades to alpha 0.5 and its completion
            // calls FinalScoreBoardShow.
            iTween.ColorTo(theBlack, iTween.Hash("a", 0.5f, "time", 0.3f, "oncomplete", "FinalScoreBoardShow", "oncompletetarget", this.gameObject));
        }
    }

    /// <summary>
    /// 每多一个生命的符箓，给10000分
    /// </summary>
    private void OpenBtnsToScore()
    {
        // The displayed score counts up by 10000 over 0.2 s, while Score_Other grows at once. Two
        // buttons therefore add 20000.
        int iAdd = 10000;
        int iScore = (int)Score_Total;
        iTween.ValueTo(this.gameObject, iTween.Hash("from", iScore, "to", iScore + iAdd, "time", 0.2f, "delay", 0.1f, "onupdate", "UpdateScoreDisplay", "oncomplete", "CheckListOpenBtnsCount", "oncompletetarget", this.gameObject));
        Score_Other += iAdd;
    }

    /// <summary>
    /// 随着生命的符箓打开，分数不断增加
    /// </summary>
    private void UpdateScoreDisplay(int iNewScore)
    {
        // This writes the in-game score text, not the final board's total.
        STScore.Text = iNewScore.ToString();
    }

    /// <summary>
    /// 隐藏最终结算界面
    /// </summary>
    public void FinalScoreBoardHide()
    {
        if (csBtnManager.theDailyMission != null) { GameObject.Destroy(csBtnManager.theDailyMission); }

        // The board is pushed to y 500 and the panels to x ±300, the same offsets
        // AfterFinalScoreBoardShow slides them in from.
        TrFinalBoard.localPosition = new Vector3(TrFinalBoard.localPosition.x, 500, 0);
        TrFinalBoardLeft.localPosition = new Vector3(-300, TrFinalBoardLeft.localPosition.y, TrFinalBoardLeft.localPosition.z);
        TrfinalBoardRight.localPosition = new Vector3(300, TrfinalBoardRight.localPosition.y, TrfinalBoardRight.localPosition.z);
        TrfinalBoardBtn.localScale = Vector3.zero;

        SetFinalBoardToInitState();
        TrFinalBoard.GetComponent<CSOnEnable>().Hide();
    }

    #region 字符串转变为数值
    /// <summary>
    /// 把姓名字符串转换为图标数字
    /// </summary>
    private void ChangeStringToInt(string _str, params char[] _seperator)
    {
        // The string is split on the given separators, and each piece is parsed into iSceneIdx. A
        // non-numeric piece becomes 0, so "3,x,5" split on ',' gives {3, 0, 5}.
        string[] szIcon = _str.Split(_seperator);

        if (szIcon == null || szIcon.Length <= 0)
        {
            iSceneIdx = new int[] { 0, 0, 1, 0, 2, 0, 3, 0, 4, 0, 5, 0, 6, 0, 7, 0, 8, 0, 9, 0 };
        }
        else
        {
            iSceneIdx = new int[szIcon.Length];
            for (int i = 0; i < szIcon.Length; i++)
            {
                if (!int.TryParse(szIcon[i], out iSceneIdx[i]))
                {
                    iSceneIdx[i] = 0;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 再来一局
    /// </summary>
    public void ReStartGame()
    {
        // The enemy position offset is cleared before re-initialising and moving to GameWillStart.
        csEnemy.totalPosAdd = 0;

        StartIniting();

        PublicHolder.Instance.GlobalData.theGameState = GameState.GameWillStart;

        EnableTrailRender();

        if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Tutorial)
        {
			// In Tutorial mode, free movement is enabled when the selected entry's name contains
			// the marker text or the tutorial check returns false.
			if(SelectedTP.Name.Contains("考试")
        		|| !PublicHolder.Instance.GlobalData.Tutorial.CheckIfTutorial())
			{
				isTutorialNotControl = false;
            	isFreeMove = true;
			}
        }
    }
}
