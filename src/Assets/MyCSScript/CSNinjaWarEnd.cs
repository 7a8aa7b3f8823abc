/*
 * Shows the end screen of a two-player PvP match and polls the server until the result is settled.
 * Start loads the background and fills both players' names, titles and characters from global
 * data, and it starts the chain only when the fire-effect prefab is set. NinjaWarEnd checks the
 * connection, reconnecting through NetStatusChangedEvent when the heartbeat fails, and then
 * requests the match record. OnGetOnePvpWaitingInfo parses that record into MyData and CoData,
 * then either retries with a growing delay or moves on. TryMakeBillOfPvp and OnMakeBillOfPvp
 * repeat the reconnect-then-request pattern to settle the match, spawn a win or lose panel from
 * the server's verdict, and destroy this screen.
 */
using UnityEngine;
using DataFormat;


public class CSNinjaWarEnd : MonoBehaviour {
	public Vector3					vPosOnCamera;
	public GameObject               ObjNinjaWarResult;
	private GameObject				TheNinjaWarResult;
	public Transform                TrMyTitle;
	public Transform                TrCoTitle;

	private TitleName               myTitle;
	private TitleName               coTitle;
    private uint                    coID;

	public CSReuseablePicture       Ps_MyChar;
	public CSReuseablePicture       Ps_CoChar;
	/// <summary>
	/// Filled from the match record, then corrected by the server's verdict before being handed to
	/// the result panel.
	/// </summary>
	private GameProto.PvpCompleteData MyData;
	private GameProto.PvpCompleteData CoData;

	public SpriteText               MyName;
	public SpriteText               CoName;
	public CCNumericSprite          MyScore;
	public GameObject			    myChar;
	public GameObject			    coChar;
	/// <summary>
	/// The opponent's nickname as UTF-8 bytes, taken from the match record and passed to the result
	/// panel.
	/// </summary>
	private byte[]				    CoNickName;
    public GameObject               GameEnd;

	/// <summary>
	/// The delay before the next poll. Start sets it to 15, and it grows toward finalWaitTime on
	/// each retry.
	/// </summary>
	public float					WaitTime;
	private float					finalWaitTime = 60;

	public Transform				BackGround;
	public Material					CoMat;
	public Material					MyMat;
	public Shader					NotColor;
	public Shader					WithColor;

	private Texture2D				theGameBG;
	private Object   				picGameBG;

    public Transform                TrVsLogo;
    public GameObject               VsFireEnd;
    private GameObject              TheVsFireEnd;

    public GameObject               TrAll;
    public GameObject               theBlack;

	// Use this for initialization
	void Start () {
        transform.parent = Camera.mainCamera.transform;
        transform.localPosition = vPosOnCamera;

		WaitTime = 15;

        MyData = new GameProto.PvpCompleteData();
        CoData = new GameProto.PvpCompleteData();

        Ps_MyChar.renderer.material.shader = WithColor;
        Ps_CoChar.renderer.material.shader = WithColor;

        if (theGameBG != null)
        {
            Destroy(theGameBG);
        }

        if (picGameBG != null)
        {
            Resources.UnloadAsset(picGameBG);
        }

        // Loads the background, makes a copy and unloads the source asset, so only the copy is in
        // use. OnDestroy destroys the copy.
        picGameBG = Resources.Load("bg13", typeof(Texture2D));
        theGameBG = (Texture2D)Instantiate(picGameBG);
        Resources.UnloadAsset(picGameBG);
        BackGround.renderer.material.mainTexture = theGameBG;
        BackGround.renderer.material.mainTextureOffset = Vector2.zero;

        myTitle = (TitleName)PublicHolder.Instance.GlobalData.MyData.title;
        coTitle = (TitleName)PublicHolder.Instance.GlobalData.CoData.title;
		TrMyTitle.GetComponent<CSTitleControl>().ShowTitle(myTitle, PublicHolder.Instance.GlobalData.bSpecialTitle, true);
		TrCoTitle.GetComponent<CSTitleControl>().ShowTitle(coTitle, 0, true);

		Ps_MyChar.DoAnim(PublicHolder.Instance.GlobalData.ninjaInUse.Suffix, false);
		// The opponent's picture name joins ninja index and skin index with an underscore; for
		// example 3 and 2 give "3_2".
		Ps_CoChar.DoAnim(PublicHolder.Instance.GlobalData.CoData.ninjaIndex + "_" + PublicHolder.Instance.GlobalData.CoSkinIndex, false);

		MyName.Text = PublicHolder.Instance.GlobalData.myNickName;
		MyScore.Text = CSNinja.singleNinja.Score_Total.ToString ();

		// The opponent's name arrives as bytes in global data and is decoded as UTF-8 for display.
		CoName.Text =  System.Text.Encoding.UTF8.GetString(PublicHolder.Instance.GlobalData.CoData.roleName);

        if (TheVsFireEnd != null)
        {
            Destroy(TheVsFireEnd);
        }
        // Polling starts only when the fire-effect prefab is assigned. Without it the screen is
        // shown but never requests the result.
        if (VsFireEnd != null)
        {
            TheVsFireEnd = (GameObject)Instantiate(VsFireEnd);
            TheVsFireEnd.transform.parent = TrVsLogo.transform;
            TheVsFireEnd.transform.localPosition = new Vector3(0, 0, -15);
            myChar.SetActive(true);
            coChar.SetActive(true);

            TrAll.transform.localScale = new Vector3(1, 1, 1);

            NinjaWarEnd();
        }
	}

    // Unity Function
    void OnDestroy()
    {
        // Unsubscribing here keeps a late server reply from reaching a destroyed screen.
        PublicHolder.Instance.NetworkCallback.Callback_GetOnePvpWaitingInfo_Event -= new CSNetWorkCallBack.CallbackDelegate(OnGetOnePvpWaitingInfo);

        if (theGameBG != null)
        {
            Destroy(theGameBG);
        }
        if (picGameBG != null)
        {
            Resources.UnloadAsset(picGameBG);
        }
    }

	/* ////////////////////////////////////////// */
	/* Reaction event */
	private void ClickAcceptBtn()
    {
        // Cancels any pending retry so NinjaWarEnd does not run after the screen closes.
        CancelInvoke("NinjaWarEnd");
        PublicHolder.Instance.NetworkCallback.Callback_GetOnePvpWaitingInfo_Event -= new CSNetWorkCallBack.CallbackDelegate(OnGetOnePvpWaitingInfo);
		CSBtnManager.singleBtnManager.showNinjaWarInterface ();
		Destroy (gameObject);
	}
	
	/* ////////////////////////////////////////// */
	/* Protocal function */
	void LaterInvokeNinjaWarEndAgain()
	{
		CancelInvoke("NinjaWarEnd");
		// Each retry waits the current WaitTime and then moves it halfway toward 60. The waits run
		// 15, 37.5, 48.75, 54.375 and so on, approaching 60 without reaching it.
		Invoke("NinjaWarEnd", WaitTime);
		WaitTime = Mathf.Lerp(WaitTime, finalWaitTime, 0.5f);
	}
	
	private void NinjaWarEnd()
    {
        // A match ID that is not positive ends the chain here, with no retry scheduled.
        if (PublicHolder.Instance.GlobalData.PvpMathchId <= 0)
        {
            UnityEngine.Debug.LogWarning("Fail to get specific pvp waiting info: match id is not positive!");
            return;
        }

        // When the heartbeat fails, NinjaWarEndEntry waits for the connection-status event instead
        // of being called directly. Pending sends are cleared and EnableServer(false) is called
        // first. Removing before adding keeps the handler from being subscribed twice.
        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(NinjaWarEndEntry);
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += new ClientProvider.ClientAssistant.OnConnectStatusChanged(NinjaWarEndEntry);

            PublicHolder.Instance.GlobalData.client.ClearAllSendPackages();
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            NinjaWarEndEntry(true);
        }
    }
    void NinjaWarEndEntry(bool isSuccess)
    {
        // Unsubscribes first so that a later status change does not enter this path again.
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(NinjaWarEndEntry);

        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_GetOnePvpWaitingInfo_Event -= new CSNetWorkCallBack.CallbackDelegate(OnGetOnePvpWaitingInfo);
            PublicHolder.Instance.NetworkCallback.Callback_GetOnePvpWaitingInfo_Event += new CSNetWorkCallBack.CallbackDelegate(OnGetOnePvpWaitingInfo);
            
            // The reply arrives in OnGetOnePvpWaitingInfo; a failed reconnect goes to the retry
            // instead.
            PublicHolder.Instance.GlobalData.client.GetOnePvpWaitingInfo(PublicHolder.Instance.GlobalData.myId, PublicHolder.Instance.GlobalData.PvpMathchId, true);
        }
        else
        {
            LaterInvokeNinjaWarEndAgain();
        }
    }
    void OnGetOnePvpWaitingInfo(bool isSuccess, Table tab)
    {
        // Unsubscribes at once so that each request is handled by exactly one reply.
        PublicHolder.Instance.NetworkCallback.Callback_GetOnePvpWaitingInfo_Event -= new CSNetWorkCallBack.CallbackDelegate(OnGetOnePvpWaitingInfo);

        if (isSuccess && tab != null && tab.Value != null && tab.Value.Count > 0)
        {
            // Row layout: column 0 is the match ID, 1 the expiry time, 2 the server time, and 3
            // and 16 the two player IDs. Each player's twelve fields sit at 4..15 or 17..28, so 29
            // columns are needed to reach index 28. Shorter tables go to the domain-state branch
            // below.
            if (tab.FieldCount >= 29)
            {
                // 从数据表中读取相关数据
                ulong matchId = 0;
                // A reply for a different match is ignored and polling continues.
                if (!ulong.TryParse(tab.Value[0][0], out matchId) || matchId != PublicHolder.Instance.GlobalData.PvpMathchId)
                {
                    LaterInvokeNinjaWarEndAgain();
                    return;
                }
                uint player1 = 0;
                if (!uint.TryParse(tab.Value[0][3], out player1))
                {
                    player1 = 0;
                }
                uint player2 = 0;
                if (!uint.TryParse(tab.Value[0][16], out player2))
                {
                    player2 = 0;
                }
                int iZero = -1;
                int iOne = -1;
                if (player1 == PublicHolder.Instance.GlobalData.myId)
                {
                    iZero = 0;
                    iOne = 13;
                }
                else if (player2 == PublicHolder.Instance.GlobalData.myId)
                {
                    iZero = 13;
                    iOne = 0;
                }
                // If neither player ID matches me, the record is skipped and polling continues.
                if (iZero < 0)
                {
                    UnityEngine.Debug.LogWarning("The PVP record is not about me?");
                    LaterInvokeNinjaWarEndAgain();
                    return;
                }
                int expireTime = 0;
                // An invalid expiry or server time logs a warning and returns without scheduling a
                // retry, so the chain stops.
                if (!int.TryParse(tab.Value[0][1], out expireTime) || expireTime <= 0)
                {
                    UnityEngine.Debug.LogWarning("ExpireTime is not valid!");
                    return;
                }
                int serverTime = 0;
                if (!int.TryParse(tab.Value[0][2], out serverTime) || serverTime <= 0)
                {
                    UnityEngine.Debug.LogWarning("ServerTime is not valid!");
                    return;
                }
                int mode = 0;
                if (!int.TryParse(tab.Value[0][4 + iZero], out mode))
                {
                    mode = 0;
                }
                int ps1 = 0;
                if (!int.TryParse(tab.Value[0][5 + iZero], out ps1))
                {
                    ps1 = 0;
                }
                uint score1 = 0;
                if (!uint.TryParse(tab.Value[0][6 + iZero], out score1))
                {
                    score1 = 0;
                }
                uint dist1 = 0;
                if (!uint.TryParse(tab.Value[0][7 + iZero], out dist1))
                {
                    dist1 = 0;
                }
                int nnidx1 = 0;
                if (!int.TryParse(tab.Value[0][8 + iZero], out nnidx1))
                {
                    nnidx1 = 0;
                }
                int dress1 = 0;
                if (!int.TryParse(tab.Value[0][9 + iZero], out dress1))
                {
                    dress1 = 0;
                }
                int cost1 = 0;
                if (!int.TryParse(tab.Value[0][10 + iZero], out cost1))
                {
                    cost1 = 0;
                }
                int rank1 = 0;
                if (!int.TryParse(tab.Value[0][11 + iZero], out rank1))
                {
                    rank1 = 0;
                }
                int title1 = 0;
                if (!int.TryParse(tab.Value[0][12 + iZero], out title1))
                {
                    title1 = 0;
                }
                int godCount1 = 0;
                if (!int.TryParse(tab.Value[0][13 + iZero], out godCount1))
                {
                    godCount1 = 0;
                }
                // Colour mode falls back to 1 rather than 0 when it cannot be parsed.
                int colorMode = 1;
                if (!int.TryParse(tab.Value[0][14 + iZero], out colorMode))
                {
                    colorMode = 1;
                }
                string nickName = tab.Value[0][15 + iZero];

                int mode2 = 0;
                if (!int.TryParse(tab.Value[0][4 + iOne], out mode2))
                {
                    mode2 = 0;
                }
                int ps2 = 0;
                if (!int.TryParse(tab.Value[0][5 + iOne], out ps2))
                {
                    ps2 = 0;
                }
                uint score2 = 0;
                if (!uint.TryParse(tab.Value[0][6 + iOne], out score2))
                {
                    score2 = 0;
                }
                uint dist2 = 0;
                if (!uint.TryParse(tab.Value[0][7 + iOne], out dist2))
                {
                    dist2 = 0;
                }
                int nnidx2 = 0;
                if (!int.TryParse(tab.Value[0][8 + iOne], out nnidx2))
                {
                    nnidx2 = 0;
                }
                int dress2 = 0;
                if (!int.TryParse(tab.Value[0][9 + iOne], out dress2))
                {
                    dress2 = 0;
                }
                int cost2 = 0;
                if (!int.TryParse(tab.Value[0][10 + iOne], out cost2))
                {
                    cost2 = 0;
                }
                int rank2 = 0;
                if (!int.TryParse(tab.Value[0][11 + iOne], out rank2))
                {
                    rank2 = 0;
                }
                int title2 = 0;
                if (!int.TryParse(tab.Value[0][12 + iOne], out title2))
                {
                    title2 = 0;
                }
                int godCount2 = 0;
                if (!int.TryParse(tab.Value[0][13 + iOne], out godCount2))
                {
                    godCount2 = 0;
                }
                int colorMode2 = 1;
                if (!int.TryParse(tab.Value[0][14 + iOne], out colorMode2))
                {
                    colorMode2 = 1;
                }
                string nickName2 = tab.Value[0][15 + iOne];

                // 检测双方是否都已经结束了游戏
                if (ps2 <= 0 && serverTime < expireTime)
                {
                    UnityEngine.Debug.LogWarning("your enemy not finish");
                    LaterInvokeNinjaWarEndAgain();
                    return;
                }

                // 根据结束的具体时间来判定距离和分数数据的有效性
                if (ps1 <= 0)
                {
                    score1 = 0;
                    dist1 = 0;
                }
                else if (ps1 > expireTime)
                {
                    if (score1 > score2)
                    {
                        score2 = 2 * score1 - score2;
                    }
                    else if (score1 == score2 && score1 > 0)
                    {
                        score2 += (uint)(ps1 - expireTime);
                    }
                }
                else if (score1 == score2)
                {
                    score2 += (uint)(expireTime - ps2);
                }

                // 填充一下proto数据
                MyData.Result = (uint)(score1 > score2 ? 1 : 0);
                CoData.Result = 1 - MyData.Result;

                MyData.roleId = (iZero == 0) ? player1 : player2;
                // pvpMode comes from the local speed-mode flag for both players (0 for speed, 1
                // otherwise). costMode turns every mode other than 2 into 1.
                MyData.pvpMode = (uint)(PublicHolder.Instance.GlobalData.isSpeedMode ? 0 : 1);
                MyData.costMode = (uint)(mode == 2 ? 2 : 1);
                MyData.score = (int)score1;
                MyData.pvpDistance = dist1;
                MyData.ninjaIndex = (uint)nnidx1;
                MyData.godDresses = (uint)dress1;
                MyData.title = (uint)title1;

                CoData.roleId = (iOne == 0) ? player1 : player2;
                CoData.pvpMode = (uint)(PublicHolder.Instance.GlobalData.isSpeedMode ? 0 : 1);
                CoData.costMode = (uint)(mode2 == 2 ? 2 : 1);
                CoData.score = (int)score2;
                CoData.pvpDistance = dist2;
                CoData.ninjaIndex = (uint)nnidx2;
                CoData.godDresses = (uint)dress2;
                CoData.title = (uint)title2;

                CoNickName = System.Text.Encoding.UTF8.GetBytes(nickName2);
                coID = CoData.roleId;

                // With both players' data filled in, the flow moves on to settling the match on
                // the server.
                TryMakeBillOfPvp();
            }
            else
            {
                // A table of 4 to 28 columns is treated as a domain-state reply: columns 2 and 3
                // reset the domain state and a notice is shown. Any short table then closes the
                // screen through ClickAcceptBtn.
                if (tab.FieldCount >= 4)
                {
                    PublicHolder.Instance.GlobalData.DoSystem.ResetDomainState(tab.Value[0][2], tab.Value[0][3]);
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[10], 2);
                }

                ClickAcceptBtn();

                return;
            }
        }
        else
        {
            // A failed or empty reply leads to another poll.
            LaterInvokeNinjaWarEndAgain();
        }
    }
    void TryMakeBillOfPvp()
    {
        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(OnTryMakeBillOfPvp);
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += new ClientProvider.ClientAssistant.OnConnectStatusChanged(OnTryMakeBillOfPvp);

            PublicHolder.Instance.GlobalData.client.ClearAllSendPackages();
            // The wait circle stays visible during the reconnect. OnTryMakeBillOfPvp hides it and
            // shows it again for the request, and OnMakeBillOfPvp hides it when the reply arrives.
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            OnTryMakeBillOfPvp(true);
        }
    }
    void OnTryMakeBillOfPvp(bool isSuccess)
    {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(OnTryMakeBillOfPvp);

        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_MakeBillOfPvp_Event -= new CSNetWorkCallBack.CallbackDelegate(OnMakeBillOfPvp);
            PublicHolder.Instance.NetworkCallback.Callback_MakeBillOfPvp_Event += new CSNetWorkCallBack.CallbackDelegate(OnMakeBillOfPvp);

            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.client.MakeBillOfPvp(PublicHolder.Instance.GlobalData.myId, PublicHolder.Instance.GlobalData.PvpMathchId, true);
        }
        else
        {
            // A failed reconnect goes back to polling, so NinjaWarEnd starts again from fetching
            // the match record.
            LaterInvokeNinjaWarEndAgain();
        }
    }
    void OnMakeBillOfPvp(bool isSuccess, Table tab)
    {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_MakeBillOfPvp_Event -= new CSNetWorkCallBack.CallbackDelegate(OnMakeBillOfPvp);

        if (isSuccess && tab != null && tab.Value != null && tab.Value.Count > 0)
        {
            // Columns used: 0 is the verdict, 1 and 3 are reward candidates, 5 the PvP score and 7
            // the cup count. Columns 2, 4, 6 and 8 go to the bank.
            if (tab.FieldCount >= 10)
            {
                int res = 0;
                // A verdict that is not a number returns early and leaves this screen open.
                if (!int.TryParse(tab.Value[0][0], out res))
                {
                    UnityEngine.Debug.LogWarning("res is not a number?");
                    return;
                }
                
                PublicHolder.Instance.GlobalData.isNeedReadSystemActivity = true;

                switch (res)
                {
                    // 输了
                    case 0:
                        PublicHolder.Instance.GlobalData.PvPCount++;
                        if (MyData.Result != 0)
                        {
                            MyData.Result = 0;
                            CoData.Result = 1;
                            CoData.score = MyData.score + UnityEngine.Random.Range(1000, 10000);
                        }
                        uint pvpScore = 0;
                        int cupCount = 0;
                        if (!uint.TryParse(tab.Value[0][5], out pvpScore))
                        {
                            pvpScore = 0;
                        }
                        if (!int.TryParse(tab.Value[0][7], out cupCount))
                        {
                            cupCount = 0;
                        }
                        // A loss carries no reward, but the PvP score and cup count from the reply
                        // are still recorded.
                        MyData.reward = 0;
                        MyData.pvpScore = pvpScore;
                        MyData.cupCount = cupCount;
                    
                        PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][2], tab.Value[0][4], true);
                        PublicHolder.Instance.GlobalData.Bank.ResetFish(tab.Value[0][6]);
                        PublicHolder.Instance.GlobalData.Bank.ResetCup(tab.Value[0][8]);

                        if (TheNinjaWarResult != null)
                        {
                            Destroy(TheNinjaWarResult);
                        }

                        TheNinjaWarResult = (GameObject)Instantiate(ObjNinjaWarResult);
                        TheNinjaWarResult.GetComponent<NinjaWarResult>().LoseResult(MyData, CoData, CoNickName);
                        break;

                        // 赢了
                    case 1:
                        PublicHolder.Instance.GlobalData.PvPCount++;

                        // If the local result was a loss, the opponent's score and distance are
                        // zeroed to match the server's win.
                        if (MyData.Result != 1)
                        {
                            MyData.Result = 1;
                            CoData.Result = 0;
                            CoData.score = 0;
                            CoData.pvpDistance = 0;
                        }
                        uint answer = 0;
                        uint accept = 0;
                        uint pvpScore2 = 0;
                        int cupCount2 = 0;
                        if (!uint.TryParse(tab.Value[0][1], out answer))
                        {
                            answer = 0;
                        }
                        if (!uint.TryParse(tab.Value[0][3], out accept))
                        {
                            accept = 0;
                        }
                        if (!uint.TryParse(tab.Value[0][5], out pvpScore2))
                        {
                            pvpScore2 = 0;
                        }
                        if (!int.TryParse(tab.Value[0][7], out cupCount2))
                        {
                            cupCount2 = 0;
                        }
                        // The reward is column 1 when it is positive, otherwise column 3.
                        MyData.reward = (answer > 0) ? answer : accept;
                        MyData.pvpScore = pvpScore2;
                        MyData.cupCount = cupCount2;

                        PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][2], tab.Value[0][4], true);
                        PublicHolder.Instance.GlobalData.Bank.ResetFish(tab.Value[0][6]);
                        PublicHolder.Instance.GlobalData.Bank.ResetCup(tab.Value[0][8]);

                        if (TheNinjaWarResult != null)
                        {
                            Destroy(TheNinjaWarResult);
                        }

                        TheNinjaWarResult = (GameObject)Instantiate(ObjNinjaWarResult);
                        TheNinjaWarResult.GetComponent<NinjaWarResult>().WinResult(MyData, CoData, CoNickName);
                        break;

                    // An unexpected verdict only logs a warning, and the screen is then destroyed
                    // without a result panel.
                    default:
                        UnityEngine.Debug.LogWarning("unexpected make bill of pvp error:" + res.ToString());
                        break;
                }

                // The screen is destroyed after any parsed verdict; the result panel, if one was
                // spawned, takes over.
                Destroy(gameObject);

            }
            else
            {
                // Same short-table handling as in OnGetOnePvpWaitingInfo, which ends by closing
                // the screen.
                if (tab.FieldCount >= 4)
                {
                    PublicHolder.Instance.GlobalData.DoSystem.ResetDomainState(tab.Value[0][2], tab.Value[0][3]);
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[10], 2);
                }

                ClickAcceptBtn();
            }
        }
        else
        {
            // A failed settle reply only logs a warning. No retry is scheduled and the screen
            // stays open.
            UnityEngine.Debug.LogWarning("fail to get result");
        }
    }
}
