/*
 * Runs a camera-attached panel where the player spends a fish balance on single or ten-fold draws,
 * trades fish for one of five server-chosen exchange items, or buys fish gift packages. Each
 * server action follows the same path: a click guarded by the shared button lock, then a heartbeat
 * check that either continues at once or reconnects and resumes through NetStatusChangedEvent,
 * then a one-shot callback subscription and the request. Each callback unsubscribes itself, hides
 * the wait circle, reads row 0 of the returned Table at fixed column positions and updates bank,
 * treasure, weapon or dragon state. Draw results fill lotteryItemDataList, and a chain of timed
 * Invoke calls plays cat animations, a coin sprite and audio before the result view appears.
 * InitRandomExchangeItems must supply the five exchange slots before any exchange button is used.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientProvider;

using GameProto;
using DataFormat;
using MobileClient;






public class CSLottery : MonoBehaviour
{

    /// <summary>
    /// Local offset applied in Start after the panel is parented to the main camera, so the panel
    /// follows the camera.
    /// </summary>
    public Vector3 vPosOnCamera;

    /// <summary>
    /// Clips "moe", "pull" and "run" are switched by timed calls; its bone "run" also parents the
    /// coin sprite.
    /// </summary>
    public SmoothMoves.BoneAnimation CatAnim;

    /// <summary>
    /// The reward list and the fish gift page are shown or hidden by scale (one or zero) rather
    /// than by deactivation; see ClickRewordBtn and ClickFishGiftbtn.
    /// </summary>
    public Transform TrRewardList;
    public Transform TrBuyFishGift;
    /// <summary>
    /// Each tab has a pair of button transforms at index 0 and 1; exactly one of each pair is at
    /// scale one after a tab switch.
    /// </summary>
    public Transform[] RewardBtn;
    public Transform[] FishGiftBtn;

    /// <summary>
    /// Five slots, one per exchangeItemDataList index; each carries a CSExchangeItemList that shows
    /// the item record.
    /// </summary>
    public Transform[] ExchangeRewardList;
    public Transform CatHandBtn;


    /// <summary>
    /// Its z is moved between -45 (ChangeCatForward) and -1 (ChangeCatBack); x and y are kept.
    /// </summary>
    public Transform TrCatAnim;

    /// <summary>
    /// Scratch item record reused by the slot refresh loops; only the last lookup survives.
    /// </summary>
    Item ExchangeItem;

    public SpriteText MyFishCount;

    /// <summary>
    /// Selections made by the click handlers and read later when the request is sent, possibly
    /// after a reconnect.
    /// </summary>
    int fishGiftId;
    int exchangeItemId;

    public GameObject ObjExchangeResult;
    /// <summary>
    /// Live instance of ObjExchangeResult; destroyed before a new one is made, so at most one
    /// exchange or gift result view exists.
    /// </summary>
    GameObject TheExchangeResult;

    public CCNumericSprite BambooCost;
    public CCNumericSprite MapleCost;
    public SpriteText BambooReward;
    public SpriteText MapleReward;

    /// <summary>
    /// Table handles are cached once in Awake so Start can read Fishtable.
    /// </summary>
    TableManager tableMgr;
    FishPackageTable Fishtable;
    FishPackage fishBamboo;
    FishPackage fishMaple;

    FishConversion ItemFishCost;
    FishConversionTable ItemFishCostTable;

    ItemTable itemtable;

    /// <summary>
    /// Replaced wholesale by InitRandomExchangeItems; the exchange handlers and OnExchange index it
    /// 0 to 4, so it must hold five entries first.
    /// </summary>
    List<ExchangeItemData> exchangeItemDataList = new List<ExchangeItemData>();

    /// <summary>
    /// Per-slot enabled and disabled buttons; a slot whose remaining count is zero shows Dis at
    /// scale one and En at scale zero.
    /// </summary>
    public Transform[] ExchangeBtnEn;
    public Transform[] ExchangeBtnDis;

    /// <summary>
    /// Int copies of each slot's curCount, written in the same loops that refresh STLeftTimes.
    /// </summary>
    int[] ItemExchangeCount = new int[5];
    /// <summary>
    /// Slot index 0 to 4 of the chosen exchange item, sent as a byte with the exchange request.
    /// </summary>
    int ExchangeBtnNum;

    public GameObject ObjNinjaWarError;
    GameObject TheNinjaWarError;

    /// <summary>
    /// Cleared and refilled with one entry per single draw or ten per ten-fold draw;
    /// ShowLotteryResult skips the view when it is empty.
    /// </summary>
    List<LotteryItemData> lotteryItemDataList = new List<LotteryItemData>();
    public GameObject ObjLotteryResult;
    GameObject TheLotteryResult;

    public GameObject ObjCatCoinSprite;
    GameObject TheCatCoinSprite;

    /// <summary>
    /// Shown while a draw request is pending and again during the single-draw animation; hidden in
    /// the draw callbacks and in ShowLotteryResult.
    /// </summary>
    public Transform TrCover;

    public UIScrollList ExchangeScrollList;
    /// <summary>
    /// Remaining-exchange text per slot, same indexing as exchangeItemDataList.
    /// </summary>
    public SpriteText[] STLeftTimes;

    /// <summary>
    /// Kept in a field because BeforeLotteryEntry may run later from the reconnect event and must
    /// still know which request to send; also passed to the result view.
    /// </summary>
    bool is10Lottery;

    void Awake()
    {
        // Fetched in Awake so the tables exist before Start reads fish package records.
        tableMgr = SystemEnv.GetInstance().GetManager<TableManager>();
        Fishtable = tableMgr.GetTable<FishPackageTable>();

        ItemFishCostTable = tableMgr.GetTable<FishConversionTable>();
        itemtable = tableMgr.GetTable<ItemTable>();
    }


    // Use this for initialization
    void Start()
    {
        // Scroll position is reset each time the panel starts.
        ExchangeScrollList.ScrollListTo(0);
        // Reparenting makes vPosOnCamera a camera-relative position.
        transform.parent = Camera.mainCamera.transform;
        transform.localPosition = vPosOnCamera;

        MyFishCount.Text = System.Convert.ToString(PublicHolder.Instance.GlobalData.Bank.Fishs);

        // Keys 1 and 2 match the gift ids sent by ClickBuyFishGift1 and ClickBuyFishGift2, so the
        // labels show what those buttons buy.
        fishBamboo = Fishtable.GetRecordByKey(1);
        fishMaple = Fishtable.GetRecordByKey(2);

        BambooCost.Text = fishBamboo.Use_gouyu.ToString();
        MapleCost.Text = fishMaple.Use_gouyu.ToString();

        BambooReward.Text = fishBamboo.Get_Fish.ToString();
        MapleReward.Text = fishMaple.Get_Fish.ToString();

        // Bank changes then refresh the fish label through UpdateFishNum;
        // ClickCloseLotteryInterface passes an equal delegate to DelNotify.
        PublicHolder.Instance.GlobalData.Bank.AddNotify(new CSGlobalData.BankSystem.NotifyMe(UpdateFishNum));

        // Starts the idle loop that PlayCatPullAnim cancels when a draw begins.
        PlayCatMoeAnim();
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Ignored while the shared button lock is active; otherwise locks buttons for 0.5 s, hides the
    /// panel and restores the previous view in priority order: dragon object, then character
    /// object, then the ninja war interface unless the lottery was opened from the menu.
    /// </summary>
    void ClickCloseLotteryInterface()
    {
        if (CSBtnManager.singleBtnManager.isBtnNotWork == true)
            return;



        PublicHolder.Instance.GlobalData.Bank.DelNotify(new CSGlobalData.BankSystem.NotifyMe(UpdateFishNum));
        CSBtnManager.singleBtnManager.DisableBtn(0.5f);
        CSBtnManager.singleBtnManager.hideLotteryInterface();



        if (CSBtnManager.singleBtnManager.theObjDragon != null)
        {
            CSBtnManager.singleBtnManager.theObjDragon.gameObject.SetActive(true);
        }
        else if (CSBtnManager.singleBtnManager.theObjCharacter != null)
        {
            CSBtnManager.singleBtnManager.theObjCharacter.gameObject.SetActive(true);
        }
        else
        {
            if (!PublicHolder.Instance.GlobalData.isLotteryOnMenu)
            {
                CSBtnManager.singleBtnManager.showNinjaWarInterface();
            }
        }
    }


    void ClickLotteryBtn()
    {
        // A draw can award a weapon (see the IsWeaponIDCorrect branch in OnLotteryEntry), so it is
        // refused with an error view once the weapon list is already at weaponPackageNum.
        if (PublicHolder.Instance.GlobalData.list_BanWeaponWithoutMaterial.Count < PublicHolder.Instance.GlobalData.weaponPackageNum)
        {
            // With 29 fish the buy prompt opens; with 30 the draw proceeds. The balance check runs
            // before the button lock check, so the prompt can open while buttons are locked.
            if (PublicHolder.Instance.GlobalData.Bank.Fishs < 30)
            {
                CSBtnManager.singleBtnManager.ShowBuyCoin(3);

            }
            else
            {
                if (CSBtnManager.singleBtnManager.isBtnNotWork == true)
                    return;

                // The 3 s lock covers the request round trip and most of the 2.3 s result
                // animation that follows it.
                CSBtnManager.singleBtnManager.DisableBtn(3f);

                AfterClickLotteryBtn(false);
            }
        }
        else
        {
            TheNinjaWarError = (GameObject)Instantiate(ObjNinjaWarError);
            TheNinjaWarError.GetComponent<CsNinjaWarError>().ShowErrorMessage(5);
        }
    }

    /// <summary>
    /// Same flow as ClickLotteryBtn with a fish threshold of 298; for example 297 fish opens the
    /// buy prompt and 298 sends a ten-fold draw.
    /// </summary>
    void Click10LotteryBtn()
    {

        if (PublicHolder.Instance.GlobalData.list_BanWeaponWithoutMaterial.Count < PublicHolder.Instance.GlobalData.weaponPackageNum)
        {
            if (PublicHolder.Instance.GlobalData.Bank.Fishs < 298)
            {
                CSBtnManager.singleBtnManager.ShowBuyCoin(3);

            }
            else
            {
                if (CSBtnManager.singleBtnManager.isBtnNotWork == true)
                    return;


                CSBtnManager.singleBtnManager.DisableBtn(3f);

                AfterClickLotteryBtn(true);
            }
        }
        else
        {
            TheNinjaWarError = (GameObject)Instantiate(ObjNinjaWarError);
            TheNinjaWarError.GetComponent<CsNinjaWarError>().ShowErrorMessage(5);
        }
    }

    /// <summary>
    /// Stores the draw kind first because the continuation may arrive later through the status
    /// event. If the heartbeat fails, queued sends are cleared and EnableServer(false) is called,
    /// and the draw resumes only when NetStatusChangedEvent calls BeforeLotteryEntry with the
    /// outcome.
    /// </summary>
    void AfterClickLotteryBtn(bool _is10Lottery)
    {
        is10Lottery = _is10Lottery;
        if (PublicHolder.Instance.GlobalData.client.HeartBeat() == false)
        {
            // Removing before adding keeps exactly one subscription, since C# delegates to the
            // same method on the same instance compare equal.
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(BeforeLotteryEntry);
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += new ClientProvider.ClientAssistant.OnConnectStatusChanged(BeforeLotteryEntry);

            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;

            PublicHolder.Instance.GlobalData.client.ClearAllSendPackages();
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            BeforeLotteryEntry(true);
        }
    }

    /// <summary>
    /// Shared continuation for the direct path and the reconnect path. It unsubscribes itself so a
    /// later status change cannot start another draw, and it hides the reconnect wait circle before
    /// showing one for the request. If isSuccess is false nothing is sent and the cover stays
    /// hidden.
    /// </summary>
    void BeforeLotteryEntry(bool isSuccess)
    {
        // Set on every entry, whether or not the reconnect succeeded.
        PublicHolder.Instance.GlobalData.isNeedReadSystemActivity = true;

        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(BeforeLotteryEntry);

        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;

        if (isSuccess == true)
        {
            // Blocks the panel while the draw request is in flight.
            TrCover.gameObject.SetActive(true);


            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;

            if (is10Lottery == false)
            {
                PublicHolder.Instance.NetworkCallback.Callback_GoodLuckWithFish_Event -= new CSNetWorkCallBack.CallbackDelegate(OnLotteryEntry);
                PublicHolder.Instance.NetworkCallback.Callback_GoodLuckWithFish_Event += new CSNetWorkCallBack.CallbackDelegate(OnLotteryEntry);

                PublicHolder.Instance.GlobalData.client.GoodLuckWithFish(PublicHolder.Instance.GlobalData.myId, true);
            }
            else
            {
                PublicHolder.Instance.NetworkCallback.Callback_GoodLuckMultiplyTenWithFish_Event -= new CSNetWorkCallBack.CallbackDelegate(On10LotteryEntry);
                PublicHolder.Instance.NetworkCallback.Callback_GoodLuckMultiplyTenWithFish_Event += new CSNetWorkCallBack.CallbackDelegate(On10LotteryEntry);

                PublicHolder.Instance.GlobalData.client.GoodLuckMultiplyTenWithFish(PublicHolder.Instance.GlobalData.myId, true);
            }
        }
    }






    /// <summary>
    /// Row 0 layout: [0] error code, [1] fish balance, [2] item id, [3] item count, [4] weapon
    /// instance, [5] value handed to the reset call for that item kind. A missing or unparsable
    /// error code becomes -1, so only a parsed 0 counts as success.
    /// </summary>
    void OnLotteryEntry(bool isSuccess, Table tab)
    {
        PublicHolder.Instance.NetworkCallback.Callback_GoodLuckWithFish_Event -= new CSNetWorkCallBack.CallbackDelegate(OnLotteryEntry);

        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        TrCover.gameObject.SetActive(false);

       



        Debug.LogWarning(tab != null ? tab.ToString() : "null");

        if (isSuccess == true && tab != null)
        {
            int errcode = -1;
            if (int.TryParse(tab.Value[0][0], out errcode) == false)
            {
                errcode = -1;
            }

            // The fish balance is applied even when the error code is not 0.
            PublicHolder.Instance.GlobalData.Bank.ResetFish(tab.Value[0][1]);

            if (errcode == 0)
            {
                // Reshown so the panel stays blocked until ShowLotteryResult hides it at 2.3 s.
                TrCover.gameObject.SetActive(true);

                lotteryItemDataList.Clear();

                LotteryItemData lotteryitemdata = new LotteryItemData();

                uint __itemId = 0;
                // Unparsable id, count or instance fields fall back to 0 rather than aborting the
                // result.
                if (uint.TryParse(tab.Value[0][2], out __itemId) == false)
                {
                    __itemId = 0;
                }

                uint __itemCount = 0;
                if (uint.TryParse(tab.Value[0][3], out __itemCount) == false)
                {
                    __itemCount = 0;
                }

                ulong __weaponInst = 0;
                if (ulong.TryParse(tab.Value[0][4], out __weaponInst) == false)
                {
                    __weaponInst = 0;
                }


                lotteryitemdata.itemId = __itemId;

                lotteryitemdata.itemCount = __itemCount;

                lotteryitemdata.weaponInst = __weaponInst;


                //获得的是钻石
                if (__itemId == 1)
                {

                    PublicHolder.Instance.GlobalData.Bank.ResetJade(tab.Value[0][5], true);

                }
                //获得的是金币
                else if (__itemId == 2)
                {

                    PublicHolder.Instance.GlobalData.Bank.ResetCoin(tab.Value[0][5], true);


                }
                //检查是不是霸王武器
                else if (PublicHolder.Instance.GlobalData.IsWeaponIDCorrect((int)__itemId) == true)
                {
                    // Weapons are queued in list_BanWeaponTemp with count 1 and the server
                    // instance id; item ids 1 and 2 instead reset bank balances from column 5.
                    PublicHolder.Instance.GlobalData.list_BanWeaponTemp.Add(new BanWeaponTemp((int)__itemId, 1, __weaponInst));
                }
                else
                {
                    //增加银币
                    PublicHolder.Instance.GlobalData.Treasure.Reset((TreasureName)(int)__itemId, tab.Value[0][5]);
                }



                lotteryItemDataList.Add(lotteryitemdata);


                // Timeline from here: 0 s pull, 0.8 s run, 1.4 s coin sprite and roll audio, 1.8 s
                // cat audio, 2.3 s result view. Invoke looks methods up by string name, so
                // renaming any of these targets silently stops that step.
                PlayCatPullAnim();
                Invoke("PlayCatAnim", 0.8f);
                Invoke("AddCatCoinSprite", 1.4f);
                PublicHolder.Instance.GlobalData.Logger("lottery itemlist count is" + lotteryItemDataList.Count);



                PublicHolder.Instance.GlobalData.Logger("lottery item1's id is" + lotteryItemDataList[0].itemId);
                PublicHolder.Instance.GlobalData.Logger("lottery item1's count is" + lotteryItemDataList[0].itemCount);



                Invoke("ShowLotteryResult", 2.3f);

                Invoke("PlayCatAudio", 1.8f);
                Invoke("PlayRollAudio", 1.4f);

            }
            else
            {
                PublicHolder.Instance.GlobalData.Logger(" exception on lottery");
            }
        }

    }



    /// <summary>
    /// Same protocol as OnLotteryEntry but with ten results of four columns each, starting at
    /// column 2. Entry i reads id at 4i+2, count at 4i+3, weapon instance at 4i+4 and value at
    /// 4i+5; for i = 9 that is columns 38 to 41, so the row needs at least 42 columns. Unlike the
    /// single draw, the cover is not shown again on success.
    /// </summary>
    void On10LotteryEntry(bool isSuccess, Table tab)
    {

        PublicHolder.Instance.GlobalData.Logger(" on 10 lottery entry " + isSuccess.ToString() + " tab is " + (tab != null ? tab.ToString() : "null"));
        PublicHolder.Instance.NetworkCallback.Callback_GoodLuckMultiplyTenWithFish_Event -= new CSNetWorkCallBack.CallbackDelegate(On10LotteryEntry);

        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        TrCover.gameObject.SetActive(false);

        if (isSuccess == true && tab != null)
        {
            int errcode = -1;
            if (int.TryParse(tab.Value[0][0], out errcode) == false)
            {
                errcode = -1;
            }

            // As in the single draw, the balance is applied before the error code is checked.
            PublicHolder.Instance.GlobalData.Bank.ResetFish(tab.Value[0][1]);

            if (errcode == 0)
            {


                // Cleared only on success, so a failed response leaves the previous results in
                // place.
                lotteryItemDataList.Clear();

                for (int i = 0; i < 10; ++i)
                {

                    LotteryItemData lotteryitemdata = new LotteryItemData();


                    uint __itemId = 0;
                    if (uint.TryParse(tab.Value[0][i * 4 + 2], out __itemId) == false)
                    {
                        __itemId = 0;
                    }


                    uint __itemCount = 0;
                    if (uint.TryParse(tab.Value[0][i * 4 + 3], out __itemCount) == false)
                    {
                        __itemCount = 0;
                    }



                    ulong __weaponInst = 0;
                    if (ulong.TryParse(tab.Value[0][i * 4 + 4], out __weaponInst) == false)
                    {
                        __weaponInst = 0;
                    }


                    lotteryitemdata.itemId = __itemId;

                    lotteryitemdata.itemCount = __itemCount;

                    lotteryitemdata.weaponInst = __weaponInst;



                    //获得的是钻石
                    if (__itemId == 1)
                    {

                        PublicHolder.Instance.GlobalData.Bank.ResetJade(tab.Value[0][i * 4 + 5], true);

                    }
                    //获得的是金币
                    else if (__itemId == 2)
                    {

                        PublicHolder.Instance.GlobalData.Bank.ResetCoin(tab.Value[0][i * 4 + 5], true);


                    }
                    //检查是不是霸王武器
                    else if (PublicHolder.Instance.GlobalData.IsWeaponIDCorrect((int)__itemId) == true)
                    {
                        PublicHolder.Instance.GlobalData.list_BanWeaponTemp.Add(new BanWeaponTemp((int)__itemId, 1, __weaponInst));
                    }
                    else
                    {
                        //增加银币
                        PublicHolder.Instance.GlobalData.Treasure.Reset((TreasureName)(int)__itemId, tab.Value[0][i * 4 + 5]);
                    }




                    lotteryItemDataList.Add(lotteryitemdata);
                }


                PlayCatPullAnim();
                Invoke("PlayCatAnim", 0.8f);
                Invoke("AddCatCoinSprite", 1.4f);
                PublicHolder.Instance.GlobalData.Logger("lottery itemlist count is" + lotteryItemDataList.Count);



                PublicHolder.Instance.GlobalData.Logger("lottery item1's id is" + lotteryItemDataList[0].itemId);
                PublicHolder.Instance.GlobalData.Logger("lottery item1's count is" + lotteryItemDataList[0].itemCount);



                Invoke("ShowLotteryResult", 2.3f);

                Invoke("PlayCatAudio", 1.8f);
                Invoke("PlayRollAudio", 1.4f);

            }
            else
            {
                PublicHolder.Instance.GlobalData.Logger(" exception on lottery");
            }
        }

    }



    /// <summary>
    /// Invoked by name from the draw callbacks at 1.8 s.
    /// </summary>
    void PlayCatAudio()
    {
        CSAudioControl.singleAudio.PlayCat();
    }

    /// <summary>
    /// Started at 1.4 s and stopped in ShowLotteryResult.
    /// </summary>
    void PlayRollAudio()
    {
        CSAudioControl.singleAudio.PlayAu_ResultGetScore();
    }


    /// <summary>
    /// Final step of the draw timeline: removes the cover, stops the roll sound, replaces any
    /// earlier result view with a new one fed the current results, this transform and the draw
    /// kind, then moves the cat forward to z -45.
    /// </summary>
    void ShowLotteryResult()
    {
        TrCover.gameObject.SetActive(false);

        CSAudioControl.singleAudio.StopAu_ResultGetScore();
        if (lotteryItemDataList.Count > 0)
        {
            if (TheLotteryResult != null)
                Destroy(TheLotteryResult);

            TheLotteryResult = (GameObject)Instantiate(ObjLotteryResult);
            TheLotteryResult.GetComponent<CSLotteryResult>().ShowLottery(lotteryItemDataList, transform, is10Lottery);

            if (gameObject != null)
                ChangeCatForward();

        }
    }

    /// <summary>
    /// Replaces any previous coin sprite, attaches it to the "run" bone at local z -10 and destroys
    /// it after 0.8 s, which spans the interval before the cat audio at 1.8 s.
    /// </summary>
    void AddCatCoinSprite()
    {
        if (TheCatCoinSprite != null)
            Destroy(TheCatCoinSprite);

        TheCatCoinSprite = (GameObject)Instantiate(ObjCatCoinSprite);

        TheCatCoinSprite.transform.parent = CatAnim.GetBoneTransform("run");
        TheCatCoinSprite.transform.localPosition = new Vector3(0, 0, -10);

        Destroy(TheCatCoinSprite, 0.8f);
    }


    /// <summary>
    /// Cancelling every pending CatMoe ends the idle loop; only PlayCatMoeAnim starts it again.
    /// </summary>
    public void PlayCatPullAnim()
    {
        CatAnim.animation.Stop("moe");
        CatAnim.animation.Play("pull");

        CancelInvoke("CatMoe");
    }

    /// <summary>
    /// Shows the reward list tab and hides the fish gift page; ClickFishGiftbtn applies the
    /// mirrored scales.
    /// </summary>
    void ClickRewordBtn()
    {
        RewardBtn[1].localScale = new Vector3(0, 0, 0);
        RewardBtn[0].localScale = new Vector3(1, 1, 1);
        FishGiftBtn[1].localScale = new Vector3(1, 1, 1);
        FishGiftBtn[0].localScale = new Vector3(0, 0, 0);

        TrRewardList.localScale = new Vector3(1, 1, 1);
        TrBuyFishGift.localScale = new Vector3(0, 0, 0);

    }
    void ClickFishGiftbtn()
    {
        FishGiftBtn[0].localScale = new Vector3(1, 1, 1);
        FishGiftBtn[1].localScale = new Vector3(0, 0, 0);
        RewardBtn[0].localScale = new Vector3(0, 0, 0);
        RewardBtn[1].localScale = new Vector3(1, 1, 1);

        TrRewardList.localScale = new Vector3(0, 0, 0);
        TrBuyFishGift.localScale = new Vector3(1, 1, 1);
    }


    /// <summary>
    /// Expects exchangeItemId and ExchangeBtnNum to be set already by a ClickExchangeItemBtn
    /// handler. Uses the same heartbeat and reconnect path as the draws, resuming in ExchangeEntry.
    /// </summary>
    public void ClickExchangebtn()
    {
        if (CSBtnManager.singleBtnManager.isBtnNotWork == true)
        {
            return;
        }
        CSBtnManager.singleBtnManager.DisableBtn(0.5f);
        Debug.Log(exchangeItemId);
        if (PublicHolder.Instance.GlobalData.client.HeartBeat() == false)
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(ExchangeEntry);
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += new ClientProvider.ClientAssistant.OnConnectStatusChanged(ExchangeEntry);

            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;

            PublicHolder.Instance.GlobalData.client.ClearAllSendPackages();
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            ExchangeEntry(true);
        }
    }

    /// <summary>
    /// Unsubscribes itself, then sends the slot index and item id stored before the click; a failed
    /// reconnect sends nothing.
    /// </summary>
    void ExchangeEntry(bool isSuccess)
    {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(ExchangeEntry);

        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess == true)
        {
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;

            PublicHolder.Instance.NetworkCallback.Callback_ExchangeItemByFish_Event -= new CSNetWorkCallBack.CallbackDelegate(OnExchange);
            PublicHolder.Instance.NetworkCallback.Callback_ExchangeItemByFish_Event += new CSNetWorkCallBack.CallbackDelegate(OnExchange);

            PublicHolder.Instance.GlobalData.Logger(" exchange entry with btn num  " + ExchangeBtnNum + " item id is" + exchangeItemId);
            PublicHolder.Instance.GlobalData.client.ExchangeItemByFish(PublicHolder.Instance.GlobalData.myId, (byte)ExchangeBtnNum, (uint)exchangeItemId, true);
        }
    }





    /// <summary>
    /// Row 0 layout: [0] error code, [1] fish balance, [2] obtained item id, [3] weapon instance,
    /// then four triples from column 4 of (item id, fish cost, remaining count) for slots 1 to 4.
    /// Unlike the draws, the fish balance is applied only on success.
    /// </summary>
    void OnExchange(bool isSuccess, Table tab)
    {
        PublicHolder.Instance.NetworkCallback.Callback_ExchangeItemByFish_Event -= new CSNetWorkCallBack.CallbackDelegate(OnExchange);

        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;



        PublicHolder.Instance.GlobalData.Logger(" on exchange " + isSuccess.ToString() + " tab is " + (tab != null ? tab.ToString() : "null"));

        if (isSuccess == true && tab != null)
        {
            int errcode = -1;
            if (int.TryParse(tab.Value[0][0], out errcode) == false)
            {
                errcode = -1;
            }



            if (errcode == 0)
            {

                PublicHolder.Instance.GlobalData.Bank.ResetFish(tab.Value[0][1]);


                int itemid = 0;
                if (int.TryParse(tab.Value[0][2], out itemid) == false)
                {
                    itemid = 0;
                }

                ulong __weaponInst = 0;
                if (ulong.TryParse(tab.Value[0][3], out __weaponInst) == false)
                {
                    __weaponInst = 0;
                }


                //龙的兑换
                if (itemid == 405)
                {
                    // Checked before the weapon test, so id 405 never reaches the weapon or
                    // treasure branches.
                    PublicHolder.Instance.GlobalData.DragonList[5].Unlock();
                }
                //武器的兑换
                else if (PublicHolder.Instance.GlobalData.IsWeaponIDCorrect(itemid) == true)
                {
                    //增加武器
                    BanUIController.Instance.AddWeapon(__weaponInst, itemid, 1);
                }
                else
                {
                    //兑换的是银币
                    PublicHolder.Instance.GlobalData.Treasure.AddTreasure((TreasureName)itemid, 1);

                }



                if (TheExchangeResult != null)
                    Destroy(TheExchangeResult);

                TheExchangeResult = (GameObject)Instantiate(ObjExchangeResult);
                // The exchange result view is always shown with quantity 1.
                TheExchangeResult.GetComponent<CSLotteryResult>().ShowExchangeReword((uint)itemid, 1, transform, false);

                uint nowitemid = 0;
                uint itemcost = 0;
                uint itemcount = 0;
                // Triple i maps to slot i + 1: i = 0 reads columns 4, 5, 6 and i = 3 reads columns
                // 13, 14, 15. Slot 0 is not refreshed from the response and keeps its earlier
                // data.
                for (int i = 0; i < 4; ++i)
                {
                    if (uint.TryParse(tab.Value[0][i * 3 + 4], out nowitemid) == false)
                    {
                        PublicHolder.Instance.GlobalData.Logger(" item id is not correct");
                        nowitemid = 0;
                    }

                    if (uint.TryParse(tab.Value[0][i * 3 + 5], out itemcost) == false)
                    {
                        PublicHolder.Instance.GlobalData.Logger(" cost fish is not correct");
                        itemcost = 0;
                    }

                    if (uint.TryParse(tab.Value[0][i * 3 + 6], out itemcount) == false)
                    {
                        PublicHolder.Instance.GlobalData.Logger(" left count is not correct");
                        itemcount = 0;
                    }

                    // exchangeItemDataList references the list object taken from the
                    // acknowledgement, so these writes change those entries in place.
                    exchangeItemDataList[i + 1].itemId = nowitemid;
                    exchangeItemDataList[i + 1].curCount = itemcount;

                }

                // Redraws all five slots from the updated list; any slot at zero remaining
                // switches to its disabled button.
                for (int i = 0; i < 5; ++i)
                {
                    ExchangeItem = itemtable.GetRecordByKey(exchangeItemDataList[i].itemId);
                    ItemExchangeCount[i] = (int)exchangeItemDataList[i].curCount;
                    STLeftTimes[i].Text = ItemExchangeCount[i].ToString();

                    if (exchangeItemDataList[i].curCount <= 0)
                    {
                        ExchangeScrollList.ForceUpdate();
                        ExchangeBtnDis[i].localScale = Vector3.one;
                        ExchangeBtnEn[i].localScale = Vector3.zero;
                    }



                    ExchangeRewardList[i].GetComponent<CSExchangeItemList>().SetExchangeItemTextures(ExchangeItem);
                }
                ExchangeScrollList.ForceUpdate();

            }
        }
    }

    /// <summary>
    /// Switches from the pull clip to the run clip 0.8 s after a draw result.
    /// </summary>
    public void PlayCatAnim()
    {
        CatAnim.animation.Stop("pull");
        CatAnim.animation.Play("run");
    }

    /// <summary>
    /// Does nothing unless errCode is 0. On success it adopts the server's item list and hides the
    /// ninja war interface; exactly five items fill the slots, any other count shows error view 6
    /// and destroys this panel.
    /// </summary>
    public void InitRandomExchangeItems(GetRandomExchangeItemsAck _stAck)
    {
        if (_stAck.errCode == 0)
        {
            PublicHolder.Instance.GlobalData.Logger("enter the check random list" + _stAck.items.Count);

            ItemFishCostTable = tableMgr.GetTable<FishConversionTable>();
            exchangeItemDataList = _stAck.items;

            CSBtnManager.singleBtnManager.hideNinjaWarInterface();
            if (exchangeItemDataList.Count == 5)
            {
                for (int i = 0; i < 5; ++i)
                {
                    Debug.Log("exchange item count is" + exchangeItemDataList[i].curCount);
                    Debug.Log("exchange itemid is" + exchangeItemDataList[i].itemId);
                    ItemFishCost = ItemFishCostTable.GetRecordByKey(exchangeItemDataList[i].itemId);

                    ExchangeItem = itemtable.GetRecordByKey(exchangeItemDataList[i].itemId);
                    ItemExchangeCount[i] = (int)exchangeItemDataList[i].curCount;
                    STLeftTimes[i].Text = ItemExchangeCount[i].ToString();

                    // A slot arriving with zero remaining starts disabled.
                    if (exchangeItemDataList[i].curCount <= 0)
                    {
                        ExchangeBtnDis[i].localScale = Vector3.one;
                        ExchangeBtnEn[i].localScale = Vector3.zero;
                    }

                    ExchangeRewardList[i].GetComponent<CSExchangeItemList>().SetExchangeItemTextures(ExchangeItem);
                }
            }
            else
            {
                TheNinjaWarError = (GameObject)Instantiate(ObjNinjaWarError);
                TheNinjaWarError.GetComponent<CsNinjaWarError>().ShowErrorMessage(6);

                if (gameObject != null)
                    Destroy(gameObject);
            }
        }
    }



    /// <summary>
    /// Slot 0 handler: looks up NeedFish for the slot's item and opens the buy prompt when the
    /// balance is short, for example NeedFish 50 with 40 fish; otherwise records item id and slot
    /// and sends the exchange. Slots 1 and 2 below follow the same pattern.
    /// </summary>
    void ClickExchangeItemBtn1()
    {
        ItemFishCost = ItemFishCostTable.GetRecordByKey(exchangeItemDataList[0].itemId);

        if (PublicHolder.Instance.GlobalData.Bank.Fishs < ItemFishCost.NeedFish)
        {
            CSBtnManager.singleBtnManager.ShowBuyCoin(3);

        }
        else
        {
            SetExchangeItemID((int)exchangeItemDataList[0].itemId);
            ExchangeBtnNum = 0;
            ClickExchangebtn();
        }
    }
    void ClickExchangeItemBtn2()
    {
        ItemFishCost = ItemFishCostTable.GetRecordByKey(exchangeItemDataList[1].itemId);

        if (PublicHolder.Instance.GlobalData.Bank.Fishs < ItemFishCost.NeedFish)
        {
            CSBtnManager.singleBtnManager.ShowBuyCoin(3);
        }
        else
        {
            SetExchangeItemID((int)exchangeItemDataList[1].itemId);
            ExchangeBtnNum = 1;
            ClickExchangebtn();
        }
    }

    void ClickExchangeItemBtn3()
    {
        ItemFishCost = ItemFishCostTable.GetRecordByKey(exchangeItemDataList[2].itemId);

        if (PublicHolder.Instance.GlobalData.Bank.Fishs < ItemFishCost.NeedFish)
        {
            CSBtnManager.singleBtnManager.ShowBuyCoin(3);
        }
        else
        {
            SetExchangeItemID((int)exchangeItemDataList[2].itemId);
            ExchangeBtnNum = 2;
            ClickExchangebtn();
        }
    }
    /// <summary>
    /// Slots 3 and 4 additionally require room in the weapon package, like the draws, before the
    /// cost check and again before sending.
    /// </summary>
    void ClickExchangeItemBtn4()
    {
        if (PublicHolder.Instance.GlobalData.list_BanWeaponWithoutMaterial.Count < PublicHolder.Instance.GlobalData.weaponPackageNum)
        {
            ItemFishCost = ItemFishCostTable.GetRecordByKey(exchangeItemDataList[3].itemId);

            if (PublicHolder.Instance.GlobalData.Bank.Fishs < ItemFishCost.NeedFish)
            {
                CSBtnManager.singleBtnManager.ShowBuyCoin(3);

            }
            else
            {
                if (PublicHolder.Instance.GlobalData.list_BanWeaponWithoutMaterial.Count < PublicHolder.Instance.GlobalData.weaponPackageNum)
                {
                    SetExchangeItemID((int)exchangeItemDataList[3].itemId);
                    ExchangeBtnNum = 3;
                    ClickExchangebtn();
                }
                else
                {
                    TheNinjaWarError = (GameObject)Instantiate(ObjNinjaWarError);
                    TheNinjaWarError.GetComponent<CsNinjaWarError>().ShowErrorMessage(5);
                }
            }
        }
        else
        {
            TheNinjaWarError = (GameObject)Instantiate(ObjNinjaWarError);
            TheNinjaWarError.GetComponent<CsNinjaWarError>().ShowErrorMessage(5);
        }
    }



    void ClickExchangeItemBtn5()
    {
        if (PublicHolder.Instance.GlobalData.list_BanWeaponWithoutMaterial.Count < PublicHolder.Instance.GlobalData.weaponPackageNum)
        {
            ItemFishCost = ItemFishCostTable.GetRecordByKey(exchangeItemDataList[4].itemId);

            if (PublicHolder.Instance.GlobalData.Bank.Fishs < ItemFishCost.NeedFish)
            {
                CSBtnManager.singleBtnManager.ShowBuyCoin(3);

            }
            else
            {
                if (PublicHolder.Instance.GlobalData.list_BanWeaponWithoutMaterial.Count < PublicHolder.Instance.GlobalData.weaponPackageNum)
                {
                    SetExchangeItemID((int)exchangeItemDataList[4].itemId);
                    ExchangeBtnNum = 4;
                    ClickExchangebtn();
                }
                else
                {
                    TheNinjaWarError = (GameObject)Instantiate(ObjNinjaWarError);
                    TheNinjaWarError.GetComponent<CsNinjaWarError>().ShowErrorMessage(5);
                }
            }
        }
        else
        {
            TheNinjaWarError = (GameObject)Instantiate(ObjNinjaWarError);
            TheNinjaWarError.GetComponent<CsNinjaWarError>().ShowErrorMessage(5);
        }
    }

    /// <summary>
    /// Gift ids 1 and 2 are the same keys Start used to label bamboo and maple costs and rewards.
    /// </summary>
    void ClickBuyFishGift1()
    {
        SetFishGiftId(1);
        ClickBuyFishGiftbtn();
    }
    void ClickBuyFishGift2()
    {
        SetFishGiftId(2);
        ClickBuyFishGiftbtn();
    }

    /// <summary>
    /// Uses fishGiftId set just before by ClickBuyFishGift1 or 2, and the same heartbeat and
    /// reconnect path as the other requests, resuming in ClickBuyFishGiftbtnEntry.
    /// </summary>
    public void ClickBuyFishGiftbtn()
    {
        if (CSBtnManager.singleBtnManager.isBtnNotWork == true)
        {
            return;
        }

        CSBtnManager.singleBtnManager.DisableBtn(0.5f);
        Debug.Log(fishGiftId);

        if (PublicHolder.Instance.GlobalData.client.HeartBeat() == false)
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(ClickBuyFishGiftbtnEntry);
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += new ClientProvider.ClientAssistant.OnConnectStatusChanged(ClickBuyFishGiftbtnEntry);

            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;



            PublicHolder.Instance.GlobalData.client.ClearAllSendPackages();
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            ClickBuyFishGiftbtnEntry(true);
        }
    }

    /// <summary>
    /// Unsubscribes itself, then subscribes OnClickBuyFishGiftbtn and sends the gift id as a byte;
    /// a failed reconnect sends nothing.
    /// </summary>
    void ClickBuyFishGiftbtnEntry(bool isSuccess)
    {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(ClickBuyFishGiftbtnEntry);

        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess == true)
        {


            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;

            PublicHolder.Instance.NetworkCallback.Callback_BuyFish_Event -= new CSNetWorkCallBack.CallbackDelegate(OnClickBuyFishGiftbtn);
            PublicHolder.Instance.NetworkCallback.Callback_BuyFish_Event += new CSNetWorkCallBack.CallbackDelegate(OnClickBuyFishGiftbtn);


            PublicHolder.Instance.GlobalData.client.BuyFish(PublicHolder.Instance.GlobalData.myId, (byte)fishGiftId, true);
        }
    }

    /// <summary>
    /// Row 0 layout: [0] error code, [1] jade balance, [2] fish balance, [3] fish bought. The error
    /// code starts at -10 and can only become 0 inside the branch where tab is non-null, so the
    /// result view below is reached only with a response.
    /// </summary>
    void OnClickBuyFishGiftbtn(bool isSuccess, Table tab)
    {
        PublicHolder.Instance.NetworkCallback.Callback_BuyFish_Event -= new CSNetWorkCallBack.CallbackDelegate(OnClickBuyFishGiftbtn);

        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;


        int errcode = -10;
        if (isSuccess == true && tab != null)
        {
            if (int.TryParse(tab.Value[0][0], out errcode) == false)
            {
                errcode = -10;
            }

            // Balances are applied only when the row has at least four fields, whatever the error
            // code.
            if (tab.FieldCount >= 4)
            {
                PublicHolder.Instance.GlobalData.Bank.ResetJade(tab.Value[0][1], true);
                PublicHolder.Instance.GlobalData.Bank.ResetFish(tab.Value[0][2]);
            }
        }

        if (errcode == 0)
        {
            if (TheExchangeResult != null)
                Destroy(TheExchangeResult);

            TheExchangeResult = (GameObject)Instantiate(ObjExchangeResult);
            uint buycount = 0;
            // An unparsable count shows the result view with 0 bought.
            if (uint.TryParse(tab.Value[0][3], out buycount) == false)
            {
                buycount = 0;
            }


            TheExchangeResult.GetComponent<CSLotteryResult>().ShowExchangeReword(4, buycount, transform, false);
        }
    }


    /// <summary>
    /// Brings the cat in front of the result view shown by ShowLotteryResult.
    /// </summary>
    public void ChangeCatForward()
    {
        TrCatAnim.localPosition = new Vector3(TrCatAnim.localPosition.x, TrCatAnim.localPosition.y, -45f);
    }

    /// <summary>
    /// Public counterpart that refreshes the exchange list and returns the cat to z -1.
    /// </summary>
    public void ChangeCatBack()
    {
        ExchangeScrollList.ForceUpdate();

        TrCatAnim.localPosition = new Vector3(TrCatAnim.localPosition.x, TrCatAnim.localPosition.y, -1f);
    }

    /// <summary>
    /// Called through the bank notify; the label is read 0.1 s later instead of inside the
    /// notification.
    /// </summary>
    public void UpdateFishNum()
    {
        Invoke("RealUpdateFishNum", 0.1f);

    }

    void RealUpdateFishNum()
    {
        PublicHolder.Instance.GlobalData.Logger("updatefishnum");
        MyFishCount.Text = PublicHolder.Instance.GlobalData.Bank.Fishs.ToString();
    }

    void SetExchangeItemID(int _exitemId)
    {
        exchangeItemId = _exitemId;
    }

    void SetFishGiftId(int _fishGiftId)
    {
        fishGiftId = _fishGiftId;
    }

    /// <summary>
    /// Respects the button lock, then hands the gift purchase view to the button manager.
    /// </summary>
    public void ClickBuyFishBtn()
    {
        if (CSBtnManager.singleBtnManager.isBtnNotWork == true)
            return;

        CSBtnManager.singleBtnManager.ShowBuyFishGift();
    }

    /// <summary>
    /// First idle clip plays after 2 s; CatMoe then reschedules itself every 5 s until
    /// PlayCatPullAnim cancels it.
    /// </summary>
    public void PlayCatMoeAnim()
    {
        Invoke("CatMoe", 2f);
    }

    void CatMoe()
    {
        CatAnim.animation.Play("moe");
        Invoke("CatMoe", 5f);

    }

    /// <summary>
    /// Removes the draw and exchange subscriptions from the long-lived network callback object so
    /// its events no longer reach this destroyed component.
    /// </summary>
    void OnDestroy()
    {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(BeforeLotteryEntry);
        PublicHolder.Instance.NetworkCallback.Callback_GoodLuckWithFish_Event -= new CSNetWorkCallBack.CallbackDelegate(OnLotteryEntry);

        PublicHolder.Instance.NetworkCallback.Callback_GoodLuckMultiplyTenWithFish_Event -= new CSNetWorkCallBack.CallbackDelegate(On10LotteryEntry);
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(ExchangeEntry);
        PublicHolder.Instance.NetworkCallback.Callback_ExchangeItemByFish_Event -= new CSNetWorkCallBack.CallbackDelegate(OnExchange);
    }
}
