using System;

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

public enum ItemName
{
    Boost = 0,
    Fire = 1,
    Thunder = 2,
    Scroll = 3,
    OpenRush = 4,
    Water = 5,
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
    Initialization = 0,
    WaitToFinish = 1,
    WaitToGetResult = 2,
    Finish = 3,
}

public enum MsgType
{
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
    None = -1,
    Wind = 0,
    Thunder = 1,
    Fire = 2,
    Water = 3,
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
    Hammer_Iron = 201,
    Hammer_Wind = 202,
    Hammer_Thunder = 203,
    Hammer_Fire = 204,
    Hammer_Water = 205,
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
