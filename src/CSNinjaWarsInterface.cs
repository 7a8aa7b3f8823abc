/*
 * Drives a Unity PvP screen: regional leaderboards tied to the player's located domain with a
 * countdown, a country-wide best-player list, coin and jade match entries, and the settling of
 * pending match records into result windows. Nearly every server exchange follows one chain: a
 * caller checks client.HeartBeat(), and if that is false it hooks a handler to
 * NetStatusChangedEvent and calls EnableServer(false). The handler subscribes an On... callback
 * and sends the request, and every callback unsubscribes itself before reading its Table. Domain
 * names, cached lists, refresh times and countdown targets live in the shared GlobalData.DoSystem,
 * and the selected area lives in GlobalData.iAreaFriendIdx. Match records flow from
 * OnGetAllPvpWaitingInfo into a queue of record ids, are settled one per MakeBillOfPvp reply, and
 * then wait in GlobalData.resultListDetail until ShowNinjaWarHistoryDetail opens a result window.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ClientProvider;
using DataFormat;
using System.Text;
using GameProto;
using MobileClient;

public class CSNinjaWarsInterface : MonoBehaviour {
	/// <summary>
	/// Local offset applied in Start after the object is parented to the main camera, so it is
	/// measured in camera space.
	/// </summary>
	public Vector3 vPosOnCamera ;
	/// <summary>
	/// Bound in FinalShowAreaInfo to ListOfThirdDomain, ListOfSecondDomain or ListOfFirstDomain,
	/// depending on the selected area index 1, 2 or 3.
	/// </summary>
	public CCScrollList SLArea ;
	/// <summary>
	/// TrBtnEn and TrBtnDis are paired by index: slot i belongs to area index i + 1.
	/// RefreshBtnState scales the enabled one of the selected pair to one and its disabled one to
	/// zero, and the reverse for every other pair.
	/// </summary>
	public Transform[] TrBtnDis ;
	public Transform[] TrBtnEn ;
	/// <summary>
	/// Slot 2 shows the first domain name, slot 1 the second, and slot 0 the third name, or the
	/// fourth when IsSameCity is set. These match area buttons 3, 2 and 1.
	/// </summary>
	public SpriteText[] STAreaNames ;
	private List<GameObject> ListBtns ;
	public Transform TrAllBarBtns ;
	public GameObject[] ObjBtns ;
	public Transform TrLocateLogo ;
	public Transform TrLocateBtnInBar ;
	public Transform TrFirstLocation ;
	public Transform TrLocation ;
	public Transform TrReGetDomainInfo ;
	public Transform HeadBanner ;
	/// <summary>
	/// Offset passed to AddHeadBanner and SetDockLowerMode for both the area list and the
	/// country-best list.
	/// </summary>
	public float yValue ;
	public SpriteText STTimeLeft ;
	public GameObject ObjNinjaWarHistory ;
	private GameObject TheNinjaWarHistory ;
	private int completeCode ;
	private int uncompleteCode ;
	private int ErrorCode ;
	private int modeCode ;
	/// <summary>
	/// FIFO of record ids whose outcome still has to be billed. OnGetAllPvpWaitingInfo clears and
	/// refills it, and OnTryMakeBillOfPvpOneByOne removes the head before each request.
	/// </summary>
	private List<ulong> ListOfNeedShowResult = new List<ulong>();
	private byte[] CoNickName ;
	/// <summary>
	/// Pairs parsed from the latest waiting-info reply; cleared at the start of every parse, so it
	/// never mixes replies.
	/// </summary>
	private List<PvpResultPair> resultList ;
	private PvpCompleteData CoData ;
	private PvpCompleteData MyData ;
	public GameObject ObjNinjaWarHistoryDetail ;
	public GameObject ObjNinjaWarChoose ;
	private GameObject TheNinjaWarChoose ;
	public GameObject ObjNinjaWarResult ;
	private GameObject TheNinjaWarResult ;
	/// <summary>
	/// Six numeric sprites filled in Start. Indices 0 to 2 hold reward amount, reward fish and
	/// entry cost from the coin cost record; indices 3 to 5 hold the same three for the jade
	/// record.
	/// </summary>
	public CCNumericSprite[] PvpCost ;
	private PvpCost pvpCoinCost ;
	private PvpCost pvpJadeCost ;
	private int ClassicNum ;
	private int WindNum ;
	/// <summary>
	/// Seconds between CheckNum refreshes of ClassicNum and WindNum.
	/// </summary>
	public float WaitTime ;
	private NumPeopleRandom numpeoplerandom ;
	private NumPeopleRandomTable numpeoplerandomtable;
	public GameObject ObjNinjaWarError ;
	private GameObject TheNinjaWarError ;
	private int myWinCoinJade ;
	private int myWinCup ;
	private int myWinFish ;
	public CCNumericSprite MyFishCount ;
	private PvpResultPair resultPair ;
	private int HistoryPackageNum ;
	public CCScrollList SLCountryBest ;
	public Transform TrCountryBest ;
	public Transform TrCountryBestBanner ;
	public CSReuseablePicture PSBestHead ;
	public SpriteText STBestNinjaLv ;
	public CCNumericSprite STBestCup ;
	public SpriteText STBestName ;
	private uint FriendNinjaIndex ;
	private uint FriendNinjaLv = 1;
	private uint FriendWeaponId = 501 ;
	private uint FriendWeaponLv = 1 ;
	private int FriendWeaponPlus ;
	private int FriendWeaponRank = 1 ;
	private Weapon weaponTableItem ;
	private List<CSGlobalData.FriendDetail> FriendDetail =  new List<CSGlobalData.FriendDetail>() ;
	/// <summary>
	/// Lets a bill reply, which carries only a record id in column 9, find the pair built locally
	/// for that id. Filled together with ListOfNeedShowResult.
	/// </summary>
	private Dictionary<ulong, PvpResultPair> DictOfPvpCompletedData = new Dictionary<ulong, PvpResultPair>();
	public Transform[] PSFish ;
	public Transform[] STRewardFish ;
	public SpriteText[] STReLocateHint ;
	public Transform TrAllUnits ;
	public Transform TrNewGodCD ;
	public SpriteText STNewGodCD ;
	/// <summary>
	/// Gates the countdown in Update. Set once the rank status is known, or again after a -1 status
	/// reply restores the domain state.
	/// </summary>
	private bool isGetRankStatusFromServer = false ;
	/// <summary>
	/// Counts rank-status replies. GetRankStatus does nothing once it reaches 3, and only Start
	/// resets it, so the re-request from Update also stops after three replies in this object's
	/// life.
	/// </summary>
	private int iRankStatusCount = 0 ;
	private int iTestCount = 0 ;
	/// <summary>
	/// Number of CheckIfGetLocation polls since the last ClickLocate.
	/// </summary>
	private int iCheckCount = 0 ;
	private bool isClickEntry ;
	/// <summary>
	/// Set by EnterNinjaWarInterface for a single call. It lets ClickNinjaWarHistoryBtn skip the
	/// button debounce, and it is converted there into isGetPvpInfoBySystem.
	/// </summary>
	private bool isClickNinjaWarHistoryBtnBySystem = false ;
	/// <summary>
	/// Read and cleared by OnGetAllPvpWaitingInfo. While true, no history window opens, but matched
	/// records are still queued for billing.
	/// </summary>
	private bool isGetPvpInfoBySystem = false ;
	/// <summary>
	/// Setup order: fill the cost sprites from PvpCostTable, attach to the camera, start the
	/// player-count loop, possibly auto-request match history, then fetch the rank status or reuse
	/// the one already in DoSystem.
	/// </summary>
	void Start () {
		TableManager tableMgr = SystemEnv.GetInstance().GetManager<TableManager>();
		PvpCostTable petbl = tableMgr.GetTable<PvpCostTable>() ;
		numpeoplerandomtable=tableMgr.GetTable<NumPeopleRandomTable>();
		// Record 0 is the coin entry and record 1 the jade entry. ClickCoinEntry and
		// ClickJadeEntry compare the bank against these con_num values.
		pvpCoinCost = petbl.GetRecordByIndex(0) ;
		pvpJadeCost = petbl.GetRecordByIndex(1) ;
		PvpCost[0].Text = pvpCoinCost.reward_num.ToString() ;
		// From 20 PvP games on, the fish reward number and its icon are hidden and STRewardFish is
		// shown instead. For example, PvPCount 19 still prints reward_fish, while 20 hides it. The
		// jade row below applies the same threshold.
		if (PublicHolder.Instance.GlobalData.PvPCount >= 20) {
			PvpCost[1].gameObject.SetActive(false);
			PSFish[0].gameObject.SetActive(false);
			STRewardFish[0].gameObject.SetActive(true);
		}
		else PvpCost[1].Text = pvpCoinCost.reward_fish.ToString() ;
		
		PvpCost[2].Text = pvpCoinCost.con_num.ToString() ;
		PvpCost[3].Text = pvpJadeCost.reward_num.ToString() ;
		if (PublicHolder.Instance.GlobalData.PvPCount >= 20) {
			PvpCost[4].gameObject.SetActive(false);
			PSFish[1].gameObject.SetActive(false);
			STRewardFish[1].gameObject.SetActive(true);
		}
		else PvpCost[4].Text = pvpJadeCost.reward_fish.ToString() ;
		
		PvpCost[5].Text = pvpJadeCost.con_num.ToString() ;
		ListBtns = new List<GameObject>() ;
		completeCode = 2 ;
		uncompleteCode = 1 ;
		// Setting the parent keeps the world position, so localPosition is assigned afterwards to
		// place the panel at vPosOnCamera relative to the camera.
		transform.parent = Camera.mainCamera.transform ;
		transform.localPosition = vPosOnCamera ;
		resultList = new List<PvpResultPair>() ;
		CoData = new PvpCompleteData() ;
		MyData = new PvpCompleteData() ;
		// StartCoroutine runs CheckNum up to its first yield at once, so ClassicNum and WindNum
		// are already set (during allowed hours) before any entry button can be pressed.
		StartCoroutine(CheckNum(WaitTime)) ;
		EnterNinjaWarInterface() ;
		
		MyFishCount.Text = Convert.ToString(PublicHolder.Instance.GlobalData.Bank.Fishs) ;
		iRankStatusCount = 0;
		// DoSystem outlives this panel. If a previous visit already fetched the status, the
		// network is skipped and the countdown starts straight away.
		if (!PublicHolder.Instance.GlobalData.DoSystem.IsGetRankStatusFromServer) {
			GetRankStatus() ;
		}
		else {
			isGetRankStatusFromServer = true ;
			ShowAfterGetRankStatus() ;
		}
	}
	
	/// <summary>
	/// Entry to the rank-status chain: GetRankStatus, then GetPlayerDomainRankStatus, then
	/// OnGetPlayerDomainRankStatus, capped at three replies by iRankStatusCount.
	/// </summary>
	void GetRankStatus() {
		if (iRankStatusCount >= 3) 
			return;
		// A failed heartbeat defers the request: GetPlayerDomainRankStatus runs later with the
		// bool that NetStatusChangedEvent delivers. Removing the handler before adding it keeps
		// exactly one subscription when this runs repeatedly.
		if (!PublicHolder.Instance.GlobalData.client.HeartBeat()) {
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= GetPlayerDomainRankStatus ;
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += GetPlayerDomainRankStatus ;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
			PublicHolder.Instance.GlobalData.EnableServer(false) ;
		}
		else {
			GetPlayerDomainRankStatus(true) ;
		}
	}
	/// <summary>
	/// Unsubscribes first, so one status change fires it only once. It hides the wait circle from
	/// the reconnect and shows it again for the real request. On false it stops there, leaving
	/// iRankStatusCount unchanged.
	/// </summary>
	void GetPlayerDomainRankStatus(bool isSuccess) {
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= GetPlayerDomainRankStatus ;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		if (isSuccess) {
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
			PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDomainRankStatus_Event -= OnGetPlayerDomainRankStatus ;
			PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDomainRankStatus_Event += OnGetPlayerDomainRankStatus ;
			PublicHolder.Instance.GlobalData.client.GetPlayerDomainRankStatus(true) ;
		}
	}
	/// <summary>
	/// Each row holds a status in column 0: 10 resets the domain state and 11 resets the PvP state,
	/// both from columns 2 and 3. Rows with other or unparsable statuses are skipped. Only a
	/// successful non-empty reply marks the status as fetched and clears IsGetBestCountry, which
	/// forces the next country-best click to refetch. The counter and ShowAfterGetRankStatus run in
	/// every case.
	/// </summary>
	void OnGetPlayerDomainRankStatus(bool isSuccess, Table tab) {
		PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDomainRankStatus_Event -= OnGetPlayerDomainRankStatus ;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		CSGlobalData.DomainSystem domainSystem = PublicHolder.Instance.GlobalData.DoSystem ;
		PublicHolder.Instance.GlobalData.Logger(" on get player domain rank status" + isSuccess + "tab is " + tab, false) ;
		if (isSuccess && tab != null && tab.Value.Count > 0) {
			for (int index = 0, status = 0; index < tab.Value.Count; index++) {
				if (!int.TryParse(tab.Value[index][0], out status))
					continue ;
				switch (status) {
				case 10 :
					domainSystem.ResetDomainState(tab.Value[index][2], tab.Value[index][3]) ;
					break ;
				case 11 :
					domainSystem.ResetPvpState(tab.Value[index][2], tab.Value[index][3]) ;
					break ;
				}
			}
			PublicHolder.Instance.GlobalData.DoSystem.IsGetRankStatusFromServer = true ;
			PublicHolder.Instance.GlobalData.DoSystem.IsGetBestCountry = false ;
			isGetRankStatusFromServer = true ;
		}
		iRankStatusCount++ ;
		ShowAfterGetRankStatus() ;
	}
	/// <summary>
	/// Does nothing once NextDomainTime has passed. Otherwise it fetches the player's domain names
	/// the first time (IsRequestName false) and afterwards goes straight to the area list.
	/// </summary>
	void ShowAfterGetRankStatus() {
		if (PublicHolder.Instance.GlobalData.DoSystem.NextDomainTime > System.DateTime.Now) {
			if (!PublicHolder.Instance.GlobalData.DoSystem.IsRequestName) {
				BeforeGetPlayerDomainInfo() ;
			} else {
				ShowAreaRank();
			}
		}
	}
	/// <summary>
	/// Type 0 writes word 0 plus the countdown into STTimeLeft. Type 1 puts word 5 in STTimeLeft
	/// and the countdown in STNewGodCD. Any other type only reaches ChangeActiveState.
	/// </summary>
	void ShowTimeLeft(int _type, TimeSpan ts) {
		string leftTime = string.Empty ;
		switch (_type) {
		case 0:
			leftTime = PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[0] ;
			leftTime += GetFormattedTime(ts) ;
			STTimeLeft.Text = leftTime ;
			break ;
		case 1:
			STTimeLeft.Text = PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[5];
			leftTime = GetFormattedTime(ts) ;
			STNewGodCD.Text = leftTime ;
			break ;
		}
		ChangeActiveState(_type) ;
	}
	/// <summary>
	/// Index 0 shows TrAllUnits and hides TrNewGodCD, and every other index does the reverse.
	/// SetActive is called only when the current activeInHierarchy differs, because this runs on
	/// every countdown tick.
	/// </summary>
	void ChangeActiveState(int _index) {
		bool isClassic = (_index == 0) ;
		if (TrAllUnits.gameObject.activeInHierarchy != isClassic) {
			TrAllUnits.gameObject.SetActive(isClassic);
		}
		if (TrNewGodCD.gameObject.activeInHierarchy == isClassic) {
			TrNewGodCD.gameObject.SetActive(!isClassic);
		}
	}
	
	/// <summary>
	/// Shows the two largest units, using words 1 to 4 as unit labels. For example, 1 day 3 h gives
	/// "1"+[1]+"3"+[2]; 2 h 5 min gives "2"+[2]+"05"+[3]; 4 min 9 s gives "4"+[3]+"09"+[4]; 7 s
	/// gives "07"+[4].
	/// </summary>
	string GetFormattedTime(TimeSpan ts) {
		string leftTime = string.Empty ;
		if (ts.TotalDays >= 1) {
			leftTime += ts.Days.ToString() + PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[1] ;
			// TotalDays of at least 1 implies TotalHours of at least 24, so hours are always
			// appended here, even "0" for an exact day.
			if (ts.TotalHours >= 1) {
				leftTime += ts.Hours.ToString() + PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[2] ;
			}
		}
		else if (ts.TotalHours >= 1) {
			leftTime += ts.Hours.ToString() + PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[2] ;
			leftTime += ts.Minutes.ToString().PadLeft(2,'0') + PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[3] ;
		}
		else if (ts.TotalMinutes >= 1) {
			leftTime += ts.Minutes.ToString() + PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[3] ;
			leftTime += ts.Seconds.ToString().PadLeft(2,'0') + PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[4] ;
		}
		else if (ts.TotalSeconds >= 0) {
			leftTime += ts.Seconds.ToString().PadLeft(2,'0') + PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[4] ;
		}
		return leftTime ;
	}
	
	/// <summary>
	/// Refreshes about once every 60 frames. The domain countdown has priority; the second
	/// countdown runs only after NextDomainTime has passed.
	/// </summary>
	void Update () {
		if (isGetRankStatusFromServer == true && (Time.frameCount % 60) == 0) {
			if (PublicHolder.Instance.GlobalData.DoSystem.NextDomainTime > DateTime.Now) {
				ShowTimeLeft(0, PublicHolder.Instance.GlobalData.DoSystem.NextDomainTime - DateTime.Now) ;
			} else if (PublicHolder.Instance.GlobalData.DoSystem.NextCalNewGodTime > DateTime.Now) {
				ShowTimeLeft(1, PublicHolder.Instance.GlobalData.DoSystem.NextCalNewGodTime - DateTime.Now) ;
			} else {
				// Both target times are past, so the local and shared flags are cleared and the
				// status is fetched again, which stops the countdown until a reply arrives.
				isGetRankStatusFromServer = false ;
				PublicHolder.Instance.GlobalData.DoSystem.IsGetRankStatusFromServer = false ;
				GetRankStatus() ;
			}
		}
	}
	
	/// <summary>
	/// Second chain: fetch the player's stored domain names. The logo and retry button are hidden
	/// first, so they reappear only through the Show... prompts below.
	/// </summary>
	void BeforeGetPlayerDomainInfo() {
		TrLocateLogo.gameObject.SetActive(false) ;
		TrReGetDomainInfo.gameObject.SetActive(false);
		if (!PublicHolder.Instance.GlobalData.client.HeartBeat()) {
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= GetPlayerDomainInfo ;
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += GetPlayerDomainInfo ;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
			PublicHolder.Instance.GlobalData.EnableServer(false) ;
		}
		else {
			GetPlayerDomainInfo(true) ;
		}
	}
	
	/// <summary>
	/// Reached directly or from NetStatusChangedEvent. If the connection does not come back, the
	/// retry prompt is shown.
	/// </summary>
	void GetPlayerDomainInfo(bool isSuccess) {
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= GetPlayerDomainInfo ;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		if (isSuccess) {
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
			PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDomainInfo_Event -= OnGetPlayerDomainInfo ;
			PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDomainInfo_Event += OnGetPlayerDomainInfo ;
			PublicHolder.Instance.GlobalData.client.GetPlayerDomainInfo(PublicHolder.Instance.GlobalData.myId, true) ;
		} else {
			ShowReGetDomainInfoBtn() ;
		}
	}
	
	/// <summary>
	/// The first row's columns 0 to 3 go to ResetName, and the list is shown only when ResetName
	/// returns true. An empty successful reply shows the first-location prompt instead.
	/// IsRequestName is set on any success, so ShowAfterGetRankStatus will not ask again.
	/// </summary>
	void OnGetPlayerDomainInfo(bool isSuccess, Table tab) {
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDomainInfo_Event -= OnGetPlayerDomainInfo ;
		if (isSuccess) {
			if (tab != null && tab.Value.Count > 0) {
				if (PublicHolder.Instance.GlobalData.DoSystem.ResetName(tab.Value[0][0], tab.Value[0][1], tab.Value[0][2], tab.Value[0][3])) {
					ShowAreaRank() ;
				}
			} else {
				ShowFirstLocationBtn() ;
			}
			PublicHolder.Instance.GlobalData.DoSystem.IsRequestName = true ;
		} else {
			ShowReGetDomainInfoBtn() ;
		}
	}
	
	
	/// <summary>
	/// ShowFirstLocationBtn, ShowRelocateBtn and ShowReGetDomainInfoBtn each turn on their own
	/// panel plus the logo and turn off the other two panels and the bar button, so at most one
	/// prompt is visible.
	/// </summary>
	void ShowFirstLocationBtn() {
		TrFirstLocation.gameObject.SetActive(true) ;
		ShowLocationLogo() ;
		TrLocateBtnInBar.gameObject.SetActive(false) ;
		TrLocation.gameObject.SetActive(false) ;
		TrReGetDomainInfo.gameObject.SetActive(false) ;
	}
	
	void ShowRelocateBtn() {
		TrLocation.gameObject.SetActive(true) ;
		ShowLocationLogo() ;
		TrFirstLocation.gameObject.SetActive(false) ;
		TrLocateBtnInBar.gameObject.SetActive(false) ;
		TrReGetDomainInfo.gameObject.SetActive(false) ;
	}
	
	void ShowReGetDomainInfoBtn() {
		TrReGetDomainInfo.gameObject.SetActive(true);
		// The retry prompt swaps the hint texts: slot 0 off, slot 1 on.
		STReLocateHint[0].gameObject.SetActive(false);
		STReLocateHint[1].gameObject.SetActive(true);
		ShowLocationLogo() ;
		TrLocateBtnInBar.gameObject.SetActive(false) ;
		TrLocation.gameObject.SetActive(false) ;
		TrFirstLocation.gameObject.SetActive(false) ;
	}
	
	void ShowLocationLogo() {
		TrLocateLogo.gameObject.SetActive(true) ;
		// Logo sits at y -12 while a prompt is open. ShowLocateBtnInBar moves it back to y 15
		// after the shrink tween.
		TrLocateLogo.localPosition = new Vector3(-20, -12, -30) ;
	}
	
	void ShowAreaRank() {
		// Without a valid domain no list can be requested, so the retry prompt is shown instead.
		if (!PublicHolder.Instance.GlobalData.DoSystem.IsDomainValid) {
			ShowReGetDomainInfoBtn();
		} else {
			ClickArea1() ;
		}
	}
	
	void ClickCloseMenuTitle() {
		Destroy(gameObject) ;
	}
	
	/// <summary>
	/// ClickArea1, ClickArea2 and ClickArea3 store area index 1, 2 or 3 in the shared GlobalData
	/// and then load that list. Index 1 is the third-level name, 2 the second, 3 the first. They do
	/// nothing without a valid domain.
	/// </summary>
	void ClickArea1() {
		if (!PublicHolder.Instance.GlobalData.DoSystem.IsDomainValid)
			return ;
		PublicHolder.Instance.GlobalData.iAreaFriendIdx = 1 ;
		PrepareShowAreaInfo() ;
	}
	void ClickArea2() {
		if (!PublicHolder.Instance.GlobalData.DoSystem.IsDomainValid)
			return ;
		PublicHolder.Instance.GlobalData.iAreaFriendIdx = 2 ;
		PrepareShowAreaInfo() ;
	}
	void ClickArea3() {
		if (!PublicHolder.Instance.GlobalData.DoSystem.IsDomainValid)
			return ;
		PublicHolder.Instance.GlobalData.iAreaFriendIdx = 3 ;
		PrepareShowAreaInfo() ;
	}
	
	bool CheckIfSameProviceCity() {
		// True only when the third and second names are equal and not empty; two null names give
		// false.
		return string.Equals(PublicHolder.Instance.GlobalData.DoSystem.ThirdName,
			PublicHolder.Instance.GlobalData.DoSystem.SecondName)
			&& !string.IsNullOrEmpty(PublicHolder.Instance.GlobalData.DoSystem.ThirdName) ;
	}
	
	/// <summary>
	/// Names longer than five characters are cut to four plus "...". For example, a six-character
	/// name shows four characters and "...", while a five-character name is shown whole.
	/// </summary>
	void RefreshBtnState() {
		string firstName,secondName, thirdName, fourthName ;
		firstName = PublicHolder.Instance.GlobalData.DoSystem.FirstName ;
		secondName = PublicHolder.Instance.GlobalData.DoSystem.SecondName ;
		thirdName = PublicHolder.Instance.GlobalData.DoSystem.ThirdName ;
		fourthName = PublicHolder.Instance.GlobalData.DoSystem.FourthName ;
		
		if (!string.IsNullOrEmpty(firstName)) {
			STAreaNames[2].Text = firstName.Length > 5 ? firstName.Substring(0, 4) + "..." : firstName ;
		}
		if (!string.IsNullOrEmpty(secondName)) {
			STAreaNames[1].Text = secondName.Length > 5 ? secondName.Substring(0, 4) + "..." : secondName ;
		}	
		if (!string.IsNullOrEmpty(thirdName)) {
			// With IsSameCity the third label shows the fourth name. This matches
			// PrepareShowAreaInfo, which asks for level 4 in that case.
			if (PublicHolder.Instance.GlobalData.DoSystem.IsSameCity) {
				thirdName = fourthName ;
			}
			STAreaNames[0].Text = thirdName.Length > 5 ? thirdName.Substring(0, 4) + "..." : thirdName ;
		}
		for (int index = 0; index < TrBtnEn.Length; index++) {
			// Selected index 2 gives TrBtnEn[1] scale one and TrBtnDis[1] scale zero, and every
			// other pair the opposite.
			TrBtnEn[index].localScale = Vector3.one * ((index + 1) == PublicHolder.Instance.GlobalData.iAreaFriendIdx ? 1 : 0) ;
			TrBtnDis[index].localScale = Vector3.one * ((index + 1) == PublicHolder.Instance.GlobalData.iAreaFriendIdx ? 0 : 1) ;
		}
		TrLocateBtnInBar.gameObject.SetActive(true) ;
	}
	
	/// <summary>
	/// Labels and button states are refreshed first, so they change even while a request is
	/// pending. The cached list is used unless it is empty or its NextRefreshTime slot has passed.
	/// Area 3 uses slot 0 and level 1, area 2 slot 1 and level 2, area 1 slot 2 and level 3 or 4.
	/// An empty name for the chosen level does nothing.
	/// </summary>
	void PrepareShowAreaInfo() {
		RefreshBtnState() ;
		string firstName,secondName, thirdName, fourthName ;
		firstName = PublicHolder.Instance.GlobalData.DoSystem.FirstName ;
		secondName = PublicHolder.Instance.GlobalData.DoSystem.SecondName ;
		thirdName = PublicHolder.Instance.GlobalData.DoSystem.ThirdName ;
		fourthName = PublicHolder.Instance.GlobalData.DoSystem.FourthName ;
		PublicHolder.Instance.GlobalData.Logger(" prepare show " + PublicHolder.Instance.GlobalData.iAreaFriendIdx, false) ;
		switch (PublicHolder.Instance.GlobalData.iAreaFriendIdx) {
		case 3:
			if (!string.IsNullOrEmpty(firstName) ) {
				if (PublicHolder.Instance.GlobalData.DoSystem.ListOfFirstDomain.Count <= 0 ||
					PublicHolder.Instance.GlobalData.DoSystem.NextRefreshTime[0] < System.DateTime.Now)
				{
					PublicHolder.Instance.GlobalData.Logger(" sync data from server", false) ;
					CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
					PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDomainRankList_Event -= OnGetPlayerDomainRankList ;
					PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDomainRankList_Event += OnGetPlayerDomainRankList ;
					PublicHolder.Instance.GlobalData.client.GetPlayerDomainRankList(PublicHolder.Instance.GlobalData.myId,
						1, true) ;
				} else {
					PublicHolder.Instance.GlobalData.Logger(" final show ..", false) ;
					FinalShowAreaInfo() ;
				}
			}
			break ;
		case 2:
			if (!string.IsNullOrEmpty(secondName)) {
				if (PublicHolder.Instance.GlobalData.DoSystem.ListOfSecondDomain.Count <= 0 ||
					PublicHolder.Instance.GlobalData.DoSystem.NextRefreshTime[1] < System.DateTime.Now)
				{
					CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
					PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDomainRankList_Event -= OnGetPlayerDomainRankList ;
					PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDomainRankList_Event += OnGetPlayerDomainRankList ;
					PublicHolder.Instance.GlobalData.client.GetPlayerDomainRankList(PublicHolder.Instance.GlobalData.myId,
						2, true) ;
				} else {
					FinalShowAreaInfo() ;
				}
			}
			break ;
		case 1:
			if (!string.IsNullOrEmpty(thirdName)) {
				if (PublicHolder.Instance.GlobalData.DoSystem.ListOfThirdDomain.Count <= 0 ||
					PublicHolder.Instance.GlobalData.DoSystem.NextRefreshTime[2] < System.DateTime.Now)
				{
					CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
					PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDomainRankList_Event -= OnGetPlayerDomainRankList ;
					PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDomainRankList_Event += OnGetPlayerDomainRankList ;
					// For area 1 the server is asked for level 3, or level 4 when IsSameCity is
					// set.
					if (!PublicHolder.Instance.GlobalData.DoSystem.IsSameCity) {
						PublicHolder.Instance.GlobalData.client.GetPlayerDomainRankList(PublicHolder.Instance.GlobalData.myId,
							3, true) ;
					} else {
						PublicHolder.Instance.GlobalData.client.GetPlayerDomainRankList(PublicHolder.Instance.GlobalData.myId,
							4, true) ;
					}
				} else {
					FinalShowAreaInfo() ;
				}
			}
			break ;
		default :
			break ;
		}
		
	}
	
	/// <summary>
	/// The DoSystem list slot is 4 minus the area index (1→3, 2→2, 3→1). It is cleared before
	/// parsing, so stale entries are gone even when the reply carries only a status.
	/// </summary>
	void OnGetPlayerDomainRankList(bool isSuccess, Table tab) {
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDomainRankList_Event -= OnGetPlayerDomainRankList ;
		if (isSuccess && tab != null) {
			PublicHolder.Instance.GlobalData.DoSystem.Clear(4 - PublicHolder.Instance.GlobalData.iAreaFriendIdx) ;
			// A reply with four or fewer columns is a status, not rows. A -1 in column 0 restores
			// the domain state from columns 2 and 3, shows word 10 and restarts the countdown; any
			// other value leaves the list empty.
			if (tab.FieldCount <= 4) {
				if (tab.Value.Count > 0) {
					int res = 0 ;
					if (!int.TryParse(tab.Value[0][0], out res)) {
						res = 0 ;
					}
					if (res == -1) {
						PublicHolder.Instance.GlobalData.DoSystem.ResetDomainState(tab.Value[0][2], tab.Value[0][3]) ;
						CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[10], 2) ;
						isGetRankStatusFromServer = true ;
					}
				}
			} else {
				// Row columns: 0 role id (rows that fail to parse are skipped), 1 level, 2 name, 3
				// ninja kind, 4 cup, 5 weapon id, 6 weapon rank, 7 dragon, 9 passed through as a
				// raw string, 10 dressed, 12 vip, 13 skin, 14 view count. Other bad numbers fall
				// back to 0.
				for (int index = 0; index < tab.Value.Count; index++) {
					uint roleId = 0 ;					
					if (!uint.TryParse(tab.Value[index][0], out roleId))
						continue ;
					uint ninjaLv = 0 ;
					if (!uint.TryParse(tab.Value[index][1], out ninjaLv)) {
						ninjaLv = 0 ;
					}
					string roleName = tab.Value[index][2] ;
					NinjaName priKind = NinjaName.XiaoHei ;
					int ninjaKind = -1;
					// A kind outside 0 to NinjaKind-1, or one that does not parse, keeps
					// NinjaName.XiaoHei.
					if (int.TryParse(tab.Value[index][3], out ninjaKind) 
						&& ninjaKind >= 0 && ninjaKind < PublicHolder.Instance.GlobalData.NinjaKind) {
						priKind = (NinjaName)ninjaKind ;
					} 
					byte cup = 0 ;
					if (!byte.TryParse(tab.Value[index][4], out cup)) {
						cup = 0 ;
					}
					// Starts from the default weapon template id, which is replaced only by a
					// parsed id that IsWeaponIDCorrect accepts.
					int weaponIndex = PublicHolder.Instance.GlobalData.weaponTemp_Default.id ;
					int cc = -1;
					if (int.TryParse(tab.Value[index][5], out cc) 
						&& PublicHolder.Instance.GlobalData.IsWeaponIDCorrect(cc)) {
						weaponIndex = cc ;
					}
					byte weaponRanK = 0 ;
					if (!byte.TryParse(tab.Value[index][6], out weaponRanK)) {
						weaponRanK = 0 ;
					}
					DragonName dra = DragonName.Nothing ;
					int d = -1 ;
					// Dragon value d maps to (DragonName)(d + 1) when 0 ≤ d < DragonKind - 1, and
					// otherwise to Nothing. With DragonKind 5, d 0 to 3 becomes 1 to 4. An
					// unparsable value becomes 0 and so maps to (DragonName)1.
					if (!int.TryParse(tab.Value[index][7], out d)) {
						d = 0;
					}
					if (d >= 0 && d < PublicHolder.Instance.GlobalData.DragonKind - 1) {
						dra = (DragonName)(d + 1);
					}
					else {
						dra = DragonName.Nothing ;
					}
					byte dressed  ;
					if (!byte.TryParse(tab.Value[index][10], out dressed)) {
						dressed = 0 ;
					}
					byte vip ;
					if (!byte.TryParse(tab.Value[index][12], out vip)) {
						vip = 0 ;
					}
					byte skin ;
					if (!byte.TryParse(tab.Value[index][13], out skin)) {
						skin = 0 ;
					}
					uint viewCount;
					if (!uint.TryParse(tab.Value[index][14], out viewCount)) {
						viewCount = 0;
					}
					PublicHolder.Instance.GlobalData.Logger(" name is " + roleName + " ninja is " + priKind + 
						"skin is " + skin, false) ;
					// Slot 4 minus the area index, the same slot that was cleared above; the level
					// is narrowed to a byte.
					PublicHolder.Instance.GlobalData.DoSystem.AddOrReplace(
						4 - PublicHolder.Instance.GlobalData.iAreaFriendIdx, roleId, cup,
						roleName, priKind, (byte)ninjaLv, 
						weaponIndex, weaponRanK, dra, 0, tab.Value[index][9],
						dressed, vip, skin, viewCount) ;
				}
				// Slot 3 minus the area index, so area 1 renews NextRefreshTime[2], area 2 [1] and
				// area 3 [0], the same entries PrepareShowAreaInfo checks.
				PublicHolder.Instance.GlobalData.DoSystem.ResetNextRefreshTime(3 - PublicHolder.Instance.GlobalData.iAreaFriendIdx) ;
			}
			
			// Runs after both the status branch and the row branch; a failed reply only hides the
			// wait circle.
			FinalShowAreaInfo() ;
		}
	}
	
	/// <summary>
	/// Sorts the selected slot with the player's id before binding, then restores the bar buttons
	/// that ClickReLocateBtn hid by scaling them to zero.
	/// </summary>
	void FinalShowAreaInfo () {
		SLArea.gameObject.SetActive(true);
		TrAllBarBtns.localScale = Vector3.one ;
		PublicHolder.Instance.GlobalData.DoSystem.SortAndRank(4 - PublicHolder.Instance.GlobalData.iAreaFriendIdx, PublicHolder.Instance.GlobalData.myId) ;
		switch (PublicHolder.Instance.GlobalData.iAreaFriendIdx) {
		case 1:
			SLArea.SetDataSource(PublicHolder.Instance.GlobalData.DoSystem.ListOfThirdDomain) ;
			break ;
		case 2 :
			SLArea.SetDataSource(PublicHolder.Instance.GlobalData.DoSystem.ListOfSecondDomain) ;
			break ;
		case 3:
			SLArea.SetDataSource(PublicHolder.Instance.GlobalData.DoSystem.ListOfFirstDomain) ;
			break ;
		default :
			break ;
		}
		// Unity's bool conversion on a Transform makes this false when HeadBanner is unassigned or
		// destroyed, and then the banner and dock mode are skipped.
		if (HeadBanner) {
			SLArea.AddHeadBanner(HeadBanner, yValue) ;
			SLArea.SetDockLowerMode(yValue);
		}
	}
	
	/// <summary>
	/// Invoked every second by ClickLocate. The 31st call, or the first one after a location
	/// arrives, cancels the repeat and hides the wait circle. For example, with no fix the retry
	/// prompt appears about 31 seconds after the click.
	/// </summary>
	void CheckIfGetLocation() {
		iCheckCount++;
		
		if (iCheckCount > 30 || CSLocationService.singleLocation.located) {
			print (" in check if get location cancel");
			CancelInvoke("CheckIfGetLocation") ;
			CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		}
		if (CSLocationService.singleLocation.located) {
			// Word 6 becomes the first name and province, city and district the other three. Only
			// when ResetName accepts them is the server told, with the three parts trimmed;
			// otherwise the retry prompt appears.
			if (PublicHolder.Instance.GlobalData.DoSystem.ResetName(PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[6],
				CSLocationService.singleLocation.Province, CSLocationService.singleLocation.City, CSLocationService.singleLocation.District))
			{
				CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
				PublicHolder.Instance.NetworkCallback.Callback_SetPlayerDomainInfo_Event -= OnSetPlayerDomainInfo ;
				PublicHolder.Instance.NetworkCallback.Callback_SetPlayerDomainInfo_Event += OnSetPlayerDomainInfo ;
				PublicHolder.Instance.GlobalData.client.SetPlayerDomainInfo(PublicHolder.Instance.GlobalData.myId, 
					PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[6],
					CSLocationService.singleLocation.Province.Trim(),
					CSLocationService.singleLocation.City.Trim(),
					CSLocationService.singleLocation.District.Trim(), true) ;
			}
			else {
				ShowReGetDomainInfoBtn() ;
			}
		}
		else if (iCheckCount > 30) {
			ShowReGetDomainInfoBtn() ;
		}
	}
	
	/// <summary>
	/// Column 0 result: 0 shows the list and refreshes the bank, 1 shows word 7 and the retry
	/// prompt, 2 shows word 8 and the list, 3 opens the buy prompt and refreshes the bank, and -1
	/// restores the domain state. An unparsable value stays -3, which matches no case, so nothing
	/// changes on screen.
	/// </summary>
	void OnSetPlayerDomainInfo(bool isSuccess, Table tab) {
		PublicHolder.Instance.GlobalData.Logger(" on set player domain info " + isSuccess + " tab is " + tab, false) ;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		PublicHolder.Instance.NetworkCallback.Callback_SetPlayerDomainInfo_Event -= OnSetPlayerDomainInfo ;
		if (isSuccess && tab != null && tab.Value.Count > 0) {
			int res = -3 ;
			if (!int.TryParse(tab.Value[0][0], out res)) {
				res = -3 ;
			}
			switch (res) {
			case 0 :
				ShowAreaRank() ;
				if (tab.FieldCount >= 3) {
					// Needs at least three columns; columns 2 and 1 are passed to Bank.Reset in
					// that order.
					PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][2], tab.Value[0][1], true) ;
				}
				break ;
			case 1 :
				CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[7], 2) ;
				ShowReGetDomainInfoBtn() ;
				break ;
			case 2 :
				CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[8], 2) ;
				ShowAreaRank() ;
				break ;
			case 3 :
				CSBtnManager.singleBtnManager.ShowBuyCoin(0) ;
				if (tab.FieldCount >= 3) {
					PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][2], tab.Value[0][1], true) ;
				}
				break ;
			case -1 :
				// Needs columns 2 and 3 for the domain state, so a reply of three columns or fewer
				// is ignored.
				if (tab.FieldCount > 3) {
					PublicHolder.Instance.GlobalData.DoSystem.ResetDomainState(tab.Value[0][2], tab.Value[0][3]) ;
					CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[10], 2) ;
					isGetRankStatusFromServer = true ;
				}
				break ;
			}
		} else {
			ShowReGetDomainInfoBtn() ;
		}
	}

	/// <summary>
	/// Hides the list and scales the bar buttons to zero while the relocate panel is shown;
	/// FinalShowAreaInfo or ClickCancelRelocate scales them back.
	/// </summary>
	void ClickReLocateBtn() {
		ShowRelocateBtn();
		SLArea.gameObject.SetActive(false);
		TrAllBarBtns.localScale = Vector3.zero ;
	}
	
	/// <summary>
	/// located is cleared before GetLocation, so an earlier fix cannot end the new polling at once.
	/// Polling starts after one second and repeats each second, matching the 30 s wait-circle
	/// timeout.
	/// </summary>
	void ClickLocate() {
		CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
		CSCallBackEvent.singleCallBack.flWaitTimeout = 30f;
		iCheckCount = 0;
		CSLocationService.singleLocation.located = false ;
		CSLocationService.singleLocation.GetLocation(false) ;
		InvokeRepeating("CheckIfGetLocation", 1, 1) ;
		HideLocateDialog() ;
	}
	
	void ClickRelocate() {
		// Relocating requires at least 100 jades; below that the buy prompt (mode 0) opens
		// instead.
		if (PublicHolder.Instance.GlobalData.Bank.Jades < 100) {
			CSBtnManager.singleBtnManager.ShowBuyCoin(0) ;
		} else {
			ClickLocate() ;
		}
	}
	
	/// <summary>
	/// Restores the bar buttons and the list (from cache or server) without locating again.
	/// </summary>
	void ClickCancelRelocate() {
		TrAllBarBtns.localScale = Vector3.one ;
		HideLocateDialog() ;
		PrepareShowAreaInfo() ;
		TrLocateBtnInBar.gameObject.SetActive(false) ;
	}
	
	/// <summary>
	/// Shrinks the logo to 0.67 over 0.5 s and slides it onto the bar button over 0.8 s. iTween
	/// then calls ShowLocateBtnInBar on this object by name, so that method name must stay
	/// unchanged.
	/// </summary>
	void HideLocateDialog() {
		TrFirstLocation.gameObject.SetActive(false) ;
		TrLocation.gameObject.SetActive(false) ;
		TrLocateLogo.gameObject.SetActive(true) ;
		iTween.ScaleTo(TrLocateLogo.gameObject, iTween.Hash("scale", Vector3.one * 0.67f, "time", 0.5f)) ;
		iTween.MoveTo(TrLocateLogo.gameObject, iTween.Hash("position", TrLocateBtnInBar.localPosition, 
			"time", 0.8f, "islocal", true,
			"oncomplete", "ShowLocateBtnInBar", "oncompletetarget", gameObject)) ;
	}
	
	void ShowLocateBtnInBar() {
		TrLocateBtnInBar.gameObject.SetActive(true) ;
		TrLocateLogo.localPosition = new Vector3(-20, 15, -30) ;
		TrLocateLogo.gameObject.SetActive(false) ;
	}
	
	void ClickGetLastNinjaKing() {
		// Every debounced button here returns while isBtnNotWork is set and otherwise blocks
		// further clicks for 0.5 s.
		if (CSBtnManager.singleBtnManager.isBtnNotWork) {
			return ;
		}
		CSBtnManager.singleBtnManager.DisableBtn(0.5f) ;
		// A cached country ranking is reused until OnGetPlayerDomainRankStatus clears
		// IsGetBestCountry.
		if (!PublicHolder.Instance.GlobalData.DoSystem.IsGetBestCountry) {
			if (!PublicHolder.Instance.GlobalData.client.HeartBeat()) {
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= GetLastNinjaKing ;
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += GetLastNinjaKing ;
				CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
				PublicHolder.Instance.GlobalData.EnableServer(false) ;
			}
			else {
				GetLastNinjaKing(true) ;
			}
		}
		else {
			ShowBestCountry() ;
		}
	}
	
	/// <summary>
	/// Hides the wait circle in every case, and on a restored connection requests the best players
	/// with argument 0.
	/// </summary>
	void GetLastNinjaKing(bool isSuccess) {
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= GetLastNinjaKing ;
		if (isSuccess) {
			PublicHolder.Instance.NetworkCallback.Callback_GetBestPlayers_Event -= OnGetBestPlayers ;
			PublicHolder.Instance.NetworkCallback.Callback_GetBestPlayers_Event += OnGetBestPlayers ;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
			PublicHolder.Instance.GlobalData.client.GetBestPlayers(0, true) ;
		}
		else {
			PublicHolder.Instance.GlobalData.Logger(" get last ninja king fail ...", true) ;
		}
	}
	
	/// <summary>
	/// A reply of four columns or fewer is a status (-1 restores the domain state). Wider replies
	/// are rows: 0 role id, 2 name, 3 level, 4 domain, 5 cup, 6 ninja kind, 7 second cup value, 8
	/// weapon id, 9 weapon plus, 10 weapon rank, 11 dragon, 13 skin.
	/// </summary>
	void OnGetBestPlayers(bool isSuccess, Table tab) {
		PublicHolder.Instance.GlobalData.Logger(" on get best players " + isSuccess + " tab is " + tab, false) ;
		PublicHolder.Instance.NetworkCallback.Callback_GetBestPlayers_Event -= OnGetBestPlayers ;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		if (isSuccess) {
			if (tab != null && tab.Value.Count > 0) {
				if (tab.FieldCount <= 4) {
					int res = 0 ;
					if (!int.TryParse(tab.Value[0][0], out res)) {
						res = 0 ;
					}
					if (res == -1) {
						PublicHolder.Instance.GlobalData.DoSystem.ResetDomainState(tab.Value[0][2], tab.Value[0][3]) ;
						CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[10], 2) ;
						isGetRankStatusFromServer = true ;
					}
				} else {
					for (int index = 0; index < tab.Value.Count; index++) {
						uint roleId = 0 ;
						if (!uint.TryParse(tab.Value[index][0], out roleId)) {
							continue;
						}
						string roleName = tab.Value[index][2];
						uint ninjaLv = 0;
						// Unlike the area list, a row whose level does not parse is skipped
						// entirely.
						if (!uint.TryParse(tab.Value[index][3], out ninjaLv)) {
							continue;
						}
						string priDomain = tab.Value[index][4] ;
						uint cup = 0;
						if (!uint.TryParse(tab.Value[index][5], out cup)) {
							cup = 0;
						}
						NinjaName priKind = NinjaName.XiaoHei ;
						int ninjaKind = -1;
						if (int.TryParse(tab.Value[index][6], out ninjaKind) 
							&& ninjaKind >= 0 && ninjaKind < PublicHolder.Instance.GlobalData.NinjaKind) {
							priKind = (NinjaName)ninjaKind ;
						} 
						byte tCup = 0 ;
						if (!byte.TryParse(tab.Value[index][7], out tCup)) {
							tCup = 0 ;
						}
						int weaponIndex = PublicHolder.Instance.GlobalData.weaponTemp_Default.id ;
						int cc = -1;
						if (int.TryParse(tab.Value[index][8], out cc) 
							&& PublicHolder.Instance.GlobalData.IsWeaponIDCorrect(cc)) {
							weaponIndex = cc ;
						}
						int weaponPlus = 0 ;
						if (!int.TryParse(tab.Value[index][9], out weaponPlus)) {
							weaponPlus = 0 ;
						}
						// A missing, zero or negative weapon plus becomes 1.
						if (weaponPlus <= 0) weaponPlus = 1;
						byte weaponRank = 0 ;
						if (!byte.TryParse(tab.Value[index][10], out weaponRank)) {
							weaponRank = 0 ;
						}
						DragonName dra = DragonName.Nothing ;
						int d = -1 ;
						if (!int.TryParse(tab.Value[index][11], out d)) {
							d = 0;
						}
						byte skin = 0 ;
						// The skin column is read only when there are more than 13 columns; a
						// 13-column reply keeps skin 0.
						if (tab.FieldCount > 13 && !byte.TryParse(tab.Value[index][13], out skin)) {
							skin = 0 ;
						}
						// Same dragon mapping as the area list: d in 0 to DragonKind-2 becomes d +
						// 1, anything else Nothing.
						if (d >= 0 && d < PublicHolder.Instance.GlobalData.DragonKind - 1) {
							dra = (DragonName)(d + 1);
						}
						else {
							dra = DragonName.Nothing ;
						}
						
						PublicHolder.Instance.GlobalData.DoSystem.AddCountryRankDomainProperty(
							ninjaLv, priDomain, roleId, roleName, cup, priKind, tCup, weaponIndex, weaponPlus, 
							weaponRank, dra, skin) ;
					}
					// Sorted before display, so the list and the No1Player header show ranked
					// data.
					PublicHolder.Instance.GlobalData.DoSystem.SortCountryRank() ;
					ShowBestCountry() ;
				}
			}
			else {
				// An empty successful reply shows word 9 instead of the list.
				CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[9], 2f);
			}
		}
		else {
			PublicHolder.Instance.GlobalData.Logger("OnGetBestPlayers fail ..", true) ;
		}
	}
	
	/// <summary>
	/// The header for the top player is filled only when TrCountryBestBanner is assigned; it reads
	/// DoSystem.No1Player directly.
	/// </summary>
	private void ShowBestCountry() {
		TrCountryBest.gameObject.SetActive(true) ;
		SLCountryBest.SetDataSource(PublicHolder.Instance.GlobalData.DoSystem.ListOfCountryRank) ;
		if (TrCountryBestBanner) {
			SLCountryBest.AddHeadBanner(TrCountryBestBanner, yValue) ;
			SLCountryBest.SetDockLowerMode(yValue);
			CSGlobalData.DomainProperty no1Player = PublicHolder.Instance.GlobalData.DoSystem.No1Player ;
			PSBestHead.DoAnim(no1Player.Suffix, false) ;
			STBestNinjaLv.Text = no1Player.NinjaLevel.ToString() ;
			STBestCup.Text = no1Player.Cup.ToString() ;
			STBestName.Text = no1Player.Name ;
		}	
	}
	
	void ClickCountryBestPlayer() {
		// Details are fetched once per top player: with CharDetails already set, the info view
		// opens at once. The reconnect path also calls ClearAllSendPackages before
		// EnableServer(false).
		if (PublicHolder.Instance.GlobalData.DoSystem.No1Player != null) {
			if (PublicHolder.Instance.GlobalData.DoSystem.No1Player.CharDetails == null) { 
				if (!PublicHolder.Instance.GlobalData.client.HeartBeat()) {
					PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= ClickFriendBtnEntry ;
					PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += ClickFriendBtnEntry ;
					CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
					PublicHolder.Instance.GlobalData.client.ClearAllSendPackages() ;
					PublicHolder.Instance.GlobalData.EnableServer(false) ;
				}
				else {
					ClickFriendBtnEntry(true) ;
				}
			} else {
				CSNinja.singleNinja.ClickDomainInfo(PublicHolder.Instance.GlobalData.DoSystem.No1Player) ;
			}
		}
	}
	
	/// <summary>
	/// Requests the detail record for No1Player.ID; a failed reconnect only hides the wait circle.
	/// </summary>
	void ClickFriendBtnEntry(bool isSuccess) {
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= ClickFriendBtnEntry ;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		if (isSuccess) {
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
			PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDetailInfo_Event -= OnClickFriendBtn ;
			PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDetailInfo_Event += OnClickFriendBtn ;
			PublicHolder.Instance.GlobalData.client.GetPlayerDetailInfo(PublicHolder.Instance.GlobalData.DoSystem.No1Player.ID, true) ;
		}
	}
	
	/// <summary>
	/// The first row holds four columns per ninja kind: level, bonus, weapon id, rank. Ninja 2, for
	/// example, uses columns 8 to 11, and kinds with level 0 are skipped. Dragon levels follow from
	/// column 28 and the skill value sits in column 33.
	/// </summary>
	void OnClickFriendBtn(bool isSuccess, Table tab) {
		PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDetailInfo_Event -= OnClickFriendBtn ;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		if (isSuccess && tab != null) {
			TableManager tblMgr = SystemEnv.GetInstance().GetManager<TableManager>();
			WeaponTable wtbl = tblMgr.GetTable<WeaponTable>() ;
			Weapon wb ;
			List<CSGlobalData.FriendDetail> detail = new List<CSGlobalData.FriendDetail>() ;
			List<ViewDragonInfoData> dragon = new List<ViewDragonInfoData>();
			CSGlobalData.CharacterDetails char_detail = null;
			//Init detail and dragon
			
			uint lv = 0;
			int pus = 0 ;
			uint weaponID = 0;
			uint rank = 0;
			uint gods = 0;
			int weaponPlus = 0 ;
			//init ninja	
			for (int i = 0 ; i < PublicHolder.Instance.GlobalData.NinjaKind; i++){
				if (!uint.TryParse(tab.Value[0][i * 4], out lv)) {//此为等级
					lv = 0 ;
				}
				if (lv > 0) {
					if (!int.TryParse(tab.Value[0][i * 4 + 1], out pus)) {//此为加成
						pus = 0 ;
					}
					if (!uint.TryParse(tab.Value[0][i * 4 + 2], out weaponID)) {
						// An unparsable weapon id falls back to the default template id, and an
						// unparsable rank to 1.
						weaponID = (uint) PublicHolder.Instance.GlobalData.weaponTemp_Default.id ;
					}
					if (!uint.TryParse(tab.Value[0][i * 4 + 3], out rank)) {//等级
						rank = 1 ;
					}
					// weaponPlus is taken from the weapon table's Star for that id, not from the
					// reply.
					wb = wtbl.GetRecordByKey(weaponID);
					weaponPlus = wb.Star ;
					detail.Add(new CSGlobalData.FriendDetail(
						((uint)i), lv, pus, weaponID, rank, weaponPlus));
				}

			}
			//init dragon
			uint gods_lv = 0;
			// Reads DragonKind - 1 columns from 28 upward. With DragonKind 6 that is columns 28 to
			// 32, stored as indices 0 to 4, and zero levels are left out.
			for (int i = 0 ; i < PublicHolder.Instance.GlobalData.DragonKind - 1; i++){
				if (!uint.TryParse(tab.Value[0][28 + i], out gods_lv)) {//此为等级
					gods_lv = 0 ;
				}
				
				if (gods_lv > 0) {
					ViewDragonInfoData temp = new ViewDragonInfoData();
					temp.DragonIndex = (uint)i;
					temp.DragonLevel = gods_lv;
					dragon.Add(temp);
				}
			}
			if (!uint.TryParse(tab.Value[0][33], out gods)) {//神技
				gods = 0 ;
			}
			
			// Cached on No1Player, so ClickCountryBestPlayer skips the request next time.
			char_detail = new CSGlobalData.CharacterDetails (detail, dragon, gods);
			PublicHolder.Instance.GlobalData.DoSystem.No1Player.CharDetails = char_detail;
			CSNinja.singleNinja.ClickDomainInfo(PublicHolder.Instance.GlobalData.DoSystem.No1Player) ;
		}
	}
	
	void ClickCloseCountryBest() {
		TrCountryBest.gameObject.SetActive(false) ;
	}
	
	/// <summary>
	/// Between 02:00 and 05:59 nothing is redrawn and the previous counts stay. Otherwise the
	/// record for the current hour supplies the ranges, and the int overload of Random.Range
	/// excludes its upper limit, so limits 100 and 200 give 100 to 199. Each pass starts a fresh
	/// coroutine after the wait and then ends, so one loop stays alive until the object is
	/// destroyed or disabled.
	/// </summary>
	IEnumerator CheckNum(float _waitTime)
	{
		if(DateTime.Now.Hour>=6||DateTime.Now.Hour<2){
 		numpeoplerandom=numpeoplerandomtable.GetRecordByKey(Convert.ToByte(DateTime.Now.Hour));
		ClassicNum=UnityEngine.Random.Range((int)numpeoplerandom.LowerLimit_1,(int)numpeoplerandom.UpperLimit_1);
		WindNum=UnityEngine.Random.Range((int)numpeoplerandom.LowerLimit_2,(int)numpeoplerandom.UpperLimit_2);}
		yield return new WaitForSeconds(_waitTime);
		StartCoroutine(CheckNum(_waitTime)) ;
	}
	
	void ClickCoinEntry(){
		// Outside PvP time, error 4 is shown without the debounce check. Any earlier error or
		// choose window is destroyed first, so only one instance exists.
		if (!PublicHolder.Instance.GlobalData.DoSystem.isPvpTime()) {
			if (TheNinjaWarError != null) {
				Destroy (TheNinjaWarError);
			}
			TheNinjaWarError = (GameObject)Instantiate (ObjNinjaWarError);
			TheNinjaWarError.GetComponent<CsNinjaWarError> ().ShowErrorMessage (4);
		} else {
			if (CSBtnManager.singleBtnManager.isBtnNotWork) {
				return ;
			}
			CSBtnManager.singleBtnManager.DisableBtn(0.5f) ;
			// Enough coins opens the choose window with the current player counts and records
			// pvpCostMode 1; otherwise the buy prompt opens with mode 1.
			if (PublicHolder.Instance.GlobalData.Bank.Coins >= (ulong)pvpCoinCost.con_num) {
				if (TheNinjaWarChoose != null) {
					Destroy (TheNinjaWarChoose);
				}
				TheNinjaWarChoose = (GameObject)Instantiate (ObjNinjaWarChoose);
				TheNinjaWarChoose.GetComponent<CSNinjaWarsChoose> ().SetPlayNum (ClassicNum, WindNum);
				PublicHolder.Instance.GlobalData.pvpCostMode = 1;

			} else {
				CSBtnManager.singleBtnManager.ShowBuyCoin (1);
			}
		}
	}
	
	void ClickJadeEntry(){
		if (!PublicHolder.Instance.GlobalData.DoSystem.isPvpTime()) {
			if (TheNinjaWarError != null) {
				Destroy (TheNinjaWarError);
			}
			TheNinjaWarError = (GameObject)Instantiate (ObjNinjaWarError);
			TheNinjaWarError.GetComponent<CsNinjaWarError> ().ShowErrorMessage (4);
		} else {
			if (CSBtnManager.singleBtnManager.isBtnNotWork) {
				return ;
			}
			CSBtnManager.singleBtnManager.DisableBtn(0.5f) ;
			// Same flow as the coin entry, but it checks jades, records pvpCostMode 2 and opens
			// the buy prompt with mode 0.
			if (PublicHolder.Instance.GlobalData.Bank.Jades >= (ulong)pvpJadeCost.con_num) {
				if (TheNinjaWarChoose != null) {
					Destroy (TheNinjaWarChoose);
				}
				TheNinjaWarChoose = (GameObject)Instantiate (ObjNinjaWarChoose);
				TheNinjaWarChoose.GetComponent<CSNinjaWarsChoose> ().SetPlayNum (ClassicNum, WindNum);
				PublicHolder.Instance.GlobalData.pvpCostMode = 2;
			} else {
				CSBtnManager.singleBtnManager.ShowBuyCoin (0);
			}
		}
	}

	/// <summary>
	/// Hands control back to the button manager, resets the game mode to Normal and reinitialises
	/// the background with id 12.
	/// </summary>
	private void ClickCloseNinjaWars() {
		if (CSBtnManager.singleBtnManager.isBtnNotWork) {
			return ;
		}
		CSBtnManager.singleBtnManager.DisableBtn(0.5f) ;
		CSBtnManager.singleBtnManager.showNinjaWarEntry() ;
		CSBtnManager.singleBtnManager.ShowMenu1Items() ;
		CSBtnManager.singleBtnManager.hideNinjaWarInterface() ;
		PublicHolder.Instance.GlobalData.theGameMode = GameMode.Normal;
		CSNinja.singleNinja.InitGameBG(12, false) ;
	}
	
	/// <summary>
	/// Requires a valid domain period, otherwise it shows word 10. A manual press is debounced; a
	/// system press skips the debounce and marks the coming reply as silent.
	/// </summary>
	private void ClickNinjaWarHistoryBtn() {
		if (!PublicHolder.Instance.GlobalData.DoSystem.isDomainValidTime()) {
			CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[10], 2) ;
			return ;
		}
		if (!isClickNinjaWarHistoryBtnBySystem) { // 手动按 而不是系统自动按
			if (CSBtnManager.singleBtnManager.isBtnNotWork) {
				return ;
			}
			CSBtnManager.singleBtnManager.DisableBtn(0.5f) ;
		} else {
			isClickNinjaWarHistoryBtnBySystem = false ;
			isGetPvpInfoBySystem = true ;
		}
		if (!PublicHolder.Instance.GlobalData.client.HeartBeat()) {
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= NinjaWarHistoryEntry ;
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += NinjaWarHistoryEntry ;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
			PublicHolder.Instance.GlobalData.client.ClearAllSendPackages() ;
			PublicHolder.Instance.GlobalData.EnableServer(false) ;
		} 
		else {
			NinjaWarHistoryEntry(true) ;
		}
	}

	/// <summary>
	/// On a lost connection the silent flag is cleared, so a later manual reply still opens its
	/// window.
	/// </summary>
	private void NinjaWarHistoryEntry(bool isSuccess) {
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= NinjaWarHistoryEntry ;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		if (isSuccess) {
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
			PublicHolder.Instance.NetworkCallback.Callback_GetAllPvpWaitingInfo_Event -= OnGetAllPvpWaitingInfo ;
			PublicHolder.Instance.NetworkCallback.Callback_GetAllPvpWaitingInfo_Event += OnGetAllPvpWaitingInfo ;
			PublicHolder.Instance.GlobalData.client.GetAllPvpWaitingInfo(PublicHolder.Instance.GlobalData.myId, true) ;
		}
		else {
			isGetPvpInfoBySystem = false ;
		}
	}
    
	/// <summary>
	/// Turns pending match records into self/opponent pairs. Unmatched ones are listed in the
	/// history window, and matched ones are queued for billing.
	/// </summary>
	void OnGetAllPvpWaitingInfo(bool isSuccess, Table tab) {
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		PublicHolder.Instance.NetworkCallback.Callback_GetAllPvpWaitingInfo_Event -= OnGetAllPvpWaitingInfo ;
		// Captured and cleared before any early return, so the silent mode affects only this
		// reply.
		bool isInShopHome = isGetPvpInfoBySystem ;
		isGetPvpInfoBySystem = false ;
		if (!isSuccess || tab == null || tab.Value == null || tab.Value.Count <= 0) {
			
			// A manual request with nothing pending still opens an empty history window; a silent
			// one shows nothing.
			if (!isInShopHome) {
				if (TheNinjaWarHistory != null) {
					Destroy (TheNinjaWarHistory);
				}
				
				TheNinjaWarHistory = (GameObject)Instantiate (ObjNinjaWarHistory);
				TheNinjaWarHistory.GetComponent<NinjaWarHistory> ().SetScrollList (new List<CSGlobalData.NinjaWarHistoryDetail>());
			}
			
			return;
		}
		// 只要这个数字大于28则表示有结果了
		if (tab.FieldCount < 29) {
			// Fewer than 29 columns means no records. Only a four-column reply changes state,
			// restoring the domain state from columns 2 and 3 and showing word 10.
			if (tab.FieldCount == 4) { // 验证过期了                
				PublicHolder.Instance.GlobalData.DoSystem.ResetDomainState (tab.Value [0] [2], tab.Value [0] [3]);
				CSReceiveRewardDialog.Instance.ShowReceivedWord (PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface [10], 2f);
			}
			return;
		} else {
			// Row layout: 0 record id, 1 expire time, 2 server time, 3 first player id, 4 to 15
			// the first player's block, 16 second player id, 17 to 28 the second player's block.
			// Rows with a zero or unparsable id or time are skipped.
			resultList.Clear ();
			for (int index = 0; index < tab.Value.Count; index++) {
				ulong recordId = 0ul ;
				if (!ulong.TryParse(tab.Value[index][0], out recordId) || recordId <= 0) {
					continue ;
				}
				uint firstId = 0 ;
				if (!uint.TryParse(tab.Value[index][3], out firstId) || firstId <= 0) {
					continue ;
				}
				uint secondId = 0 ;
				if (!uint.TryParse(tab.Value[index][16], out secondId) || secondId <= 0) {
					continue ;
				}
				int tempMyself = -1 ;
				int tempCompetitor = -1 ;
				// The block offset picks the player's own block: 0 when listed first, 13 when
				// second. For example, as second player the own cost index is column 17 and the
				// own nickname column 28.
				if (firstId == PublicHolder.Instance.GlobalData.myId) {
					tempMyself = 0 ;
					tempCompetitor = 13 ;
				} else if (secondId == PublicHolder.Instance.GlobalData.myId) {
					tempMyself = 13 ;
					tempCompetitor = 0 ;
				}
				if (tempMyself < 0) {
					Debug.LogWarning ("The PVP record is not about me? firstId = " + firstId + ", secondId = " + secondId);
					continue ;
				}
				int expire = 0 ;
				if (!int.TryParse(tab.Value[index][1], out expire) || expire <= 0) {
					Debug.LogWarning ("ExpireTime is not valid!");
					continue ;
				}
				int serverTime = 0 ;
				if (!int.TryParse(tab.Value[index][2], out serverTime) || serverTime <= 0) {
					Debug.LogWarning ("ServerTime is not valid!");
					continue ;
				}
				// Each block holds, in order from offset 4: cost index, end time, score, distance,
				// ninja, dress, level, rank, title, cups, skin, nickname. Unparsable numbers
				// become 0.
				int myPhysicalIndex = 0;
				if (!int.TryParse(tab.Value[index][4 + tempMyself], out myPhysicalIndex)) {
					myPhysicalIndex = 0;
				}
				int endTime = 0;
				if (!int.TryParse(tab.Value[index][5 + tempMyself], out endTime)) {
					endTime = 0;
				}
				uint pvpScore = 0;
				if (!uint.TryParse(tab.Value[index][6 + tempMyself], out pvpScore)) {
					pvpScore = 0;
				}
				uint pvpDistance = 0;
				if (!uint.TryParse(tab.Value[index][7 + tempMyself], out pvpDistance)) {
					pvpDistance = 0;
				}
				int myNinjaIndex = 0;
				if (!int.TryParse(tab.Value[index][8 + tempMyself], out myNinjaIndex)) {
					myNinjaIndex = 0;
				}
				int myDressIndex = 0;
				if (!int.TryParse(tab.Value[index][9 + tempMyself], out myDressIndex)) {
					myDressIndex = 0;
				}
				int myLevel = 0;
				if (!int.TryParse(tab.Value[index][10 + tempMyself], out myLevel)) {
					myLevel = 0;
				}
				int myRank = 0;
				if (!int.TryParse(tab.Value[index][11 + tempMyself], out myRank)) {
					myRank = 0;
				}
				int titleIndex = 0 ;
				if (!int.TryParse(tab.Value[index][12 + tempMyself], out titleIndex)) {
					titleIndex = 0 ;
				}
				int cupCount = 0;
				if (!int.TryParse(tab.Value[index][13 + tempMyself], out cupCount)) {
					cupCount = 0;
				}
				int skin = 0;
				if (!int.TryParse(tab.Value[index][14 + tempMyself], out skin)) {
					skin = 0;
				}
				string nickName = tab.Value[index][15 + tempMyself];

				int tempPhysicalIndex = 0;
				if (!int.TryParse(tab.Value[index][4 + tempCompetitor], out tempPhysicalIndex)) {
					tempPhysicalIndex = 0;
				}
				int tempEndTime = 0;
				if (!int.TryParse(tab.Value[index][5 + tempCompetitor], out tempEndTime)) {
					tempEndTime = 0;
				}
				uint tempPvpScore = 0;
				if (!uint.TryParse(tab.Value[index][6 + tempCompetitor], out tempPvpScore)) {
					tempPvpScore = 0;
				}
				uint tempPvpDistance = 0;
				if (!uint.TryParse(tab.Value[index][7 + tempCompetitor], out tempPvpDistance)) {
					tempPvpDistance = 0;
				}
				int tempNinjaIndex = 0;
				if (!int.TryParse(tab.Value[index][8 + tempCompetitor], out tempNinjaIndex)) {
					tempNinjaIndex = 0;
				}
				int tempDressIndex = 0;
				if (!int.TryParse(tab.Value[index][9 + tempCompetitor], out tempDressIndex)) {
					tempDressIndex = 0;
				}
				int tempLevel = 0;
				if (!int.TryParse(tab.Value[index][10 + tempCompetitor], out tempLevel)) {
					tempLevel = 0;
				}
				int tempRank = 0;
				if (!int.TryParse(tab.Value[index][11 + tempCompetitor], out tempRank)) {
					tempRank = 0;
				}
				int tempTitleIndex = 0 ;
				if (!int.TryParse(tab.Value[index][12 + tempCompetitor], out tempTitleIndex)) {
					tempTitleIndex = 0 ;
				}
				int tempCupCount = 0;
				if (!int.TryParse(tab.Value[index][13 + tempCompetitor], out tempCupCount)) {
					tempCupCount = 0;
				}
				int tempSkin = 0;
				if (!int.TryParse(tab.Value[index][14 + tempCompetitor], out tempSkin)) {
					tempSkin = 0;
				}
				string tempNickName = tab.Value[index][15 + tempCompetitor];
				
				// A record counts as decided when the opponent has an end time or the server clock
				// has reached the expire time.
				bool isMatched = (tempEndTime > 0) || (serverTime >= expire);
				if (isMatched) {
					// With no own end time, the player's score and distance drop to 0, so an
					// opponent with any score wins.
					if (endTime <= 0) { // 居然出现了中途退出的情况- -！
						pvpScore = 0; // 自己的为0
						pvpDistance = 0; // 自己的为0
					} else if (endTime > expire) {
						// Finishing after expiry: a higher own score flips the gap. For example,
						// own 500 and opponent 300 makes the opponent 700, so the player loses.
						if (pvpScore > tempPvpScore) {
							tempPvpScore = 2 * pvpScore - tempPvpScore;
						} else if (pvpScore == tempPvpScore && pvpScore > 0)
						{
							// Equal non-zero scores after expiry add the overrun to the opponent.
							// For example, both at 400 with end time 10 past expiry gives the
							// opponent 410.
							tempPvpScore += (uint)(endTime - expire);
						}
					} else if (pvpScore == tempPvpScore) { // 比分相同，谁结束的比较早（没到时间就取消操作已经返回）谁取胜
						// Equal scores within time add expire minus the opponent's end time to the
						// opponent's score, so an earlier finish weighs in on a tie.
						tempPvpScore += (uint)(expire - tempEndTime); // 对手结束的比较早，就增加分数
					}
				}
				PvpCompleteData pvpComplete = new PvpCompleteData ();
				// The player wins only on a decided record with a strictly higher score after the
				// adjustments above.
				pvpComplete.Result = isMatched && pvpScore > tempPvpScore ? 1u : 0u;
				pvpComplete.roleId = (tempMyself == 0) ? firstId : secondId;
				pvpComplete.pvpMode = PublicHolder.Instance.GlobalData.isSpeedMode ? 0u : 1u;
				
				// Cost mode 2 only when the own cost index is exactly 2, else 1. The opponent
				// record copies the player's mode, not its own.
				pvpComplete.costMode = (myPhysicalIndex == 2) ? 2u : 1u;
				pvpComplete.score = (int)pvpScore;
				pvpComplete.pvpDistance = pvpDistance;
				pvpComplete.ninjaIndex = (uint)myNinjaIndex;
				pvpComplete.godDresses = (uint)myDressIndex;
				pvpComplete.title = (uint)titleIndex;
				pvpComplete.cupCount = cupCount;
				
				PvpCompleteData pvpCompleteTemp = new PvpCompleteData ();
				if (isMatched) {
					// On a decided record the opponent gets the opposite result; an undecided one
					// leaves both results at 0.
					pvpCompleteTemp.Result = 1u - pvpComplete.Result;
				} else {
					pvpCompleteTemp.Result = 0u;
				}
				pvpCompleteTemp.roleId = (tempMyself == 0) ? secondId : firstId;
				pvpCompleteTemp.pvpMode = PublicHolder.Instance.GlobalData.isSpeedMode ? 0u : 1u;
				pvpCompleteTemp.costMode = (myPhysicalIndex == 2) ? 2u : 1u;
				pvpCompleteTemp.score = (int)tempPvpScore;
				pvpCompleteTemp.pvpDistance = tempPvpDistance;
				pvpCompleteTemp.ninjaIndex = (uint)tempNinjaIndex;
				pvpCompleteTemp.godDresses = (uint)tempDressIndex;
				pvpCompleteTemp.title = (uint)tempTitleIndex;
				pvpCompleteTemp.cupCount = tempCupCount;
				
				PvpResultPair resultPair = new PvpResultPair ();
				resultPair.selfData = pvpComplete;
				resultPair.compititorData = pvpCompleteTemp;
				resultPair.recordId = recordId;
				resultPair.time = (ulong)expire;
				// Only the opponent's nickname is kept, as UTF-8 bytes.
				resultPair.nickname = Encoding.UTF8.GetBytes(tempNickName);
				resultList.Add (resultPair);
			}
			// When every row was skipped, no history window opens and nothing is queued.
			if (resultList.Count <= 0) {
				return ;
			}
			List<CSGlobalData.NinjaWarHistoryDetail> HistoryList = new List<CSGlobalData.NinjaWarHistoryDetail>() ;
			
			TableManager tableMgr = SystemEnv.GetInstance().GetManager<TableManager>();
			PvpCostTable petbl = tableMgr.GetTable<PvpCostTable>();
			pvpCoinCost = petbl.GetRecordByIndex (0);
			pvpJadeCost = petbl.GetRecordByIndex (1);

			// The queue and the dictionary are rebuilt from this reply alone, so ids from an
			// earlier reply that were not yet billed are dropped. Dictionary.Add throws if one
			// reply repeats a record id among decided rows.
			ListOfNeedShowResult.Clear();
			DictOfPvpCompletedData.Clear();
			HistoryList.Clear();
			foreach (PvpResultPair resultPair in resultList) {
				CoData = resultPair.compititorData;
				MyData = resultPair.selfData;
				CoNickName = resultPair.nickname;
				// A decided record always has exactly one result of 1, so it goes to billing. Only
				// undecided records, with both results 0, reach the history list.
				if (MyData.Result > 0 || CoData.Result > 0) {
					ListOfNeedShowResult.Add(resultPair.recordId);
					DictOfPvpCompletedData.Add(resultPair.recordId, resultPair);
				}
				else {
					// Reward figures come from the cost record matching the player's cost mode;
					// the parsing above sets only modes 1 and 2.
					if (MyData.costMode == 1) {
						myWinCoinJade = pvpCoinCost.reward_num;
						myWinFish = pvpCoinCost.reward_fish;
					} else if (MyData.costMode == 2) {
						myWinCoinJade = pvpJadeCost.reward_num;
						myWinFish = pvpJadeCost.reward_fish;
					}
					// Cups are computed from the player's cup count and the opponent's.
					myWinCup = CSBtnManager.singleBtnManager.CalcWinCup(MyData.cupCount, CoData.cupCount);
					HistoryList.Add(new CSGlobalData.NinjaWarHistoryDetail(CoData.roleId, (uint)myWinFish,
						CoData.pvpDistance, CoData.pvpMode, CoData.Result, (uint)myWinCoinJade, 
						myWinCup, CoData.score, CoData.ninjaIndex, CoData.title, CoData.costMode, CoNickName,
						MyData.score, (int)CoData.godDresses));
				}
			}

			// The window opens only for manual requests with at least one undecided record;
			// billing starts either way.
			if (!isInShopHome && HistoryList.Count > 0) {
				if (TheNinjaWarHistory != null) {
					Destroy (TheNinjaWarHistory);
				}
				TheNinjaWarHistory = (GameObject)Instantiate (ObjNinjaWarHistory);
				TheNinjaWarHistory.GetComponent<NinjaWarHistory> ().SetScrollList (HistoryList);
			}
			TryMakeBillOfPvpOneByOne () ;
		}
	}

	/// <summary>
	/// Public entry that bills the head of the queue. An empty queue does nothing, and each call
	/// sends at most one bill.
	/// </summary>
	public void TryMakeBillOfPvpOneByOne () {
		if (ListOfNeedShowResult.Count > 0) {
			if (!PublicHolder.Instance.GlobalData.client.HeartBeat ()) {
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnTryMakeBillOfPvpOneByOne;
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnTryMakeBillOfPvpOneByOne;
				PublicHolder.Instance.GlobalData.client.ClearAllSendPackages ();
				CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
				PublicHolder.Instance.GlobalData.EnableServer (false);
			} else {
				OnTryMakeBillOfPvpOneByOne (true);
			}
		}
	}
	
	void OnTryMakeBillOfPvpOneByOne(bool isSuccess) {
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnTryMakeBillOfPvpOneByOne;
		if (isSuccess) {
			PublicHolder.Instance.NetworkCallback.Callback_MakeBillOfPvp_Event -= OnMakeBillOfPvpOneByOne;
			PublicHolder.Instance.NetworkCallback.Callback_MakeBillOfPvp_Event += OnMakeBillOfPvpOneByOne;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
                    // The id is removed before sending, so a failed or malformed reply does not
                    // retry it. This handler does not send the next one; the queue advances only
                    // through another TryMakeBillOfPvpOneByOne call.
                    ulong recordId = ListOfNeedShowResult[0];
                    ListOfNeedShowResult.RemoveAt(0);
                    Debug.LogWarning("Make bill of pvp : pvpId = " + recordId);
			PublicHolder.Instance.GlobalData.client.MakeBillOfPvp(PublicHolder.Instance.GlobalData.myId, recordId, true);
		}
	}
    
	/// <summary>
	/// Reply columns: 0 result, 1 system fish, 2 and 4 bank values, 3 fish, 5 score, 6 fish total,
	/// 7 cups, 8 cup total, 9 record id. Ten or more columns are required, and the id must match a
	/// pair kept from the waiting-info reply.
	/// </summary>
	void OnMakeBillOfPvpOneByOne(bool isSuccess, Table tab) {
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		PublicHolder.Instance.NetworkCallback.Callback_MakeBillOfPvp_Event -= OnMakeBillOfPvpOneByOne;
		if (isSuccess && tab != null && tab.Value != null && tab.Value.Count > 0) {
                    if (tab.FieldCount >= 10) {
                        int res = 0;
                        if (!int.TryParse(tab.Value[0][0], out res)) {
                            Debug.LogWarning ("res is not a number?");
                            return;
                        }
                        ulong pvpId = 0;
                        if (!ulong.TryParse(tab.Value[0][9], out pvpId) || pvpId <= 0) {
                            Debug.LogWarning ("pvpId must be positive");
                            return;
                        }
                        PvpResultPair resultPair = null;
                        if (!DictOfPvpCompletedData.TryGetValue(pvpId, out resultPair) || resultPair == null) {
                            Debug.LogWarning ("Lost pvp info for : " + pvpId);
                            return;
                        }
                        // Set for every reply with a known id, before the result is checked.
                        PublicHolder.Instance.GlobalData.isNeedReadSystemActivity = true;
                        switch (res) {
                        // Result 0 means the server settled a loss. A local win is overwritten,
                        // and the opponent's score becomes the player's plus a random 1000 to
                        // 9999, since the int Random.Range excludes 10000.
                        case 0:
                            PublicHolder.Instance.GlobalData.PvPCount++;
                            if (resultPair.selfData.Result != 0)
                            {
                                resultPair.selfData.Result = 0;
                                resultPair.compititorData.Result = 1;
                                resultPair.compititorData.score = resultPair.selfData.score + UnityEngine.Random.Range(1000, 10000);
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
                            resultPair.selfData.reward = 0;
                            resultPair.selfData.pvpScore = pvpScore;
                            resultPair.selfData.cupCount = cupCount;
                            PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][2], tab.Value[0][4], true);
                            PublicHolder.Instance.GlobalData.Bank.ResetFish(tab.Value[0][6]);
                            PublicHolder.Instance.GlobalData.Bank.ResetCup(tab.Value[0][8]);
                            // Queued for display, and opened at once only if no result window is
                            // marked as showing.
                            PublicHolder.Instance.GlobalData.resultListDetail.Add (resultPair);
                            if (!PublicHolder.Instance.GlobalData.isShowNinjawarResult) {
                                ShowNinjaWarHistoryDetail ();
                            }
                            break;
                        // Result 1 means a win. A local loss is overwritten and the opponent's
                        // score and distance are cleared.
                        case 1:
                            PublicHolder.Instance.GlobalData.PvPCount++;
                            if (resultPair.selfData.Result != 1)
                            {
                                resultPair.selfData.Result = 1;
                                resultPair.compititorData.Result = 0;
                                resultPair.compititorData.score = 0;
                                resultPair.compititorData.pvpDistance = 0;
                            }
                            uint fishAddBySystem = 0;
                            uint fish = 0;
                            uint scoreLose = 0;
                            int cupCountLose = 0;
                            if (!uint.TryParse(tab.Value[0][1], out fishAddBySystem))
                            {
                                fishAddBySystem = 0;
                            }
                            if (!uint.TryParse(tab.Value[0][3], out fish))
                            {
                                fish = 0;
                            }
                            if (!uint.TryParse(tab.Value[0][5], out scoreLose))
                            {
                                scoreLose = 0;
                            }
                            if (!int.TryParse(tab.Value[0][7], out cupCountLose))
                            {
                                cupCountLose = 0;
                            }
                            // The reward is the system fish from column 1 when positive, else the
                            // fish from column 3.
                            resultPair.selfData.reward = fishAddBySystem > 0 ? fishAddBySystem : fish;
                            resultPair.selfData.pvpScore = scoreLose;
                            resultPair.selfData.cupCount = cupCountLose;
                            PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][2], tab.Value[0][4], true);
                            PublicHolder.Instance.GlobalData.Bank.ResetFish(tab.Value[0][6]);
                            PublicHolder.Instance.GlobalData.Bank.ResetCup(tab.Value[0][8]);
                            PublicHolder.Instance.GlobalData.resultListDetail.Add (resultPair);
                            if (!PublicHolder.Instance.GlobalData.isShowNinjawarResult) {
                                ShowNinjaWarHistoryDetail ();
                            }
                            break;
                        default:
                            Debug.LogWarning ("unexpected make bill of pvp error:" + res + ", pvpId = " + tab.Value[0][9]);
                            break;
                        }
                    }
                    else {
                        // A four-column reply is a domain status and restores the domain state;
                        // other short replies are ignored.
                        if (tab.FieldCount == 4) {
                            PublicHolder.Instance.GlobalData.DoSystem.ResetDomainState(tab.Value[0][2], tab.Value[0][3]) ;
                            CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[10], 2) ;
                            
                        }
                        return ;
                    }
                }
                else {
                    Debug.LogWarning ("fail to get result");
                }
	}

	private void ClickCloseNinjaWarHistory() {
		if (CSBtnManager.singleBtnManager.isBtnNotWork) {
			return ;
		}
		CSBtnManager.singleBtnManager.DisableBtn(0.5f) ;
		// Unsubscribes so a reply that arrives after closing no longer updates the lists; the
		// window is hidden, not destroyed, and the next request destroys it.
		PublicHolder.Instance.NetworkCallback.Callback_GetAllPvpWaitingInfo_Event -= OnGetAllPvpWaitingInfo ;
		TheNinjaWarHistory.SetActive(false) ;
	}
	
	private void ClickLotteryEntry() {
		if (CSBtnManager.singleBtnManager.isBtnNotWork) {
			return ;
		}
		CSBtnManager.singleBtnManager.DisableBtn(0.5f) ;
		CSBtnManager.singleBtnManager.showLotteryInterface(false) ;
	}

	//显示二次(还未到历史)胜负 内容
	void ShowNinjaWarHistoryDetail() {
		// Takes the oldest settled pair from the shared queue. Only a clean win (1/0) or loss
		// (0/1) opens a window and marks isShowNinjawarResult; any other pair is consumed without
		// display. A window already in this object is destroyed first.
		if ( PublicHolder.Instance.GlobalData.resultListDetail.Count > 0) {
                    MyData = PublicHolder.Instance.GlobalData.resultListDetail[0].selfData;
                    CoData = PublicHolder.Instance.GlobalData.resultListDetail[0].compititorData;
                    CoNickName = PublicHolder.Instance.GlobalData.resultListDetail[0].nickname;
                    PublicHolder.Instance.GlobalData.resultListDetail.RemoveAt(0) ;
			if (MyData.Result == 1 && CoData.Result == 0) { //win
				PublicHolder.Instance.GlobalData.isEnterNinjaWarResultFromInterface = true ;
				if (TheNinjaWarResult != null)
					Destroy (TheNinjaWarResult);
				TheNinjaWarResult = (GameObject)Instantiate (ObjNinjaWarResult);
				TheNinjaWarResult.GetComponent<NinjaWarResult> ().WinResult (MyData, CoData, CoNickName);
				PublicHolder.Instance.GlobalData.isShowNinjawarResult = true ;
			} else if (MyData.Result == 0 && CoData.Result == 1) { //lose
				PublicHolder.Instance.GlobalData.isEnterNinjaWarResultFromInterface = true ;
				if (TheNinjaWarResult != null)
					Destroy (TheNinjaWarResult);
				TheNinjaWarResult = (GameObject)Instantiate (ObjNinjaWarResult);
				TheNinjaWarResult.GetComponent<NinjaWarResult> ().LoseResult (MyData, CoData, CoNickName);
				PublicHolder.Instance.GlobalData.isShowNinjawarResult = true ;
			}
		}
	}

	void EnterNinjaWarInterface() {
		// Refreshes history automatically at most once per three minutes across visits. For
		// example, entering again two minutes after the last refresh does nothing.
		if (PublicHolder.Instance.GlobalData.lastAutoRefreshPVPHistory < DateTime.Now.AddMinutes (-3)) {
			PublicHolder.Instance.GlobalData.lastAutoRefreshPVPHistory = DateTime.Now;
			isClickNinjaWarHistoryBtnBySystem = true;
			ClickNinjaWarHistoryBtn ();
		}
	}

	void OnDestroy() {
		// Stops any location request started by ClickLocate when the panel goes away.
		CSLocationService.singleLocation.StopGetLocation();
	}
}
