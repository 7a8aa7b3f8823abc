/*
 * Moves server replies and connection changes from the thread that reports them onto the Unity
 * main thread. CallbackFromServer and OnConnectStatusChanged only wrap their argument in a closure
 * and enqueue it under mSyncRoot. Update drains that queue each frame and runs each closure
 * outside the lock. A reply closure looks up its event through GetCallback by FuncId when it runs,
 * not when it was queued, and sets isSuccess for any Signal other than BadRequest. InitAllMembers
 * has to be called once the client exists, or no connection changes are queued.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ClientProvider;
using DataFormat;

/// <summary>
/// Hands the game server's replies to the screens: ClientAssistant calls CallbackFromServer on its socket thread,
/// the reply is queued and raised on the main thread (Update) by the event named after the request it answers.
/// The connection status of GlobalData.client is raised the same way as NetStatusChangedEvent.
/// </summary>
public class CSNetWorkCallBack : MonoBehaviour
{
	/// <summary>
	/// Every reply event has this shape: isSuccess is false only for a BadRequest signal, and tab
	/// is the reply itself, passed on unchanged.
	/// </summary>
	public delegate void CallbackDelegate(bool isSuccess, DataFormat.Table tab);

	/// <summary>
	/// Raised from Update with the flag the client reported. If there are no subscribers at that
	/// moment, the change is dropped, not kept.
	/// </summary>
	public event ClientAssistant.OnConnectStatusChanged NetStatusChangedEvent;

	// one event per request method of ClientAssistant, in the order of their FuncIds
	public event CallbackDelegate Callback_PlayerLogin_Event;
	/// <summary>
	/// Each of these events is null until something subscribes. GetCallback returns the field's
	/// delegate as it stands when the reply is raised, so all current subscribers are called in the
	/// order they subscribed.
	/// </summary>
	public event CallbackDelegate Callback_InitSystem_Event;
	public event CallbackDelegate Callback_GetFriendInfo_Event;
	public event CallbackDelegate Callback_AddFriendWithSocialNetwork_Event;
	public event CallbackDelegate Callback_AddFriendWithID_Event;
	public event CallbackDelegate Callback_DelFriend_Event;
	public event CallbackDelegate Callback_ReadMessage_Event;
	public event CallbackDelegate Callback_ExecMessage_Event;
	public event CallbackDelegate Callback_ExecAllMessages_Event;
	public event CallbackDelegate Callback_PassTutorial_Event;
	public event CallbackDelegate Callback_AddCoinByJade_Event;
	public event CallbackDelegate Callback_GetBankInfo_Event;
	public event CallbackDelegate Callback_SelectNinja_Event;
	public event CallbackDelegate Callback_ChangeSword_Event;
	public event CallbackDelegate Callback_SelectDragon_Event;
	public event CallbackDelegate Callback_UnlockDragon_Event;
	public event CallbackDelegate Callback_GetEverydayTaskInfo_Event;
	public event CallbackDelegate Callback_SetNickname_Event;
	public event CallbackDelegate Callback_GetCompetitorInfo_Event;
	public event CallbackDelegate Callback_GetCompetitionStatus_Event;
	public event CallbackDelegate Callback_GetCurrentOnlineNoticeInfo_Event;
	public event CallbackDelegate Callback_ReadCompetitionReward_Event;
	public event CallbackDelegate Callback_GetCompetitionReward_Event;
	public event CallbackDelegate Callback_IniviteFriendToOurGame_Event;
	public event CallbackDelegate Callback_GetInvitedFriendId_Event;
	public event CallbackDelegate Callback_CheckAccount_Event;
	public event CallbackDelegate Callback_SwitchAccount_Event;
	public event CallbackDelegate Callback_CheckMaintenance_Event;
	public event CallbackDelegate Callback_GetActivationReward_Event;
	public event CallbackDelegate Callback_GetLoginRecord_Event;
	public event CallbackDelegate Callback_TakeLoginReward_Event;
	public event CallbackDelegate Callback_GetStrangerToContinue_Event;
	public event CallbackDelegate Callback_ConfirmToMakeFriend_Event;
	public event CallbackDelegate Callback_CancelToMakeFriend_Event;
	public event CallbackDelegate Callback_GetVersionInfo_Event;
	public event CallbackDelegate Callback_GetTitleMissionInfo_Event;
	public event CallbackDelegate Callback_InitTitleMission_Event;
	public event CallbackDelegate Callback_UnlockTitleMission_Event;
	public event CallbackDelegate Callback_PassTitleMission_Event;
	public event CallbackDelegate Callback_TakeEverydayTaskReward_Event;
	public event CallbackDelegate Callback_OpenMiracleEgg_Event;
	public event CallbackDelegate Callback_BuySkillBalls_Event;
	public event CallbackDelegate Callback_RefreshTitleByFame_Event;
	public event CallbackDelegate Callback_TakeTitleExam_Event;
	public event CallbackDelegate Callback_FillEnergy4Running_Event;
	public event CallbackDelegate Callback_OperateSword_Event;
	public event CallbackDelegate Callback_PayContinueFee_Event;
	public event CallbackDelegate Callback_UnlockArchimedes_Event;
	public event CallbackDelegate Callback_OperateNinja2_Event;
	public event CallbackDelegate Callback_GetAssetCardInfo_Event;
	public event CallbackDelegate Callback_TakeAssetCardBonus_Event;
	public event CallbackDelegate Callback_Share2AppStoreAndReward_Event;
	public event CallbackDelegate Callback_ReadSystemActivity_Event;
	public event CallbackDelegate Callback_TakeSystemActivityReward_Event;
	public event CallbackDelegate Callback_GetDragonFeedInfo_Event;
	public event CallbackDelegate Callback_FeedDragon_Event;
	public event CallbackDelegate Callback_GetDragonFeedReward_Event;
	public event CallbackDelegate Callback_GetMedalInfo_Event;
	public event CallbackDelegate Callback_GetServerInfo_Event;
	public event CallbackDelegate Callback_GetPlayerDomainInfo_Event;
	public event CallbackDelegate Callback_SetPlayerDomainInfo_Event;
	public event CallbackDelegate Callback_GetPlayerDomainRankList_Event;
	public event CallbackDelegate Callback_GetBestPlayers_Event;
	public event CallbackDelegate Callback_GetPlayerDomainRankStatus_Event;
	public event CallbackDelegate Callback_UnlockNinja_Event;
	public event CallbackDelegate Callback_FinishGame4_Event;
	public event CallbackDelegate Callback_GetNinjaSkinInfo_Event;
	public event CallbackDelegate Callback_UnlockNinjaSkin_Event;
	public event CallbackDelegate Callback_PutOnNinjaSkin_Event;
	public event CallbackDelegate Callback_GetShopPackage_Event;
	public event CallbackDelegate Callback_BuyShopPackageByJade_Event;
	public event CallbackDelegate Callback_OperateDragon_Event;
	public event CallbackDelegate Callback_TakeUpgradeBenifit_Event;
	public event CallbackDelegate Callback_GetAllPvpWaitingInfo_Event;
	public event CallbackDelegate Callback_GetOnePvpWaitingInfo_Event;
	public event CallbackDelegate Callback_GetReadyPvpInfo_Event;
	public event CallbackDelegate Callback_MakeBillOfPvp_Event;
	public event CallbackDelegate Callback_StartGame2_Event;
	public event CallbackDelegate Callback_GetGameItemList_Event;
	public event CallbackDelegate Callback_GetWeaponList_Event;
	public event CallbackDelegate Callback_StrengthenWeapon_Event;
	public event CallbackDelegate Callback_EvolveWeapon_Event;
	public event CallbackDelegate Callback_SelectWeapon_Event;
	public event CallbackDelegate Callback_GetPlayerDetailInfo_Event;
	public event CallbackDelegate Callback_GoodLuckWithFish_Event;
	public event CallbackDelegate Callback_GoodLuckMultiplyTenWithFish_Event;
	public event CallbackDelegate Callback_GoodLuckWithCoin_Event;
	public event CallbackDelegate Callback_GoodLuckWithJade_Event;
	public event CallbackDelegate Callback_GoodLuckMultiplyTenWithJade_Event;
	public event CallbackDelegate Callback_GetExchangableItemList_Event;
	public event CallbackDelegate Callback_ExchangeItemByFish_Event;
	public event CallbackDelegate Callback_BuyFish_Event;
	public event CallbackDelegate Callback_GetBuyJadeBonus_Event;
	public event CallbackDelegate Callback_TakeBuyJadeBonus_Event;
	public event CallbackDelegate Callback_GetGoodLuckStatus_Event;
	public event CallbackDelegate Callback_BuyShopPackageByCash_Event;
	public event CallbackDelegate Callback_GetEnergyInfo_Event;
	public event CallbackDelegate Callback_BuyShopPackageByCash_ForCheckOnly_Event;
	/// <summary>
	/// ApplyForPvp is last in this list and is mapped from FuncId 10000, far outside the 1 to 123
	/// run used by the others.
	/// </summary>
	public event CallbackDelegate Callback_ApplyForPvp_Event;

	/// <summary>
	/// Guards mQBack, the only state shared between the reporting thread and the main thread; every
	/// access to the queue takes this lock.
	/// </summary>
	private readonly object mSyncRoot = new object();
	/// <summary>
	/// First in, first out: items run in the order their producers took the lock, so a reply queued
	/// before a disconnect is raised before NetStatusChangedEvent.
	/// </summary>
	private readonly Queue<Action> mQBack = new Queue<Action>();

	public void InitAllMembers()
	{
		// GlobalData.client must already exist here, because its event is used straight away.
		ClientAssistant client = PublicHolder.Instance.GlobalData.client;
		// Removing first keeps exactly one subscription however often this runs. Removing a
		// handler that is not subscribed does nothing.
		client.ConnectStatusChangedEvent -= OnConnectStatusChanged;
		client.ConnectStatusChangedEvent += OnConnectStatusChanged;
	}

	// called by ClientAssistant on its socket thread (and on the caller's thread for a failed request)
	public void CallbackFromServer(DataFormat.Table tab)
	{
		// Only enqueues, so the socket thread is held just for one Enqueue and never for a
		// handler's work.
		lock (mSyncRoot)
		{
			// The event is looked up inside RaiseCallback, so a screen that subscribes after this
			// call but before the next Update still gets the reply.
			mQBack.Enqueue(delegate() { RaiseCallback(tab); });
		}
	}

	private void OnConnectStatusChanged(bool isConnected)
	{
		lock (mSyncRoot)
		{
			// isConnected is captured per call, so two quick changes are raised as two separate
			// events in order, not merged.
			mQBack.Enqueue(delegate() { RaiseNetStatusChanged(isConnected); });
		}
	}

	/// <summary>
	/// Runs only while this component is enabled and its GameObject is active. Otherwise items pile
	/// up in mQBack and are all raised on the first Update after it comes back.
	/// </summary>
	void Update()
	{
		// Loops until the queue is empty, so closures queued meanwhile by a running handler or by
		// another thread still run in this same frame.
		while (true)
		{
			Action back = null;
			lock (mSyncRoot)
			{
				if (mQBack.Count == 0)
				{
					// Leaving the lock block by break still releases mSyncRoot, because lock
					// always releases on exit.
					break;
				}
				back = mQBack.Dequeue();
			}
			try
			{
				// Runs outside the lock, so the reporting thread can keep enqueuing while a slow
				// handler works.
				back();
			}
			catch (Exception e)
			{
				// A throwing handler is logged and skipped, and the remaining queued items still
				// run this frame. Later subscribers of that same event are not called for this
				// item.
				Debug.LogError(e.ToString());
			}
		}
	}

	/// <summary>
	/// Called only from queued closures, so NetStatusChangedEvent handlers run on the main thread.
	/// </summary>
	private void RaiseNetStatusChanged(bool isConnected)
	{
		if (NetStatusChangedEvent != null)
		{
			NetStatusChangedEvent(isConnected);
		}
	}

	private void RaiseCallback(DataFormat.Table tab)
	{
		// tab must be non-null: a null reply throws on FuncId, and Update catches and logs that
		// like any handler error.
		CallbackDelegate callback = GetCallback(tab.FuncId);
		if (callback != null)
		{
			// Example: a reply with FuncId 22 and any Signal but BadRequest calls the
			// Callback_SetNickname_Event subscribers with isSuccess true. With BadRequest they get
			// the same tab with false.
			callback(tab.Signal != DataSignal.BadRequest, tab);
		}
	}

	// FuncId of the reply = FuncId sent by the request method of the same name (ClientAssistant.cs, region Request)
	private CallbackDelegate GetCallback(int funcId)
	{
		// The IDs have gaps, such as 7, 8, 12, 13 and 103. Those, like any other unlisted ID, fall
		// through to the null return, so RaiseCallback raises nothing.
		switch (funcId)
		{
			case 1: return Callback_PlayerLogin_Event;
			case 2: return Callback_InitSystem_Event;
			case 3: return Callback_GetFriendInfo_Event;
			case 4: return Callback_AddFriendWithSocialNetwork_Event;
			case 5: return Callback_AddFriendWithID_Event;
			case 6: return Callback_DelFriend_Event;
			case 9: return Callback_ReadMessage_Event;
			case 10: return Callback_ExecMessage_Event;
			case 11: return Callback_ExecAllMessages_Event;
			case 14: return Callback_PassTutorial_Event;
			case 15: return Callback_AddCoinByJade_Event;
			case 16: return Callback_GetBankInfo_Event;
			case 17: return Callback_SelectNinja_Event;
			case 18: return Callback_ChangeSword_Event;
			case 19: return Callback_SelectDragon_Event;
			case 20: return Callback_UnlockDragon_Event;
			case 21: return Callback_GetEverydayTaskInfo_Event;
			case 22: return Callback_SetNickname_Event;
			case 23: return Callback_GetCompetitorInfo_Event;
			case 24: return Callback_GetCompetitionStatus_Event;
			case 25: return Callback_GetCurrentOnlineNoticeInfo_Event;
			case 29: return Callback_ReadCompetitionReward_Event;
			case 30: return Callback_GetCompetitionReward_Event;
			case 32: return Callback_IniviteFriendToOurGame_Event;
			case 33: return Callback_GetInvitedFriendId_Event;
			case 38: return Callback_CheckAccount_Event;
			case 39: return Callback_SwitchAccount_Event;
			case 40: return Callback_CheckMaintenance_Event;
			case 41: return Callback_GetActivationReward_Event;
			case 43: return Callback_GetLoginRecord_Event;
			case 44: return Callback_TakeLoginReward_Event;
			case 45: return Callback_GetStrangerToContinue_Event;
			case 46: return Callback_ConfirmToMakeFriend_Event;
			case 47: return Callback_CancelToMakeFriend_Event;
			case 49: return Callback_GetVersionInfo_Event;
			case 50: return Callback_GetTitleMissionInfo_Event;
			case 51: return Callback_InitTitleMission_Event;
			case 52: return Callback_UnlockTitleMission_Event;
			case 53: return Callback_PassTitleMission_Event;
			case 54: return Callback_TakeEverydayTaskReward_Event;
			case 57: return Callback_OpenMiracleEgg_Event;
			case 58: return Callback_BuySkillBalls_Event;
			case 59: return Callback_RefreshTitleByFame_Event;
			case 60: return Callback_TakeTitleExam_Event;
			case 62: return Callback_FillEnergy4Running_Event;
			case 64: return Callback_OperateSword_Event;
			case 65: return Callback_PayContinueFee_Event;
			case 66: return Callback_UnlockArchimedes_Event;
			case 68: return Callback_OperateNinja2_Event;
			case 69: return Callback_GetAssetCardInfo_Event;
			case 70: return Callback_TakeAssetCardBonus_Event;
			case 72: return Callback_Share2AppStoreAndReward_Event;
			case 74: return Callback_ReadSystemActivity_Event;
			case 75: return Callback_TakeSystemActivityReward_Event;
			case 76: return Callback_GetDragonFeedInfo_Event;
			case 77: return Callback_FeedDragon_Event;
			case 78: return Callback_GetDragonFeedReward_Event;
			case 79: return Callback_GetMedalInfo_Event;
			case 80: return Callback_GetServerInfo_Event;
			case 82: return Callback_GetPlayerDomainInfo_Event;
			case 83: return Callback_SetPlayerDomainInfo_Event;
			case 84: return Callback_GetPlayerDomainRankList_Event;
			case 86: return Callback_GetBestPlayers_Event;
			case 87: return Callback_GetPlayerDomainRankStatus_Event;
			case 89: return Callback_UnlockNinja_Event;
			case 90: return Callback_FinishGame4_Event;
			case 91: return Callback_GetNinjaSkinInfo_Event;
			case 92: return Callback_UnlockNinjaSkin_Event;
			case 93: return Callback_PutOnNinjaSkin_Event;
			case 94: return Callback_GetShopPackage_Event;
			case 95: return Callback_BuyShopPackageByJade_Event;
			case 96: return Callback_OperateDragon_Event;
			case 97: return Callback_TakeUpgradeBenifit_Event;
			case 98: return Callback_GetAllPvpWaitingInfo_Event;
			case 99: return Callback_GetOnePvpWaitingInfo_Event;
			case 100: return Callback_GetReadyPvpInfo_Event;
			case 101: return Callback_MakeBillOfPvp_Event;
			case 102: return Callback_StartGame2_Event;
			case 104: return Callback_GetGameItemList_Event;
			case 105: return Callback_GetWeaponList_Event;
			case 106: return Callback_StrengthenWeapon_Event;
			case 107: return Callback_EvolveWeapon_Event;
			case 108: return Callback_SelectWeapon_Event;
			case 109: return Callback_GetPlayerDetailInfo_Event;
			case 110: return Callback_GoodLuckWithFish_Event;
			case 111: return Callback_GoodLuckMultiplyTenWithFish_Event;
			case 112: return Callback_GoodLuckWithCoin_Event;
			case 113: return Callback_GoodLuckWithJade_Event;
			case 114: return Callback_GoodLuckMultiplyTenWithJade_Event;
			case 115: return Callback_GetExchangableItemList_Event;
			case 116: return Callback_ExchangeItemByFish_Event;
			case 117: return Callback_BuyFish_Event;
			case 118: return Callback_GetBuyJadeBonus_Event;
			case 119: return Callback_TakeBuyJadeBonus_Event;
			case 120: return Callback_GetGoodLuckStatus_Event;
			case 121: return Callback_BuyShopPackageByCash_Event;
			case 122: return Callback_GetEnergyInfo_Event;
			case 123: return Callback_BuyShopPackageByCash_ForCheckOnly_Event;
			case 10000: return Callback_ApplyForPvp_Event;
		}
		return null;
	}
}
