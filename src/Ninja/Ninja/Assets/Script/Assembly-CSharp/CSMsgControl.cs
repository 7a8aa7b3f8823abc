/*
 * Runs a four-tab message inbox panel attached to the main camera. Each tab (iType 1 to 4) is
 * bound to one list in the global MsgSystem, shown in SLMsg, with a badge count per tab. Reading a
 * message first checks the connection with HeartBeat; if that fails, the follow-up waits for
 * NetStatusChangedEvent. It then sends an execute, confirm or cancel request and handles the reply
 * in a callback that updates energy, bank or treasure, shows reward text or dialogs, marks the
 * message executed and redraws the current tab. ClickReadMsg sets iType, iMsg and
 * currentUsingMsgUnit, which every later handler reads, so it must run before any of them. Two
 * handlers only raise flags that Update acts on in the next frame.
 */
using UnityEngine;
using DataFormat;
using System.Collections.Generic;

public class CSMsgControl : MonoBehaviour
{
    public GameObject ObjMsgUnit;
    public CCScrollList SLMsg;
    bool isLateShowMsg = false;
    /// <summary>
    /// Indexed in parallel with TrBtnDisable and STBtnName by tab index iType - 1. The loop in
    /// ShowEnableBtn is bounded by this array's length, so the other two must be at least as long.
    /// </summary>
    public Transform[] TrBtnEnable;
    public Transform[] TrBtnDisable;
    public SpriteText[] STBtnName;
    /// <summary>
    /// Current tab, 1 to 4. It selects the MsgSystem list, the button and marker index (iType - 1),
    /// and the redraw done after a server reply.
    /// </summary>
    int iType = 1;
    /// <summary>
    /// One badge per tab: index 0 to 3 maps to tab 1 to 4, so ShowTipsNum needs at least four
    /// entries.
    /// </summary>
    public CCTipsHint[] STTips;
    /// <summary>
    /// One empty-list marker per tab, indexed by iType - 1.
    /// </summary>
    public Transform[] TrNoMsg;
    public Transform TrReceivedAllBtn;
    /// <summary>
    /// Local offset applied after the panel is parented to the camera, so the panel keeps this
    /// position relative to the view.
    /// </summary>
    public Vector3 vPosOnCamera=new Vector3(0f,0f,190f);
    public Transform TrAddFriendConfirm;
    public SpriteText STAddFriendDes;
    public GameObject ObjReward;

    /// <summary>
    /// Registers this component as MsgControl in global data so other code can reach it, pins the
    /// panel to the main camera, then draws the first tab.
    /// </summary>
    void Start()
    {
        PublicHolder.Instance.GlobalData.MsgControl = this;
        this.transform.parent = Camera.mainCamera.transform;
        this.transform.localPosition = vPosOnCamera;
        LateShowAllMsg();        
    }

    /// <summary>
    /// Runs work that network callbacks defer by raising flags. isExeMsgSuccess is cleared after
    /// its handler runs; isOnSyncExecAllMsg is cleared before its handler runs.
    /// </summary>
    void Update()
    {
        if (isExeMsgSuccess)
        {
            ExeMsgSuccess();
            isExeMsgSuccess = false;
        }

        if (isOnSyncExecAllMsg)
        {
            isOnSyncExecAllMsg = false;
            OnSyncExecAllMsg();
        }
    }

    /// <summary>
    /// ShowTipsNum(0) falls to its default branch and refreshes all four badges. After that,
    /// ClickFanTuan opens tab 1, which refreshes that badge again.
    /// </summary>
    void LateShowAllMsg()
    {        
        ShowTipsNum(0);        
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        iType = 1;
        ClickFanTuan();
    }

    /// <summary>
    /// Index of the message being handled within the current tab's list. It is passed back to
    /// MsgSystem.ExeMsg and SLMsg.RemoveData once the server accepts the message.
    /// </summary>
    int iMsg = 0;
    CSGlobalData.MsgUnit currentUsingMsgUnit = null;

    /// <summary>
    /// Looks up the unit at _idx in the current tab and dispatches on the tab and message type.
    /// Tabs 1 and 2 always go to the server. Tabs 3 and 4 open the friend-confirm panel, show the
    /// online notice, do nothing for system broadcasts, or otherwise go to the server. An iType
    /// outside 1 to 4 only logs.
    /// </summary>
    public void ClickReadMsg(int _idx)
    {
        currentUsingMsgUnit = PublicHolder.Instance.GlobalData.MsgSystem.GetUnit(iType, _idx);
        // On a miss, currentUsingMsgUnit is already overwritten with null, while iMsg keeps its
        // previous value.
        if (currentUsingMsgUnit == null)
        { 	
             print(" read msg is null");
              return;
        }
        iMsg = _idx;
        switch (iType)
        {
            case 1:
            case 2:
                ExecPlayerMessage();
                break;
            case 3:
            case 4:
                print("current msg  has gift is " + currentUsingMsgUnit.HasGift);
                switch (currentUsingMsgUnit.MsgType)
                {
                    case MsgType.AddFriendConfirm:
                        TrAddFriendConfirm.gameObject.SetActive(true);
                        // The sender name is placed between words 0 and 1 of the localized
                        // message-control table.
                        STAddFriendDes.Text = PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[0] + currentUsingMsgUnit.SenderName + PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[1];
                        break;
                    case MsgType.SystemNotBroadcast:
                    case MsgType.SystemBroadcast:
                        break;
                    case MsgType.AdBoard:
                        // Resets the notice index to 0 so the instantiated notice prefab starts
                        // from the first entry.
                        PublicHolder.Instance.GlobalData.NoticeSystem.OnlineIndex = 0;
                        Instantiate(CSNinja.singleNinja.ObjOnlineNotice);
                        break;
                    default:
                        ExecPlayerMessage();
                        break;
                }
                break;
            default:
                break;
        }
        print(" msg type is " + iType + " idx is " + _idx);
    }

    /// <summary>
    /// When HeartBeat fails, OnExecPlayerMessage is hooked to NetStatusChangedEvent, the wait
    /// circle is shown and EnableServer(false) is called; the status result later arrives as the
    /// bool. Otherwise the handler is called at once with true. The -= before += keeps at most one
    /// subscription of this handler.
    /// </summary>
    void ExecPlayerMessage()
    {
        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnExecPlayerMessage;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnExecPlayerMessage;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
            return;
        }
        OnExecPlayerMessage(true);
        return;
    }
    /// <summary>
    /// Unhooks itself first so a later status change does not run it again. On false it only hides
    /// the wait circle and sends nothing.
    /// </summary>
    void OnExecPlayerMessage(bool isSuccess)
    {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnExecPlayerMessage;
        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_ExecMessage_Event -= OnExecMessage;
            PublicHolder.Instance.NetworkCallback.Callback_ExecMessage_Event += OnExecMessage;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            // Transaction id depends on type: the gift code for SystemForYouNotPopUp,
            // SystemForYouPopUp and ActivityReward, Flag cast to uint for AddFriendBonus, and 0
            // for everything else, TitleBonus included.
            uint txnID = 0;
            switch (currentUsingMsgUnit.MsgType)
            {
                case MsgType.SystemForYouNotPopUp:
                case MsgType.SystemForYouPopUp:
                case MsgType.ActivityReward:
                    txnID = currentUsingMsgUnit.GiftCode;
                    break;
                case MsgType.TitleBonus:
                    break;
                case MsgType.AddFriendBonus:
                    txnID = (uint)currentUsingMsgUnit.Flag;
                    break;
                default:
                    break;
            }
            PublicHolder.Instance.GlobalData.client.ExecMessage(PublicHolder.Instance.GlobalData.myId, (byte)currentUsingMsgUnit.MsgType, currentUsingMsgUnit.BeginValid, currentUsingMsgUnit.EndValid, txnID, true);
            return;
        }
    }

    /// <summary>
    /// The first amount stored for a key wins. Adding (2, 50) and then (2, 30) keeps 50. In
    /// OnExecMessage, key 2 goes with coin updates, key 1 with jade and 201 with the iron hammer
    /// treasure.
    /// </summary>
    void AddRewardToDic(int _type, int _num)
    {
        if (!DicReward.ContainsKey(_type))
        {
            DicReward.Add(_type, _num);
        }
    }

    /// <summary>
    /// Cleared at the start of each OnExecMessage, filled while the reply is handled, then passed
    /// to CSRewardDialog.ShowReward.
    /// </summary>
    Dictionary<int, int> DicReward = new Dictionary<int, int>();
    /// <summary>
    /// Handles the reply to ExecMessage sent by OnExecPlayerMessage. It works out a state code,
    /// picks a toast text and reward data by state and message type, shows a dialog or toast, marks
    /// the message executed, and redraws the current tab.
    /// </summary>
    void OnExecMessage(bool isSuccess, Table tab)
    {
        DicReward.Clear();
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_ExecMessage_Event -= OnExecMessage;
        if (isSuccess && tab != null && tab.Value != null && tab.Value.Count > 0)
        {
            // The first cell is read as a state only when the table has exactly one field. Replies
            // with more fields keep state 0 and go straight to per-type handling; an unparsable
            // single field becomes -3.
            int state = 0;
            if (tab.FieldCount == 1)
            {
                if (!int.TryParse(tab.Value[0][0], out state))
                {
                    state = -3;
                }
            }
            string reward = string.Empty;
            string title = string.Empty;
            string subtitle = string.Empty;
            string congratulate = string.Empty;
            if (currentUsingMsgUnit != null)
            {
                congratulate = currentUsingMsgUnit.MsgContent;
            }
            GameObject gReward = null;
            // States -1, -2 and -3 pick failure words 2, 3 and 4 and skip all per-type handling.
            // Any other value, positive included, reaches the type switch.
            switch (state)
            {

                case -1:
                    reward = PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[2];
                    break;
                case -2:
                    reward = PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[3];
                    break;
                case -3:
                    reward = PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[4];
                    break;
                default:
                    switch (currentUsingMsgUnit.MsgType)
                    {
                        case MsgType.Energy:
                            // Success (state 0) shows word 5. Energy is reset from columns 2 and 3
                            // only when the reply has more than three fields. Any other state
                            // shows word 6.
                            if (state == 0)
                            {
                                reward = PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[5];
                                if (tab.FieldCount > 3)
                                {
                                    PublicHolder.Instance.GlobalData.Energy.Reset(tab.Value[0][2], tab.Value[0][3]);
                                }                                
                            }
                            else
                            {
                                reward = PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[6];
                            }
                            break;
                        case MsgType.ContinueBonus:
                            if (state == 0)
                            {
                                reward = PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[7];
                                uint reward_coin = 0;
                                // Column 1 is the coin amount, and an unparsable value counts as
                                // 0. Only a positive amount enters DicReward, but the coin balance
                                // is reset from column 2 in either case.
                                if (!uint.TryParse(tab.Value[0][1], out reward_coin))
                                {
                                    reward_coin = 0;
                                }
                                if (reward_coin > 0)
                                {
                                    AddRewardToDic(2, (int)reward_coin);
                                }
                                PublicHolder.Instance.GlobalData.Bank.ResetCoin(tab.Value[0][2], false);
                            }
                            else
                            {
                                reward = PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[8];
                            }
                            break;
                        case MsgType.SystemForYouNotPopUp:
                        case MsgType.SystemForYouPopUp:
                        case MsgType.ActivityReward:
                            // These types build their dialog from the whole reply table. Because
                            // gReward is then non-null, the generic dialog below is skipped.
                            gReward = (GameObject)Instantiate(ObjReward);
                            gReward.GetComponent<CSRewardDialog>().ShowRewardFromTab(tab, congratulate);
                            break;
                        case MsgType.TitleBonus:
                            break;
                        case MsgType.AddFriendBonus:
                            // Column 0 is the reward type; column 1 is read only when that type is
                            // positive. Example row ["2","10","510"]: r_type 2 and r_num 10 store
                            // {1:10}, and jade is reset to "510". A zero amount or a type other
                            // than 1 to 3 shows word 9.
                            byte r_type = 0;
                            if (!byte.TryParse(tab.Value[0][0], out r_type))
                            {
                                r_type = 0;
                            }
                            int r_num = 0;
                            if (r_type > 0)
                            {
                                if (!int.TryParse(tab.Value[0][1], out r_num))
                                {
                                    r_num = 0;
                                }
                            }
                            if (r_num == 0)
                            {
                                CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[9], 2f);
                            }
                            else
                            {
                                switch (r_type)
                                {
                                    case 1:
                                        AddRewardToDic(2, r_num);
                                        PublicHolder.Instance.GlobalData.Bank.ResetCoin(tab.Value[0][2], false);
                                        break;
                                    case 2:
                                        AddRewardToDic(1, r_num);
                                        PublicHolder.Instance.GlobalData.Bank.ResetJade(tab.Value[0][2], false);
                                        break;
                                    case 3:
                                        AddRewardToDic(201, r_num);
                                        PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Hammer_Iron, tab.Value[0][2]);
                                        break;
                                    default:
                                        CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[9], 2f);
                                        break;
                                }
                            }                                                        
                            break;
                        case MsgType.PaidInfo:
                            // The bank is always resynced. Materials are resynced too only when
                            // the message text contains word 22.
                            PublicHolder.Instance.GlobalData.SyncBankInfoFromServer();
                            if (currentUsingMsgUnit.MsgContent.Contains(PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[22]) )
                            {
                                PublicHolder.Instance.GlobalData.SyncMaterial();
                            }                            
                            break;
                        default:
                            break;
                    }
                    break;
            }

            // The generic reward dialog opens for every type except Energy, ContinueBonus and
            // PaidInfo, whenever no dialog exists yet. This includes the failure states -1 to -3
            // and TitleBonus, where DicReward may be empty.
            if (gReward == null)
            {
                if (currentUsingMsgUnit.MsgType != MsgType.Energy && currentUsingMsgUnit.MsgType != MsgType.ContinueBonus && currentUsingMsgUnit.MsgType != MsgType.PaidInfo)
                {
                    
                    gReward = (GameObject)Instantiate(ObjReward);
                    gReward.GetComponent<CSRewardDialog>().ShowReward(DicReward, title, subtitle, congratulate);
                }
            }
            
            if (!string.IsNullOrEmpty(reward))
            {
                CSReceiveRewardDialog.Instance.ShowReceivedWord(reward, 2f);
            }

            // Marks the message executed in MsgSystem, then rebinds the current tab. That rebind
            // also refreshes its badge and empty marker.
            PublicHolder.Instance.GlobalData.MsgSystem.ExeMsg(iType, iMsg);            

            switch (iType)
            {
                case 1:
                    ClickFanTuan();
                    break;
                case 2:
                    ClickContinueInfo();
                    break;
                case 3:
                    ClickFriendInfo();
                    break;
                case 4:
                    ClickShowSystem();
                    break;
                default:
                    break;
            }
            return;
        }
        else
        {
            print("on exec message failed!");
            return;
        }
    }

    /// <summary>
    /// Uses the same HeartBeat pattern as ExecPlayerMessage, leading to ConfirmToMakeFriend for the
    /// sender of currentUsingMsgUnit.
    /// </summary>
    void ClickAgreeAddFriend()
    {
        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickAgreeAddFriend;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnClickAgreeAddFriend;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
            return;
        }
        OnClickAgreeAddFriend(true);
        return;
    }
    void OnClickAgreeAddFriend(bool isSuccess)
    {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickAgreeAddFriend;
        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_ConfirmToMakeFriend_Event -= OnAgreeAddFriend;
            PublicHolder.Instance.NetworkCallback.Callback_ConfirmToMakeFriend_Event += OnAgreeAddFriend;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.client.ConfirmToMakeFriend(PublicHolder.Instance.GlobalData.myId, currentUsingMsgUnit.SenderId, true);
            return;
        }
    }
    /// <summary>
    /// State comes from column 0. An empty table or an unparsable cell gives 10, which falls to the
    /// default text, word 15. Whatever the state, a successful call hides the panel, marks the
    /// message executed and redraws the friend tab.
    /// </summary>
    void OnAgreeAddFriend(bool isSuccess, Table tab)
    {
        print(" on agree add friend");
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_ConfirmToMakeFriend_Event -= OnAgreeAddFriend;
        if (isSuccess)
        {
            int state = 0;
            if (tab.Value.Count > 0)
            {
                if (!int.TryParse(tab.Value[0][0], out state))
                {
                    state = 10;
                }
            }
            else
            {
                state = 10;
            }
            print(" state is  " + state);
            string ST = string.Empty;
            switch (state)
            {
                case 0:
                    ST = PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[10]
                        + currentUsingMsgUnit.SenderName
                        + PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[11];
                    // Clearing hasInitFriendList before UpdateFriendList makes the main scene
                    // rebuild the friend list so the new friend appears.
                    CSNinja.singleNinja.hasInitFriendList = false;
                    CSNinja.singleNinja.UpdateFriendList();
                    print(" need to refresh friend list ");
                    break;
                case -5:
                // States -5 and -2 share one text, word 12.
                case -2:
                    ST = PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[12];
                    break;
                case -3:
                    ST = PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl
                    [13];
                    break;
                case -4:
                    ST = PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[14];
                    break;
                default:
                    ST = PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[15];
                    break;
            }
            CSReceiveRewardDialog.Instance.ShowReceivedWord(ST, 2f);
            TrAddFriendConfirm.gameObject.SetActive(false);
            PublicHolder.Instance.GlobalData.MsgSystem.ExeMsg(iType, iMsg);
            
            ClickFriendInfo();
        }
        else
        {
            TrAddFriendConfirm.gameObject.SetActive(false);
            print(" on agree add friend fail ~~~~~");
        }
    }

    /// <summary>
    /// Unlike the agree path, this does not return after starting the reconnect. ExecSystemMessages
    /// runs in both branches right after the cancel request is started or deferred.
    /// </summary>
    void ClickRejectAddFriend()
    {
        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickRejectAddFriend;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnClickRejectAddFriend;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            OnClickRejectAddFriend(true);
        }
        ExecSystemMessages();
    }
    void OnClickRejectAddFriend(bool isSuccess)
    {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickRejectAddFriend;
        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_CancelToMakeFriend_Event -= OnCancelToMakeFriend;
            PublicHolder.Instance.NetworkCallback.Callback_CancelToMakeFriend_Event += OnCancelToMakeFriend;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.client.CancelToMakeFriend(PublicHolder.Instance.GlobalData.myId, currentUsingMsgUnit.SenderId, true);
            return;
        }
    }
    /// <summary>
    /// The reply table is not read: any successful call shows words 16 + sender name + 17, marks
    /// the message executed and redraws the friend tab.
    /// </summary>
    void OnCancelToMakeFriend(bool isSuccess, Table tab)
    {

        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_CancelToMakeFriend_Event -= OnCancelToMakeFriend;
        if (isSuccess)
        {
            CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[16] + currentUsingMsgUnit.SenderName + PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[17], 2f);
            TrAddFriendConfirm.gameObject.SetActive(false);            
            PublicHolder.Instance.GlobalData.MsgSystem.ExeMsg(iType, iMsg);
            ClickFriendInfo();
        }
        else
        {
            TrAddFriendConfirm.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sends ExecMessage only for SystemForYouNotPopUp, SystemForYouPopUp and ActivityReward, with
    /// transaction id 0, and routes the reply to OnExecSysMessage. Each handler on
    /// Callback_ExecMessage_Event removes only itself.
    /// </summary>
    void ExecSystemMessages()
    {
        switch (currentUsingMsgUnit.MsgType)
        {
            case MsgType.SystemForYouNotPopUp:
            case MsgType.SystemForYouPopUp:
            case MsgType.ActivityReward:
                CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
                PublicHolder.Instance.NetworkCallback.Callback_ExecMessage_Event -= OnExecSysMessage;
                PublicHolder.Instance.NetworkCallback.Callback_ExecMessage_Event += OnExecSysMessage;
                PublicHolder.Instance.GlobalData.client.ExecMessage(PublicHolder.Instance.GlobalData.myId, (byte)currentUsingMsgUnit.MsgType, currentUsingMsgUnit.BeginValid, currentUsingMsgUnit.EndValid, 0, true);
                break;
            case MsgType.SystemNotBroadcast:
            case MsgType.SystemBroadcast:
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Success requires the first cell to trim to "0", so " 0 " passes and "00" does not. The
    /// follow-up is deferred through isExeMsgSuccess to the next Update.
    /// </summary>
    void OnExecSysMessage(bool isSuccess, Table tab)
    {
        print("on exec message");
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_ExecMessage_Event -= OnExecSysMessage;
        if (tab != null && tab.Value != null && tab.Value.Count > 0)
        {
            print(tab.Value[0][0]);
        }
        if (isSuccess && tab != null && tab.Value != null && tab.Value.Count > 0 && tab.Value[0][0].Trim().Equals("0"))
        {
            isExeMsgSuccess = true;
        }
    }
    bool isExeMsgSuccess = false;
    /// <summary>
    /// Only tab 1 has per-type feedback: Energy shows word 18 and adds one energy, and TitleBonus
    /// shows word 19. Then the message is marked executed, row iMsg is removed from SLMsg directly,
    /// and all badges are refreshed. Tab 1 is rebound only when it is the current tab.
    /// </summary>
    void ExeMsgSuccess()
    {
        print("exe msg success");
        switch (iType)
        {
            case 1:
                switch (currentUsingMsgUnit.MsgType)
                {
                    case MsgType.Energy:
                        CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[18], 2f);
                        PublicHolder.Instance.GlobalData.Energy.AddEnergy(1, false);
                        break;
                    case MsgType.AddFriendBonus:

                        break;
                    case MsgType.TitleBonus:
                        CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[19], 2f);

                        break;
                }
                break;
            case 2:
                break;
            case 3:
                break;
            default:
                break;
        }
        PublicHolder.Instance.GlobalData.MsgSystem.ExeMsg(iType, iMsg);       
        SLMsg.RemoveData(iMsg);
        ShowTipsNum(0);
        if (iType == 1)
        {
            ClickFanTuan();
        }
        CSNinja.singleNinja.isReadMsg = true;
    }

    /// <summary>
    /// Stores the energy before the request so OnSyncExecAllMsg can compute how much the server
    /// granted.
    /// </summary>
    void ClickReadAllMsg()
    {
        iPreEnergyCount = PublicHolder.Instance.GlobalData.Energy.Energy;
        CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_ExecAllMessages_Event += OnExecAllMsg;
        PublicHolder.Instance.GlobalData.client.ExecAllMessages(PublicHolder.Instance.GlobalData.myId,true);        
    }
    /// <summary>
    /// Resets energy from columns 0 and 1 of the first row when present. The deferred redraw flag
    /// is raised on every successful call, even with a null or empty table.
    /// </summary>
    void OnExecAllMsg(bool isSuccess, Table tab)
    {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_ExecAllMessages_Event -= OnExecAllMsg;
        if (isSuccess)
        {
            if (tab != null)
            {
              
                if (tab.Value.Count > 0)
                {                    
                    PublicHolder.Instance.GlobalData.Energy.Reset(tab.Value[0][0], tab.Value[0][1]);                    
                }
            }
            isOnSyncExecAllMsg = true;
        }
    }
    bool isOnSyncExecAllMsg = false;
    int iPreEnergyCount = 0;
    /// <summary>
    /// Energy gained since ClickReadAllMsg: for example 3 before and 8 after gives diff 5, shown as
    /// word 20 + "5" + word 21. No toast appears when energy did not rise.
    /// </summary>
    void OnSyncExecAllMsg()
    {
        int diff = PublicHolder.Instance.GlobalData.Energy.Energy - iPreEnergyCount;
        if (diff > 0)
        {
            CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[20]+diff.ToString()+PublicHolder.Instance.WordsInNinja.StrWordsInMsgControl[21], 2f);
        }
        TrReceivedAllBtn.localScale = Vector3.zero;
        // Energy units are removed locally after the server processed them all, then tab 1 is
        // rebound. ClickFanTuan below binds it again and recomputes the read-all button.
        PublicHolder.Instance.GlobalData.MsgSystem.RemoveAllEnergyUnit();
        SLMsg.SetDataSource<CSGlobalData.MsgUnit>(PublicHolder.Instance.GlobalData.MsgSystem.ListOfFanTuan);
        ShowTipsNum(1);
        CSNinja.singleNinja.isReadMsg = true;
        ClickFanTuan();
    }

    /// <summary>
    /// Refreshes the main screen's coin, jade and message counters before destroying the panel;
    /// OnDestroy then unhooks the handlers.
    /// </summary>
    void ClickCloseMsg()
    {
        CSNinja.singleNinja.UpdateCoinNum();
        CSNinja.singleNinja.UpdateJadeNum();
        CSNinja.singleNinja.UpdateMsgNum();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// The read-all button is shown (scale 1) only when tab 1 has messages and at least one energy
    /// unit; otherwise it is hidden with scale 0.
    /// </summary>
    void ClickFanTuan()
    {         
        iType = 1;
        if (PublicHolder.Instance.GlobalData.MsgSystem.ListOfFanTuan.Count > 0 && PublicHolder.Instance.GlobalData.MsgSystem.CheckContainEnergyUnit())
        {
            TrReceivedAllBtn.localScale = Vector3.one;
        }
        else
        {
            TrReceivedAllBtn.localScale = Vector3.zero;
        }
        ShowEnableBtn();
        SLMsg.SetDataSource<CSGlobalData.MsgUnit>(PublicHolder.Instance.GlobalData.MsgSystem.ListOfFanTuan);
        ShowTipsNum(1);
    }

    /// <summary>
    /// Other tabs always hide the read-all button, since it applies to tab 1 only.
    /// </summary>
    void ClickContinueInfo()
    {
        iType = 2;
        TrReceivedAllBtn.localScale = Vector3.zero;
        ShowEnableBtn();
        SLMsg.SetDataSource<CSGlobalData.MsgUnit>(PublicHolder.Instance.GlobalData.MsgSystem.ListOfContinueInfo);
        ShowTipsNum(2);
    }

    void ClickFriendInfo()
    {
        iType = 3;
        TrReceivedAllBtn.localScale = Vector3.zero;
        ShowEnableBtn();
        SLMsg.SetDataSource<CSGlobalData.MsgUnit>(PublicHolder.Instance.GlobalData.MsgSystem.ListOfFriendInfo);
        ShowTipsNum(3);
    }

    void ClickShowSystem()
    {
        iType = 4;
        TrReceivedAllBtn.localScale = Vector3.zero;
        ShowEnableBtn();
        SLMsg.SetDataSource<CSGlobalData.MsgUnit>(PublicHolder.Instance.GlobalData.MsgSystem.ListOfSystem);
        ShowTipsNum(4);
    }

    /// <summary>
    /// Any iType other than 1 to 3 checks the system list. When the current list is empty only
    /// marker iType - 1 is shown, for example TrNoMsg[2] for an empty tab 3. When it has entries
    /// every marker is hidden.
    /// </summary>
    void ShowNoMsg()
    {
        bool isHaveMsg = true;
        switch (iType)
        {
            case 1:
                if (PublicHolder.Instance.GlobalData.MsgSystem.ListOfFanTuan.Count <= 0)
                { isHaveMsg = false; }
                break;
            case 2:
                if (PublicHolder.Instance.GlobalData.MsgSystem.ListOfContinueInfo.Count <= 0)
                { isHaveMsg = false; }
                break;
            case 3:
                if (PublicHolder.Instance.GlobalData.MsgSystem.ListOfFriendInfo.Count <= 0)
                { isHaveMsg = false; }
                break;
            default:
                if (PublicHolder.Instance.GlobalData.MsgSystem.ListOfSystem.Count <= 0)
                { isHaveMsg = false; }
                break;
        }
        for (int i = 0; i < TrNoMsg.Length; i++)
        {
            if (isHaveMsg)
            {
                TrNoMsg[i].renderer.enabled = false;
            }
            else
            {
                TrNoMsg[i].renderer.enabled = (i == (iType - 1));
            }
        }
    }

    /// <summary>
    /// The active tab shows its enabled button at scale 1, hides the disabled one and draws its
    /// name in black. Every other tab gets the reverse, with the name in grey 0.72.
    /// </summary>
    void ShowEnableBtn()
    {
        ShowNoMsg();
        for (int i = 0; i < TrBtnEnable.Length; i++)
        {
            TrBtnEnable[i].localScale = Vector3.one * (i == (iType - 1) ? 1 : 0);
            TrBtnDisable[i].localScale = Vector3.one * (i == (iType - 1) ? 0 : 1);
            if (i == (iType - 1))
            {
                STBtnName[i].FontColor = Color.black;
            }
            else
            {
                STBtnName[i].FontColor = new Color(0.72f, 0.72f, 0.72f, 1);
            }

        }
    }

    /// <summary>
    /// Unhooks the status, exec-message, confirm and cancel handlers this component may have
    /// registered, so later events are not delivered to the destroyed panel.
    /// </summary>
    void OnDestroy()
    {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickAgreeAddFriend;
        PublicHolder.Instance.NetworkCallback.Callback_ConfirmToMakeFriend_Event -= OnAgreeAddFriend;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnExecPlayerMessage;
        PublicHolder.Instance.NetworkCallback.Callback_ExecMessage_Event -= OnExecMessage;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickRejectAddFriend;
        PublicHolder.Instance.NetworkCallback.Callback_CancelToMakeFriend_Event -= OnCancelToMakeFriend;
    }

    /// <summary>
    /// Values 1 to 4 refresh one badge; any other value (0 in these calls) refreshes all four. The
    /// system badge leaves out the ad board entry when present, so five system entries with an ad
    /// board show 4.
    /// </summary>
    void ShowTipsNum(int _index)
    {
        switch (_index)
        {
            case 1:
                STTips[0].HintBadgeNum = PublicHolder.Instance.GlobalData.MsgSystem.ListOfFanTuan.Count;
                break;
            case 2:
                STTips[1].HintBadgeNum = PublicHolder.Instance.GlobalData.MsgSystem.ListOfContinueInfo.Count;
                break;
            case 3:
                STTips[2].HintBadgeNum = PublicHolder.Instance.GlobalData.MsgSystem.ListOfFriendInfo.Count;
                break;
            case 4:
                if (PublicHolder.Instance.GlobalData.MsgSystem.isHaveAdBoard())
                {
                    STTips[3].HintBadgeNum = PublicHolder.Instance.GlobalData.MsgSystem.ListOfSystem.Count - 1;
                }
                else
                {
                    STTips[3].HintBadgeNum = PublicHolder.Instance.GlobalData.MsgSystem.ListOfSystem.Count;
                }
                break;
            default:
                STTips[0].HintBadgeNum = PublicHolder.Instance.GlobalData.MsgSystem.ListOfFanTuan.Count;
                STTips[1].HintBadgeNum = PublicHolder.Instance.GlobalData.MsgSystem.ListOfContinueInfo.Count;
                STTips[2].HintBadgeNum = PublicHolder.Instance.GlobalData.MsgSystem.ListOfFriendInfo.Count;

                if (PublicHolder.Instance.GlobalData.MsgSystem.isHaveAdBoard())
                {
                    STTips[3].HintBadgeNum = PublicHolder.Instance.GlobalData.MsgSystem.ListOfSystem.Count - 1;
                }
                else
                {
                    STTips[3].HintBadgeNum = PublicHolder.Instance.GlobalData.MsgSystem.ListOfSystem.Count;
                }



                break;
        }
    }
}
