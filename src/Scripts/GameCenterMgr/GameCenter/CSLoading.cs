/*
 * Runs the loading and login screen: it checks the game server, offers guest or channel login,
 * logs the player in and then loads the "Game" scene in the background. Start defers setup to
 * ReadyToWork, which subscribes to global events and calls EnableServer; the server-info reply
 * then shows maintenance text, a server list or a version check, and ends by enabling the login
 * buttons and setting isOurServerOK. Network and channel callbacks mostly set theDialogType plus
 * isCheckDialogType, or other flags, and Update acts on them in the next frame. Scene activation
 * waits until server data, xml data and the policy agreement are all ready.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Start stores this component in the static Instance, so Instance stays null until Start has run.
/// </summary>
public class CSLoading : MonoBehaviour
{
    /// <summary>
    /// One entry of the downloaded server list, built from a space-separated line with at least six
    /// tokens.
    /// </summary>
    public class ServerUnit
    {
        private string mServerName;
        private string mServerID;
        private int mServerPort;
        private string mPayID;
        private int mPayPort;

        public ServerUnit(string _tag, string _name, string _serverId, string _serverPort, string _payId, string _payPort)
        {
            mServerName = _name;
            mServerID = _serverId;
            int iParse = 0;
            // A port that does not parse becomes 0. For example, tokens "8000" and "x90" give
            // ServerPort 8000 and PayPort 0.
            if (!int.TryParse(_serverPort, out iParse)) iParse = 0;
            mServerPort = iParse;

            mPayID = _payId;
            iParse = 0;
            if (!int.TryParse(_payPort, out iParse)) iParse = 0;
            mPayPort = iParse;
        }

        public string ServerName
        {
            get { return mServerName; }
        }

        public string ServerID
        {
            get { return mServerID; }
        }

        public int ServerPort
        {
            get { return mServerPort; }
        }

        public string PayID
        {
            get { return mPayID; }
        }

        public int PayPort
        {
            get { return mPayPort; }
        }
    }

    static public CSLoading Instance = null;
    /// <summary>
    /// Scene load handle set by loadScene. It stays null until StartLoadingScene runs, which is why
    /// Update checks it before moving the progress bar.
    /// </summary>
    private AsyncOperation async;
    public GameObject progressHint;
    public GameObject theBG;
    private int progress;
    /// <summary>
    /// Set together with isLoadOnce when player login succeeds. isLoadOnce makes Update start the
    /// scene load, or show the policy, only once per login, and ShowTwoLoginBtns clears both.
    /// </summary>
    private bool isLoadingGameScene;
    private bool isLoadOnce;
    private TouchScreenKeyboard keyBoard;

    public Transform TrProgress;
    public Transform TrDart;
    public SpriteText STTips;
    public SpriteText STLoading;
    public Transform TrDialog;
    /// <summary>
    /// One panel per DialogType, indexed by the enum's integer value. ShowDialog activates only the
    /// entry whose index matches theDialogType.
    /// </summary>
    public Transform[] TrTypeOfDialog;
    public Transform TrInitingGame;
    public Transform TrBtnYixin;
    public Transform TrBtnGuest;
    public Transform TrBtnOtherChannel;
    public Transform TrLoadingHint;
    public SpriteText STLoadingState;
    public Transform TrStarAnimation;
    /// <summary>
    /// Raised for a short time by DisableBtnForAMoment so that repeated taps on the login buttons
    /// are ignored.
    /// </summary>
    private bool isBtnNotWork = false;
    /// <summary>
    /// Makes Update start the server login only once per attempt. ShowTwoLoginBtns resets it for
    /// the next attempt.
    /// </summary>
    private bool hasLogined = false;

    public Transform TrNameSure;
    public Transform TrNameCancel;
    private int iCurrentTip;
    public SpriteText STSystemMaintenance;
    /// <summary>
    /// Selects the panel that ShowDialog displays. Callbacks set it together with
    /// isCheckDialogType, and Update then shows the dialog on the next frame.
    /// </summary>
    private DialogType theDialogType;
    private bool isCheckDialogType = false;
    public GameObject ObjQuickLoading;
    public SpriteText STFreezeReason;
    public SpriteText STUnFreezeTime;

    public Transform TrForceUpdate;
    public Transform TrLaterUpdate;
    public Transform TrGameCenter;
    #region mac app store
    public Transform TrFrozenAccount;
    #endregion
    public Transform TrServerBtns;
    public GameObject ServerBtn;

    /// <summary>
    /// Loaded in Start as true only when the stored preference is "1". While it is false, Update
    /// shows CustomerPolicy instead of loading the scene, and loadScene keeps waiting.
    /// </summary>
    public bool isCustomerAgree = false;
    public GameObject CustomerPolicy;

    /// <summary>
    /// Filled by GetServerList. Each server button's name is its index in this list.
    /// </summary>
    public List<ServerUnit> theServerUnits;

    #region youkupages
    protected UniWebView _webView;
    #endregion

    void Start()
    {
        isCustomerAgree = (PlayerPrefs.GetString("isCustomerAgree", "0") == "1");

        Instance = this;
        // A 4:3 screen such as 1024/768 = 1.333 falls inside this band. The camera viewport is
        // then letterboxed to 74% of the height, starting 13% from the bottom (0.13 + 0.74 + 0.13
        // = 1).
        float scaleScreen = (float)Screen.width / (float)Screen.height;
        if (scaleScreen > 1.33f && scaleScreen < 1.34f)
        {
            this.camera.rect = new Rect(0, 0.13f, 1, 0.74f);
        }
        isLoadingGameScene = false;
        isLoadOnce = false;
        hasLogined = false;

        Application.targetFrameRate = 60;


        // Setup that goes through PublicHolder runs 0.1 seconds later. The loading hint gives way
        // to the star animation after 3 seconds.
        Invoke("ReadyToWork", 0.1f);
        Invoke("DeactiveLoadingHint", 3f);

        // Built from the three inspector numbers, so 1, 2 and 3 give "1.2.3". The same three
        // numbers are compared against the server's version.
        PublicHolder.Instance.GlobalData.Version = FirstVer.ToString() + "." + SecondVer.ToString() + "." + ThirdVer.ToString();
        // loadXml sets mIsXmlReady, one of the three conditions that loadScene waits for.
        StartCoroutine(loadXml());
    }

    public void ReadyToWork()
    {
        PublicHolder.Instance.InitHolder();

        ShowTwoLoginBtns();
        // Each handler is removed before it is added, so repeated calls leave a single
        // subscription and never a duplicate.
        PublicHolder.Instance.PublishChannelHanderer.EventOnLoginProgressCallBack -= Singleton_EventOnLoginProgressCallBack;
        PublicHolder.Instance.PublishChannelHanderer.EventOnLoginProgressCallBack += Singleton_EventOnLoginProgressCallBack;

        PublicHolder.Instance.GlobalData.TransferGuestPropertyEvent -= OnTransferGuestProperty;
        PublicHolder.Instance.GlobalData.TransferGuestPropertyEvent += OnTransferGuestProperty;

        PublicHolder.Instance.GlobalData.FrozenAccountEvent -= OnFrozenAccountEvent;
        PublicHolder.Instance.GlobalData.FrozenAccountEvent += OnFrozenAccountEvent;

        PublicHolder.Instance.GlobalData.NotNetEvent -= OnNotNetEvent;
        PublicHolder.Instance.GlobalData.NotNetEvent += OnNotNetEvent;

        PublicHolder.Instance.GlobalData.CoverYixinAccount -= OnCoverYixinAccount;
        PublicHolder.Instance.GlobalData.CoverYixinAccount += OnCoverYixinAccount;

        // Starts the server-info check. Its reply decides whether the login buttons appear.
        EnableServer();
    }

    /// <summary>
    /// Downloads the server list from the address given in the server-info reply. A download error,
    /// an empty body or a body with no valid line ends in the not-net dialog.
    /// </summary>
    IEnumerator GetServerList(string _address)
    {
        WWW serverMsg = new WWW(_address);
        yield return serverMsg;
        if (serverMsg.error != null)
        {
            PublicHolder.Instance.GlobalData.Logger("Error: " + serverMsg.error.ToString(), false);
            ShowNotNetBeforeMaintenance();
            yield break;
        }

        if (!string.IsNullOrEmpty(serverMsg.text))
        {
            if (theServerUnits == null)
            {
                theServerUnits = new List<ServerUnit>();
            }
            else
            {
                theServerUnits.Clear();
            }
            string[] lines = serverMsg.text.Split('\n');
            foreach (string strLine in lines)
            {
                string[] paramStrs = strLine.Split(' ');
                // Lines with fewer than six tokens are skipped, which includes blank lines.
                if (paramStrs.Length >= 6)
                {
                    theServerUnits.Add(new ServerUnit(paramStrs[0], paramStrs[1], paramStrs[2], paramStrs[3], paramStrs[4], paramStrs[5]));
                }
            }
            if (theServerUnits.Count > 0)
            {
                TrServerBtns.gameObject.SetActive(true);
                for (int i = 0; i < theServerUnits.Count; i++)
                {
                    GameObject sel = (GameObject)Instantiate(ServerBtn);
                    sel.transform.parent = TrServerBtns;
                    // Buttons are laid out five per row, 80 apart across and 50 apart down. For
                    // example, i = 7 is column 2, row 1, which gives position (-10, 50, 15).
                    sel.transform.localPosition = new Vector3(-170f + (i % 5) * 80, 100 - (i / 5) * 50, 15f);
                    // The index is stored as the name so ClickSelectServer can map the tapped
                    // collider back to theServerUnits.
                    sel.name = i.ToString();
                    sel.GetComponent<UIButton>().SetInputDelegate(ClickSelectServer);
                    sel.GetComponent<CSServerBtn>().STServerBtnName.Text = theServerUnits[i].ServerName;
                }
            }
            else
            {
                ShowNotNetBeforeMaintenance();
            }
        }
        else
        {
            ShowNotNetBeforeMaintenance();
        }
    }

    /// <summary>
    /// Acts only on release. It parses the tapped collider's name as a list index, and a name that
    /// does not parse falls back to index 0, the first entry.
    /// </summary>
    private void ClickSelectServer(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
        {
            int selectTag = 0;
            if (!int.TryParse(ptr.hitInfo.collider.name, out selectTag)) selectTag = 0;

            if (selectTag >= 0 && selectTag < theServerUnits.Count)
            {
                ServerUnit selectUnit = theServerUnits[selectTag];
                PublicHolder.Instance.GlobalData.mySpecialIp = selectUnit.ServerID;
                PublicHolder.Instance.GlobalData.mySpecialPort = selectUnit.ServerPort;
                PublicHolder.Instance.GlobalData.mySpecialPayUrl = "http://" + selectUnit.PayID + ":" + selectUnit.PayPort;

                PublicHolder.Instance.GlobalData.theServerType = ServerType.SpecialServer;
                PublicHolder.Instance.GlobalData.UpdateServerInfo();
                PublicHolder.Instance.PublishChannelHanderer.RetriveAllGoods();

                TrServerBtns.gameObject.SetActive(false);

                // Update sees this flag next frame and calls OnCheckAccessToken.
                isOurServerOK = true;

                PublicHolder.Instance.GlobalData.isShowGiftBox = true;
                TrBtnGuest.gameObject.SetActive(true);
                TrBtnYixin.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Handles channel login results. OK continues only if player info was retrieved. Network and
    /// clock errors show their dialogs. "Not installed" opens ObjQuickLoading only when the channel
    /// button started the login. Cancel, deny and failure go through ClickHideDialog.
    /// </summary>
    void Singleton_EventOnLoginProgressCallBack(CCChannelLoginStatus loginStatus, string descrp)
    {
        switch (loginStatus)
        {
            case CCChannelLoginStatus.Status_OK:
                CheckYixinNameAndStart();
                break;
            case CCChannelLoginStatus.Status_ValidateFailFromGAS:
                SetLoadingStateToNormal();
                break;
            case CCChannelLoginStatus.Status_NetworkError:
                theDialogType = DialogType.NotNetAfterMaintenance;
                ShowDialog();
                break;
            case CCChannelLoginStatus.Status_DateTimeWrong:
                theDialogType = DialogType.YixinTimeNotCorrect;
                ShowDialog();
                break;
            case CCChannelLoginStatus.Status_AppNotInstalled:
            case CCChannelLoginStatus.Status_AppNotSupported:
                if (isClickYixin)
                {
                    Instantiate(ObjQuickLoading);
                    SetLoadingStateToNormal();
                }
                break;
            case CCChannelLoginStatus.Status_AuthUserCancel:
            case CCChannelLoginStatus.Status_WebAuthCancel:
            case CCChannelLoginStatus.Status_AuthUserDenied:
                ClickHideDialog();
                break;
            case CCChannelLoginStatus.Status_Failed:
                ClickHideDialog();
                break;
        }
    }

    void OnDestroy()
    {
        //讲回调函数取消，防止多次向场景中添加回调函数
        if (PublicHolder.Instance.PublishChannelHanderer == null) return;
        PublicHolder.Instance.PublishChannelHanderer.EventOnLoginProgressCallBack -= Singleton_EventOnLoginProgressCallBack;
        PublicHolder.Instance.GlobalData.TransferGuestPropertyEvent -= OnTransferGuestProperty;
        PublicHolder.Instance.GlobalData.FrozenAccountEvent -= OnFrozenAccountEvent;
        PublicHolder.Instance.GlobalData.NotNetEvent -= OnNotNetEvent;
    }

    /// <summary>
    /// Scheduled 3 seconds after Start.
    /// </summary>
    void DeactiveLoadingHint()
    {
        TrStarAnimation.gameObject.SetActive(true);
        TrLoadingHint.gameObject.SetActive(false);
    }

    #region 检查服务器是否维护
    /// <summary>
    /// Also invoked again from ClickHideDialog as a retry after a not-net or maintenance dialog.
    /// </summary>
    private void EnableServer()
    {
        PublicHolder.Instance.GlobalData.client.ConnectStatusChangedEvent -= OnConnectStatusChanged;
        PublicHolder.Instance.GlobalData.client.ConnectStatusChangedEvent += OnConnectStatusChanged;
        PublicHolder.Instance.GlobalData.client.Enable(PublicHolder.Instance.GlobalData.myServerIP,
                                               PublicHolder.Instance.GlobalData.myServerPort);
    }

    /// <summary>
    /// The handler unsubscribes itself first, so it reacts to one status change per EnableServer
    /// call.
    /// </summary>
    void OnConnectStatusChanged(bool isConnected)
    {
        PublicHolder.Instance.GlobalData.client.ConnectStatusChangedEvent -= OnConnectStatusChanged;
        if (isConnected)
        {
            PublicHolder.Instance.NetworkCallback.Callback_GetServerInfo_Event -= OnGetServerInfo;
            PublicHolder.Instance.NetworkCallback.Callback_GetServerInfo_Event += OnGetServerInfo;
            // The reply arrives in OnGetServerInfo, which is subscribed just before the request.
            PublicHolder.Instance.GlobalData.client.GetServerInfo(PublicHolder.Instance.GlobalData.GetAppChannel(),
                                                                         1,
                                                                         PublicHolder.Instance.GlobalData.DeviceInfo,
                                                                         true);
        }
        else
        {
            theDialogType = DialogType.NotNetBeforeMaintenance;
            isCheckDialogType = true;
        }
    }

    /// <summary>
    /// Column 0 of the first row picks the mode. 1 means maintenance, with the message in column 1.
    /// 2 means a server list URL in column 1. 3 means a version check, with major, minor and patch
    /// in columns 1–3, the download URL in column 4 and the gift flag in column 5. Any other value,
    /// an empty table or a failed request shows the not-net dialog. The client is disabled at the
    /// end on every path.
    /// </summary>
    void OnGetServerInfo(bool isSuccess, DataFormat.Table tab)
    {
        bool needClose = false;
        PublicHolder.Instance.NetworkCallback.Callback_GetServerInfo_Event -= OnGetServerInfo;
        if (isSuccess)
        {
            if (tab != null && tab.Value.Count > 0)
            {
                int iParse = 0;
                if (!int.TryParse(tab.Value[0][0], out iParse)) iParse = 0;
                switch (iParse)
                {
                    case 1:
                        theDialogType = DialogType.SystemMaintenance;
                        isCheckDialogType = true;
                        STSystemMaintenance.Text = tab.Value[0][1];
                        break;
                    case 2://显示IP列表
                        if (!string.IsNullOrEmpty(tab.Value[0][1]))
                        {
                            StartCoroutine(GetServerList(tab.Value[0][1]));
                        }
                        else
                        {
                            needClose = true;
                        }
                        break;
                    case 3:
                        uint uFirstVer;
                        // A version part that does not parse becomes uint.MaxValue, so the server
                        // version counts as newer and the update dialog appears.
                        if (!uint.TryParse(tab.Value[0][1], out uFirstVer)) uFirstVer = uint.MaxValue;
                        uint uSecondVer;
                        if (!uint.TryParse(tab.Value[0][2], out uSecondVer)) uSecondVer = uint.MaxValue;
                        uint uThirdVer;
                        if (!uint.TryParse(tab.Value[0][3], out uThirdVer)) uThirdVer = uint.MaxValue;
                        NewVerUrl = tab.Value[0][4];
                        byte bParse = 0;
                        if (!byte.TryParse(tab.Value[0][5], out bParse)) bParse = 0;

                        PublicHolder.Instance.GlobalData.isShowGiftBox = (bParse == 0 ? false : true);

                        // Versions are compared part by part. Local 1.2.3 against server 1.2.5
                        // differs only in the patch number, so the update is optional. Against
                        // server 1.3.0 the update is forced.
                        if (FirstVer < uFirstVer || (FirstVer == uFirstVer && (SecondVer < uSecondVer || (SecondVer == uSecondVer && ThirdVer < uThirdVer))))
                        {
                            if (FirstVer == uFirstVer && SecondVer == uSecondVer)
                            {
                                mIsForceUpdate = false;
                            }
                            else
                            {
                                mIsForceUpdate = true;
                            }
                            theDialogType = DialogType.NewVersion;
                            ShowDialog();
                        }
                        else
                        {
                            // Equal versions go straight on. A local version newer than the
                            // server's, such as 1.2.4 against 1.2.3, switches to
                            // ServerType.AndroidCheck and refreshes the server info and goods
                            // first.
                            if (FirstVer != uFirstVer || SecondVer != uSecondVer || ThirdVer != uThirdVer)
                            {
                                PublicHolder.Instance.GlobalData.theServerType = ServerType.AndroidCheck;
                                PublicHolder.Instance.GlobalData.UpdateServerInfo();
                                PublicHolder.Instance.PublishChannelHanderer.RetriveAllGoods();
                            }
                            isOurServerOK = true;

                            TrBtnGuest.gameObject.SetActive(true);
                            TrBtnYixin.gameObject.SetActive(true);
                        }
                        break;
                    default:
                        needClose = true;
                        break;
                }
            }
            else
            {
                needClose = true;
            }
        }
        else
        {
            needClose = true;
        }
        if (needClose) ShowNotNetBeforeMaintenance();
        PublicHolder.Instance.GlobalData.client.Disable();
    }

    /// <summary>
    /// Deferred through the flag, so Update shows the dialog next frame. Hiding this dialog type
    /// retries EnableServer.
    /// </summary>
    void ShowNotNetBeforeMaintenance()
    {
        theDialogType = DialogType.NotNetBeforeMaintenance;
        isCheckDialogType = true;
    }

    /// <summary>
    /// A non-empty table means maintenance, with the message in column 0, and the client is
    /// disabled. An empty table requests version info, and the client stays enabled until
    /// OnGetVersionInfo disables it. Failure only logs.
    /// </summary>
    void OnCheckMaintenance(bool isSuccess, DataFormat.Table tab)
    {
        PublicHolder.Instance.NetworkCallback.Callback_CheckMaintenance_Event -= OnCheckMaintenance;
        if (isSuccess)
        {
            if (tab != null && tab.Value.Count > 0)
            {
                theDialogType = DialogType.SystemMaintenance;
                isCheckDialogType = true;
                STSystemMaintenance.Text = tab.Value[0][0];
                PublicHolder.Instance.GlobalData.client.Disable();
            }
            else
            {
                PublicHolder.Instance.NetworkCallback.Callback_GetVersionInfo_Event -= OnGetVersionInfo;
                PublicHolder.Instance.NetworkCallback.Callback_GetVersionInfo_Event += OnGetVersionInfo;
                PublicHolder.Instance.GlobalData.client.GetVersionInfo(PublicHolder.Instance.GlobalData.GetAppChannel(), true);
            }
        }
        else
        {
            PublicHolder.Instance.GlobalData.Logger("check maintenance failed!", true);
        }
    }

    /// <summary>
    /// Local version numbers, set in the inspector.
    /// </summary>
    public int FirstVer;
    public int SecondVer;
    public int ThirdVer;
    /// <summary>
    /// mIsReady is set when skin info arrives, and mIsXmlReady is set by loadXml. RequestTime
    /// counts the seconds spent waiting for channel login.
    /// </summary>
    bool mIsReady = false;
    bool mIsXmlReady = false;
    float RequestTime = 0f;
    public string NewVerUrl = string.Empty;
    /// <summary>
    /// Same version logic as mode 3 of OnGetServerInfo, but every column sits one position earlier
    /// because there is no mode column. Failure only logs and shows no dialog.
    /// </summary>
    void OnGetVersionInfo(bool isSuccess, DataFormat.Table tab)
    {
        PublicHolder.Instance.NetworkCallback.Callback_GetVersionInfo_Event -= OnGetVersionInfo;
        if (isSuccess)
        {
            if (tab != null && tab.Value.Count > 0)
            {
                uint uFirstVer;
                if (!uint.TryParse(tab.Value[0][0], out uFirstVer)) uFirstVer = uint.MaxValue;
                uint uSecondVer;
                if (!uint.TryParse(tab.Value[0][1], out uSecondVer)) uSecondVer = uint.MaxValue;
                uint uThirdVer;
                if (!uint.TryParse(tab.Value[0][2], out uThirdVer)) uThirdVer = uint.MaxValue;
                NewVerUrl = tab.Value[0][3];
                byte bParse = 0;
                if (!byte.TryParse(tab.Value[0][4], out bParse)) bParse = 0;

                PublicHolder.Instance.GlobalData.isShowGiftBox = (bParse == 0 ? false : true);

                if (FirstVer < uFirstVer || (FirstVer == uFirstVer && (SecondVer < uSecondVer || (SecondVer == uSecondVer && ThirdVer < uThirdVer))))
                {
                    if (FirstVer == uFirstVer && SecondVer == uSecondVer)
                    {
                        mIsForceUpdate = false;
                    }
                    else
                    {
                        mIsForceUpdate = true;
                    }
                    theDialogType = DialogType.NewVersion;
                    ShowDialog();
                }
                else
                {
                    if (FirstVer != uFirstVer || SecondVer != uSecondVer || ThirdVer != uThirdVer)
                    {
                        PublicHolder.Instance.GlobalData.theServerType = ServerType.AndroidCheck;
                        PublicHolder.Instance.GlobalData.UpdateServerInfo();
                        PublicHolder.Instance.PublishChannelHanderer.RetriveAllGoods();
                    }
                    isOurServerOK = true;
                    //进入

                    TrBtnGuest.gameObject.SetActive(true);
                    TrBtnYixin.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            PublicHolder.Instance.GlobalData.Logger("get version info failed!", true);
        }

        PublicHolder.Instance.GlobalData.client.Disable();
    }
    #endregion
    void OnTransferGuestProperty()
    {
        theDialogType = DialogType.TransferGuestToYixin;
        isCheckDialogType = true;
    }

    /// <summary>
    /// The two transfer buttons differ only in the argument to SwitchAccount. Both clear isPreLogin
    /// and set isClickLoginBtn, so the next Update begins the server login.
    /// </summary>
    void ClickTransferCancel()
    {
        //转移资格不成功
        PublicHolder.Instance.GlobalData.SwitchAccount(false);
        isPreLogin = false;
        isClickLoginBtn = true;
        TrDialog.gameObject.SetActive(false);
        ShowInitingGame();
    }

    void ClickTransferSure()
    {
        //转移资格成功
        PublicHolder.Instance.GlobalData.SwitchAccount(true);
        isPreLogin = false;
        isClickLoginBtn = true;
        TrDialog.gameObject.SetActive(false);
        ShowInitingGame();
    }

    /// <summary>
    /// Kept for ShowDialog, which places it between two localized strings on the frozen-account
    /// panel.
    /// </summary>
    string UnFreezeTime;
    void OnFrozenAccountEvent(string _unFreezeTime, string _FreezeReason)
    {
        UnFreezeTime = _unFreezeTime;
        theDialogType = DialogType.FrozenAccount;
        isCheckDialogType = true;
    }

    void OnNotNetEvent()
    {
        theDialogType = DialogType.NotNetAfterMaintenance;
        isCheckDialogType = true;
    }

    #region 检查外部用户登入转移本地账号资格
    void OnCoverYixinAccount()
    {
        theDialogType = DialogType.CoverYixinAccount;
        isCheckDialogType = true;
    }

    /// <summary>
    /// Drops the keyboard reference, then hides the dialog like any other dismissal.
    /// </summary>
    void ClickCancelName()
    {
        if (keyBoard != null)
        {
            keyBoard = null;
        }
        ClickHideDialog();
    }
    #endregion

    void ShowDialog()
    {
        TrDialog.gameObject.SetActive(true);
        for (int i = 0; i < TrTypeOfDialog.Length; i++)
            TrTypeOfDialog[i].gameObject.SetActive(i == (int)theDialogType);
        if (theDialogType == DialogType.FrozenAccount)
        {
            STFreezeReason.Text = PublicHolder.Instance.WordsInNinja.StrWordsInLoading[0];
            STUnFreezeTime.Text = PublicHolder.Instance.WordsInNinja.StrWordsInLoading[1] + UnFreezeTime + PublicHolder.Instance.WordsInNinja.StrWordsInLoading[2];
            // For channels other than Channel_Yixin, the frozen-account panel is moved to x = 0
            // and TrGameCenter is shrunk to zero scale.
            if (PublishChannelHandler.Singleton.ChannelType != PublishChannelTypes.Channel_Yixin)
            {
                if (TrFrozenAccount != null)
                {
                    TrFrozenAccount.localPosition = new Vector3(0, TrFrozenAccount.localPosition.y, TrFrozenAccount.localPosition.z);
                }
                if (TrGameCenter != null)
                {
                    TrGameCenter.localScale = Vector3.zero;
                }
            }
        }
        if (theDialogType == DialogType.NewVersion)
        {
            if (mIsForceUpdate)
            {
                TrForceUpdate.localScale = Vector3.one;
                TrLaterUpdate.localScale = Vector3.zero;
            }
            else
            {
                TrForceUpdate.localScale = Vector3.zero;
                TrLaterUpdate.localScale = Vector3.one;
            }
        }
        // Any dialog stops a login in progress. Clearing isClickLoginBtn stops the dart and the
        // login steps in Update, and setting isPreLogin true means the next attempt starts from
        // pre-login.
        HideTwoLoginBtns();
        HideInitingGame();
        RequestTime = 0;
        isClickLoginBtn = false;
        isPreLogin = true;
    }

    bool isClickLoginBtn = false;
    bool isPreLogin = true;
    bool isClickYixin = false;
    /// <summary>
    /// Works as a small state machine. Pending dialogs and the server-ok flag are handled first.
    /// While a login button is active, isPreLogin selects between waiting for the channel and
    /// logging in to the game server, which then leads to loading the scene.
    /// </summary>
    void Update()
    {
        if (isCheckDialogType)
        {
            isCheckDialogType = false;
            ShowDialog();
        }
        if (isOurServerOK)
        {
            isOurServerOK = false;
            OnCheckAccessToken();
        }
        if (isClickLoginBtn)
        {
            // Spins the dart at 500 degrees per second while a login is in progress.
            TrDart.localEulerAngles += new Vector3(0, 0, Time.deltaTime * 500);
            if (isPreLogin)
            {
                // For channel login, waits up to maxRequestYixinTime seconds (5) for the channel
                // callback and then shows the network dialog. Only ClickGuestLogin sets
                // isYixinLogin to false.
                if (isYixinLogin)
                {
                    RequestTime += Time.deltaTime;
                    if (RequestTime >= maxRequestYixinTime)
                    {
                        theDialogType = DialogType.NotNetAfterMaintenance;
                        ShowDialog();
                    }
                }
                else
                {
                    // The guest path clears the channel's local settings and moves straight to
                    // server login on the next frame.
                    PublicHolder.Instance.PublishChannelHanderer.ClearLocalSettings();
                    ShowInitingGame();
                    TrDialog.gameObject.SetActive(false);
                    isPreLogin = false;
                }
            }
            else
            {
                if (!hasLogined)
                {
                    hasLogined = true;
                    mIsReady = false;
                    STLoadingState.Text = " Finish get Yixin info start loading our server .. ....";
                    PublicHolder.Instance.NetworkCallback.Callback_PlayerLogin_Event -= OnPlayerLoginCompleted;
                    PublicHolder.Instance.NetworkCallback.Callback_PlayerLogin_Event += OnPlayerLoginCompleted;

                    PublicHolder.Instance.NetworkCallback.Callback_GetNinjaSkinInfo_Event -= OnLoadGameFromServerCompleted;
                    PublicHolder.Instance.NetworkCallback.Callback_GetNinjaSkinInfo_Event += OnLoadGameFromServerCompleted;

                    PublicHolder.Instance.GlobalData.client.ConnectStatusChangedEvent -= OnNetStatusChange;
                    PublicHolder.Instance.GlobalData.client.ConnectStatusChangedEvent += OnNetStatusChange;
                    // Server login starts once per attempt. OnPlayerLoginCompleted and
                    // OnLoadGameFromServerCompleted later set the flags that lead to loading the
                    // scene.
                    PublicHolder.Instance.GlobalData.EnableServer(true);
                }
                if (isLoadingGameScene)
                {
                    if (isLoadOnce)
                    {
                        isLoadOnce = false;
                        if (!isCustomerAgree)
                        {
                            GameObject go = (GameObject)Instantiate(CustomerPolicy);
                            go.transform.localPosition = new Vector3(0, 0, 20);
                        }
                        else
                        {
                            StartLoadingScene();
                        }
                    }
                    if (async != null)
                    {
                        // Bar x = -600 × (1 − progress), so progress 0 gives -600 and 0.5 gives
                        // -300. With activation held back, Unity reports progress up to 0.9, which
                        // leaves the bar at -60 until activation.
                        TrProgress.localPosition = new Vector3(-600f * (1 - async.progress), TrProgress.localPosition.y, TrProgress.localPosition.z);
                    }
                    // Cycles one to three dots every 30 frames, which is every half second at the
                    // 60 fps target.
                    if (Time.frameCount % 30 == 0)
                    {
                        iLoadingDotNum++;
                        iLoadingDotNum = iLoadingDotNum % 3;
                        switch (iLoadingDotNum)
                        {
                            case 0:
                                STLoading.Text = "Loading.";
                                break;
                            case 1:
                                STLoading.Text = "Loading..";
                                break;
                            case 2:
                                STLoading.Text = "Loading...";
                                break;
                            default:
                                break;
                        }

                    }
                }
            }
        }
    }
    private int iLoadingDotNum = 0;

    /// <summary>
    /// Resumes tip rotation from the saved index, shows the initing panel and starts loading the
    /// scene.
    /// </summary>
    public void StartLoadingScene()
    {
        iCurrentTip = PlayerPrefs.GetInt("CurrentTip", 0);
        STLoadingState.Text = " Start loading scene ..";
        TrInitingGame.localScale = Vector3.one;
        StartCoroutine(loadScene());
        ChangeTipsContents();
    }

    /// <summary>
    /// Stays subscribed while disconnected, so each disconnect asks for the network dialog again.
    /// It unsubscribes at the first successful connect.
    /// </summary>
    private void OnNetStatusChange(bool _isConnect)
    {
        if (!_isConnect)
        {
            theDialogType = DialogType.NotNetAfterMaintenance;
            isCheckDialogType = true;
        }
        else
        {
            PublicHolder.Instance.GlobalData.client.ConnectStatusChangedEvent -= OnNetStatusChange;
        }
    }


    /// <summary>
    /// An index out of range wraps to 0. With 5 tips and a saved index of 5, it shows tip 0 and
    /// stores 1, so the next session continues the sequence. It reschedules itself every 8 seconds.
    /// </summary>
    void ChangeTipsContents()
    {
        if (iCurrentTip > PublicHolder.Instance.WordsInNinja.StrTips.Length - 1 || iCurrentTip < 0)
        {
            iCurrentTip = 0;
        }
        STTips.Text = "Tips: " + PublicHolder.Instance.WordsInNinja.StrTips[iCurrentTip];
        iCurrentTip++;
        PlayerPrefs.SetInt("CurrentTip", iCurrentTip);
        Invoke("ChangeTipsContents", 8f);
    }

    IEnumerator loadXml()
    {
        // There is no yield before the end, so all of Init runs synchronously inside the
        // StartCoroutine call in Start.
        PublicHolder.Instance.GlobalData.Logger(" load xml" + Time.realtimeSinceStartup.ToString(), false);
        BanDataManager.Instance.Init();
        PublicHolder.Instance.GlobalData.Logger(" load xml complete" + Time.realtimeSinceStartup.ToString(), false);

        mIsXmlReady = true;
        yield break;
    }

    public void StopLoadScene()
    {
        StopCoroutine("loadScene");
    }
    /// <summary>
    /// Starts loading "Game" at once but holds activation until mIsReady, mIsXmlReady and
    /// isCustomerAgree are all true, checking once per second. Only then does it re-sort the friend
    /// records and let the scene switch.
    /// </summary>
    IEnumerator loadScene()
    {
        async = Application.LoadLevelAsync("Game");
        async.allowSceneActivation = false;
        while (true)
        {
            if (mIsReady == false || mIsXmlReady == false || isCustomerAgree == false)
            {
                yield return new WaitForSeconds(1);
            }
            else
            {
                break;
            }
        }
        PublicHolder.Instance.GlobalData.AllFriends.AddMyRecordAndRerange();
        async.allowSceneActivation = true;

        yield return async;

    }



    void OnPlayerLoginCompleted(bool isSuccess, DataFormat.Table tab)
    {
        PublicHolder.Instance.NetworkCallback.Callback_PlayerLogin_Event -= OnPlayerLoginCompleted;
        // Success also needs column 1 of the first row to equal "0" after trimming, so " 0 "
        // passes. Any other result only logs.
        if (isSuccess && tab != null && tab.Value != null && tab.Value.Count > 0 && tab.FieldCount >= 2 && tab.Value[0][1].Trim().Equals("0"))
        {
            isLoadingGameScene = true;
            isLoadOnce = true;
        }
        else
        {
            PublicHolder.Instance.GlobalData.Logger("Player Login Failed!!", true);
        }
    }

    /// <summary>
    /// Skin info arriving is what sets mIsReady for loadScene. Failure shows the network dialog.
    /// </summary>
    void OnLoadGameFromServerCompleted(bool isSuccess, DataFormat.Table tab)
    {
        PublicHolder.Instance.NetworkCallback.Callback_GetNinjaSkinInfo_Event -= OnLoadGameFromServerCompleted;
        if (isSuccess)
        {
            mIsReady = true;
        }
        else
        {
            PublicHolder.Instance.GlobalData.Logger("Load Game From Server Failed!", true);
            theDialogType = DialogType.NotNetAfterMaintenance;
            isCheckDialogType = true;
        }
    }


    /// <summary>
    /// For the not-net-before and maintenance dialogs, buttons are locked for 2 seconds and the
    /// server check is retried after 0.5 seconds. Every dialog type then returns to the login
    /// buttons.
    /// </summary>
    void ClickHideDialog()
    {
        switch (theDialogType)
        {
            case DialogType.NotNetBeforeMaintenance:
                DisableBtnForAMoment(2f);
                Invoke("EnableServer", 0.5f);
                break;
            case DialogType.SystemMaintenance:
                DisableBtnForAMoment(2f);
                Invoke("EnableServer", 0.5f);
                break;
        }
        SetLoadingStateToNormal();
    }

    void SetLoadingStateToNormal()
    {
        isClickLoginBtn = false;
        isPreLogin = true;
        TrDialog.gameObject.SetActive(false);
        ShowTwoLoginBtns();
        HideInitingGame();
    }

    /// <summary>
    /// Ignored during the button lockout. isClickYixin records that this button started the login,
    /// which the "not installed" case checks. The result comes back through
    /// Singleton_EventOnLoginProgressCallBack.
    /// </summary>
    void ClickYixinLogin()
    {
        if (isBtnNotWork) return;
        isClickYixin = true;
        DisableBtnForAMoment(1.5f);
        PublicHolder.Instance.PublishChannelHanderer.GoLoginProgress();
    }

    void ClickGuestToYixin()
    {
        PublicHolder.Instance.GlobalData.PlayerLoginEntry();
    }
    /// <summary>
    /// Logs in with the device info as the id and sn type 0. Setting isYixinLogin to false makes
    /// Update skip the channel timeout.
    /// </summary>
    void ClickGuestLogin()
    {
        if (isBtnNotWork) return;
        isClickYixin = false;
        DisableBtnForAMoment(1.5f);
        isClickLoginBtn = true;
        isPreLogin = true;

        isYixinLogin = false;

        PublicHolder.Instance.GlobalData.mySnType = 0;
        PublicHolder.Instance.GlobalData.mySnId = PublicHolder.Instance.GlobalData.DeviceInfo;
        // Buttons are hidden here by scale, while other paths toggle their GameObject active
        // state. A button is visible only when it is both active and at full scale.
        TrNameSure.localScale = Vector3.one;
        TrNameCancel.localScale = Vector3.one;
        TrBtnGuest.localScale = Vector3.zero;
        TrBtnYixin.localScale = Vector3.zero;
        TrBtnOtherChannel.localScale = Vector3.zero;
        TrBtnOtherChannel.localScale = Vector3.zero;
    }

    void DisableBtnForAMoment(float _time)
    {
        isBtnNotWork = true;
        Invoke("EnableBtn", _time);
    }

    void EnableBtn()
    {
        isBtnNotWork = false;
    }

    void HideTwoLoginBtns()
    {
        if (TrBtnGuest != null)
        {
            TrBtnGuest.localScale = Vector3.zero;
        }
        if (TrBtnYixin != null)
        {
            TrBtnYixin.localScale = Vector3.zero;
        }

        TrBtnOtherChannel.localScale = Vector3.zero;
    }

    /// <summary>
    /// Resets the login progress flags. Channel_Yixin and Channel_Appstore show the guest and
    /// channel buttons, and other channels show only TrBtnOtherChannel.
    /// </summary>
    void ShowTwoLoginBtns()
    {
        hasLogined = false;
        isLoadingGameScene = false;
        isLoadOnce = false;
        if (PublicHolder.Instance.PublishChannelHanderer.ChannelType == PublishChannelTypes.Channel_Yixin ||
            PublicHolder.Instance.PublishChannelHanderer.ChannelType == PublishChannelTypes.Channel_Appstore)
        {
            TrBtnGuest.localScale = Vector3.one;
            TrBtnYixin.localScale = Vector3.one;
        }
        else
        {
            TrBtnOtherChannel.localScale = Vector3.one;
        }
    }

    void ShowInitingGame()
    {
        if (TrInitingGame != null)
        {
            TrInitingGame.localScale = Vector3.one;
        }
    }

    void HideInitingGame()
    {
        if (TrInitingGame != null)
        {
            TrInitingGame.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Acts only after the channel has retrieved player info. It takes the id and channel code from
    /// that info, and the next Update starts the server login.
    /// </summary>
    void CheckYixinNameAndStart()
    {
        if (PublicHolder.Instance.PublishChannelHanderer.PlayerInfo.Retrived)
        {
            PublicHolder.Instance.GlobalData.mySnType = (byte)PublicHolder.Instance.PublishChannelHanderer.Channel.ChannelCode;
            PublicHolder.Instance.GlobalData.mySnId = PublicHolder.Instance.PublishChannelHanderer.PlayerInfo.ID;
            isPreLogin = false;
            isClickLoginBtn = true;
            HideTwoLoginBtns();
            ShowInitingGame();
        }
    }

    void ClickCustomerService()
    {
        GameObject go = (GameObject)Instantiate(ObjQuickLoading);
        go.GetComponent<CSQuickLoadingYixin>().iCustomerTag = 2;
    }
    /// <summary>
    /// Set by the server-check paths and by ClickLaterUpdateGame. Update clears it and calls
    /// OnCheckAccessToken once.
    /// </summary>
    bool isOurServerOK = false;
    float maxRequestYixinTime = 5f;//照顾没有网络的人群 
    bool isYixinLogin = true;//是否是易信登录
    public void OnCheckAccessToken()
    {
        PublicHolder.Instance.PublishChannelHanderer.DoPreloading();
    }

    /// <summary>
    /// Opens NewVerUrl after 0.1 seconds, using the URL saved from the version reply.
    /// </summary>
    void ClickGoToDownLoadYixin()
    {
        Invoke("OnClickGoToDownloadNewVersion", 0.1f);
    }

    void OnClickGoToDownloadNewVersion()
    {
        Application.OpenURL(NewVerUrl);
    }

    /// <summary>
    /// When true, the new-version dialog shows only the force-update button. When false, it shows
    /// only the later-update button.
    /// </summary>
    bool mIsForceUpdate = true;
    /// <summary>
    /// Dismisses the dialog, refreshes the server info and goods with the current server type, and
    /// continues as if the version check had passed.
    /// </summary>
    void ClickLaterUpdateGame()
    {
        ClickHideDialog();
        PublicHolder.Instance.GlobalData.UpdateServerInfo();
        PublicHolder.Instance.PublishChannelHanderer.RetriveAllGoods();
        isOurServerOK = true;

        TrBtnGuest.gameObject.SetActive(true);
        TrBtnYixin.gameObject.SetActive(true);
    }

    void ClickQuitApplication()
    {
        print("click application quit btn ");
        Application.Quit();
    }
}
