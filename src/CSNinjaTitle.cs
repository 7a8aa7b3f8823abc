/*
 * Builds and runs the title panel. On start it attaches itself to the main camera, spawns the
 * ability hint for the current title, fills the fame progress bar and the current and next title
 * views, and sets up the exam button with its price. Taking an exam is a network exchange in
 * steps: ClickTitleExam checks the local coin or jade balance, then either calls OnClickTitleExam
 * directly after a successful heartbeat or waits for the network status event, and
 * OnClickTitleExam subscribes OnTakeTitleExam and sends the request. The titleIndex and
 * isPlayAudio fields carry the chosen exam across these callbacks, and OnDestroy removes both
 * subscriptions.
 */
using UnityEngine;
using DataFormat;
using ClientProvider;
using System;
using System.Security.Cryptography.X509Certificates;

public class CSNinjaTitle : MonoBehaviour
{
    /// <summary>
    /// Local position the panel takes once Start has parented it to the main camera.
    /// </summary>
    public Vector3 vPosOnCamera;
    /// <summary>
    /// Ability hint prefabs indexed by the numeric value of the current title; Start clamps a value
    /// that is too large to the last entry.
    /// </summary>
    public GameObject[] ObjTitleAbility;
    public CCNumericSprite STLevel;
    public SpriteText STScoreAdd;
    public SpriteText STCoinAdd;
    public Transform TrProgress;
    public SpriteText STProgress;
    /// <summary>
    /// fStartX and fDis place the progress marker: its x is fStartX plus fDis times the filled
    /// fraction, so fDis is the distance from empty to full.
    /// </summary>
    public float fStartX;
    public float fDis;
    /// <summary>
    /// Denominator of the progress bar, set by ShowProgress; after that call it is never zero,
    /// because a zero gap is replaced by 10.
    /// </summary>
    public float fixedProgress;
    public Transform TrCurrentTitle;
    public Transform TrCurrentTitleHintContainer;
    public Transform TrBottem;
    public SpriteText STNextTitleDes;
    public Transform TrNextTitle;
    public Transform TrBtnExam;
    public Transform TrMoney;
    public Transform TrNoMoney;
    public PackedSprite PSMoneyLogo;
    public CCNumericSprite STExamCost;
    public SpriteText STExamName_Cost;
    public SpriteText STExamName;
    public CCTipsHint STExamHint;
    public SpriteText STNextUnlockDes;
    public SpriteText STName;
    public Transform TrClickMore;
    public Transform TrHeadLogo;

    public GameObject ObjNextTitle;

    /// <summary>
    /// Exam number sent to the server, set in ClickTitleExam from the current title (1 to 4) and
    /// read again in OnClickTitleExam and OnTakeTitleExam.
    /// </summary>
    byte titleIndex = 0;

    /// <summary>
    /// Set when the exam charges coins or jades, so the spend sound plays only after the server
    /// accepts the request.
    /// </summary>
    bool isPlayAudio = false;


    // Use this for initialization
    void Start ()
    {
        if (PublicHolder.Instance.GlobalData.mySnType == (int)ChannelSNType.TYPE_TRIYUN || 
            PublicHolder.Instance.GlobalData.mySnType == (int)ChannelSNType.TYPE_FACEBOOK)
        {
            if (TrHeadLogo != null && PublishChannelHandler.Singleton.PlayerInfo.ProfileTex != null)
            {
                TrHeadLogo.renderer.material.mainTexture = PublishChannelHandler.Singleton.PlayerInfo.ProfileTex;
            }
        }

        // Cleared when the panel opens; OnTakeTitleExam sets it to true only when the server
        // accepts an exam.
        PublicHolder.Instance.GlobalData.isTitleExam = false;

        CSNinja.singleNinja.HideBlack(0.2f);

        STName.Text = PublicHolder.Instance.GlobalData.myNickName;

        STLevel.Text = PublicHolder.Instance.GlobalData.Title.CurrentLevelIndex.ToString();

        // Parenting to the camera keeps the panel fixed in view, and vPosOnCamera is applied
        // afterwards as a local offset.
        transform.parent = Camera.mainCamera.transform;
        transform.localPosition = vPosOnCamera;

        // Clamp example: with 4 prefabs and a title value of 6, index becomes 3, so the last
        // prefab is used instead of reading past the array.
        int index = (int)PublicHolder.Instance.GlobalData.Title.Title;
        if (index >= ObjTitleAbility.Length)
        {
            index = ObjTitleAbility.Length - 1;
        }

        GameObject obj = (GameObject)Instantiate(ObjTitleAbility[index]);
        obj.transform.parent = TrCurrentTitleHintContainer;
        obj.transform.localPosition = Vector3.zero;

        // Fame earned within the current level, measured against the gap to the next level, e.g.
        // 35 of 50.
        float curProgress=PublicHolder.Instance.GlobalData.Title.LevelFameLeft;
        float maxProgress = PublicHolder.Instance.GlobalData.Title.FameGapBetween2Level;
        ShowProgress(curProgress, maxProgress);

        ShowTitle();
	}

    public void ShowProgress(float curProgress,float _fixedProgress)
    {
        // A zero gap would make UpdatePerformDisplay divide by zero, so 10 is used as the
        // denominator instead.
        if (_fixedProgress==0)
        {
            _fixedProgress = 10f;
        }

        // Cap the value so the bar never draws past full; e.g. 60 with a cap of 50 shows 50/50.
        if (curProgress>_fixedProgress)
        {
            curProgress = _fixedProgress;
        }

        byte addNum = PublicHolder.Instance.GlobalData.Title.GetLevelAdd();

        // The score and coin bonuses show the same level add value, e.g. 5 becomes +5%.
        STScoreAdd.Text = "+" + addNum.ToString() + "%";
        STCoinAdd.Text = "+" + addNum.ToString() + "%";

        // Stored before UpdatePerformDisplay because that method divides by this field.
        fixedProgress = _fixedProgress;

        UpdatePerformDisplay(curProgress);
    }


    void ShowTitle()
    {
        print(" show title " + PublicHolder.Instance.GlobalData.Title.Title.ToString());

        TrCurrentTitle.GetComponent<CSTitleControl>().ShowTitle(
            PublicHolder.Instance.GlobalData.Title.Title,
            PublicHolder.Instance.GlobalData.bSpecialTitle,
            false);

        STNextTitleDes.Text = PublicHolder.Instance.GlobalData.Title.GetNextTitleDesAndLevel();
        // At the top title the next title view is hidden by zero scale rather than deactivated.
        if (PublicHolder.Instance.GlobalData.Title.IsMaxTitle)
        {
            TrNextTitle.localScale = Vector3.zero;
        }
        else
        {
            TrNextTitle.localScale = Vector3.one;
            TrNextTitle.GetComponent<CSTitleControl>().ShowTitle(
                PublicHolder.Instance.GlobalData.Title.NextTitle,
                PublicHolder.Instance.GlobalData.bSpecialTitle,
                false);
        }

        if (PublicHolder.Instance.GlobalData.Title.IsMaxTitle)
        {
            TrClickMore.renderer.enabled = false;
        }

        // The exam is an entry in the tutorial list placed after the ordinary tutorials:
        // TutorialCount plus 1, 2 or 3 for the three titles below, and TutorialCount itself for
        // any other title. With TutorialCount 8 and ZhongRenZhen the entry is 10.
        if (PublicHolder.Instance.GlobalData.Title.HasTitleExam())
        {
            PublicHolder.Instance.GlobalData.Tutorial.InitTutorialSystem();

            int useTutCount = 0;
            switch (PublicHolder.Instance.GlobalData.Title.Title)
            {
                case TitleName.XiaRen:
                    useTutCount = PublicHolder.Instance.GlobalData.Tutorial.TutorialCount + 1;
                    break;

                case TitleName.ZhongRenZhen:
                    useTutCount = PublicHolder.Instance.GlobalData.Tutorial.TutorialCount + 2;
                    break;

                case TitleName.ShangeRenZhen:
                    useTutCount  = PublicHolder.Instance.GlobalData.Tutorial.TutorialCount + 3;
                    break;

                default:
                    useTutCount = PublicHolder.Instance.GlobalData.Tutorial.TutorialCount;
                    break;
            }

            // An out-of-range index falls back to TutorialCount; that fallback still relies on the
            // list holding more than TutorialCount entries.
            if (useTutCount < 0 ||
                useTutCount >= PublicHolder.Instance.GlobalData.Tutorial.ListOfTutorials.Count)
            {
                useTutCount = PublicHolder.Instance.GlobalData.Tutorial.TutorialCount;
            }

            // SelectedTP is shared with ClickTitleExam and OnTakeTitleExam, which read and update
            // its state.
            CSNinja.singleNinja.SelectedTP = PublicHolder.Instance.GlobalData.Tutorial.ListOfTutorials[useTutCount];

            TrBtnExam.gameObject.SetActive(true);
            STExamHint.HintBadgeNum = 1;

            // A NotPassed exam for any title but RenSheng shows the price block; every other case
            // shows the free block with the exam name.
            if (CSNinja.singleNinja.SelectedTP.State == TutorialState.NotPassed &&
                PublicHolder.Instance.GlobalData.Title.Title != TitleName.RenSheng)
            {
                TrMoney.gameObject.SetActive(true);

                STExamName_Cost.Text = PublicHolder.Instance.GlobalData.Title.GetTitleExamName(true);

                // These prices match the balance checks in ClickTitleExam. Logo animation 0 goes
                // with the coin prices and animation 1 with the jade price.
                switch (PublicHolder.Instance.GlobalData.Title.Title)
                {
                    case TitleName.XiaRen:
                        PSMoneyLogo.DoAnim(0);
                        STExamCost.Text = "100";
                        break;

                    case TitleName.ZhongRenZhen:
                        PSMoneyLogo.DoAnim(0);
                        STExamCost.Text = "1000";
                        break;

                    case TitleName.ShangeRenZhen:
                        PSMoneyLogo.DoAnim(1);
                        STExamCost.Text = "20";
                        break;
                }
            }
            else
            {
                TrNoMoney.gameObject.SetActive(true);
                STExamName.Text = PublicHolder.Instance.GlobalData.Title.GetTitleExamName(true);
            }
        }

        STNextUnlockDes.Text = PublicHolder.Instance.GlobalData.Title.GetNextUnlockDes();
    }

    private void UpdatePerformDisplay(float newScore)
    {
        // The texture offset and the marker x both follow the filled fraction: with 30 of 50 the
        // offset is 0.4 and the marker sits at fStartX + 0.6 * fDis.
        TrProgress.gameObject.renderer.material.mainTextureOffset =
            new Vector2(1 - newScore / fixedProgress, 0);
        TrProgress.localPosition = new Vector3(fStartX + fDis * (newScore / fixedProgress),
                                                TrProgress.localPosition.y,
                                                TrProgress.localPosition.z);
        // The current value is truncated to an integer and the cap is printed as a float, e.g.
        // 30.7 of 50 shows 30/50.
        STProgress.Text = ((int)newScore).ToString() + "/" + fixedProgress.ToString();
    }


    void ClickCloseNinjaTitle()
    {
        // Where the panel returns depends on what is open. The final board gets back its
        // half-transparent black backdrop, the school panel is reactivated, and otherwise the
        // battle menu or the main menu is restored. Each branch destroys the panel.
        if (CSNinja.singleNinja.TrFinalBoard.gameObject.activeInHierarchy)
        {
            CSNinja.singleNinja.theBlack.gameObject.SetActive(true);
            CSNinja.singleNinja.theBlack.renderer.material.color = new Color(0, 0, 0, 0.5f);
            Destroy(gameObject);
        }
        else if (CSBtnManager.singleBtnManager.theSchool != null)
        {
            CSBtnManager.singleBtnManager.theSchool.SetActive(true);
            Destroy(gameObject);
        }
        else
        {
            if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Battle)
            {
                CSBtnManager.singleBtnManager.TrMenu_1D.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                CSNinja.singleNinja.NinjaAtMenu();
                CSBtnManager.singleBtnManager.ShowMenu1();
            }

            Destroy(gameObject);
        }
    }

    void ClickCheckNextTitle()
    {
        if (PublicHolder.Instance.GlobalData.Title.IsMaxTitle)
        {
            // At the top title there is no next-title panel to open, so the unlock text is shown
            // for 2 seconds instead.
            CSReceiveRewardDialog.Instance.ShowReceivedWord(STNextUnlockDes.text,2f);
        }
        else
        {
            Instantiate(ObjNextTitle);
        }
    }

    void ClickTitleExam()
    {
        // Map the title to exam number 1 to 4; any other title keeps the previous titleIndex
        // value.
        switch (PublicHolder.Instance.GlobalData.Title.Title)
        {
            case TitleName.RenSheng:
                titleIndex = 1;
                break;

            case TitleName.XiaRen:
                titleIndex = 2;
                break;

            case TitleName.ZhongRenZhen:
                titleIndex = 3;
                break;

            case TitleName.ShangeRenZhen:
                titleIndex = 4;
                break;
        }

        // Index of the exam among all tutorials. With titleIndex 3 and TutorialCount 8 it is 10,
        // the same entry Start selected for ZhongRenZhen.
        PublicHolder.Instance.GlobalData.CurrentTitleExamIndex = titleIndex + PublicHolder.Instance.GlobalData.Tutorial.TutorialCount - 1;

        // Only a NotPassed exam is charged. A short balance opens the buy dialog (argument 1 for
        // coins, 0 for jades) and returns before any network call. RenSheng has no case here, so
        // it is not blocked.
        if (CSNinja.singleNinja.SelectedTP.State == TutorialState.NotPassed)
        {
            switch (titleIndex)
            {
                case 2:
                    if (PublicHolder.Instance.GlobalData.Bank.Coins < 100)
                    {
                        CSBtnManager.singleBtnManager.ShowBuyCoin(1);
                        return;
                    }
                    isPlayAudio = true;
                    break;

                case 3:
                    if (PublicHolder.Instance.GlobalData.Bank.Coins < 1000)
                    {
                        CSBtnManager.singleBtnManager.ShowBuyCoin(1);
                        return;
                    }
                    isPlayAudio = true;
                    break;

                case 4:
                    if (PublicHolder.Instance.GlobalData.Bank.Jades < 20)
                    {
                        CSBtnManager.singleBtnManager.ShowBuyCoin(0);
                        return;
                    }
                    isPlayAudio = true;
                    break;
            }
        }

        // Without a live heartbeat the request waits: the handler is removed and then added, so
        // repeated clicks leave only one subscription. EnableServer(false) is called, and the exam
        // continues in OnClickTitleExam when the network status event fires.
        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickTitleExam;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnClickTitleExam;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);

        }
        else
        {
            OnClickTitleExam(true);
        }
    }

    void OnClickTitleExam(bool isSuccess)
    {
        // Unsubscribe at once so the handler runs once per attempt; a failed connection only hides
        // the wait circle and stops here.
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickTitleExam;

        if (isSuccess)
        {
            // A Locked exam is unlocked through the title system before it is requested.
            if (CSNinja.singleNinja.SelectedTP.State == (int)TutorialState.Locked)
            {
                PublicHolder.Instance.GlobalData.Title.UnlockTitleExam();
            }

            PublicHolder.Instance.NetworkCallback.Callback_TakeTitleExam_Event -= OnTakeTitleExam;
            // Remove before add so only one subscription exists, even if an earlier request is
            // still pending.
            PublicHolder.Instance.NetworkCallback.Callback_TakeTitleExam_Event += OnTakeTitleExam;

            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;


            PublicHolder.Instance.GlobalData.client.TakeTitleExam(
                PublicHolder.Instance.GlobalData.myId,
                titleIndex,
                true);
        }
    }

    void OnTakeTitleExam(bool isSuccess, Table tab)
    {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_TakeTitleExam_Event -= OnTakeTitleExam;

        // Column 0 of the reply's first row holds the result code, and columns 1 and 2 hold the
        // bank values. A code that cannot be parsed counts as 1, which falls to the default case
        // and does nothing.
        if (isSuccess && tab != null && tab.Value.Count > 0)
        {
            int result = 0;
            if (!int.TryParse(tab.Value[0][0], out result))
            {
                result = 1;
            }

            switch (result)
            {
                case 0: //request success
                    if (isPlayAudio)
                    {
                        CSAudioControl.singleAudio.PlayAu_UseCoinJade();
                    }

                    // Bank.Reset takes column 2 first and column 1 second; the -2 reply uses the
                    // same order.
                    PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][2], tab.Value[0][1], true);

                    // Switch to tutorial mode with the exam flag set, reset the ninja control
                    // flags, then start play through the play button and destroy the panel.
                    PublicHolder.Instance.GlobalData.theGameMode = GameMode.Tutorial;
                    PublicHolder.Instance.GlobalData.isTitleExam = true;

                    if (CSNinja.singleNinja.SelectedTP.State == TutorialState.Locked)
                    {
                        CSNinja.singleNinja.SelectedTP.State = TutorialState.NotPassed;
                    }

                    CSNinja.isTutorialNotControl = false;
                    CSNinja.isFreeMove = true;
                    CSNinja.iTryTutorialNum = 0;
                    
                    // When the menu's parent is inactive, NinjaAtMenu runs before ClickPlayBtn.
                    if (!CSBtnManager.singleBtnManager.TrMenu_1D.parent.gameObject.activeInHierarchy)
                    {
                        CSNinja.singleNinja.NinjaAtMenu();
                    }

                    CSNinja.singleNinja.csBtnManager.ClickPlayBtn();

                    Destroy(gameObject);
                    break;

                case -1: //used award
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinjaTitle[0],2f);
                    break;

                case -2: //not enough coins or jades
                    // The message follows the exam number: 2 and 3 share text 1, 4 uses text 2,
                    // and any other value uses text 3.
                    switch(titleIndex)
                    {
                        case 2:
                        case 3:
                            CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinjaTitle[1],2f);
                            break;
                        case 4:
                            CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinjaTitle[2],2f);
                            break;

                        default:
                            CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinjaTitle[3],2f);
                            break;
                    }
                    
                    PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][2], tab.Value[0][1], true);
                    break;

                // The player already holds the title. Column 1 is read as a uint and column 2 as a
                // byte, each 0 when it cannot be parsed, and both go to CoverTitleSystem to
                // overwrite the local title state.
                case -3: //already have the title courage!!!
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinjaTitle[4],2f);

                    uint nValue = 0;
                    if (!uint.TryParse(tab.Value[0][1], out nValue))
                    {
                        nValue = 0;
                    }

                    byte bValue = 0;
                    if (!byte.TryParse(tab.Value[0][2], out bValue))
                    {
                        bValue = 0;
                    }
                    PublicHolder.Instance.GlobalData.Title.CoverTitleSystem(nValue, bValue);
                    break;

                default:
                    break;
            }
        }
    }

    void OnDestroy()
    {
        // Removing both handlers stops a late network reply from reaching this destroyed panel;
        // ClickTimeLimitGift runs afterwards.
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickTitleExam;
        PublicHolder.Instance.NetworkCallback.Callback_TakeTitleExam_Event -= OnTakeTitleExam;

        CSNinja.singleNinja.ClickTimeLimitGift();
    }
}
