/*
 * SpriteTextColor fades a SpriteText's font colour from one colour to another over a set time,
 * after an optional delay, and then removes itself. CSLimitBtn runs a limited-time gift button.
 * When the global gift-box flag is on, it counts down to the gift's end time and opens the gift
 * prefab on click. Otherwise it offers six priced buttons and a reward preview, then purchases in
 * this order: ClickRShowBuy, a connection check, a server request for a package id, DoPay, and a
 * stored pay result that Update hands to LadeHanlePayCallback. The static iBtnIndex carries the
 * chosen button into the purchase, and DicReward carries the server's reward list into the success
 * dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SpriteTextColor : MonoBehaviour
{
    public SpriteText sprite;

    /// <summary>
    /// Counted down in Update before any fade progress builds up; Begin never sets it, so it only
    /// applies if set from outside.
    /// </summary>
    public float f_DelayTime;
    public float duringTime;

    public Color colorFrom;
    public Color colorTo;

    /// <summary>
    /// Seconds of fading so far; it starts growing only once f_DelayTime has run out.
    /// </summary>
    private float passedTime = 0f;

    /// <summary>
    /// Replaces any running fade on the object and starts from the text's current colour. With
    /// duringTime of zero or less, it sets the target colour at once, adds no component and returns
    /// null.
    /// </summary>
    public static SpriteTextColor Begin(GameObject go, Color to, float duringTime)
    {
        SpriteTextColor stc = go.GetComponent<SpriteTextColor>();

        if (stc != null)
            Destroy(stc);

        if (duringTime > 0f)
        {
            stc = go.AddComponent<SpriteTextColor>();
            stc.sprite = go.GetComponent<SpriteText>();
            stc.duringTime = duringTime;
            stc.colorTo = to;
            stc.colorFrom = stc.sprite.FontColor;

            return stc;
        }
        else
        {
            go.GetComponent<SpriteText>().FontColor = to;
            return null;
        }

    }

    /// <summary>
    /// Works like the other overload, but first snaps the text to from so the fade starts there
    /// visibly, whatever the current colour.
    /// </summary>
    public static SpriteTextColor Begin(GameObject go, Color from, Color to, float duringTime)
    {
        SpriteTextColor stc = go.GetComponent<SpriteTextColor>();

        if (stc != null)
            Destroy(stc);

        if (duringTime > 0f)
        {
            stc = go.AddComponent<SpriteTextColor>();
            stc.sprite = go.GetComponent<SpriteText>();
            stc.duringTime = duringTime;
            stc.colorTo = to;
            stc.colorFrom = from;
            stc.sprite.FontColor = from;

            return stc;
        }
        else
        {
            go.GetComponent<SpriteText>().FontColor = to;
            return null;
        }

    }


    /// <summary>
    /// Linear mapping of value from 0..1 onto start..end. With start 0 and end 1 it returns value
    /// unchanged, so Normal(0, 1, 0.25) is 0.25.
    /// </summary>
    float Normal(float start, float end, float value)
    {
        return (value) * (end - start) + start;
    }

    void ChangeColor(float process)
    {
        sprite.FontColor = Color.Lerp(colorFrom, colorTo, process);
    }
    void Update()
    {

        if (f_DelayTime > 0)
        {
            f_DelayTime -= Time.deltaTime;
            return;
        }

        // Example: with duringTime 2 and passedTime 0.5, process is 0.25 and the colour is a
        // quarter of the way from colorFrom to colorTo.
        passedTime += Time.deltaTime;

        float process = passedTime / duringTime;

        if (process >= 1f)
        {
            // Overshoot is clamped by using exactly 1, so the text ends on colorTo before the
            // component removes itself.
            ChangeColor(Normal(0, 1, 1));
            Destroy(this);
        }
        else
        {
            ChangeColor(Normal(0, 1, process));
        }
    }
}
public class CSLimitBtn : MonoBehaviour
{

    public GameObject ObjTimeLimitGift;

    public SpriteText STCountDown;
    /// <summary>
    /// Stays at the default DateTime value when AllTimerGift is null in Start; Update's expiry
    /// branch then reloads it.
    /// </summary>
    private DateTime endTime;

    public Transform TrBlackBG;

    public Transform TrTimeBG;

    public GameObject ObjBtnForAppCheck;

    public string sDescribe;
    /// <summary>
    /// Ensures the six price buttons are built only once, on the first opening of the panel.
    /// </summary>
    private bool isInitBtns;
    /// <summary>
    /// Flipped on every ShowAppCheckView call and passed back in by ClickShowTimeGift, so repeated
    /// clicks alternate between showing and hiding the panel.
    /// </summary>
    private bool isShowBtns;

    public GameObject ObjReward;
    public string[] StrWordsInLimitGift;

    public Transform TrGiftWord;

    public GameObject RShowForAppCheck;

    /// <summary>
    /// Static, so the index chosen by a tap is still there when the buy confirmation runs, and it
    /// is shared by all instances.
    /// </summary>
    private static int iBtnIndex;

    void Start()
    {
        // Reparents under the ninja-war entry object and then sets a fixed local position, so the
        // position is relative to that parent.
        transform.parent = CSBtnManager.singleBtnManager.ObjNinjaWarEntry.transform;
        transform.localPosition = new Vector3(2f,57.0f  , -60f);
        if (PublicHolder.Instance.GlobalData.AllTimerGift != null)
        {
            endTime = PublicHolder.Instance.GlobalData.AllTimerGift.GetEndTimeGiftTime();
        }
        // Exactly one of the countdown background and the gift word is visible, depending on the
        // global gift-box flag.
        TrTimeBG.gameObject.SetActive(PublicHolder.Instance.GlobalData.isShowGiftBox);
        TrGiftWord.gameObject.SetActive(!PublicHolder.Instance.GlobalData.isShowGiftBox);
        isInitBtns = false;
        isShowBtns = true;
    }

    private void ShowAppCheckView(bool _isShowBtn)
    {
        // Flips the toggle whatever the argument is, including calls from ClickHideTimeGift.
        isShowBtns = !isShowBtns;
        TrBlackBG.gameObject.SetActive(_isShowBtn);
        if (!isInitBtns) ShowAppCheckBtn();
    }
    private void ShowAppCheckBtn()
    {
        isInitBtns = true;

        int[] iMoney = { 3, 6, 18, 30, 68, 168 };
        for (int i = 0; i < 6; i++)
        {
            GameObject ObjBtn = (GameObject)Instantiate(ObjBtnForAppCheck);

            ObjBtn.transform.parent = TrBlackBG;

            // The six buttons sit 50 units apart, at x = -100, -50, 0, 50, 100 and 150.
            ObjBtn.transform.localPosition = new Vector3(-100 + i * 50, 0, -1);

            ((UIButton)ObjBtn.GetComponent<CSLimitGiftBtnForAppCheck>().TrBtn.GetComponent<UIButton>()).SetInputDelegate(ClickTimeGiftBtnForAppCheck);

            ObjBtn.GetComponent<CSLimitGiftBtnForAppCheck>().STPrice.Text = iMoney[i] + sDescribe;

            // Names the button 1 to 6; the tap handler reads this name back from the hit collider
            // to get the index.
            ObjBtn.GetComponent<CSLimitGiftBtnForAppCheck>().TrBtn.name = (i + 1).ToString();
        }

    }
    private void ClickTimeGiftBtnForAppCheck(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // A name that is not a number leaves idx at 0, which the range check below rejects.
            int idx=0; int.TryParse(ptr.hitInfo.collider.name , out idx);
            CSLimitBtn.iBtnIndex = idx;
            if (iBtnIndex <= 0 || iBtnIndex > 6) return;
            PublicHolder.Instance.GlobalData.Logger("R    iBtnIndex   " + iBtnIndex.ToString() + "     idx:" + idx.ToString(), true);
            RShowForAppCheck.SetActive(true);
            // One row per button, holding four (item type, amount) pairs laid out flat. Each row's
            // types are distinct, which Dictionary.Add needs.
            int[,] irewards = {
                                  { 2, 30000, 103, 3, 104, 3, 107, 3 }
                                , { 2, 100000, 103, 5, 104, 5, 105, 5 }
                                , { 1, 300, 109, 1, 201, 10, 2, 50000 }
                                , { 1, 300, 109, 1, 4, 300, 2, 100000 }
                                , { 1, 1000, 109, 3, 1101, 5, 204, 15 }
                                , { 1, 2500, 109, 5, 2, 300000, 205, 20 }
                              };
            int[] iPrice2Check = { 3, 6, 18, 30, 68, 168 };

			Dictionary<int, int> DicRewardsItems2Check = new Dictionary<int, int>();
            int tempIdx = 0;
            for (int i = 0; i < 4; i++)
            {
                // C# evaluates arguments left to right, so the first tempIdx++ gives the key and
                // the second the value. Button 1 gives {2:30000, 103:3, 104:3, 107:3}.
                DicRewardsItems2Check.Add(irewards[idx - 1, tempIdx++], irewards[idx - 1, tempIdx++]);
            }

            // Shows the preview with the row's rewards and its matching price; for example, button
            // 3 shows price 18.
            RShowForAppCheck.transform.GetComponent<RShowForAppCheck>().ShowWhatWillReward(DicRewardsItems2Check, iPrice2Check[idx - 1]);


            PublicHolder.Instance.GlobalData.Logger(" click time gift " + idx, false);
        }
    }
    void ClickRShowBuy()
    {
        GetTimeGiftFromServer();
        PublicHolder.Instance.GlobalData.Logger("RR         Clicke&&iBtnindex " + iBtnIndex.ToString(), true);
    }

    void GetTimeGiftFromServer()
    {
        // When the heartbeat fails, it waits for the connection-status event before continuing.
        // Removing the handler before adding it keeps it from being subscribed twice.
        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(OnGetTimeGiftFromServer);
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += new ClientProvider.ClientAssistant.OnConnectStatusChanged(OnGetTimeGiftFromServer);
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else OnGetTimeGiftFromServer(true);
    }
    void OnGetTimeGiftFromServer(bool isSuccess)
    {
        PublicHolder.Instance.GlobalData.Logger("R  OnGetTimeGiftFromServer", false);
        // Unsubscribes itself so a later status change does not repeat the purchase.
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(OnGetTimeGiftFromServer);
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        RShowForAppCheck.SetActive(false);

        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_BuyShopPackageByCash_ForCheckOnly_Event -= new CSNetWorkCallBack.CallbackDelegate(OnBuyShopPackageByCash_ForCheckOnly);
            PublicHolder.Instance.NetworkCallback.Callback_BuyShopPackageByCash_ForCheckOnly_Event += new CSNetWorkCallBack.CallbackDelegate(OnBuyShopPackageByCash_ForCheckOnly);
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            byte iType = 2;
            PublicHolder.Instance.GlobalData.Logger("R    " + PublicHolder.Instance.GlobalData.myId + "   " + (byte)iBtnIndex + "   " + iType.ToString(), true);
			// iBtnIndex is between 1 and 6 here, because the tap handler returns early otherwise,
			// so the byte cast keeps its value.
			PublicHolder.Instance.GlobalData.client.BuyShopPackageByCash_ForCheckOnly(PublicHolder.Instance.GlobalData.myId, (byte)iBtnIndex, iType, true); 
        }
    }
    private bool isHandlePayCallBack;
    private CCChannelPayStatus PayStatus;
    private string PayDescription;
    /// <summary>
    /// Only records the result and sets a flag; the dialogs are shown later from Update, in the
    /// branch taken while the gift-box flag is off.
    /// </summary>
    public void HanlePayCallback(CCChannelPayStatus payStatus, string descrp)
    {
        PublicHolder.Instance.GlobalData.Logger("R   HanlePayCallback", true);
        CSBtnManager.singleBtnManager.isBtnNotWork = false;
        PublishChannelHandler.Singleton.EventPayNativeCallback -= new OnEventPayNativeCallback(HanlePayCallback);
        PayStatus = payStatus;
        PayDescription = descrp;
        isHandlePayCallBack = true;
    }

    /// <summary>
    /// Every non-success status shows the description text. Success re-syncs bank and material data
    /// and shows the rewards collected from the server reply, if there are any.
    /// </summary>
    private void LadeHanlePayCallback(CCChannelPayStatus payStatus, string descrp)
    {
        CSCallBackEvent.singleCallBack.HideWaitBuy();
        switch (payStatus)
        {
            case CCChannelPayStatus.PayStatus_GenTradeFail:
                CSReceiveRewardDialog.Instance.ShowReceivedWord(descrp, 2);
                break;
            case CCChannelPayStatus.PayStatus_NetworkError:
                CSReceiveRewardDialog.Instance.ShowReceivedWord(descrp, 2);
                break;
            case CCChannelPayStatus.PayStatus_PayCancel:
                CSReceiveRewardDialog.Instance.ShowReceivedWord(descrp, 2);
                break;
            case CCChannelPayStatus.PayStatus_PayFail:
                CSReceiveRewardDialog.Instance.ShowReceivedWord(descrp, 2);
                break;
            case CCChannelPayStatus.PayStatus_PaySuccess:
                PublicHolder.Instance.GlobalData.SyncBankInfoFromServer();
				PublicHolder.Instance.GlobalData.SyncMaterial ();
                if (DicReward.Count > 0)
                {
                    GameObject ObjRLuckyReward = (GameObject)Instantiate(ObjReward);
                    ObjRLuckyReward.GetComponent<CSRewardDialog>().ShowReward(DicReward, string.Empty, string.Empty, string.Empty);
                }
                break;
            case CCChannelPayStatus.PayStatus_PayWaitingSuccess:
                CSReceiveRewardDialog.Instance.ShowReceivedWord(descrp, 2);
                // A pending payment still refreshes bank info, through the ninja singleton instead
                // of the global data.
                CSNinja.singleNinja.SyncBankInfo();
                break;
            case CCChannelPayStatus.PayStatus_Unknow:
                CSReceiveRewardDialog.Instance.ShowReceivedWord(descrp, 2);
                break;
            case CCChannelPayStatus.PayStatus_Unsupport:
                CSReceiveRewardDialog.Instance.ShowReceivedWord(descrp, 2);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Filled by the server reply before payment finishes and read by LadeHanlePayCallback on
    /// success; it is cleared at the start of each reply.
    /// </summary>
    Dictionary<int, int> DicReward = new Dictionary<int, int>();
    void OnBuyShopPackageByCash_ForCheckOnly(bool isSuccess, DataFormat.Table tab)
    {
        DicReward.Clear();
        PublicHolder.Instance.GlobalData.Logger(" on buy success " + isSuccess + " tab is " + tab, false);
        PublicHolder.Instance.NetworkCallback.Callback_BuyShopPackageByCash_ForCheckOnly_Event -= new CSNetWorkCallBack.CallbackDelegate(OnBuyShopPackageByCash_ForCheckOnly);
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess)
        {
            if (tab != null)
            {
                //query success!
                if (tab.Value != null && tab.Value.Count > 0)
                {
                    PublicHolder.Instance.GlobalData.Logger("R         Count" + tab.Value.Count, true);
                    string strTip = string.Empty;
                    int ret = 0;
                    // Column 0 of the first row is the status code; text that is not a number is
                    // treated as the unknown-error code -3.
                    if (!int.TryParse(tab.Value[0][0], out ret))
                    {
                        ret = -3;
                    }
                    PublicHolder.Instance.GlobalData.Logger("R     taba.value[][] " + ret, true);
                    switch (ret)
                    {
                        case 0:
                            {
                                //成功 
                                ulong lpackId = 0;
                                // Column 1 holds the package id for DoPay. An id that does not
                                // parse falls back to the third tip text.
                                bool isSccuess = ulong.TryParse(tab.Value[0][1], out lpackId);
                                if (isSccuess)
                                {
                                    PublicHolder.Instance.GlobalData.Logger("R   packIdx     " + lpackId, true);
                                    PublishChannelHandler.Singleton.EventPayNativeCallback -= new OnEventPayNativeCallback(HanlePayCallback);
                                    PublishChannelHandler.Singleton.EventPayNativeCallback += new OnEventPayNativeCallback(HanlePayCallback);
                                    // Column 2 is passed unchanged to DoPay with the package id.
                                    string strMail = tab.Value[0][2];
                                    CSCallBackEvent.singleCallBack.ShowWaitBuy();

                                    PublishChannelHandler.Singleton.DoPay(strMail, lpackId);
                                    {
                                        int type = 0, num = 0;
                                        // Columns from 3 onward are read as (type, count) pairs;
                                        // the ++i skips the count column. With FieldCount 7, it
                                        // reads pairs (3,4) and (5,6) and then stops. Pairs with a
                                        // zero or negative value are dropped.
                                        for (int i = 3; i < tab.FieldCount; i++)
                                        {
                                            int.TryParse(tab.Value[0][i], out type);
                                            int.TryParse(tab.Value[0][++i], out num);
                                            if (type > 0 && num > 0)
                                            {
                                                DicReward.Add(type, num);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    strTip = StrWordsInLimitGift[2];
                                }
                                break;
                            }
                        // Codes -1, -2 and -3 map to StrWordsInLimitGift entries 0, 1 and 2, so
                        // that array needs at least three entries. Any other code shows no tip.
                        case -1:
                            //时间限制，无效的订单
                            strTip = StrWordsInLimitGift[0];
                            break;
                        case -2:
                            //该时间礼包已经被购买
                            strTip = StrWordsInLimitGift[1];
                            break;
                        case -3:
                            //未知错误
                            strTip = StrWordsInLimitGift[2];
                            break;
                        default:
                            break;
                    }
                    if (!string.IsNullOrEmpty(strTip)) CSReceiveRewardDialog.Instance.ShowReceivedWord(strTip, 2);
                }
            }
        }
    }
    void Update()
    {
        if (PublicHolder.Instance.GlobalData.isShowGiftBox)
        {
            // Refreshes the countdown only every 30th frame to save text updates.
            if (Time.frameCount % 30 == 0)
            {
                if (endTime > DateTime.Now)
                {
                    TimeSpan ts = endTime - DateTime.Now;
                    // Shows the hour, minute and second parts zero-padded, so 1h 5m 9s reads
                    // "01:05:09". Whole days are not shown because ts.Hours covers only 0 to 23.
                    STCountDown.Text = (ts.Hours < 10 ? "0" + ts.Hours.ToString() : ts.Hours.ToString()) + ":"
                        + (ts.Minutes < 10 ? "0" + ts.Minutes.ToString() : ts.Minutes.ToString()) + ":"
                        + (ts.Seconds < 10 ? "0" + ts.Seconds.ToString() : ts.Seconds.ToString());
                }
                else
                {
                    // Once the stored end time has passed, it reloads it; if the new time has also
                    // passed, the whole button object is destroyed.
                    endTime = PublicHolder.Instance.GlobalData.AllTimerGift.GetEndTimeGiftTime();
                    if (endTime <= DateTime.Now)
                    {
                        Destroy(this.gameObject);
                    }
                    else
                    {
                        TimeSpan ts = endTime - DateTime.Now;
                        STCountDown.Text = (ts.Hours < 10 ? "0" + ts.Hours.ToString() : ts.Hours.ToString()) + ":"
                                    + (ts.Minutes < 10 ? "0" + ts.Minutes.ToString() : ts.Minutes.ToString()) + ":"
                                    + (ts.Seconds < 10 ? "0" + ts.Seconds.ToString() : ts.Seconds.ToString());
                    }
                }
            }
        }
        else
        {
            // A pay result stored by HanlePayCallback is handled once here and then the flag is
            // cleared.
            if (isHandlePayCallBack)
            {
                isHandlePayCallBack = false;
                LadeHanlePayCallback(PayStatus, PayDescription);
            }
        }
    }
    void ClickShowTimeGift()
    {
        // With the gift-box flag on, each click creates a new gift window; otherwise the click
        // toggles the price-button panel.
        if (PublicHolder.Instance.GlobalData.isShowGiftBox)
            Instantiate(ObjTimeLimitGift);
        else ShowAppCheckView(isShowBtns);
    }
    void ClickHideTimeGift()
    {
        ShowAppCheckView(false);
    }
}
