/*
 * Startup and main-menu logic for the player object. Start allocates per-run counters, attaches
 * props to animation bones, picks the dragon and ninja look from the selected ninja, and registers
 * bank and bonus notifications. It then loads the background, chooses between the tutorial and the
 * login popup, and uploads device log data. The rank and friend panels share flags:
 * UpdateRankCompetition and UpdateFriendList switch the visible list and fetch from the server at
 * most once per 20 seconds each. Network requests remove and re-add their handler before sending,
 * and each handler detaches itself when it runs.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ClientProvider;
using DataFormat;


public partial class CSNinja : MonoBehaviour
{
	//初始化
	void Start ()
	{		
		#region 初始化
		// Array lengths are fixed here, so any index used elsewhere must stay below them, for
		// example below 19 for itemAmount and itemTime.
		itemAmount = new byte[19];
		itemTime = new float[19];
		ControlID = new int[6];
		RunDistance = new int[7];
		DeathKind = new byte[6];
		buyAmount = new byte[7];
		getAmount = new byte[7];

		// Positions follow insertion order: index 0 is OpenRush and index 5 is Water.
		ListTreasureName = new List<TreasureName> ();
		ListTreasureName.Add (TreasureName.OpenRush);
		ListTreasureName.Add (TreasureName.Scroll);
		ListTreasureName.Add (TreasureName.Thunder);
		ListTreasureName.Add (TreasureName.Fire);
		ListTreasureName.Add (TreasureName.Wind);
		ListTreasureName.Add (TreasureName.Water);

		jumpCount = new MySecret.MyInt ();
		isUnattackable = new MySecret.MyBool ();
		
		//背景树枝
		TrLineNotSeen.localPosition = new Vector3 (PublicHolder.Instance.GlobalData.iLeftLimit - 46, TrLineNotSeen.localPosition.y, TrLineNotSeen.localPosition.z);

		// The stored previous-position values start equal to the current position rather than
		// zero.
		myTrans = this.transform;
		preYValue = myTrans.position.y;
		prePosX = myTrans.position.x;
		#endregion
		
		#region 忍者与道具初始化
		//头部道具
		ObjHead.transform.parent = NinjaAnim.GetBoneTransform ("head");
		
		//猴子初始化
		TrMonkeyCloud.parent = NinjaAnim.GetBoneTransform ("point");
		// Assigning a parent keeps the cloud's world position, so this 8-unit shift is applied in
		// world x after the reparent.
		TrMonkeyCloud.position += new Vector3 (8f, 0f, 0f);
		
		//兵器道具
		PSWeapon.transform.parent = NinjaAnim.GetBoneTransform ("sword");
		// These offsets and the angle are local to the sword bone, so they must be set after the
		// reparent above.
		PSWeapon.transform.localPosition = new Vector3 (-12f, -18f, 2f);
		PSWeapon.transform.localEulerAngles = new Vector3 (0, 0, 350f);
		
		//ObjHead
		ObjHead.transform.localPosition = new Vector3 (0, 10f, 0);
		
		//突击道具
		PSToiletPaper.transform.parent = NinjaAnim.GetBoneTransform ("body");
		PSToiletPaper.transform.localPosition = new Vector3 (-18f, 0, 2f);
		
		//初始动作
		NinjaAnim.animation.Play ("stand");
		#endregion
		
		#region 展示龙
		// Converts the DragonName enum value to an array index by subtracting one, so value 3
		// gives index 2; a value of 0 would give -1, which is clamped to the first entry.
		iDragonIndex = (int)PublicHolder.Instance.GlobalData.ninjaInUse.DragonName - 1;	
		if (iDragonIndex < 0) {
			iDragonIndex = 0;
		}

		// Transporter and AnimTransporter are read with the same index, so their entries must stay
		// paired per dragon.
		TrDragon = Transporter [iDragonIndex];
		DragonAnim = AnimTransporter [iDragonIndex];
		#endregion

		#region 根据忍者初始化
		//变身忍者
		ChangeNinjaOutLook ((int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName, true, PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex, false);
		
		// Records the ninja applied at startup, then passes that same ninja to HandleNinja.
		iPreContinueNinja = (int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName;

		PublicHolder.Instance.GlobalData.ninjaInUse.HandleNinja ((NinjaName)iPreContinueNinja);

		#endregion

		#region 场景初始化
		//场景点
		intSceneChoice = 1;
		
		// With iSceneNum 10, the background loaded below is "bg" + 12, that is "bg12".
		iSceneNum = 10;
		#endregion
		
		#region 银矿金矿
		//银矿或金矿
		PublicHolder.Instance.GlobalData.Bank.AddNotify (UpdateCoinNum);
		
		//玉矿
		PublicHolder.Instance.GlobalData.Bank.AddNotify (UpdateJadeNum);
		
		//获得奖励
		PublicHolder.Instance.GlobalData.CoinBonus.RegisterBonusOccurEvent (CoinBonusReward);
		
		#endregion

		// Runs after the bank notifications are registered, so coin and jade updates reach
		// UpdateCoinNum and UpdateJadeNum.
		InitialIIDCoin ();

		#region 设置雾化
		//雾化设置
		Shader.SetGlobalFloat ("_NotColor_Radius", 1f);
		// Both fog shader globals are set to 1 for every material that reads them.
		Shader.SetGlobalFloat ("_NotColor_GreyFactor", 1f);
		#endregion

		#region 背景
		// The loaded texture is copied with Instantiate before the source asset is unloaded, so
		// the material keeps a live copy in theGameBG.
		picGameBG = (Texture2D)Resources.Load ("bg" + (iSceneNum + 2).ToString (), typeof(Texture2D));
		theGameBG = (Texture2D)Instantiate (picGameBG);			
		//直接卸载资源
		Resources.UnloadAsset (picGameBG);
		GameBG.renderer.material.mainTexture = theGameBG;
		#endregion

		// listRankSpot and listRankReward are filled pairwise by index: rank spot 1 pairs with 10,
		// 5 with 5, and 10 with 3.
		listRankSpot = new List<int> ();
		listRankSpot.Add (1);
		listRankSpot.Add (5);
		listRankSpot.Add (10);

		listRankReward = new List<int> ();
		listRankReward.Add (10);
		listRankReward.Add (5);
		listRankReward.Add (3);		

		CSAudioControl.singleAudio.PlayMenuMusic ();

		// Both ninja lists start empty on each Start.
		listOfContinueNinja = new List<int> ();
		listOfOurCharacter = new List<int> ();

		#region 是否是第一次玩
		// The tutorial system must be initialised before ListOfTutorials[0] is read on the next
		// line.
		PublicHolder.Instance.GlobalData.Tutorial.InitTutorialSystem ();		
		SelectedTP = PublicHolder.Instance.GlobalData.Tutorial.ListOfTutorials [0];		
		// Any state of the first tutorial other than Passed counts as a first play.
		isFirstPlayGame = SelectedTP.State == TutorialState.Passed ? false : true;


		if (isFirstPlayGame) {
			// On first play, tutorial 0 is reported to the server and log activation is sent
			// before the tutorial run starts.
			PublicHolder.Instance.GlobalData.client.PassTutorial (PublicHolder.Instance.GlobalData.myId, 0, false);
			PublicHolder.Instance.GlobalData.client.SetLogActivation (PublicHolder.Instance.GlobalData.myId, false);
			// Hides the main menu and starts gameplay directly in Tutorial mode, skipping the
			// login popup.
			AutoStartTutorialMode ();
		} else {
			//如果第一次退出程序,而不是通过教程模式退出程序，那么该教程状态被强制设置为通过
			if (SelectedTP.State == TutorialState.NotPassed) {
				SelectedTP.State = TutorialState.Passed;							
				PublicHolder.Instance.GlobalData.client.PassTutorial (PublicHolder.Instance.GlobalData.myId, 0, false);
			}
			CSAudioControl.singleAudio.PlayMenuMusic ();
			//点击登录页面
			ShowLoadingPopUp ();
		}
		#endregion

		PublicHolder.Instance.GlobalData.dragonHandler.HandleDragon (DragonName.Phenix);

		UpdateMenu1View ();
		
		#region 手机日志上传
		{
			CSGlobalData theGlobalData = PublicHolder.Instance.GlobalData;
			PublishChannelHandler.Singleton.CheckIOSLocalIAPHistory ();
			// Device model and OS strings are cut to 20 characters, so a 25-character model keeps
			// only its first 20.
			string strDevsModel = theGlobalData.DeviceModel.Length > 20 ? theGlobalData.DeviceModel.Substring (0, 20) : theGlobalData.DeviceModel;
			string strOsVer = theGlobalData.OperatingSystem.Length > 20 ? theGlobalData.OperatingSystem.Substring (0, 20) : theGlobalData.OperatingSystem;
			// isRoot is 1 when the channel handler reports a rooted device and 0 otherwise.
			byte isRoot = new byte ();

			isRoot = 0;
			if (PublishChannelHandler.Singleton.isDeviceRooted) {
				isRoot = 1;
			}
			#region 终端，应用数据上传
			// A single call uploads the device model, screen size, truncated OS version, device
			// info, channel, app version and root flag for this player id.
			theGlobalData.client.UpdateLogInfo (theGlobalData.myId,
                                           "203.0.113.1",
                                           strDevsModel,
                                           theGlobalData.ScreenHeight,
                                           theGlobalData.ScreenWeight,
                                           1, /* self brand || 1 ,apple or 2,Google*/
                                           strOsVer,
                                           "00:00:00",
                                           theGlobalData.DeviceInfo,
                                           86,
                                           theGlobalData.GetAppChannel (),
                                           theGlobalData.Version, string.Empty, 0, isRoot, false);
			#endregion
			// The login log is sent after the device info upload in the same block.
			theGlobalData.client.SetLogLogin (theGlobalData.myId, false);
		}
		#endregion

		//从第三方获得好友信息
		if (PublicHolder.Instance.GlobalData.mySnType == 1 || PublicHolder.Instance.GlobalData.mySnType == 2) {
			// For social-network types 1 and 2, friends are synced only when the current channel
			// is this specific channel type; any other type syncs through the channel when it is a
			// ChannelSocial.
			if (PublishChannelHandler.Singleton.Channel.ChannelType == PublishChannelTypes.Channel_Yixin) {
				ChannelYixin lY_Channel = PublishChannelHandler.Singleton.Channel as ChannelYixin;
				if (null != lY_Channel) {
					lY_Channel.SyncFriendFromYixin ();
				}
			}
		} else {
			var lo_ChannelSocial = PublishChannelHandler.Singleton.Channel as ChannelSocial;
			if (null != lo_ChannelSocial) {
				lo_ChannelSocial.SyncFriendFromChannel ();
			}
		}

		// Seeds the badge with the current message count; OnMsgReady, subscribed below, keeps it
		// current afterwards.
		CCMsgNum.HintBadgeNum = PublicHolder.Instance.GlobalData.MsgSystem.Count;
		TrShareBtn.gameObject.SetActive (true);

		PublicHolder.Instance.GlobalData.MsgReadyEvent += OnMsgReady;

		PublicHolder.Instance.GlobalData.Logger (" R    my id is " + PublicHolder.Instance.GlobalData.myId.ToString (), true);

		Vector3 testVector = new Vector3 (50f, 30f, 10);
		Vector3 testNorVector = Vector3.zero;
		testNorVector = testVector.normalized;
		PublicHolder.Instance.GlobalData.Logger (" nor x "+testNorVector.x.ToString()+" nor y is "+testNorVector.y.ToString(),true);
		PublicHolder.Instance.GlobalData.Logger ("1 nor x "+testVector.x.ToString()+" nor y is "+testVector.y.ToString(),true);
	}

	private void nor(Vector3 _v3) {
		_v3 = _v3.normalized;
		PublicHolder.Instance.GlobalData.Logger (" nor x "+_v3.x.ToString()+" nor y is "+_v3.y.ToString(),true);
	}

	private void Nor(Vector3 _v3) {
		PublicHolder.Instance.GlobalData.Logger("before Nor x "+_v3.x.ToString()+" Nor y is "+_v3.y.ToString(),true);
		_v3.Normalize ();
		PublicHolder.Instance.GlobalData.Logger (" Nor x "+_v3.x.ToString()+" Nor y is "+_v3.y.ToString(),true);
	}

	/// <summary>
	/// Called through MsgReadyEvent; it only refreshes the badge count.
	/// </summary>
	private void OnMsgReady(){
		CCMsgNum.HintBadgeNum = PublicHolder.Instance.GlobalData.MsgSystem.Count;
		
	}

	/// <summary>
	/// The broadcast flag is cleared before spawning, so each broadcast creates one object, and any
	/// earlier broadcast object is destroyed first.
	/// </summary>
	public void UpdateMsgNum () {
		if (PublicHolder.Instance.GlobalData.MsgSystem.IsBroadCast) {
			PublicHolder.Instance.GlobalData.MsgSystem.IsBroadCast = false;
			if (null != this.theBroadCast) {
				Destroy (this.theBroadCast);
			}
			
			this.theBroadCast = (GameObject)Instantiate (this.ObjBroadCast);
		}

		CCMsgNum.HintBadgeNum = PublicHolder.Instance.GlobalData.MsgSystem.Count;
	}

	/// <summary>
	/// A null or empty URL does nothing; the title is only applied when isCustomerService is true.
	/// </summary>
	public void ShowOnlineNotice (string _url, bool isCustomerService = false, string _title = "")
	{
		if (!string.IsNullOrEmpty (_url)) {
			GameObject _go = (GameObject)Instantiate (ObjOnlineNotice);

			if (isCustomerService) {
				_go.GetComponent<CSOnlineNotice> ().isCustomerService = true;
				_go.GetComponent<CSOnlineNotice> ().title = _title;
			}

			_go.GetComponent<CSOnlineNotice> ().isSystemLoading = false;

			_go.GetComponent<CSOnlineNotice> ().UrlOnGame = _url;
		}
	}

	/// <summary>
	/// Hides the menu root, sets the global mode to Tutorial, and hands control to the button
	/// manager's GamePlay.
	/// </summary>
	private void AutoStartTutorialMode ()
	{
		csBtnManager.TrMenu_1D.parent.gameObject.SetActive (false);

		PublicHolder.Instance.GlobalData.theGameMode = GameMode.Tutorial;
		
		isTutorialNotControl = true;
		isFreeMove = false;

		//教程模式不允许商店界面消失
		iTryTutorialNum = 0;

		csBtnManager.GamePlay ();
	}

	/// <summary>
	/// Does nothing unless the friend list is visible; it sorts, rearranges, binds the list, and
	/// forces a redraw 0.1 seconds later.
	/// </summary>
	public void InitialFriendRankView ()
	{
		if (SLFriendsList.gameObject.activeInHierarchy) {
			PublicHolder.Instance.GlobalData.AllFriends.Sort (false);
			PublicHolder.Instance.GlobalData.AllFriends.Rerange ();
			SLFriendsList.SetDataSource<CSGlobalData.FriendProperty> (PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend);
			SLFriendsList.MakeDirty ();

			//延迟强制更新列表
			Invoke ("ForceUpdateFriendList", 0.1f);
		}
	}
	
	void ForceUpdateFriendList ()
	{
		SLFriendsList.ForceUpdate ();
	}
	
	/// <summary>
	/// Setting isBonus makes UpdateRankCompetition return early while the reward board is shown.
	/// </summary>
	private void ShowRankRewardBoard (bool _isWithBoard = true)
	{
		this.isBonus = true;
		GameObject _go = (GameObject)Instantiate (ObjRankBonus);
		
		_go.GetComponent<CSRankBonus> ().ShowRankBonus (PublicHolder.Instance.GlobalData.iCurRank, _isWithBoard);
	}

	public void ReadCompetitionReward ()
	{
		// Removing the handler before adding it keeps exactly one subscription when this method is
		// called repeatedly.
		PublicHolder.Instance.NetworkCallback.Callback_ReadCompetitionReward_Event -= OnReadCompetitionReward;
		PublicHolder.Instance.NetworkCallback.Callback_ReadCompetitionReward_Event += OnReadCompetitionReward;
		//提交状态过程中，显示Loading页面
		CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
		PublicHolder.Instance.GlobalData.client.ReadCompetitionReward (PublicHolder.Instance.GlobalData.myId, true);
	}

	/// <summary>
	/// Hides the wait circle and detaches itself first, so both happen even when the table is empty
	/// or the request fails.
	/// </summary>
	private void OnReadCompetitionReward (bool isSuccess, DataFormat.Table tab)
	{
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		PublicHolder.Instance.NetworkCallback.Callback_ReadCompetitionReward_Event -= OnReadCompetitionReward;

		PublicHolder.Instance.GlobalData.GetCompetitionStatusFromServer ();

		if (isSuccess && null != tab) {
			// An empty result only sets isStartGetRankList and leaves the reward list untouched.
			if (tab.Value.Count <= 0) {
				isStartGetRankList = true;
				return;
			}


			PublicHolder.Instance.GlobalData.AllCompetitionsRewards.Clear ();

			// A single-column result holds only the player's rank. The server value is 1-based and
			// is stored 0-based, so "3" becomes 2. Unparsable text falls back to iMaxRankListCount
			// unchanged.
			if (tab.FieldCount <= 1) {
				int _rank = PublicHolder.Instance.GlobalData.iMaxRankListCount;

				if (!int.TryParse (tab.Value [0] [0], out _rank)) {
					_rank = PublicHolder.Instance.GlobalData.iMaxRankListCount;
				} else {
					_rank--;
				}

				//没有竞技场奖励
				PublicHolder.Instance.GlobalData.mCurRank = _rank^PublicHolder.Instance.GlobalData.myintSecretor;
				PublicHolder.Instance.GlobalData.isShowRankRewardWithoutBoard = true;
			} else {
				//只为自己填充数据
				for (int i = 0; i < tab.Value.Count; i++) {
					uint _id = 0;
					if (!uint.TryParse (tab.Value [i] [0], out _id)) {
						continue;
					}

					string _nickName;
					if (i == 0) {
						_nickName = PublicHolder.Instance.GlobalData.myNickName;
					} else {
						_nickName = tab.Value [i] [1].Trim ();
						if (string.IsNullOrEmpty (_nickName)) {
							_nickName = "Player";
						}
					}

					uint _fame;
					if (i == 0) {
						_fame = PublicHolder.Instance.GlobalData.Title.Fame;
					} else {
						if (!uint.TryParse (tab.Value [i] [2], out _fame)) {
							_fame = 0;
						}
					}

					// Score is always 0 for reward entries; this table has no score column, so
					// level sits at column 3.
					uint _score = 0;
					uint _level;

					if (!uint.TryParse (tab.Value [i] [3], out _level)) {
						_level = 0;
					}

					NinjaName _theNinjaName;
					int _ninja;
					// The ninja index must lie in [0, NinjaKind), otherwise XiaoHei is used; a
					// ninja level of 0 also forces XiaoHei.
					if (int.TryParse (tab.Value [i] [4], out _ninja)
						&& _ninja >= 0 && _ninja < PublicHolder.Instance.GlobalData.NinjaKind) {
						_theNinjaName = (NinjaName)_ninja;
					} else {
						_theNinjaName = NinjaName.XiaoHei;
					}

					byte _ninjaLevel;
					if (!byte.TryParse (tab.Value [i] [5], out _ninjaLevel)) {
						_ninjaLevel = 0;
					}
					if (_ninjaLevel <= 0) {
						_theNinjaName = NinjaName.XiaoHei;
					}

					// Starts from the default weapon. It takes the column value only when
					// IsWeaponIDCorrect accepts it, and reverts to the default when the skin
					// weapon level is 0 or below.
					int _weapon = PublicHolder.Instance.GlobalData.weaponTemp_Default.id;
					int _weaponId;
					if (int.TryParse (tab.Value [i] [6], out _weaponId)
						&& PublicHolder.Instance.GlobalData.IsWeaponIDCorrect (_weaponId)) {
						_weapon = _weaponId;
					}
					
					int _skinWeaponLevel;
					if (!int.TryParse (tab.Value [i] [7], out _skinWeaponLevel)) {
						_skinWeaponLevel = 0;
					}
					if (_skinWeaponLevel <= 0) {
						_weapon = PublicHolder.Instance.GlobalData.weaponTemp_Default.id;
					}

					DragonName _theDragonName;
					int _dragonName;
					if (!int.TryParse (tab.Value [i] [8], out _dragonName)) {
						_dragonName = 0;
					}
					// The column is 0-based and is stored as enum value + 1, so 2 becomes
					// DragonName value 3. Values at or above DragonKind - 1 give Nothing.
					if (_dragonName >= 0 && _dragonName < PublicHolder.Instance.GlobalData.DragonKind - 1) {
						_theDragonName = (DragonName)(_dragonName + 1);
					} else {
						_theDragonName = DragonName.Nothing;
					}

					byte _dragonLevel;
					if (!byte.TryParse (tab.Value [i] [9], out _dragonLevel)) {
						_dragonLevel = 0;
					}
					// Dragon level 0 means no dragon; otherwise the level is stored 0-based, so 1
					// becomes 0.
					if (_dragonLevel <= 0) {
						_theDragonName = DragonName.Nothing;
					} else {
						_dragonLevel--;
					}
					
					byte _titleKind;
					if (!byte.TryParse (tab.Value [i] [10], out _titleKind)) {
						_titleKind = 0;
					}

					// Villa data is read from columns 13 and 14; columns 11 and 12 are not read
					// here.
					byte _villaName;
					if (!byte.TryParse (tab.Value [i] [13], out _villaName)) {
						_villaName = 0;
					}

					byte _villaPos;
					if (!byte.TryParse (tab.Value [i] [14], out _villaPos)) {
						_villaPos = 0;
					}

					PublicHolder.Instance.GlobalData.AllCompetitionsRewards.AddCompetitionProperty (_id, _nickName, _score, _level, _theNinjaName, _ninjaLevel, _weapon, _skinWeaponLevel, _fame, (TitleName)_titleKind, _theDragonName, _dragonLevel, _villaName, _villaPos);
				}

				// The reward list is re-ranked with true, while the competitor list later uses
				// false.
				PublicHolder.Instance.GlobalData.AllCompetitionsRewards.ResetAllRank (true);

				PublicHolder.Instance.GlobalData.isShowRankRewardWithBoard = true;
				
				// isShowRankRewardWithBoard is set for multi-row results, and
				// isShowRankRewardWithoutBoard for the single-rank case above.
				isReadCompetitionReward = true;
			}
		}
	}

	/// <summary>
	/// If the heartbeat fails, the handler waits for NetStatusChangedEvent after EnableServer;
	/// otherwise it proceeds immediately as if the connection succeeded.
	/// </summary>
	private void GetRankListFromServer ()
	{
		//判断
		if (!PublicHolder.Instance.GlobalData.client.HeartBeat ()) {
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnGetRankListFromServer;
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnGetRankListFromServer;
			//提交状态过程中，显示Loading页面
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			//判断
			PublicHolder.Instance.GlobalData.EnableServer (false);
		} else {
			OnGetRankListFromServer (true);
		}
	}
	
	private void OnGetRankListFromServer (bool isSuccess)
	{
		// Detaches first, so a later status change does not retrigger a fetch.
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnGetRankListFromServer;
		
		//隐藏loading
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		
		// Only on success does it show the wait circle again and request competitor info; on
		// failure the chain stops here.
		if (isSuccess) {
			//提交状态过程中，显示Loading页面
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			
			PublicHolder.Instance.NetworkCallback.Callback_GetCompetitorInfo_Event -= OnGetCompetitorInfo;
			PublicHolder.Instance.NetworkCallback.Callback_GetCompetitorInfo_Event += OnGetCompetitorInfo;
			PublicHolder.Instance.GlobalData.client.GetCompetitorInfo (PublicHolder.Instance.GlobalData.myId, true);
		}
	}
	
	private void OnGetCompetitorInfo (bool isSuccess, DataFormat.Table tab)
	{
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;

		PublicHolder.Instance.NetworkCallback.Callback_GetCompetitorInfo_Event -= OnGetCompetitorInfo;
		if (isSuccess && null != tab) {
			PublicHolder.Instance.GlobalData.AllCompetitions.Clear ();
			
			// Two or fewer fields means no ranking: row 0 holds a state and a number of seconds.
			// For states 2 and 3, the seconds set the next opening time; for example, 3600 means
			// one hour from now, and negative values clamp to now.
			if (tab.FieldCount <= 2) {             //没有竞技场排名
				try {
					int _state = 0;

					if (!int.TryParse (tab.Value [0] [0], out _state)) {
						_state = 0;
					}

					if (_state == 2 || _state == 3) {
						int _closeTime = 0;
						if (!int.TryParse (tab.Value [0] [1], out _closeTime)) {
							_closeTime = 0;
						}

						if (_closeTime < 0) {
							_closeTime = 0;
						}
						PublicHolder.Instance.GlobalData.NextOpenCompetitionTime = DateTime.Now.AddSeconds (_closeTime);
					} else {
						PublicHolder.Instance.GlobalData.Logger ("istate is " + _state.ToString (), false);
					}

					InitialRankList ();
					//如果未达到开始时间，则锁住滚动条
					if (PublicHolder.Instance.GlobalData.NextOpenCompetitionTime > DateTime.Now) {
						//把倒计时界面开启
						TrRankBonusCD.gameObject.SetActive (true);
					}
				} catch (Exception em) {
					// Any exception while parsing this short form is logged, and the list is not
					// initialised.
					PublicHolder.Instance.GlobalData.Logger ("OnGetCompetitorInfo except here:" + em.Message, false);
				}
			} else {
				for (int i = 0; i < tab.Value.Count; i++) {
					uint _id = 0;
					if (!uint.TryParse (tab.Value [i] [0], out _id)) {
						continue;
					}

					//一般就第一次登录时会进来
					if (_id == PublicHolder.Instance.GlobalData.myId) {

						byte _pool = 0;
						// The pool is read only from the player's own row and only when the table
						// has more than 12 fields. A value of 0, a value above PoolKind, or
						// unparsable text becomes 1, and it is stored 0-based, so 3 becomes
						// PoolType index 2.
						if (tab.FieldCount > 12) {
							if (!byte.TryParse (tab.Value[i][12], out _pool)) {
								_pool = 0;
							}
						}

						if (_pool <= 0 || _pool > PublicHolder.Instance.GlobalData.PoolKind) {
							_pool = 1;
						}

						PublicHolder.Instance.GlobalData.thePoolType = (PoolType)(_pool - 1);
					}
										
					// Competitor rows are shifted one column right of the reward rows because
					// column 3 holds the score.
					string _nickName = tab.Value[i][1].Trim();
					if (string.IsNullOrEmpty(_nickName)) {
						_nickName = "Player";
					}
					
					uint _fame;
					if (!uint.TryParse (tab.Value [i] [2], out _fame)) {
						_fame = 0;
					}

					uint _score;
					if (!uint.TryParse (tab.Value [i] [3], out _score)) {
						_score = 0;
					}

					uint _level;
					if (!uint.TryParse (tab.Value [i] [4], out _level)) {
						_level = 0;
					}
					
					NinjaName _theNinjaName;
					int _ninja;
					if (int.TryParse (tab.Value [i] [5], out _ninja)
						&& _ninja >= 0 && _ninja < PublicHolder.Instance.GlobalData.NinjaKind) {
						_theNinjaName = (NinjaName)_ninja;
					} else {
						_theNinjaName = NinjaName.XiaoHei;
					}

					byte _ninjaLevel;
					if (!byte.TryParse (tab.Value [i] [6], out _ninjaLevel)) {
						_ninjaLevel = 0;
					}
					if (_ninjaLevel <= 0) {
						_theNinjaName = NinjaName.XiaoHei;
					}
					
					int _weapon = PublicHolder.Instance.GlobalData.weaponTemp_Default.id;
					int _weaponId;
					if (int.TryParse (tab.Value [i] [7], out _weaponId)
						&& PublicHolder.Instance.GlobalData.IsWeaponIDCorrect (_weaponId)) {
						_weapon = _weaponId;
					}
					
					int _skinWeaponLevel;
					if (!int.TryParse (tab.Value [i] [8], out _skinWeaponLevel)) {
						_skinWeaponLevel = 0;
					}
					if (_skinWeaponLevel <= 0) {
						_weapon = PublicHolder.Instance.GlobalData.weaponTemp_Default.id;
					}
					
					DragonName _theDragonName;
					int _dragonName;
					if (!int.TryParse (tab.Value [i] [9], out _dragonName)) {
						_dragonName = 0;
					}
					if (_dragonName >= 0 && _dragonName < PublicHolder.Instance.GlobalData.DragonKind - 1) {
						_theDragonName = (DragonName)(_dragonName + 1);
					} else {
						_theDragonName = DragonName.Nothing;
					}
					
					byte _dragonLevel;
					if (!byte.TryParse (tab.Value [i] [10], out _dragonLevel)) {
						_dragonLevel = 0;
					}
					if (_dragonLevel <= 0) {
						_theDragonName = DragonName.Nothing;
					} else {
						_dragonLevel--;
					}
										
					byte _titleKind;
					if (!byte.TryParse (tab.Value [i] [11], out _titleKind)) {
						_titleKind = 0;
					}

					byte _villaName;
					if (!byte.TryParse (tab.Value [i] [14], out _villaName)) {
						_villaName = 0;
					}

					byte _villaPos;
					if (!byte.TryParse (tab.Value [i] [15], out _villaPos)) {
						_villaPos = 0;
					}

					PublicHolder.Instance.GlobalData.AllCompetitions.AddCompetitionProperty (_id, _nickName, _score, _level, _theNinjaName, _ninjaLevel, _weapon, _skinWeaponLevel, _fame, (TitleName)_titleKind, _theDragonName, _dragonLevel, _villaName, _villaPos);
				}
				// Ranks are recomputed before InitialRankList sorts and binds the list.
				PublicHolder.Instance.GlobalData.AllCompetitions.ResetAllRank (false);
				
				InitialRankList ();
				//如果未达到开始时间，则锁住滚动条
				if (PublicHolder.Instance.GlobalData.NextOpenCompetitionTime > DateTime.Now) {
					//把倒计时界面开启
					this.TrRankBonusCD.gameObject.SetActive (true);
				}
			}
		} else {              //没有获取到服务器信息都会到这里面来
			PublicHolder.Instance.GlobalData.Logger (" on get competition info fail", true);
		}
	}
	
	/// <summary>
	/// The pool logo and name are set even when the rank list is hidden; the rest needs SLRankList
	/// active.
	/// </summary>
	public void InitialRankList ()
	{		
		#region 设置汪汪的image段位image
		this.PSPoolLogo.DoAnim ((int)PublicHolder.Instance.GlobalData.thePoolType);
		#endregion

		STPoolName.Text = PublicHolder.Instance.GlobalData.PoolName [(int)PublicHolder.Instance.GlobalData.thePoolType] + PublicHolder.Instance.WordsInNinja.StrWordsInNinja [0];

		if (!SLRankList.gameObject.activeInHierarchy)
			return;


		// Before the competition opens the list is hidden; otherwise it is sorted and bound. In
		// both branches an active theBlack fades to alpha 0 over 0.2 seconds and then calls
		// BlackATo0.
		if (PublicHolder.Instance.GlobalData.NextOpenCompetitionTime > DateTime.Now) {
			SLRankList.gameObject.SetActive (false);
			if (theBlack.activeInHierarchy) {				
				iTween.Stop (theBlack);
				iTween.ColorTo (theBlack, iTween.Hash ("a", 0, "time", 0.2f, "oncomplete", "BlackATo0", "oncompletetarget", this.gameObject));
			}					
		} else {		
			PublicHolder.Instance.GlobalData.AllCompetitions.Sort (true, true);
			SLRankList.SetDataSource<CSGlobalData.CompetitionProperty> (PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition);
			//强制更新列表
			SLRankList.ForceUpdate ();
			if (theBlack.activeInHierarchy) {				
				iTween.Stop (theBlack);
				iTween.ColorTo (theBlack, iTween.Hash ("a", 0, "time", 0.2f, "oncomplete", "BlackATo0", "oncompletetarget", this.gameObject));
			}						
		}
		//延迟强制更新列表
		Invoke ("ShowRankList", 0.1f);

		// isShowNewRank is handled once. If reward entries exist and this is not a weekly new
		// rank, the method returns early and skips the time-limit gift check below.
		if (isShowNewRank) {


			isShowNewRank = false;
			if (PublicHolder.Instance.GlobalData.AllCompetitionsRewards.ListAllCompetition.Count > 0 && this.isWeekNewRank == false) {
				if (PublicHolder.Instance.GlobalData.isLevelUnlockExam) {
					this.csBtnManager.ClickOpenMenuTitle ();
				}
				return;
			}

			// Buttons stay locked until ShowNewRank runs 1 second later and unlocks them. If
			// isWeekNewRank is false here, nothing in this method unlocks them.
			csBtnManager.isBtnNotWork = true;
			//so show the new rank 
			if (this.isWeekNewRank) {
				Invoke ("ShowNewRank", 1);
				this.isWeekNewRank = false;
			}
		}

		if (PublicHolder.Instance.GlobalData.isLevelUnlockExam) {
			this.csBtnManager.ClickOpenMenuTitle ();
		}

		if (this.isSyncTimeGift) {
			ClickTimeLimitGift ();
		}
	}

	/// <summary>
	/// Runs 0.1 seconds after InitialRankList so the list has been bound before scrolling to
	/// iCurRank.
	/// </summary>
	private void ShowRankList ()
	{
		if (SLRankList.gameObject.activeInHierarchy) {
			SLRankList.ScrollTo (PublicHolder.Instance.GlobalData.iCurRank, false);
		}
	}

	public void InitLevelUnlockExam ()
	{
		Instantiate (ObjLevelUnlockExam);
	}

	private void ShowNewRank ()
	{
		Instantiate (ObjNewRankStart);

		csBtnManager.isBtnNotWork = false;
	}

	/// <summary>
	/// Ignored while buttons are locked. The first call, or the first call after the 20-second
	/// timer, fetches from the server; calls in between only rebind local data.
	/// </summary>
	public void UpdateFriendList ()
	{
		if (csBtnManager.isBtnNotWork)
			return;

		ShowMenuUpBtns (1);
		
		SLRankList.gameObject.SetActive (false);
		SLFriendsList.gameObject.SetActive (true);
	
		if (!this.hasInitFriendList) {
			this.hasInitFriendList = true;
			//添加条件，20s内只能刷新一次
			Invoke ("EnableFriendList", 20);
			GetFriendInfo ();			
		} else {
			InitialFriendRankView ();
		}

		//隐藏这个好友界面，倒计时上下层可能会冲突
		TrRankBonusCD.gameObject.SetActive (false);
	}

	private void EnableFriendList()
	{
		this.hasInitFriendList = false;
	}

	private void GetFriendInfo ()
	{
		PublicHolder.Instance.GlobalData.GetFriendInfoFromServer ();
	}
	
	//点击了排行榜或好友列表按钮,_idx取值范围: 0,1,2
	private void ShowMenuUpBtns (int _idx)
	{
		int _idtmp = _idx;
		if (_idtmp > 1) {
			_idtmp = 0;
		}
		
		for (int i = 0; i < BtnEnables.Length; i++) {
			BtnEnables [i].localScale = Vector3.one * ((i == _idtmp) ? 1 : 0);
			BtnDisables [i].localScale = Vector3.one * ((i != _idtmp) ? 1 : 0);
			if (i == _idtmp) {
				STBtnStates [i].FontColor = Color.black;
			} else {
				STBtnStates [i].FontColor = new Color (0.72f, 0.72f, 0.72f, 1);
			}
		}
		if (_idx == 2) {
			BtnEnables [1].localScale = Vector3.zero;
			BtnDisables [1].localScale = Vector3.zero;
		}
	}

	/// <summary>
	/// Does nothing until GenerateNewWeaponGuide has created the guide object.
	/// </summary>
	public void ShowNewWeaponGuide (Transform _Trans, int _step)
	{
		if (null != theNewWeaponGuide) {
			theNewWeaponGuide.GetComponent<CSWeaponGuide> ().ShowNewWeaponGuideWithStep (_Trans, _step);
		}
	}

	/// <summary>
	/// Creates the guide once, and only while isNewWeaponGuide is set.
	/// </summary>
	public void GenerateNewWeaponGuide ()
	{
		if (PublicHolder.Instance.GlobalData.isNewWeaponGuide) {
			if (null == theNewWeaponGuide) {
				theNewWeaponGuide = (GameObject)Instantiate (ObjNewWeaponGuide);
			}
		}
	}

	//runtime refresh
	public void UpdateRankCompetition ()
	{
		// Returns early while a rank reward board opened by ShowRankRewardBoard is active.
		if (this.isBonus)		//如果正在领取奖励，则不更新
			return;
		
		// The reward object is reparented to the main camera at z 50 on every call, while the
		// finish object is placed only when it is first created.
		if (PublicHolder.Instance.GlobalData.isNewWeaponGuide) {
			if (null == theNewWeaponReward) {
				theNewWeaponReward = (GameObject)Instantiate (ObjNewWeaponReward);
			}
			theNewWeaponReward.transform.parent = UnityEngine.Camera.mainCamera.transform;
			theNewWeaponReward.transform.localPosition = new Vector3 (0, 0, 50);
		} else if (PublicHolder.Instance.GlobalData.isNewWeaponFinish) {
			if (null == theNewWeaponFinish) {
				theNewWeaponFinish = (GameObject)Instantiate (ObjNewWeaponFinish);
				theNewWeaponFinish.transform.parent = UnityEngine.Camera.mainCamera.transform;
				theNewWeaponFinish.transform.localPosition = new Vector3 (0, 0, 50);
			}
		}
		
		SLFriendsList.gameObject.SetActive (false);
		SLRankList.gameObject.SetActive (true);
		ShowMenuUpBtns (0);

		// Before the competition opens, only the countdown is shown and the method returns without
		// fetching.
		if (PublicHolder.Instance.GlobalData.NextOpenCompetitionTime > DateTime.Now) {
			TrRankBonusCD.gameObject.SetActive (true);
			TrRankNextBonus.gameObject.SetActive (false);
			SLRankList.gameObject.SetActive (false);
			return;
		}

		TrRankBonusCD.gameObject.SetActive (false);
		TrRankNextBonus.gameObject.SetActive (true);

		csBtnManager.isBtnNotWork = false;

		//容错机制，万一没有数据，重新取
		if (PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition.Count <= 0) {
			// An empty competition list clears the throttle flag, so a fetch happens now even
			// inside the 20-second window.
			this.hasInitRankList = false;
		}

		// The first call fetches and arms a 20-second timer; later calls inside that window only
		// rebuild the view from cached data.
		if (!hasInitRankList) {
			this.hasInitRankList = true;

			STFriend.renderer.enabled = true;
			GetRankListFromServer ();	
			//添加条件，20s内只能刷新一次
			Invoke ("EnableUpdateRankCompetition", 20);
		} else {
			InitialRankList ();
		}
	}

	/// <summary>
	/// Invoked by the 20-second timer to allow the next server fetch.
	/// </summary>
	private void EnableUpdateRankCompetition()
	{		
		this.hasInitRankList = false;
	}
}
