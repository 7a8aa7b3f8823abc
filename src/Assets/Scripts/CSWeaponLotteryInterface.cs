/*
 * Drives the weapon lottery screen: it reads draw prices from WeaponLotteryCostTable, shows
 * whether a silver key, a gold key, coins or jades pay for each draw, sends the chosen draw to the
 * server and turns the reply into WeaponItemData for the result panel. A click handler checks bag
 * room and balance, stores the draw kind in WeaponLotteryModel, and ClickWeaponLottery sends the
 * matching request either at once or after the network status event when the heartbeat fails. Each
 * reply handler unsubscribes itself, resets bank and key counts from the reply row, toggles the
 * once-more widgets and shows either the hammer reward or the result panel. A separate request
 * fetches the guaranteed five-star deadline, which Update counts down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ClientProvider;
using TABLE = DataFormat.Table;
using MobileClient;
using GameProto;

public class CSWeaponLotteryInterface : MonoBehaviour {

    public Vector3              vPosOnCamera;
    /// <summary>
    /// Selects the draw kind: 1 is a single coin draw, 2 a single jade draw and 3 a ten-draw with
    /// jades. ClickWeaponLotteryEntry, showBtn and ClickOnceMoreBtn all branch on it, and it is
    /// passed to the result panel.
    /// </summary>
    private int                 WeaponLotteryModel;
    public Transform            TrWeaponLotteryResult;

    public SpriteText CoinFree;
    /// <summary>
    /// Price labels in the order coin draw, single jade draw, ten jade draw; Start and the coin
    /// reply write them, so the array needs at least three entries.
    /// </summary>
    public CCNumericSprite[]     LotteryCosts;
    public Transform            BtnConFirm;

    // once more weapon lottery
    public Transform            BtnOncemore;
    public PackedSprite         CoinJadeOnceMore;
    public CCNumericSprite      OnceMoreCost;

    public Transform            HammerReward;
    public CSReuseablePicture   HammerPic;
    public CSReuseablePicture   HammerName;
    public CCNumericSprite      HammerNum;

    public GameObject           ObjNinjaWarError;
    GameObject                  TheNinjaWarError;

    private TableManager        tableMgr;
    private WeaponLotteryCostTable Weaponcosttable;
    private ItemTable           itemtable;
    private WeaponLotteryCost    WeaponCoinCost;
    private WeaponLotteryCost    WeaponJadeCost1;
    private WeaponLotteryCost    WeaponJadeCost10;
    private Item                HammerItem;

    // 幸运钥匙
    public Transform TrCoinBuy;                 // 普通金币购买
    public Transform TrSliverKeyBuy;            // 购买后的普通钥匙
    public Transform TrJadeBuy1;                // 充值玉的通用钥匙
    public Transform TrGoldKeyBuy1;             // 充值玉的黄金钥匙
    public SpriteText STMySliverKey;            // 我拥有的白银钥匙    
    public SpriteText STMyGoldKey;              // 我拥有的黄金钥匙
    private bool isSliverKeyBuy;                // 判断白银钥匙是否是购买

    public Transform TrOnceMoreSliverKey;       // 再抽一次的白银钥匙   
    public Transform TrOnceMoreGoldKey;         // 再抽一次的黄金钥匙
    public Transform TrJadeCoinBuy ;            // 再抽一次的金币购买
    public SpriteText STOMSliverKey;
    public SpriteText STOMGoldKey;

    private bool isGoldKeyBuy;

    public CSReuseablePicture SliverKey;
    public CSReuseablePicture GoldKey;
    public CSReuseablePicture OnceMoreSliverKey;
    public CSReuseablePicture OnceMoreGoldKey;
    /// <summary>
    /// Badge counters: entry 0 shows silver keys and entry 1 gold keys, both refreshed by
    /// RefreshKeyCount.
    /// </summary>
    public CCTipsHint[] STKeyCount;

    public GameObject ObjBanAllWeapon;

    public string sPrefix5StarWeaponOpen;
    public Transform Tr10Lottery5StarWeaponOpen;
    public SpriteText ST5StarWeaponCD;
    /// <summary>
    /// True while the guaranteed five-star countdown is visible; Update only touches the countdown
    /// label while it is set.
    /// </summary>
    private bool is5StarWeaponOpenCD;
    /// <summary>
    /// Results built by a reply handler and handed to CSWeaponLotteryResult; each successful reply
    /// clears it first, so it holds one entry after a single draw and ten after a ten-draw.
    /// </summary>
    private List<WeaponItemData> weaponList = new List<WeaponItemData>();

    void Awake()
    {
        // Awake loads the cost records so that Start can write them into LotteryCosts. The coin
        // price row is keyed by the current WeaponLotteryCount, while both jade rows use key 1.
        tableMgr = SystemEnv.GetInstance().GetManager<TableManager>();    
        Weaponcosttable = tableMgr.GetTable<WeaponLotteryCostTable>();
        itemtable = tableMgr.GetTable<ItemTable>();
        PublicHolder.Instance.GlobalData.Logger("the weapon lottery count is" + PublicHolder.Instance.GlobalData.WeaponLotteryCount);
        WeaponCoinCost = Weaponcosttable.GetRecordByKey(1, PublicHolder.Instance.GlobalData.WeaponLotteryCount);
        WeaponJadeCost1 = Weaponcosttable.GetRecordByKey(2, 1);
        WeaponJadeCost10 = Weaponcosttable.GetRecordByKey(3, 1);
    }


	// Use this for initialization
	void Start () 
    {
        // Parenting to the main camera and setting the local position keeps the panel at
        // vPosOnCamera in front of that camera.
        transform.parent = Camera.mainCamera.transform;
        transform.localPosition = vPosOnCamera;

        #region new weapon lottery modification, to read cost from tables
        LotteryCosts[0].Text = WeaponCoinCost.Cost.ToString();
        LotteryCosts[1].Text = WeaponJadeCost1.Cost.ToString();
        LotteryCosts[2].Text = WeaponJadeCost10.Cost.ToString();

        SliverKey.DoAnim((int)TreasureName.Key_Silver);
        GoldKey.DoAnim((int)TreasureName.Key_Gold);

        OnceMoreSliverKey.DoAnim((int)TreasureName.Key_Silver);
        OnceMoreGoldKey.DoAnim((int)TreasureName.Key_Gold);


        // A scale of zero hides a widget and a scale of one shows it: when the player owns silver
        // keys, the key button with its count replaces the coin price button, and the same swap is
        // made below for gold keys against the single jade button.
        if (PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Key_Silver) > 0)
        {
            // 是否有白银钥匙可以购买
            TrCoinBuy.localScale = Vector3.zero;
            TrSliverKeyBuy.localScale = Vector3.one;
            STMySliverKey.Text = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Key_Silver).ToString();
        }
        else
        {
            TrCoinBuy.localScale = Vector3.one;
            TrSliverKeyBuy.localScale = Vector3.zero;
           
        }

        if (PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Key_Gold) > 0)
        {
            // 是否有黄金钥匙可以购买
            TrJadeBuy1.localScale = Vector3.zero;
            TrGoldKeyBuy1.localScale = Vector3.one;
            STMyGoldKey.Text = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Key_Gold).ToString();
        }
        else
        {
            TrJadeBuy1.localScale = Vector3.one;
            TrGoldKeyBuy1.localScale = Vector3.zero;
        }
        RefreshKeyCount();
        #endregion



        // 获取必中武器时间
        if ((PublicHolder.Instance.GlobalData.client.HeartBeat() == false))
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnGet5StarWeaponTime;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnGet5StarWeaponTime;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.client.ClearAllSendPackages();
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            OnGet5StarWeaponTime(true);
        }
	}

    private void OnGet5StarWeaponTime(bool isSuccess)
    {
        // The handler unsubscribes itself first so that one status change triggers one request; on
        // failure no deadline is fetched and the countdown keeps its current state.
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnGet5StarWeaponTime;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess == true)
        {
            PublicHolder.Instance.NetworkCallback.Callback_GetGoodLuckStatus_Event -= OnGoodLuckStatus;
            PublicHolder.Instance.NetworkCallback.Callback_GetGoodLuckStatus_Event += OnGoodLuckStatus;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.client.GetGoodLuckStatus(PublicHolder.Instance.GlobalData.myId, true);
        }
    }

    private void OnGoodLuckStatus(bool isSuccess, DataFormat.Table tab)
    {
        PublicHolder.Instance.NetworkCallback.Callback_GetGoodLuckStatus_Event -= OnGoodLuckStatus;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        // Column 0 of the first row holds the remaining seconds. A positive value such as 3600
        // sets the deadline one hour from now. Zero or an unparsable value leaves the stored
        // deadline unchanged. A failed or empty reply sets it to now, so the countdown is hidden.
        if (isSuccess == true && tab != null && tab.Value != null && 0 < tab.Value.Count)
        {
            int timeVal = 0;
            if (int.TryParse(tab.Value[0][0], out timeVal) == false)
            {
                timeVal = 0;
            }
            if (0 < timeVal)
            {
                PublicHolder.Instance.GlobalData.Certainly5StarWeaponTime = DateTime.Now.AddSeconds(timeVal);
            }
        }
        else
        {
            PublicHolder.Instance.GlobalData.Certainly5StarWeaponTime = DateTime.Now;
        }

        Show5StarWeaponTime();
    }

    private void Show5StarWeaponTime()
    {
        // The ten-draw countdown is shown only while the deadline lies in the future.
        if (PublicHolder.Instance.GlobalData.Certainly5StarWeaponTime > DateTime.Now)
        {
            is5StarWeaponOpenCD = true;
            Tr10Lottery5StarWeaponOpen.gameObject.SetActive(true);
        }
        else
        {
            is5StarWeaponOpenCD = false;
            Tr10Lottery5StarWeaponOpen.gameObject.SetActive(false);
        }
    }


	// Update is called once per frame
	void Update () 
    {
        // The label is refreshed every 30th frame rather than every frame. The countdown is hidden
        // once the deadline passes or GetTimeLeftBySpan returns an empty string.
        if (is5StarWeaponOpenCD == true && (Time.frameCount % 30 == 0))
        {
            if (PublicHolder.Instance.GlobalData.Certainly5StarWeaponTime > DateTime.Now)
            {
                string timeStr = PublicHolder.Instance.GlobalData.GetTimeLeftBySpan(PublicHolder.Instance.GlobalData.Certainly5StarWeaponTime - DateTime.Now);
                if (string.IsNullOrEmpty(timeStr) == false)
                {
                    ST5StarWeaponCD.Text = sPrefix5StarWeaponOpen + timeStr;
                }
                else
                {
                    is5StarWeaponOpenCD = false;
                    Tr10Lottery5StarWeaponOpen.gameObject.SetActive(false);
                }
            }
            else
            {
                is5StarWeaponOpenCD = false;
                Tr10Lottery5StarWeaponOpen.gameObject.SetActive(false);
            }
        }
	}

    // 刷新界面上钥匙的数量
    private void RefreshKeyCount()
    {
        STKeyCount[0].HintBadgeNum = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Key_Silver);
        STKeyCount[1].HintBadgeNum = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Key_Gold);
    }

    void ClickCoinLottery()
    {
        // The draw is refused once the banned-weapon list has reached weaponPackageNum. Otherwise
        // a silver key pays first; without one, the coin price is reloaded for the current count.
        if (PublicHolder.Instance.GlobalData.list_BanWeaponWithoutMaterial.Count < PublicHolder.Instance.GlobalData.weaponPackageNum)
        {
            if (PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Key_Silver) > 0)
            {
                SetWeaponLotteryModel(1);
                ClickWeaponLottery();
                // isSliverKeyBuy tells OnGoodLuckWithCoin whether a key paid for the draw, in
                // which case the coin price does not step up.
                isSliverKeyBuy = true;
            }
            else
            {
                WeaponCoinCost = Weaponcosttable.GetRecordByKey(1, PublicHolder.Instance.GlobalData.WeaponLotteryCount);
                // The price goes through long to ulong to be compared with the coin balance; too
                // few coins opens the buy dialog instead of drawing.
                if ((ulong)(long)WeaponCoinCost.Cost > PublicHolder.Instance.GlobalData.Bank.Coins)
                {
                    CSBtnManager.singleBtnManager.ShowBuyCoin(1);
                }
                else
                {
                    SetWeaponLotteryModel(1);
                    ClickWeaponLottery();
                    isSliverKeyBuy = false;
                }
            }
        }
        else
        {
            // Without room, an error popup is created from ObjNinjaWarError instead of drawing.
            TheNinjaWarError = (GameObject)Instantiate(ObjNinjaWarError);
            TheNinjaWarError.GetComponent<CsNinjaWarError>().ShowErrorMessage(5);
        }
    }

    void ClickJadeLottery1()
    {
        // This runs the same checks as the coin draw, except that a gold key or the single jade
        // price pays and the jade balance is compared.
        if (PublicHolder.Instance.GlobalData.list_BanWeaponWithoutMaterial.Count < PublicHolder.Instance.GlobalData.weaponPackageNum)
        {
            if (PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Key_Gold) > 0)
            {
                SetWeaponLotteryModel(2);
                ClickWeaponLottery();
                isGoldKeyBuy = true;
            }
            else
            {
                if ((ulong)(long)WeaponJadeCost1.Cost > PublicHolder.Instance.GlobalData.Bank.Jades)
                {
                    CSBtnManager.singleBtnManager.ShowBuyCoin(0);
                }
                else
                {
                    SetWeaponLotteryModel(2);
                    ClickWeaponLottery();
                    isGoldKeyBuy = false;
                }
            }
        }
        else
        {
            TheNinjaWarError = (GameObject)Instantiate(ObjNinjaWarError);
            TheNinjaWarError.GetComponent<CsNinjaWarError>().ShowErrorMessage(5);
        }
    }

    void ClickJadeLottery10()
    {
        // Ten draws need room for ten items: with weaponPackageNum 50, a count of 40 passes and 41
        // is refused.
        if (PublicHolder.Instance.GlobalData.list_BanWeaponWithoutMaterial.Count <= PublicHolder.Instance.GlobalData.weaponPackageNum - 10)
        {
            if (PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Key_Gold) > 0)
            {
                SetWeaponLotteryModel(3);
                ClickWeaponLottery();
                isGoldKeyBuy = true;
            }
            else
            {
                if ((ulong)(long)WeaponJadeCost10.Cost > PublicHolder.Instance.GlobalData.Bank.Jades)
                {
                    CSBtnManager.singleBtnManager.ShowBuyCoin(0);
                }
                else
                {
                    SetWeaponLotteryModel(3);
                    ClickWeaponLottery();
                    isGoldKeyBuy = false;
                }
            }
        }
        else
        {
            TheNinjaWarError = (GameObject)Instantiate(ObjNinjaWarError);
            TheNinjaWarError.GetComponent<CsNinjaWarError>().ShowErrorMessage(5);
        }
    }


    void ClickWeaponLottery()
    {
        // The request for WeaponLotteryModel is sent now when the heartbeat succeeds, and
        // otherwise after the next network status change through ClickWeaponLotteryEntry.
        if ((PublicHolder.Instance.GlobalData.client.HeartBeat() == false))
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= ClickWeaponLotteryEntry;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += ClickWeaponLotteryEntry;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.client.ClearAllSendPackages();
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            ClickWeaponLotteryEntry(true);
        }
    }

    void ClickWeaponLotteryEntry(bool isSuccess)
    {
        // The wait circle shown while reconnecting is hidden and then shown again for the draw
        // request. Each case subscribes its own reply handler once before sending. Nothing is sent
        // when the status change reports failure.
        PublicHolder.Instance.GlobalData.isNeedReadSystemActivity = true;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= ClickWeaponLotteryEntry;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess == true)
        {
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            switch (WeaponLotteryModel)
            {
                case 1:
                    PublicHolder.Instance.NetworkCallback.Callback_GoodLuckWithCoin_Event -= OnGoodLuckWithCoin;
                    PublicHolder.Instance.NetworkCallback.Callback_GoodLuckWithCoin_Event += OnGoodLuckWithCoin;
                    PublicHolder.Instance.GlobalData.client.GoodLuckWithCoin(PublicHolder.Instance.GlobalData.myId, true);
                    break;
                case 2:
                    PublicHolder.Instance.NetworkCallback.Callback_GoodLuckWithJade_Event -= OnGookLuckWithJade;
                    PublicHolder.Instance.NetworkCallback.Callback_GoodLuckWithJade_Event += OnGookLuckWithJade;
                    PublicHolder.Instance.GlobalData.client.GoodLuckWithJade(PublicHolder.Instance.GlobalData.myId, true);
                    break;
                case 3:
                    PublicHolder.Instance.NetworkCallback.Callback_GoodLuckMultiplyTenWithJade_Event -= OnGookLuckMultiplyTenWithJade;
                    PublicHolder.Instance.NetworkCallback.Callback_GoodLuckMultiplyTenWithJade_Event += OnGookLuckMultiplyTenWithJade;
                    PublicHolder.Instance.GlobalData.client.GoodLuckMultiplyTenWithJade(PublicHolder.Instance.GlobalData.myId, true);
                    break;
                default:
                    // Any other mode sends no request and is only logged.
                    PublicHolder.Instance.GlobalData.Logger(" exception with click weapon lottery entry " + WeaponLotteryModel.ToString());
                    break;
            }
            Debug.Log("the sent weapon lottery model is " + WeaponLotteryModel);
        }
        
    }

    private void OnGoodLuckWithCoin(bool isSuccess, TABLE tab)
    {
        PublicHolder.Instance.GlobalData.Logger(" On good luck wich coin back " + isSuccess.ToString() + tab);

        PublicHolder.Instance.NetworkCallback.Callback_GoodLuckWithCoin_Event -= OnGoodLuckWithCoin;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;

        // Coin reply row 0 has these columns: 0 is the error code, 1 the coin balance, 2 the
        // silver key count, 3 the item config id, 4 the level or amount, and 5 the instance id.
        // Unparsable numbers fall back to a default.
        if (isSuccess == true && tab != null)
        {
            hideBtn();
            int errorCode = -1;
            if (int.TryParse(tab.Value[0][0], out errorCode) == false)
            {
                errorCode = -1;
            }
            if (errorCode == 0)
            {
                weaponList.Clear();
                // Only a paid coin draw moves the price up one step, capped at 4: a count of 3
                // becomes 4 and 4 stays 4, so the label then shows the record for key (1, 4).
                if (isSliverKeyBuy == false)
                {
                    PublicHolder.Instance.GlobalData.WeaponLotteryCount++;
                    if (PublicHolder.Instance.GlobalData.WeaponLotteryCount > 4)
                    {
                        PublicHolder.Instance.GlobalData.WeaponLotteryCount = 4;
                    }
                    WeaponCoinCost = Weaponcosttable.GetRecordByKey(1, PublicHolder.Instance.GlobalData.WeaponLotteryCount);
                    LotteryCosts[0].Text = WeaponCoinCost.Cost.ToString();
                }
                
                // Balances are taken from the server strings rather than subtracted locally.
                PublicHolder.Instance.GlobalData.Bank.ResetCoin(tab.Value[0][1], true);
                PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Key_Silver, tab.Value[0][2]);
                // With silver keys left, the once-more area offers the key and the main screen
                // shows the new count; with none, both screens fall back to the coin buttons.
                if (PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Key_Silver) > 0)
                {
                    TrJadeCoinBuy.localScale = Vector3.zero;
                    TrOnceMoreSliverKey.localScale = Vector3.one;
                    TrOnceMoreGoldKey.localScale = Vector3.zero;
                    STOMSliverKey.Text = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Key_Silver).ToString();

                    STMySliverKey.Text = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Key_Silver).ToString();
                }
                else
                {
                    TrOnceMoreSliverKey.localScale = Vector3.zero;
                    TrJadeCoinBuy.localScale = Vector3.one;
                    TrOnceMoreGoldKey.localScale = Vector3.zero;

                    TrCoinBuy.localScale = Vector3.one;
                    TrSliverKeyBuy.localScale = Vector3.zero;
                }

                WeaponItemData weaponData = new WeaponItemData();
                uint cfgid = 0;
                if (uint.TryParse(tab.Value[0][3], out cfgid) == false)
                {
                    cfgid = 0;
                }

                uint weaponLevel = 0;
                if (uint.TryParse(tab.Value[0][4], out weaponLevel) == false)
                {
                    weaponLevel = 0;
                }

                ulong instid = 0;
                if (ulong.TryParse(tab.Value[0][5], out instid) == false)
                {
                    instid = 0;
                }

                weaponData.cfgId = cfgid;
                // For a valid weapon id, column 4 is the level and column 5 the instance. For any
                // other item, column 4 is stored as Count, so a non-weapon with 3 in column 4
                // yields Count 3 and no instance.
                if (PublicHolder.Instance.GlobalData.IsWeaponIDCorrect((int)cfgid) == true)
                {
                    weaponData.InstId = instid;
                    weaponData.level = weaponLevel;
                }
                else
                {
                    weaponData.Count = weaponLevel;
                }
                weaponList.Add(weaponData);

                // The result panel and the badge refresh both happen only when the error code is
                // 0.
                showWeaponLotteryResult();

                RefreshKeyCount();
            }
            else
            {
                PublicHolder.Instance.GlobalData.Logger(" exception on good luck with coin " + errorCode.ToString());
            }
        }
    }

    private void OnGookLuckWithJade(bool isSuccess, TABLE tab)
    {
        PublicHolder.Instance.GlobalData.Logger(" On good luck wich Jade back " + isSuccess.ToString() + tab);
        PublicHolder.Instance.NetworkCallback.Callback_GoodLuckWithJade_Event -= OnGookLuckWithJade;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        // Jade reply columns: 1 is the jade balance, 2 the gold key count, and 3 a bonus item id
        // with its amount in 4. Columns 5, 6 and 7 fill the drawn entry's cfgId, level and InstId
        // in that order.
        if (isSuccess == true && tab != null)
        {
            hideBtn();
            int errorCode = -1;
            if (int.TryParse(tab.Value[0][0], out errorCode) == false)
            {
                errorCode = -1;
            }
            if (errorCode == 0)
            {
                weaponList.Clear();
                PublicHolder.Instance.GlobalData.Bank.ResetJade(tab.Value[0][1], true);
                PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Key_Gold, tab.Value[0][2]);

                // With gold keys left, the once-more widget switches to the gold key; otherwise
                // the jade buttons return on both screens.
                if (PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Key_Gold) > 0)
                {
                    TrJadeCoinBuy.localScale = Vector3.zero;
                    TrOnceMoreSliverKey.localScale = Vector3.zero;
                    TrOnceMoreGoldKey.localScale = Vector3.one;
                    STOMGoldKey.Text = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Key_Gold).ToString();


                    STMyGoldKey.Text = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Key_Gold).ToString();
                }
                else
                {
                    TrOnceMoreGoldKey.localScale = Vector3.zero;
                    TrOnceMoreSliverKey.localScale = Vector3.zero;
                    TrJadeCoinBuy.localScale = Vector3.one;

                    TrJadeBuy1.localScale = Vector3.one;
                    TrGoldKeyBuy1.localScale = Vector3.zero;
                }

                WeaponItemData weaponData = new WeaponItemData();
                uint cfgid = 0;
                if (uint.TryParse(tab.Value[0][3], out cfgid) == false)
                {
                    cfgid = 0;
                }

                uint weaponLevel = 0;
                if (uint.TryParse(tab.Value[0][5], out weaponLevel) == false)
                {
                    weaponLevel = 0;
                }

                uint weaponStarLevel = 0;
                if (uint.TryParse(tab.Value[0][6], out weaponStarLevel) == false)
                {
                    weaponStarLevel = 0;
                }

                ulong instid = 0;
                if (ulong.TryParse(tab.Value[0][7], out instid) == false)
                {
                    instid = 0;
                }
                weaponData.cfgId = weaponLevel;
                weaponData.level = weaponStarLevel;
                weaponData.InstId = instid;
               
                weaponList.Add(weaponData);

                // A nonzero bonus id stores its amount in Treasure under that id and shows the
                // hammer panel with the item's picture and name. The result panel then waits for
                // ClickHammerAcceptBtn.
                if (cfgid > 0)
                {
                    PublicHolder.Instance.GlobalData.Treasure.Reset((TreasureName)(int)cfgid, tab.Value[0][4]);
                    HammerItem = itemtable.GetRecordByKey(cfgid);
                    HammerPic.DoAnim(HammerItem.PictrueID);
                    HammerName.DoAnim(HammerItem.NamePictrue);
                    HammerNum.Text = "X1";
                    HammerReward.gameObject.SetActive(true);
                }
                else
                {
                    showWeaponLotteryResult();
                }
            }
            // Unlike in the coin reply, the badges are refreshed here even when the error code is
            // nonzero.
            RefreshKeyCount();
        }
    }

    private void OnGookLuckMultiplyTenWithJade(bool isSuccess, TABLE tab)
    {
        PublicHolder.Instance.NetworkCallback.Callback_GoodLuckMultiplyTenWithJade_Event -= OnGookLuckMultiplyTenWithJade;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        // The ten-draw reply shares columns 0 to 4 with the single jade draw, and the ten results
        // follow in triples.
        if (isSuccess == true && tab != null)
        {
            hideBtn();

            int errorCode = -1;
            if (int.TryParse(tab.Value[0][0], out errorCode) == false)
            {
                errorCode = -1;
            }

            if (errorCode == 0)
            {
                weaponList.Clear();
                PublicHolder.Instance.GlobalData.Bank.ResetJade(tab.Value[0][1], true);


                PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Key_Gold, tab.Value[0][2]);
                if (PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Key_Gold) > 0)
                {
                    STMyGoldKey.Text = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Key_Gold).ToString();
                }
                else
                {
                    TrJadeBuy1.localScale = Vector3.one;
                    TrGoldKeyBuy1.localScale = Vector3.zero;
                }
                RefreshKeyCount();

                // Unlike after a single draw, the once-more area always shows the jade price after
                // a ten-draw, whatever keys remain.
                TrOnceMoreGoldKey.localScale = Vector3.zero;
                TrOnceMoreSliverKey.localScale = Vector3.zero;
                TrJadeCoinBuy.localScale = Vector3.one;
                uint cfgid = 0;
                if (uint.TryParse(tab.Value[0][3], out cfgid) == false)
                {
                    cfgid = 0;
                }

                uint weaponCfgid = 0;
                uint weaponLevel = 0;
                ulong instid = 0;
                // Entry i reads columns 3i+5, 3i+6 and 3i+7, so i = 0 uses 5 to 7 and i = 9 uses
                // 32 to 34; the row must have at least 35 columns.
                for (int i = 0; i < 10; i++)
                {
                    WeaponItemData weaponData = new WeaponItemData();
                    if (uint.TryParse(tab.Value[0][3 * i + 5], out weaponCfgid) == false)
                    {
                        weaponCfgid = 0;
                    }

                    if (uint.TryParse(tab.Value[0][3 * i + 6], out weaponLevel) == false)
                    {
                        weaponLevel = 0;
                    }
                    if (ulong.TryParse(tab.Value[0][3 * i + 7], out instid) == false)
                    {
                        instid = 0;
                    }

                    weaponData.cfgId = weaponCfgid;
                    weaponData.level = weaponLevel;
                    weaponData.InstId = instid;
                    weaponList.Add(weaponData);
                }

                // As in the single jade reply, a bonus item shows the hammer panel first, and the
                // results wait for its accept button.
                if (cfgid > 0)
                {
                    PublicHolder.Instance.GlobalData.Treasure.Reset((TreasureName)(int)cfgid, tab.Value[0][4]);
                    HammerItem = itemtable.GetRecordByKey(cfgid);
                    HammerPic.DoAnim(HammerItem.PictrueID);
                    HammerName.DoAnim(HammerItem.NamePictrue);
                    HammerNum.Text = "X1";
                    HammerReward.gameObject.SetActive(true);
                }
                else
                {
                    showWeaponLotteryResult();
                }
            }
        }
    }

    void OnClickWeaponLottery(bool isSuccess, TABLE tab)
    {
        Debug.LogWarning(System.DateTime.Now.Millisecond);
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
    }

    void showWeaponLotteryResult()
    {
        TrWeaponLotteryResult.gameObject.SetActive(true);
        // The mode is passed along so the result panel knows which draw produced the list.
        TrWeaponLotteryResult.GetComponent<CSWeaponLotteryResult>().ShowWeaponLotteryItem(weaponList, (uint)WeaponLotteryModel);
    }

    void ClickHammerAcceptBtn()
    {
        // Closing the hammer panel is what releases the results that a bonus reward held back.
        HammerReward.gameObject.SetActive(false);
        showWeaponLotteryResult();
    }

    public void SetWeaponLotteryModel(int _model)
    {
        WeaponLotteryModel = _model;
    }

    /// <summary>
    /// Re-enables the buttons hidden by hideBtn and prices the once-more button for the last mode.
    /// Mode 1 gets sprite frame 0 with the coin price; other modes get frame 1 with the single or
    /// ten jade price, and any mode other than 1 or 2 is priced as a ten-draw.
    /// </summary>
    public void showBtn()
    {
        BtnConFirm.gameObject.SetActive(true);
        BtnOncemore.gameObject.SetActive(true);
        CoinJadeOnceMore.gameObject.SetActive(true);
        OnceMoreCost.gameObject.SetActive(true);
        if (WeaponLotteryModel == 1)
        {
            CoinJadeOnceMore.DoAnim(0);
            OnceMoreCost.Text = WeaponCoinCost.Cost.ToString();
        }
        else if (WeaponLotteryModel == 2)
        {
            CoinJadeOnceMore.DoAnim(1);
            OnceMoreCost.Text = WeaponJadeCost1.Cost.ToString();
        }
        else
        {
            CoinJadeOnceMore.DoAnim(1);
            OnceMoreCost.Text = WeaponJadeCost10.Cost.ToString();
        }
    }

    private void hideBtn()
    {
        BtnConFirm.gameObject.SetActive(false);
        BtnOncemore.gameObject.SetActive(false);
        CoinJadeOnceMore.gameObject.SetActive(false);
        OnceMoreCost.gameObject.SetActive(false);
    }
    /// <summary>
    /// Repeats the last draw through the same click handler, so the bag, key and balance checks run
    /// again; modes other than 1 and 2 repeat the ten-draw.
    /// </summary>
    public void ClickOnceMoreBtn()
    {
        if (WeaponLotteryModel == 1)
        {
            ClickCoinLottery();
        }
        else if (WeaponLotteryModel == 2)
        {
            ClickJadeLottery1();
        }
        else
        {
            ClickJadeLottery10();
        }
    }

    void ClickCloseLottery()
    {
        BanUIController.Instance.DestroyLotteryView();
    }


    void ClickAllWeapon()
    {
        // The all-weapons view gets this transform as TrParent, and this panel is deactivated, not
        // destroyed, while it is open.
        GameObject objBanAllWeapon = (GameObject)Instantiate(ObjBanAllWeapon);
        objBanAllWeapon.GetComponent<BanAllWeapon>().TrParent = transform;
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Removes every handler this component can add to the shared NetworkCallback, so no pending
    /// reply reaches a destroyed panel.
    /// </summary>
    void OnDestroy()
    {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= ClickWeaponLotteryEntry;
        PublicHolder.Instance.NetworkCallback.Callback_GoodLuckWithCoin_Event -= OnGoodLuckWithCoin;
        PublicHolder.Instance.NetworkCallback.Callback_GoodLuckWithJade_Event -= OnGookLuckWithJade;
        PublicHolder.Instance.NetworkCallback.Callback_GoodLuckMultiplyTenWithJade_Event -= OnGookLuckMultiplyTenWithJade;

        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnGet5StarWeaponTime;
        PublicHolder.Instance.NetworkCallback.Callback_GetGoodLuckStatus_Event -= OnGoodLuckStatus;
    }
}
