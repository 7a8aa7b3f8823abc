/*
 * Loads the player's server-side state by chaining asynchronous requests and reply handlers, and
 * also serves one-off refreshes of messages and materials. Each reply handler shown here first
 * unsubscribes itself, then reads rows of the reply Table, using TryParse with fallbacks for each
 * column, and updates shared fields. While mIsSystemLoading is set, each handler subscribes the
 * next handler and sends the next request: messages, login record, system activities, competition
 * reward, competition status, notices, weapons, items, jade bonus, good-luck status, ninja skins.
 * The last handler clears the flag. When IsNewSystemLoading is set, the chain runs from the login
 * record through the competition reward and ends with a loading popup. The wait circle is hidden
 * only outside the initial load, so it stays up across the whole chain.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SmoothMoves;
using DataFormat;
using ClientProvider;
using GameProto;

public partial class CSGlobalData : MonoBehaviour
{
    /// <summary>
    /// XORs the id with myEncryptor, then reverses its four bytes. Decrypt undoes the two steps in
    /// the opposite order, so Decrypt(Encrypt(x)) returns x. Reversing the bytes does not depend on
    /// machine endianness: 0x11223344 always becomes 0x44332211.
    /// </summary>
    public uint Encrypt(uint _id)
    {
        _id ^= myEncryptor;
        byte[] temp = BitConverter.GetBytes(_id);
        byte[] revertBytes = new byte[4];
        revertBytes[0] = temp[3];
        revertBytes[1] = temp[2];
        revertBytes[2] = temp[1];
        revertBytes[3] = temp[0];
        return BitConverter.ToUInt32(revertBytes, 0);
    }
    /// <summary>
    /// Reverses the bytes first and applies the XOR last, which is the inverse of Encrypt. Swapping
    /// these two steps would not round-trip unless myEncryptor is byte-symmetric.
    /// </summary>
    public uint Decrypt(uint _id)
    {
        byte[] temp = BitConverter.GetBytes(_id);
        byte[] revertBytes = new byte[4];
        revertBytes[0] = temp[3];
        revertBytes[1] = temp[2];
        revertBytes[2] = temp[1];
        revertBytes[3] = temp[0];
        _id = BitConverter.ToUInt32(revertBytes, 0);

        return _id ^ myEncryptor;
    }

    /// <summary>
    /// Returns the same list instance held in mListOfContinueNinja, not a copy, so callers that
    /// change it change the stored list.
    /// </summary>
    public List<ContinueNinjaProperty> ListOfContinueNinja
    {
        get
        {
            return mListOfContinueNinja;
        }
    }

    public void GetContinueNinjaFromServer()
    {
        // Removing the handler before adding it keeps exactly one subscription however often this
        // is called. Removing a handler that is not subscribed does nothing.
        PublicHolder.Instance.NetworkCallback.Callback_GetStrangerToContinue_Event -= OnGetStrangerToContinue;
        PublicHolder.Instance.NetworkCallback.Callback_GetStrangerToContinue_Event += OnGetStrangerToContinue;
        PublicHolder.Instance.GlobalData.client.GetStrangerToContinue(PublicHolder.Instance.GlobalData.myId);
    }

    /// <summary>
    /// Handles the activity list. It rebuilds ActSystem from the reply, raises
    /// EventReadSystemActivity, and continues to the competition-reward request on either loading
    /// path.
    /// </summary>
    private void OnReadSystemActivity(bool isSuccess, Table tab)
    {
        PublicHolder.Instance.NetworkCallback.Callback_ReadSystemActivity_Event -= OnReadSystemActivity;
        // During the initial load the circle stays visible until the end of the chain, so it is
        // hidden here only for standalone requests.
        if (!mIsSystemLoading)
        {
            CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        }
        if (isSuccess && tab != null)
        {

            // Cleared only on success, so a failed read leaves the flag set by
            // CheckIfNeedReadSystemActivity and the next check can retry.
            isNeedReadSystemActivity = false;
            ActSystem.Clear();

            // The monthly-card entry is added or reset before the server rows are added. Find
            // reuses an existing card unit, so repeated reads do not add a second one.
            if (isShowGiftBox)//如果能领月卡 先 增加一个 月卡
            {
                ActivityUnit newActUnit = ActSystem.ListOfActivity.Find(obj => obj.IsMonthlyCard);
                bool isConclude = false;
                if (newActUnit == null)
                {
                    newActUnit = new ActivityUnit();
                    isConclude = true;
                }
                // The same fixed field values are used whether the unit is new or reused. The
                // final true argument is the one difference from ordinary units.
                newActUnit.ResetActivityUnit("0", "0", string.Empty, string.Empty, "1", string.Empty, string.Empty, string.Empty, "3", string.Empty, string.Empty, true);
                if (isConclude)
                {
                    ActSystem.ListOfActivity.Add(newActUnit);
                }
            }
            for (int i = 0; i < tab.Value.Count; i++)
            {
                uint parseYear;
                // Rows whose first column is not an unsigned integer are skipped. The parsed value
                // itself is not used.
                if (!uint.TryParse(tab.Value[i][0], out parseYear))
                {
                    continue;
                }
                // Columns 0 to 11 are passed through as strings in order, so every accepted row
                // must have at least 12 columns.
                ActSystem.AddNewActivityUnit(tab.Value[i][0], tab.Value[i][1], tab.Value[i][2], tab.Value[i][3], tab.Value[i][4]
                       , tab.Value[i][5], tab.Value[i][6], tab.Value[i][7], tab.Value[i][8], tab.Value[i][9], tab.Value[i][10], tab.Value[i][11]);
            }
            if (EventReadSystemActivity != null)
            {
                EventReadSystemActivity();
            }

        }
        else
        {
            Logger("Read System Activity Fail", true);
        }

        if (mIsSystemLoading)
        {
            PublicHolder.Instance.NetworkCallback.Callback_ReadCompetitionReward_Event -= OnReadCompetitionReward;
            PublicHolder.Instance.NetworkCallback.Callback_ReadCompetitionReward_Event += OnReadCompetitionReward;
            client.ReadCompetitionReward(myId);
        }
        // On the new-load path the wait circle was hidden above, because mIsSystemLoading is false
        // there, so it is shown again for the competition-reward request.
        if (IsNewSystemLoading)
        {
            PublicHolder.Instance.NetworkCallback.Callback_ReadCompetitionReward_Event -= OnReadCompetitionReward;

            PublicHolder.Instance.NetworkCallback.Callback_ReadCompetitionReward_Event += OnReadCompetitionReward;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            client.ReadCompetitionReward(myId);
        }
    }

    /// <summary>
    /// Predicts whether a gain of num would complete some activity. If so, it sets the red-point
    /// and reload flags. Neither flag is cleared here.
    /// </summary>
    public void CheckIfNeedReadSystemActivity(ActivityType _type, int num)
    {
        for (int i = 0; i < ActSystem.ListOfActivity.Count; i++)
        {
            ActivityUnit TempActivity = ActSystem.ListOfActivity[i];

            // A distance gain is checked against both distance types. A single-run activity
            // compares num alone against the target, while a total-distance activity adds the
            // stored progress.
            if (_type == ActivityType.Distance_Single || _type == ActivityType.Distance_Total)
            {
                switch (TempActivity.Type)
                {
                    case ActivityType.Distance_Single:
                        // Example: TotalAmount 500 and a run of num 520 triggers the flag. For a
                        // total-distance activity with CurrentAmount 300, a num of 200 reaches 500
                        // and also triggers it.
                        if (num >= TempActivity.TotalAmount)
                        {
                            isForceShowMissionRedPoint = true;
                            isNeedReadSystemActivity = true;
                        }
                        break;
                    case ActivityType.Distance_Total:
                        if (TempActivity.CurrentAmount + num >= TempActivity.TotalAmount)
                        {
                            isForceShowMissionRedPoint = true;
                            isNeedReadSystemActivity = true;
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // For other types, the first activity of the same type that would reach its target
                // ends the loop. Example: CurrentAmount 8, num 2, TotalAmount 10 gives 10 >= 10,
                // which matches.
                if (TempActivity.Type == _type && TempActivity.CurrentAmount + num >= TempActivity.TotalAmount)
                {
                    isForceShowMissionRedPoint = true;
                    isNeedReadSystemActivity = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// A forced red point returns 1 at once, without counting missions and activities.
    /// </summary>
    public int GetMissionAndActivityNum()
    {
        if (isForceShowMissionRedPoint)
        {
            return 1;
        }
        return GetMissionNum() + GetActivityNum();
    }

    /// <summary>
    /// 获得任务 数量
    /// </summary>
    public int GetMissionNum()
    {
        // Counts 1 only when the daily mission is in the NormalReward state and not yet completed.
        if( PublicHolder.Instance.GlobalData.CurrentDailyMission.State == DMState.NormalReward
            && !PublicHolder.Instance.GlobalData.CurrentDailyMission.HasCompleteMission )
        {
            return 1;
        }
        return 0;
    }
    /// <summary>
    /// 获得 活动 数量
    /// </summary>
    public int GetActivityNum()
    {
        // Counts activities needing attention. The monthly card counts whenever its card state is
        // anything but 2. Other activities count when their reward status equals Reward_Completed.
        int num = 0;
        for (int i = 0; i < ActSystem.ListOfActivity.Count; i++)
        {
            var TempActivity = ActSystem.ListOfActivity[i];
            if (TempActivity.IsMonthlyCard)
            {
                int stat = PublicHolder.Instance.GlobalData.TheMonthlyCard.GetMonlyCardState();
                if (stat != 2)
                {
                    num++;
                }
            }
            else if (TempActivity.RewardStatus == (int)ActivityReward.Reward_Completed)
            {
                num++;
            }
        }
        return num;
    }


    #region ============== 信鸽和邮件 ======================


    /// <summary>
    /// Stores the mode in a field because OnReadMessage reads it later, when the reply arrives. If
    /// the heartbeat fails, the read waits for NetStatusChangedEvent after EnableServer(false).
    /// Otherwise it proceeds at once as if the connection had succeeded.
    /// </summary>
    public void ReadMessageFromServer(bool isReadAll = false)
    {
        isReadAllMessageMode = isReadAll;

        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {

            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnReadMessageFromServer;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnReadMessageFromServer;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
            return;
        }
        OnReadMessageFromServer(true);

    }
    /// <summary>
    /// Runs after a connection status change or directly. When the status is not successful, no
    /// message request is sent and only the wait circle is hidden.
    /// </summary>
    private void OnReadMessageFromServer(bool isSuccess)
    {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnReadMessageFromServer;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_ReadMessage_Event -= OnReadMessage;
            PublicHolder.Instance.NetworkCallback.Callback_ReadMessage_Event += OnReadMessage;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            // Sends 0 in read-all mode and 4 otherwise. OnReadMessage clears the message store to
            // match this same mode.
            client.ReadMessage(myId, (uint)(isReadAllMessageMode ? 0 : 4));
        }
    }

    /// <summary>
    /// Rebuilds the message store from the reply rows. It then either continues the initial load
    /// with the login record or raises MsgReadyEvent, never both.
    /// </summary>
    private void OnReadMessage(bool isSuccess, Table tab)
    {
        if (!mIsSystemLoading)
        {
            CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        }

        PublicHolder.Instance.NetworkCallback.Callback_ReadMessage_Event -= OnReadMessage;
        if (isSuccess && tab != null)
        {
            // Read-all mode clears everything through Clear(0). Otherwise ClearAsWish decides what
            // to keep.
            if (isReadAllMessageMode)
            {
                MsgSystem.Clear(0);
            }
            else
            {
                MsgSystem.ClearAsWish();
            }

            for (int i = 0; i < tab.Value.Count; i++)
            {
                int toInt = 0;
                // Column 0 is the message type. Rows with a non-numeric type or a type outside 0
                // to MsgTypeKind-1 are dropped before the MsgType cast.
                if (!int.TryParse(tab.Value[i][0], out toInt))
                {
                    continue;
                }
                if (toInt < 0 || toInt >= MsgTypeKind)
                {
                    continue;
                }

                uint senderId = 0;
                if (!uint.TryParse(tab.Value[i][1], out senderId))
                {
                    senderId = 0;
                }
                // A message counts as having an attachment only if both the code in column 5 and
                // the gift look in column 6 parse. Either failure clears isAttach and zeroes that
                // value.
                bool isAttach = true;

                uint code = 0;
                if (!uint.TryParse(tab.Value[i][5], out code))
                {
                    isAttach = false;
                    code = 0;
                }
                byte look = 0;
                if (!byte.TryParse(tab.Value[i][6], out look))
                {
                    look = 0;
                    isAttach = false;
                }

                uint _other1 = 0;
                if (!uint.TryParse(tab.Value[i][7], out _other1))
                {
                    _other1 = 0;
                }
                uint _other2 = 0;
                if (!uint.TryParse(tab.Value[i][8], out _other2))
                {
                    _other2 = 0;
                }

                uint _other3 = 0;
                if (!uint.TryParse(tab.Value[i][9], out _other3))
                {
                    _other3 = 0;
                }

                uint _other4 = 0;
                if (!uint.TryParse(tab.Value[i][10], out _other4))
                {
                    _other4 = 0;
                }
                // Columns 2 to 4 go through as raw strings, and the row index i is passed along,
                // so rows need at least 11 columns.
                MsgSystem.AddMsgUnit(new MsgUnit((MsgType)toInt, senderId, tab.Value[i][2], tab.Value[i][3], tab.Value[i][4], i, isAttach, code, (GiftLooking)look, _other1, _other2, _other3, _other4));


            }
            // Ranking and post-processing run once, after all rows have been added, not per
            // message.
            MsgSystem.ReRankAllUnit(0);
            MsgSystem.PostDeal();


        }
        else
        {
            Logger("Read Message Fail", true);
        }
        // During the initial load the chain moves on to the login record and returns here, so
        // MsgReadyEvent is not raised for that read.
        if (mIsSystemLoading)
        {
            PublicHolder.Instance.NetworkCallback.Callback_GetLoginRecord_Event -= OnGetLoginReward;
            PublicHolder.Instance.NetworkCallback.Callback_GetLoginRecord_Event += OnGetLoginReward;
            client.GetLoginRecord(myId);
            return;
        }
        if (MsgReadyEvent != null)
        {
            MsgReadyEvent();
        }
    }
    #endregion

    #region =============== 排位赛 =================
    public void GetCompetitionStatusFromServer()
    {
        PublicHolder.Instance.NetworkCallback.Callback_GetCompetitionStatus_Event -= OnGetCompetitionStatus;
        PublicHolder.Instance.NetworkCallback.Callback_GetCompetitionStatus_Event += OnGetCompetitionStatus;
        PublicHolder.Instance.GlobalData.client.GetCompetitionStatus();
    }
    /// <summary>
    /// Sets the next bonus time from the first row and, during the initial load, continues to the
    /// notice request whether or not parsing succeeded.
    /// </summary>
    private void OnGetCompetitionStatus(bool isSuccess, Table tab)
    {
        PublicHolder.Instance.NetworkCallback.Callback_GetCompetitionStatus_Event -= OnGetCompetitionStatus;
        bool isReceive = false;
        if (isSuccess && tab != null)
        {
            // The try block also catches an empty or too-short reply, because tab.Value[0][2] then
            // throws. That case falls through to the not-received branch.
            try
            {
                int nextBonus = 0;
                if (!int.TryParse(tab.Value[0][2], out nextBonus))
                {
                    // A missing or non-numeric value falls back to 12 hours, 43200 seconds, from
                    // now.
                    nextBonus = 12 * 3600;
                }
                mNextCompetitionBonusTime = DateTime.Now.AddSeconds(nextBonus);
                isReceive = true;
            }
            catch (Exception err)
            {
                Logger("OnGetCompetitionStatus Fail: " + err.Message, true);
            }
        }
        if (!isReceive)
        {
            // Runs only when no usable reply arrived, and sets mNextOpenCompetitionTime to 24
            // hours ahead.
            mNextOpenCompetitionTime = DateTime.Now.AddSeconds(24 * 3600);
        }

        if (mIsSystemLoading)
        {
            PublicHolder.Instance.NetworkCallback.Callback_GetCurrentOnlineNoticeInfo_Event -= OnGetCurrentOnlineNoticeInfo;
            PublicHolder.Instance.NetworkCallback.Callback_GetCurrentOnlineNoticeInfo_Event += OnGetCurrentOnlineNoticeInfo;
            client.GetCurrentOnlineNoticeInfo();
        }
    }
    #endregion
    #region ***************** 游戏通告 *******************
    /// <summary>
    /// Adds each row as an online notice from columns 0 and 3 with its row index. When the first
    /// notice has a non-empty address, it makes sure the system message list holds one AdBoard
    /// entry.
    /// </summary>
    private void OnGetCurrentOnlineNoticeInfo(bool isSuccess, Table tab)
    {
        PublicHolder.Instance.NetworkCallback.Callback_GetCurrentOnlineNoticeInfo_Event -= OnGetCurrentOnlineNoticeInfo;
        if (isSuccess && tab != null)
        {

            for (int i = 0; i < tab.Value.Count; i++)
            {
                NoticeSystem.AddOnlineNotice(tab.Value[i][0], tab.Value[i][3], i);
            }
            if (NoticeSystem.HasOnlineNotice && !string.IsNullOrEmpty(NoticeSystem.GetCurrentOnlineNoticeAddress(0)))
            {
                // The Find check keeps repeated notice reads from adding a second board message.
                MsgUnit noticeMsg = MsgSystem.ListOfSystem.Find(obj => obj.MsgType == MsgType.AdBoard);
                if (noticeMsg == null)
                {
                    MsgSystem.ListOfSystem.Add(new MsgUnit(MsgType.AdBoard, 0, string.Empty, string.Empty, "忍界公告板", 0, false, 0, GiftLooking.Default, 0, 0, 0, 0));
                }
            }

        }

        // The chain continues to the weapon list even when the notice reply failed.
        if (mIsSystemLoading)
        {
            PublicHolder.Instance.NetworkCallback.Callback_GetWeaponList_Event -= WeaponSystemAnswer;
            PublicHolder.Instance.NetworkCallback.Callback_GetWeaponList_Event += WeaponSystemAnswer;

            client.GetWeaponList(myId);
        }
    }
    #endregion


    /// <summary>
    /// 处理玩家拥有的所有武器
    /// </summary>
    private void WeaponSystemAnswer(bool isSuccess, Table tab)
    {
        // Rebuilds list_BanWeaponTemp from the reply. The list is cleared only on success, so a
        // failed reply keeps the previous weapons.
        PublicHolder.Instance.NetworkCallback.Callback_GetWeaponList_Event -= WeaponSystemAnswer;
        if (isSuccess && tab != null)
        {
            list_BanWeaponTemp.Clear();
            for (int i = 0; i < tab.Value.Count; i++)
            {

                PlayerWeaponData weaponData = new PlayerWeaponData();

                ulong weaponInstId = 0;
                // Rows without a numeric instance id in column 0 or weapon id in column 2 are
                // logged and skipped. Equip role, level and experience fall back to 0.
                if (!ulong.TryParse(tab.Value[i][0], out weaponInstId))
                {
                    Logger(" inst id is not correct  ", false);
                    continue;
                }
                weaponData.weaponInstId = weaponInstId;
                uint equipRole = 0;
                if (!uint.TryParse(tab.Value[i][1], out equipRole))
                {
                    equipRole = 0;
                }
                weaponData.equipRole = equipRole;
                uint weaponId = 0;
                if (!uint.TryParse(tab.Value[i][2], out weaponId))
                {
                    Logger("weapon id is not correct ", false);
                    continue;
                }
                weaponData.weaponId = weaponId;
                uint lv = 0;
                if (!uint.TryParse(tab.Value[i][3], out lv))
                {
                    lv = 0;
                }
                weaponData.weaponLv = lv;
                uint exp = 0;
                if (!uint.TryParse(tab.Value[i][4], out exp))
                {
                    exp = 0;
                }
                weaponData.weaponExp = exp;

                list_BanWeaponTemp.Add(new BanWeaponTemp(weaponData));

                // The equipped weapon is also linked to a ninja, using the equip role as the
                // NinjaList index, when IsNinjaIndexCorrect accepts it.
                if (IsNinjaIndexCorrect((int)equipRole))
                {
                    this.NinjaList[equipRole].WeaponInstID = weaponInstId;
                }
            }
        }

        // The chain continues to the item list whatever the outcome of the weapon reply.
        if (mIsSystemLoading)
        {
            PublicHolder.Instance.NetworkCallback.Callback_GetGameItemList_Event -= MaterialAnswer;
            PublicHolder.Instance.NetworkCallback.Callback_GetGameItemList_Event += MaterialAnswer;

            client.GetGameItemList(myId);
        }

    }

    /// <summary>
    /// Refreshes materials outside the loading chain, with the same heartbeat and reconnect pattern
    /// as ReadMessageFromServer.
    /// </summary>
    public void SyncMaterial()
    {
        if (!client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnSyncMaterial;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnSyncMaterial;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            EnableServer(false);
            return;
        }
        OnSyncMaterial(true);


    }
    private void OnSyncMaterial(bool isSuccess)
    {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnSyncMaterial;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_GetGameItemList_Event -= MaterialAnswer;
            PublicHolder.Instance.NetworkCallback.Callback_GetGameItemList_Event += MaterialAnswer;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            client.GetGameItemList(myId);

        }
    }
    /// <summary>
    /// Each row hands columns 0 and 1 to Treasure.Reset as raw strings. This also guards against a
    /// null Value list, unlike the handlers above.
    /// </summary>
    private void MaterialAnswer(bool isSuccess, Table tab)
    {
        PublicHolder.Instance.NetworkCallback.Callback_GetGameItemList_Event -= MaterialAnswer;
        if (isSuccess && tab != null && tab.Value != null)
        {
            for (int i = 0; i < tab.Value.Count; i++)
            {
                PublicHolder.Instance.GlobalData.Treasure.Reset(tab.Value[i][0], tab.Value[i][1]);
            }
        }

        // The loading chain goes on to the jade bonus. Outside it, this is the end of a
        // SyncMaterial request, so the circle shown by OnSyncMaterial is hidden here.
        if (mIsSystemLoading)
        {
            PublicHolder.Instance.NetworkCallback.Callback_GetBuyJadeBonus_Event -= OnBuyJadeBonus;
            PublicHolder.Instance.NetworkCallback.Callback_GetBuyJadeBonus_Event += OnBuyJadeBonus;

            client.GetBuyJadeBonus(myId);
        }
        else if (CSCallBackEvent.singleCallBack != null)
        {
            CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        }
    }

    /// <summary>
    /// 处理 玉的投资
    /// </summary>
    private void OnBuyJadeBonus(bool isSuccess, Table tab)
    {
        // Always replaces PurchasedJadeRewards. A failed or empty reply yields a system built from
        // "0" and "0" rather than keeping the old one.
        PublicHolder.Instance.NetworkCallback.Callback_GetBuyJadeBonus_Event -= OnBuyJadeBonus;

        if (isSuccess && tab != null && tab.Value != null && tab.Value.Count > 0)
        {
            PurchasedJadeRewards = new PurchasedJadeRewardSystem(tab.Value[0][0], tab.Value[0][1]);
        }
        else
        {
            PurchasedJadeRewards = new PurchasedJadeRewardSystem("0", "0");
        }
        if (mIsSystemLoading)
        {
            PublicHolder.Instance.NetworkCallback.Callback_GetGoodLuckStatus_Event -= OnGoodLuckStatus;
            PublicHolder.Instance.NetworkCallback.Callback_GetGoodLuckStatus_Event += OnGoodLuckStatus;

            client.GetGoodLuckStatus(PublicHolder.Instance.GlobalData.myId);
        }
    }


    /// <summary>
    /// 处理必出 五星 --- 神器
    /// </summary>
    private void OnGoodLuckStatus(bool isSuccess, Table tab)
    {
        // Column 0 of the first row holds seconds until the guaranteed five-star weapon. For
        // example, 3600 sets the time to one hour from now.
        PublicHolder.Instance.NetworkCallback.Callback_GetGoodLuckStatus_Event -= OnGoodLuckStatus;

        if (isSuccess && tab != null && tab.Value != null && tab.Value.Count > 0)
        {
            int nextTime = 0;
            if (!int.TryParse(tab.Value[0][0], out nextTime))
            {
                nextTime = 0;
            }
            // Zero, negative or unparsable values leave Certainly5StarWeaponTime unchanged.
            if (nextTime > 0)
            {
                Certainly5StarWeaponTime = DateTime.Now.AddSeconds(nextTime);
            }
        }

        if (mIsSystemLoading)
        {
            PublicHolder.Instance.NetworkCallback.Callback_GetNinjaSkinInfo_Event -= OnGetNinjaSkinInfo;
            PublicHolder.Instance.NetworkCallback.Callback_GetNinjaSkinInfo_Event += OnGetNinjaSkinInfo;

            client.GetNinjaSkinInfo(myId);
        }
    }



    /// <summary>
    /// Last step of the initial load. Each row selects a ninja by the number in column 0 with
    /// HandleNinja, then adds the skin byte from column 1. The order matters, because AddSkinToNina
    /// takes no ninja argument.
    /// </summary>
    private void OnGetNinjaSkinInfo(bool isSuccess, Table tab)
    {
        PublicHolder.Instance.NetworkCallback.Callback_GetNinjaSkinInfo_Event -= OnGetNinjaSkinInfo;
        if (isSuccess && tab != null)
        {
            int ninja = 0;
            byte skin = 0;
            for (int j = 0; j < tab.Value.Count; j++)
            {
                if (int.TryParse(tab.Value[j][0], out ninja))
                {
                    PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja((NinjaName)ninja);
                    if (byte.TryParse(tab.Value[j][1], out skin))
                    {
                        PublicHolder.Instance.GlobalData.ninjaHandler.AddSkinToNina(skin);
                    }
                }
            }
        }
        // Clearing this flag ends the chain, so later replies to the same handlers no longer
        // trigger follow-up requests.
        if (mIsSystemLoading)
        {
            mIsSystemLoading = false;
        }

    }

    /// <summary>
    /// Reads the login record to set up the daily reward, then requests system activities on either
    /// loading path.
    /// </summary>
    private void OnGetLoginReward(bool isSuccess, Table tab)
    {
        if (!mIsSystemLoading)
        {
            CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        }
        PublicHolder.Instance.NetworkCallback.Callback_GetLoginRecord_Event -= OnGetLoginReward;
        if (isSuccess)
        {
            // The row must supply 18 columns, 0 to 17, so FieldCount must exceed 17. Shorter
            // replies are only logged.
            if (tab != null && tab.Value.Count > 0 && tab.FieldCount > 17)
            {
                uint CurrentLoginTime = 0;
                if (!uint.TryParse(tab.Value[0][0], out CurrentLoginTime))
                {
                    CurrentLoginTime = 0;
                }
                byte loginCount = 0;
                if (!byte.TryParse(tab.Value[0][1], out loginCount))
                {
                    loginCount = 0;
                }
                byte SecondLoginType = 0;
                if (!byte.TryParse(tab.Value[0][2], out SecondLoginType))
                {
                    SecondLoginType = 0;
                }
                uint LastLoginTime = 0;
                if (!uint.TryParse(tab.Value[0][3], out LastLoginTime))
                {
                    LastLoginTime = 0;
                }
                int LastLoginGold = 0;
                if (!int.TryParse(tab.Value[0][4], out LastLoginGold))
                {
                    LastLoginGold = 0;
                }
                uint NormalRewardTime = 0;
                if (!uint.TryParse(tab.Value[0][5], out NormalRewardTime))
                {
                    NormalRewardTime = 0;
                }
                int NormalRewardGold = 0;
                if (!int.TryParse(tab.Value[0][6], out NormalRewardGold))
                {
                    NormalRewardGold = 0;
                }
                uint InviteRewardTime = 0;
                if (!uint.TryParse(tab.Value[0][7], out InviteRewardTime))
                {
                    InviteRewardTime = 0;
                }
                int InviteRewardGold = 0;
                if (!int.TryParse(tab.Value[0][8], out InviteRewardGold))
                {
                    InviteRewardGold = 0;
                }
                uint ContinueLoginRewardTime = 0;
                if (!uint.TryParse(tab.Value[0][9], out ContinueLoginRewardTime))
                {
                    ContinueLoginRewardTime = 0;
                }
                int ContinueLoginRewardGold = 0;
                if (!int.TryParse(tab.Value[0][10], out ContinueLoginRewardGold))
                {
                    ContinueLoginRewardGold = 0;
                }
                uint otherRewardTimeS = 0;
                if (!uint.TryParse(tab.Value[0][11], out otherRewardTimeS))
                {
                    otherRewardTimeS = 0;
                }

                int otherRewardGoldS = 0;
                if (!int.TryParse(tab.Value[0][12], out otherRewardGoldS))
                {
                    otherRewardGoldS = 0;
                }

                uint otherRewardTimeE = 0;
                if (!uint.TryParse(tab.Value[0][13], out otherRewardTimeE))
                {
                    otherRewardTimeE = 0;
                }
                int otherRewardGoldE = 0;
                if (!int.TryParse(tab.Value[0][14], out otherRewardGoldE))
                {
                    otherRewardGoldE = 0;
                }
                uint otherNormalRewardTimeS = 0;
                if (!uint.TryParse(tab.Value[0][15], out otherNormalRewardTimeS))
                {
                    otherNormalRewardTimeS = 0;
                }
                int otherNormalRewardGoldS = 0;
                if (!int.TryParse(tab.Value[0][16], out otherNormalRewardGoldS))
                {
                    otherNormalRewardGoldS = 0;
                }
                uint otherNormalRewardTimeE = 0;
                if (!uint.TryParse(tab.Value[0][17], out otherNormalRewardTimeE))
                {
                    otherNormalRewardTimeE = 0;
                }

                // The streak is kept only when LastLoginTime is exactly 86400 seconds after
                // CurrentLoginTime. Example: 1000 and 87400 keep loginCount. Because the values
                // are unsigned, a LastLoginTime below CurrentLoginTime wraps to a large number and
                // also resets the count.
                if (LastLoginTime - CurrentLoginTime != (24 * 60 * 60))
                {
                    loginCount = 0;
                }

                // Equal times mean the reward for this login is already settled, so HasDailyReward
                // is cleared. Otherwise counts above 6 restart at 0, keeping the streak within 0
                // to 6 before the reward data is loaded.
                if (CurrentLoginTime != LastLoginTime)
                {
                    if (loginCount > 6)
                    {
                        loginCount = 0;
                    }
                    DailyRewardSingleton.LoadNormalDailyReward(loginCount, SecondLoginType, LastLoginTime, LastLoginGold, NormalRewardTime,
                        NormalRewardGold, InviteRewardTime, InviteRewardGold, ContinueLoginRewardTime, ContinueLoginRewardGold, otherRewardTimeS,
                        otherRewardGoldS, otherRewardTimeE, otherRewardGoldE, otherNormalRewardTimeS, otherNormalRewardGoldS, otherNormalRewardTimeE);
                }
                else
                {
                    DailyRewardSingleton.HasDailyReward = false;
                }
           }
            else if (tab != null)
            {
                Logger(" login reward num is " + tab.Value.Count.ToString() + " field count is " + tab.FieldCount.ToString(), false);
            }
        }
        else
        {
            // The failure log appends the first cell only when the table has at least one
            // non-empty row.
            Logger(" fail on get login reward" + ((tab != null && tab.Value != null && tab.Value.Count > 0 && tab.Value[0].Length > 0) ? tab.Value[0][0] : string.Empty), true);
        }

        if (mIsSystemLoading)
        {
            PublicHolder.Instance.NetworkCallback.Callback_ReadSystemActivity_Event -= OnReadSystemActivity;
            PublicHolder.Instance.NetworkCallback.Callback_ReadSystemActivity_Event += OnReadSystemActivity;
            client.ReadSystemActivity(myId, 0);
        }
        // The new-load path shows the wait circle again for the activity request, since it was
        // hidden at the top of this handler.
        if (IsNewSystemLoading)
        {
            PublicHolder.Instance.NetworkCallback.Callback_ReadSystemActivity_Event -= OnReadSystemActivity;
            PublicHolder.Instance.NetworkCallback.Callback_ReadSystemActivity_Event += OnReadSystemActivity;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;

            client.ReadSystemActivity(myId, 0);
        }
    }
    /// <summary>
    /// Loads competition ranking data. It always requests the competition status first, which
    /// continues the initial loading chain. It ends the new-load path with NewLoadingPopUp.
    /// </summary>
    private void OnReadCompetitionReward(bool isSuccess, Table tab)
    {
        if (!mIsSystemLoading)
        {
            CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        }
        PublicHolder.Instance.NetworkCallback.Callback_ReadCompetitionReward_Event -= OnReadCompetitionReward;

        GetCompetitionStatusFromServer();
        if (isSuccess && tab != null && tab.Value != null && tab.Value.Count > 0)
        {
            AllCompetitionsRewards.Clear();
           
            // A single-column reply carries only the player's rank. A numeric rank is decremented
            // by one, and an unparsable one becomes iMaxRankListCount. The result is stored XORed
            // with myintSecretor, so "5" is stored as 4 ^ myintSecretor.
            if (tab.FieldCount <= 1)
            {
                int ret = iMaxRankListCount;
                if (!int.TryParse(tab.Value[0][0], out ret))
                {
                    ret = iMaxRankListCount;
                }
                else
                {
                    ret--;
                }
                mCurRank = ret ^ myintSecretor;
                isShowRankRewardWithoutBoard = true;
            }
            else
            {
                // A multi-column reply is a ranking board. Rows with a non-numeric uid in column 0
                // are skipped.
                for (int i = 0; i < tab.Value.Count; i++)
                {
                    uint uid = 0;
                    if (!uint.TryParse(tab.Value[i][0], out uid))
                    {
                        continue;
                    }

                    if (uid == PublicHolder.Instance.GlobalData.myId)
                    {
                        // For the player's own row, column 11 is read only when present. A mode of
                        // 0 or above PoolKind becomes 1, and lastPoolType stores mode minus 1, so
                        // mode 3 gives pool index 2.
                        byte mode = 0;
                        if (tab.FieldCount > 11)
                        {
                            if (!byte.TryParse(tab.Value[i][11], out mode))
                            {
                                mode = 0;
                            }
                        }
                        if (mode <= 0 || mode > PublicHolder.Instance.GlobalData.PoolKind)
                        {
                            mode = 1;
                        }
                        PublicHolder.Instance.GlobalData.lastPoolType = (PoolType)(mode - 1);
                    }

                    // A blank or whitespace-only name is shown as "Player".
                    string name = tab.Value[i][1].Trim();
                    if (string.IsNullOrEmpty(name))
                    {
                        name = "Player";
                    }
                    uint AwardedPoint = 0;
                    if (!uint.TryParse(tab.Value[i][2], out AwardedPoint))
                    {
                        AwardedPoint = 0;
                    }
                    uint CompetitionPoint = 0;
                    uint level = 0;
                    if (!uint.TryParse(tab.Value[i][3], out level))
                    {
                        level = 0;
                    }
                    NinjaName _ninjaName = NinjaName.XiaoHei;
                    int ninjaToInt = -1;
                    // A ninja index outside 0 to NinjaKind-1, or a ninja level of 0, falls back to
                    // XiaoHei.
                    if (int.TryParse(tab.Value[i][4], out ninjaToInt) && ninjaToInt >= 0 && ninjaToInt < PublicHolder.Instance.GlobalData.NinjaKind)
                    {
                        _ninjaName = (NinjaName)ninjaToInt;
                    }
                    byte ninjaLevel = 0;
                    if (!byte.TryParse(tab.Value[i][5], out ninjaLevel))
                    {
                        ninjaLevel = 0;
                    }
                    if (ninjaLevel <= 0)
                    {
                        _ninjaName = NinjaName.XiaoHei;
                    }
                    int weapon = weaponTemp_Default.id;
                    int WeaponName = -1;
                    // The weapon id must pass IsWeaponIDCorrect, and a weapon level of 0 reverts
                    // it to the default weapon template id.
                    if (int.TryParse(tab.Value[i][6], out WeaponName) && IsWeaponIDCorrect(WeaponName))
                    {
                        weapon= WeaponName;
                    }

                    byte WeaponLevel = 0;
                    if (!byte.TryParse(tab.Value[i][7], out WeaponLevel))
                    {
                        WeaponLevel = 0;
                    }
                    if (WeaponLevel <= 0)
                    {
                        weapon = weaponTemp_Default.id;
                    }

                    DragonName _dragonName = DragonName.Nothing;
                    int dragonToInt = -1;
                    if (!int.TryParse(tab.Value[i][8], out dragonToInt))
                    {
                        dragonToInt = 0;
                    }
                    // Server dragon indexes are shifted up by one to skip DragonName.Nothing. Only
                    // 0 to DragonKind-2 are valid, so with DragonKind 5 the values 0 to 3 map to
                    // enum values 1 to 4.
                    if (dragonToInt >= 0 && dragonToInt < PublicHolder.Instance.GlobalData.DragonKind - 1)
                    {
                        _dragonName = (DragonName)(dragonToInt + 1);
                    }
                    else
                    {
                        _dragonName = DragonName.Nothing;
                    }
                    byte _dragonLv = 0;
                    if (!byte.TryParse(tab.Value[i][9], out _dragonLv))
                    {
                        _dragonLv = 0;
                    }
                    // A dragon level of 0 means no dragon. Other levels are stored one lower, so a
                    // server level 3 becomes 2.
                    if (_dragonLv <= 0)
                    {
                        _dragonName = DragonName.Nothing;
                    }
                    else
                    {
                        _dragonLv -= 1;
                    }

                    byte title = 0;
                    if (!byte.TryParse(tab.Value[i][10], out title))
                    {
                        title = 0;
                    }
                    // The title byte is cast directly to TitleName without a range check.
                    TitleName titleName = (TitleName)title;

                    byte TopOrder;
                    if (!byte.TryParse(tab.Value[i][13], out TopOrder))
                    {
                        TopOrder = 0;
                    }
                    byte mbod;
                    if (!byte.TryParse(tab.Value[i][14], out mbod))
                    {
                        mbod = 0;
                    }
                    AllCompetitionsRewards.AddCompetitionProperty(uid, name, CompetitionPoint, level, _ninjaName, ninjaLevel, weapon, WeaponLevel, AwardedPoint, titleName, _dragonName, _dragonLv, TopOrder, mbod);
                }
                // Ranks are recomputed once, after every row has been added.
                AllCompetitionsRewards.ResetAllRank();
                isShowRankRewardWithBoard = true;
            }
        }
        else
        {
            Logger(" first place no reward", true);
        }
        if (IsNewSystemLoading)
        {
                CSNinja.singleNinja.NewLoadingPopUp();
        }
    }

}
