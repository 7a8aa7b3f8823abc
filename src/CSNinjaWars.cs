/*
 * Runs the pre-match screen for a two-player ninja battle. It shows the local player's name, title
 * and character, asks the server whether a match is ready, and on a full reply fills in the
 * opponent and starts the fight. If the first query finds no match, it applies for matchmaking and
 * queries once more, either when the apply reply arrives or when a 10-second timer fires; a second
 * miss opens an error popup. Each network handler removes itself from its PublicHolder event when
 * it runs. isReadyToGo passes the match result from the callback to Update, which schedules the
 * fight animation, the start call and this screen's destruction.
 */
using System;
using System.Text;
using UnityEngine;
using DataFormat;
using ClientProvider;
using GameProto;

public class CSNinjaWars : MonoBehaviour {
    public Vector3 vPosOnCamera;
    public GameObject myChar;
    public GameObject coChar;
    public GameObject Selecting;
    public GameObject vsFire;
    private GameObject ThevsFire;

    public Transform TrMyTitle;
    public CSReuseablePicture PSHead;

    public Transform TrCoTitle;
    public CSReuseablePicture PSCoHead;
    public Transform TrVsLogo;
    public Transform coCharPos;

    public CSReuseablePicture Ps_MyChar;
    public CSReuseablePicture Ps_CoChar;

    public SpriteText MyNickName;
    public SpriteText CoNickName;

    private TitleName coTitle;
    private NinjaName coName;

    private Pvp_Player_Matching_Data playerData;
    private Pvp_Player_Matching_Data CoData;
    /// <summary>
    /// Set once a full match reply is accepted; after that, further TryGetReadyPvpInfo calls return
    /// at once.
    /// </summary>
    private bool isPvpMatchReturned;

    private int CoSkinIndex;

    public GameObject ObjNinjaWarError;
    private GameObject TheNinjaWarError;

    public Transform BackGround;
    public Material CoMat;
    public Material MyMat;

    public Shader NotColor;
    public Shader WithColor;

    Texture2D theGameBG;
    UnityEngine.Object picGameBG;

    private int mode = 1;

    /// <summary>
    /// Set by OnGetReadyPvpInfo on a match and consumed by Update, which clears it so the start
    /// sequence is scheduled only once.
    /// </summary>
    private bool isReadyToGo;

    /// <summary>
    /// True only for the query made from Start; it decides whether a miss leads to applying for
    /// matchmaking or to the error popup.
    /// </summary>
    private bool isFirstTryToGetReadyPvpInfo;

    void Start() {
        // Parenting to the main camera keeps the screen at vPosOnCamera relative to the view.
        this.transform.parent = Camera.mainCamera.transform;
        this.transform.localPosition = this.vPosOnCamera;

        this.MyNickName.Text = PublicHolder.Instance.GlobalData.myNickName;

        myTitleChange();
        PSHead.DoAnim(PublicHolder.Instance.GlobalData.ninjaInUse.Suffix);
        Ps_MyChar.DoAnim(PublicHolder.Instance.GlobalData.ninjaInUse.Suffix);

        this.playerData = new Pvp_Player_Matching_Data();
        this.CoData = new Pvp_Player_Matching_Data();
        this.isPvpMatchReturned = false;

        Ps_MyChar.renderer.material.shader = WithColor;
        Ps_CoChar.renderer.material.shader = WithColor;

        // Releases any texture left from an earlier run before loading again.
        if (theGameBG != null) {
            Destroy(theGameBG);
        }
        if (picGameBG != null) {
            Resources.UnloadAsset(picGameBG);
        }

        picGameBG = Resources.Load("bg13",typeof(Texture2D));
        // Instantiate copies the loaded texture, so the background material owns a copy, which
        // OnDestroy destroys.
        theGameBG = (Texture2D)Instantiate(picGameBG);
        Resources.UnloadAsset(picGameBG);

        BackGround.renderer.material.mainTexture = theGameBG;
        BackGround.renderer.material.mainTextureOffset = Vector2.zero;

        TrVsLogo.animation.Play("VS_Logo_Animation");

        this.isReadyToGo = false;

        // A first try means a miss leads on to the matchmaking request.
        this.TryGetReadyPvpInfo(true);
    }
    void Update() {
        if (isReadyToGo) {
            isReadyToGo = false;
            // Timing: the fight animation starts at 0.5s and StartNinjaWar at 2.9s, just before
            // the object is destroyed at 3s.
            CSBtnManager.singleBtnManager.RemoveMenu();
            Invoke("playNinjawarAnim", 0.5f);
            if (gameObject != null) {
                Destroy(this.gameObject, 3);
            }
            Invoke("ClickAcceptBtn", 2.9f);
        }

    }

    void OnDestroy() {
        // Re-enables the shared buttons whichever path destroyed this screen.
        CSBtnManager.singleBtnManager.isBtnNotWork = false;

        if (theGameBG != null) {
            Destroy(theGameBG);
        }
        if (picGameBG != null) {
            Resources.UnloadAsset(picGameBG);
        }
    }

    void myTitleChange() {
        TrMyTitle.GetComponent<CSTitleControl>().ShowTitle(PublicHolder.Instance.GlobalData.Title.Title, PublicHolder.Instance.GlobalData.bSpecialTitle);
    }

    void ClickAcceptBtn() {
        CSBtnManager.singleBtnManager.StartNinjaWar();
    }

    #region Pvp
    void TryGetReadyPvpInfo(bool isFirstTry = true) {
        // Keeps late callers, such as the timeout path, from querying again once a match is in
        // hand.
        if (isPvpMatchReturned) {
            return;
        }

        this.isFirstTryToGetReadyPvpInfo = isFirstTry;

        // If the heartbeat fails, the query waits for a network status change after
        // EnableServer(false), and OnTryGetReadyPvpInfo continues from that event; otherwise it
        // continues at once as a success.
        bool bHeartBeatRet = PublicHolder.Instance.GlobalData.client.HeartBeat();
        if (!bHeartBeatRet) {
            // Removing before adding keeps this handler from being registered twice when the
            // method runs again.
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnTryGetReadyPvpInfo;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnTryGetReadyPvpInfo;

            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else {
            OnTryGetReadyPvpInfo(true);
        }
    }

    void OnTryGetReadyPvpInfo(bool isSuccess) {
        // Hides the wait circle from the reconnect step; a new one is shown for the query itself.
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;

        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnTryGetReadyPvpInfo;
        if (isSuccess) {
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;

            PublicHolder.Instance.NetworkCallback.Callback_GetReadyPvpInfo_Event -= OnGetReadyPvpInfo;
            PublicHolder.Instance.NetworkCallback.Callback_GetReadyPvpInfo_Event += OnGetReadyPvpInfo;
            // The mode index adds 2 for speed mode, e.g. cost mode 1 in speed mode sends 3, and
            // classic mode sends 1.
            byte btnModeIndex = (byte)(PublicHolder.Instance.GlobalData.pvpCostMode +
                (PublicHolder.Instance.GlobalData.isSpeedMode ? 2 : 0));

            PublicHolder.Instance.GlobalData.client.GetReadyPvpInfo(PublicHolder.Instance.GlobalData.myId,
                btnModeIndex, true);
        }
        else {
            // Nothing retries here; the screen stays as it is.
            Debug.LogWarning("Network Failed, Please Show Dialog To Reconnect!");
        }
    }

    void OnGetReadyPvpInfo(bool isSuccess, Table tab) {
        PublicHolder.Instance.GlobalData.Logger(" on get ready pvp Info " + isSuccess.ToString() +
            " tab is " + (tab != null ? tab.ToString() : "null"));
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_GetReadyPvpInfo_Event -= OnGetReadyPvpInfo;
        // With a non-empty reply, 30 or more fields mean a match row and 4 to 29 mean a state
        // reset. Any other reply, including a match row that fails its checks, falls through to
        // the retry or error step at the end.
        if (isSuccess && tab != null && tab.Value != null && tab.Value.Count > 0) {
            if (tab.FieldCount >= 30) {
                #region // full field
                ulong taskId = 0;
                if (ulong.TryParse(tab.Value[0][0], out taskId)) {
                    PublicHolder.Instance.GlobalData.PvpMathchId = taskId;
                }
                else {
                    taskId = 0;
                }

                uint roleId1 = 0;
                if (!uint.TryParse(tab.Value[0][2], out roleId1)) {
                    roleId1 = 0;
                }
                uint roleId2 = 0;
                if (!uint.TryParse(tab.Value[0][15], out roleId2)) {
                    roleId2 = 0;
                }
                // The row holds two player blocks 13 columns apart, with ids at columns 2 and 15.
                // If the local player is the first, order 13 reads the opponent from the second
                // block: ninja at 20, dress at 21, title at 24, name at 27. If the local player is
                // the second, order 0 reads columns 7, 8, 11 and 14.
                int order = -1;
                if (roleId1 == PublicHolder.Instance.GlobalData.myId) {
                    order = 13;
                }
                else if (roleId2 == PublicHolder.Instance.GlobalData.myId) {
                    order = 0;
                }

                // The match id and both role ids must be nonzero, and the local id must be one of
                // them.
                if (taskId > 0 && roleId1 > 0 && roleId2 > 0 && order >= 0) {
                    Pvp_Player_Matching_Data pData = new Pvp_Player_Matching_Data();
                    // The opponent is the role id that did not match the local player.
                    pData.roleId = order == 0 ? roleId1 : roleId2;

                    uint ninjaIndex = 0;
                    if (!uint.TryParse(tab.Value[0][7 + order], out ninjaIndex)) {
                        ninjaIndex = 0;
                    }
                    pData.ninjaIndex = ninjaIndex;

                    uint title = 0;
                    if (!uint.TryParse(tab.Value[0][11 + order], out title)) {
                        title = 0;
                    }
                    pData.title = title;

                    pData.costMode = 0;
                    pData.pvpMode = 0;

                    uint godDresses = 0;
                    if (!uint.TryParse(tab.Value[0][8 + order], out godDresses)) {
                        godDresses = 0;
                    }
                    pData.godDresses = godDresses;

                    pData.roleName = Encoding.UTF8.GetBytes(tab.Value[0][14 + order]);

                    CoData = pData;

                    PublicHolder.Instance.GlobalData.MyData = playerData;
                    PublicHolder.Instance.GlobalData.CoData = pData;

                    coTitle = (TitleName)((int)CoData.title);
                    coName = (NinjaName)((int)CoData.ninjaIndex);
                    CoSkinIndex = (int)(CoData.godDresses);
                    PublicHolder.Instance.GlobalData.CoSkinIndex = CoSkinIndex;

                    // Zero scale hides the selecting indicator; coChar is shown at full scale
                    // below.
                    Selecting.transform.localScale = new Vector3(0, 0, 0);

                    TrCoTitle.GetComponent<CSTitleControl>().ShowTitle(coTitle, 0);
                    // The animation key is "<ninjaIndex>_<skin>", e.g. ninja 3 with dress 1 gives
                    // "3_1".
                    PSCoHead.DoAnim(CoData.ninjaIndex.ToString() + "_" + CoSkinIndex.ToString());
                    Ps_CoChar.DoAnim(CoData.ninjaIndex.ToString() + "_" + CoSkinIndex.ToString());

                    PublicHolder.Instance.GlobalData.Logger(Encoding.UTF8.GetString(CoData.roleName));

                    CoNickName.Text = Encoding.UTF8.GetString(CoData.roleName);

                    coChar.transform.localScale = new Vector3(1, 1, 1);

                    // Columns 28 and 29 of the match row reset the bank.
                    PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][28], tab.Value[0][29], true);

                    isPvpMatchReturned = true;

                    isReadyToGo = true;

                    return;
                }

                #endregion
            }
            else if (tab.FieldCount >= 4) {
                // A short reply resets the pvp state from columns 2 and 3, shows message 10 for 2
                // seconds and closes this screen.
                PublicHolder.Instance.GlobalData.DoSystem.ResetPvpState(
                    tab.Value[0][2], tab.Value[0][3]);
                CSReceiveRewardDialog.Instance.ShowReceivedWord(
                    PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[10], 2.0f);
                Destroy(gameObject);
                CSBtnManager.singleBtnManager.ClickNinjaWarErrorAcceptBtn();
                return;

            }
        }

        // The first miss applies for matchmaking; a miss on a later query shows the Fail_To_Match
        // popup, replacing any earlier one.
        if (this.isFirstTryToGetReadyPvpInfo) {
            this.PvPMatchEntry();
        }
        else {
            if (TheNinjaWarError != null) {
                Destroy(TheNinjaWarError);
            }
            TheNinjaWarError = (GameObject)Instantiate(ObjNinjaWarError);
            TheNinjaWarError.GetComponent<CsNinjaWarError>().ShowErrorMessage(errorMessage.Fail_To_Match);
        }
    }

    void PvPMatchEntry() {
        PublicHolder.Instance.NetworkCallback.Callback_ApplyForPvp_Event -= OnPvPMatchEntry;
        PublicHolder.Instance.NetworkCallback.Callback_ApplyForPvp_Event += OnPvPMatchEntry;
        CSGlobalData data = PublicHolder.Instance.GlobalData;
        // If no apply reply arrives within 10 seconds, PvpMatchCancel withdraws the request and
        // queries again.
        Invoke("PvpMatchCancel", 10.0f);
        // Here speed mode is sent as a separate 1 or 0, not folded into the mode index as in the
        // ready query.
        PublicHolder.Instance.GlobalData.client.ApplyForPvp(data.myId, (byte)data.pvpCostMode,
            (byte)(data.isSpeedMode ? 1 : 0), data.totalBestScore);
    }

    void OnPvPMatchEntry(bool isSuccess, Table tab) {
        // Stopping the timer keeps the timeout path from sending a second query.
        CancelInvoke("PvpMatchCancel");
        PublicHolder.Instance.NetworkCallback.Callback_ApplyForPvp_Event -= OnPvPMatchEntry;
        Debug.LogWarning(tab != null ? tab.ToString() : "null");
        TryGetReadyPvpInfo(false);
    }

    void playNinjawarAnim() {
        // Slides the opponent to coCharPos over 0.5s and attaches a fire effect in front of the VS
        // logo, replacing any earlier one.
        TrVsLogo.animation.Play("VS_Logo_Animation-fight");

        iTween.MoveTo(Ps_CoChar.gameObject, iTween.Hash(
                "position", coCharPos.localPosition,
                "islocal", true,
                "time", 0.5f,
                "easetype", iTween.EaseType.easeOutSine));


        if (ThevsFire != null) {
            Destroy(ThevsFire);
        }
        ThevsFire = (GameObject)Instantiate(vsFire);
        ThevsFire.transform.parent = TrVsLogo.transform;
        ThevsFire.transform.localPosition = new Vector3(0, 0, -15);


    }

    void PvpMatchCancel() {
        PublicHolder.Instance.NetworkCallback.Callback_ApplyForPvp_Event -= OnPvPMatchEntry;
        // Clears queued packets, asks the server to cancel the application, then makes the final
        // query.
        PublicHolder.Instance.GlobalData.client.ClearAllSendPackages();
        PublicHolder.Instance.GlobalData.client.TryCancelPvp(PublicHolder.Instance.GlobalData.myId,
            (byte)PublicHolder.Instance.GlobalData.pvpCostMode, (byte)(PublicHolder.Instance.GlobalData.isSpeedMode ? 1 : 0));

        TryGetReadyPvpInfo(false);
    }

    #endregion
}
