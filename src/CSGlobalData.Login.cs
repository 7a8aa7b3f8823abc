/*
 * Runs the client's login and startup sync, plus on-demand refreshes. EnableServer restarts the
 * connection, and OnConnectStatusChanged then calls PrepareToLoad. That checks the social account,
 * and if needed a guest account by device, before moving through PlayerLoginEntry, OnPlayerLogin,
 * OnInitSystem and OnGetFriendInfo to a final message read. Each step removes and re-adds its
 * handler on the shared network callback hub before sending its request, and the handler
 * unsubscribes itself on arrival. The mIsSystemLoading flag set by EnableServer decides whether a
 * step continues the chain or stops after its own work. Energy, friend and activity refreshes call
 * EnableServer(false) when the heartbeat fails, so a reconnect only re-runs their own request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Globalization;
using ClientProvider;
using DataFormat;

public partial class CSGlobalData : MonoBehaviour {
	/// <summary>
    /// 如果是从砖石购买，则调用服务器的获取数据
    /// </summary>
    private void  OnGetBankInfo(bool isSuccess, Table tab) {
        // Hiding the wait circle and unsubscribing first makes this a one-shot handler: every
        // later bank request has to subscribe again, and a stale subscription can't fire twice.
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_GetBankInfo_Event -= OnGetBankInfo;
        if(isSuccess && tab != null && tab.Value != null && tab.Value.Count > 0) {
            // Only the first row is used; its first two columns refill the bank, with the third
            // argument passed as true.
            Bank.Reset(tab.Value[0][0], tab.Value[0][1], true);
            // The jade reward columns are optional, so they are read only when the table has more
            // than three fields; shorter replies update the bank alone.
            if(tab.FieldCount>3) {
                // The reward system is created lazily on the first reply that carries the columns
                // and is reset in place afterwards, so other holders of the reference keep seeing
                // current values.
                if( PurchasedJadeRewards== null) {
                    PurchasedJadeRewards = new PurchasedJadeRewardSystem(tab.Value[0][2], tab.Value[0][3]);
                }
                else {
                    PurchasedJadeRewards.ResetTotalJadeAndAcceptTag(tab.Value[0][2], tab.Value[0][3]);
                }
            }
            // The ninja singleton may not exist yet, which is why this is null-checked before its
            // pending bank sync is cancelled.
            if (CSNinja.singleNinja!=null)
            {
            	//cancel the sync bank wait logic
                CSNinja.singleNinja.CancelRealSyncBankInfo();
            }
        }else {
            Logger("Get Bank Info Failed!", true);
        }
    }

    
	/// <summary>
    /// 发送一个SyncEnergy的信息过去，服务器根据上次的同步时间，将这段时间内的体力恢复值计算出来
	/// 如果无网络，则进行服务器连接
    /// </summary>
    public void  SyncEnergy() {
        // A failed heartbeat means the request can't go out now, so the handler is parked on the
        // connection-status event and fires once the reconnect finishes.
        if(!client.HeartBeat()) {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnSyncEnergy;
            // Removing before adding keeps exactly one subscription even if SyncEnergy is called
            // repeatedly while offline.
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnSyncEnergy;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            // Passing false keeps mIsSystemLoading off, so the reconnect does not restart the full
            // login chain in OnConnectStatusChanged.
            EnableServer(false);
            return;
        }else {
        	OnSyncEnergy(true);
        }
    }

    /// <summary>
    /// Reached either directly from SyncEnergy with true or from the status event after a reconnect
    /// attempt; on false nothing is requested and the wait circle stays hidden.
    /// </summary>
    private void  OnSyncEnergy(bool isSuccess) {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnSyncEnergy;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if(isSuccess) {
            PublicHolder.Instance.NetworkCallback.Callback_GetEnergyInfo_Event-= OnGetEnergyInfo;
            PublicHolder.Instance.NetworkCallback.Callback_GetEnergyInfo_Event+= OnGetEnergyInfo;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            // The reply arrives in OnGetEnergyInfo, which hides the wait circle shown just above.
            client.GetEnergyInfo(myId, true);
        }
    }
    
    private void OnGetEnergyInfo(bool isSuccess, Table tab) {
        PublicHolder.Instance.NetworkCallback.Callback_GetEnergyInfo_Event -= OnGetEnergyInfo;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        // At least two fields are needed because the first row's columns 0 and 1 feed
        // Energy.Reset; any shorter or failed reply is only logged.
        if(isSuccess && tab != null && tab.Value.Count > 0 && tab.FieldCount >= 2) {
            Energy.Reset(tab.Value[0][0], tab.Value[0][1]);
        }else {
            Logger(" on get energy info failed " + isSuccess.ToString() + (tab != null ? tab.ToString() : "null"), false);
        }
    }
    
    /// <summary>
    /// 根据指定的分割符，返回一个子字符串。\
    /// </summary>
    /// <param name="sOriStr"></param>
    /// <param name="cSeperator"></param>
    /// <returns></returns>
    public string  GetNext(ref string sOriStr, char cSeperator) {
        // Acts as a cursor over sOriStr: each call returns the text up to the first separator and
        // leaves the rest in the ref argument. For "a,b,c" with ',' the calls return "a", "b",
        // "c", then null once the string has been set to null.
        if(sOriStr == null) {
            return   null;
        }
        string sRet = null;
        int iIndex = sOriStr.IndexOf(cSeperator);
        // With no separator left, the whole remainder is returned and the source is nulled. An
        // empty string therefore yields "" once and null afterwards.
        if(iIndex < 0) {
            sRet = sOriStr;
            sOriStr = null;
        }else {
            sRet = sOriStr.Substring(0, iIndex);
            // The separator itself is dropped; a trailing separator leaves an empty string, so
            // "a," yields "a" and then "".
            sOriStr = sOriStr.Substring(iIndex+1);
        }
        return   sRet;
    }
   
    
	public void GetAllCharacterList() {
        // The list is rebuilt from scratch on every call, so earlier entries never survive.
        ListAllCharacter.Clear();
        //competition polulation first
        for(int i = 0;i < PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition.Count;i++) {
            // Competitors are taken only if they scored this week and are not the local player.
            if(PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition[i].thisWeekHighScore != 0 &&
            		PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition[i].id != 
                PublicHolder.Instance.GlobalData.myId) {
                ListAllCharacter.Add(PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition[i]);
            }
        }
        //remove the friend who are not in the competition
        for(int i = 0; i < PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend.Count; i++) {
            // A friend already listed as a competitor is skipped here, which keeps anyone from
            // being added twice; this holds even for a competitor left out by the first loop for
            // having a zero score.
            CompetitionProperty tempProperty = 
                PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition
                .Find(delegate(CompetitionProperty _someone) { 
                return   _someone.id == PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[i].id; });
            if(tempProperty == null && PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[i] != null
                    && PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[i].thisWeekHighScore != 0 //当前周有成绩
                    && PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[i].id != 
                    PublicHolder.Instance.GlobalData.myId
                    ) { //自己不是朋友
                ListAllCharacter.Add( PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[i]);
            }
        }
        //sort by the score
        ListAllCharacter.Sort(new CharacterPropertyComparedByScore());
    }
      
    
    public int  iCurRank {
        get {
            // The rank is kept XOR-masked; XOR with the same mask restores it, e.g. a stored 9
            // with mask 5 reads back as 12.
            return this.mCurRank ^ myintSecretor;
        }
    }
    
    /// <summary>
    /// 获取演出的名称，必须跟服务器同步
    /// </summary>
    /// <param name="iScore"></param>
    /// <returns></returns>
    public PerformName  GetPerformByScore(uint iScore) {
        // Bands are half-open with the lower bound included: 19999 gives F, 20000 gives E, 25000
        // stays E, and anything from 1000000 up gives SSS.
        PerformName   curLevel  = PerformName.F ;
        if (iScore < 20000) 
            curLevel = PerformName.F;
        else if (iScore < 30000)
            curLevel = PerformName.E;
        else if (iScore < 50000)
            curLevel = PerformName.D;
        else if (iScore < 70000)
            curLevel = PerformName.C;
        else if (iScore < 100000)
            curLevel = PerformName.B;
        else if (iScore < 200000)
            curLevel = PerformName.A;
        else if (iScore < 500000)
            curLevel = PerformName.S;
        else if (iScore < 1000000)
            curLevel = PerformName.SS;
        else curLevel = PerformName.SSS;
        return curLevel;
    }
    
    /// <summary>
    ///  将名望转换为等级
    /// </summary>
    /// <param name="_fame"></param>
    /// <returns></returns>
    public byte  GetLevelByFame(uint _fame) {
        // Starts at 1, so index 0 of listOfLevelWithFame never decides the result. The level is
        // the first index whose threshold exceeds the fame: with thresholds {0,100,300}, fame 150
        // gives 2.
        for(int i = 1;i < listOfLevelWithFame.Length;i++) {
            if(_fame < listOfLevelWithFame[i]) {
                return (byte)(i);
            }
        }
        // Fame at or above every threshold gives the array length, one past the last index; with
        // {0,100,300}, fame 500 gives 3.
        return (byte)(this.listOfLevelWithFame.Length);
    }
    
    /// <summary>
    /// 过滤掉不合法的封号信息
    /// </summary>
    /// <param name="_title"></param>
    /// <returns></returns>
    public int  AdjustTitle(int _title) {
        // Out-of-range titles are pinned to the nearest bound, e.g. -3 becomes 0 and 12 becomes 9.
        return   Mathf.Clamp(_title, 0, 9);
    }
    
    public MissionUnit  GetMissionUnitByID(uint iID) {
        // Fast path for the usual layout where a mission sits at the index equal to its ID; the
        // stored MissionID is still checked before returning.
        if((iID) < MissionList.Length) {
            MissionUnit  mtUnit = MissionList[iID];
            if(mtUnit != null && mtUnit.MissionID == iID) {
                return   mtUnit;
            }
        }
        for(int i = 0;i < MissionList.Length;i++) {
            // The linear scan skips the slot already tried above and any empty slots; it returns
            // null if no mission carries the ID.
            if(i == iID || MissionList[i] == null) {
                continue;
            }
            if(MissionList[i].MissionID == iID) {
                return   MissionList[i];
            }
        }
        return null;
    }
    
    public List<NinjaName>  NinjaAvail {
        get {
            return listNinjaAvail;
        }
    }
    
    public List<SwordName>  SwordAvail {
        get {
            return listSwordAvail;
        }
    }
    
    public  List<DragonName> DragonAvail {
        get {
            return listDragonAvail;
        }
    }
    
    public uint myBestScore {
        get {
            // Stored XOR-masked with myuintSecretor; the getter and setter apply the same mask, so
            // callers only ever see plain values.
            return myEnBestScore ^ myuintSecretor;
        }
        set { 
            myEnBestScore = value ^ myuintSecretor;
        }
    }
    
    /// <summary>
    /// Same XOR masking as myBestScore, sharing the same mask.
    /// </summary>
    public uint totalBestScore {
        get {
            return mTotalBestScore ^ myuintSecretor;
        }
        set {
            mTotalBestScore = value ^ myuintSecretor;
        }
    }
    
    public delegate   void   LogoutCallback();
    
    /// <summary>
    /// 开始载入时产生的消息，使系统显示释放继续使用的按钮
    /// </summary>
    private void   OnBeginLoad() {
        // Subscriber exceptions are caught and logged so a failing listener cannot abort loading.
        if(BeginLoadEvent != null) {
            try {
                BeginLoadEvent();
            }catch(Exception e) {
                Logger("OnBeginLoad_Exception: " + e.Message, true);
            }
        }
    }
    private void OnLoadingStatus(string sStatus) {
        // Same guard as OnBeginLoad: an exception in a status listener is logged with the status
        // event's own prefix and swallowed.
        if(LoadingStatusEvent != null) {
            try {
                LoadingStatusEvent(sStatus);
            }catch(Exception e) {
                Logger("OnLoadingStatus_Exception: " + e.Message, true);
            }
        }
    }
    
	/// <summary>
    /// 当游戏中途需要从网上获取数据时，启动，当_isSystemLoad时，系统载入成功后会继续后续操作
    /// </summary>
    public   void  EnableServer(bool isSystemLoading =true) {
        // The flag must be set before the connection restarts, because OnConnectStatusChanged
        // reads it to decide whether to run PrepareToLoad.
        mIsSystemLoading = isSystemLoading;
        // Disabling first drops any existing connection, so Enable always starts fresh with the
        // stored address and port.
        client.Disable();
        client.Enable(myServerIP, myServerPort);
    }
    
    /// <summary>
    /// 系统载入完成或者切换服务器时，可用
    /// </summary>
    public void DisableServer() {
        // The flag is cleared before the client check, so it reads false even when no client
        // exists.
        isServerConnected = false;
        if(client!=null)
            client.Disable();
    }
    
    /// <summary>
    ///  连接状态发生变化时的反馈
    /// </summary>
    /// <param name="isConnected"></param>
    private void  OnConnectStatusChanged(bool isConnected) {
        // Starts the login chain only on a connection made for system loading and only when the
        // publish-channel SDK is not handling login. Losing the connection raises NotNetEvent
        // instead.
        isServerConnected = isConnected;
        if(isConnected) {
            if(mIsSystemLoading && !PublishChannelHandler.Singleton.IsLoginingWithSDK) {
                PrepareToLoad();
            }
        
        }else {
            if(NotNetEvent != null) {
                NotNetEvent();
            }
        }
    }
    private void   PrepareToLoad() {
        //先检查YiXin账号
        if(mySnType == 1 || mySnType == 2) {
            PublicHolder.Instance.NetworkCallback.Callback_CheckAccount_Event -= OnCheckSnAccount;
            PublicHolder.Instance.NetworkCallback.Callback_CheckAccount_Event += OnCheckSnAccount;
            client.CheckAccount(mySnType, mySnId, true);
        }else {
            PlayerLoginEntry();
        }
    }
    
    private void OnCheckSnAccount(bool isSuccess, Table tab) {
        PublicHolder.Instance.NetworkCallback.Callback_CheckAccount_Event -= OnCheckSnAccount;
        if(isSuccess && tab != null && tab.Value.Count > 0) {
            // A first column of "0" means the social account passed the check. A stored
            // PlayerPrefs flag of "1" is cleared and CoverYixinAccount is raised instead of
            // logging in; otherwise login goes ahead.
            if(tab.Value[0][0].Equals("0")) {
                if(PlayerPrefs.GetString("isNeedToCheckSnAccountExit", "0") == "1") {
                    PlayerPrefs.SetString("isNeedToCheckSnAccountExit", "0");
                    if(CoverYixinAccount!=null)
                        CoverYixinAccount();
                }else {
                    PlayerLoginEntry();
                }
            }else {
                // Any other answer leads to a second check, this time of a type-0 account keyed by
                // DeviceInfo, handled in OnCheckGuestAccount.
                PublicHolder.Instance.NetworkCallback.Callback_CheckAccount_Event -= OnCheckGuestAccount;
                PublicHolder.Instance.NetworkCallback.Callback_CheckAccount_Event += OnCheckGuestAccount;
                client.CheckAccount(0, DeviceInfo, true);
            }
        }
    }
    public void PlayerLoginEntry()
    {
    	// Without a social ID no login request is sent; only a log line is written.
    	if (string.IsNullOrEmpty(mySnId)) {
    		Logger(" my snid is empty", false);
    		return;
    	}
    	// myId is zeroed before the request, so it holds no earlier player's ID while
    	// OnPlayerLogin is pending.
    	myId = 0;
        PublicHolder.Instance.NetworkCallback.Callback_PlayerLogin_Event -= OnPlayerLogin;
        PublicHolder.Instance.NetworkCallback.Callback_PlayerLogin_Event +=  OnPlayerLogin;
        client.PlayerLogin(mySnType, mySnId, DeviceInfo, true);
    }
    
    private void OnCheckGuestAccount(bool isSuccess, Table tab) {
        PublicHolder.Instance.NetworkCallback.Callback_CheckAccount_Event -= OnCheckGuestAccount;
        if(isSuccess && tab != null) {
            // "0" means the device account exists, so the transfer prompt is raised and login
            // waits for SwitchAccount; exceptions from that listener are dropped silently. Any
            // other answer logs in directly.
            if(tab.Value[0][0].Equals("0")) {
                try {
                    if(TransferGuestPropertyEvent != null) {
                        TransferGuestPropertyEvent();
                    }
                }catch {
                }
                Logger("show dialog: if transfer guest property to sn account!", true);
            }else {
                PlayerLoginEntry();
            }
        }else {
            Logger("fail to check sn account", true);
        }
    }
    
    public void SwitchAccount(bool isConfirmed) {
        // A confirmed switch asks the server to move the device account to the social account and
        // logs in on success. Declining logs in at once without switching.
        if(isConfirmed) {
            PublicHolder.Instance.NetworkCallback.Callback_SwitchAccount_Event -= OnSwitchAccount;
            PublicHolder.Instance.NetworkCallback.Callback_SwitchAccount_Event += OnSwitchAccount;
            client.SwitchAccount(DeviceInfo, mySnType, mySnId, true);
        }else {
            PlayerLoginEntry();
        }
        
    }
    
    private void OnSwitchAccount(bool isSuccess, Table tab) {
        PublicHolder.Instance.NetworkCallback.Callback_SwitchAccount_Event -= OnSwitchAccount;
        if(isSuccess) {
            PlayerLoginEntry();
        }
    }
    
    /// <summary>
    /// 与服务器登陆的入口点
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="tab"></param>
    private void OnPlayerLogin(bool isSuccess,Table tab) {
        PublicHolder.Instance.NetworkCallback.Callback_PlayerLogin_Event -= OnPlayerLogin;
        if(isSuccess) {
            // The first column must parse as an unsigned ID; otherwise login stops here and myId
            // is left as the parse produced it.
            if(!uint.TryParse(tab.Value[0][0], out myId)) {
                Logger("PlayerLogin_Fail: myId is not a non-negative number: " + tab.Value[0][0], true);
                return;
            }
            // A second column of "0" means the account is usable. During system loading it then
            // starts InitSystem; outside loading the login is only logged.
            if(tab.Value[0][1].Equals("0")) {
                if(mIsSystemLoading) {
                    PublicHolder.Instance.NetworkCallback.Callback_InitSystem_Event -= OnInitSystem;
                    PublicHolder.Instance.NetworkCallback.Callback_InitSystem_Event += OnInitSystem;
                    client.InitSystem(myId, true);
                }else {
                    Logger("player is logined successfully, and id is " + myId.ToString(), false);
                }
            }else {
            	//从这里可以看出用户登录所接收的tab中是有四个数据
                client.Disable();
                if(FrozenAccountEvent != null) {
                    FrozenAccountEvent(tab.Value[0][2], tab.Value[0][3]);
                }
                Logger("player account is frozen: " + tab.Value[0][1], true);
            }
        }else {
            Logger("Login Failed:" + (tab.Value.Count > 0 ? tab.Value[0][0] : string.Empty), true);
        }
    }
    
    
    public   DateTime   NextOpenCompetitionTime {
        get {
            return   mNextOpenCompetitionTime;
        }
        set {
            mNextOpenCompetitionTime = value;
        }
    }
    
    public   DateTime   NextCompetitionBonusTime {
        get {
            return   mNextCompetitionBonusTime;
        }
        set {
            mNextCompetitionBonusTime = value;
        }
    }
    
    public   DateTime   ServerTime {
        get {
            // Server time is extrapolated from the last sync using Unity's real-time clock: synced
            // 12:00:00 at realtime 100 and read at realtime 160, it gives 12:01:00.
            return   mSystemInitTime.AddSeconds(Time.realtimeSinceStartup - mInitStartUpTime);
        }
    }
    
    public   bool   IsNeedInitAgain {
        get {
            return   mIsNeedInitAgain;
        }
        set{
            mIsNeedInitAgain = value;
        }
    }
    
	/// <summary>
    /// 用户刷新的时候发送系统时间校正协议，如果遇到刷新，则会同时在服务器和本地重置所有的状态
    /// <add>2012.11.19 增加系统重置《从服务器调取数据》的接口 </add>
    /// </summary>
    public void UpdateNewSystemLoading() {
		// Same subscribe-then-request pattern with the wait circle shown; the reply goes to
		// OnGetLoginReward.
		PublicHolder.Instance.NetworkCallback.Callback_GetLoginRecord_Event -= OnGetLoginReward;
		PublicHolder.Instance.NetworkCallback.Callback_GetLoginRecord_Event += OnGetLoginReward;
		CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
		client.GetLoginRecord(myId, true);
    }
    
 	/// <summary>
 	/// 从服务器获取时间
 	/// </summary>
    /// <param name="timeFromServer"></param>
    /// <param name="isSystemInit"></param>
    public void UpdateSystemTimeFromServer(string timeFromServer, bool isSystemInit) {
        // The parsed server time and the real-time clock reading are taken together; ServerTime
        // depends on them pairing up.
        mSystemInitTime = GetTimeByString(timeFromServer, 0);
        mInitStartUpTime = Time.realtimeSinceStartup;
		// A full init clears the re-init flag. Any later sync compares day-of-month with the
		// previous sync: a change demands re-init, while the same day clears IsNewSystemLoading.
		if (isSystemInit) {
			mIsNeedInitAgain = false;
		}
		else {
			if (mSystemInitialDay != mSystemInitTime.Day) {
				mIsNeedInitAgain = true;
			}
			else {
				IsNewSystemLoading = false;
			} 
		}  
        // Updated last so that the comparison above still sees the day from the previous sync.
        mSystemInitialDay = mSystemInitTime.Day;
    }
    
    // parses a time string, falling back to the local time plus the given offset
    private DateTime GetTimeByString(string timeString, int whenWrongOffset)
    {
        DateTime _time;
        DateTimeFormatInfo dtFormat = new DateTimeFormatInfo();
        dtFormat.LongDatePattern = "yyyyMMddHHmmss";
        try {
            _time = Convert.ToDateTime(timeString, dtFormat);
        } catch {
            // Callers here pass 0, so an unparseable string falls back to the device's current
            // local time.
            _time = DateTime.Now.AddSeconds(whenWrongOffset);
        }
        return _time;
    }
    //初始化系统的同时，发送同步用户数据命令
    private void OnInitSystem(bool isSuccess, Table tab) {
        PublicHolder.Instance.NetworkCallback.Callback_InitSystem_Event -= OnInitSystem;
        if(isSuccess && tab != null) {
            // Column 0 is the server time, and it is stored with isSystemInit true, so
            // mIsNeedInitAgain is cleared.
            UpdateSystemTimeFromServer(tab.Value[0][0], true);
            myNickName = tab.Value[0][1].Trim();
            //set the nickname for the first time, server will not reply the result, so just simply checks if different from the right one
            if(!tab.Value[0][1].Equals(myNickName.Trim()) && !string.IsNullOrEmpty(myNickName)) {
                PublicHolder.Instance.GlobalData.client.SetNickname(myId, myNickName.Trim(), false);
            }
            if(!int.TryParse(tab.Value[0][2], out PublicHolder.Instance.GlobalData.iTotalFriendAdd)) {
                PublicHolder.Instance.GlobalData.iTotalFriendAdd = 0;
            }
            uint _fame = 0;
            if(!uint.TryParse(tab.Value[0][3], out _fame)) {
                _fame = 0;
            }
            byte _level = 0;
            // Column 56 holds the title level and column 3 holds fame; both go into TitleSystem,
            // which is created on first init and overwritten in place later.
            if(!byte.TryParse(tab.Value[0][56], out _level)) {
                _level = 0;
            }
            if(Title == null) {
                Title = new TitleSystem(_fame, _level);
            }else {
                Title.CoverTitleSystem(_fame, _level);
            }
            
            uint _totalScore = 0;
            if(!uint.TryParse(tab.Value[0][4], out _totalScore)) {
                _totalScore = 0;
            }
            totalBestScore = _totalScore;
            
            if(!uint.TryParse(tab.Value[0][5], out myLastWeekScore)) {
                myLastWeekScore = 0;
            }
            
            uint _singleResult = 0;
            if(!uint.TryParse(tab.Value[0][6], out _singleResult)) {
                _singleResult = 0;
            }
            myBestScore = _singleResult;
            
            byte _dragonIndex = 0;
            if(!byte.TryParse(tab.Value[0][8], out _dragonIndex)) {
                _dragonIndex = 0;
            }
            // The stored dragon index is shifted up by one to get the DragonName value, so "0"
            // maps to the enum value 1.
            DragonInuse = (DragonName)(_dragonIndex + 1);
            
            // Ninja i reads columns 9+i, 19+i and 29+i, so each of the three attributes sits in
            // its own block of columns.
            for(int i = 0;i < NinjaKind;i++) {
                NinjaList[i] = new NinjaProperty(i,
                    tab.Value[0][9 + i],
                    tab.Value[0][19 + i],
                    tab.Value[0][29 + i]);
            }
            
            // Slot 0 is filled with an empty placeholder; the real dragons start at slot 1, read
            // from column 38+i, with feed state from columns 73+2i and 74+2i.
            DragonList[0] = new DragonProperty(0, string.Empty);
            for(int i = 1;i < DragonKind;i++) {
                DragonList[i] = new DragonProperty(i,
                    tab.Value[0][38 + i]);
                DragonList[i].ResetFeedState(tab.Value[0][73 + 2 * i], tab.Value[0][74 + 2 * i],"3");
            }
            
            ninjaInUse = new NinjaInUse(tab.Value[0][7]);
            
            // The bank is rebuilt with the ulong mask from columns 45 and 46, and fish and cup
            // counts come from local fields; the cup count is overwritten again from column 101 at
            // the end.
            Bank = new BankSystem(myulongSecretor, tab.Value[0][45], tab.Value[0][46]);
            
            Bank.ResetFish(fishCount.ToString());
            Bank.ResetCup(cupCount.ToString());
            
            Energy = new EnergySystem(5, 10.0f, tab.Value[0][47], tab.Value[0][48]);
            
            // Wrapping in commas puts a separator on both sides of every entry, first and last
            // included: "3,17" becomes ",3,17,".
            mPassedFromServer = ("," + tab.Value[0][49].Trim() + ",");
            
            mNotPassedFromServer = "," + tab.Value[0][50].Trim() + ",";
            
            if(!byte.TryParse(tab.Value[0][51], out iRankIndex)) {
                iRankIndex = 0;
            }
            if(!uint.TryParse(tab.Value[0][52], out iRankScore)) {
                iRankScore = 0;
            }
            if(!int.TryParse(tab.Value[0][53], out isFanTuanRemindOn)) {
                isFanTuanRemindOn = 0;
            }
            
            byte _isReceiveRemind = 0;
            if(!byte.TryParse(tab.Value[0][54], out _isReceiveRemind)) {
                _isReceiveRemind = 0;
            }
            isRejectReceiveEnergy = !(_isReceiveRemind == 0);
            
            // Column 57 decides whether title mission data exists. A negative or unparseable value
            // becomes -1 and marks the mission as not initialised; otherwise columns 57 to 60 are
            // synced.
            short _index_title_mission = 0;
            if(!short.TryParse(tab.Value[0][57], out _index_title_mission)) {
                _index_title_mission = -1;
            }
            if(_index_title_mission >= 0) {
                PublicHolder.Instance.GlobalData.Tutorial.SyncTitleMissionWithLocalData(new string[] { tab.Value[0][57], tab.Value[0][58], tab.Value[0][59], tab.Value[0][60] });
            }else {
                PublicHolder.Instance.GlobalData.Tutorial.IsTitleMissionInit = false;
            }
            if(!byte.TryParse(tab.Value[0][61], out mBuyOpenItemIndex)) {
                // An unparseable value falls back to the last index of buyOpenItemCost rather than
                // 0.
                mBuyOpenItemIndex = (byte)(buyOpenItemCost.Length - 1);
            }
            if(!int.TryParse(tab.Value[0][62], out iWeaponIndex)) {
                iWeaponIndex = 0;
            }
            if(!int.TryParse(tab.Value[0][63], out iFanTuanIndex)) {
                iFanTuanIndex = 0;
            }
            if(CurrentDailyMission != null) {
                CurrentDailyMission.ResetDailyMissionType(tab.Value[0][64]);
            }
            int _curHammerAdd = 0;
            if(!int.TryParse(tab.Value[0][65], out _curHammerAdd)) {
                _curHammerAdd = 0;
            }
            TotalHammerAdd = _curHammerAdd;
            // These flags are true when the column reads "0", the reverse of columns 72 to 74
            // below, which count as on for anything but "0".
            isFirstChangeCoin1 = tab.Value[0][66].Trim().Equals("0");
            isFirstChangeCoin2 = tab.Value[0][67].Trim().Equals("0");
            TheMonthlyCard = new MonthlyCard(tab.Value[0][68], tab.Value[0][69]);
            int fea = 0;
            if(!int.TryParse(tab.Value[0][70], out fea)) {
                fea = 0;
            }
            GetFeatherNum = fea;
            
            int setNickNameTime = 0;
            if (int.TryParse(tab.Value[0][71], out setNickNameTime)) {
                iSetNickNameCount = setNickNameTime;
            } else {
                iSetNickNameCount = 0;
            }
            
            isIphone20Open = !tab.Value[0][72].Trim().Equals("0");
            isRatingApp = !tab.Value[0][73].Trim().Equals("0");
            isMoyandaoOpen = !tab.Value[0][74].Trim().Equals("0");
            
            // Some fields fall back to non-zero defaults when unparseable: 30 here, 20 for
            // PvPCount, and 1 for WeaponLotteryCount.
            if( !int.TryParse(tab.Value[0][85], out CurrentFantuanLeft)) {
                CurrentFantuanLeft = 30;
            }
            if (!byte.TryParse(tab.Value[0][86], out bSpecialTitle)) {
                bSpecialTitle = 0;
            }
            isAcceptedUpgradeNinjaFeedBack = tab.Value[0][87].Trim().Equals("0");
            int _meatMilk = 0;
            if(!int.TryParse(tab.Value[0][89], out _meatMilk)) {
                _meatMilk = 0;
            }
            MeatAndMilkNum = _meatMilk;
            int _hammer = 0;
            if (int.TryParse(tab.Value[0][90], out _hammer)) {
                WeaponHammerNum = _hammer;
            } else {
                WeaponHammerNum = 0;
            }
            
            // These two flags are on only for an exact "1".
            isNewWeaponGuide = tab.Value[0][91].Trim().Equals("1");
            isNewWeaponFinish = tab.Value[0][92].Trim().Equals("1");
            // Columns 93 to 98 are copied as raw strings into a fresh six-slot array, replacing
            // any previous one.
            FirstBuyJadeTag = new string[6];
            for(int i = 0;i < 6;i++) {
                FirstBuyJadeTag[i] = tab.Value[0][93 + i];
            }
            int pvptime = 0;
            if (!int.TryParse(tab.Value[0][99], out pvptime)) {
                pvptime = 20;
            }
            PvPCount = pvptime;
            int _weaponLotteryCount = 0;
            if (!int.TryParse(tab.Value[0][100], out _weaponLotteryCount)) {
                _weaponLotteryCount = 1;
            }
            WeaponLotteryCount = _weaponLotteryCount;
            int _cupcount = 0;
            if (!int.TryParse(tab.Value[0][101], out _cupcount)) {
                _cupcount = 0;
            }
            Bank.ResetCup(_cupcount.ToString());
        }
        
        // Runs whether or not the init reply parsed, so during system loading the chain always
        // continues to the friend list.
        if(mIsSystemLoading) {
            PublicHolder.Instance.NetworkCallback.Callback_GetFriendInfo_Event -= OnGetFriendInfo;
            PublicHolder.Instance.NetworkCallback.Callback_GetFriendInfo_Event += OnGetFriendInfo;
            client.GetFriendInfo(myId, true);
        }
        
    }
    
    public   bool   IsNeedToChangeYixin() {
        // Type 0 is the account type used for the device-based check in OnCheckSnAccount.
        return mySnType == 0;
    }
    
    public void GetFriendInfoFromServer() {
        // Same offline handling as SyncEnergy: wait for the reconnect started with
        // EnableServer(false), then request the friends.
        if(!client.HeartBeat()) {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnGetFriendInfoFromServer;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnGetFriendInfoFromServer;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            EnableServer(false);
            return;
        }else {
            OnGetFriendInfoFromServer(true);
        }
    }
    
    private void OnGetFriendInfoFromServer(bool isConnected) {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnGetFriendInfoFromServer;
        if(isConnected) {
            PublicHolder.Instance.NetworkCallback.Callback_GetFriendInfo_Event -= OnGetFriendInfo;
            PublicHolder.Instance.NetworkCallback.Callback_GetFriendInfo_Event += OnGetFriendInfo;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            client.GetFriendInfo(myId, true);
        }
    }
    
    private void OnGetFriendInfo(bool isSuccess,Table tab) {
        // During system loading the wait circle is left alone; it is hidden only for on-demand
        // refreshes.
        if(!mIsSystemLoading) {
            CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        }
        PublicHolder.Instance.NetworkCallback.Callback_GetFriendInfo_Event -= OnGetFriendInfo;
        print(" on get friend info 0" + Time.realtimeSinceStartup);
        if(isSuccess && tab != null) {
            // The friend list is cleared before parsing, so a reply with no rows leaves it empty.
            AllFriends.Clear();
            
            for(int i = 0;i < tab.Value.Count;i++)
            {
                uint _id = 0;

                // Rows whose first column is not an unsigned ID are skipped entirely.
                if(!uint.TryParse(tab.Value[i][0], out _id)) {
                    continue;
                }
                string _FishNumber = tab.Value[i][1];
                string _nickname = tab.Value[i][2].Trim();
                if(string.IsNullOrEmpty(_nickname)) {
                    // Blank nicknames get a generated name built from Encrypt applied to the ID.
                    _nickname = "Player" + Encrypt(_id).ToString();
                }
                uint _title = 0;
                if(!uint.TryParse(tab.Value[i][3], out _title)) {
                    _title = 0;
                }
                uint _totalScore = 0;
                if(!uint.TryParse(tab.Value[i][4], out _totalScore)) {
                    _totalScore = 0;
                }
                uint _thisWeekScore = 0;
                if(!uint.TryParse(tab.Value[i][5], out _thisWeekScore)) {
                    _thisWeekScore = 0;
                }
                
                NinjaName _inUseNinja = NinjaName.XiaoHei;
                int _NinjaInUse = -1;
                if(int.TryParse(tab.Value[i][6], out _NinjaInUse)) {
                    // An out-of-range ninja index, or an evolution of 0, falls back to XiaoHei.
                    if(_NinjaInUse >= 0 && _NinjaInUse < NinjaKind) {
                        _inUseNinja = (NinjaName)_NinjaInUse;
                    }
                }
                byte _ninjaInUseEvolution = 0;
                if(!byte.TryParse(tab.Value[i][7], out _ninjaInUseEvolution)) {
                    _ninjaInUseEvolution = 0;
                }
                if(_ninjaInUseEvolution <= 0) {
                    _inUseNinja = NinjaName.XiaoHei;
                }
                
                int _weaponInUse = weaponTemp_Default.id;
                int _inUseWeapon = 0;
                if(int.TryParse(tab.Value[i][8], out _inUseWeapon)) {
                    if(IsWeaponIDCorrect(_inUseWeapon)) {
                        _weaponInUse = _inUseWeapon;
                    }
                }
                byte _weaponInUseUp = 0;
                if(!byte.TryParse(tab.Value[i][9], out _weaponInUseUp)) {
                    _weaponInUseUp = 0;
                }

                // A weapon is shown only if its ID passes IsWeaponIDCorrect and its upgrade level
                // is above 0; otherwise the default weapon is used.
                if(_weaponInUseUp <= 0) {
                    _weaponInUse = weaponTemp_Default.id;
                }
                
                DragonName _dragonName = DragonName.Nothing;
                int _DragonInUse = -1;
                if(!int.TryParse(tab.Value[i][10], out _DragonInUse)) {
                    _DragonInUse = 0;
                }
                // Valid indices run from 0 to DragonKind-2 and shift up by one, like DragonInuse
                // in OnInitSystem. An evolution of 0 means no dragon; otherwise the evolution is
                // lowered by one, so index "2" with evolution "3" gives DragonName value 3 at
                // evolution 2.
                if(_DragonInUse >= 0 && _DragonInUse < DragonKind - 1) {
                    _dragonName = (DragonName)(_DragonInUse + 1);
                }else {
                    _dragonName = DragonName.Nothing;
                }
                byte _dragonInUseEvolution = 0;
                if(!byte.TryParse(tab.Value[i][11], out _dragonInUseEvolution)) {
                    _dragonInUseEvolution = 0;
                }
                if(_dragonInUseEvolution <= 0) {
                    _dragonName = DragonName.Nothing;
                }else {
                    _dragonInUseEvolution--;
                }
                
                string _facebookId = tab.Value[i][12];
                byte _friendSnType = 0;
                if(!byte.TryParse(tab.Value[i][13], out _friendSnType)) {
                    // An unparseable social type defaults to the player's own type.
                    _friendSnType = this.mySnType;
                }
                byte _isAllowRank = 0;
                if(!byte.TryParse(tab.Value[i][15], out _isAllowRank)) {
                    _isAllowRank = 0;
                }
                
                byte _curTitle = 0;
                if(!byte.TryParse(tab.Value[i][17], out _curTitle)) {
                    _curTitle = 0;
                }
                
                byte _lastWeekTitle = 0;
                if(tab.FieldCount > 18 && !byte.TryParse(tab.Value[i][18], out _lastWeekTitle)) {
                    _lastWeekTitle = 0;
                }
                
                byte _lastWeekRank = 0;
                if(!byte.TryParse(tab.Value[i][20], out _lastWeekRank)) {
                    _lastWeekRank = 0;
                }
                byte _lastWeekPerform = 0;
                if(!byte.TryParse(tab.Value[i][21], out _lastWeekPerform)) {
                    _lastWeekPerform = 0;
                }
                
                AllFriends.AddFriend(_id, _nickname, _totalScore, _thisWeekScore, _inUseNinja, _ninjaInUseEvolution, 
                        _weaponInUse, _weaponInUseUp, _title, (TitleName)_curTitle, _FishNumber,
                        _dragonName, _dragonInUseEvolution, _facebookId, _friendSnType, tab.Value[i][14], _isAllowRank != 0,
                    _lastWeekTitle, _lastWeekRank, _lastWeekPerform);
                
            }
            // During loading the chain moves on to reading all messages from index 0. Otherwise
            // the player's own record is merged in and the rank view refreshed; that refresh
            // assumes CSNinja.singleNinja is present.
            if(mIsSystemLoading) {
                isReadAllMessageMode = true;
                PublicHolder.Instance.NetworkCallback.Callback_ReadMessage_Event -= OnReadMessage;
                PublicHolder.Instance.NetworkCallback.Callback_ReadMessage_Event += OnReadMessage;
                client.ReadMessage(myId, 0, true);
            }else {
                AllFriends.AddMyRecordAndRerange();
                CSNinja.singleNinja.InitialFriendRankView();
            }
        }else {
            // A failed reply still advances the loading chain, so startup does not stall on the
            // friend list.
            if(mIsSystemLoading) {
                isReadAllMessageMode = true;
                PublicHolder.Instance.NetworkCallback.Callback_ReadMessage_Event -= OnReadMessage;
                PublicHolder.Instance.NetworkCallback.Callback_ReadMessage_Event += OnReadMessage;
                client.ReadMessage(myId, 0, true);
            }
        }
    }
    
    /// <summary>
    /// 请求系统信息,保存在 allActivities._activityMtSys._activityArray;
    /// </summary>
    public void ReadSystemActivity() {
        // Same offline handling as SyncEnergy: wait for the reconnect, then send the request.
        if(!PublicHolder.Instance.GlobalData.client.HeartBeat()) {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= BeforeReadSystemActivity;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += BeforeReadSystemActivity;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
            return;
        }else {
            BeforeReadSystemActivity(true);
        }
    }
    private void BeforeReadSystemActivity(bool isSuccess) {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= BeforeReadSystemActivity;
        
        // A failed reconnect is logged and no activity request goes out.
        if(isSuccess) {
            PublicHolder.Instance.NetworkCallback.Callback_ReadSystemActivity_Event-= OnReadSystemActivity;
            PublicHolder.Instance.NetworkCallback.Callback_ReadSystemActivity_Event+= OnReadSystemActivity;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            // Requests from index 0 for the current player; the reply goes to
            // OnReadSystemActivity.
            PublicHolder.Instance.GlobalData.client.ReadSystemActivity(PublicHolder.Instance.GlobalData.myId, 0, true);
        }else {
            Logger(" before read system activity failed ..", true);
        }
    }
}
