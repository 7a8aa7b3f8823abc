/*
 * Runs a shop dialog that stays fixed in front of the main camera and has three tabs chosen by
 * iShowIndex: 0 reads dollar2Jade, 1 reads jade2Coin and 2 reads jade2Energy. ShowPurchaseView
 * fills the slots for a tab, and tapping a slot stores iBuyView and opens a confirm panel.
 * Confirming checks the connection, waiting for NetStatusChangedEvent if HeartBeat fails. Tab 0
 * then starts a channel payment, and every other tab sends an AddCoinByJade request. The payment
 * result is stored by HanlePayCallback and handled on the next Update, and the exchange result
 * goes through OnAddCoinByJade. Both paths meet in ShowBuySuccess, and OnDestroy removes every
 * event subscription made here.
 */
using UnityEngine;
using DataFormat;
using System;

public class CSBuyDialog : MonoBehaviour
{
    /// <summary>
    /// Local offset under the main camera, applied in Start after reparenting.
    /// </summary>
    public Vector3 vPosOnCamera;
    /// <summary>
    /// Current tab. Any value other than 0, 1 or 2 makes ShowPurchaseView and HandleBuyViewClick
    /// return early. OnClickBuyView sends any nonzero value down the jade-to-coin path.
    /// </summary>
    private int iShowIndex;

    /// <summary>
    /// 交易的索引号，一般是ListView内的按钮编号
    /// </summary>
    private int iBuyIndex;
    /// <summary>
    /// Per-slot widgets. ShowPurchaseView indexes STBuyNum and STBuyCost with PSBuyOutLook's index,
    /// so those arrays need at least as many entries as PSBuyOutLook.
    /// </summary>
    public PackedSprite[] PSBuyBtnState;
    public PackedSprite[] PSBuyOutLook;
    public SpriteText[] STBuyNum;
    public SpriteText[] STBuyCost;

    public Transform TrBuyReceived;
    public PackedSprite PSReceivedLogo;
    public SpriteText STReceivedNum;

    public string StrNoToBuyJade;

    public GameObject ObjPurchasedJadeReward;
    /// <summary>
    /// Created the first time tab 0 is shown and afterwards only toggled active, so a single
    /// instance is reused.
    /// </summary>
    private GameObject thePurchasedJadeReward;

    public GameObject ObjFirstChangeCoin;
    /// <summary>
    /// Created the first time tab 1 is shown while a first-exchange flag is set, then reused by
    /// toggling it active.
    /// </summary>
    private GameObject theFirstChangeCoin;

    /// <summary>
    /// 是否转第三方账号
    /// </summary>
    public Transform TrChangeToYixin;

    /// <summary>
    /// 确认对话框
    /// </summary>
    public Transform TrConfirmToBuy;
    public SpriteText STBuyJadeNum;
    public SpriteText STBuyJadeCost;

    /// <summary>
    /// 职业侠士 光剑
    /// </summary>
    public GameObject ObjUnlockGuangJian;

    public Transform TrConfirmChangeCoin;
    public SpriteText STJadeNum;
    public SpriteText StJadeButtonNum;
    public SpriteText STCoinNum;

    public GameObject Obj_BtnMessagePay;

    public Transform TrMessagePayContainer;
    public Transform TrNormalPayContainer;

    /// <summary>
    /// 是否启动12元点数充值
    /// </summary>
    public bool is12MessagePay;
    /// <summary>
    /// Set once the twelve message-pay buttons exist, so that later visits to tab 0 do not build
    /// them again.
    /// </summary>
    private bool isInit12MessagePay;

    public GameObject ObjBuyFirstJade;
    /// <summary>
    /// First-purchase badges, indexed like FirstBuyJadeTag. The array has six slots, so the tag
    /// array must not be longer than that.
    /// </summary>
    private GameObject[] theBuyFirstJades = new GameObject[6];

    public Transform TrMonthlyLogo;
    public SpriteText STMonlyCardInfo;


    public Transform TrJadeBuy;
    public Transform TrSMSBuy;

    public SpriteText STSMSCash;

    /// <summary>
    /// Set by HanlePayCallback and cleared by Update, which then handles the stored PayStatus and
    /// PayDescription. This moves the payment result handling into the dialog's own Update.
    /// </summary>
    private bool isHandlePayCallBack = false;
    private CCChannelPayStatus PayStatus;
    private string PayDescription;
    /// <summary>
    /// Slot of the last buy button tapped, from 0 to 5. It indexes productID and FirstBuyJadeTag,
    /// and it is read again when a payment or exchange result arrives.
    /// </summary>
    private int iBuyView;
    /// <summary>
    /// Set by the confirm button that was pressed. It only changes the product id for slots 0 and
    /// 1.
    /// </summary>
    private bool isSMSBuy = false;

    /// <summary>
    /// 购物车按钮对应的商品id
    /// </summary>
    private string[] productID = { "gouyu60", "gouyu320", "gouyu750", "gouyu1890", "gouyu3800", "gouyu7800" };

    void Start()
    {
        // Reparenting first and then setting localPosition keeps the dialog at vPosOnCamera
        // relative to the camera.
        transform.parent = Camera.mainCamera.transform;
        transform.localPosition = vPosOnCamera;

        isInit12MessagePay = false;

        // The monthly logo starts visible only when the gift box is enabled and the monthly card
        // state is 0.
        TrMonthlyLogo.gameObject.SetActive(PublicHolder.Instance.GlobalData.isShowGiftBox && PublicHolder.Instance.GlobalData.TheMonthlyCard.GetMonlyCardState() == 0);
    }

    /// <summary>
    /// On the jade tab, a badge is kept for each slot whose tag is "0", which HandleBuyViewClick
    /// treats as a first purchase that doubles the jade. Slots with any other tag lose their badge.
    /// On other tabs the badges are only hidden, not destroyed. Each badge is parented to the same
    /// parent as PSBuyOutLook[i], so it moves with that slot.
    /// </summary>
    private void UpdateBuyFirstJadeState(bool isJadeView)
    {
        if (isJadeView)
        {
            for (int i = 0; i < PublicHolder.Instance.GlobalData.FirstBuyJadeTag.Length; i++)
            {
                if (PublicHolder.Instance.GlobalData.FirstBuyJadeTag[i] == "0")
                {
                    if (theBuyFirstJades[i] == null)
                    {
                        theBuyFirstJades[i] = (GameObject)GameObject.Instantiate(ObjBuyFirstJade);
                        theBuyFirstJades[i].transform.parent = PSBuyOutLook[i].transform.parent;
                        theBuyFirstJades[i].transform.localPosition = new Vector3(-10, 18, -2);
                    }
                }
                else
                {
                    if (theBuyFirstJades[i] != null)
                    {
                        Destroy(theBuyFirstJades[i]);
                    }
                }

                // Badges are toggled through their renderer, so switching between tabs keeps the
                // instances.
                if (theBuyFirstJades[i] != null)
                    theBuyFirstJades[i].renderer.enabled = true;
            }
        }
        else
        {
            for (int i = 0; i < theBuyFirstJades.Length; i++)
            {
                if (theBuyFirstJades[i] != null)
                    theBuyFirstJades[i].renderer.enabled = false;
            }
        }
    }

    void Update()
    {
        if (isHandlePayCallBack)
        {
            isHandlePayCallBack = false;
            // The stored status is handled here, so the UI changes run during this dialog's Update
            // rather than inside the channel's callback.
            LadeHanlePayCallback(PayStatus, PayDescription);
        }
    }

    /// <summary>
    /// 支付完成后回调函数
    /// </summary>
    /// <param name="payStatus"></param>
    /// <param name="descrp"></param>
    public void HanlePayCallback(CCChannelPayStatus payStatus, string descrp)
    {
        // Unsubscribes itself first, so one DoPay produces one handled result. It also clears the
        // button lock that BuyJade set.
        CSBtnManager.singleBtnManager.isBtnNotWork = false;
        PublishChannelHandler.Singleton.EventPayNativeCallback -= HanlePayCallback;
        PayStatus = payStatus;
        PayDescription = descrp;
        isHandlePayCallBack = true;
    }

    private void LadeHanlePayCallback(CCChannelPayStatus payStatus, string descrp)
    {
        // Every listed failure or pending status only shows descrp for 2 seconds. PaySuccess
        // grants the purchase for the stored iBuyView, and PayWaitingSuccess also asks the ninja
        // to resync bank info. Any unlisted status only hides the wait mask.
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
                HandleBuyViewClick(iBuyView);
                break;
            case CCChannelPayStatus.PayStatus_PayWaitingSuccess:
                CSReceiveRewardDialog.Instance.ShowReceivedWord(descrp, 2f);
                ///同步虚拟资产信息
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

    public void ShowPurchaseView(int pos)
    {
        // First-purchase badges are visible only on tab 0.
        UpdateBuyFirstJadeState(pos == 0);

        iShowIndex = pos;
        // The selected tab's button plays animation 0, and every other tab button plays animation
        // 1.
        for (int i = 0; i < PSBuyBtnState.Length; i++)
        {
            if (pos == i)
            {
                PSBuyBtnState[i].DoAnim(0);
            }
            else
            {
                PSBuyBtnState[i].DoAnim(1);
            }
        }

        CSGlobalData.CurrencyExchange theExchange;

        switch (iShowIndex)
        {
            case 0:
                // The purchased-jade reward panel appears on tab 0 until every reward has been
                // received.
                if ((!PublicHolder.Instance.GlobalData.PurchasedJadeRewards.isReceivedAllJadeRewards()))
                {
                    if (thePurchasedJadeReward == null)
                    {
                        thePurchasedJadeReward = (GameObject)GameObject.Instantiate(ObjPurchasedJadeReward);
                        thePurchasedJadeReward.transform.parent = transform;
                        thePurchasedJadeReward.transform.localPosition = new Vector3(0f, -80f, -2f);
                    }
                    else
                    {
                        thePurchasedJadeReward.gameObject.SetActive(true);
                    }
                }

                // The first-exchange panel belongs to tab 1, so tab 0 hides it.
                if (theFirstChangeCoin != null)
                {
                    theFirstChangeCoin.gameObject.SetActive(false);
                }

                theExchange = PublicHolder.Instance.GlobalData.dollar2Jade;

                // The monthly logo is hidden on tab 1 with a zero scale rather than by
                // deactivating it. Tab 2 leaves the scale unchanged.
                TrMonthlyLogo.localScale = Vector3.one;
                break;
            case 1:
                if (thePurchasedJadeReward != null)
                {
                    thePurchasedJadeReward.gameObject.SetActive(false);
                }

                // The first-exchange flags are passed to the panel only when it is created. Later
                // visits just reactivate it.
                if (PublicHolder.Instance.GlobalData.isFirstChangeCoin1 || PublicHolder.Instance.GlobalData.isFirstChangeCoin2)
                {
                    if (theFirstChangeCoin == null)
                    {
                        theFirstChangeCoin = (GameObject)GameObject.Instantiate(ObjFirstChangeCoin);
                        theFirstChangeCoin.transform.parent = transform;
                        theFirstChangeCoin.transform.localPosition = new Vector3(0f, -78f, 0f);
                        theFirstChangeCoin.GetComponent<CSFirstChangeCoin>().ShowFirstChangeCoin(
                            PublicHolder.Instance.GlobalData.isFirstChangeCoin1, PublicHolder.Instance.GlobalData.isFirstChangeCoin2);

                    }
                    else
                    {
                        theFirstChangeCoin.gameObject.SetActive(true);
                    }
                }

                theExchange = PublicHolder.Instance.GlobalData.jade2Coin;

                TrMonthlyLogo.localScale = Vector3.zero;
                break;
            case 2:
                theExchange = PublicHolder.Instance.GlobalData.jade2Energy;
                break;
            default:
                return;
        }
        // Each slot shows "x" plus the amount received and the cost as text. For example, a GetTo
        // value of 60 shows "x60".
        for (int i = 0; i < PSBuyOutLook.Length; i++)
        {
            PSBuyOutLook[i].DoAnim(pos);
            STBuyNum[i].Text = "x" + theExchange.GetTo(i);
            STBuyCost[i].Text = theExchange.GetFrom(i);
        }

        //是否翡翠界面和显示12元的界面
        if (is12MessagePay && pos == 0)
        {
            // The message-pay grid is built only on the first visit to tab 0 with is12MessagePay
            // set.
            if (!isInit12MessagePay)
            {
                GameObject oTempMessagePayUnit = null;
                // The buttons are named 1 to 12, and ClickMessagePayBtn parses that name back as
                // the price.
                for (int i = 0; i < 12; i++)
                {
                    oTempMessagePayUnit = (GameObject)GameObject.Instantiate(Obj_BtnMessagePay);
                    oTempMessagePayUnit.gameObject.name = (i + 1).ToString();
                    oTempMessagePayUnit.transform.parent = TrMessagePayContainer;

                    oTempMessagePayUnit.GetComponent<UIButton>().SetInputDelegate(ClickMessagePayBtn);

                    // The label is ten times the button number; button 3 gets "x30" and "3".
                    oTempMessagePayUnit.GetComponent<CSMessagePayUnit>().ShowMessagePayUnit("x" + ((i + 1) * 10).ToString(), (i + 1).ToString());

                    // The buttons form two rows of six. Column i % 6 gives x = col * 47 - 112, and
                    // row i / 6 gives y = -4 - row * 50. For example, i = 7 lands at (-65, -54).
                    oTempMessagePayUnit.transform.localPosition = new Vector3((i % 6) * 47 - 112, -4 + (i / 6) * -50, -2);

                }
                isInit12MessagePay = true;
            }

            // The message-pay grid replaces the normal price buttons only on tab 0 with
            // is12MessagePay set. Every other case shows the normal buttons.
            ChangePayContainerState(false);
        }
        else
        {
            ChangePayContainerState(true);
        }
    }

    /// <summary>
    /// Activates one container and deactivates the other. The activeInHierarchy check skips a
    /// SetActive call when the container is already shown.
    /// </summary>
    private void ChangePayContainerState(bool isNormalPay)
    {
        if (isNormalPay)
        {
            if (!TrNormalPayContainer.gameObject.activeInHierarchy)
            {
                TrNormalPayContainer.gameObject.SetActive(true);
            }

            TrMessagePayContainer.gameObject.SetActive(false);
        }
        else
        {
            if (!TrMessagePayContainer.gameObject.activeInHierarchy)
            {
                TrMessagePayContainer.gameObject.SetActive(true);
            }

            TrNormalPayContainer.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 12元点数充值
    /// </summary>
    /// <param name="result"></param>
    private void ClickMessagePayBtn(ref POINTER_INFO result)
    {
        // Only taps fill the confirm panel; other pointer events are ignored.
        if (result.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            PublicHolder.Instance.GlobalData.Logger(" click message pay btn " + result.hitInfo.collider.name);

            // TryParse overwrites temp, so a name that does not parse gives 0, not the initial 1.
            int temp = 1;
            int.TryParse(result.hitInfo.collider.name, out temp);
            TrConfirmToBuy.gameObject.SetActive(true);

            // The price is the button number and the jade amount is ten times it; button 5 shows
            // ￥5 and 50.
            STBuyJadeCost.Text = "￥" + temp.ToString();
            STBuyJadeNum.Text = (temp * 10).ToString();
        }
    }

    /// <summary>
    /// ClickBuyView0 to ClickBuyView5 differ only in the slot they store before opening the confirm
    /// panel.
    /// </summary>
    void ClickBuyView0()
    {
        iBuyView = 0;
        OnClickBuyView();
    }

    void ClickBuyView1()
    {
        iBuyView = 1;
        OnClickBuyView();
    }

    void ClickBuyView2()
    {
        iBuyView = 2;
        OnClickBuyView();
    }

    void ClickBuyView3()
    {
        iBuyView = 3;
        OnClickBuyView();
    }

    void ClickBuyView4()
    {
        iBuyView = 4;
        OnClickBuyView();
    }

    void ClickBuyView5()
    {
        iBuyView = 5;
        OnClickBuyView();
    }

    /// <summary>
    /// 点击了确认购买钱
    /// </summary>
    private void OnClickBuyView()
    {
        // Tab 0 opens the jade purchase confirmation. Any other tab opens the jade-to-coin
        // confirmation.
        if (iShowIndex == 0)
        {
            TrConfirmToBuy.gameObject.SetActive(true);

            CSGlobalData.CurrencyExchange ExchageToBuy = PublicHolder.Instance.GlobalData.dollar2Jade;
            //显示对话框
            STBuyJadeCost.Text = "￥" + ExchageToBuy.GetFrom(iBuyView);

            // A slot still tagged "0" shows double the jade; a GetTo value of "60" shows 120. An
            // amount that does not parse shows 0.
            if (PublicHolder.Instance.GlobalData.FirstBuyJadeTag[iBuyView] == "0")
            {
                int temp = 0;
                if (!int.TryParse(ExchageToBuy.GetTo(iBuyView), out temp))
                {
                    temp = 0;
                }
                temp *= 2;
                STBuyJadeNum.Text = temp.ToString();
            }
            else
            {
                STBuyJadeNum.Text = ExchageToBuy.GetTo(iBuyView);
            }

            //是否有月卡
            STMonlyCardInfo.gameObject.SetActive(iBuyView == 1 && PublicHolder.Instance.GlobalData.isShowGiftBox && PublicHolder.Instance.GlobalData.TheMonthlyCard.GetMonlyCardState() == 0);

            //是否需要显示短信充值
            if ((iBuyView == 0 || iBuyView == 1) && PublishChannelHandler.Singleton.isShowPayBySMSButton)
            {
                //设置短信充值文本渲染
                if (iBuyView == 0)
                {
                    // The SMS price text is fixed here for slots 0 and 1 and is not read from the
                    // exchange table.
                    STSMSCash.Text = "￥6";
                }
                else
                {
                    STSMSCash.Text = "￥30";
                }

                // With SMS offered, the two buttons sit side by side at x = -60 and x = 60.
                // Otherwise the SMS button is hidden and the jade button is centred at 0.
                TrSMSBuy.gameObject.SetActive(true);
                TrJadeBuy.localPosition = new Vector3(-60, TrJadeBuy.localPosition.y, TrJadeBuy.localPosition.z);
                TrSMSBuy.localPosition = new Vector3(60, TrSMSBuy.localPosition.y, TrSMSBuy.localPosition.z);
            }
            else
            {
                TrSMSBuy.gameObject.SetActive(false);
                TrJadeBuy.localPosition = new Vector3(0, TrJadeBuy.localPosition.y, TrJadeBuy.localPosition.z);
            }
        }
        else
        {
            TrConfirmChangeCoin.gameObject.SetActive(true);
            CSGlobalData.CurrencyExchange ExchangeToChange = PublicHolder.Instance.GlobalData.jade2Coin;

            // The cost in jade appears both in the panel text and on the confirm button.
            STJadeNum.Text = ExchangeToChange.GetFrom(iBuyView);
            StJadeButtonNum.Text = ExchangeToChange.GetFrom(iBuyView);
            ///是否是首冲转币
            if ((PublicHolder.Instance.GlobalData.isFirstChangeCoin1 && iBuyView == 0) || (PublicHolder.Instance.GlobalData.isFirstChangeCoin2 && iBuyView == 1))
            {
                // The coin amount is doubled only for slot 0 with isFirstChangeCoin1 set or slot 1
                // with isFirstChangeCoin2 set. An amount that does not parse shows 0.
                int temp = 0;
                if (!int.TryParse(ExchangeToChange.GetTo(iBuyView), out temp))
                {
                    temp = 0;
                }
                temp *= 2;
                STCoinNum.Text = temp.ToString();
            }
            else
            {
                STCoinNum.Text = ExchangeToChange.GetTo(iBuyView);
            }
        }
    }

    /// <summary>
    /// Runs once the connection check succeeds, either directly or from NetStatusChangedEvent, and
    /// unsubscribes itself. On failure it only hides the wait circle.
    /// </summary>
    private void OnHandleJade2Coin(bool isSuccess)
    {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnHandleJade2Coin;

        if (isSuccess)
        {
            // Removing the handler before adding it keeps a single subscription when this runs
            // more than once.
            PublicHolder.Instance.NetworkCallback.Callback_AddCoinByJade_Event -= OnAddCoinByJade;
            PublicHolder.Instance.NetworkCallback.Callback_AddCoinByJade_Event += OnAddCoinByJade;

            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            // The request carries the slot as a one-based byte, so iBuyView 0 is sent as 1.
            PublicHolder.Instance.GlobalData.client.AddCoinByJade(PublicHolder.Instance.GlobalData.myId, (byte)(iBuyView + 1), true);
        }
    }

    /// <summary>
    /// Handles the server's reply to AddCoinByJade and always clears the button lock and the event
    /// subscription.
    /// </summary>
    private void OnAddCoinByJade(bool isSuccess, DataFormat.Table tab)
    {
        CSBtnManager.singleBtnManager.isBtnNotWork = false;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_AddCoinByJade_Event -= OnAddCoinByJade;
        if (isSuccess)
        {
            int errorCode = 0;
            // Column 0 of the first row is an error code. If it does not parse, it is treated as
            // 0.
            if (!int.TryParse(tab.Value[0][0], out errorCode))
            {
                errorCode = 0;
            }
            // Columns 2 and 1 go to Bank.Reset before the error code is checked, so the bank is
            // updated whatever the code is.
            PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][2], tab.Value[0][1]);

            // Code 0 shows the coins received, doubled under the same first-exchange rule as
            // OnClickBuyView, with icon animation 0. Code -2 opens buy-coin prompt 0. Any other
            // code shows nothing.
            switch (errorCode)
            {
                case 0:
                    CSGlobalData.CurrencyExchange ExchangeToChange = PublicHolder.Instance.GlobalData.jade2Coin;

                    string value = string.Empty;

                    if ((PublicHolder.Instance.GlobalData.isFirstChangeCoin1 && iBuyView == 0) || (PublicHolder.Instance.GlobalData.isFirstChangeCoin2 && iBuyView == 1))
                    {
                        int temp = 0;
                        if (!int.TryParse(ExchangeToChange.GetTo(iBuyView), out temp))
                        {
                            temp = 0;
                        }
                        temp *= 2;
                        value = temp.ToString();
                    }
                    else
                    {
                        value = ExchangeToChange.GetTo(iBuyView);
                    }

                    CSAudioControl.singleAudio.PlayAu_UseCoinJade();
                    ShowBuySuccess(0, value);
                    break;
                case -2:
                    CSBtnManager.singleBtnManager.ShowBuyCoin(0);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Closes the jade confirm panel in every case, but continues to payment only when the
    /// connection came up.
    /// </summary>
    private void HandleOnClickBuyView(bool isSuccess)
    {
        TrConfirmToBuy.gameObject.SetActive(false);
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= HandleOnClickBuyView;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess)
        {
            OnHandleBuyViewClick();
        }
    }
    /// <summary>
    /// 连接网络成功后的执行函数
    /// </summary>
    private void OnHandleBuyViewClick()
    {
        // Only the jade tab starts a payment. When IsNeedToChangeYixin returns true, the account
        // prompt is shown instead and no payment begins.
        if (iShowIndex == 0)//购买翡翠
        {
            if (PublicHolder.Instance.GlobalData.IsNeedToChangeYixin())//是否需要转第三方账号
            {
                TrChangeToYixin.gameObject.SetActive(true);
            }
            else
            {
                // Removing the handler before adding it keeps exactly one HanlePayCallback
                // subscription per dialog.
                PublishChannelHandler.Singleton.EventPayNativeCallback -= HanlePayCallback;
                PublishChannelHandler.Singleton.EventPayNativeCallback += HanlePayCallback;

                string productID1 = productID[iBuyView];
                // iBuyView === 0 需要特殊处理的ID：6元首胲 60玉(短信)
                // iBuyView === 1 需要特殊处理的ID：30元购物车 320玉 10元月卡(短信)
                if (iBuyView == 0)
                {
                    if (isSMSBuy)
                    {
                        productID1 = "sms_gouyu60";
                    }
                    else
                    {
                        productID1 = "gouyu60";
                    }
                }
                else if (iBuyView == 1)
                {
                    if (isSMSBuy)
                    {
                        productID1 = "sms_yue30";
                    }
                    else
                    {
                        productID1 = "yue30";
                    }
                }
                CSCallBackEvent.singleCallBack.ShowWaitBuy();//遮罩支付界面
                // The result of DoPay comes back through HanlePayCallback.
                PublishChannelHandler.Singleton.DoPay(productID1, 0);
            }
        }
    }

    /// <summary>
    /// Applies the result of a successful purchase for slot btnIndex on the current tab. It is
    /// called from LadeHanlePayCallback with iBuyView, so btnIndex and iBuyView match.
    /// </summary>
    private void HandleBuyViewClick(int btnIndex)
    {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;

        iBuyIndex = btnIndex;
        CSGlobalData.CurrencyExchange _Exchange;
        switch (iShowIndex)
        {
            case 0:
                _Exchange = PublicHolder.Instance.GlobalData.dollar2Jade;
                break;
            case 1:
                _Exchange = PublicHolder.Instance.GlobalData.jade2Coin;
                break;
            case 2:
                _Exchange = PublicHolder.Instance.GlobalData.jade2Energy;
                break;
            default:
                return;
        }
        // A cost or amount that does not parse falls back to 100.
        uint useVal = 0;
        if (!uint.TryParse(_Exchange.GetFrom(btnIndex), out useVal))
        {
            useVal = 100;
        }

        int getVal = 0;
        if (!int.TryParse(_Exchange.GetTo(btnIndex), out getVal))
        {
            getVal = 100;
        }
        switch (iShowIndex)
        {
            case 0:
                // A purchase in slot 1 clears the monthly card's isGetMonthlyCard flag.
                if (iBuyView == 1)
                {
                    PublicHolder.Instance.GlobalData.TheMonthlyCard.isGetMonthlyCard = false;
                }

                // The local Dollar2Jade credit runs only in the editor. Outside it, the balance
                // comes from SyncBankInfoFromServer.
                if (Application.isEditor)
                {
                    PublicHolder.Instance.GlobalData.Bank.Dollar2Jade(btnIndex);
                }
                PublicHolder.Instance.GlobalData.SyncBankInfoFromServer();
                PublicHolder.Instance.GlobalData.MsgSystem.AddAmount(3u, (uint)getVal);

                // On a first purchase, the shown jade is doubled and the slot's tag becomes "1",
                // so the bonus applies once per slot. For example, 60 shows 120.
                if (PublicHolder.Instance.GlobalData.FirstBuyJadeTag[iBuyView] == "0")
                {
                    int temp = 0;
                    if (!int.TryParse(_Exchange.GetTo(iBuyView), out temp))
                    {
                        temp = 0;
                    }
                    temp *= 2;
                    ShowBuySuccess(1, temp.ToString());
                    PublicHolder.Instance.GlobalData.FirstBuyJadeTag[iBuyView] = "1";

                }
                else
                {
                    ShowBuySuccess(1, _Exchange.GetTo(btnIndex));
                }

                // The activity check receives getVal, the undoubled amount.
                PublicHolder.Instance.GlobalData.CheckIfNeedReadSystemActivity(ActivityType.PurchaseEvent, getVal);

                break;
            case 1:
                // Tabs 1 and 2 compare the local jade balance with the cost. If jade is short,
                // they open buy-coin prompt 0 instead of the success panel.
                if (PublicHolder.Instance.GlobalData.Bank.Jades >= useVal)
                {
                    ShowBuySuccess(0, _Exchange.GetTo(btnIndex));
                }
                else
                {
                    CSBtnManager.singleBtnManager.ShowBuyCoin(0);
                }
                break;
            case 2:
                if (PublicHolder.Instance.GlobalData.Bank.Jades >= useVal)
                {
                    ShowBuySuccess(2, _Exchange.GetTo(btnIndex));
                }
                else
                {
                    CSBtnManager.singleBtnManager.ShowBuyCoin(0);
                }
                break;
            default:
                break;
        }


    }

    /// <summary>
    /// Callers pass anim 0 for coin results, 1 for jade purchases and 2 for tab 2.
    /// </summary>
    private void ShowBuySuccess(int anim, string strDes)
    {
        TrBuyReceived.gameObject.SetActive(true);
        PSReceivedLogo.DoAnim(anim);
        STReceivedNum.Text = strDes;
    }

    /// <summary>
    /// Confirms the success panel. It notifies Bank listeners and clears the first-exchange flag
    /// for slot 0 or 1 on tab 1. Any exception is logged and not rethrown, so the click never
    /// fails.
    /// </summary>
    private void ClickBuySuccess()
    {
        PublicHolder.Instance.GlobalData.Bank.OnChange();
        try
        {
            // The first-exchange flags are cleared here, when the success panel is confirmed, not
            // when the server replies.
            if (iShowIndex == 1)
            {
                if (iBuyView == 0)
                {
                    PublicHolder.Instance.GlobalData.isFirstChangeCoin1 = false;
                }
                else if (iBuyView == 1)
                {
                    PublicHolder.Instance.GlobalData.isFirstChangeCoin2 = false;
                }
            }
            //判断是否需要继续游戏
            if (CSNinja.singleNinja.isContinueForCoin && PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming)
            {
                // When the purchase was made to continue a running game, the continue board's
                // countdown restarts at 10 before the dialog goes away.
                CSNinja.singleNinja.isContinueForCoin = false;
                if (CSNinja.singleNinja.theContinueBoard != null)
                {
                    CSNinja.singleNinja.theContinueBoard.GetComponent<CSContinueNinjaLogic>().StartCountDown(10);
                    CSNinja.singleNinja.theContinueBoard.transform.localPosition = new Vector3(CSNinja.singleNinja.theContinueBoard.transform.localPosition.x,
                        CSNinja.singleNinja.theContinueBoard.transform.localPosition.y, 120f);
                }
            }
            if (gameObject)
            {
                Destroy(gameObject);
            }
        }
        catch (Exception e)
        {
            PublicHolder.Instance.GlobalData.Logger("click buy success  " + e.Message);
        }
    }

    /// <summary>
    /// Closing the dialog also notifies Bank listeners and logs any exception rather than throwing
    /// it.
    /// </summary>
    void ClickCloseBuyDialog()
    {
        PublicHolder.Instance.GlobalData.Bank.OnChange();
        try
        {
            // When the game was paused for a continue, closing restarts the continue board's
            // countdown at 10 and clears isContinueForCoin.
            if (CSNinja.singleNinja.isContinuePause && PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming)
            {
                if (CSNinja.singleNinja.theContinueBoard != null)
                {
                    CSNinja.singleNinja.theContinueBoard.transform.localPosition = new Vector3(CSNinja.singleNinja.theContinueBoard.transform.localPosition.x,
                        CSNinja.singleNinja.theContinueBoard.transform.localPosition.y, 120f);
                    CSNinja.singleNinja.theContinueBoard.GetComponent<CSContinueNinjaLogic>().StartCountDown(10);
                }

                CSNinja.singleNinja.isContinueForCoin = false;
            }
            if (gameObject)
            {
                Destroy(gameObject);
            }
        }
        catch (Exception e)
        {
            PublicHolder.Instance.GlobalData.Logger(" On close buy dialog " + e.Message);
        }

    }

    void ClickShowJade()
    {
        ShowPurchaseView(0);
    }

    void ClickShowCoins()
    {
        ShowPurchaseView(1);
    }

    /// <summary>
    /// Hides the account prompt and hands over to CSNinja.OnGuestToYixinLogin.
    /// </summary>
    void ClickChangeToYixin()
    {
        TrChangeToYixin.gameObject.SetActive(false);
        CSNinja.singleNinja.OnGuestToYixinLogin();
    }

    void ClickCanleChangeYixin()
    {
        TrChangeToYixin.gameObject.SetActive(false);
    }

    void ClickSMSBuy()
    {
        BuyJade(true);
    }
    /// <summary>
    ///确认购买翡翠
    /// </summary>
    void ClickConfirmBuyJade()
    {
        BuyJade(false);
    }

    /// <summary>
    /// Shared by the SMS and normal confirm buttons; only isSMSBuy differs between them.
    /// </summary>
    void BuyJade(bool _isSMSBuy)
    {
        // Returns while the button manager reports buttons as not working, then calls
        // DisableBtn(5f). HanlePayCallback and OnAddCoinByJade reset isBtnNotWork.
        if (CSBtnManager.singleBtnManager.isBtnNotWork)
        {
            return;
        }
        CSBtnManager.singleBtnManager.DisableBtn(5f);

        isSMSBuy = _isSMSBuy;

        // If HeartBeat fails, the wait circle is shown and HandleOnClickBuyView waits for
        // NetStatusChangedEvent after EnableServer(false). Otherwise it is called at once with
        // success.
        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= HandleOnClickBuyView;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += HandleOnClickBuyView;

            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            HandleOnClickBuyView(true);
        }
    }

    void ClickCancelBuyJade()
    {
        TrConfirmToBuy.gameObject.SetActive(false);
    }
    /// <summary>
    /// 确认翡翠兑换
    /// </summary>
    void ClickConfirmChangeCoin()
    {
        // Uses the same button lock and the same connection check as BuyJade, but continues in
        // OnHandleJade2Coin.
        if (CSBtnManager.singleBtnManager.isBtnNotWork)
        {
            return;
        }
        CSBtnManager.singleBtnManager.DisableBtn(5f);

        TrConfirmChangeCoin.gameObject.SetActive(false);

        // If HeartBeat fails, OnHandleJade2Coin waits for NetStatusChangedEvent. Otherwise it runs
        // at once with success.
        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnHandleJade2Coin;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnHandleJade2Coin;

            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            OnHandleJade2Coin(true);
        }
    }

    void ClickCancelChangeCoin()
    {
        TrConfirmChangeCoin.gameObject.SetActive(false);
    }

    /// <summary>
    /// Re-enables the UI camera and removes all four handlers this dialog can subscribe, so that no
    /// event reaches a destroyed dialog.
    /// </summary>
    void OnDestroy()
    {
        RedUICamera.SetCameraEnable(true);
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= HandleOnClickBuyView;
        PublishChannelHandler.Singleton.EventPayNativeCallback -= HanlePayCallback;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnHandleJade2Coin;
        PublicHolder.Instance.NetworkCallback.Callback_AddCoinByJade_Event -= OnAddCoinByJade;
    }
}
