/*
 * Drives a tabbed settings panel attached to the main camera. ShowBtn switches between tab indices
 * 0, 1 and 2 by toggling button sprites, label colors and content roots. Start fills a
 * question-and-answer list from indexed strings in WordsInNinja and sets visibility that depends
 * on the publish channel and the nickname change count. Toggle handlers flip flags on the shared
 * GlobalData, save some of them to PlayerPrefs and redraw through the Show*State methods. The
 * FanTuan reminder value is captured on Start and compared on close, so the server hears about it
 * only when it changed.
 */
using UnityEngine;
using MobileClient;
using System.Collections.Generic;

public class CSSetting : MonoBehaviour
{

    public Vector3 vPosOnCamera;
    /// <summary>
    /// TrBtnDis, TrBtnEn, STDescribe and TrSettingItems are parallel arrays indexed by tab; ShowBtn
    /// loops over TrBtnEn.Length, so the other three must be at least that long.
    /// </summary>
    public Transform[] TrBtnDis;
    public Transform[] TrBtnEn;

    public SpriteText[] STDescribe;
    public Transform[] TrSettingItems;
    private string strActiveCode;

    // setting
    public Transform TrBtnMusicOn;
    public Transform TrBtnMusicOff;
    public SpriteText STState0;

    public Transform TrBtnSoundOn;
    public Transform TrBtnSoundOff;
    public SpriteText STState1;

    public Transform TrBtnFanTuanOn;
    public Transform TrBtnFanTuanOff;
    public SpriteText STState2;

    public Transform TrGuestLogin;
    public Transform TrYixinLogin;

    public PackedSprite PSLeftRight;
    public PackedSprite PSUpDown;

    /// <summary>
    /// Snapshot of isFanTuanRemindOn taken in Start and compared in ClickCloseSetting.
    /// </summary>
    private int preFanTuanRemin;

    // contact us
    public CCScrollList SLQA;
    public GameObject ObjQuickLooking;
    public SpriteText STVersion;

    // 跳转到游戏论坛
    public Transform TrGoToForumBtn;

    // 修改昵称
    public SpriteText STChangeNickNameFree;
    public Transform TrChangeNickNameCost;
    public GameObject ObjNameNinja;
    /// <summary>
    /// The rename dialog spawned by ClickChangeNickName, which gets this panel for its callback.
    /// </summary>
    private GameObject theNameNinja;

    void Start()
    {
        transform.parent = Camera.main.transform;
        transform.localPosition = vPosOnCamera;
        // The snapshot must be taken before any toggle can change the value.
        preFanTuanRemin = PublicHolder.Instance.GlobalData.isFanTuanRemindOn;
        // 设置参数
        ShowBtn(0);
        ShowPrefsState();

        // The forum button is shown with scale one only on the one publish channel tested here and
        // hidden with scale zero elsewhere, so it stays active but invisible.
        if (PublishChannelHandler.Singleton.ChannelType == PublishChannelTypes.Channel_Yixin)
        {
            TrGoToForumBtn.localScale = Vector3.one;
        }
        else
        {
            TrGoToForumBtn.localScale = Vector3.zero;
        }

        // Each call adds a question and answer pair taken from two adjacent string indices, 13
        // pairs in all, in display order. The first and the ninth pair depend on the channel (0/1
        // or 2/3, 18/19 or 20/21), and the others use indices 4 to 17 and 22 to 29.
        if (PublishChannelHandler.Singleton.ChannelType == PublishChannelTypes.Channel_Yixin)
        {
            QandASystem.AddANewQA(PublicHolder.Instance.WordsInNinja.StrWordsInSetting[0], PublicHolder.Instance.WordsInNinja.StrWordsInSetting[1]);
        }
        else
        {
            QandASystem.AddANewQA(PublicHolder.Instance.WordsInNinja.StrWordsInSetting[2], PublicHolder.Instance.WordsInNinja.StrWordsInSetting[3]);
        }
        QandASystem.AddANewQA(PublicHolder.Instance.WordsInNinja.StrWordsInSetting[4], PublicHolder.Instance.WordsInNinja.StrWordsInSetting[5]);
        QandASystem.AddANewQA(PublicHolder.Instance.WordsInNinja.StrWordsInSetting[6], PublicHolder.Instance.WordsInNinja.StrWordsInSetting[7]);
        QandASystem.AddANewQA(PublicHolder.Instance.WordsInNinja.StrWordsInSetting[8], PublicHolder.Instance.WordsInNinja.StrWordsInSetting[9]);
        QandASystem.AddANewQA(PublicHolder.Instance.WordsInNinja.StrWordsInSetting[10], PublicHolder.Instance.WordsInNinja.StrWordsInSetting[11]);
        QandASystem.AddANewQA(PublicHolder.Instance.WordsInNinja.StrWordsInSetting[12], PublicHolder.Instance.WordsInNinja.StrWordsInSetting[13]);
        QandASystem.AddANewQA(PublicHolder.Instance.WordsInNinja.StrWordsInSetting[14], PublicHolder.Instance.WordsInNinja.StrWordsInSetting[15]);
        QandASystem.AddANewQA(PublicHolder.Instance.WordsInNinja.StrWordsInSetting[16], PublicHolder.Instance.WordsInNinja.StrWordsInSetting[17]);
        if (PublishChannelHandler.Singleton.ChannelType == PublishChannelTypes.Channel_Yixin)
        {
            QandASystem.AddANewQA(PublicHolder.Instance.WordsInNinja.StrWordsInSetting[18], PublicHolder.Instance.WordsInNinja.StrWordsInSetting[19]);
        }
        else
        {
            QandASystem.AddANewQA(PublicHolder.Instance.WordsInNinja.StrWordsInSetting[20], PublicHolder.Instance.WordsInNinja.StrWordsInSetting[21]);
        }

        QandASystem.AddANewQA(PublicHolder.Instance.WordsInNinja.StrWordsInSetting[22], PublicHolder.Instance.WordsInNinja.StrWordsInSetting[23]);
        QandASystem.AddANewQA(PublicHolder.Instance.WordsInNinja.StrWordsInSetting[24], PublicHolder.Instance.WordsInNinja.StrWordsInSetting[25]);
        QandASystem.AddANewQA(PublicHolder.Instance.WordsInNinja.StrWordsInSetting[26], PublicHolder.Instance.WordsInNinja.StrWordsInSetting[27]);
        QandASystem.AddANewQA(PublicHolder.Instance.WordsInNinja.StrWordsInSetting[28], PublicHolder.Instance.WordsInNinja.StrWordsInSetting[29]);
        // The scroll list receives the QASystem's own list object, so the order of the calls above
        // is the order shown.
        SLQA.SetDataSource(QandASystem.ListOfQandA);

        // String 30 is the prefix placed before the version text.
        STVersion.Text = PublicHolder.Instance.WordsInNinja.StrWordsInSetting[30] + PublicHolder.Instance.GlobalData.Version;

        
        // Two or more earlier name changes show the cost marker; fewer show the free label.
        // ClickChangeNickName uses the same threshold.
        if (PublicHolder.Instance.GlobalData.iSetNickNameCount >= 2)
        {
            TrChangeNickNameCost.localScale = Vector3.one;

        }
        else
        {
            STChangeNickNameFree.renderer.enabled = true;
        }
    }

    private void ShowPrefsState()
    {
        ShowMusicState();

        ShowSoundState();
        ShowFanTuanState();
        // Both sprites get the same frame index, iOperationMode (0 for left-right, 1 for up-down),
        // so each can show its selected or unselected look.
        PSLeftRight.DoAnim(PublicHolder.Instance.GlobalData.iOperationMode);
        PSUpDown.DoAnim(PublicHolder.Instance.GlobalData.iOperationMode);
        // A mySnType of 0 shows the guest login entry, and any other value shows the channel login
        // entry instead.
        if (PublicHolder.Instance.GlobalData.mySnType == 0)
        {
            TrGuestLogin.localScale = Vector3.one;
            TrYixinLogin.localScale = Vector3.zero;
        }
        else
        {
            TrGuestLogin.localScale = Vector3.zero;
            TrYixinLogin.localScale = Vector3.one;
        }
    }

    private void ShowMusicState()
    {
        // The On button is visible while music is off and the Off button while it is on, so each
        // shows the action available; the label uses string 31 when on and 32 when off.
        TrBtnMusicOn.gameObject.SetActive(!PublicHolder.Instance.GlobalData.isMusicOn);
        TrBtnMusicOff.gameObject.SetActive(PublicHolder.Instance.GlobalData.isMusicOn);
        if (PublicHolder.Instance.GlobalData.isMusicOn)
        {
            STState0.Text = PublicHolder.Instance.WordsInNinja.StrWordsInSetting[31];
        }
        else
        {
            STState0.Text = PublicHolder.Instance.WordsInNinja.StrWordsInSetting[32];
        }
    }

    private void ShowSoundState()
    {
        TrBtnSoundOn.gameObject.SetActive(!PublicHolder.Instance.GlobalData.isSoundEffect);
        TrBtnSoundOff.gameObject.SetActive(PublicHolder.Instance.GlobalData.isSoundEffect);
        if (PublicHolder.Instance.GlobalData.isSoundEffect)
        {
            STState1.Text = PublicHolder.Instance.WordsInNinja.StrWordsInSetting[31];
        }
        else
        {
            STState1.Text = PublicHolder.Instance.WordsInNinja.StrWordsInSetting[32];
        }

    }
    private void ShowFanTuanState()
    {
        // The reminder flag is an int: 0 counts as off and any other value as on, with the same
        // 31/32 labels as music and sound.
        TrBtnFanTuanOn.gameObject.SetActive(PublicHolder.Instance.GlobalData.isFanTuanRemindOn == 0);
        TrBtnFanTuanOff.gameObject.SetActive(PublicHolder.Instance.GlobalData.isFanTuanRemindOn != 0);
        if (PublicHolder.Instance.GlobalData.isFanTuanRemindOn == 0)
        {
            STState2.Text = PublicHolder.Instance.WordsInNinja.StrWordsInSetting[32];
        }
        else
        {
            STState2.Text = PublicHolder.Instance.WordsInNinja.StrWordsInSetting[31];
        }
    }

    private void ShowBtn(int _idx)
    {
        for (int i = 0; i < TrBtnEn.Length; i++)
        {
            // Tab buttons are hidden by scaling to zero, while the content roots below are hidden
            // with SetActive.
            TrBtnEn[i].localScale = Vector3.one * ((i == _idx) ? 1 : 0);
            TrBtnDis[i].localScale = Vector3.one * ((i == _idx) ? 0 : 1);
            if (i == _idx)
            {
                STDescribe[i].FontColor = Color.black;
            }
            else
            {
                // Unselected tab labels are gray at 0.72 and the selected one is black.
                STDescribe[i].FontColor = new Color(0.72f, 0.72f, 0.72f, 1);
            }
            TrSettingItems[i].gameObject.SetActive(i == _idx);
        }
    }

	private void ClickGameSetting()
	{
		ShowBtn(0);
	}

    /// <summary>
    /// A non-null button manager that reports isBtnNotWork makes the tap a no-op; otherwise buttons
    /// are disabled for one second so repeated taps are ignored. With a client, a logout record is
    /// sent first and the switch runs 0.5 seconds later through Invoke, which finds
    /// OnClickChangeYixinID by its string name, so renaming that method stops the delayed call.
    /// Without a client the switch runs at once.
    /// </summary>
    private void ClickChangeYixinID()
    {
        if (CSBtnManager.singleBtnManager != null)
        {
            if (CSBtnManager.singleBtnManager.isBtnNotWork)
            {
                return;
            }
        }
        if (CSBtnManager.singleBtnManager != null)
        {
            CSBtnManager.singleBtnManager.DisableBtn(1.0f);
        }
        if (PublicHolder.Instance.GlobalData.client != null)
        {
            print(" click change yixin ID 0");
            PublicHolder.Instance.GlobalData.client.SetLogLogout(PublicHolder.Instance.GlobalData.myId, 0, 0, 0, false);
            Invoke("OnClickChangeYixinID", 0.5f);
        }
        else
        {
            print(" click change yixin ID 1");
            OnClickChangeYixinID();
        }
    }

    /// <summary>
    /// Local channel settings are cleared first, and login restarts only if the channel reports
    /// that login mode; the panel is destroyed in both cases.
    /// </summary>
    private void OnClickChangeYixinID()
    {
        print(" click change yixin ID 2");
        PublishChannelHandler.Singleton.ClearLocalSettings();
        print(" click change yixin ID 3");
        if (PublishChannelHandler.Singleton.Channel.isLoginByYinxin())
        {
            print(" click change yixin ID 4");
            CSNinja.singleNinja.DoYixinLogin();
            print(" click change yixin ID 5");
        }
        Destroy(gameObject);
    }

    private void ClickYixinLogin()
    {
        PublicHolder.Instance.GlobalData.Logger(" click yixin login");
        CSNinja.singleNinja.OnGuestToYixinLogin();
    }

    /// <summary>
    /// PlayerPrefs stores "0" when music is on and "1" when it is off, and menu music starts or
    /// stops to match the new state.
    /// </summary>
    private void ClickChangeMusicOnOffState()
    {
        PublicHolder.Instance.GlobalData.isMusicOn = !PublicHolder.Instance.GlobalData.isMusicOn;

        PlayerPrefs.SetString("isMusicOn", PublicHolder.Instance.GlobalData.isMusicOn ? "0" : "1");
        ShowMusicState();
        if (PublicHolder.Instance.GlobalData.isMusicOn)
        {
            CSAudioControl.singleAudio.PlayMenuMusic();
        }
        else
        {
            CSAudioControl.singleAudio.StopMenuMusic();
        }
    }

    /// <summary>
    /// Same storage scheme as music: "0" is saved when sound effects are on.
    /// </summary>
    private void ClickChangeSoundOnOffState()
    {
        PublicHolder.Instance.GlobalData.isSoundEffect = !PublicHolder.Instance.GlobalData.isSoundEffect;
        PlayerPrefs.SetString("isSoundEffect", PublicHolder.Instance.GlobalData.isSoundEffect ? "0" : "1");
        ShowSoundState();
    }

    /// <summary>
    /// Toggles between 0 and 1 in memory only; the server is told in ClickCloseSetting if the value
    /// differs from the Start snapshot.
    /// </summary>
    private void ClickChangeFanTuanRemindState()
    {
        if (PublicHolder.Instance.GlobalData.isFanTuanRemindOn == 0)
        {
            PublicHolder.Instance.GlobalData.isFanTuanRemindOn = 1;
        }
        else
        {
            PublicHolder.Instance.GlobalData.isFanTuanRemindOn = 0;
        }
        ShowFanTuanState();
    }

    /// <summary>
    /// Both the in-memory mode and PlayerPrefs are updated, then both sprites are redrawn.
    /// </summary>
    private void ClickChangeOperationModeToLeftRight()
    {
        PublicHolder.Instance.GlobalData.iOperationMode = 0;
        PlayerPrefs.SetInt("iOperationMode", 0);
        PSLeftRight.DoAnim(PublicHolder.Instance.GlobalData.iOperationMode);
        PSUpDown.DoAnim(PublicHolder.Instance.GlobalData.iOperationMode);

    }

    private void ClickChangeOperationModeToUpDown()
    {
        PublicHolder.Instance.GlobalData.iOperationMode = 1;
        PlayerPrefs.SetInt("iOperationMode", 1);
        PSLeftRight.DoAnim(PublicHolder.Instance.GlobalData.iOperationMode);
        PSUpDown.DoAnim(PublicHolder.Instance.GlobalData.iOperationMode);
    }

    /// <summary>
    /// Sets the mode only in memory: nothing is saved and the sprites are not redrawn.
    /// </summary>
    private void ClickScreenUpDown()
    {
        PublicHolder.Instance.GlobalData.iOperationMode = 1;

    }

    private void ClickScreenLeftRight()
    {
        PublicHolder.Instance.GlobalData.iOperationMode = 0;
    }

    private void ClickContactUs()
    {
        ShowBtn(1);
    }

    private void ClickHistory()
    {
        ShowBtn(2);
    }

    /// <summary>
    /// HintWhenEnergyFull is sent with the current flag cast to a byte, and only when the flag
    /// changed and a client exists. The panel is destroyed either way.
    /// </summary>
    private void ClickCloseSetting()
    {
        if (preFanTuanRemin != PublicHolder.Instance.GlobalData.isFanTuanRemindOn &&
            PublicHolder.Instance.GlobalData.client != null)
        {
            PublicHolder.Instance.GlobalData.client.HintWhenEnergyFull(
                PublicHolder.Instance.GlobalData.myId, (byte)PublicHolder.Instance.GlobalData.isFanTuanRemindOn, false);

        }
        Destroy(gameObject);
    }

    /// <summary>
    /// After two name changes, a player with fewer than 300 jades is sent to the coin purchase
    /// screen. Otherwise the rename dialog opens in rename mode with its close button shown and
    /// this panel set for the ResetChangeNinjaCost callback.
    /// </summary>
    private void ClickChangeNickName()
    {
        if (PublicHolder.Instance.GlobalData.iSetNickNameCount >= 2 &&
            PublicHolder.Instance.GlobalData.Bank.Jades < 300)
        {
            CSBtnManager.singleBtnManager.ShowBuyCoin(0);
        }
        else
        {
            theNameNinja = Instantiate(ObjNameNinja) as GameObject;
            theNameNinja.GetComponent<CSNameNinja>().isReNameNinja = true;
            theNameNinja.GetComponent<CSNameNinja>().csSetting = this;
            theNameNinja.GetComponent<CSNameNinja>().TrCloseBtn.localScale = Vector3.one;
        }
    }

    // reset change ninja cost
    public void ResetChangeNinjaCost()
    {
        CSNinja.singleNinja.hasInitRankList = false;
        CSNinja.singleNinja.hasInitFriendList = false;
        if (PublicHolder.Instance.GlobalData.iSetNickNameCount >= 2)
        {
            TrChangeNickNameCost.localScale = Vector3.one;

        }
        STChangeNickNameFree.renderer.enabled = false;
    }

    // go to game forum
    private void ClickGameForun()
    {
        // Opens an in-game online notice with string 33 as its title.
        CSNinja.singleNinja.ShowOnlineNotice("http://forum.example", true, PublicHolder.Instance.WordsInNinja.StrWordsInSetting[33]);
    }

    private void ClickGameCenter()
    {
        // Same as the forum handler, titled with string 34.
        CSNinja.singleNinja.ShowOnlineNotice("http://gamecenter.example/", true, PublicHolder.Instance.WordsInNinja.StrWordsInSetting[34]);
    }

    private void ClickUpdateHistory()
    {
        // Application.OpenURL hands the address to the platform rather than showing it inside the
        // game.
        Application.OpenURL("updates.example");
    }

    #region Q&A

    /// <summary>
    /// Each panel instance owns its own list, and Start fills it once per instance.
    /// </summary>
    private QASystem QandASystem = new QASystem();

    /// <summary>
    /// Holds question and answer pairs in insertion order; ListOfQandA returns the live list rather
    /// than a copy.
    /// </summary>
    public class QASystem
    {
        private List<AskAndAnswerUnit> mListOfQandA = new List<AskAndAnswerUnit>();

        public List<AskAndAnswerUnit> ListOfQandA
        {
            get { return mListOfQandA; }
        }

        public void AddANewQA(string _question, string _answer)
        {
            mListOfQandA.Add(new AskAndAnswerUnit(_question, _answer));
        }
    }

    /// <summary>
    /// An immutable question and answer pair: both values are set in the constructor and exposed
    /// read-only.
    /// </summary>
    public class AskAndAnswerUnit
    {
        private string mQuestion;
        private string mAnswer;

        public AskAndAnswerUnit(string _question, string _answer)
        {
            mQuestion = _question;
            mAnswer = _answer;
        }

        public string Question
        {
            get { return mQuestion; }
        }

        public string Answer
        {
            get { return mAnswer; }
        }
    }

    #endregion
	
}
