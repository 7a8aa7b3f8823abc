/*
 * Drives a limited-time gift panel pinned to the main camera. It shows up to three gift slots,
 * indexed 0–2 and held in the global CSTimerLimitGift_Data. ShowTimeGift collects the slots that
 * are still valid, lays out their tab buttons and opens the first one; with no valid slot it
 * destroys the panel. Update refreshes the countdown and rebuilds the tabs once the shown gift
 * expires. A purchase first confirms the connection with a heartbeat, reconnecting through the
 * network status event when needed, then sends a jade or cash request. A cash reply starts channel
 * payment, and the payment result is stored by a callback and acted on in the next Update.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ClientProvider;

using MobileClient;
using DataFormat;

public class CSLimitGift : MonoBehaviour
{
    public CSReuseablePicture[] ItemAnima;
    public SpriteText[] ItemNum;
    public SpriteText BuyTimes;
    public SpriteText DispearRemTime;
    /// <summary>
    /// The gift currently shown, set by InitUI; while it is null the countdown does nothing.
    /// </summary>
    public GiftData gfd;
    public SpriteText SMBuy;
    public SpriteText Jadebuy;
    public SpriteText NewJadebuy;
    public Transform[] BtnGiftEnables;
    public Transform[] BtnGiftDispear;

    /// <summary>
    /// Message texts read by index: 0–1 for jade errors, 2–4 for cash errors, 5 for an expired
    /// gift, so at least six entries are needed.
    /// </summary>
    public string[] StrWordsInLimitGift = new string[] { };
    public Transform[] TrAllGiftUnitBtns;
    public GameObject MainFrame;
    public GameObject JadeBuyBtn;
    public GameObject SMSBuyBtn;
    //以上别乱动
    private Dictionary<int, int> DicReward = new Dictionary<int, int>();
    /// <summary>
    /// Selected tab, which also serves as the gift type byte sent in purchase requests.
    /// </summary>
    public int BtnTabindex = 0;
    public SpriteText[] STDescribe;
    public Vector3 vPosOnCamera = Vector3.zero;

    public SpriteText STTimeOver;
    public GameObject ObjReward;

    public SpriteText STSMSPay;
    public SpriteText STCashAmount;

    /// <summary>
    /// While true, an expired countdown does not rebuild the tabs, so the panel is not torn down
    /// mid-payment; it is set by a code-0 cash reply and cleared in LadeHanlePayCallback.
    /// </summary>
    private bool isPayingProgress = false; //处于付费过程  
    public Transform TrConfirmToBuy = null;
    /// <summary>
    /// Together with PayStatus and PayDescription, this flag hands the payment result from
    /// HanlePayCallback over to Update.
    /// </summary>
    private bool isHandlePayCallBack = false;
    private CCChannelPayStatus PayStatus;
    private string PayDescription;

    /// <summary>
    /// Reparents the panel under the main camera at vPosOnCamera so it moves with the view.
    /// </summary>
    void Start()
    {
        transform.parent = Camera.mainCamera.transform;
        transform.localPosition = vPosOnCamera;
        ShowTimeGift();
    }

    private void ShowTimeGift()
    {
        List<int> ListValidTimeGift = new List<int>();
        // Scans all three slots; a null or expired slot is left out.
        for (int i = 0; i <= 2; i++)
        {
            GiftData gfd = PublicHolder.Instance.GlobalData.AllTimerGift.GetGiftDataByIndex(i);
            if (gfd != null)
            {
                if (gfd.IsValidGift())
                {
                    ListValidTimeGift.Add(i);
                }
            }
        }

        if (ListValidTimeGift.Count > 0)
        {
            int OrderIndex = 0;

            // Button j stands for slot j; visible buttons are packed from the left at x = -56 + 74
            // × order. With only slots 0 and 2 valid, slot 0 goes to -56, slot 2 to 18, and slot 1
            // is hidden.
            for (int j = 0; j < TrAllGiftUnitBtns.Length; j++)
            {
                if (ListValidTimeGift.Contains(j))
                {
                    TrAllGiftUnitBtns[j].gameObject.SetActive(true);
                    TrAllGiftUnitBtns[j].localPosition = new Vector3(-56 + OrderIndex * 74, TrAllGiftUnitBtns[j].localPosition.y, TrAllGiftUnitBtns[j].localPosition.z);
                    OrderIndex++;
                }
                else
                {
                    TrAllGiftUnitBtns[j].gameObject.SetActive(false);
                }
            }
            // Opens the first valid slot.
            ShowGiftHeadButton(ListValidTimeGift[0]);
        }
        else
        {
            // With no valid gift, both the entry button on CSNinja and this panel are removed; the
            // log line still runs because Unity's Destroy takes effect at the end of the frame.
            if (CSNinja.singleNinja.theObjLimitBtn != null)
            {
                Destroy(CSNinja.singleNinja.theObjLimitBtn);
            }
            Destroy(this.gameObject);
            PublicHolder.Instance.GlobalData.Logger(" there is not time gift anymore and will destroy game object immediately ");
        }
    }

    private void ShowGiftHeadButton(int idx)
    {
        PublicHolder.Instance.GlobalData.Logger(" show gift head button with idx " + idx.ToString());
        // Tabs are hidden by scaling to 0 rather than deactivating; the selected label turns black
        // and the rest grey. BtnGiftDispear and STDescribe must be at least as long as
        // BtnGiftEnables.
        for (int i = 0; i < BtnGiftEnables.Length; i++)
        {
            BtnGiftEnables[i].localScale = Vector3.one * ((i == idx) ? 1 : 0);
            BtnGiftDispear[i].localScale = Vector3.one * ((i != idx) ? 1 : 0);
            STDescribe[i].FontColor = i == idx ? Color.black : new Color(0.72f, 0.72f, 0.72f, 1f);
        }
        InitUI(idx);
        BtnTabindex = idx;
    }

    /// <summary>
    /// Polls the countdown every frame and runs any stored payment result here, inside Unity's
    /// update.
    /// </summary>
    void Update()
    {
        SetDispearRemTime();
        if (isHandlePayCallBack)
        {
            isHandlePayCallBack = false;
            LadeHanlePayCallback(PayStatus, PayDescription);
        }
    }

    public void SetDispearRemTime()
    {
        if (gfd == null)
        {
            return;
        }
        // Only hours, minutes and seconds are printed, so days drop out: 1 day, 2 h, 3 m, 4 s
        // remaining shows as "02:03:04".
        TimeSpan ts = gfd.EndDateTime - DateTime.Now;
        if (ts.TotalSeconds > 0)
        {
            DispearRemTime.Text = ts.Hours.ToString().PadLeft(2, '0') + ":" + ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
        }
        else if (!isPayingProgress)
        {
            // After expiry the tabs are rebuilt, which either switches to another valid slot or
            // destroys the panel.
            ShowTimeGift();
        }
    }

    private void InitUidata(GiftData _cp)
    {
        if (_cp == null) { return; }
        Jadebuy.Text = "原价:" + _cp.oldvalue + "勾玉";
        BuyTimes.Text = "1";
        NewJadebuy.Text = _cp.jade.ToString();
        TimeSpan ts = _cp.EndDateTime - DateTime.Now;
        // All four item slots are hidden first so items from the previously viewed tab do not
        // linger; ItemAnima and ItemNum need at least four entries.
        for (int j = 0; j < 4; j++)
        {
            ItemAnima[j].gameObject.SetActive(false);
            ItemNum[j].gameObject.SetActive(false);
        }
        if (ts.TotalSeconds > 0 && _cp.giftitem_list.Count > 0)
        {
            // At most four items are shown, matching the four item fields GiftData accepts.
            int delCounter = _cp.giftitem_list.Count;
            if (delCounter > 4)
            {
                delCounter = 4;
            }
            for (int j = 0; j < delCounter; j++)
            {
                if (_cp.giftitem_list[j].itemid > 0 && _cp.giftitem_list[j].itemcount > 0)
                {
                    ItemAnima[j].DoAnim(_cp.giftitem_list[j].itemid);
                    ItemNum[j].Text = "×" + _cp.giftitem_list[j].itemcount.ToString();
                    ItemAnima[j].gameObject.SetActive(true);
                    ItemNum[j].gameObject.SetActive(true);
                }
            }
            // A live gift with items gets the main frame and its buy buttons; otherwise the
            // time-over label is shown instead.
            InitMainBuyBtn();
        }
        else
        {
            InitMainBuyBtn(false);
        }
    }

    /// <summary>
    /// True shows the frame and works out the buttons; false shows the time-over label and hides
    /// both buttons.
    /// </summary>
    private void InitMainBuyBtn(bool act = true)
    {
        MainFrame.SetActive(act);
        STTimeOver.gameObject.SetActive(!act);
        if (act)
        {
            ShowBtnState();
        }
        else
        {
            ShowBtnPosWithActive(false, false);
        }
    }

    private void ShowBtnState()
    {
        if (gfd != null)
        {
            // The jade button appears only when the jade price is positive.
            if (gfd.jade > 0)
            {
                JadeBuyBtn.SetActive(true);
            }
            else
            {
                JadeBuyBtn.SetActive(false);
            }
            // cashPayType 0 means no cash button. Type 2 also shows the SMS label and raises the
            // cash amount to y = 6 to make room for it. The channel flag can still force the label
            // off.
            if (gfd.cashPayType == 0) //空
            {
                SMSBuyBtn.SetActive(false);
            }
            else
            {
                SMSBuyBtn.SetActive(true);
                STSMSPay.gameObject.SetActive(gfd.cashPayType == 2);
                if (!PublishChannelHandler.Singleton.isShowPayBySMSButton)
                {
                    STSMSPay.gameObject.SetActive(false);
                }//强制关闭短信支付按钮及其文字
                STCashAmount.Text = "￥" + gfd.cash.ToString();
                STCashAmount.transform.localPosition = new Vector3(STCashAmount.transform.localPosition.x, gfd.cashPayType == 2 ? 6f : 0f, STCashAmount.transform.localPosition.z);
            }
            // Passes the states just set so the buttons get positioned to match them.
            ShowBtnPosWithActive(JadeBuyBtn.activeSelf, SMSBuyBtn.activeSelf);
        }
        else
        {
            ShowBtnPosWithActive(false, false);
        }

    }

    private void ShowBtnPosWithActive(bool _isJadeBtn, bool _isSMSBuyBtn)
    {
        JadeBuyBtn.gameObject.SetActive(_isJadeBtn);
        SMSBuyBtn.gameObject.SetActive(_isSMSBuyBtn);

        // Two buttons sit at x = -60 and x = 60, a single button is centred at 0, and with none
        // shown the positions are left as they are.
        if (_isJadeBtn && _isSMSBuyBtn)
        {
            JadeBuyBtn.transform.localPosition = new Vector3(-60f, JadeBuyBtn.transform.localPosition.y, JadeBuyBtn.transform.localPosition.z);
            SMSBuyBtn.transform.localPosition = new Vector3(60f, SMSBuyBtn.transform.localPosition.y, SMSBuyBtn.transform.localPosition.z);
        }
        else if (_isJadeBtn || _isSMSBuyBtn)
        {
            JadeBuyBtn.transform.localPosition = new Vector3(0f, JadeBuyBtn.transform.localPosition.y, JadeBuyBtn.transform.localPosition.z);
            SMSBuyBtn.transform.localPosition = new Vector3(0f, SMSBuyBtn.transform.localPosition.y, SMSBuyBtn.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Loads the gift for the slot and hides the buy buttons first, so a null slot leaves nothing
    /// clickable.
    /// </summary>
    private void InitUI(int gifttype)
    {
        //修复一个bug 既然这个界面或者是位置能确定的东西都不需要每次去创建一次毕竟会产生gc的开销，但是我们这里是将管理逻辑放在单例中的在计时达到时候需要切换主动送的界面则可以通过数据绑定从新调用此方法
        gfd = PublicHolder.Instance.GlobalData.AllTimerGift.GetGiftDataByIndex(gifttype);
        InitMainBuyBtn(false);
        if (gfd == null)
        {
            return;
        }
        InitUidata(gfd);
    }

    /// <summary>
    /// Closing destroys the panel, and OnDestroy then removes every handler this object registered.
    /// </summary>
    private void ClickCloseActivityCode()
    {
        Destroy(this.gameObject);
    }

    private void ClickTimerGiftBtnJadeBuy()
    {
        // endvalid holds the server's initial seconds, not the time left; IsValidGift checks the
        // actual end time.
        if (gfd == null || gfd.endvalid <= 0)
        {
            Debug.Log("ClickTimerGiftBtnJadeBuy the gift timeout ,don't buy thanks");
            return;
        }
        else if (!gfd.IsValidGift())
        {
            CSReceiveRewardDialog.Instance.ShowReceivedWord(StrWordsInLimitGift[5], 2f);
            ShowTimeGift();
            return;
        }
        // If the heartbeat fails, the purchase continues in OnClickTimerGiftJade once the network
        // status changes. The -= before += keeps repeated clicks from subscribing twice.
        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= this.OnClickTimerGiftJade;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += this.OnClickTimerGiftJade;
            //添加显示等待
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            OnClickTimerGiftJade(true);
        }
    }

    private void OnClickTimerGiftJade(bool isSuccess)
    {
        // Unsubscribing first makes one status change lead to at most one purchase request.
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= this.OnClickTimerGiftJade;
        //除掉等待
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_BuyShopPackageByJade_Event -= this.OnBuyShopPackageByJade;
            PublicHolder.Instance.NetworkCallback.Callback_BuyShopPackageByJade_Event += this.OnBuyShopPackageByJade;
            byte count = 1;
            // The quantity sent is always 2.
            count = 2; //hide buy two 开服之前那啥活动
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            // The tab index is sent as the gift type byte, within 0–2.
            PublicHolder.Instance.GlobalData.client.BuyShopPackageByJade(PublicHolder.Instance.GlobalData.myId, (byte)BtnTabindex, count);
        }
    }

    private void OnBuyShopPackageByJade(bool isSuccess, Table tab)
    {
        PublicHolder.Instance.NetworkCallback.Callback_BuyShopPackageByJade_Event -= this.OnBuyShopPackageByJade;
        //除掉等待
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        // Row 0 of the reply holds the return code at [0], then the two bank values at [1] and [2]
        // (passed to Bank.Reset as [2], [1]), then triples from [3] onward: id, count, and a third
        // value.
        if (isSuccess && tab != null && tab.Value != null && tab.Value.Count > 0)
        {
            DicReward.Clear();
            //处理消费返回值
            string strKnowledge = string.Empty;
            int returnCode = -1;
            // A code that does not parse is treated as -1.
            if (!int.TryParse(tab.Value[0][0], out returnCode))
            {
                returnCode = -1;
            }
            switch (returnCode)
            {
                case 0://成功购买购买        
                    PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][2], tab.Value[0][1]);
                    //剩余勾玉，剩余银币
                    int temp = 0;
                    int temp2 = 0;
                    // For FieldCount 9 the loop reads triples starting at 3 and 6. A triple whose
                    // count field is missing or unparseable is skipped.
                    for (int i = 3; i < tab.FieldCount; i += 3)
                    {
                        if (!int.TryParse(tab.Value[0][i], out temp))
                        {
                            continue;
                        }
                        if (tab.FieldCount > i + 1)
                        {
                            if (!int.TryParse(tab.Value[0][i + 1], out temp2))
                            {
                                continue;
                            }
                        }
                        else
                        { continue; }
                        // Entries with a zero id or count are left out of the dialog.
                        if (temp != 0 && temp2 != 0)
                            DicReward.Add(temp, temp2);
                        // Ids 1 and 2 skip the Treasure reset; any other id resets its entry from
                        // the id and the triple's third field.
                        if (temp != 2 && temp != 1)
                        {
                            if (tab.FieldCount > i + 2)
                            {
                                PublicHolder.Instance.GlobalData.Treasure.Reset(tab.Value[0][i], tab.Value[0][i + 2]);
                            }
                        }
                    }
                    if (DicReward.Count > 0)
                    {
                        GameObject newDialog = (GameObject)Instantiate(ObjReward);
                        newDialog.GetComponent<CSRewardDialog>().ShowReward(DicReward, string.Empty, string.Empty, string.Empty);
                    }
                    // Ends the bought gift locally so the rebuild drops its tab.
                    gfd.EndDateTime = DateTime.Now;
                    ShowTimeGift();
                    break;
                case -1://不存在此类型广播
                    strKnowledge = StrWordsInLimitGift[0];
                    break;
                case -2://不存在此礼包
                    strKnowledge = StrWordsInLimitGift[1];
                    break;

                // Any other code shows no message.
                default:
                    break;
            }
            if (!string.IsNullOrEmpty(strKnowledge))
            {
                CSReceiveRewardDialog.Instance.ShowReceivedWord(strKnowledge, 2f);
            }
        }
    }


    /// <summary>
    /// Runs from the confirmation dialog; it makes the same validity and connection checks as the
    /// jade path before the cash request.
    /// </summary>
    private void ClickConfirmBuyShopPackage()
    {

        if (gfd == null || gfd.endvalid <= 0)
        {
            PublicHolder.Instance.GlobalData.Logger("ClickTimerGiftMSMBuy the gift timeout ,don't buy thanks");
            return;
        }
        else if (!gfd.IsValidGift())
        {
            //规避掉理论上不存在的情况出现先按网络延迟处理吧~~~~
            CSReceiveRewardDialog.Instance.ShowReceivedWord(StrWordsInLimitGift[5], 2f);
            ShowTimeGift();
            return;
        }

        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= this.OnClickTimerGiftMSMBuy;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += this.OnClickTimerGiftMSMBuy;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            OnClickTimerGiftMSMBuy(true);
        }

    }

    /// <summary>
    /// Cash buying first opens a confirmation; ClickConfirmBuyShopPackage and
    /// ClickCancelBuyShopPackage close it.
    /// </summary>
    private void ClickTimerGiftMSMBuy()
    {
        TrConfirmToBuy.gameObject.SetActive(true);
    }

    private void OnClickTimerGiftMSMBuy(bool isSuccess)
    {
        // Closes the confirmation whether or not the reconnect succeeded.
        TrConfirmToBuy.gameObject.SetActive(false);
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= this.OnClickTimerGiftMSMBuy;
        //除掉等待
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_BuyShopPackageByCash_Event -= this.OnBuyShopPackageByCash;
            PublicHolder.Instance.NetworkCallback.Callback_BuyShopPackageByCash_Event += this.OnBuyShopPackageByCash;
            byte count = 1;
            count = 2; //hide buy two 开服之前那啥活动
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.client.BuyShopPackageByCash(PublicHolder.Instance.GlobalData.myId, (byte)BtnTabindex, count);
        }
    }

    private void OnBuyShopPackageByCash(bool isSuccess, Table tab)
    {
        PublicHolder.Instance.NetworkCallback.Callback_BuyShopPackageByCash_Event -= this.OnBuyShopPackageByCash;
        //除掉等待
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        string strKnowledge = string.Empty;
        ulong amount = 0ul;
        // A failed reply shows nothing and leaves the gift as it was.
        if (isSuccess)
        {
            //处理消费返回值
            int returnCode = 0;
            // An unparseable code becomes -3 and falls to the default message.
            if (!int.TryParse(tab.Value[0][0], out returnCode))
            {
                returnCode = -3;
            }
            switch (returnCode)
            {
                case 0://成功购买购买        
                    // [1] is the amount and [2] the order id handed to DoPay. The pay handler is
                    // attached before DoPay so the result cannot be missed.
                    if (ulong.TryParse(tab.Value[0][1], out amount))
                    {
                        PublishChannelHandler.Singleton.EventPayNativeCallback -= new OnEventPayNativeCallback(HanlePayCallback);
                        PublishChannelHandler.Singleton.EventPayNativeCallback += new OnEventPayNativeCallback(HanlePayCallback);
                        string cpOrder = tab.Value[0][2];
                        CSCallBackEvent.singleCallBack.ShowWaitBuy();
                        PublishChannelHandler.Singleton.DoPay(cpOrder, amount);
                    }
                    else
                    {
                        strKnowledge = StrWordsInLimitGift[4];
                    }
                    // Set for every code-0 reply, so expiry will not rebuild the tabs until the
                    // pay result clears the flag.
                    isPayingProgress = true;
                    break;
                case -1://不存在此类型广播
                    strKnowledge = StrWordsInLimitGift[2];
                    break;
                case -2://不存在此礼包
                    strKnowledge = StrWordsInLimitGift[3];
                    break;
                default:
                    strKnowledge = StrWordsInLimitGift[4];
                    break;
            }
            // Any successful reply, whatever its code, ends the gift locally.
            gfd.EndDateTime = DateTime.Now;
        }
        if (!string.IsNullOrEmpty(strKnowledge))
        {
            CSReceiveRewardDialog.Instance.ShowReceivedWord(strKnowledge, 2f);
        }
    }

    // 支付成功的回调处理
    public void HanlePayCallback(CCChannelPayStatus payStatus, string descrp)
    {
        CSBtnManager.singleBtnManager.isBtnNotWork = false;

        PublishChannelHandler.Singleton.EventPayNativeCallback -= new OnEventPayNativeCallback(HanlePayCallback);
        PayStatus = payStatus;
        PayDescription = descrp;
        isHandlePayCallBack = true;

    }
    private void LadeHanlePayCallback(CCChannelPayStatus payStatus, string descrp)
    {
        // Every status clears the paying flag and hides the purchase wait indicator.
        isPayingProgress = false;
        print(" pay status is " + descrp);
        CSCallBackEvent.singleCallBack.HideWaitBuy();
        switch (payStatus)
        {
            case CCChannelPayStatus.PayStatus_GenTradeFail:
                CSReceiveRewardDialog.Instance.ShowReceivedWord(descrp, 2f);
                break;
            case CCChannelPayStatus.PayStatus_NetworkError:
                CSReceiveRewardDialog.Instance.ShowReceivedWord(descrp, 2f);
                break;
            case CCChannelPayStatus.PayStatus_PayCancel:
                CSReceiveRewardDialog.Instance.ShowReceivedWord(descrp, 2f);
                break;
            case CCChannelPayStatus.PayStatus_PayFail:
                CSReceiveRewardDialog.Instance.ShowReceivedWord(descrp, 2f);
                break;
            case CCChannelPayStatus.PayStatus_PaySuccess:
                //支付完成
                PublicHolder.Instance.GlobalData.SyncBankInfoFromServer();
                PublicHolder.Instance.GlobalData.SyncMaterial();
                ////计算掉落物品的数量和类型
                DicReward.Clear();
                //根据倒计时礼包打折的情况 发现会导致产生一塌糊涂的菜单奖池这里应该获取购买的时间礼包开启的东西
                for (int i = 0; i < gfd.giftitem_list.Count; i++)
                {
                    // Add throws if the gift holds the same item id twice.
                    DicReward.Add(gfd.giftitem_list[i].itemid, gfd.giftitem_list[i].itemcount);
                }
                //播放掉落物品动画和计数的动画
                if (DicReward.Count > 0)
                {
                    //创建奖励面板
                    GameObject rewardObj = (GameObject)Instantiate(ObjReward);
                    rewardObj.GetComponent<CSRewardDialog>().ShowReward(DicReward, string.Empty, string.Empty, string.Empty);
                }
                // The gift's end time was already set to now on the cash reply, so this rebuild
                // drops its tab.
                ShowTimeGift();
                //这个定时礼包同样是没有按时间来消失的所以也要强制购置按时间变换
                break;
            // A pending payment syncs money only; the gift is not granted here.
            case CCChannelPayStatus.PayStatus_PayWaitingSuccess:
                //神州行支付是这种情况
                CSReceiveRewardDialog.Instance.ShowReceivedWord(descrp, 2f);
                //需要同步金钱但是不同步礼包
                CSNinja.singleNinja.SyncBankInfo();
                break;
            case CCChannelPayStatus.PayStatus_Unknow:
                CSReceiveRewardDialog.Instance.ShowReceivedWord(descrp, 2f);
                break;
            case CCChannelPayStatus.PayStatus_Unsupport:
                CSReceiveRewardDialog.Instance.ShowReceivedWord(descrp, 2f);
                break;
        }
    }

    /// <summary>
    /// The three tab handlers open fixed slots 0, 1 and 2.
    /// </summary>
    private void ClickActiveThanGiftBtn()
    {
        ShowGiftHeadButton(0);
    }

    private void ClickTimeThanGiftBtn()
    {
        ShowGiftHeadButton(1);
    }

    private void ClickMarkThanGiftBtn()
    {
        ShowGiftHeadButton(2);
    }

    private void ClickCancelBuyShopPackage()
    {
        TrConfirmToBuy.gameObject.SetActive(false);
    }

    /// <summary>
    /// Removes every handler this panel may have registered so no network or pay event reaches a
    /// destroyed object.
    /// </summary>
    void OnDestroy()
    {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= this.OnClickTimerGiftJade;
        PublicHolder.Instance.NetworkCallback.Callback_BuyShopPackageByJade_Event -= this.OnBuyShopPackageByJade;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= this.OnClickTimerGiftMSMBuy;
        PublicHolder.Instance.NetworkCallback.Callback_BuyShopPackageByCash_Event -= this.OnBuyShopPackageByCash;
        PublishChannelHandler.Singleton.EventPayNativeCallback -= new OnEventPayNativeCallback(HanlePayCallback);
    }
}

public class GiftItemData
{
    public int itemid;
    public int itemcount;
    public GiftItemData()
    {
        itemid = 0;
        itemcount = 0;
    }
    public GiftItemData(int id, int count)
    {
        itemid = id;
        itemcount = count;
    }
}

/// <summary>
/// One gift as received from the server: prices, pay type, end time and up to four items.
/// </summary>
public class GiftData
{
    public int gifttype;
    public OSTYPE ostype;
    public int endvalid;
    public int oldvalue;
    public int jade;
    public int cashPayType;
    public int cash;
    public DateTime EndDateTime;
    private DateTime RefreshTime;
    public List<GiftItemData> giftitem_list;

    public GiftData(int atype, int btype, int _endvalid, int _oldvalue, int _jade,
        int _cashPayType, int _cash, int item1, int item1count, int item2, int item2count, int item3, int item3count, int item4, int item4count)
    {
        PublicHolder.Instance.GlobalData.Logger(" end time is " + _endvalid.ToString());
        // The end time is counted on the local clock from construction: endvalid 3600 gives one
        // hour after this object is created.
        EndDateTime = DateTime.Now.AddSeconds(_endvalid);
        gifttype = atype;
        ostype = (OSTYPE)btype;
        endvalid = _endvalid;
        oldvalue = _oldvalue;
        jade = _jade;
        cashPayType = _cashPayType;
        cash = _cash;

        giftitem_list = new List<GiftItemData>();
        // Items with a non-positive id or count are dropped, so the list holds 0–4 entries in
        // their original order.
        if (item1 > 0 && item1count > 0) { giftitem_list.Add(new GiftItemData(item1, item1count)); }
        if (item2 > 0 && item2count > 0) { giftitem_list.Add(new GiftItemData(item2, item2count)); }
        if (item3 > 0 && item3count > 0) { giftitem_list.Add(new GiftItemData(item3, item3count)); }
        if (item4 > 0 && item4count > 0) { giftitem_list.Add(new GiftItemData(item4, item4count)); }
    }

    public bool IsValidGift() //调试假设同类礼包有概率在任意一个时间再次被送出 判断是否是 时间运价的关键
    {
        // A gift is valid only before its end time and only if it kept at least one item.
        return EndDateTime > DateTime.Now && giftitem_list.Count > 0;
    }
}

/// <summary>
/// Holds the three gift slots, indexed by gift type.
/// </summary>
public class CSTimerLimitGift_Data
{
    public GiftData[] AllGiftData;//礼品类型头
    public DateTime LastRefreshTime;
    /// <summary>
    /// 初始化实例
    /// </summary>
    public CSTimerLimitGift_Data()
    {
        LastRefreshTime = PublicHolder.Instance.GlobalData.ServerTime; //修改此参数优化CPU消耗
        AllGiftData = new GiftData[3];
        ClearGiftData();
    }

    //由于增加动态显示的行为 而显示行为是非常消耗cpu 时间的
    //所以定义此方法
    public GiftData GetGiftDataByIndex(int _index)
    {
        // An out-of-range index returns null, which callers treat like an empty slot.
        if (_index >= 0 && _index < 3)
        {
            return this.AllGiftData[_index];
        }
        return null;
    }

    /// <summary>
    /// Returns the earliest end time still in the future. The first non-null gift ending at or
    /// after now seeds it, and later gifts replace it only if they end earlier but still after now.
    /// Ends of now+10 m, now+5 m and null give now+5 m. With no such gift, now is returned.
    /// </summary>
    public DateTime GetEndTimeGiftTime()
    {
        DateTime minDateTime = DateTime.Now;
        bool isSetTheFirst = false;
        for (int i = 0; i < AllGiftData.Length; i++)
        {
            if (AllGiftData[i] != null)
            {
                if (!isSetTheFirst)
                {
                    if (AllGiftData[i].EndDateTime >= minDateTime)
                    {
                        isSetTheFirst = true;
                        minDateTime = AllGiftData[i].EndDateTime;
                    }
                }
                else if (AllGiftData[i].EndDateTime < minDateTime && AllGiftData[i].EndDateTime > DateTime.Now)
                {
                    minDateTime = AllGiftData[i].EndDateTime;
                }
            }
        }
        return minDateTime;
    }

    public void ClearGiftData()
    {
        AllGiftData[0] = null;
        AllGiftData[1] = null;
        AllGiftData[2] = null;
    }

    public void Add_TimerGift(int atype, int btype, int endvalid, int oldvalue, int jade, int cashPayType,
        int cash, int item1, int item1count, int item2, int item2count, int item3, int item3count, int item4, int item4count)
    {
        // Types outside 0–2 are ignored.
        if (atype >= 0 && atype <= 2)
        {
            GiftData gift = AllGiftData[atype];
            // An occupied slot is kept, so new data for the same type is ignored until
            // ClearGiftData runs.
            if (gift == null) //第一次到达就需要根据类型来改变服务器统一情况下的数量属性
            {
                // btype 0 and 2 are stored, while btype 1 creates no gift.
                if (btype == 0/*ED*/)//先全部接收先一个吧，出问题也不怕 缺什么在前边拼接什么就 OK 了
                {
                    AllGiftData[atype] = new GiftData(atype, btype, endvalid, oldvalue, jade, cashPayType,
                        cash, item1, item1count, item2, item2count, item3,
                        item3count, item4, item4count);
                }
                else if (btype == 1/*IOS*/)
                {
                    //先待定 等状态确定后再处理
                }
                else if (btype == 2)
                {
                    AllGiftData[atype] = new GiftData(atype, btype, endvalid, oldvalue, jade, cashPayType,
                             cash, item1, item1count, item2, item2count, item3,
                             item3count, item4, item4count);
                }
            }
        }
    }
}
