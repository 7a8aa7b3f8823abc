/*
 * Holds the state of a character component: scene objects wired in the Unity inspector, plus
 * private flags, counters and timers for movement, boosts, scoring, menus and tutorials that other
 * parts of this partial class read and change. Scores, coin counts, the distance and several
 * timers sit behind properties whose backing fields store the value shifted by a shared offset
 * from PublicHolder.Instance.GlobalData. Floats are shifted by subtraction and ints by XOR, so
 * every read and write has to go through the property, and the offset must not change between a
 * write and the later read. Awake publishes the instance through a static field so other scripts
 * can reach it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SmoothMoves;

public partial class CSNinja : MonoBehaviour
{
    // selection bg
    public GameObject theBG;

    // black screen
    public GameObject theBlack;
    public GameObject theBlack_noTrans;//漆黑

    // ninja
    public BoneAnimation NinjaAnim;
    private Transform myTrans;
    public CapsuleCollider NinjaColider;

    // ninja info data
    public CCNumericSprite STNinjaLv;//等级
    public SpriteText STNinjaScoreAdd;//分数加成
    public SpriteText STNinjaGoldAdd;//金币加成
    public CCNumericSprite STWepLv;//神器等级
    public SpriteText STWepKillRate;//神力打怪

    // ninja photo
    public CSReuseablePicture PSMuNinjaHead;//头像
    public CSReuseablePicture PSMuNinjaWeapon;//武器头像

    // weapon skill icon
    public CSReuseablePicture PSWeapon;
    public PackedSprite PSMuDragon;
    public PackedSprite PSSkillLogo;

    // ninja blood effect
    public GameObject ObjBlood;

    public PackedSprite PSHintInHand;

    // check if Ninja insight
    public bool isDying;

    // skill press hint
    public Transform TrPressSkillHint;

    // check if ninja-lose show
    private bool isNinjaShowAfterDie = false;
    // check if ninja can't control
    public bool isDisableNinjaAction = false;

    // ninja changing effect
    public Material MatNinjaSelected;
    public Material MatFriendNinjaChange;//忍者挑战中，替换主角和NPC时
    public Material MatNinjaChange;//选择界面替换忍者时

    // ui moving
    public Transform TrGameUI;
    public Transform TrGameUILeft;

    // ninja coordinate
    public float flUpYvalue;
    public float flDownYvalue;
    public float flmoveFactor;
    public float flXoffsetOnScreen;

    // Camera
    public CSMainCamera csCamera;

    // trail effect
    public Transform TrailRender;
    public Texture2D[] picTrailRender;
    public Transform theSelectedTrailRender;
    private float prePosX;

    // smoke Effect
    public GameObject p_smokefoot, p_smokejump, p_smokejump2, p_smokedown;
    /// <summary>
    /// Static, so one queue is shared by every CSNinja instance and outlives scene reloads; it
    /// starts null, so code must create it before enqueueing or dequeueing.
    /// </summary>
    public static Queue<GameObject> qSmokeFoot = null;

    // distance data
    public CCNumericSprite STScore;
    /// <summary>
    /// Not the distance itself but the distance minus myfloatSecretor; read and write it only
    /// through flDistance.
    /// </summary>
    private float mFlDistance;
    /// <summary>
    /// Public and unshifted, unlike the distance it sits beside.
    /// </summary>
    public float fDisAdd;

    // headphone
    public GameObject ObjHead;
    public Transform TrHeadContainer;
    public PackedSprite[] PSAllHead;
    public PackedSprite[] PSAllHeadUpDress;
    private PackedSprite theCurHead;
    // skirt
    public GameObject ObjSkirt;
    public GameObject ObjYuXueSkirt;
    public GameObject ObjXiaoShiMeiSkirt;
    private GameObject theSkirt;
    // baifa attack
    public GameObject ObjBaiFaAttack;
    private GameObject TheBaiFaAttack;

    // moving
    private float speed;
    private Vector3 prePos;
    private Vector3 upPos;
    private Vector3 movePos;
    private float preYValue;
    private int intYLimit;
    private MySecret.MyInt jumpCount;
    // 截图模式
    private bool isScreenAction = false;
    // action check
    private bool isJump;
    public  bool isDown;
    private bool isFly;

    public bool isToLineDown;

    private bool is0Degree;
    private bool isSkyToOtherSide;
    private bool isSkyToNormal;

    // bamboo Die
    private bool isBambooDie;

    // blade Die
    private bool isBladeDie;
    private Transform TrBambooInsideNinja;

    // 180 degree check
    private bool is180Degree;

    // rotate check
    private bool isRotate;

    private bool isShowNinja;

    // appear cloud
    public GameObject ObjCloudAppear;

    // cloud trail
    public GameObject ObjCloudTrail;
    private GameObject theCloudTrail;

    // gold/score calcuate
    public Transform TrMonkeyCloud;
    public Transform TrCoinDes;
    /// <summary>
    /// Backing fields for CoinNum and CoinTotal, stored shifted down by the float offset, so their
    /// raw values are not coin amounts.
    /// </summary>
    private float mCoinNum;
    private float mCoinTotal;
    /// <summary>
    /// Backing field for Add_Coin, stored XORed with myintSecretor; reading it directly gives the
    /// encoded value, not the amount.
    /// </summary>
    private int mAdd_Coin;

    /// <summary>
    /// Backing fields for the score parts, each stored minus the float offset; only the properties
    /// below give real values.
    /// </summary>
    private float mScore_Before;
    private float mScore_Total;
    private float mScore_Base;
    private float mScore_LevelAdd;
    private float mScore_Character;
    private float mScore_Weapon;
    private float mScore_Other;
    /// <summary>
    /// Backing fields for the int bonuses, each stored XORed with the int key and decoded by the
    /// matching property.
    /// </summary>
    private int mAdd_Level;
    private int mAdd_Character;
    private int mAdd_Weapon;
    private int mAdd_Other;

    /// <summary>
    /// Round trip through the offset: with an offset of 7, setting 100 stores 93, and reading adds
    /// 7 back to give 100.
    /// </summary>
    public float flDistance
    {
        get
        {
            // The offset is read again on every get, so if it has changed since the set, the
            // result moves by the same amount. For example, 93 stored under offset 7 but read
            // under offset 8 gives 101.
            return mFlDistance + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        // float set flDistance
        set
        {
            // Float subtraction and addition both round, so when the offset is large compared with
            // the value, the value read back can differ from the one written in its last bits.
            mFlDistance =  value - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }
    /// <summary>
    /// Before the first assignment the backing field is 0, so the getter returns the offset itself
    /// rather than zero.
    /// </summary>
    public float CoinNum
    {
        get
        {
            return mCoinNum + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        // float set CoinNum
        set
        {
            mCoinNum =  value - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }
    /// <summary>
    /// Same shift as CoinNum, with its own backing field; the two are set independently.
    /// </summary>
    public float CoinTotal
    {
        get
        {
            return mCoinTotal + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        // float set CoinTotal
        set
        {
            mCoinTotal =  value - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }
    /// <summary>
    /// XOR with the same key twice restores the value. With key 6, setting 10 stores 12 (10 ^ 6),
    /// and reading gives 12 ^ 6 = 10. Before any set, the field is 0 and the getter returns the key
    /// itself.
    /// </summary>
    int Add_Coin
    {
        get
        {
            return mAdd_Coin ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
        set
        {
            mAdd_Coin = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
    }
    /// <summary>
    /// Stored like the other float properties, by subtracting the offset; it takes no part in
    /// Score_Total.
    /// </summary>
    float Score_Before
    {
        get
        {
            return mScore_Before + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        set
        {
            mScore_Before = value - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }

    /// <summary>
    /// Read-only and computed on every access from the five score parts, so there is nothing to
    /// keep in sync.
    /// </summary>
    public float Score_Total
    {
        get
        {
            // Each part is truncated toward zero before adding, so fractions never add up across
            // parts. With base 10.7, level 3.9 and the others 0, the sum is 10 + 3 = 13, not 14.6.
            // A negative part such as -2.5 counts as -2. The result is a float holding a whole
            // number.
            return (int)Score_Base + (int)Score_LevelAdd + (int)Score_Character + (int)Score_Weapon + (int)Score_Other;
        }
    }
    /// <summary>
    /// Fractions written here are kept in storage and only dropped when Score_Total truncates the
    /// value.
    /// </summary>
    float Score_Base
    {
        get
        {
            return mScore_Base + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        set
        {
            mScore_Base = value - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }
    /// <summary>
    /// Second part of Score_Total; truncated there like the base.
    /// </summary>
    float Score_LevelAdd
    {
        get
        {
            return mScore_LevelAdd + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        set
        {
            mScore_LevelAdd = value - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }
    /// <summary>
    /// Third part of Score_Total, stored under the same offset as the others.
    /// </summary>
    float Score_Character
    {
        get
        {
            return mScore_Character + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        set
        {
            mScore_Character = value - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }
    /// <summary>
    /// Fourth part of Score_Total.
    /// </summary>
    float Score_Weapon
    {
        get
        {
            return mScore_Weapon + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        set
        {
            mScore_Weapon = value - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }
    /// <summary>
    /// Fifth part of Score_Total; its setter and getter follow the same subtract-then-add rule.
    /// </summary>
    float Score_Other
    {
        get
        {
            return mScore_Other + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        set
        {
            mScore_Other = value - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }
    /// <summary>
    /// Decoded by XOR like Add_Coin; it has no link to Score_LevelAdd in this code.
    /// </summary>
    int Add_Level
    {
        get
        {
            return mAdd_Level ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
        set
        {
            mAdd_Level = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
    }
    /// <summary>
    /// Same XOR round trip; an unset field reads back as the key, not 0.
    /// </summary>
    int Add_Character
    {
        get
        {
            return mAdd_Character ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
        set
        {
            mAdd_Character = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
    }
    /// <summary>
    /// Same XOR encoding as the other int bonuses.
    /// </summary>
    int Add_Weapon
    {
        get
        {
            return mAdd_Weapon ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
        set
        {
            mAdd_Weapon = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
    }
    /// <summary>
    /// Same XOR encoding; reading mAdd_Other directly gives the encoded value.
    /// </summary>
    int Add_Other
    {
        get
        {
            return mAdd_Other ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
        set
        {
            mAdd_Other = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
    }
    /// <summary>
    /// Backed by mUnattackTime, declared further down; field order does not matter in C#.
    /// </summary>
    float flUnattackTime
    {
        get
        {
            return mUnattackTime + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        set
        {
            mUnattackTime = value - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }
    /// <summary>
    /// The sign is reversed compared with the other float properties: the setter adds the offset
    /// and the getter subtracts it. The round trip still holds: with offset 7, setting 5 stores 12
    /// and reading gives 5. Before any set, it reads back as minus the offset. Code that uses
    /// mHaveBoostTime directly must subtract the offset, not add it.
    /// </summary>
    float flHaveBoostTime
    {
        get
        {
            return mHaveBoostTime - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        set
        {
            mHaveBoostTime = value + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }
    /// <summary>
    /// Public, so other scripts read and write the real value through this property while the field
    /// stays shifted.
    /// </summary>
    public float flHaveAutoCoinTime
    {
        get
        {
            return mHaveAutoCoinTime + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        set
        {
            mHaveAutoCoinTime = value - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }
    /// <summary>
    /// Shifted like the other float properties; its backing field mSpecialKillRate is declared
    /// further down.
    /// </summary>
    float fSpecialKillRate
    {
        get
        {
            return mSpecialKillRate + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        set
        {
            mSpecialKillRate = value - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }

    // 手指点击控制刀
    // 是否手指按着 控制刀不停发射
    private bool isTouchForBlade = false;
    /// <summary>
    /// Starts at zero for each new component instance.
    /// </summary>
    private float flTouchBladeTime = 0f;

    // if Change Background
    public static bool isChangingBG;

    public GameObject ObjHornCD;
    public GameObject theHornCD;

    private Vector3 v3DragonPos;
    private float flDragonNinjaPos;
    private bool isDragonNinjaDown;
    private bool isDragonToNinja;
    private bool isDragonBGMoveDown;
    private bool isDragonNinjaToPos1;
    private bool isDragonNinjaToPos2;
    private bool isShowOnNewScene;
    private bool isDragonOut;
    private bool isSceneJump;
    private bool isSceneDown;
    private bool isScenePlace;
    private bool isBaiFaAttack;

    // ninja weapon : dragon
    public Transform TrDragon;
    public int iDragonIndex;
    public BoneAnimation DragonAnim;
    public Transform[] Transporter;
    public BoneAnimation[] AnimTransporter;
    private Texture2D thePic;
    private UnityEngine.Object picDragon;
    private int fDragonScoreAdd;
    private float fDragonFlyDistance;

    // dragon cloud
    public GameObject ObjCloud;

    // change Scene
    public GameObject[] InnerScene;
    public GameObject[] OuterScene;

    // adjust BG
    public GameObject GameBG;
    private Texture2D theGameBG;
    private UnityEngine.Object picGameBG;
    private Texture2D theSmallBG;
    private UnityEngine.Object picSmallBG;
    public Material[] matSmallBG;
    private GameObject ObjCurInnerScene;
    private GameObject ObjCurOuterScene;
    /// <summary>
    /// Static, so the choice is shared by every instance and survives scene reloads until code
    /// overwrites it.
    /// </summary>
    public static int intSceneChoice;
    private int iSceneNum;

    // clear all lines
    public Transform TrLinesContainer;
    public Transform[] TrLines;
    public Transform[] TrLinePoint;

    // distance calculate
    private int iDistance;

    // can't attack ninja
    private MySecret.MyBool isUnattackable;
    /// <summary>
    /// Backing field for flUnattackTime; holds the time minus the float offset.
    /// </summary>
    private float mUnattackTime;
    public GameObject Dragon;
    public GameObject Dragon_Gold;
    private GameObject theDragon;
    private GameObject theDragon2;
    public Transform[] TrDragonDisPos;
    private float iDragonTime;
    private GameObject theTianLun;

    // boost script
    public GameObject FireBuff;
    // boost camera hide shadow
    public GameObject ObjCameraShadow;
    public Transform[] theShadow;
    // boost Line
    public ParticleSystem ParLine;
    public GameObject ObjParLine;
    // boosting index
    public bool isOnBoosting;
    private int intBoostCount;
    public float flPreMoveRate;
    // haveBoostTime
    private float mHaveBoostTime;
    // waiting for boosting
    private bool isWaitBoosting;
    private bool isToBoostPlace;
    private bool isBoosting;
    private bool isBoostWillEnd;
    private bool isBoostWeapon;

    // thundering
    public bool isThundering;
    private GameObject theThuShield;

    // haveCoinTime
    private float mHaveAutoCoinTime;
    private GameObject theCoinFollow;
    private bool isCoinFollowWarning;

    // pro shield
    public GameObject theProShield;
    // pro Explosure
    public GameObject protectExp;

    // energy value ADD
    private float flEnergyAdd;

    // special kill rate add
    private float mSpecialKillRate;

    // continue ninja
    public List<int> listOfContinueNinja;
    public List<int> listOfOurCharacter;
    public int iPreContinueNinja;
    public bool isContinuePause;
    public bool isContinueForCoin;

    // chase check
    public Transform TrLineChasePoint;
    public Transform TrLineNinjaFoot;
    public Transform TrLineNotSeen;
    public Transform TrLineOverPos;
    private bool isLineStateChasing;
    public bool isLineToNotSeenPos = false;
    private bool isNinjaRetreat;
    private bool isNinjaGoForward;
    private bool isLineReachNinjaFoot;
    private bool isLineFallOver;
    private float fFixChaseTime = 5f;
    private float flCurChaseTime;////“仙魔之争”忍者当前速度

    // skill book
    public CSSkillUpgarde csSkillUp;

    // WhiteSmoke
    public PackedSprite PSToiletPaper; ////“净火之域”马桶卷上升特效
    public GameObject ObjSmokeWhite; ////“清扫道具”马桶卷、绷带的效果烟雾
    public GameObject ObjToiletFall; ////“清扫道具”马桶卷使用特效
    public GameObject ObjSmokeBandage; ////“清扫道具”绷带的效果烟雾

    public CSEnemyInit csEnemy;
    public CSBtnManager csBtnManager;
    public GameObject ObjClearScreen;
    public GameObject ObjClearScreen_Fire;
    public GameObject ObjClearFire;
    public GameObject p_coinTrail;

    public GameObject EnemyToScore;

    // CoinBonus result
    public Transform TrCoinBonus;
    public CCNumericSprite STCoinBonusValue;
    public PackedSprite PSBonusHint;

    ////金钱图标
    public Transform TrCoinInGame;
    public PackedSprite PSCoinHint;
    public SpriteText STJade;////玉奖励
    public SpriteText STCoin;////金币奖励

    ////一个结算面板，包括”本次战绩”，”历史战绩”，”综合评价”3个业面深色灰板
    public Transform TrFinalBoard;
    public Transform TrFinalBoardLeft;
    public Transform TrfinalBoardRight;
    public Transform TrfinalBoardBtn;

    public Transform TrPerform;
    public Transform TrPerformBase;
    public Transform TrProgress;
    public Transform TrPerformLight;

    public Transform TrScoreDetail;

    // experss
    public PackedSprite PSPerfrom;

    // distance
    public SpriteText STFinalDistance;
    public CCNumericSprite STFinalScore;

    // gold
    public SpriteText STFinalCoinGet;
    public SpriteText STFinalCoinAdd;

    // best score
    public PackedSprite PSBestScore;

    public Transform TrShareBtn;

    public Transform TrDragonHead;

    public Transform TrScoreAdd;
    public SpriteText STScoreAdd;

    public PackedSprite PSRunMode;

    public Transform TrDoubleScore;

    public Transform TrAnim_SkillName;
    public Transform TrAnim_SkillOutlook;

    private List<TreasureName> ListTreasureName;

    /// <summary>
    /// The collection initializer runs for each component instance, so each one gets its own
    /// six-entry list. Reading an index past the sixth entry throws ArgumentOutOfRangeException.
    /// </summary>
    private List<uint> ListOpenCost = new List<uint>
    {
        500,
        200,
        800,
        800,
        1000,
        800
    };
    public CCNumericSprite[] STOpenItemPrice; ////开启宝箱的价钱
    /// <summary>
    /// Starts as an empty list rather than null, so Add and Count work without a null check.
    /// </summary>
    private List<GameObject> ListOpenBtns = new List<GameObject>();////开启3个宝箱的按键
    public GameObject ObjOpenBtnContainer;
    public GameObject[] ObjOpenBtns;
    public GameObject p_OpenReward;

    public CCTipsHint[] CCOpenItems;
    public PackedSprite[] TrOpenState;

    public Transform[] TrOpenBtns;

    public Transform[] TrSelectHint;

    // rush
    public static bool isOpenRush;
    private int fRushNinjaPos;
    private float fRushAngle;
    private bool isRushPrepare;
    private bool isRushForward;
    private bool isRushBackward;
    private bool isRushing;
    private float fRushingTime;
    private bool isRushEnding;
    private bool isRushInputCtl;

    // read msg
    public bool isReadMsg;
    public CCTipsHint CCMsgNum;

    // Get online friend list
    public CCScrollList SLFriendsList;
    public CCScrollList SLRankList;
    /// <summary>
    /// Starts true, unlike hasInitRankList, which starts false.
    /// </summary>
    public bool hasInitFriendList = true;
    public bool hasInitRankList;
    public int iFriendIndex;
    private int ifriend;
    private int iOpenIdx;

    // pool logo
    public CSReuseablePicture PSPoolLogo;
    public SpriteText STPoolName;

    ////邀请码和排行榜的切换
    public Transform[] BtnEnables;
    public SpriteText STFriend;
    public Transform[] BtnDisables;
    public SpriteText[] STBtnStates;

    // new friend tips
    public GameObject p_Friend;

    // friend ninja model
    public Transform TrFriendNinja;
    private bool isInitFriendNinja;
    public BoneAnimation Anim_FriendNinja;
    /// <summary>
    /// Starts true, so the first pass can tell itself apart from later ones.
    /// </summary>
    private bool isFirstInitFriendList = true;

    // best rank
    private int iLastRank;
    public bool isTitleChange;
    public GameObject ObjUpPerTitle;

    // new title
    public GameObject ObjNewTitle;
    private GameObject theNewTitle;
    public Transform TrMenuTitle;

    // tutorial hint
    public GameObject ObjTutorial;
    public CSTutorialHint csTutorialHint;
    public bool isTutorialRestart;
    public Transform TrCirclePos;
    public Transform TrCharacterData;

    // check if it is tutorial
    public bool isBonus = false;

    // treasure display in game
    public CSReuseablePicture PSTreasureInGame;
    public SpriteText STTreasureInGame;

    // static Instance
    public static CSNinja singleNinja;
    public CSGlobalData.TutorialProperty SelectedTP;

    public GameObject ObjPressLeft, ObjPressRight;

    // reward
    private int iRankRewardNum;
    public List<int> listRankSpot;
    /// <summary>
    /// Static and unassigned here, so it is null until some code creates it, and it is shared
    /// across instances.
    /// </summary>
    public static List<int> listRankReward;
    public GameObject ObjRankReward;
    private bool isStartGetRankList;

    // rank bonus
    public GameObject ObjRankBonus;
    public Transform TrRank;
    public SpriteText STRankTitleDes;
    public Transform TrRankParent;
    public Transform TrRankBonusCD;
    public Transform TrRankNextBonus;

    private bool isReadCompetitionReward;

    // Actural Delta Time
    public static float adjustDeltaTime;

    // weapon shader
    public Shader shaderTrans;
    public Shader shaderNormal;

    ////只在第一次游戏中显示
    public bool isFirstPlayGame;

    // new
    public GameObject ObjNewRankStart;
    public bool isShowNewRank;
    public bool isWeekNewRank;

    public GameObject Obj7DaysReward;

    public GameObject ObjContinueLogic;
    public GameObject ObjFriendWindow;
    private GameObject theFriendWindow;
    public GameObject ObjAcceptEnergy;
    private GameObject theContineInfo;
    public GameObject ObjContinueInfo;
    public GameObject ObjLevelUp;
    public GameObject ObjTitleUp;
    private GameObject theLevelUp;
    private GameObject theTitleUp;
    public GameObject ObjOnlineNotice;//断网提示
    public GameObject ObjQuickLooking;

    ////至尊卡，试炼礼包，永久卡切换到易信账号成功，并且ID转换，会弹出窗口进行提示
    public GameObject ObjTransferGuestToYixin;

    ////破晓冲刺，二月决战，吉凶对决的切换账号会成功，并且ID转换，会弹出窗口进行提示
    public GameObject ObjNameNinja;

    ////非易信账号的切换账号操作，会切换账号；如果是易信账号则切换账号失败
    public GameObject ObjChangeToYixin;
    public GameObject ObjLevelUnlockExam;

    public GameObject ObjSkillName;
    private GameObject theSkillName;

    public GameObject ObjWaitChange;

    // pass and kill friend
    public GameObject ObjPassFriend;
    public GameObject ObjKillFriend;
    private GameObject theKillFriendEffect;

    public GameObject ObjScoreDetail;
    private GameObject theScoreDetail;

    private GameObject theBroadCast;
    public GameObject ObjBroadCast;

    private GameObject theQuickLoading;

    //弹窗页面
    public GameObject ObjGameOverRetry;
    private GameObject theGameOverRetry;

    public GameObject ObjGameCharacter;
    private GameObject theGameCharacter;

    private GameObject theFireRain;
    public GameObject ObjFireRain;
    public GameObject TimeLimitGift;
    public GameObject theTimeLimitGift;

    // sticker
    public GameObject ObjUpToolExp;
    public GameObject ObjBombSmoke;
    public GameObject thuShield;
    public GameObject thuExplosure;
    public GameObject customerAttack;
    public GameObject ObjFriendCoin;
    public GameObject spiderAttack;

    ////法宝特效
    public GameObject ZhenYuan;
    private GameObject theZhenYuan;

    public GameObject protectShield;

    public GameObject ObjCoinFollow;

    // boost
    public GameObject PreFireBuff;
    public GameObject PreFireBuff_Blue;
    public GameObject TianLun;
    private GameObject theIceSword;
    public GameObject ObjIceSword;
    private GameObject theWindBlade;
    public GameObject ObjWindBlade;
    public GameObject ObjWaterBlade;
    public GameObject TheWaterBlade;
    public GameObject ObjWaterBladeClear;
    public bool isHaveWaterBlade;
    public GameObject[] Obj5StarBladeEffect;
    private GameObject the5StarBladeEffect;

    ////清除所有的效果显示的物体
    public Transform[] AllNewWeaponGuides;
    public GameObject ObjNewFriendWindow;
    private GameObject TheNewFriendWindow;
    public GameObject ObjNewWeaponGuide;
    public GameObject theNewWeaponGuide;
    public GameObject ObjNewWeaponReward;
    private GameObject theNewWeaponReward;
    public GameObject ObjNewWeaponFinish;
    private GameObject theNewWeaponFinish;

    public BoneAnimation NinjaWing;
    /// <summary>
    /// baifa skill
    /// </summary>
    public bool isBaifaGodSkill;
    public bool isEnterBaifaGodSkill;
    public bool isWaitBaifaGodSkill;
    public bool isBeforeBaifaGodSkill;
    public bool isinBaifaGodSkill;
    public bool isEndBaifaGodSkill;
    public bool isAfterBaifaGodSkill;
    public bool isBaifaGodSkillAcc;
    public bool isBaifaGodSkillAccBack;
    public bool isBaifaGodSkillAccEnd;
    public bool isBaifaGodWeaponTrigger;
    public float flBaifaGodSkillYValue;////“玲珑之心”天残、地缺翅膀飞上天前y轴位移
    public float BaifaGodSkillTime;
    private float flBaifaGodSkillTime;
    public GameObject ObjFeatherBrust;////“玲珑之心”翅膀压扁效果
    private GameObject TheFeatherBrust;////“玲珑之心”翅膀压扁效果
    public GameObject ObjFeatherFly;////“玲珑之心”翅膀飞上天特效
    private GameObject TheFeatherFly;////“玲珑之心”翅膀飞上天特效
    public GameObject ObjFeatherEnd;////“玲珑之心”翅膀消失效果
    private GameObject TheFeatherEnd;////“玲珑之心”翅膀消失效果
    public GameObject ObjJiaZi;////“玲珑之心”小虫子装备特效
    private GameObject TheJiaZi;////“玲珑之心”小虫子装备特效

    ////主界面蝙蝠
    public Transform TrMenuBat;

    // check what kind of dead state
    private byte iDeathKind;
    private int iInjuredNum;  ////“踏上起飞的彩虹”判定死亡时是因为法宝中镖数量不够，所用的判定变量
    private int iClearScreenNum;

    // whole item number
    private byte[] itemAmount;
    private float[] itemTime;// buff run time
    /// <summary>
    /// Null until assigned; code must create the array before indexing it.
    /// </summary>
    private int[] ControlID;
    /// <summary>
    /// Also null until assigned, like ControlID.
    /// </summary>
    private int[] RunDistance;
    // reserved
    public byte[] DeathKind;

    // buy/get
    private byte[] buyAmount;
    /// <summary>
    /// Null until assigned, like buyAmount.
    /// </summary>
    private byte[] getAmount;

    // ninja price
    private byte[] ninjaPrice = new byte[] { 3, 10, 20, 40 };

    private bool isNetFriend;//法宝中为替补

    public int iContinueNum;
    /// <summary>
    /// Starts at -1, which is not a valid index for any array or list, unlike the default 0.
    /// </summary>
    private int iContinueIndex = -1;

    public GameObject theContinueBoard;
    private bool isMoneyContinueNinja;
    private bool isClickMoneyContinue;

    /// <summary>
    /// These three flags start false for each instance.
    /// </summary>
    private bool isThisWeekNewScore = false;
    private bool isHistoryNewScore = false;
    private bool isBestScore = false;

    private int iSyncBankIndex;
    public PerformName Curpn;


    // character
    private PackedSprite theFriendNinjaHead;
    private UnityEngine.Object picFriendNinja;
    private Texture2D theFriendNinja;
    private UnityEngine.Object picNinja;
    private Texture2D theNinja;
    private GameObject theSkirt_customer;

    public Transform TrBeChangedTitle;////升级特效，爆炸的特效

    // tutorial Data
    private int[] iSceneIdx = new int[0];

    // tutorial hint
    private Transform TrTutorialHint;
    public static bool isTutorialNotControl;
    public static bool isFreeMove;
    public static int iTryTutorialNum;
    public int iFingerTag;
    private int iPauseTag;
    private int iPauseTime;
    private int iWordTag;

    public Transform TrTutorialFocus;
    private float flFocusType;
    private float flFocusRadiusX;
    private float flFocusRadiusY;

    // movtion hint
    private int iMovtionHint;

    // tutorial for operation mode
    private bool isChangeOperationModeWhenTutorial;

    // upgrade Utilty
    private byte iUpgradeToolTag1;
    private byte iUpgradeToolTag2;
    public bool isHaveRoll;
    private bool isHaveFireRoll;

    // classic/speed mode
    private int iClassicMode;
    private int iSpeedMode;

    private bool mIsSyncTimeGift = false;

    // new Loading PopUp
    private byte LoadingNewPopUp;
    private byte bPopUpIdx;
    private bool isHaoJiaoAnim;

    public GameObject ObjShareForFriend;

    // 自己的分数
    int iscore = 100;

    // iPhone20
    private bool isiPhone20;

    // monitor some variables
    public bool isUnattack;
    public bool isGetMagnet;

    // testing
    private bool isTesting;

    // Kill Friend Num
    private int iKillFriendNum;

    // Transition
    private bool isCircleChangeToColor;
    private bool isCircleChangeToGrey;
    private bool isNormalChangeToColor;
    private float fRadius;
    private float fGreyFactor;

    private int iChangeBGCount;

    /// <summary>
    /// Seven counters, all zero at construction; an index outside 0 to 6 throws
    /// IndexOutOfRangeException.
    /// </summary>
    private int[] enemyAmount = new int[7];////为了统计击杀所有的怪的数量

    /// <summary>
    /// Starts true and is separate from isReadMsg.
    /// </summary>
    private bool isFirstReadMsg = true;

    // check if skill triggered
    private bool isSkillTrigger;

    // check if five weapon
    private bool isFiveYuanJian;

    // limit shop
    public GameObject ObjLimitBtn;
    public GameObject theObjLimitBtn;

    /// <summary>
    /// Unity calls Awake once per instance when it loads, before Start. Until then singleNinja is
    /// null, and if a second CSNinja wakes later it replaces the first in the static field.
    /// </summary>
    void Awake()
    {
        singleNinja = this;
    }
}
