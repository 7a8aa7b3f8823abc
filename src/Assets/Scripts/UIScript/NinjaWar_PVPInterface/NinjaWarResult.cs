/*
 * Shows the result screen of a ninja war match. Start pins it to the main camera and gives the
 * background its own copy of the bg13 texture; WinResult or LoseResult then fills both players'
 * titles, portraits, scores, distances and rewards and sets the win or lose visuals.
 * ShowNinjaWarHistoryDetail takes the next queued result from GlobalData.resultListDetail and
 * opens a new result screen for it. The accept button returns to the ninja war interface and
 * entry, and the share button opens a share panel while hiding both buttons until OnCloseShareBtn.
 */
using UnityEngine;
public class NinjaWarResult : MonoBehaviour 
{
    public Vector3 vPosOnCamera;
    public Transform TrMyTitle;
    public Transform TrCoTitle;
    TitleName myTitle;
    TitleName coTitle;
    NinjaName myName;
    NinjaName coName;
    public PackedSprite GameMode;
    public PackedSprite MyResult;
    public PackedSprite CoResult;
    public SpriteText myNickName;
    public SpriteText coNickName;
    public CCNumericSprite myScore;
    public CCNumericSprite coScore;
    public SpriteText myDistance;
    public SpriteText coDistance;
    public CSReuseablePicture Ps_MyChar;
    public CSReuseablePicture Ps_CoChar;
    public Transform BackGround;
    public Material CoMat;
    public Material MyMat;
    public Shader NotColor;
    public Shader WithColor;
    public Transform WinHint;
    public Transform LoseHint;
    public Transform WinLight;
    public Transform LoseLight;
    public SpriteText WinCoinAmount;
    public SpriteText WinCupAmount;
    public SpriteText WinFishAmount;
    public PackedSprite WinCoinJade;
    public SpriteText LoseCupAmount;
    public SpriteText LoseFishAmount;

    /// <summary>
    /// Hold the record last taken from resultListDetail by ShowNinjaWarHistoryDetail.
    /// </summary>
    GameProto.PvpCompleteData CoData;
    GameProto.PvpCompleteData MyData;
    byte[] CoNickName;
    public GameObject ObjNinjaWarResult;
    GameObject TheNinjaWarResult;
    Texture2D theGameBG;
    Object picGameBG;

	public GameObject ObjShareFriend;
	public Transform TrAcceptBtn;
	public Transform TrShareBtn;

	void Start () 
    {

		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
        // Any texture still held is released before a new one is loaded.
        if (theGameBG != null)
        {
            Destroy(theGameBG);
        }
        if (picGameBG != null)
        {
            Resources.UnloadAsset(picGameBG);
        }
        picGameBG = Resources.Load("bg13", typeof(Texture2D));
        // The loaded texture is copied with Instantiate so the resource can be unloaded at once
        // while the copy stays on the background material; OnDestroy destroys that copy.
        theGameBG = (Texture2D)Instantiate(picGameBG);
        Resources.UnloadAsset(picGameBG);
        BackGround.renderer.material.mainTexture = theGameBG;
        BackGround.renderer.material.mainTextureOffset = Vector2.zero;
	}
    void OnDestroy()
    {
        if (theGameBG != null)
        {
            Destroy(theGameBG);
        }
        if (picGameBG != null)
        {
            Resources.UnloadAsset(picGameBG);
        }
    }
    /// <summary>
    /// Fills the screen for a win; the caller passes its own player's data first and the opponent's
    /// nickname as UTF-8 bytes.
    /// </summary>
    public void WinResult(GameProto.PvpCompleteData _myData, GameProto.PvpCompleteData _coData, byte[] _coNickname)
    {
        BackGround.renderer.material.shader = WithColor;
        myTitle = (TitleName)_myData.title;
        coTitle = (TitleName)_coData.title;
        myName = (NinjaName)_myData.ninjaIndex;
        coName = (NinjaName)_coData.ninjaIndex;
        // The player's own title is shown with GlobalData.bSpecialTitle, while the opponent's
        // always gets 0.
        TrMyTitle.GetComponent<CSTitleControl>().ShowTitle(myTitle,
         PublicHolder.Instance.GlobalData.bSpecialTitle, true);
        TrCoTitle.GetComponent<CSTitleControl>().ShowTitle(coTitle, 0, true);
        Ps_MyChar.DoAnim(PublicHolder.Instance.GlobalData.ninjaInUse.Suffix,false);
        // The opponent portrait name joins ninjaIndex and godDresses with an underscore, e.g. 3
        // and 1 give "3_1".
        Ps_CoChar.DoAnim(_coData.ninjaIndex + "_" + _coData.godDresses,false);
        // MyResult takes its frame from the opponent's Result and CoResult from the player's own.
        MyResult.DoAnim((int)_coData.Result);
        CoResult.DoAnim((int)_myData.Result);
        MyResult.animation.Play("Ninjawar_Result_Animation");
        // The winner's portrait keeps colour and the loser's gets the NotColor shader; LoseResult
        // swaps them and also greys the background.
        Ps_MyChar.renderer.material.shader = WithColor;
        Ps_CoChar.renderer.material.shader = NotColor;
        // pvpMode 0 selects frame 0; any other mode selects frame 1.
        if (_myData.pvpMode == 0)
        {
            GameMode.DoAnim(0);
        }
        else
        {
            GameMode.DoAnim(1);
        }
        myScore.Text = _myData.score.ToString();
        coScore.Text = _coData.score.ToString();
        myDistance.Text = _myData.pvpDistance.ToString();
        coDistance.Text = _coData.pvpDistance.ToString();
        myNickName.Text = PublicHolder.Instance.GlobalData.myNickName;
        coNickName.Text = System.Text.Encoding.UTF8.GetString(_coNickname);

        //显示 结果
        WinLight.gameObject.SetActive(true);
        LoseLight.gameObject.SetActive(false);
        WinHint.gameObject.SetActive(true);
        LoseHint.gameObject.SetActive(false);

        // Gains are shown as text with a leading plus sign, e.g. a reward of 50 reads "+50".
        WinCoinAmount.Text = "+" + _myData.reward.ToString();
        WinCupAmount.Text = "+" + _myData.cupCount.ToString();
        WinFishAmount.Text = "+" + _myData.pvpScore.ToString();
        // costMode 1 shows frame 0 of WinCoinJade and 2 shows frame 1; other values leave it
        // unchanged.
        if (_myData.costMode == 1)
        {
            WinCoinJade.DoAnim(0);
        }
        else if (_myData.costMode == 2)
        {
            WinCoinJade.DoAnim(1);
        }

    }
    /// <summary>
    /// Counterpart of WinResult for a loss: it plays the lose animation and hint, greys the
    /// background and the player's portrait, and shows no coin reward.
    /// </summary>
    public void LoseResult(GameProto.PvpCompleteData _myData, GameProto.PvpCompleteData _coData, byte[] _coNickname)
    {
        BackGround.renderer.material.shader = NotColor;
        myTitle = (TitleName)_myData.title;
        coTitle = (TitleName)_coData.title;
        myName = (NinjaName)_myData.ninjaIndex;
        coName = (NinjaName)_coData.ninjaIndex;
        TrMyTitle.GetComponent<CSTitleControl>().ShowTitle(myTitle,
         PublicHolder.Instance.GlobalData.bSpecialTitle, true);
        TrCoTitle.GetComponent<CSTitleControl>().ShowTitle(coTitle, 0, true);
        Ps_MyChar.DoAnim(PublicHolder.Instance.GlobalData.ninjaInUse.Suffix, false);
        Ps_CoChar.DoAnim(_coData.ninjaIndex + "_" + _coData.godDresses, false);
        MyResult.DoAnim((int)_coData.Result);
        CoResult.DoAnim((int)_myData.Result);
        MyResult.animation.Play("Ninjawar_Result_Animation_Lose");
        Ps_MyChar.renderer.material.shader = NotColor;
        Ps_CoChar.renderer.material.shader = WithColor;
        if (_myData.pvpMode == 0)
        {
            GameMode.DoAnim(0);
        }
        else
        {
            GameMode.DoAnim(1);
        }
        myScore.Text = _myData.score.ToString();
        coScore.Text = _coData.score.ToString();
        myDistance.Text = _myData.pvpDistance.ToString();
        coDistance.Text = _coData.pvpDistance.ToString();
        myNickName.Text = PublicHolder.Instance.GlobalData.myNickName;
        coNickName.Text = System.Text.Encoding.UTF8.GetString(_coNickname);
        //显示 结果
        WinLight.gameObject.SetActive(false);
        LoseLight.gameObject.SetActive(true);
        WinHint.gameObject.SetActive(false);
        LoseHint.gameObject.SetActive(true);
        // The minus sign is only prefixed to the text; cupCount is shown as received, so 12 reads
        // "-12".
        LoseCupAmount.Text = "-" + _myData.cupCount.ToString();
        LoseFishAmount.Text = "+" + _myData.pvpScore.ToString();

    }
    #region 点击事件
    /// <summary>
    /// Does nothing while the button manager reports buttons as not working.
    /// </summary>
    void ClickAcceptBtn()
    {
        if(CSBtnManager.singleBtnManager.isBtnNotWork)
        {
            return;
        }
        // MyMat and CoMat are put back on the colour shader before the screen closes; then the
        // result flag is cleared and the ninja war interface and entry are shown.
        MyMat.shader = WithColor;
        CoMat.shader = WithColor;
        PublicHolder.Instance.GlobalData.isShowNinjawarResult = false;
        CSBtnManager.singleBtnManager.showNinjaWarInterface();
        CSBtnManager.singleBtnManager.showNinjaWarEntry();
        Destroy(gameObject);
    }
    /// <summary>
    /// Takes the first queued result and, when both sides share a pvpMode and one Result is 1 while
    /// the other is 0, opens a new result screen as a win (own Result 1) or a loss (own Result 0)
    /// and sets isShowNinjawarResult. An empty queue does nothing.
    /// </summary>
    void ShowNinjaWarHistoryDetail()
    {
        if (PublicHolder.Instance.GlobalData.resultListDetail.Count > 0)
        {
            MyData = PublicHolder.Instance.GlobalData.resultListDetail[0].selfData;
            CoData = PublicHolder.Instance.GlobalData.resultListDetail[0].compititorData;
            CoNickName = PublicHolder.Instance.GlobalData.resultListDetail[0].nickname;
            // The record is removed before it is checked, so one with differing modes or results
            // other than a 1 and 0 pair, such as 1 and 1, is dropped without being shown.
            PublicHolder.Instance.GlobalData.resultListDetail.RemoveAt(0);
            if (MyData.pvpMode == CoData.pvpMode)
            {
                if ((MyData.Result == 1 && CoData.Result == 0) || (MyData.Result == 0 && CoData.Result == 1))
                {
                    if (MyData.Result == 1 && CoData.Result == 0)
                    {
                        // Only the last screen this method opened is tracked, and it is destroyed
                        // before a new one is made.
                        if (TheNinjaWarResult != null)
                        {
                            Destroy(TheNinjaWarResult);
                        }
                        TheNinjaWarResult = (GameObject)Instantiate(ObjNinjaWarResult);
                        TheNinjaWarResult.GetComponent<NinjaWarResult>().WinResult(MyData, CoData, CoNickName);
                        PublicHolder.Instance.GlobalData.isShowNinjawarResult = true;
                    }
                    else if (MyData.Result == 0 && CoData.Result == 1)
                    {
                        if (TheNinjaWarResult != null)
                        {
                            Destroy(TheNinjaWarResult);
                        }
                        TheNinjaWarResult = (GameObject)Instantiate(ObjNinjaWarResult);
                        TheNinjaWarResult.GetComponent<NinjaWarResult>().LoseResult(MyData, CoData, CoNickName);
                        PublicHolder.Instance.GlobalData.isShowNinjawarResult = true;
                    }
                }
            }
        }
    }

	void ClickShareBtn()
	{
		// The share panel gets this screen's transform as TrParent; Accept and Share stay hidden
		// until OnCloseShareBtn turns them back on.
		GameObject _object = (GameObject)Instantiate(ObjShareFriend);
		_object.GetComponent<CSShareLogic>().TrParent = transform;
		TrAcceptBtn.gameObject.SetActive(false);
		TrShareBtn.gameObject.SetActive(false);
	}
	void OnCloseShareBtn()
	{
		TrAcceptBtn.gameObject.SetActive(true);
		TrShareBtn.gameObject.SetActive(true);
	}

    #endregion
}
