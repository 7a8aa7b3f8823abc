using System;

/// Activity kind of an ActivityUnit (the server sends 0..10). Only the names the code uses; the numbers are not fixed by the code
/// (1 = single-run distance, as the game server stand-in sends).
public enum ActivityType
{
    Distance_Single = 1,
    Distance_Total = 2,
    LevelUp = 3,
    Loading = 4,
    FillEnergy = 5,
    FeedDragon = 6,
    PurchaseEvent = 7,
    ShareForYXWX = 8,
}

/// CSCoin.coinValue (Random.Range(1, 4); coin animation = value - 1; 10/20/30 bonus points in this order).
public enum CoinType
{
    GoldCoin = 1,
    SilverCoin = 2,
    StoneCoin = 3,
}

/// Account kinds (CSGlobalData.mySnType): 0 = guest (IsNeedToChangeYixin), 1 = Yixin (ChannelYixin.ChannelCode); the others are not fixed by the code.
public static class CommondHeader
{
    public enum Sntype
    {
        Guest = 0,
        Weibo = 2,
        Device = 3,
    }
}

/// CSQuickLoadingYixin.iCustomerTag: 0 = Yixin sign-in page (default), 2 = customer service (set by CSLoading), 1 = forum.
public enum CSQuickLoadingType
{
    Authorization = 0,
    FeedBack = 1,
    yixin = 2,
}

/// CSLoading dialogs; the value is the index into CSLoading.TrTypeOfDialog (and CSCallBackEvent.TrTypeOfDialog).
public enum DialogType
{
    NotNetBeforeMaintenance = 0,
    SystemMaintenance = 1,
    NotNetAfterMaintenance = 2,
    NewVersion = 3,
    FrozenAccount = 4,
    TransferGuestToYixin = 5,
    CoverYixinAccount = 6,
    YixinTimeNotCorrect = 7,
}

/// Index into CSNinja.itemAmount/itemTime[19] and buyAmount/getAmount[7], in the order FinishGame4 sends them:
/// paper, open rush, wind, fire, thunder, magnet, the swords sw0..sw10 (SwordName 0..10), water sword, water.
public enum DictionarySkillTime
{
    OpenRush = 0,
    Scroll = 1,
    Thunder = 2,
    Fire = 3,
    Boost = 4,
    Magnet = 5,
    Water = 6,
    WuMingDao = 7,
    BingJian = 8,
    LieYanDao = 9,
    YiLeiJian = 10,
    GuangJian = 11,
    LongHaoBi = 12,
    FanZunJian = 13,
    Iphone20 = 14,
    MoYanDao = 15,
    HeiFengJian = 16,
    FengMoJian = 17,
    ShuiJian = 18,
}

/// Daily mission kind (DMTypeKind = 12, index into SingleDailyAmout): order of DailyUnit.GetMissionDescribe and MissionTarget;
/// [3] is sent as the friend kills and [6] as the dragon rides by FinishGame4.
public enum DMType
{
    Distance = 0,
    Score = 1,
    Enemy = 2,
    Friend = 3,
    Coin = 4,
    SkillBall = 5,
    RideDragonCount = 6,
    UseContinueCount = 7,
    DeathTime = 8,
    RollingTime = 9,
    KillBatCount = 10,
    UseToiletPaper = 11,
}

/// DragonList index (DragonKind = 6; dragons are (DragonName)(i + 1)).
public enum DragonName
{
    Nothing = 0,
    BlackDragon = 1,
    GreenDragon = 2,
    CuteDragon = 3,
    Phenix = 4,
    Satan = 5,
}

/// Index into CSNinja.enemyAmount[7].
public enum EnemyType
{
    Ball = 0,
    Bat = 1,
    Blade = 2,
    Dart = 3,
    FlyBamBoo = 4,
    GroundBamboo = 5,
    Spider = 6,
}

/// CSBtnManager.ShowPurchaseView page: 1 = coins.
public static class EPurchaseTyp
{
    public const int EPT_MONEY = 1;
}

/// CsNinjaWarError.errorMessages index (below 5: the Ninja Wars errors).
public static class errorMessage
{
    public const int Fail_To_Match = 0;
}

/// CSGlobalData.theGameMode (0 = Normal).
public enum GameMode
{
    Normal = 0,
    Tutorial = 1,
    Battle = 2,
}

public enum GameState
{
    GameMenu = 0,
    GameWillStart = 1,
    Gaming = 2,
    GameWillOver = 3,
    GameOver = 4,
}

public enum GiftLooking
{
    Default = 0,
    Normal = 1,
    Rose = 2,
    Animal = 3,
}

/// <summary>
/// Same names as SkillName and DictionarySkillTime but in a different order (Boost is 0 here and 4
/// in DictionarySkillTime; Scroll is 3 here and 1 there), so casting between these enums changes
/// the item.
/// </summary>
public enum ItemName
{
    Boost = 0,
    Fire = 1,
    Thunder = 2,
    Scroll = 3,
    OpenRush = 4,
    Water = 5,
}

/// MessageSystem.AddAmount kinds: 2 = a share (reported with ExecSystemActivity).
public static class MessageName
{
    public const uint ShareTimes = 2;
}

/// MessageSystem.AddAmount kinds sent at the end of a run and on a level up (none of them is 2).
public enum MessageType
{
    NEW_CHALLENGE = 3,
    Receive_Distance = 4,
    DistanceBreakThrough = 5,
}

public enum MissionBonusName
{
    RenBi = 0,
    Gouyu = 1,
    Niunai = 2,
}

public enum MissionLevels
{
    D = 0,
    C = 1,
    B = 2,
    A = 3,
    S = 4,
}

public enum MissionStatus
{
    /// <summary>
    /// Initialization is 0, the value of an unset field.
    /// </summary>
    Initialization = 0,
    WaitToFinish = 1,
    WaitToGetResult = 2,
    Finish = 3,
}

public enum MsgType
{
    /// <summary>
    /// AdBoard is -1 and default(MsgType) is 0, SystemNotBroadcast, so an unset field is never
    /// AdBoard.
    /// </summary>
    AdBoard = -1,
    SystemNotBroadcast = 0,
    SystemBroadcast = 1,
    SystemForYouNotPopUp = 2,
    SystemForYouPopUp = 3,
    Energy = 4,
    TitleBonus = 5,
    AddFriendBonus = 6,
    ActivityPopUp = 7,
    ActivityNotPopUp = 8,
    ActivityReward = 9,
    PaidInfo = 10,
    AddFriendConfirm = 11,
    ContinueBonus = 12,
    TextOnly = 13,
}

/// Energy that a killed enemy gives (EnemyTurnToEnergy; every other caller passes 3).
public enum NinjaEnergyOpt
{
    BottleValue = 3,
}

/// CSNinja.PlayNinjaHeadAnim index (0 normal, 1 eat/get, 2 dying, 3 roar).
public enum NinjaHeadAnim
{
    eat = 1,
}

public enum NinjaName
{
    XiaoHei = 0,
    AJMD = 1,
    TieJia = 2,
    XiaoShimei = 3,
    monkey = 4,
    Sigui = 5,
    Baifa = 6,
    Yuxue = 7,
}

public enum NinjaSkillType
{
    FirstSkill = 0,
    SecondSkill = 1,
    ThirdSkill = 2,
    ForthSkill = 3,
}

public enum PerformName
{
    F = 0,
    E = 1,
    D = 2,
    C = 3,
    B = 4,
    A = 5,
    S = 6,
    SS = 7,
    SSS = 8,
}

/// <summary>
/// Every name ends with its value, Xinshou0 = 0 through Wangzhe7 = 7; renumbering would leave the
/// names misleading.
/// </summary>
public enum PoolType
{
    Xinshou0 = 0,
    Qingtong1 = 1,
    Baiyin2 = 2,
    Huangjin3 = 3,
    Baijin4 = 4,
    Heijin5 = 5,
    Zuanshi6 = 6,
    Wangzhe7 = 7,
}

[Serializable]
public enum PropertyName
{
    /// <summary>
    /// default(PropertyName) is 0, which is Wind, so an unset field reads as Wind rather than None.
    /// </summary>
    None = -1,
    Wind = 0,
    Thunder = 1,
    Fire = 2,
    Water = 3,
}

/// NinjaSkillType levels that unlock XiaoShimei's perks: 1 = silver coins to gold, 2 = water skills to energy.
public enum SkillLevelIndex
{
    onlySkill = 1,
    xiaoshimeiScrollFire = 2,
}

public enum SkillName
{
    Boost = 0,
    Fire = 1,
    Thunder = 2,
    Water = 3,
    AbsorbEnergy = 4,
    EscapeSpeed = 5,
}

/// <summary>
/// For Default..ShuiJian the DictionarySkillTime slot is this value plus 7 (BingJian 1 -&gt; 8,
/// ShuiJian 11 -&gt; 18); FiveYuanJian 12 would land on 19, past the last slot.
/// </summary>
public enum SwordName
{
    Default = 0,
    BingJian = 1,
    LieYanDao = 2,
    YiLeiJian = 3,
    GuangJian = 4,
    LongHaoBi = 5,
    FanZunJian = 6,
    IPHONE20 = 7,
    MoYanDao = 8,
    HeiFengJian = 9,
    FengMoJian = 10,
    ShuiJian = 11,
    FiveYuanJian = 12,
}

public enum TitleName
{
    BuRuLiu = 0,
    RenSheng = 1,
    XiaRen = 2,
    ZhongRen = 3,
    ZhongRenZhen = 4,
    ShangRen = 5,
    ShangeRenZhen = 6,
    KuangRen = 7,
    YingRen = 8,
    RenLong = 9,
    RenFairy = 10,
    LiuDaoXianRen = 11,
}

/// <summary>
/// Values sit in bands: 0..4, 101..109, 201..205, 1001..1002, 1101..1104. A new entry that reuses a
/// number becomes an alias of the existing name.
/// </summary>
public enum TreasureName
{
    Dragon = 0,
    Jade = 1,
    Coin = 2,
    Fame = 3,
    Fish = 4,
    OpenRush = 101,
    Scroll = 102,
    Thunder = 103,
    Fire = 104,
    Wind = 105,
    Feather = 106,
    Water = 107,
    Key_Silver = 108,
    Key_Gold = 109,
    /// <summary>
    /// Hammer_Iron and Hammer_Water share 201 and 205 with BanWeapon_Gold and BanWeapon_ShenLan, so
    /// one switch cannot hold both names of a pair as cases, and ToString on those values may give
    /// either name.
    /// </summary>
    Hammer_Iron = 201,
    Hammer_Wind = 202,
    Hammer_Thunder = 203,
    Hammer_Fire = 204,
    Hammer_Water = 205,
    BanWeapon_Gold = 201,       // the upgrade materials held as treasures (BanTools.IsMaterial): the hammers 201..205,
    BanWeapon_ShenLan = 205,    // also listed in list_BanWeaponTemp with their count as owner
    Meat = 1001,
    Milk = 1002,
    ZhiHunShi = 1101,
    HuoWenShi = 1102,
    ShuiZhiLin = 1103,
    FengZhiYu = 1104,
}

public enum TutorialKind
{
    BaseSkill = 0,
    BatTeaching = 1,
    SkyToGround = 2,
    GroundBam = 3,
    FlyBam = 4,
    MoneyCloud = 5,
    XiaRenExam = 6,
    ZhongRenExam = 7,
    ShangRenExam = 8,
    KuangRenExam = 9,
}

public enum TutorialState
{
    /// <summary>
    /// Locked is 0, the value of an unset field.
    /// </summary>
    Locked = 0,
    NotPassed = 1,
    Passed = 2,
}

public enum UnlockType
{
    ByNothing = 0,
    ByJade = 1,
    ByCoin = 2,
    ByPiece = 3,
    ByTitle = 4,
    ByOther = 5,
    ByFish = 6,
}
