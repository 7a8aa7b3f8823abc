/*
 * Keeps the game's session-wide client state on one persistent Unity object: the current run,
 * inventory counters, title and fame tables, weapon caches, the network client, and subsystems
 * such as treasure, friends, bank and messages. InitAllMembers must run before almost everything
 * else, because it creates the lists, queues, subsystem objects and default weapon, and it draws
 * the random masks. Many int, uint and float properties store their values only in masked form:
 * the setter combines the value with a per-session random key and the getter reverses it. If the
 * masks change after a value is stored, that value will read back wrong. Other code reaches this
 * instance through PublicHolder.Instance.GlobalData, and several accessors here also read their
 * masks through that path rather than through this. Bank data is requested by a two-step callback
 * chain that first checks for a live connection.
 */
using UnityEngine;
using System;
using System.Security;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using ProtoBuf;
using GameProto;

[ExecuteInEditMode]
public partial class CSGlobalData : MonoBehaviour{
	#region Message
    
    private bool mIsSystemLoading = true;

    /// <summary>
    /// Raised only through HideEnemy, which checks for subscribers first, so raising it with none
    /// attached does nothing.
    /// </summary>
    public event EnemyHide EnemyHideEvent;

    public delegate void EnemyHide(GameObject _obj);

	#endregion


    #region Boolean/Nullable Type

    #region Switch
    
    /// <summary>
    /// write log
    /// </summary>
    public bool logSwitch = false;

    #endregion


    #region Channel and Platform
    
    public AppChannel theAppChannel;
    private string mNotPassedFromServer = string.Empty;
    private string mPassedFromServer = string.Empty;

    #endregion


    #region Game and Operation

    public string Version = string.Empty;

    /// <summary>
    /// game state and game mode variables
    /// </summary>
    public GameState theGameState;
    public GameMode theGameMode;
    public PoolType thePoolType;
    public PoolType lastPoolType;
    public YixinShareWordType theYixinShareType;
    /// <summary>
    /// Holds eight entries, and InitAllMembers sets PoolKind to 8, so any pool index from 0 to 7
    /// has a name here.
    /// </summary>
    public string[] PoolName = new string[] { "新手", "青铜", "白银", "黄金", "白金", "钻石", "修罗", "无双" };

    /// <summary>
    /// maxDragonLevel
    /// </summary>
    private const byte maxDragonLevel = 10;
    public const byte iRankCount = 3;
    
    public bool isUICameraMove = true;

    public char _Seperator = '|';
    public char _INTERAL_MASK = ',';

    public int curLevel;
    public bool isGameWillStart;
    public bool isNinjaFootSmoke;
    public bool isBtnClick;
    public float flBtnEnableTime;
    public bool isIphone5;
    public int iShowMarkDis;
    public float flmoveRate;
    public float flBaseMoveRate;
    public bool isCameraShake;
    public float flDelayInitTime;
    public List<GameObject> AllSmallEnemys;
    public List<GameObject> AllEnemys;
    public List<GameObject> AllCoins;
    public List<GameObject> AllBenefit;
    public bool isAutoGetCoin;
    public bool isIncreaseCoin;
    public bool isDragonGetCoin;
    public bool isBoss1Shadow;

    #endregion

    
    #region PvP

    public List<PvpResultPair> resultListDetail = new List<PvpResultPair>();
    /// <summary>
    /// Starts one day before the instance is created, so any comparison against it sees at least a
    /// day already passed until the field is first reassigned.
    /// </summary>
    public DateTime lastAutoRefreshPVPHistory = System.DateTime.Now.AddDays(-1);
    public Pvp_Player_Matching_Data MyData = new Pvp_Player_Matching_Data();
    public Pvp_Player_Matching_Data CoData = new Pvp_Player_Matching_Data();

    #endregion

    #region Ninja

    public bool isFirstBuy = false;
    public int weaponPackageNum = 99;

    /// <summary>
    /// The count of list_BanWeaponTemp at the last rebuild of the filtered cache;
    /// list_BanWeaponWithoutMaterial compares against it to decide whether to rebuild.
    /// </summary>
    private int iPreBanWeaponNum = 0;
    public int intCurrentLevel = 0;
    public int iContinueNinja = 0;
    public bool isAcceptedUpgradeNinjaFeedBack = true;
    public bool isNeedLoadDailyMissionFromServer;

    /// <summary>
    /// The full weapon list, material items included; it is the only source for the filtered,
    /// sorted cache in mlist_BanWeaponWithoutMaterial.
    /// </summary>
    public List<BanWeaponTemp> list_BanWeaponTemp = new List<BanWeaponTemp>();
    /// <summary>
    /// Only the list_BanWeaponWithoutMaterial getter fills this cache, and it is rebuilt lazily
    /// there, so read it through that property and not directly.
    /// </summary>
    private List<BanWeaponTemp> mlist_BanWeaponWithoutMaterial = new List<BanWeaponTemp>();
    /// <summary>
    /// The fallback weapon used whenever an id is outside the valid range or an instance id is not
    /// found; InitAllMembers sets it to id 501, and lookups that use it throw if they run before
    /// then.
    /// </summary>
    public BanWeaponTemp weaponTemp_Default;

    public  List<CharacterProperty> ListAllCharacter = new List<CharacterProperty>();
    public int iMaxRankListCount = 29;
    public bool isUpdateMessage = false;

    #endregion
    public bool isShowGiftBox = false;
    public bool isAddGrandBam = false;
    public bool isAddFlyBam = false;
    public bool isTitleExam = false;
    /// <summary>
    /// These title tables stay empty until InitAllMembers fills them, so indexing them any earlier
    /// throws.
    /// </summary>
    private string[] strNextUnlockDes = new string[0];
    public  string[] strTitleName = new string[0];
    private byte[] unlockTitleLevel = new byte[0];
    private uint[] listOfLevelWithFame = new uint[0];
    public bool isLoadingTitleUp = false;
    public bool isLevelUnlockExam = false;
    public bool isFirstChangeCoin1 = false;
    public bool isFirstChangeCoin2 = false;
    public bool isIphone20Open;    
	public bool isMoyandaoOpen = false;
    public bool isRatingApp;
    public int iDailyMissionTip = 0;
    
    #region new weapon and guide
    
    /// <summary>
    /// for new weapon  to show a 5 star
    /// </summary>
    public bool isNewWeaponGuide = false;
    public bool isNewWeaponFinish = false; // status only for guide finishing
    public DateTime Certainly5StarWeaponTime;// 5 star need the time interval 
    public ulong uNewWeaponGuideInstID = 0;
    public string [] FirstBuyJadeTag;
    public ulong iCurrentWeaponInstID;
    #endregion 

    //nickname counter
    public int iSetNickNameCount = 0;
    public bool isGetMedalNum = false;
    public bool isGetDragonFeedInfo = false;

    public ServerType theServerType;

    /// <summary>
    /// Per-step prices that InitAllMembers sets to four values; BuyOpenItemIndex is clamped against
    /// this array's length, so it must be assigned before that property is used.
    /// </summary>
    public int[] buyOpenItemCost;
    /// <summary>
    /// Raw backing byte for BuyOpenItemIndex; it is only written through the clamping setter.
    /// </summary>
    private byte mBuyOpenItemIndex;
    
    private bool mIsServerSelectable;
    public bool isServerSelectable
    {
        get
        {
            return this.mIsServerSelectable;
        }
        set
        {
            this.mIsServerSelectable = value;
        }
    }

    public event Action NotNetEvent;

    public event Action CoverYixinAccount;

    public bool isNeedReadSystemActivity = false;

    public bool isForceShowMissionRedPoint = false;

    public event Action EventReadSystemActivity;

    #endregion


    #region Delegate
    public event Action TransferGuestPropertyEvent;
    public event OnFronzenAccount FrozenAccountEvent;
    public event EventOnReadMessage OnReadMsg;
    public event Action MsgReadyEvent;
    public event Action OnTitleLevelChange;
    #endregion


    #region Digit/Other Type Variable

    #region Secretor
    /// <summary>
    /// Random per-session masks drawn in InitAllMembers; they stay zero until then, and a zero mask
    /// leaves the masked values unchanged.
    /// </summary>
    public ulong myulongSecretor;
    public float myfloatSecretor;
    public uint myuintSecretor;
    public int myintSecretor;
    #endregion

    #region Skill Management
    /// <summary>
    /// Stored as an offset: the setter subtracts myfloatSecretor and the getter adds it back. For
    /// example, with a mask of 1200, setting 3.5 stores -1196.5 and reading returns 3.5, apart from
    /// float rounding.
    /// </summary>
    public float flCurSkill
    {
        get
        {
            // The mask is read through PublicHolder.Instance.GlobalData, not through this
            // instance, so a second CSGlobalData would encode with the held instance's key.
            return this.mflCurSkill + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        set
        {
            this.mflCurSkill = value - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }
    /// <summary>
    /// XOR masking, which reverses itself: with value 5 and mask 3, the field holds 6, and 6 ^ 3
    /// gives 5 back.
    /// </summary>
    public int intBaseSkill
    {
        get
        {
            return this.mIntBaseSkill ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
        set
        {
            this.mIntBaseSkill = value ^ PublicHolder.Instance.GlobalData.myintSecretor;;
        }
    }
    public int intSkillIndex;
    /// <summary>
    /// Holds the masked form of flCurSkill, never the plain value, so it must not be read or
    /// written directly.
    /// </summary>
    private float mflCurSkill = 0f; //当前刚玉值(神器能量值)   
    private int mIntBaseSkill = 0;//存储当前技能的刚玉碎片(神器)的基本刚玉值
    #endregion


    /// <summary>
    /// 飙分比率
    /// </summary>
    public int ScoreRate;

    public bool isSkillUp = false;//技能飙到最大
    public bool isSkillReady = false;
    public bool isPauseCollectSkill = false;
    public bool isLineDeactive = false;//先攻球发射中
    public bool isLineChasing = false;


    #region Storage

    private int mGetFeatherNum;
    private int mMeatAndMilkNum;
    private int mWeaponHammerNum;
    /// <summary>
    /// GetFeatherNum, MeatAndMilkNum and WeaponHammerNum all use the same XOR scheme with the held
    /// instance's int mask; their zero-initialised backing fields read back as the mask itself
    /// until a value is assigned.
    /// </summary>
    public int GetFeatherNum
    {
        get
        {
            return this.mGetFeatherNum ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
        set
        {
            this.mGetFeatherNum = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
    }
    public int MeatAndMilkNum
    {
        get
        {
            return this.mMeatAndMilkNum ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
        set
        {
            this.mMeatAndMilkNum = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
    }
    public int WeaponHammerNum
    {
        get
        {
            return this.mWeaponHammerNum ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
        set
        {
            this.mWeaponHammerNum = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
    }
    /// <summary>
    /// Both directions clamp to 0..buyOpenItemCost.Length-1. With the four-entry cost array,
    /// setting 7 stores 3 and a stored 2 reads as 2.
    /// </summary>
    public byte BuyOpenItemIndex
    {
        get
        {
            return (byte)Mathf.Clamp((int)this.mBuyOpenItemIndex, 0, this.buyOpenItemCost.Length - 1);
        }
        set
        {
            this.mBuyOpenItemIndex = (byte)Mathf.Clamp((int)value, 0, this.buyOpenItemCost.Length - 1);
        }
    }
    #endregion


    #region Token Management
    /// <summary>
    /// Unlike the skill and storage properties, this masks with this instance's own myuintSecretor
    /// instead of the one reached through PublicHolder.
    /// </summary>
    public uint GameToken
    {
        get
        {
            return this.mGameToken ^ myuintSecretor;
        }
        set
        {
            this.mGameToken = value ^ myuintSecretor;
        }
    }
    /// <summary>
    /// Zero here is the raw field; after the masks are drawn, GameToken reads it back as
    /// myuintSecretor until the token is set through the property.
    /// </summary>
    private uint mGameToken = 0;
    #endregion


    public int iWeaponIndex;
    public int iTotalFriendAdd = 0;
    public bool isMenuTitleChange = false;


    #region TitleExam

    /// <summary>
    /// current title exam is the ones of exam system title.
    /// </summary>
    public int CurrentTitleExamIndex
    {
        get
        {
            return this.mCurrentTitleExamIndex ^ myintSecretor;
        }
        set
        {
            mCurrentTitleExamIndex = value ^ myintSecretor;
        }
    }
    /// <summary>
    /// Masked backing value for CurrentTitleExamIndex, XORed with this instance's myintSecretor in
    /// both accessors.
    /// </summary>
    private int mCurrentTitleExamIndex;
    
    /// <summary>
    /// target title is the desire title. it is confirmed before
    /// new title exam trival process.
    /// </summary>
    public int TargetTitle
    {
        get
        {
            return this.mTargetTitle ^ myintSecretor;
        }
        set
        {
            mTargetTitle = value ^ myintSecretor;
        }
    }
    /// <summary>
    /// InitAllMembers resets this to the masked form of 0 after drawing the masks, so TargetTitle
    /// reads 0 from then on.
    /// </summary>
    private int mTargetTitle;

    #endregion
    public bool isLevelUpRequireRankUpdate = false;


    public bool isSpeedMode = false;
    public bool isPvPMode = false;

    public int pvpCostMode;

    public CSMsgControl MsgControl;
    public bool isHideRankReward = false;
    public int iLeftLimit, iRightLimit;
    public int iAreaFriendIdx;

    /// <summary>
    /// for total hammer add that will record all shopping record today.
    /// </summary>
    public int TotalHammerAdd
    {
        get
        {
            return this.mTotalHammerAdd ^ myintSecretor;
        }
        set
        {
            mTotalHammerAdd = value ^ myintSecretor;
        }
    }
    /// <summary>
    /// Masked backing value for TotalHammerAdd; like the others, it reads correctly only while
    /// myintSecretor keeps the value it had at write time.
    /// </summary>
    private int mTotalHammerAdd;

    #endregion


    #region Ninja Management

    #region Final Data

    /// <summary>
    /// These counts are fixed in InitAllMembers (7 ninjas, 2 skins, 8 pools, 6 dragons, 6 skill
    /// names) and size the arrays and range checks below.
    /// </summary>
    public byte SkinCount;
    public int NinjaKind;
    public byte PoolKind;
    private int SkillNameKind;
    public int DragonKind;

    #endregion
    public int NinjaIndex = 0;
    /// <summary>
    /// Both arrays are allocated with NinjaKind and DragonKind slots in InitAllMembers, but their
    /// elements stay null until filled elsewhere.
    /// </summary>
    public DragonProperty[] DragonList;
    public NinjaProperty[] NinjaList;

    /// <summary>
    /// Created empty in InitAllMembers.
    /// </summary>
    private List<NinjaName> listNinjaAvail;
    private List<SwordName> listSwordAvail;
    private List<DragonName> listDragonAvail;

    #endregion


    #region Weapon Management

    private int cupCount = 0;

    /// <summary>
    /// iScrollHorIndex是英雄界面横向滑动的索引值
    /// </summary>
    public int iScrollHorIndex = 0;

    /// <summary>
    /// iOperationMode = 0是左右手模式，1是触屏模式
    /// </summary>

    public bool isFireFly = false;
    public bool isTestingEnemy = false;
    public string StrTestEnemy;
    public int iFanTuanIndex = 0;

    public int isFanTuanRemindOn;
    public int iOperationMode;

    #endregion


    #region Ninja Information

    /// <summary>
    /// ninjaInUse must be set before IsWeaponExisting runs, because that method reads its Weapon
    /// field without a null check.
    /// </summary>
    public NinjaInUse ninjaInUse;
    public NinjaHandler ninjaHandler;
    public DragonHandler dragonHandler;

    #endregion

    public int mCurRank;
    #region FriendRanklist
    public bool isShowRankRewardWithoutBoard;
    public bool isShowRankRewardWithBoard;
    public string StrRankDesTitle;
    public string StrRankDesDetail;
    #endregion

    public bool isShowNewTitleHint;
    public bool isShowNinjawarResult = false;
    public bool isEnterNinjaWarResultFromInterface = false;

    #region Command1

    /// <summary>
    /// skin index and sound index
    /// </summary>
    public int CoSkinIndex;

    #endregion


    #region Command2

    public Queue<GameObject> qRainDrop;
    public Queue<GameObject> qRainCircle;
    public string CoNickName;

    #endregion


    #region Trade System

    public CurrencyExchange dollar2Jade;
    public CurrencyExchange jade2Coin;
    public CurrencyExchange jade2Energy;

    /// <summary>
    /// time limit gift
    /// </summary>
    private TimeLimitGift mLimitGift = null;
    public bool isTimeLimitGift = false;
    public CSTimerLimitGift_Data AllTimerGift = null;

    public AllPoolUnit TheAllPoolUnit;

    public PurchasedJadeRewardSystem PurchasedJadeRewards;

    public byte bSpecialTitle = 0;

    /// <summary>
    /// 大转盘抽奖
    /// </summary>
    public bool isLotteryOnMenu = false;

    /// <summary>
    /// 系统公告显示
    /// </summary>
    public OnlineNotice NoticeSystem = null;
    
    public int iContinueNinjaNum;
    private List<ContinueNinjaProperty> mListOfContinueNinja;

    #region DomainName
    public DomainSystem DoSystem;
    #endregion
    #region Encrytor

    private uint myEncryptor;

    #endregion
    #region Message

    /// <summary>
    /// TypeWindow have the message or transferred by email
    /// </summary>
    public System.Int32 MsgTypeKind;
    private bool isReadAllMessageMode = false;
    public MessageSystem MsgSystem;
    #endregion


    #region Daily misson

    /// <summary>
    /// Sized to DMTypeKind, which InitAllMembers sets to 12, so valid indexes run from 0 to 11.
    /// </summary>
    public uint[] SingleDailyAmout;
    public DailyUnit CurrentDailyMission;
    public int DMTypeKind;
    public DailyRewardSystem DailyRewardSingleton = new DailyRewardSystem();
    

    #endregion
    #region Tutorial

    public TutorialSystem Tutorial;
    #endregion
    #region Gift System
    /// <summary>
    /// gift system is the summary record of some twice exchanges.
    /// </summary>
    public GiftSystem GiftSys;
    #endregion
    #endregion


    #region Other Type

    #region 好友

    public Friend AllFriends;
    #endregion


    #region 竞技场

    public CSGlobalData.Competition AllCompetitions;
    public CSGlobalData.Competition AllCompetitionsRewards;
    #endregion


    #region 称号

    public CSGlobalData.TitleSystem Title;

    public int CurrentFantuanLeft;

    #endregion
    #region MissionsSystem

    /// <summary>
    /// MissionUnit is for client judge
    /// </summary>
    public MissionUnit[] MissionList;
    #endregion


    #region Network

    /// <summary>
    /// Created in InitAllMembers only if still null, so an existing client survives a repeat call.
    /// </summary>
    public ClientProvider.ClientAssistant client;
    public bool isServerConnected = false;
    public uint myId;
    public byte mySnType;
    public string mySnId;
    public string myNickName;
    public string myServerIP;
    public int myServerPort;
    public string mySpecialIp;
    public int mySpecialPort;
    public string mySpecialPayUrl;
    public string DeviceInfo;
    public string DeviceModel;
    public uint ScreenHeight;
    /// <summary>
    /// Filled from Screen.width despite the name.
    /// </summary>
    public uint ScreenWeight;
    public string OperatingSystem;
    public ulong PvpMathchId = 0;
    #region UnionId_DeviceCode
    public string IDFA;
    #endregion

    #endregion


    #region Ninja Energy

    private uint myEnBestScore;
    private uint mTotalBestScore;
    public uint myLastWeekScore;
    #endregion
    public bool isRejectReceiveEnergy = false;
    public bool IsNewSystemLoading;


    #region Public Switch

    /// <summary>
    /// music
    /// </summary>
    public bool isMusicOn = false;

    /// <summary>
    /// sound effect
    /// </summary>
    public bool isSoundEffect = false;
    #endregion


    #region Bank System

    public BankSystem Bank;
    #endregion
    #region Treasure

    public TreasureBox Treasure;
    #endregion
    #region Levels Relatives

    public int[] ListOpenInt;
    #endregion


    #region Monthly Card

    public CSGlobalData.MonthlyCard TheMonthlyCard;
    #endregion
    #region Get Static VIP
    public byte iRankIndex = 0;
    public uint iRankScore = 0;
    #endregion


    #region Energy

    public CSGlobalData.EnergySystem Energy;

    #endregion
    #region Judge and Set and Use Coin
    public BonusSystem CoinBonus;
    #endregion


    #region ActivitySystem

    public ActivitySystem ActSystem = null;
    #endregion


    #region Client Networking Callback

    public event CSGlobalData.BeginLoad BeginLoadEvent;

    public event CSGlobalData.LoadingStatus LoadingStatusEvent;
    #endregion


    #region Name of Dragon

    /// <summary>
    /// the dragon inuse is only the plan data. the IsInPK is the factual value.
    /// </summary>
    public DragonName DragonInuse;
    #endregion


    #region 竞技场自动开启时间

    private System.DateTime mNextOpenCompetitionTime; // 下次开启时间
    private System.DateTime mNextCompetitionBonusTime; // 下次结算时间
    #endregion


    #region 系统玩家初始化完成时间（中途退出又重进时再初始化）

    private int mSystemInitialDay;
    private float mInitStartUpTime = 0f;
    private System.DateTime mSystemInitTime;
    private bool mIsNeedInitAgain = false;
    #endregion


    #region Detail Name of Skill

    #endregion

    #endregion


    #region GetPara or Get Data


    #region Is or Get Weapon Info

    /// <summary>
    /// Get Step :
    /// 验证武器合法性--》 获取武器信息
    /// </summary>
    public bool IsWeaponExisting(byte _typeIndex)
    {
        // Returns true only when the equipped weapon's weaponID equals _typeIndex; any other value
        // gives false.
        bool flag = false;

        if (this.ninjaInUse.Weapon.weaponID == _typeIndex)
        {
            flag = true;
        }
        else if (this.ninjaInUse.Weapon.weaponID == _typeIndex)
        {
            flag = true;
        }
        return flag;
    }

    /// <summary>
    /// Looks up the star rating of a weapon in the weapon table, substituting the default weapon
    /// for any id outside 501..600.
    /// </summary>
    public int GetWeaponStarByID(int _weaponId)
    {
        int qualification = 1;

        MobileClient.TableManager tMgr = MobileClient.SystemEnv.GetInstance().GetManager<MobileClient.TableManager>();
        MobileClient.WeaponTable wTable = tMgr.GetTable<MobileClient.WeaponTable>();
        int weaponId = _weaponId;
        // IsWeaponIDCorrect accepts 501..600 inclusive; an id of 42 or 601 is replaced by the
        // default weapon's id before the lookup.
        if (!PublicHolder.Instance.GlobalData.IsWeaponIDCorrect(_weaponId))
        {
            weaponId = PublicHolder.Instance.GlobalData.weaponTemp_Default.id;
        }
        // The record is used without a null check, so an id inside the range that has no table row
        // throws here.
        MobileClient.Weapon wRc = wTable.GetRecordByKey((uint)weaponId);
        qualification = wRc.Star;
        return qualification;
    }

    /// <summary>
    /// Searches only the material-free cached list, so a material weapon's instance id falls
    /// through to the default.
    /// </summary>
    public BanWeaponTemp GetBanWeaponTempByInstID(ulong _InstId)
    {
        BanWeaponTemp tmpWeapon = this.list_BanWeaponWithoutMaterial.Find(obj =>
        {
            return obj.instID == _InstId;
        });
        if (tmpWeapon == null)
        {
            // A missing instance id yields the shared default object, not null; callers that
            // change the result change the default too.
            tmpWeapon = weaponTemp_Default;
        }
        return tmpWeapon;
    }

    #endregion


    #region Check Stuff

    /// <summary>
    /// ret: true->知道成功  false->指数超出了拥有的忍者个数
    /// </summary>
    public bool IsNinjaIndexCorrect(int _index)
    {
        // Accepts 0..NinjaKind-1; with NinjaKind set to 7 that is 0 to 6, and any negative index
        // is refused.
        return _index >= 0 && _index < this.NinjaKind;
    }

    /// <summary>
    /// ret: true->存在  false->找不到
    /// </summary>
    public bool IsWeaponIDCorrect(int _idx)
    {
        // A fixed range check only: it does not consult the weapon table, so any id from 501 to
        // 600 passes whether or not a record exists.
        return _idx >= 501 && _idx <= 600;
    }
    #endregion


    #region Get Weapon Info

    public string GetWeaponPicByID(int _weapon)
    {
        // Out-of-range ids fall back to the default weapon so that GetItem receives an id inside
        // the accepted range.
        if (!IsWeaponIDCorrect(_weapon))
        {
            _weapon = weaponTemp_Default.id;
        }
        // The item is dereferenced without a null check, so a missing item throws.
        MobileClient.Item itm = BanDataManager.Instance.GetItem(_weapon);
        return itm.PictrueID;
    }

    public string GetWeaponNamePicByID(int _weapon)
    {
        if (!IsWeaponIDCorrect(_weapon))
        {
            _weapon = weaponTemp_Default.id;
        }
        MobileClient.Item itm = BanDataManager.Instance.GetItem(_weapon);
        return itm.NamePictrue;
    }

    /// <summary>
    /// Returns a cached, sorted copy of list_BanWeaponTemp without material weapons; the same list
    /// object is returned every time and is cleared and refilled in place on a rebuild.
    /// </summary>
    public List<BanWeaponTemp> list_BanWeaponWithoutMaterial
    {
        get
        {
            // A rebuild runs when the cache is empty, when the source count differs from the count
            // seen at the last rebuild, or while the new-weapon guide is on. Changes that keep the
            // count the same are not detected, and a source list with only materials rebuilds on
            // every read because the cache stays empty.
            if (mlist_BanWeaponWithoutMaterial.Count == 0 ||
                    list_BanWeaponTemp.Count != this.iPreBanWeaponNum ||
                    this.isNewWeaponGuide) // 需要刷新
            {
                // Clearing in place means any caller still holding the list it got earlier sees
                // the refreshed contents too.
                mlist_BanWeaponWithoutMaterial.Clear();
                //重建  用list_BanWeaponTemp剔除材料武器
                for (int i = 0; i < list_BanWeaponTemp.Count; i++)
                {
                    if (!BanTools.IsMaterial(list_BanWeaponTemp[i].id))
                    {
                        mlist_BanWeaponWithoutMaterial.Add(list_BanWeaponTemp[i]);
                    }
                }
                // BanWeaponTempCompare decides the order, and the sort runs only on a rebuild, so
                // edits to the items that affect their order appear only after the next rebuild.
                mlist_BanWeaponWithoutMaterial.Sort(new BanWeaponTempCompare());
                // Recording the source count after filtering is what stops the next read from
                // rebuilding again.
                this.iPreBanWeaponNum = list_BanWeaponTemp.Count;
            }
            return mlist_BanWeaponWithoutMaterial;
        }
    }
    #endregion



    public List<CharacterDetails> ListCharcterDetails = new List<CharacterDetails>();


    /// <summary>
    /// Computed on every read from the Treasure box; reading it before InitAllMembers creates
    /// Treasure throws.
    /// </summary>
    private int fishCount
    {
        get
        {
            return Treasure.TreasureAmount(TreasureName.Fish);
        }
    }

    /// <summary>
    /// XOR-masked like the other counters; the zero-initialised backing field reads as
    /// myintSecretor until a value is set.
    /// </summary>
    public int PvPCount
    {
        get
        {
            return this.mPvPCount ^ myintSecretor;
        }
        set
        {
            mPvPCount = value ^ myintSecretor;
        }
    }
    private int mPvPCount;


    /// <summary>
    /// Writes store the raw value, but reads are clamped to 1..4: the default 0 reads as 1 and 9
    /// reads as 4.
    /// </summary>
    public int WeaponLotteryCount
    {
        get
        {
            return Mathf.Clamp(this.mWeaponLotterCount, 1, 4);
        }
        set
        {
            mWeaponLotterCount = value;
        }
    }

    private int mWeaponLotterCount = 0;
    #endregion

    /// <summary>
    /// Sums gold and silver key counts from the held instance's Treasure box.
    /// </summary>
    public int GetTotalKeyNum()
    {
        return PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Key_Gold)
            + PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Key_Silver);
    }
    #region Skill Manager
    /// <summary>
    /// Looks the treasure up as an item id; when no item is found it returns an empty string
    /// instead of throwing.
    /// </summary>
    public string GetDesByRewardName(TreasureName _type)
    {
        string strName = string.Empty;

        MobileClient.Item feats = BanDataManager.Instance.GetItem((int)_type);
        if (feats != null)
        {
            strName = feats.Name;
        }
        return strName;
    }
    #endregion
    #region Get Weapon Information


    #endregion

   
    /// <summary>
    /// Sets up the whole session: persistence, saved preferences, device info, run lists, masks,
    /// server address, network client, exchange rates, title tables, counts and subsystem objects.
    /// Call it once before any masked property or subsystem is used, because the masks it draws
    /// decide how every masked value is read.
    /// </summary>
    public void InitAllMembers()
    {
        // Marks the object as persistent so that this state is not destroyed when a new scene
        // loads.
        DontDestroyOnLoad(this.gameObject);


        iDailyMissionTip = PlayerPrefs.GetInt("iDailyMissionTip", 0);



        // Commas in the device model are replaced with underscores, so the stored model string
        // never contains one.
        DeviceModel = SystemInfo.deviceModel.Replace(",", "_");
        ScreenHeight = (uint)Screen.height;
        ScreenWeight = (uint)Screen.width;
        OperatingSystem = SystemInfo.operatingSystem;

        
        
        myNickName = string.Empty;


        #region Audio Setting

        new CSDataTool("00000000");//初始化DES密钥
        // Both audio switches are on when the stored string is "0", and "0" is also the default,
        // so a fresh install starts with music and sound effects enabled.
        this.isMusicOn = (PlayerPrefs.GetString("isMusicOn", "0") == "0");
        this.isSoundEffect = (PlayerPrefs.GetString("isSoundEffect", "0") == "0");

        #endregion

        this.iOperationMode = PlayerPrefs.GetInt("iOperationMode", 0); // 操作模式 左右手 或者 触屏
        // The default here is "1", so the hint starts hidden until the preference is saved as "0".
        this.isShowNewTitleHint = (PlayerPrefs.GetString("isShowNewTitleHint", "1") == "0");

        #region Skill Setting

        // These lists and the two queues must exist before SetGlobalDataToDefault, which clears
        // them without null checks.
        AllSmallEnemys = new List<GameObject>(); ;
        AllEnemys = new List<GameObject>(); ;
        AllCoins = new List<GameObject>(); ;
        AllBenefit = new List<GameObject>(); ;

        qRainDrop = new Queue<GameObject>();
        qRainCircle = new Queue<GameObject>();

        // Each mask is built from random bytes turned into an integer of the right width; any
        // value set through a masked property before this point will decode wrongly afterwards.
        this.myulongSecretor = BitConverter.ToUInt64(new byte[] {
            (byte)UnityEngine.Random.Range(0, 256),
            (byte)UnityEngine.Random.Range(0, 256),
            (byte)UnityEngine.Random.Range(0, 256),
            (byte)UnityEngine.Random.Range(0, 256),
            (byte)UnityEngine.Random.Range(0, 256),
            (byte)UnityEngine.Random.Range(0, 256),
            (byte)UnityEngine.Random.Range(0, 256),
            (byte)UnityEngine.Random.Range(0, 256)
        }, 0);

        // The float mask is an offset from 500 to 5000, used by flCurSkill through subtraction and
        // addition rather than XOR.
        this.myfloatSecretor = UnityEngine.Random.Range(500, 5000);
        this.myuintSecretor = BitConverter.ToUInt32(new byte[4] {
            (byte)UnityEngine.Random.Range(0, 256),
            (byte)UnityEngine.Random.Range(0, 256),
            (byte)UnityEngine.Random.Range(0, 256),
            (byte)UnityEngine.Random.Range(0, 256)
        }, 0);

        this.myintSecretor = BitConverter.ToInt32(new byte[4] {
            (byte)UnityEngine.Random.Range(0, 256),
            (byte)UnityEngine.Random.Range(0, 256),
            (byte)UnityEngine.Random.Range(0, 256),
            (byte)UnityEngine.Random.Range(0, 256)
        }, 0);

        #endregion

        // In builds the device identifier fills both IDFA and DeviceInfo; in the editor only
        // DeviceInfo is set. OnGetIDFA and OnGetVerdorID can overwrite both later.
        if (!Application.isEditor)
        {
            #region UnionId_DeviceCode

            IDFA = SystemInfo.deviceUniqueIdentifier.Trim();
            DeviceInfo = SystemInfo.deviceUniqueIdentifier.Trim();

            #endregion
        }
        else
        {
            DeviceInfo = SystemInfo.deviceUniqueIdentifier.Trim();
        }
        
        // Depends on theServerType, and for SpecialServer also on mySpecialIp and mySpecialPort,
        // already holding their values at this point.
        UpdateServerInfo();



        #region Read Selected Pool Level Data

        // Constructed only for its side effects; the instance is not kept.
        new CSLevelData();

        #endregion

        #region Ninja Prop Img

        #endregion

        #region Handlers


        // Removing the handler before adding it keeps exactly one subscription even if
        // InitAllMembers runs again on an existing client.
        if (this.client == null)
        {
            this.client = new ClientProvider.ClientAssistant();
        }
        this.client.AutoReconnectLimit = 3;
        this.client.ConnectStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(OnConnectStatusChanged);
        this.client.ConnectStatusChangedEvent += new ClientProvider.ClientAssistant.OnConnectStatusChanged(OnConnectStatusChanged);

        #endregion


        #region Basic parameters initializing
        // Reseeds Unity's generator from the clock after the masks have already been drawn.
        UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;

        ScoreRate = 30;
        isGameWillStart = false;
        this.curLevel = 0;

        // control the moving speed of the background. 
        this.flmoveRate = 1.5f;

        this.flBaseMoveRate = 150;
        #endregion


        #region Exchangers
        // Each exchanger gets a count of 6 and a string of twelve comma-separated numbers, parsed
        // by CurrencyExchange.
        this.dollar2Jade = new CurrencyExchange(6, "6,60,30,320,68,750,168,1890,328,3800,648,7800");
        this.jade2Coin = new CurrencyExchange(6, "50,5000,100,11000,200,23000,500,60000,1500,188000,3000,388000");
        #endregion

        #region Title Info
        // Ten title names paired with an eleven-entry unlock-level table; code that indexes one
        // table by the other must stay within the shorter one.
        strTitleName = new string[10] { "不入流", "忍生", "下忍", "中忍", "真.中忍", "上忍", "真.上忍", "狂忍", "影忍", "忍龙" };
        unlockTitleLevel = new byte[] { 5, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };


        // Fame thresholds in strictly rising order, starting at 0.
        listOfLevelWithFame = new uint[] {  0,
                                              10,
                                              20,
                                              30,
                                              40,

                                              50,
                                              60,
                                              70,
                                              80,
                                              90,

                                              100,
                                              110,
                                              130,
                                              150,
                                              170,

                                              190,
                                              210,
                                              240,
                                              270,
                                              300,

                                              330,
                                              370,
                                              410,
                                              460,
                                              510,
                                              
                                              570,
                                              630,
                                              700,
                                              780,
                                              860,
                                              
                                              950,
                                              1050,
                                              1160,
                                              1280,
                                              1410,
                                              
                                              1550,
                                              1700,
                                              1860,
                                              2030,
                                              2210,
                                              
                                              2400,
                                              2610,
                                              2830,
                                              3060,
                                              3310,
                                              
                                              3570,
                                              3850,
                                              4140,
                                              4450,
                                              4780,

                                              5100,
                                              5500,
                                              5900,
                                              6300,
                                              6800,
                                              
                                              7300,
                                              7800,
                                              8300,
                                              8800,
                                              9400,
                                              10000,
                                              
                                              10700,
                                              11500,
                                              12300,
                                              13100,
                                              14000,

                                              14900,
                                              15900,
                                              16900,
                                              17900,
                                              19000,
                                              20300,

                                              21600,
                                              22900,
                                              24300,
                                              25700,
                                              27200,

                                              28800,
                                              30400,
                                              32100,
                                              33800,
                                              35800,
                                              37800,
                                              
                                              39900,
                                              42100,
                                              44300,
                                              46600,
                                              49000,
                                              
                                              51500,
                                              54000,
                                              56600,
                                              59400,
                                              62300,
                                              
                                              65300,
                                              68400,
                                              71600,
                                              74900,
                                              78200,
                                              
                                              81600,
                                              85100,
                                              88700,
                                              92400
                                            };


        // Thirteen hint strings; several slots are deliberately empty strings, not null.
        strNextUnlockDes = new string[13] { string.Empty,
                                              "通过下忍考试解锁。",
                                              "通过中忍考试解锁。",
                                              string.Empty,
                                              "通过上忍考试解锁。",
                                              string.Empty,
                                              "通过狂忍考试解锁",
                                              string.Empty,
                                              string.Empty,
                                              "更多称号敬请期待！",
                                              string.Empty,
                                              string.Empty,
                                              string.Empty,
                                            };
        #endregion

        #region Ninja Info
        // NinjaKind bounds IsNinjaIndexCorrect and sizes NinjaList, so changing it changes both.
        this.NinjaKind = 7;
        this.SkinCount = 2;
        this.PoolKind = 8;
        this.iContinueNinjaNum = 7;

        this.NinjaList = new NinjaProperty[this.NinjaKind];
        #endregion

        #region Dragon Info
        this.DragonKind = 6;
        // DragonKind sizes DragonList and sets the upper bound of the loop in
        // CheckDragonFeedRewardNum.
        this.DragonList = new DragonProperty[this.DragonKind];

        #endregion

        #region Ninja Info
        this.SkillNameKind = 6;
        this.MsgTypeKind = 14;
        #endregion


        #region Ninja and Sword Initializing
        this.ninjaHandler = new NinjaHandler();
        this.dragonHandler = new DragonHandler();
        #endregion

        #region Bonus
        this.CoinBonus = new BonusSystem(10);
        #endregion

        #region Treasure System
        this.Treasure = new TreasureBox();
        #endregion

        #region Friend Management
        this.AllFriends = new CSGlobalData.Friend();
        #endregion

        #region Competition system
        this.AllCompetitions = new CSGlobalData.Competition();
        this.AllCompetitionsRewards = new CSGlobalData.Competition();
        #endregion

        #region Title Management

        #endregion

        #region Skill Stuff

        #endregion

        #region NinjaManagement Stuff
        this.listNinjaAvail = new List<NinjaName>();
        this.listSwordAvail = new List<SwordName>();
        this.listDragonAvail = new List<DragonName>();
        #endregion

        #region DailyMission System

        // SingleDailyAmout is sized from this count, so it must be assigned first.
        this.DMTypeKind = 12;
        this.SingleDailyAmout = new uint[this.DMTypeKind];
        this.CurrentDailyMission = new DailyUnit();
        #endregion

        #region Tutorial Seeting
        this.Tutorial = new TutorialSystem();
        #endregion

        #region Gift System
        this.GiftSys = new GiftSystem();
        #endregion

        #region Message System
        this.MsgSystem = new MessageSystem();
        #endregion

        #region Activity System
        this.ActSystem = new ActivitySystem();
        #endregion

        this.myEncryptor = BitConverter.ToUInt32(new byte[] { 0x00, 0x00, 0x00, 0x00 }, 0);
        #region Continue Ninja
        this.mListOfContinueNinja = new List<ContinueNinjaProperty>();
        #endregion

        #region Online Notice
        this.NoticeSystem = new OnlineNotice();
        #endregion


        #region 付费商品
        // Four steps, so BuyOpenItemIndex is clamped to 0..3.
        this.buyOpenItemCost = new int[] { 0, 100, 300, 500 };
        #endregion

        // Written to the raw field with the mask drawn above, so TargetTitle reads as 0.
        this.mTargetTitle = (int)0 ^ myintSecretor;
        this.isNeedLoadDailyMissionFromServer = true;

        // The default weapon, id 501, is the lowest id that IsWeaponIDCorrect accepts, so every
        // fallback lookup stays inside the valid range.
        this.weaponTemp_Default = new BanWeaponTemp(501, 1, 0);
        this.Certainly5StarWeaponTime = System.DateTime.Now;
    }

    /// <summary>
    /// Picks the host and port from theServerType. A value not listed here leaves myServerIP and
    /// myServerPort as they were.
    /// </summary>
    public void UpdateServerInfo()
    {
        switch (this.theServerType)
        {
            case ServerType.OurServer:
                this.myServerIP = "192.168.1.140";
                this.myServerPort = 60000;
                break;
            case ServerType.Developer:
                this.myServerIP = "203.0.113.10";
                this.myServerPort = 30000;
                break;
            case ServerType.TheirQA:
                this.myServerIP = "203.0.113.11";
                this.myServerPort = 50000;
                break;
            case ServerType.Distribution:
                this.myServerIP = "main.server.example";
                this.myServerPort = 20000;
                break;
            case ServerType.AppleCheck:
                this.myServerIP = "review.server.example";
                this.myServerPort = 50000;
                break;
            case ServerType.AndroidCheck:
                this.myServerIP = "review.server.example";
                this.myServerPort = 10000;
                break;
            case ServerType.SimulateServer:
                this.myServerIP = "203.0.113.11";
                this.myServerPort = 10000;
                break;
            case ServerType.SpecialServer:
                // SpecialServer copies whatever mySpecialIp and mySpecialPort hold at call time,
                // so they must be set before this runs.
                this.myServerIP = this.mySpecialIp;
                this.myServerPort = this.mySpecialPort;
                break;
        }
    }

    /// <summary>
    /// Maps the publish channel to a one-byte channel id: three channel types use the theAppChannel
    /// value, the three Meizu variants use the fixed ids 22, 23 and 24, and every other channel
    /// uses its channel code.
    /// </summary>
    public byte GetAppChannel()
    {
        byte channelId = 1;
        switch (PublishChannelHandler.Singleton.Channel.ChannelType)
        {
            case PublishChannelTypes.Channel_360:
            case PublishChannelTypes.Channel_Yixin:
            case PublishChannelTypes.Channel_duandai:
                // Cast to byte, so an enum value above 255 would wrap.
                channelId = (byte)PublicHolder.Instance.GlobalData.theAppChannel;
                break;
            case PublishChannelTypes.Channel_Meizu_sdk:
                channelId = 22;
                break;

            case PublishChannelTypes.Channel_Meizu_self:
                channelId = 23;
                break;

            case PublishChannelTypes.Channel_Meizu_37:
                channelId = 24;
                break;
            default:
                // Also cast to byte, so only the low eight bits of the channel code survive.
                channelId = (byte)PublicHolder.Instance.PublishChannelHanderer.Channel.ChannelCode;
                break;
        }

        return channelId;
    }

    /// <summary>
    /// Returns whole seconds since 1970-01-01 UTC as text; for example, a span of 1700000000.7
    /// seconds gives "1700000000".
    /// </summary>
    public string GetTimeStamp()
    {
        TimeSpan duration = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        string str = ((uint)duration.TotalSeconds).ToString();
        return str;
    }


    /// <summary>
    /// Replaces the DeviceInfo value set in InitAllMembers with the identifier passed in.
    /// </summary>
    public void OnGetVerdorID(string verdorID)
    {
        this.DeviceInfo = verdorID;
    }

    #region 获取广告ID
    /// <summary>
    /// Overwrites the IDFA set in InitAllMembers; in the editor IDFA stays unset unless this runs.
    /// </summary>
    public void OnGetIDFA(string idfa)
    {
		this.IDFA = idfa;

    }
    #endregion

    /// <summary>
    /// Unity calls this on pause and resume; the client is disabled only on pause and only when it
    /// exists and reports a valid network, and nothing here re-enables it on resume.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus && client != null && client.IsNetworkValid)
        {
            this.client.Disable();
        }
    }

    /// <summary>
    /// Forwards the object to every EnemyHideEvent subscriber; with no subscribers the call does
    /// nothing.
    /// </summary>
    public void HideEnemy(GameObject _obj)
    {
        if (EnemyHideEvent != null)
        {
            EnemyHideEvent(_obj);
        }
    }
    /// <summary>
    /// Sets the click flag and stores the given time in flBtnEnableTime.
    /// </summary>
    public void EnableBtnCountDown(float time)
    {
        this.isBtnClick = true;
        this.flBtnEnableTime = time;
    }

    /// <summary>
    /// Resets per-run flags and clears the four object lists so that a new run starts empty; it
    /// requires InitAllMembers to have created those lists.
    /// </summary>
    public void SetGlobalDataToDefault()
    {
        this.isGameWillStart = false;
        this.isNinjaFootSmoke = false;
        this.isBtnClick = false;
        this.flmoveRate = 1.5F;

        // Clearing drops only the references held here; the GameObjects themselves are not
        // destroyed.
        this.AllSmallEnemys.Clear();
        this.AllCoins.Clear();
        this.AllEnemys.Clear();
        this.AllBenefit.Clear();

        this.isAutoGetCoin = false;
        this.isPauseCollectSkill = false;
        this.isLineDeactive = false;
        this.isLineChasing = false;
        // The mark distance resets to 250 at every reset.
        this.iShowMarkDis = 250;
        this.isDragonGetCoin = false;

    }

    /// <summary>
    /// if the dragon can be feed
    /// </summary>
    public int CheckDragonFeedRewardNum()
    {
        // Counts dragons whose CheckIfFeedReward returns true, starting at index 1 so slot 0 is
        // never counted. With DragonKind 6 it checks slots 1 to 5, and any null slot among them
        // throws.
        int rewardNum = 0;
        for (int i = 1; i < this.DragonKind; ++i)
        {
            if (DragonList[i].CheckIfFeedReward())
            {
                ++rewardNum;
            }
        }
        return rewardNum;
    }

    /// <summary>
    /// Formats a span as hours and minutes, minutes and seconds, or seconds alone. For example,
    /// 2h30m gives 2 hours with 30 minutes, 90 s gives 1 minute with 30 seconds, and 45 s gives 45
    /// seconds; a negative span below one minute returns an empty string.
    /// </summary>
    public string GetTimeLeftBySpan(TimeSpan ts)
    {
        string str = string.Empty;
        // TotalHours is used so that spans over a day show the full hour count, for example 26
        // rather than 2.
        if (ts.TotalHours > 1)
        {
            str += ((int)(ts.TotalHours)).ToString() + "小时";
            if (ts.Minutes > 0)
            {
                str += string.Empty + ts.Minutes.ToString() + " 分钟";
            }

        }
        else if (ts.Minutes > 0)
        {
            str += ts.Minutes.ToString() + "分钟";
            if (ts.Seconds > 0)
            {
                str += string.Empty + ts.Seconds.ToString() + "秒";
            }
        }
        else if (ts.Seconds >= 0)
        {
            // Reached only when Minutes is zero and TotalHours is at most 1, so seconds alone are
            // shown.
            str += ts.Seconds.ToString() + "秒";
        }
        return str;
    }

    /// <summary>
    /// XORs each element with myintSecretor in place and returns the same array, so the caller's
    /// array changes and a second call restores the original values.
    /// </summary>
    public int[] EncrptyInts(int[] _encrpty)
    {
        for (int i = 0; i < _encrpty.Length; ++i)
        {
            _encrpty[i] = _encrpty[i] ^ myintSecretor;
        }
        return _encrpty;
    }


    /// <summary>
    /// True only for the three ninjas named here.
    /// </summary>
    public bool isNinjaHasUpDress(NinjaName _ninja)
    {
        return _ninja == NinjaName.XiaoHei || _ninja == NinjaName.XiaoShimei || _ninja == NinjaName.Baifa;
    }


    /// <summary>
    /// If the heartbeat fails, the method waits for a network status change and handles it in
    /// OnSyncBankInfoFromServer; otherwise it calls that handler straight away with true.
    /// </summary>
    public void SyncBankInfoFromServer()
    {
        // Remove-then-add keeps a single pending subscription even when the sync is requested
        // several times before the connection changes.
        if (!this.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(OnSyncBankInfoFromServer);
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += new ClientProvider.ClientAssistant.OnConnectStatusChanged(OnSyncBankInfoFromServer);
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            EnableServer(false);
            return;
        }
        //如果已经连接就不重连了
        OnSyncBankInfoFromServer(true);
    }
    //执行通过网络向服务器请求玩家的银行信息
    void OnSyncBankInfoFromServer(bool isConnected)
    {
        // Runs once per request: it unsubscribes itself first, so later network status changes do
        // not trigger another bank request.
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(OnSyncBankInfoFromServer);
        // Remove-then-add keeps exactly one OnGetBankInfo handler attached however many syncs are
        // requested.
        PublicHolder.Instance.NetworkCallback.Callback_GetBankInfo_Event -= new CSNetWorkCallBack.CallbackDelegate(OnGetBankInfo);
        PublicHolder.Instance.NetworkCallback.Callback_GetBankInfo_Event += new CSNetWorkCallBack.CallbackDelegate(OnGetBankInfo);
        // The wait circle is shown again only when connected, but the bank request below is sent
        // in either case.
        if (isConnected)
        {
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
        }
        // Sends the bank request for myId; the reply arrives through Callback_GetBankInfo_Event,
        // which calls OnGetBankInfo.
        this.client.GetBankInfo(myId, true);
    }

}
