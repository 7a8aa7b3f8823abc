/*
 * Drives the continue screen shown when a run ends, parented to the main camera, with a ten-second
 * countdown that ends the game if no continue is picked. ShowContinueFriend, ShowOurCharacter or
 * ShowLastContinueCharacter fill the character slots and start the countdown. A slot click sets
 * iContinueIndex and goes through OnContinueCharacter, which may go through a server heartbeat and
 * a server fee payment before AfterContinueCharacter revives that slot. The money continue goes
 * through the channel pay callback, which HanlePayCallback stores and Update later handles.
 * CSNinja.singleNinja.isContinueForCoin is raised while a payment is in flight, and it freezes the
 * countdown.
 */
using UnityEngine;
using System;
using System.Xml.XPath;

using DataFormat;
using ClientProvider;

public class CSContinueNinjaLogic : MonoBehaviour
{
	/****
	 * ContinueNinja show countDown time
	 */
	//vector pos on main camera
	public Vector3 vPosOnCamera;
	/// <summary>
	/// Shows iFixTime - 1, so StartCountDown(10) first displays 9.
	/// </summary>
	public CCNumericSprite STTime;
	/// <summary>
	/// Seconds left in the countdown; Update subtracts one per real second and ends the game when
	/// it reaches 0.
	/// </summary>
	public int iFixTime;
	/// <summary>
	/// Time.realtimeSinceStartup of the last tick; real time keeps counting when Time.timeScale is
	/// changed.
	/// </summary>
	public float fCurTime;
	
	
	/****
	 * To show continue ninja
	 */
	//title
	public PackedSprite PSTitle;
	
	//Character
	public Transform[] TrAllCharacters;
	/// <summary>
	/// These slot arrays are indexed in parallel with TrAllCharacters, so index i on each refers to
	/// the same on-screen slot.
	/// </summary>
	public Transform[] TrFriends;
	public Transform[] TrFreeHints;
	
	//continue head icon
	public Transform[] TrContinueHeadIcon;
	
	//continue ninja name
	public SpriteText[] STContinueFnName;
	
	//continue ninja lv
	public CCNumericSprite[] STContinueLv;
	
	//continue ninja head icon
	public CSReuseablePicture[] PSContinueHead;
	
	//continue weapon  sprite
	public CSReuseablePicture[] PSWeapon;
	
	//logo for money
	public PackedSprite[] PSMoneyLogo;
	//logo number for money
	public CCNumericSprite[] STContinuePrice;
	//show jade and coins
	public SpriteText STCoin;
	public SpriteText STJade;
	//control when to cutDown count
	private bool isCountDown = false;
	
	//to show continue death hint
	public SpriteText STDeathHint;
	public CCNumericSprite STDistance;
	
	/// <summary>
	/// Shown when the channel pay reports the wait-tips status, to ask the player to confirm the
	/// money continue.
	/// </summary>
	public Transform TrConfirmToBuy;
	
	//continue index
	private int iContinueIndex = 0;
	
	private int[] ninjaPrice = new int[4]{3,10,20,40};
	
	/**
	 * Monetary Continue
	 */
	public Transform TrMoneyContinue;
	
	public SpriteText STJadeSend;
	public SpriteText STMoneyCost;
	
	public CSReuseablePicture PSMoneyContinueHead;
	public CSReuseablePicture PSMoneyContinueWeapon;
	
	
	#region Handle Pay Callback
	/// <summary>
	/// Set by HanlePayCallback and consumed on the next Update, which then runs
	/// LadeHanlePayCallback with the stored status and description.
	/// </summary>
	private bool isHandlePayCallBack = false;
	private CCChannelPayStatus PayStatus;
	private string PayDescription;
	#endregion
	
	/// <summary>
	/// Start attaches the panel to the camera, fills the balances, the death hint and the distance,
	/// and subscribes to bank changes; OnDestroy removes these subscriptions.
	/// </summary>
	void Start()
	{
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
		
		STCoin.Text = PublicHolder.Instance.GlobalData.Bank.Coins.ToString ();
		STJade.Text = PublicHolder.Instance.GlobalData.Bank.Jades.ToString ();

		STDeathHint.Text = GetDeathHint ();
		
		PublicHolder.Instance.GlobalData.Bank.AddNotify(new CSGlobalData.BankSystem.NotifyMe(UpdateCoinNum));
		PublicHolder.Instance.GlobalData.Bank.AddNotify(new CSGlobalData.BankSystem.NotifyMe(UpdateJadeNum));
		
		// The float distance is truncated, so 123.7 shows as "123m".
		int tmpDis = (int)CSNinja.singleNinja.flDistance;
		STDistance.Text = tmpDis.ToString() + "m";
	}
	
	public void UpdateCoinNum()
	{
		STCoin.Text = PublicHolder.Instance.GlobalData.Bank.Coins.ToString ();
	}
	
	public void UpdateJadeNum()
	{
		STJade.Text = PublicHolder.Instance.GlobalData.Bank.Jades.ToString ();
	}
	
	/// <summary>
	/// Update runs the countdown and also handles any stored pay callback.
	/// </summary>
	void Update()
	{
		// The countdown only ticks while the ninja waits on the continue screen, no coin payment
		// is running, the game is not paused and the network board is hidden. Each of these
		// freezes the timer without resetting it.
		if(isCountDown && CSNinja.singleNinja.isContinuePause && !CSNinja.singleNinja.isContinueForCoin && !CSBtnManager.singleBtnManager.isGamePause && !CSCallBackEvent.singleCallBack.TrNetConnectedBoard.gameObject.activeInHierarchy)
		{
			// Ticks at most once per real second; fCurTime is reset on each tick, so a long frame
			// gives one tick, not several.
			if(Time.realtimeSinceStartup > fCurTime + 1)
			{
				
				CSAudioControl.singleAudio.PlayAu_ClockCick();
				
				iFixTime -= 1;
				STTime.Text = (iFixTime - 1).ToString();
				fCurTime = Time.realtimeSinceStartup;
				
				//if count finish 
				if(iFixTime <= 0)
				{
					CSNinja.singleNinja.isContinuePause = false;
					
					CSNinja.singleNinja.isContinueForCoin = false;
					
					CSNinja.singleNinja.CountDownGameOver();
					
					Destroy(gameObject);
				}
			}
		}
		else if (Time.frameCount % 60 == 0) {
			PublicHolder.Instance.GlobalData.Logger(" is continue pause " + CSNinja.singleNinja.isContinuePause + " is continue for coin" +   CSNinja.singleNinja.isContinueForCoin 
				+ " is game pause " + CSBtnManager.singleBtnManager.isGamePause);
		}

		// The flag is cleared before the handler runs, so each stored callback is handled once.
		if (isHandlePayCallBack) {
			isHandlePayCallBack = false;
			LadeHanlePayCallback(PayStatus, PayDescription);
		}

	}
	
	/// <summary>
	/// Arms the countdown and restarts it from the current real time, so the first tick comes one
	/// second later.
	/// </summary>
	public void StartCountDown(int time)
	{
		isCountDown = true;
		iFixTime = time;
		fCurTime = Time.realtimeSinceStartup;
		STTime.Text = (iFixTime-1).ToString();
	}
	
	/// <summary>
	/// Clears the display and the pause flags, but does not clear isCountDown.
	/// </summary>
	public void PauseCountDown()
	{
		STTime.Text = string.Empty;
		CSNinja.singleNinja.isContinuePause = false;
		CSNinja.singleNinja.isContinueForCoin = false;
	}
	
	/// <summary>
	/// Shows friend continues first, then the paid continue ninjas. The slot count is clamped to
	/// between 1 and iContinueNinjaNum.
	/// </summary>
	public void ShowContinueFriend()
	{	
		PSTitle.DoAnim(0);
		
		ArrangeContinueNinja(Mathf.Clamp(CSNinja.singleNinja.listOfContinueNinja.Count + PublicHolder.Instance.GlobalData.ListOfContinueNinja.Count, 1, PublicHolder.Instance.GlobalData.iContinueNinjaNum));
		
		// Friend slots get a profile texture, a name, a level, a head and a weapon, with the free
		// hint shown and the money logo hidden.
		for(int i = 0; i < CSNinja.singleNinja.listOfContinueNinja.Count; i++)
		{
			CSGlobalData.FriendProperty tmpFriend = PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[CSNinja.singleNinja.listOfContinueNinja[i]];
			
			TrContinueHeadIcon[i].gameObject.SetActive(true);
			
			string tmpSnid = tmpFriend.SnID;
			// Falls back to hiding the icon renderer when the friend is not among the in-game
			// friends or has no profile texture.
			if(PublishChannelHandler.Singleton.InGameFriends != null && PublishChannelHandler.Singleton.InGameFriends.ContainsKey(tmpSnid))
			{
				if(PublishChannelHandler.Singleton.InGameFriends[tmpSnid].ProfileTex != null)
					TrContinueHeadIcon[i].renderer.material.mainTexture = PublishChannelHandler.Singleton.InGameFriends[tmpSnid].ProfileTex;
				else
					TrContinueHeadIcon[i].renderer.enabled = false;
			}
			else
			{
				TrContinueHeadIcon[i].renderer.enabled = false;
			}
			
			// Names longer than 5 characters are cut; "Shadowfox" becomes "Shado...".
			if(tmpFriend.nickname.Length <= 5)
				STContinueFnName[i].Text = tmpFriend.nickname;
			else
				STContinueFnName[i].Text = tmpFriend.nickname.Substring(0, 5) + "...";
			
			STContinueLv[i].Text = tmpFriend.NinjaLevel.ToString();
			
			PSContinueHead[i].DoAnim(tmpFriend.Suffix);
			PSWeapon[i].DoAnim(tmpFriend.weaponPic);
			
			
			TrFreeHints[i].localScale = Vector3.one;
			PSMoneyLogo[i].transform.localScale = Vector3.zero;
		}
		
		// Paid slots continue after the friend slots and fill at most the slots still free under
		// iContinueNinjaNum. Their icons, hints and logos are the reverse of the friend slots.
		int friendCnt = CSNinja.singleNinja.listOfContinueNinja.Count;
		for(int i = friendCnt; i < friendCnt + Mathf.Clamp(PublicHolder.Instance.GlobalData.ListOfContinueNinja.Count, 0, PublicHolder.Instance.GlobalData.iContinueNinjaNum-friendCnt); i++)
		{
			CSGlobalData.ContinueNinjaProperty tmpContinueNinja = PublicHolder.Instance.GlobalData.ListOfContinueNinja[i - friendCnt];
			
			TrContinueHeadIcon[i].gameObject.SetActive(false);
			
			if(tmpContinueNinja.Name.Length <= 5)
				STContinueFnName[i].Text = tmpContinueNinja.Name;
			else
				STContinueFnName[i].Text = tmpContinueNinja.Name.Substring(0, 5) + "...";
			
			
			STContinueLv[i].Text = tmpContinueNinja.NinjaLv.ToString();
			
			PSContinueHead[i].DoAnim(tmpContinueNinja.Suffix);
			PSWeapon[i].DoAnim(tmpContinueNinja.weaponPic);
			
			
			TrFreeHints[i].localScale = Vector3.zero;
			PSMoneyLogo[i].transform.localScale = Vector3.one;
			
			STContinuePrice[i].Text = "100";
		}
		
		StartCountDown(10);
	}
	
	/// <summary>
	/// Fills one slot per own character, up to the number of slots, and lays them out in the raised
	/// row.
	/// </summary>
	public void ShowOurCharacter()
	{
		PSTitle.DoAnim(1);
		
		int tmpCount = CSNinja.singleNinja.listOfOurCharacter.Count;
		
		tmpCount = Mathf.Clamp(tmpCount, 0, TrAllCharacters.Length);
		
		ArrangeContinueNinja(tmpCount, true);
		
		for(int i = 0; i < tmpCount; i++)
		{
			// Zero scale hides the friend marker in the slot without deactivating the slot.
			TrFriends[i].localScale = Vector3.zero;
			
			// HandleNinja loads the chosen character into the shared ninjaHandler; the level,
			// suffix and weapon reads below depend on this call coming first.
			PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja ((NinjaName)CSNinja.singleNinja.listOfOurCharacter[i]);
			
			STContinueLv[i].Text =  PublicHolder.Instance.GlobalData.ninjaHandler.NinjaLevel.ToString();
			
			PSContinueHead[i].DoAnim(PublicHolder.Instance.GlobalData.ninjaHandler.Suffix);
			
			PSMoneyLogo[i].DoAnim(1);
			STContinuePrice[i].Text = CSNinja.singleNinja.GetContinuePrice().ToString();
			
			PublicHolder.Instance.GlobalData.Logger( " ninja handler sword is " + PublicHolder.Instance.GlobalData.ninjaHandler.SwordName.ToString());
			PSWeapon[i].DoAnim(PublicHolder.Instance.GlobalData.ninjaHandler.Weapon.weaponPictureID);
		}
		
		StartCountDown(10);
	}
	
	/// <summary>
	/// Activates the first _count slots, centred on x = 0 with 45 units between them, and
	/// deactivates the rest. For _count = 3 this gives x = -45, 0 and 45. isPosUp puts y at 15;
	/// otherwise y is kept.
	/// </summary>
	void ArrangeContinueNinja(int _count, bool isPosUp = false)
	{
		for(int i = 0; i < TrAllCharacters.Length; i++)
		{
		    if(i < _count){
				TrAllCharacters[i].gameObject.SetActive(true);
				if(!isPosUp){
					TrAllCharacters[i].localPosition = new Vector3(45 * i - (_count-1)*22.5f, TrAllCharacters[i].transform.localPosition.y
				                                             ,TrAllCharacters[i].transform.localPosition.z);
				}else{
					TrAllCharacters[i].localPosition = new Vector3(45 * i - (_count-1)*22.5f, 15
				                                             ,TrAllCharacters[i].transform.localPosition.z);
				}
			}
			else
			{
				TrAllCharacters[i].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Each slot click ignores input while buttons are disabled, disables them, and records the
	/// slot that AfterContinueCharacter later revives.
	/// </summary>
	void ClickCtuCharacter0 ()
	{
		if(CSBtnManager.singleBtnManager.isBtnNotWork)
			return;
		
		CSBtnManager.singleBtnManager.DisableBtn(1);
		iContinueIndex = 0;
		OnContinueCharacter();
	}
	
	void ClickCtuCharacter1 ()
	{
		if(CSBtnManager.singleBtnManager.isBtnNotWork)
			return;
		
		CSBtnManager.singleBtnManager.DisableBtn(1);
		iContinueIndex = 1;
		OnContinueCharacter();
	}
	
	void ClickCtuCharacter2 ()
	{
		if(CSBtnManager.singleBtnManager.isBtnNotWork)
			return;
		
		CSBtnManager.singleBtnManager.DisableBtn(1);
		iContinueIndex = 2;
		OnContinueCharacter ();
	}
	
	void ClickCtuCharacter3 ()
	{
		if(CSBtnManager.singleBtnManager.isBtnNotWork)
			return;
		
		CSBtnManager.singleBtnManager.DisableBtn(1);
		iContinueIndex = 3;
		OnContinueCharacter();
	}
	
	void ClickCtuCharacter4 ()
	{
		if(CSBtnManager.singleBtnManager.isBtnNotWork)
			return;
		
		CSBtnManager.singleBtnManager.DisableBtn(1);
		iContinueIndex = 4;
		OnContinueCharacter();
	}
	
	void ClickCtuCharacter5 ()
	{
		if(CSBtnManager.singleBtnManager.isBtnNotWork)
			return;
		
		CSBtnManager.singleBtnManager.DisableBtn(1);
		iContinueIndex = 5;
		OnContinueCharacter();
	}
	
	void ClickCtuCharacter6()
	{
		if(CSBtnManager.singleBtnManager.isBtnNotWork)
			return;
		
		CSBtnManager.singleBtnManager.DisableBtn(1);
		iContinueIndex = 6;
		OnContinueCharacter();
	}
	
	/// <summary>
	/// Raising isContinueForCoin stops the countdown during the paid path. In Tutorial mode, when
	/// the tutorial check fails or isTitleExam is set, the continue must be paid through the
	/// server; every other case continues at once.
	/// </summary>
	void OnContinueCharacter()
	{
		CSNinja.singleNinja.isContinueForCoin = true;
		if(PublicHolder.Instance.GlobalData.theGameMode == GameMode.Tutorial && (!PublicHolder.Instance.GlobalData.Tutorial.CheckIfTutorial() || PublicHolder.Instance.GlobalData.isTitleExam))
		{
			// If the heartbeat fails, the payment waits for the next net status change. The
			// remove-then-add order keeps the handler subscribed only once on repeated clicks.
			if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
			{
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= BeforeContinueCharacter;
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += BeforeContinueCharacter;
				
				
				CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
				PublicHolder.Instance.GlobalData.EnableServer(false);
			}else{
				BeforeContinueCharacter(true);
			}
		}
		else
		{
			AfterContinueCharacter();
		}
	}
	
	/// <summary>
	/// Runs directly or as the net status handler. It unsubscribes first, so one status change
	/// triggers it only once.
	/// </summary>
	void BeforeContinueCharacter(bool isSuccess)
	{
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= BeforeContinueCharacter;
		
		// On a failed connection, lowering isContinueForCoin lets the countdown run again.
		if(!isSuccess)
		{
			CSNinja.singleNinja.isContinueForCoin = false;
			return;
		}
		
		CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
		
		PublicHolder.Instance.NetworkCallback.Callback_PayContinueFee_Event -= OnPayContinueFee;
		PublicHolder.Instance.NetworkCallback.Callback_PayContinueFee_Event += OnPayContinueFee;
		byte type = 0;
		if(PublicHolder.Instance.GlobalData.isTitleExam)
		{
			type = 1;// 段位试炼
		}
		// Sends the continue count for the continue being bought, one more than those already
		// used.
		int tmpTime = CSNinja.singleNinja.iContinueNum + 1;
		PublicHolder.Instance.GlobalData.client.PayContinueFee(PublicHolder.Instance.GlobalData.myId
				, type//0:非段位试炼 1：段位试炼
				, (byte)tmpTime //复活次数统计
				, 0//段位试炼 复活金额：复活币用量（后台计算）
				, true);
	}
	
	//回调
	private void OnPayContinueFee(bool isSuccess, DataFormat.Table tab)
	{
		// Unsubscribes at once, so each payment request is handled by only one response.
		PublicHolder.Instance.NetworkCallback.Callback_PayContinueFee_Event -= OnPayContinueFee;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;

		// Starts at -4 and falls back to it when the response is missing, empty or unparsable.
		// Without a response the first message is shown and the continue is refused.
		int status = -4;
		string showReceiveWordStr = PublicHolder.Instance.WordsInNinja.StrWordsInContinueNinjaLogic[0];
		if(isSuccess && tab != null && tab.Value.Count > 0)
		{
			//开始解析服务器返回数据
			if(!int.TryParse(tab.Value[0][0], out status))
				status = -4;
			
			switch(status)
			{
			case 0: //支付成功
				showReceiveWordStr = "";
				// Every listed status resets the balance from columns 2 and 1 of the first row.
				// Codes not listed keep both the balance and the default message.
				PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][2], tab.Value[0][1],true); //重新设置用户账户余额
				break;
			case -1://支付失败
				showReceiveWordStr = PublicHolder.Instance.WordsInNinja.StrWordsInContinueNinjaLogic[1];
				PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][2], tab.Value[0][1],true);
				break;
			case -2://绿钻数量不足
				showReceiveWordStr = PublicHolder.Instance.WordsInNinja.StrWordsInContinueNinjaLogic[2];
				CSBtnManager.singleBtnManager.ShowBuyCoin(1);
				PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][2], tab.Value[0][1],true);
				break;
			case -3://金币数量不足
				showReceiveWordStr = PublicHolder.Instance.WordsInNinja.StrWordsInContinueNinjaLogic[3];
				CSBtnManager.singleBtnManager.ShowBuyCoin(0);
				PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][2], tab.Value[0][1],true);
				break;
			case -4://系统错误
				PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][2], tab.Value[0][1],true);
				break;
			default:
				break;
			}
		}
		
		
		//当复活成功的时候，
		if(status == 0)
		{
			//继续操作
			AfterContinueCharacter();
		}
		else
		{
			// Any non-zero status shows the message for 2 seconds and leaves the player on the
			// screen with the countdown running again.
			CSReceiveRewardDialog.Instance.ShowReceivedWord(showReceiveWordStr, 2f);
			
			//允许继续设置
			CSNinja.singleNinja.isContinueForCoin = false;
		}
	}
	
	//达成复活条件
	private void AfterContinueCharacter ()
	{
		// Clears the coin flag before reviving the slot picked in iContinueIndex, which may have
		// been set before a server round trip.
		CSNinja.singleNinja.isContinueForCoin = false;
		CSNinja.singleNinja.ContinueCharacter(iContinueIndex);
	}
	
	void ClickShowCoins ()
	{
		CSBtnManager.singleBtnManager.ClickShowCoins();
	}
	
	void ClickShowJade ()
	{
		CSBtnManager.singleBtnManager.ClickShowJade();
	}
	
	void ClickSkipBtn ()
	{
		CSNinja.singleNinja.SkipContinueGame();
	}
	
	// to show dynamic death hint
	string GetDeathHint()
	{
		try{
		if(PublicHolder.Instance.GlobalData.theGameMode == GameMode.Tutorial)
			return string.Empty;
			int curScore = (int)CSNinja.singleNinja.Score_Total;
			CSGlobalData gd = PublicHolder.Instance.GlobalData;
			
			// Runs only when the score beats the personal best but is still below the first entry
			// in the competition list.
			if(curScore > gd.myBestScore
				&& gd.AllCompetitions.ListAllCompetition != null 
				&& gd.AllCompetitions.ListAllCompetition.Count > 1
				&& curScore < (long)(ulong)gd.AllCompetitions.ListAllCompetition[0].thisWeekHighScore )
			{
				CSGlobalData.CompetitionProperty tmpCp_self = gd.AllCompetitions.ListAllCompetition.Find(delegate(CSGlobalData.CompetitionProperty obj) 
				{
					if(obj == null)
						return false;
					
					return obj.id == gd.myId;
				}) ;
				
				if(tmpCp_self != null)
				{
					// Walks from the player's own rank towards the top and stops at the first
					// other entry whose score is above the current score but at most 10% higher.
					// For a score of 900 and an entry of 950 at index 2, 900 >= 855 holds, so the
					// hint shows a gap of 51 and rank 3.
					for(int i = tmpCp_self.Idx; i >= 0; i--)
					{
						if(curScore < (long)(ulong)gd.AllCompetitions.ListAllCompetition[i].thisWeekHighScore && curScore >= gd.AllCompetitions.ListAllCompetition[i].thisWeekHighScore * 0.9
							&& gd.myId != gd.AllCompetitions.ListAllCompetition[i].id) //处理同名用户排名异常问题
						{
							CSGlobalData.CompetitionProperty tmpCP = gd.AllCompetitions.ListAllCompetition[i];
							if(tmpCP == null)
								continue;
							
							return PublicHolder.Instance.WordsInNinja.StrWordsInContinueNinjaLogic[4] 
								+ (tmpCP.thisWeekHighScore - curScore + 1).ToString() 
								+ PublicHolder.Instance.WordsInNinja.StrWordsInContinueNinjaLogic[5] 
								+ tmpCP.nickname 
								+ PublicHolder.Instance.WordsInNinja.StrWordsInContinueNinjaLogic[6] 
								+ (i + 1).ToString() 
								+ PublicHolder.Instance.WordsInNinja.StrWordsInContinueNinjaLogic[7];
						}
					}
				}
			}
			
			//比最佳超过百分之90了
			if(curScore < gd.myBestScore && curScore >= gd.myBestScore * 0.9)
				return PublicHolder.Instance.WordsInNinja.StrWordsInContinueNinjaLogic[4] + (gd.myBestScore - curScore + 1).ToString() + PublicHolder.Instance.WordsInNinja.StrWordsInContinueNinjaLogic[8];
			
			//还差多少米给自己最佳纪录
			if(CSNinja.singleNinja.theHornCD != null)
			{
				CSChangeBGCD tmpCBC = CSNinja.singleNinja.theHornCD.GetComponent<CSChangeBGCD>();
				
				// Distance left to the marker. With fDistance 500, flFixDis 1000 and flDistance
				// 1300, it is 500 - 300 = 200, so index 9 is used; zero or less gives index 10.
				int tmpVal = (int)(tmpCBC.fDistance - (CSNinja.singleNinja.flDistance - tmpCBC.flFixDis));
				
				if(tmpVal > 0)
					return PublicHolder.Instance.WordsInNinja.StrWordsInContinueNinjaLogic[4] + tmpVal.ToString() + PublicHolder.Instance.WordsInNinja.StrWordsInContinueNinjaLogic[9];
				else
					return PublicHolder.Instance.WordsInNinja.StrWordsInContinueNinjaLogic[10];
			}
			
			//差多米少排到那个好友的前面
			if(gd.AllFriends.ListAllFriend != null && gd.AllFriends.ListAllFriend.Count > 1 && curScore < (long)(ulong)gd.AllFriends.ListAllFriend[0].thisWeekHighScore)
			{
				CSGlobalData.FriendProperty tmpFp_self = gd.AllFriends.ListAllFriend.Find(delegate(CSGlobalData.FriendProperty obj) 
				{
					if(obj == null)
						return false;
					
					return obj.id == gd.myId;
				}) ;
				
				if(tmpFp_self != null)
				{
					// Only the nearest higher friend is considered: if that friend is more than
					// 10% ahead, the loop breaks and no friend hint is given.
					for(int i = tmpFp_self.Idx; i >= 0; i--)
					{
						//排序需要跳过自己
						if(curScore < (long)(ulong)gd.AllFriends.ListAllFriend[i].thisWeekHighScore
							&& gd.myId != gd.AllFriends.ListAllFriend[i].id) //处理同名用户排名异常问题
						{
							CSGlobalData.FriendProperty tmpFp = gd.AllFriends.ListAllFriend[i];
							if(tmpFp == null)
								continue;
							
							//如果少于十米排除挨着排
							if(curScore >= tmpFp.thisWeekHighScore * 0.9)
							{
								return PublicHolder.Instance.WordsInNinja.StrWordsInContinueNinjaLogic[4] 
									+ (tmpFp.thisWeekHighScore - curScore + 1).ToString()
									+ PublicHolder.Instance.WordsInNinja.StrWordsInContinueNinjaLogic[11] 
									+ tmpFp.nickname 
									+ " !";
							}
							
							//这里要break break
							break;
						}
					}
				}
			}
			
			return string.Empty;
		}catch(Exception)
		{
			return string.Empty;
		}
	}
	
	//when the jade is used,monetary continue 
	public void ShowLastContinueCharacter()
	{
		// Shows the money continue panel with fixed display texts and the character in use, then
		// restarts the countdown.
		PSTitle.DoAnim(2);
		
		TrMoneyContinue.gameObject.SetActive(true);
		
		STJadeSend.Text = "20";
		STMoneyCost.Text = "￥2.0";
		
		PSMoneyContinueHead.DoAnim(PublicHolder.Instance.GlobalData.ninjaInUse.Suffix);
		PSMoneyContinueWeapon.DoAnim(PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.weaponPictureID);
		
		//control count down
		StartCountDown(10);
	}
	
	/// <summary>
	/// Stops the countdown while the channel pay runs. The remove-then-add order keeps a single
	/// subscription.
	/// </summary>
	void ClickMoneyContinue()
	{	
		PublishChannelHandler.Singleton.EventPayNativeCallback -= HanlePayCallback;
		PublishChannelHandler.Singleton.EventPayNativeCallback += HanlePayCallback;
		
		CSCallBackEvent.singleCallBack.ShowWaitBuy();
		PublishChannelHandler.Singleton.DoResurrectionPay();
		
		isCountDown = false;
	}
	
	/// <summary>
	/// Re-enables buttons and unsubscribes, but defers the real handling to Update through the
	/// stored status and description.
	/// </summary>
	public void HanlePayCallback (CCChannelPayStatus payStatus, string descrp)
	{
		CSBtnManager.singleBtnManager.isBtnNotWork = false;
		
		PublishChannelHandler.Singleton.EventPayNativeCallback -= HanlePayCallback;
		
		PayStatus = payStatus;
		PayDescription = descrp;

		isHandlePayCallBack = true;
	}

	/// <summary>
	/// The countdown restarts from 10 for every status, then the status decides what happens.
	/// </summary>
	void LadeHanlePayCallback (CCChannelPayStatus payStatus, string descrp)
	{
		CSCallBackEvent.singleCallBack.HideWaitBuy();
		StartCountDown(10);
		
		switch (payStatus) 
		{
			case CCChannelPayStatus.PayStatus_PaySuccess:
			{
	            CSNinja.singleNinja.isContinueForCoin = false;
	            CSNinja.singleNinja.MoneyContinueCharacter();
				break;
			}
			
			case CCChannelPayStatus.PayStatus_ShowContinueWaitTips:
			{
                // Stops the countdown again, so the confirm dialog is not timed out.
                isCountDown = false;
                TrConfirmToBuy.gameObject.SetActive(true);
				break;
			}
			
			default:
			{
				CSReceiveRewardDialog.Instance.ShowReceivedWord(descrp, 2f);
				break;
			}
		}
	}

    /// <summary>
    /// Resubscribes before the validate call, since HanlePayCallback unsubscribed itself on the
    /// previous status.
    /// </summary>
    void ClickConfirmBuyContinue ()
    {
        PublishChannelHandler.Singleton.EventPayNativeCallback -= HanlePayCallback;
        PublishChannelHandler.Singleton.EventPayNativeCallback += HanlePayCallback;

        PublishChannelHandler.Singleton.continueValidateResurrectionPay();
    }

    /// <summary>
    /// Cancelling the confirm dialog gives up the continue, the same as the skip button.
    /// </summary>
    void ClickCancelBuyContinue ()
    {
        ClickSkipBtn();
    }

    /// <summary>
    /// Detaches the pay, network and bank handlers attached by this component, so no callback
    /// reaches it once it is destroyed.
    /// </summary>
    void OnDestroy ()
    {
        PublishChannelHandler.Singleton.EventPayNativeCallback -= HanlePayCallback;

        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= BeforeContinueCharacter;
        PublicHolder.Instance.NetworkCallback.Callback_PayContinueFee_Event -= OnPayContinueFee;
        PublicHolder.Instance.GlobalData.Bank.DelNotify(new CSGlobalData.BankSystem.NotifyMe(UpdateCoinNum));
        PublicHolder.Instance.GlobalData.Bank.DelNotify(new CSGlobalData.BankSystem.NotifyMe(UpdateJadeNum));
    }
}
