/*
 * Drives the main menu and the in-run buttons of the ninja game. Click handlers check the shared
 * isBtnNotWork lock, which DisableBtn sets and Update clears after a real-time timeout. Update
 * also advances frame-by-frame sequences held in boolean fields: the 3-2-1 resume countdown, the
 * ninja dropping into the menu, and the jump from the menu into a run that ends in GamePlay.
 * Server actions share one pattern: if the client heartbeat fails, a handler is attached to
 * NetStatusChangedEvent and the server is re-enabled; otherwise the handler runs at once, sends
 * the request, and a result callback detaches itself and parses row 0 of the returned table. Menu
 * panels, dialogs and the treasure box move with iTween and Invoke, whose completion callbacks are
 * named by string and must match the method names here.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using GameProto;
using MobileClient;

public class CSBtnManager : MonoBehaviour
{
    #region Public

    
    // 忍者exe角色
    public CSNinja csNinja;

    // 倒数数字
    public CCNumericSprite STCountDownNumber;
    
    // 倒数时间
    private float flCountDownTime;
    
    // 是否倒数
    private bool isCountDown;
    
    // 暂停按钮
    public GameObject Btn_pause;

    // 倒数节点
    public GameObject ObjResume;

    // 查看附加的按钮
    public GameObject theBlack;

    // 截图用的材质
    public Material MatSC1;

    // 截图宽度
    private int width;

    // 截图高度
    private int height;

    // 截图的序号
    public int intSCIndex;
    
    // 忍者
    public Transform TrNinja;
    
    // 调试用数据
    public float fltest;

    // 菜单
    public Transform TrMenu;

    // 菜单1上部
    public Transform TrMenu_1U;

    // 菜单1下部
    public Transform TrMenu_1D;

    // 右边所有菜单
    public Transform TrAllMenuRight;

    // 菜单2上部
    public Transform TrAllMenu1Up;

    // 菜单2上部
    public Transform TrAllMenu2Up;

    // 下一步按钮
    public Transform TrBtnNext;

    // 游戏开始按钮
    public Transform TrBtnPlay;

    // 返回菜单1按钮
    public Transform TrBackToMenu1;

    // 忍者学校
    public GameObject ObjSchool;

    // 忍者学校实例
    public GameObject theSchool;

    // 开启道具项目滑动列表
    public UIScrollList scrollListOpenItems;

    // 是否按钮不工作
    public bool isBtnNotWork;

    // 是否跳到游戏
    public bool isNinjaJumpToPlay;

    // 烟雾
    public GameObject ObjJumpSmoke;
    
    // 是否上跳
    public bool isNinjaJumpUp;
    
    // 是否天上
    public bool isNinjaSky;
    
    // 天上的时间
    public float flNinjaSkyTime;
    
    // 是否下降1
    public bool isNinjaJumpDown1;
    
    // 上次帧率
    public float flpreTime;
    
    // 相隔时间
    public float flTimeDelt;
    
    // 忍者暂停的时间
    public float flNinjaPauseTime;
    
    // 是否下降2
    public bool isNinjaJumpDown2;

    // 镜头抖动
    public bool isNinjaShakeCamera;

    // 宝箱
    public Transform TrTreasureBox;

    // 箱子
    public Transform TrBox;

    // 宝物图
    public PackedSprite PSTreaseType;

    // 宝箱光线
    public Transform TrLight;
    
    // 所有的宝物
    public Transform TrAllTreasure;

    // 各种宝物
    public Transform[] TrTreasures;

    // 宝物
    public int iSpecialTreasure;
    
    // 宝物个数
    public SpriteText STTreasureNum;

    // 任务奖励的金币数
    public SpriteText STMissionRewardCoinNum;
    
    // 箱子爆炸特效
    public GameObject ObjBoxExplosure;

    // 关闭宝箱
    public Transform TrCloseTreasureBox;

    // 宝物名称
    public SpriteText STTreasureTitle;

    // 宝物描述
    public SpriteText STTreasureDes;
    
    // 右侧菜单的NEW标志
    public Transform[] TrMenuNewLogo;

    // 任务小红点
    public CCTipsHint STMissionNum;

    // 新课程小红点
    public CCTipsHint STNewTitleHint;

    // 新教学小红点
    public CCTipsHint STNewTeaching;

    // 忍者没见人的位置
    public Transform TrNinjaPos_NoSeen;

    // 忍者成见的位置
    public Transform TrNinjaPos_Menu;

    // 忍者有点距离的位置
    public Transform TrNinjaPos_NoSeen_Forward;

    // 是否忍者上跳
    public bool isNinjaJumpUpShow;

    // 是否已经再显示
    public bool isNinjaJumpShow;

    // 播放站的动画
    public bool isPlayStandAnim;

    // 上次的两角度之间的位移
    public float fPreMagnitude;

    // 每日任务提示
    public GameObject p_DailyMission;

    // 每日任务
    public GameObject theDailyMission;

    public Transform TrArena;

    public Transform TrTutorial;

    // 购物体力的对象
    public GameObject p_buyEnergy;

    // 翻团
    public PackedSprite PSFanTuan;

    // 翻团特效
    public GameObject ObjFanTuanExp;

    // 打开项目表
    public UIScrollList SLOpenItems;

    // 设置
    public Transform TrSetting;

    // 教学列表
    public CCScrollList SLTutorialList;


    // 翻团加号
    public Transform TrFanTuanAdd;

    // 翻团里的文字
    public SpriteText STFanTuanAdd;


    // 返回UI最上层
    public Transform TrBtnHome;

    // 不是你的回合
    public Transform TrNotYourTurn;

    // 单例忍者菜单
    public static CSBtnManager singleBtnManager;

    // 人物信息
    public GameObject ObjCharacter;

    // 人物信息实例
    public GameObject theObjCharacter;
    
    // 龙信息
    public GameObject ObjDragon;

    // 龙信息实例
    public GameObject theObjDragon;
    

    // 投食小红点
    public CCTipsHint STFeedRewardNum;

    // 免费抽数小红点
    public CCTipsHint STWeaponFreeLottery;
    

    // 买钱物品确认
    public GameObject ObjBuyDialog;
    /// <summary>
    /// Created by the first OnShowPurchaseView and reused by later calls.
    /// </summary>
    private GameObject theBuyDialog;


    // 买玉的物体
    public GameObject ObjBuyCoin;
    /// <summary>
    /// Created by the first ShowBuyCoin call with a logo below 3, then reused for later calls.
    /// </summary>
    private GameObject theBuyCoin;

    // 忍者名牌
    public GameObject ObjNinjaTitle;
    private int iBuyIndex;     // 想购买的物品index


    // 加好友
    public GameObject ObjAddFriend;
    public GameObject theAddFriend;


    // 购买提示
    public GameObject ObjPurchasedHint;


    // 当前版本号
    public SpriteText STVersion;

    // 设置
    public GameObject ObjSetting;

    // 留言
    public GameObject ObjMessage;

    // 调试用的对话框
    public GameObject ObjDialog;

    // 激活码
    public GameObject ObjActivityCode;

    // 强制退出
    public GameObject ObjForceQuit;

    // 解锁快速模式
    public GameObject ObjUnlockSpeedMode;

    // 开启快速模式
    public GameObject ObjOpenSpeedMode;

    // 忍者养成进度
    public Transform TrNinjaLevelProgress;

    // 忍者养成进度显示
    public SpriteText STNinjaLevelProgress;
    

    // 购买项目免费ui
    public Transform TrBuyOpenItemFree;
    /// <summary>
    /// Shown instead of TrBuyOpenItemFree once BuyOpenItemIndex is above 0. ShowBuyOpenItemState
    /// switches the two by scale and fills STBuyOpenItemCost with the price for that index.
    /// </summary>
    public Transform TrBuyOpenItemMoney;
    public CCNumericSprite STBuyOpenItemCost;


    // 任务标志
    public Transform TrMissionLogo;

    // 排行的ＣＤ
    public Transform TrRankNextCDBg;
    

    // 隐藏的按钮
    public Transform[] TrHideBtns;

    // 普通路线
    public Transform TrPlayBtn_Normal;

    // 快速路线
    public Transform TrPlayBtn_Speed;

    // 忍者战争入口
    public GameObject ObjNinjaWarEntry;

    // 忍者战争领域选择界面
    public GameObject ObjNinjaWarsInterface;
    /// <summary>
    /// Made once by showNinjaWarInterface and destroyed by hideNinjaWarInterface.
    /// ClickNinjaWarErrorAcceptBtn acts only while this is null.
    /// </summary>
    private GameObject TheNinjaWarsInterface;


    // 忍者战争
    public GameObject ObjNinjaWars;
    /// <summary>
    /// Destroyed and recreated on each successful OnNinjaWarEntry. hideNinjaWar also destroys it.
    /// </summary>
    private GameObject TheNinjaWars;

    // 忍者战争预约结果界面
    public GameObject ObjNinjaWarsEnd;
    /// <summary>
    /// Rebuilt by EndSceneMenuShow whenever a Battle-mode run returns to the menu. Any previous
    /// instance is destroyed first.
    /// </summary>
    private GameObject TheNinjaWarsEnd;


    // 抽奖界面
    public GameObject ObjLotteryInterface;
    /// <summary>
    /// Destroyed and rebuilt on every exchange-list reply in OnCheckRandomExchangeItems.
    /// ClickLotteryResultAcceptBtn talks to its CSLottery component only while it exists.
    /// </summary>
    private GameObject TheLotteryInterface;


    // 历史排名界面
    public GameObject ObjNinjaWarHistory;
    private GameObject TheNinjaWarHistory;

    // 历史排名结算界面
    public GameObject ObjNinjaWarResult;
    private GameObject TheNinjaWarResult;


    private int completeCode = 2;
    private int uncompleteCode = 1;
    private int ErrorCode;
    private int modeCode;
    private byte[] CoNickName;
    private List<PvpResultPair> resultList = new List<PvpResultPair>();
    private List<PvpResultPair> resultListDetail = new List<PvpResultPair>();
    private PvpCompleteData CoData = new PvpCompleteData();
    private PvpCompleteData MyData = new PvpCompleteData();


    // 历史详情界面
    public GameObject ObjNinjaWarHistoryDetail;


    // 忍者战争选项提示界面
    public GameObject ObjNinjaWarChoose;
    private GameObject TheNinjaWarChoose;


    // 抽奖结果界面
    public GameObject ObjLotteryResult;
    private GameObject TheLotteryResult;


    // 兑换结果界面
    public GameObject ObjExchangeResult;
    private GameObject TheExchangeResult;


    private PvpResultPair resultPair = new PvpResultPair();
    private List<LotteryItemData> lotteryItemDataList = new List<LotteryItemData>();
    private LotteryRewardData lotteryRewardData = new LotteryRewardData();
    private int lotteryItemId;
    private int lotteryItemCount;
    private int fishGiftId;
    private int exchangeItemId;
    private int myWinCoinJade;
    private int myWinCup;
    private int myWinFish;
    private List<LotteryItemData> lotteryItemData = new List<LotteryItemData>();
    private List<WeaponItemData> weaponList = new List<WeaponItemData>();
    private PvpCost pvpCoinCost = new PvpCost();
    private PvpCost pvpJadeCost = new PvpCost();


    private int WeaponLotteryModel = 0;
    public GameObject ObjWeaponLotteryInterface;
    private GameObject TheWeaponLotteryInterface;
    public GameObject ObjWeaponLotteryResult;
    private GameObject TheWeaponLotteryResult;

    // 忍者图标
    public Transform TrJiaZi;

    // 购买新鮮魚的ＵＩ
    public GameObject ObjBuyFishDialog;

    /// <summary>
    /// ShowBuyCoin(3) destroys any previous instance before it creates a new one, so this field
    /// holds at most one dialog.
    /// </summary>
    private GameObject TheBuyFishDialog;

    // 购买新鮮魚的實例
    public GameObject ObjBuyFish;

    /// <summary>
    /// ShowBuyFishGift replaces any previous instance held here with a new one.
    /// </summary>
    private GameObject TheBuyFish;

    // 购买玉奖励信号
    public CCTipsHint STBuyJadeBonus;

    // 激活码
    public Transform TrActivityCode;

    /// <summary>
    /// Length of the current button lock, in real seconds. DisableBtn overwrites it, and Update
    /// compares realtimeSinceStartup - lastRealTime against it.
    /// </summary>
    private float maxTimeOut = 1f;


    // 按钮被锁定的起始时间
    private float lastRealTime;

    // 按钮锁定状态倒数结束标志
    private bool isBtnNotWorkCountDown;

    // 是否处在游戏暂停
    public bool isGamePause;

    // 暂停之前的游戏速度
    private float preTimeScale;

    // 暂停时间
    private float prePauseTime;

    // 教学结束是否回到暂停
    private bool isTutorialResume;

    // 上次翻页前的条目
    private int mLastPos;

    /// <summary>
    /// Holds the latest instance from ShowBuyEnergy. Each call creates a fresh instance and stores
    /// it here.
    /// </summary>
    public GameObject theBuyEnergy;

    /// <summary>
    /// Selects the active treasure-box flow. It is true after ClickOpenTreasureBox, for a daily
    /// mission reward that the server grants when the box is closed. It is false after
    /// ClickOpenTreasureBox2, for a bought box whose contents came from OpenMiracleEgg.
    /// </summary>
    private bool isMissionTreasure;

    // 魔镜类型
    private int mMiracleType;

    // 加密位，为什么要加密呢，因为魔境号是不能本地存起来的
    private string mJadeToSync = string.Empty;

    //奇梦购买奖励相关的信号量
    private string sSyncMiracleNum;
    /// <summary>
    /// Price read from buyOpenItemCost when the purchase starts. OnOpenMiracleEgg uses it only to
    /// choose between the free message and the priced message.
    /// </summary>
    private int miracleCost;
    private int iRandomNum;
    /// <summary>
    /// Quantity shown as "X" + numToAdd under a bought item, or the coin amount of a mission
    /// reward. RewardTreasure2 resets it to 1 and raises it only for the multi-count types.
    /// </summary>
    private int numToAdd;
    private byte bRandonIndex;
    private int[] RndBound = new int[14] { 120, 240, 360, 480, 600, 640, 680, 750, 820, 890, 950, 960, 963, 997 };
    /// <summary>
    /// Index last passed to ShowTreasure.
    /// </summary>
    private int iTreasureIdx;
    
    #endregion

    #region Private
    
    // 对话框
    private GameObject theDialog;

    // 忍者名片
    private GameObject theObjNinjaTitle;

    // 留言
    private GameObject theMessage;

    // 设置
    private GameObject theSetting;

    #endregion

    private void Start()
	{
        // Registers this component in the static singleBtnManager, which
        // ClickCloseLotteryInterface calls through. The field stays null until this Start has run.
        singleBtnManager = this;
        // Distance between the hidden ninja position and the menu ninja position, stored once at
        // start.
        fPreMagnitude = (TrNinjaPos_NoSeen.position - TrNinjaPos_Menu.position).magnitude;
        ShowMenu1Items();
        // The rank cooldown background is shown when the stored IsRankNextCD value is 0. That is
        // also the default when the key has never been written.
        if (PlayerPrefs.GetInt("IsRankNextCD", 0) == 0)
        {
            TrRankNextCDBg.gameObject.SetActive(true);
        }


        //////////////
        //weaponLottery
        completeCode = 2;
        uncompleteCode = 1;

        // Replaces the lists and data objects created by the field initialisers, so Start begins
        // with empty ones.
        resultList = new List<PvpResultPair>();
        resultListDetail = new List<PvpResultPair>();
        CoData = new PvpCompleteData();
        MyData = new PvpCompleteData();

        resultPair = new PvpResultPair();

        TrActivityCode.gameObject.SetActive(true);
	}

    // 刷新买东西的状态
    private void ShowBuyOpenItemState()
    {
        // Shows the free label while BuyOpenItemIndex is 0 and the priced label otherwise,
        // switching both by scale rather than activation. The price comes from buyOpenItemCost at
        // the same index, so the index must stay inside that array; ClickCloseTreasureBox2 raises
        // it by one after every bought box. For example, index 0 shows only the free label, and
        // index 2 shows the priced label with buyOpenItemCost[2].
        CSGlobalData theGD = PublicHolder.Instance.GlobalData;
        TrBuyOpenItemFree.localScale = Vector3.one * (theGD.BuyOpenItemIndex == 0 ? 1 : 0);
        TrBuyOpenItemMoney.localScale = Vector3.one * (theGD.BuyOpenItemIndex == 0 ? 0 : 1);

        STBuyOpenItemCost.Text = theGD.buyOpenItemCost[theGD.BuyOpenItemIndex].ToString();
    }

    private void Update()
    {
        // Runs every frame but does nothing until GlobalData exists. The button lock and the
        // resume countdown are timed with Time.realtimeSinceStartup, so they keep working while
        // Time.timeScale is 0 during a pause. The ninja animations advance only in GameMenu state.
        // Each animation is a chain of boolean flags, with one active phase handing over to the
        // next.
        if (PublicHolder.Instance.GlobalData == null)
        {
            return;
        }
        // 检查按钮点击转态
        if (isBtnNotWorkCountDown && Time.realtimeSinceStartup - lastRealTime > maxTimeOut)
        {
            isBtnNotWorkCountDown = false;
            isBtnNotWork = false;
        }

        // Each number of the 3-2-1 countdown stays for 0.8 real seconds, because
        // ChangeCountDownText resets flCountDownTime on each step. The game therefore resumes
        // about 2.4 seconds after ClickResumeBtn.
        if (isCountDown && Time.realtimeSinceStartup > flCountDownTime + 0.8f)
        {
            ChangeCountDownText();
        }
        if (PublicHolder.Instance.GlobalData.theGameState == GameState.GameMenu)
        {
            // 忍者菜单上升
            if (isNinjaJumpShow)
            {
			    // Moves the ninja toward TrNinjaPos_Menu at 610 units per CSNinja.adjustDeltaTime
			    // step until it is within 10 units, then snaps it 30 units left of that point.
			    // With a step of 12.2 units, a ninja 11 units away overshoots to 1.2 units past
			    // the point and snaps on the next frame.
			    Vector3 NinjaDistance = TrNinja.position - TrNinjaPos_Menu.position;

                if (NinjaDistance.magnitude > 10f)
                {
				    TrNinja.position -= CSNinja.adjustDeltaTime * NinjaDistance.normalized * 610f;
                }
                else
                {
                    TrNinja.position = TrNinjaPos_Menu.position + new Vector3(-30f, 0f, 0f);
                    // Landing releases the button lock that NinjaShowOn set directly.
                    isNinjaJumpShow = false;
                    isBtnNotWork = false;

                    // NinjaShowOn(true) sets isPlayStandAnim. In that case the ninja plays Floor
                    // and switches to stand one second later, instead of its per-character menu
                    // animation. The flag is then cleared, so the next landing uses the menu
                    // animation again.
                    if (isPlayStandAnim == false)
                    {
                        PlayMenuCharacterAnim();
                    }
                    else
                    {
                        csNinja.NinjaAnim.animation.Play("Floor");
                        Invoke("PlayStandAnim", 1f);
                        isPlayStandAnim = false;
                    }

                    // The landing smoke is parented to the main camera, so it moves with the
                    // camera.
                    GameObject smoke = (GameObject)Instantiate(csNinja.p_smokedown, TrNinjaPos_Menu.position + new Vector3(-10f, -17f, 0f), Quaternion.identity);  
                    smoke.transform.parent = Camera.mainCamera.transform;

                    isBtnNotWork = false;
                }
            }
            if (isNinjaJumpUpShow)
            {
                // Trail rendering is switched off once the rising ninja passes world y 150.
                if (TrNinja.position.y > 150)
                {
                    DisableTrailRender();
                }

                // The rise toward TrNinjaPos_NoSeen_Forward continues at 600 units per step until
                // PlayNinjaJumpOnArena sets isNinjaJumpShow. That same flag ends this phase, so
                // the drop handled above takes over.
                if (!isNinjaJumpShow)
                {
                    Vector3 NinjaDistance = TrNinja.position - TrNinjaPos_NoSeen_Forward.position;
                    if (NinjaDistance.magnitude > 0)
                    {
                        TrNinja.position -= CSNinja.adjustDeltaTime * NinjaDistance.normalized * 600f;
                    }            
                }
                else
                {
                    isNinjaJumpUpShow = false;
                }
            }
            // 从菜单跳到游戏
            if (isNinjaJumpToPlay)
            {
                // The menu-to-run jump is a chain of phases, each flag set by the phase before it:
                // rise, sky pause, first drop, slow-motion shake, second drop, then a fade to
                // black that calls GamePlay. NinjaJumpToPlay starts the chain by setting
                // isNinjaJumpToPlay and isNinjaJumpUp.
                if (isNinjaJumpUp)
                {
				    // Rises with local velocity (300, 1000) per unit step until local y reaches
				    // 500. It then shrinks the ninja to 0.8 and waits one second in the sky.
				    if (TrNinja.localPosition.y < 500f)
				    {
					    TrNinja.localPosition += new Vector3(CSNinja.adjustDeltaTime * 300f, CSNinja.adjustDeltaTime * 1000f, 0f);
				    }
				    else
				    {
					    isNinjaJumpUp = false;
					    isNinjaSky = true;
					    flNinjaSkyTime = 1f;
                        TrNinja.localScale = Vector3.one * 0.8f;
				    }
                }

                if (isNinjaSky)
                {
				    // When the one second runs out, the ninja is placed at local y 200, its trail
				    // is enlarged, it plays down, and the first drop starts.
				    flNinjaSkyTime -= CSNinja.adjustDeltaTime;
				    if (flNinjaSkyTime < 0f)
				    {
					    csNinja.EnlargeTrailRender();

					    TrNinja.localPosition = new Vector3(TrNinja.localPosition.x, 200f, TrNinja.localPosition.z);
					    isNinjaJumpDown1 = true;
					    csNinja.NinjaAnim.animation.Play("down");
					    isNinjaSky = false;
                        CSAudioControl.singleAudio.PlayAU_OPFall();
				    }
                }

                if (isNinjaJumpDown1)
                {
				    // Falls 1500 units per step, drifting 200 to the right, until local y is 50 or
				    // less. It then drops Time.timeScale to 0.1 and plays the menu shake at speed
				    // 20.
				    if (TrNinja.localPosition.y > 50f)
				    {
					    TrNinja.localPosition -= new Vector3(CSNinja.adjustDeltaTime * (-200f), CSNinja.adjustDeltaTime * 1500f, 0f);
				    }
				    else
				    {
					    isNinjaJumpDown1 = false;
					    Time.timeScale = 0.1f;

					    TrMenu.gameObject.animation.Play("Anim_MenuShake");
					    TrMenu.animation["Anim_MenuShake"].speed = 20f;

					    // The start of the slow-motion window and the last-frame time both come
					    // from realtimeSinceStartup, because frame-based time runs at a tenth of
					    // real speed while timeScale is 0.1.
					    flNinjaPauseTime = flpreTime = Time.realtimeSinceStartup;
					    isNinjaShakeCamera = true;
				    }
                }

                if (isNinjaShakeCamera)
                {
				    // Computes its own real-time frame step. During the 0.5 real seconds of shake,
				    // the ninja sinks 100 units and drifts 50 per real second regardless of
				    // timeScale. After that, timeScale and the shake animation return to normal
				    // speed and the second drop begins.
				    flTimeDelt = Time.realtimeSinceStartup - flpreTime;
				    flpreTime = Time.realtimeSinceStartup;

				    // Pins the menu's x to 0 and z to 20 on every frame of the shake, keeping only
				    // its y.
				    TrMenu.localPosition = new Vector3(0f, TrMenu.localPosition.y, 20f);
				    if (Time.realtimeSinceStartup - flNinjaPauseTime < 0.5f)
				    {
					    TrNinja.localPosition -= new Vector3(flTimeDelt * (-50f), flTimeDelt * 100f, 0f);
					    flpreTime = Time.realtimeSinceStartup;
				    }
				    else
				    {
					    isNinjaShakeCamera = false;
					    Time.timeScale = 1f;
					    TrMenu.animation["Anim_MenuShake"].speed = 1f;
					    isNinjaJumpDown2 = true;
				    }	
                }

                if (isNinjaJumpDown2)
                {
				    // Second drop: falls 1500 per step with a 300 drift until local y is below
				    // -300. It then stops the menu animation and fades theBlack to full alpha in
				    // 0.2 seconds; the fade's oncomplete calls GamePlay on this object.
				    if (TrNinja.localPosition.y > -300f)
				    {
					    TrNinja.localPosition -= new Vector3(CSNinja.adjustDeltaTime * (-300f), CSNinja.adjustDeltaTime * 1500f, 0f);
				    }
				    else
				    {
					    TrMenu.gameObject.animation.Stop();
					    isNinjaJumpDown2 = false;
					    theBlack.SetActive(true);
					    iTween.ColorTo(theBlack,iTween.Hash("a",1,"time",0.2f,"oncomplete","GamePlay","oncompletetarget",this.gameObject));
					    isNinjaJumpToPlay = false;
				    }
                }   
            }
        }

    }

    // 菜单角色要播放的动画
    public void PlayMenuCharacterAnim()
    {
        // Resets the run clip to normal speed and stops the current clip, then chooses the menu
        // pose from the ninja handler's name. Where Play is followed by CrossFade, the second clip
        // blends in from the first. Names without a case play run.
        csNinja.NinjaAnim["run"].speed = 1f;
        csNinja.NinjaAnim.animation.Stop();
        switch (PublicHolder.Instance.GlobalData.ninjaHandler.NinjaName)
        {
            case NinjaName.TieJia:
                csNinja.NinjaAnim.animation.Play("run");
                csNinja.NinjaAnim.animation.CrossFade("baifa");
                break;
            case NinjaName.monkey:
                csNinja.NinjaAnim.animation.Play("wukong");
                break;
            case NinjaName.AJMD:
                csNinja.NinjaAnim.animation.Play("run-ji");
                csNinja.NinjaAnim.animation.CrossFade("tiejia");
                csNinja.NinjaAnim["run-ji"].speed = 1f;
                break;
            case NinjaName.XiaoShimei:
                csNinja.NinjaAnim.animation.Play("run-girl");
                csNinja.NinjaAnim.animation.Play("sigui2");
                csNinja.NinjaAnim["run-girl"].speed = 1f;
                break;
            case NinjaName.Sigui:
                csNinja.NinjaAnim.animation.Play("run");
                csNinja.NinjaAnim.animation.CrossFade("sigui3");
                csNinja.NinjaAnim["run-girl"].speed = 1f;
                break;
            case NinjaName.Baifa:
                csNinja.NinjaAnim.animation.Play("run-white");
                csNinja.NinjaAnim["run-white"].speed = 1f;
                break;
            case NinjaName.Yuxue:
                csNinja.NinjaAnim.animation.Play("run-soul");
                csNinja.NinjaAnim["run-soul"].speed = 1f;
                break;
            default:
                csNinja.NinjaAnim.animation.Play("run");
                break;
        }
    }

    private void ChangeCountDownText()
    {
        // Steps the shown number from 3 to 2 to 1, restarting the 0.8 second window each time. Any
        // other text, including 1, hides the number, stops the countdown and resumes play.
        // isCountDown is cleared before GameResume so that Update does not call this method again
        // on the next frame.
        if (STCountDownNumber.Text == "3")
        {
            STCountDownNumber.Text = "2";
            flCountDownTime = Time.realtimeSinceStartup;
        }
        else if (STCountDownNumber.Text == "2")
        {
            STCountDownNumber.Text = "1";
            flCountDownTime = Time.realtimeSinceStartup;
        }
        else
        {
            STCountDownNumber.transform.localScale = Vector3.zero;
            isCountDown = false;
            GameResume();
        }
    }


    #region Button_Public

    // 禁用按钮
    public void DisableBtn(float _time)
    {
        // Starts a button lock of _time real seconds. A pending EnableBtn invoke is cancelled so
        // it cannot end this lock early. Each call restarts the timer, so DisableBtn(20) followed
        // by DisableBtn(2) leaves a 2 second lock.
        CancelInvoke("EnableBtn");
        lastRealTime = Time.realtimeSinceStartup;
        maxTimeOut = _time;
        isBtnNotWork = true;
        isBtnNotWorkCountDown = true;
    }

    // 按钮点击事件 -> 开始游戏
    public void ClickPlayBtn()
    {
        // Ignored while locked. Otherwise it locks for 20 seconds; OnStartGame2 shortens that to 2
        // seconds on a parsed reply, and the energy check below ends it at once.
        if (isBtnNotWork)
        {
            return;
        }

        DisableBtn(20f);

        // 清理内存
        System.GC.Collect();

        // 修改预存默认值
        csNinja.iPreContinueNinja = (int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName;

        // 判断体力
        if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Battle
            || PublicHolder.Instance.GlobalData.theGameMode == GameMode.Normal)
        {
            // Normal and Battle runs need energy unless iFanTuanIndex is not 0. With no such item
            // and energy at 0 or below, the energy shop opens and the lock is lifted so the player
            // can click again.
            if ((PublicHolder.Instance.GlobalData.iFanTuanIndex == 0) &&
                (PublicHolder.Instance.GlobalData.Energy.Energy <= 0))
            {
                ShowBuyEnergy();
                isBtnNotWork = false;
                return;
            }
        }
        switch (PublicHolder.Instance.GlobalData.theGameMode)
        {
            case GameMode.Normal:
                // A failed heartbeat means the connection must be rebuilt. The handler is removed
                // and then added, so it is attached only once; a wait circle shows, and
                // EnableServer(false) is called. OnClickPlayBtn_NormalMode then runs when the
                // network status changes, or directly when the heartbeat succeeds.
                if (PublicHolder.Instance.GlobalData.client.HeartBeat() == false)
                {
                    PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickPlayBtn_NormalMode;
                    PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnClickPlayBtn_NormalMode;
                    CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
                    PublicHolder.Instance.GlobalData.EnableServer(false);
                }
                else
                {
                    OnClickPlayBtn_NormalMode(true);
                }
                break;
            case GameMode.Battle : 
                // Battle runs do not send StartGame2 here. The FanTuan effect plays on PSFanTuan,
                // and EnterNinjaWar follows one second later.
                GameObject gofan = (GameObject)Instantiate(ObjFanTuanExp);
                gofan.transform.parent = PSFanTuan.transform;
                gofan.transform.localPosition = new Vector3(0, 0, -20);
                PSFanTuan.transform.animation.Play();
                Invoke("EnterNinjaWar", 1);
                break;
            default:
                // 如果是新手教学，先把学校干掉
			    if (theSchool != null)
			    {
				    theSchool.GetComponent<CSNinjaSchool>().HideSchoolForAMoment();
			    }

                // 清除站立和暂停
                CancelInvoke("PlayStandAnim");

                // 游戏状态从操作确认变为暂停
                Invoke("NinjaReadyToPlay", 1f);
                // Other modes start the run locally without a server call. NinjaReadyToPlay is
                // scheduled one second ahead and the pause flag is cleared.
                isGamePause = false;
                break;
        }
    }
    
    private void EnterSelectOpponent()
    {
        PSFanTuan.transform.animation.Play();
    }

    private void OnClickPlayBtn_NormalMode(bool isSuccess)
    {
        // Detaches itself first, so a later status change does not start a second game. On success
        // it subscribes OnStartGame2, clears queued client packages and sends StartGame2. The
        // request carries the equipped weapon and FanTuan indexes cast to bytes, and a flag of 1
        // for Battle mode or 0 otherwise. On failure nothing is sent.
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickPlayBtn_NormalMode;
        if (isSuccess)
        {
            CSGlobalData theGD = PublicHolder.Instance.GlobalData;
            PublicHolder.Instance.NetworkCallback.Callback_StartGame2_Event -= OnStartGame2;
            PublicHolder.Instance.NetworkCallback.Callback_StartGame2_Event += OnStartGame2;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            theGD.client.ClearAllSendPackages();
            theGD.client.StartGame2(
                theGD.myId,
                theGD.DeviceInfo,
                1,
                (byte)theGD.iWeaponIndex,
                (byte)theGD.iFanTuanIndex,
                (byte)((theGD.theGameMode == GameMode.Battle) ? 1 : 0),
                true);
        }
    }
    private void OnStartGame2(bool isSuccess, DataFormat.Table tab)
    {
        // Parses row 0 of the reply. Column 0 is the state, and text that is not a number counts
        // as 0, the success path. The success columns are: 1 game token, 2 and 3 energy, 5 and 4
        // passed to Bank.Reset in that order, 6 fame, 7 big title, 8 server time. A failed or
        // empty reply only hides the wait circle.
        PublicHolder.Instance.GlobalData.Logger(" OnStartGame" + isSuccess.ToString() + "tab is " + tab);

        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_StartGame2_Event -= OnStartGame2;
        if (isSuccess && tab != null && tab.Value.Count > 0)
        {
            // Shortens the 20 second lock from ClickPlayBtn to 2 seconds once any reply is parsed.
            DisableBtn(2f);

            int state = 0;
            if (!int.TryParse(tab.Value[0][0], out state))
            {
                state = 0;
            }
            switch (state)
            {
                case 0:
                    #region succsee
                    if (PublicHolder.Instance.GlobalData.isNewWeaponGuide)
                    {
                        CSNinja.singleNinja.ShowNewWeaponGuide(null, 13);
                    }

                    // 1. 拿到 Game Token
                    uint uiGameToken = 0;                    
                    if (!uint.TryParse(tab.Value[0][1], out uiGameToken))
                    {
                        uiGameToken = 0;
                    }
                    // A token of 0, whether missing or unparseable, aborts before anything else is
                    // stored and shows message 17.
                    if (uiGameToken <= 0)
                    {
                        CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinja[17], 2);
                        return;
                    }
                    PublicHolder.Instance.GlobalData.GameToken = uiGameToken;

                    // 2. 体力信息
                    PublicHolder.Instance.GlobalData.Energy.Reset(tab.Value[0][2], tab.Value[0][3]);
                    
                    // 3. 魔法石&玉
                    PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][5], tab.Value[0][4], true);
                    
                    // 4. 称号
                    int bigTitle = 0;
                    // Title level and fame fall back to 0 when their columns are not numbers. The
                    // title is cast to a byte.
                    if (!int.TryParse(tab.Value[0][7], out bigTitle))
                    {
                        bigTitle = 0;
                    }
                    uint fame = 0;
                    if (!uint.TryParse(tab.Value[0][6], out fame))
                    {
                        fame = 0;
                    }
                    PublicHolder.Instance.GlobalData.Title.CoverTitleSystem(fame, (byte)bigTitle);

                    //  6. 体力时间
                    PublicHolder.Instance.GlobalData.UpdateSystemTimeFromServer(tab.Value[0][8], false);

                    //  7. 投食死神
                    csNinja.CheckWeponAndSkill();


                    // 8 开始游戏
                    CSAudioControl.singleAudio.PlayAu_NinjaGetSkillball();

                    // 普通模式播放翻团特效
                    if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Normal)
                    {
                        // Normal mode plays the FanTuan effect here, after the server has accepted
                        // the run. Battle mode plays it in ClickPlayBtn or ClickPlayBtnEntry
                        // instead.
                        GameObject gofan = (GameObject)Instantiate(ObjFanTuanExp);
                        gofan.transform.parent = PSFanTuan.transform;
                        gofan.transform.localPosition = new Vector3(0, 0, -20);
                        PSFanTuan.transform.animation.Play();
                    }

                    // 清除站立和暂停
                    CancelInvoke("PlayStandAnim");
                    // Both pending invokes are cancelled first, so a repeated reply cannot
                    // schedule NinjaReadyToPlay twice.
                    CancelInvoke("NinjaReadyToPlay");

                    // 游戏状态从操作确认变为暂停
                    Invoke("NinjaReadyToPlay", 1f);
                    isGamePause = false;
                    #endregion
                    break;
                case -1:
                    #region 体力信息不存在
                    // States -1 and -2 open the force quit dialog, with hint 0 and hint 1
                    // respectively.
                    GenForceQuit(0, -1);
                    #endregion
                    break;
                case -2:
                    #region 体力错误
                    GenForceQuit(1, -2);
                    #endregion
                    break;
                case -3:
                    #region 使用忍者装备不匹配
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInBtnManager[0], 2);
                    // States -3 and -4 reset the rejected equipment index to 0, so the next
                    // request sends none. State -4 also redraws the FanTuan sprite.
                    PublicHolder.Instance.GlobalData.iWeaponIndex = 0;
                    #endregion
                    break;
                case -4:
                    #region 使用翻团不匹配
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInBtnManager[1], 2);
                    PublicHolder.Instance.GlobalData.iFanTuanIndex = 0;
                    ShowFanTuan();
                    #endregion
                    break;
                case -5:
                    #region 体力不足
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInBtnManager[2], 2);
                    // State -5 reads energy from columns 1 and 2, one place earlier than on
                    // success, before opening the energy shop.
                    PublicHolder.Instance.GlobalData.Energy.Reset(tab.Value[0][1], tab.Value[0][2]);
                    ShowBuyEnergy();
                    #endregion
                    break;
                case -6:
                    #region PVPData
                    CSReceiveRewardDialog.Instance.ShowReceivedWord("PVP Data Not Matched!", 2);
                    #endregion
                    break;
                default:
                    break;
            }
        }
    }

    public void GenForceQuit(int _idx, int _errorCode)
    {
        // Creates a new force quit dialog on each call and hands it the hint index and the error
        // code.
        GameObject forcequitInstance = (GameObject)Instantiate(ObjForceQuit);
        forcequitInstance.GetComponent<CSForceQuit>().iForceHint = _idx;
        forcequitInstance.GetComponent<CSForceQuit>().ErrorCode = _errorCode;
    }

    private void NinjaReadyToPlay()
    {
        // Starts the take-off: the ninja moves under the main camera and plays op. Three timed
        // steps follow: the colour change at 0.4 s, the jump sound at 1.9 s and NinjaJumpToPlay at
        // 2 s. Each is cancelled before it is scheduled, so only one of each is ever pending.
        PublicHolder.Instance.GlobalData.isUpdateMessage = true;

        // 忍者移到照相机下
        TrNinja.parent = Camera.mainCamera.transform;

        // 忍者播放动画
        csNinja.NinjaAnim.animation.Stop();
        csNinja.NinjaAnim.animation.Play("op");

        // 重复动作
        CancelInvoke("PlayNinjaJumpAudio");
        CancelInvoke("NinjaJumpToPlay");
        CancelInvoke("MenuSceneChangeColor");

        // 重新设定时间
        Invoke("PlayNinjaJumpAudio", 1.9f);
        Invoke("NinjaJumpToPlay", 2f);
        Invoke("MenuSceneChangeColor", 0.4f);

        // 小键盘退场动画
        if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Normal)
        {
            // In Normal mode, both halves of menu 1 slide out (top to y 200, bottom to y -200).
            // DeactiveMenu1 hides the panel when the bottom half finishes.
            iTween.Stop(TrMenu_1D.gameObject);
            iTween.Stop(TrMenu_1U.gameObject);
            iTween.MoveTo(TrMenu_1U.gameObject, iTween.Hash("y", 200, "time", 0.5f, "islocal", true));
            iTween.MoveTo(TrMenu_1D.gameObject, iTween.Hash("y", -200, "time", 0.5f, "islocal", true, "oncomplete", "DeactiveMenu1", "oncompletetarget", this.gameObject));
        }
    }

    private void MenuSceneChangeColor()
    {
        CSAudioControl.singleAudio.PlayAu_ShowSword();
        csNinja.NormalChangeToColor();
    }

    private void PlayNinjaJumpAudio()
    {
        CSAudioControl.singleAudio.PlayAU_OPJump();
    }

    private void NinjaJumpToPlay()
    {
        // 跳起来
        isNinjaJumpToPlay = true;
        // These two flags are where Update's jump chain starts. The jump smoke is parented under
        // TrMenu near the menu position.
        isNinjaJumpUp = true;

        GameObject smoke = (GameObject)Instantiate(ObjJumpSmoke, TrNinjaPos_Menu.position + new Vector3(-7f, -5f, 0f), Quaternion.identity);  
        smoke.transform.parent = TrMenu.transform;
    }

    public void GamePlay()
    {
        // Reached from the fade at the end of the jump chain. It clears the button lock and stops
        // UI camera movement. It moves the ninja from the camera to the camera's parent at (-150,
        // 150) with scale 0.3, starts the run and stops the main music.
        isBtnNotWork = false;

        PublicHolder.Instance.GlobalData.isUICameraMove = false;
        TrNinja.parent = Camera.mainCamera.transform.parent;
        TrNinja.position = new Vector3(-150f, 150f, TrNinja.position.z);
		TrNinja.localScale = Vector3.one * 0.3f;
		csNinja.PlayTheGame();
		DisableTrailRender();

        CSAudioControl.singleAudio.Au_Main.Stop();
    }

    // 点击暂停
    public void ClickPauseBtn()
    {
        // In a tutorial, the current timeScale is saved so GameResume can restore it, and the
        // tutorial dimmer is hidden.
        if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Tutorial)
        {
            // 停止教学的灰色
            preTimeScale = Time.timeScale;
            csNinja.csTutorialHint.theBlack.renderer.enabled = false;
        }

        isGamePause = true;

        // 背景音乐暂停
        CSAudioControl.singleAudio.StopBGMusic(false);

        PublicHolder.Instance.GlobalData.EnableBtnCountDown(0.2f);

        // 设置界面或者暂停界面出现
        iTween.ScaleTo(Btn_pause, iTween.Hash("scale", Vector3.zero, "time", 0.1f, "ignoretimescale", true));

        // The pause button tween and the dimming use ignoretimescale because GamePause sets
        // timeScale to 0 before they finish. Without it, iTween would stall them.
        ObjResume.SetActive(true);
        ObjResume.GetComponent<CSOnEnable>().Show();

        csNinja.csEnemy.ShowDistance();

        // 修改暗度，防止过分明亮
        theBlack.SetActive(true);
        iTween.Stop(theBlack);
        iTween.ColorTo(theBlack, iTween.Hash("a", 0.6f, "time", 0.05f, "ignoretimescale", true));

        GamePause();

        // The home button is hidden in Battle mode and shown in all other modes.
        if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Battle)
        {
            TrBtnHome.localScale = Vector3.zero;
        }
        else
        {
            TrBtnHome.localScale = Vector3.one;
        }
    }

    // 游戏暂停
    private void GamePause()
    {
        // 游戏状态点击显示炸弹 按钮隐藏
        if (PublicHolder.Instance.GlobalData.iOperationMode == 0
            && PublicHolder.Instance.GlobalData.theGameMode != GameMode.Tutorial)
        {
            csNinja.HideMovtionBtns();
        }

        // Stops game time. PauseCount counts pauses, and prePauseTime marks the real time so that
        // GameResume can add the paused span to PauseTime. Motion buttons are hidden first, but
        // only in operation mode 0 and outside tutorials.
        Time.timeScale = 0;
        csNinja.PauseCount++;
        prePauseTime = Time.realtimeSinceStartup;
    }

    // 点击暂停
    public void ClickResumeBtn()
    {
        // Resumes through a countdown rather than at once. The number is reset to 3 and shown, the
        // pause panel hides, and Update steps the count from flCountDownTime.
        PublicHolder.Instance.GlobalData.EnableBtnCountDown(5f);

        // 清除可能存在的暂停信号
        CancelInvoke("GamePause");

        STCountDownNumber.Text = "3";
        STCountDownNumber.transform.localScale = Vector3.one;
        if (ObjResume.activeSelf)
        {
            ObjResume.GetComponent<CSOnEnable>().Hide();
        }
        isCountDown = true;
        flCountDownTime = Time.realtimeSinceStartup;
    }

    // 游戏继续
    private void GameResume()
    {
        // Adds the real seconds since GamePause to csNinja.PauseTime; for example, pausing at
        // 100.0 and resuming at 112.4 adds 12.4. The time scale returns to the saved tutorial
        // value, or to 1 in other modes.
        csNinja.csEnemy.HideDisMark();
        csNinja.PauseTime += Time.realtimeSinceStartup - prePauseTime;
        isGamePause = false;

        PublicHolder.Instance.GlobalData.isBtnClick = false;

        if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Tutorial)
        {
            // 恢复教学的灰色
            Time.timeScale = preTimeScale;
            csNinja.csTutorialHint.theBlack.renderer.enabled = true;
        }
        else
        {
            Time.timeScale = 1;
        }


        // 游戏状态点击显示炸弹 按钮隐藏
        if (PublicHolder.Instance.GlobalData.iOperationMode == 0)
        {
            csNinja.EnlargeMovtionBtns();
        }

        // 检查忍者是否在游戏中继续
        if (csNinja.theContinueBoard != null)
        {
            // With a continue board open, resuming restarts its 10 second countdown and leaves
            // theBlack and the music as they are. Otherwise the dimmer is cleared at once and the
            // background music starts again.
            csNinja.theContinueBoard.GetComponent<CSContinueNinjaLogic>().StartCountDown(10);
        }
        else
        {
	        theBlack.renderer.material.color = Vector4.zero;
	        TheBlackaTo0();

	        // 重新开始播放游戏音乐
	        CSAudioControl.singleAudio.PlayBGWhenContinue();
    	}

        Btn_pause.transform.localScale = Vector3.one;
        // The number object is hidden again half a second later.
        Invoke("EmptyCountDownWord", 0.5f);
    }

    private void EmptyCountDownWord()
    {
        STCountDownNumber.transform.localScale = Vector3.zero;
    }

    private void TheBlackaTo0()
    {
        theBlack.SetActive(false);
    }

    // 点击继续游戏
    private void ClickContinueBtn()
    {
        csNinja.ContinueGame();
    }

    // 点击截图测试
    private void ClickScreenShotTest()
    {
        if (intSCIndex > 2)
        {
            return;
        }

        intSCIndex = 1;
        StartCoroutine("DoScreenShot");
    }

    // 截图测试: 画面画完后连截两张 (ScreenShot1.png, ScreenShot2.png), 截完后按钮不再起作用
    private System.Collections.IEnumerator DoScreenShot()
    {
        while (intSCIndex <= 2)
        {
            yield return new WaitForEndOfFrame();
            Application.CaptureScreenshot("ScreenShot" + intSCIndex.ToString() + ".png");
            intSCIndex++;
        }
    }

    // 菜单界面->商店
    private void ClickMenuToStoreBtn()
    {
        if (isBtnNotWork)
        {
            return;
        }

        // Fades theBlack to full alpha over 0.5 s. MenuStoreShow then hides the menu and fades
        // theBlack back out.
        theBlack.SetActive(true);
        iTween.ColorTo(theBlack, iTween.Hash("a", 1, "time", 0.5f, "oncomplete", "MenuStoreShow", "oncompletetarget", this.gameObject));
    }

    private void MenuStoreShow()
    {
        TrMenu.gameObject.SetActive(false);
        TrMenu.localPosition = new Vector3(0, 0, 20);
        csNinja.NinjaAnim.animation.Play("run");
        // The fade-out waits 0.3 s and lasts 0.3 s; then TheBlackaTo0 deactivates theBlack.
        iTween.ColorTo(theBlack, iTween.Hash("a", 0, "time", 0.3f, "delay", 0.3f, "oncomplete", "TheBlackaTo0", "oncompletetarget", this.gameObject));
    }

    // 点击
    public void ClickEndSceneToMenu()
    {
        if (isBtnNotWork)
        {
            return;
        }

        Debug.Log("click end scene to menu");

        // Locks buttons for one second. It sets GameMenu state before the fade, and Update's menu
        // animations are processed only in that state. The fade to black ignores timeScale, and
        // EndSceneMenuShow rebuilds the menu once the screen is black.
        DisableBtn(1f);

        theBlack.SetActive(true);
        iTween.Stop(theBlack);
        PublicHolder.Instance.GlobalData.theGameState = GameState.GameMenu;

        iTween.ColorTo(theBlack, iTween.Hash("a", 1, "time", 0.5f, "ignoretimescale", true,
											 "oncomplete", "EndSceneMenuShow", "oncompletetarget", this.gameObject));

        showNinjaWarEntry();
    }

    public void EndSceneMenuShow()
    {
        Debug.Log(" end scene menu show");
        // Runs behind a fully black screen. It resets the finished run, restores menu 1 and the
        // ninja, then fades theBlack out in 0.1 s and calls UpdateRankCompetition. Clearing
        // hasInitRankList and hasInitFriendList makes those lists build again after every run. In
        // Battle mode the war result view is recreated, replacing any old one; hideTheblack also
        // ends here.
        csNinja.GameOverInitial();
        ShowMenu1();
        csNinja.FinalScoreBoardHide();
        csNinja.NinjaAtMenu();
        TrMenu.gameObject.SetActive(true);
        TrMenu.localPosition = new Vector3(0, 0, 20);

        //2012/10/26 增加判断是否需要初始化  --> 2012/11/06 根据每次游戏完成了才初始化
        iTween.Stop(theBlack);
        CSNinja.singleNinja.hasInitRankList = false;
        CSNinja.singleNinja.hasInitFriendList = false;
        iTween.ColorTo(theBlack, iTween.Hash("a", 0, "time", 0.1f, "oncomplete", "UpdateRankCompetition", "oncompletetarget", this.gameObject));
        if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Battle)
        {
            if (TheNinjaWarsEnd != null)
            {
                Destroy(TheNinjaWarsEnd);
            }
            TheNinjaWarsEnd = (GameObject)Instantiate(ObjNinjaWarsEnd);
        }
    }

    private void UpdateRankCompetition()
    {
        // Deactivates theBlack, then refreshes the rank competition unless GlobalData still needs
        // to be initialised again.
        TheBlackaTo0();

        if(PublicHolder.Instance.GlobalData.IsNeedInitAgain == false)
            csNinja.UpdateRankCompetition();
    }

    private void MoveScrollList()
    {
        // Scrolls the open-item list back to its first entry and refreshes the coin and jade
        // numbers. It is called 0.1 s after UpdateOpenItemAndStartBtn.
        scrollListOpenItems.ScrollListTo(0);
        UpdateMoneyView();
    }

    // 游戏界面回菜单
    public void ClickResumeSceneToMenu()
    {
        // Leaves a paused or running game for the menu. It clears a background change in progress,
        // hides the tutorial hint and resets the run. It sets GameMenu state and timeScale 1
        // before the half-second fade to black, whose oncomplete calls ResumeSceneToMenu.
        if (CSNinja.isChangingBG)
        {
            csNinja.ObjCloud.GetComponent<CSCloudControl>().DisableCloud();
        }

        if (csNinja.csTutorialHint != null)
        {
            csNinja.csTutorialHint.gameObject.SetActive(false);
		}

        csNinja.GameOverInitial();

        // 游戏状态置为系统菜单
        PublicHolder.Instance.GlobalData.theGameState = GameState.GameMenu;

        // 游戏速度置为1
        Time.timeScale = 1;

        // 修改暂停按钮大小，无需暂停按钮
        Btn_pause.transform.localScale = Vector3.one;

        // 关闭继续设置按钮
        ObjResume.GetComponent<CSOnEnable>().Hide();

        // 修改暗度移动
        theBlack.SetActive(true);
        iTween.Stop(theBlack);
        iTween.ColorTo(theBlack, iTween.Hash("a", 1, "time", 0.5f, "ignoretimescale", true,
											 "oncomplete", "ResumeSceneToMenu", "oncompletetarget", this.gameObject));

        CSNinja.singleNinja.hasInitRankList = false;
        CSNinja.singleNinja.hasInitFriendList = false;

        // 倒数要重新初始化
        STCountDownNumber.transform.localScale = Vector3.zero;
        // The resume countdown is cancelled so Update will not resume a game that has been left.
        isCountDown = false;

        showNinjaWarEntry();
    }

    private void ResumeSceneToMenu()
    {
        // Clears the title exam flag, restores menu 1 and the ninja, and fades theBlack out over
        // 0.3 s. Rank lists are reset and refreshed only when isNewWeaponFinish is set. The mode
        // returns to Normal at the end.
        if (PublicHolder.Instance.GlobalData.isTitleExam)
        {
            PublicHolder.Instance.GlobalData.isTitleExam = false;
        }
        PublicHolder.Instance.GlobalData.Logger("R         ResumeSceneToMenu", true);

        // 游戏速度置为1
        Time.timeScale = 1;

        ShowMenu1();
        csNinja.NinjaAtMenu();

        TrMenu.gameObject.SetActive(true);
        TrMenu.localPosition = new Vector3(0, 0, 20);
        iTween.ColorTo(theBlack, iTween.Hash("a", 0, "time", 0.3f, "ignoretimescale", true,
											 "oncomplete", "TheBlackaTo0", 
                                             "oncompletetarget", this.gameObject));


        if (PublicHolder.Instance.GlobalData.isNewWeaponFinish)
        {
            //2012/10/26 增加判断是否需要初始化  --> 2012/11/06 根据每次游戏完成了才初始化
            CSNinja.singleNinja.hasInitRankList = false;
            CSNinja.singleNinja.hasInitFriendList = false;

            if (PublicHolder.Instance.GlobalData.IsNeedInitAgain == false)
                csNinja.UpdateRankCompetition();
        }
        PublicHolder.Instance.GlobalData.theGameMode = GameMode.Normal;
    }

    private void PlayStandAnim()
    {
        // Scheduled one second after a landing when isPlayStandAnim was set. ClickPlayBtn and
        // OnStartGame2 cancel it.
        csNinja.NinjaAnim.animation.Play("stand");
    }

    private void UpdateMoneyView()
    {
        csNinja.UpdateCoinNum();
        csNinja.UpdateJadeNum();
    }

    // 普通游戏模式点击
    private void ClickNormalNextBtn()
    {
        // Chooses the normal route. It locks for 0.5 s, clears speed mode, sets Normal mode, hides
        // the war entry and slides in menu 2. With the new-weapon guide active, guide step 12 is
        // shown 0.8 s later, just after menu 2's 0.2 s delay plus 0.5 s slide has finished.
        if (isBtnNotWork)
        {
            return;
        }

        DisableBtn(0.5f);
        
        PublicHolder.Instance.GlobalData.isSpeedMode = false;
        PublicHolder.Instance.GlobalData.theGameMode = GameMode.Normal;

        hideNinjaWarEntry();

        ShowMenu2Items();

        // 弹出开启道具新手引
        if (PublicHolder.Instance.GlobalData.isNewWeaponGuide)
        {
            Invoke("ShowGuide", 0.8f);
        }
    }

    private void ShowGuide()
    {
        CSNinja.singleNinja.ShowNewWeaponGuide(CSNinja.singleNinja.AllNewWeaponGuides[2], 12);
    }

    // 快速游戏模式点击
    public void ClickWindNextBtn()
    {
        // Behaves in three stages across clicks. Below a total best score of 500000, every click
        // only marks isSpeedModeOpen and shows the unlock dialog. The first click after unlocking
        // stores isEnterSpeedMode and shows the opening dialog. Later clicks lock for 0.5 s and
        // enter speed mode the way ClickNormalNextBtn enters the normal route.
        if (isBtnNotWork)
        {
            return;
        }

        // 判断是否第一次开
        if (!CheckIfUnlockSpeedMode())
        {
            CSDataTool.Instance.SetString("isSpeedModeOpen", "1", true);
            Instantiate(ObjUnlockSpeedMode);
            return;
        }
        
        // 判断是否第一次进入疾风模式
        if (CSDataTool.Instance.GetString("isEnterSpeedMode", "0", true) == "0")
        {
            CSDataTool.Instance.SetString("isEnterSpeedMode", "1", true);
            CSDataTool.Instance.SetString("isSpeedModeOpen", "1", true);
            Instantiate(ObjOpenSpeedMode);
            return;
        }

        DisableBtn(0.5f);

        PublicHolder.Instance.GlobalData.isSpeedMode = true;
        PublicHolder.Instance.GlobalData.theGameMode = GameMode.Normal;

        hideNinjaWarEntry();

        ShowMenu2Items();
    }

    // 检查疾风模式是否打开了
    bool CheckIfUnlockSpeedMode()
    {
        // Speed mode unlocks once totalBestScore reaches 500000; a score of 499999 is still
        // locked.
        if (PublicHolder.Instance.GlobalData.totalBestScore < 500000)
        {
            return false;
        }
        return true;
    }
    
    
    // 1. 显示菜单1的项目
    public void ShowMenu1Items()
    {
        // Plays the tab sound and refreshes badges, then tweens every element to its menu 1 place.
        // Menu 2 goes out to x 300 and is deactivated when done; menu 1 comes in to x 0 after 0.2
        // s. The back button goes to x -300, the next button up to y -95 after 0.5 s, the play
        // button down to y -200, and the mission logo to x -33. Running tweens are stopped first
        // so they do not fight the new ones.
        CSAudioControl.singleAudio.PlayAu_UIChangeRankTab();
        CheckMenuNewLogoState();

        TrAllMenu1Up.gameObject.SetActive(true);

        // 停止动画
        iTween.Stop(TrAllMenu2Up.gameObject);
        iTween.Stop(TrAllMenu1Up.gameObject);
        iTween.Stop(TrBackToMenu1.gameObject);
        iTween.Stop(TrBtnNext.gameObject);
        iTween.Stop(TrBtnPlay.gameObject);
        iTween.Stop(TrMissionLogo.gameObject);
        iTween.MoveTo(TrAllMenu2Up.gameObject, iTween.Hash("x", 300, "time", 0.5f, "islocal", true, "oncomplete", "DeactiveMenu2Up", "oncompletetarget", this.gameObject));
        iTween.MoveTo(TrAllMenu1Up.gameObject, iTween.Hash("x", 0, "time", 0.5f, "delay", 0.2f, "islocal", true));
        iTween.MoveTo(TrBackToMenu1.gameObject, iTween.Hash("x", -300, "time", 0.5f, "islocal", true));
        iTween.MoveTo(TrBtnNext.gameObject, iTween.Hash("y", -95f, "time", 0.5f, "delay", 0.5f, "islocal", true));
        iTween.MoveTo(TrBtnPlay.gameObject, iTween.Hash("y", -200f, "time", 0.5f, "islocal", true));
        iTween.MoveTo(TrMissionLogo.gameObject, iTween.Hash("x", -33, "islocal", true, "time", 0.3f));

        showNinjaWarEntry();
    }

    // 2. 显示菜单2的项目
    public void ShowMenu2Items()
    {
        // Shows the play button for the current route, then tweens into the menu 2 layout, which
        // mirrors ShowMenu1Items. Menu 1 goes out to x 300 and menu 2 comes in; the back button
        // goes to x -150, the next button down to y -200, the play button up to y -95, and the
        // mission logo to x 0. It then refreshes the menu 2 view, the open items, the price label
        // and the FanTuan sprite.
        TrPlayBtn_Normal.gameObject.SetActive(!PublicHolder.Instance.GlobalData.isSpeedMode);
        TrPlayBtn_Speed.gameObject.SetActive(PublicHolder.Instance.GlobalData.isSpeedMode);

        CSAudioControl.singleAudio.PlayAu_UIChangeRankTab();

        TrAllMenu2Up.gameObject.SetActive(true);

        // 停止动画
        iTween.Stop(TrAllMenu1Up.gameObject);
        iTween.Stop(TrAllMenu2Up.gameObject);
        iTween.Stop(TrBackToMenu1.gameObject);
        iTween.Stop(TrBtnNext.gameObject);
        iTween.Stop(TrBtnPlay.gameObject);
        iTween.Stop(TrMissionLogo.gameObject);
        iTween.MoveTo(TrAllMenu1Up.gameObject, iTween.Hash("x", 300, "time", 0.5f, "islocal", true, "oncomplete", "DeactiveMenu1Up", "oncompletetarget", this.gameObject));
        iTween.MoveTo(TrAllMenu2Up.gameObject, iTween.Hash("x", 0, "time", 0.5f, "delay", 0.2f, "islocal", true));
        iTween.MoveTo(TrBackToMenu1.gameObject, iTween.Hash("x", -150, "time", 0.5f, "delay", 0.5f, "islocal", true));
        iTween.MoveTo(TrBtnNext.gameObject, iTween.Hash("y", -200, "time", 0.5f, "islocal", true));
        iTween.MoveTo(TrBtnPlay.gameObject, iTween.Hash("y", -95, "time", 0.5f, "islocal", true));
        iTween.MoveTo(TrMissionLogo.gameObject, iTween.Hash("x", 0, "islocal", true, "time", 0.3f));

        // 更新2级菜单
        csNinja.UpdateMenu2View();
        UpdateOpenItemAndStartBtn();
        ShowBuyOpenItemState();
        ShowFanTuan();
    }

    private void DeactiveMenu1Up()
    {
        TrAllMenu1Up.gameObject.SetActive(false);
    }

    // 2/3级菜单 回到 1级菜单
    private void ClickBackToMenu()
    {
        if (isBtnNotWork)
        {
            return;
        }

        DisableBtn(0.5f);

        // In Battle mode, going back reopens the war interface instead of menu 1. Both branches
        // only log the mode before acting.
        if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Battle)
        {
            Debug.Log("the game mode is " + PublicHolder.Instance.GlobalData.theGameMode);
            showNinjaWarInterface();
        }
        else
        {
            Debug.Log("the game mode is " + PublicHolder.Instance.GlobalData.theGameMode);
            showNinjaWarEntry();
            ShowMenu1Items();
        }
        
    }

    // 3. 丸菜单向下移动
    public void ShowMenu1()
    {
        (TrMenu_1D.transform.parent).gameObject.SetActive(true);
        (TrMenu_1D.transform.parent).GetComponent<CSOnEnable>().Show();
        // Slides both halves of menu 1 back to y 0 after a 0.2 s delay, after making their parent
        // panel active and shown.
        iTween.Stop(TrMenu_1U.gameObject);
        iTween.Stop(TrMenu_1D.gameObject);

        iTween.Stop(TrAllMenu1Up.gameObject);
        iTween.Stop(TrAllMenu2Up.gameObject);

        iTween.MoveTo(TrMenu_1U.gameObject, iTween.Hash("y", 0, "time", 0.5f, "delay", 0.2f, "islocal", true));
        iTween.MoveTo(TrMenu_1D.gameObject, iTween.Hash("y", 0, "time", 0.5f, "delay", 0.2f, "islocal", true));

        // Places the menu 1 and menu 2 elements directly, without tweening, at the same end
        // positions that ShowMenu1Items tweens to. Any open school object is destroyed afterwards.
        TrAllMenu1Up.gameObject.SetActive(true);
        TrAllMenu1Up.localPosition = new Vector3(0f, TrAllMenu1Up.localPosition.y, TrAllMenu1Up.localPosition.z);
        TrAllMenu2Up.gameObject.SetActive(false);
        TrAllMenu2Up.localPosition = new Vector3(300f, TrAllMenu2Up.localPosition.y, TrAllMenu2Up.localPosition.z);
        TrBackToMenu1.localPosition = new Vector3(-300, TrBackToMenu1.localPosition.y, TrBackToMenu1.localPosition.z);
        TrMissionLogo.localPosition = new Vector3(-33f, TrMissionLogo.localPosition.y, TrMissionLogo.localPosition.z);
		TrBtnNext.localPosition = new Vector3(TrBtnNext.localPosition.x, -95f, TrBtnNext.localPosition.z);
		TrBtnPlay.localPosition = new Vector3(TrBtnPlay.localPosition.x, -200f, TrBtnPlay.localPosition.z);

        CheckMenuNewLogoState();

        // 在菜单准备照旧准备新景象
        showNinjaWarEntry();

        // 菜单界面教学课程销毁
		if (theSchool != null)
		{
			Destroy(theSchool);
		}
    }

    private void DeactiveMenu2Up()
    {
        TrAllMenu2Up.gameObject.SetActive(false);
    }
    
    public void HideMenu1()
    {
        // Performs the same slide-out as NinjaReadyToPlay and RemoveMenu: top to y 200, bottom to
        // y -200, and DeactiveMenu1 when the bottom arrives.
        iTween.Stop(TrMenu_1U.gameObject);
        iTween.Stop(TrMenu_1D.gameObject);

        iTween.MoveTo(TrMenu_1U.gameObject, iTween.Hash("y", 200, "time", 0.5f, "islocal", true));
        iTween.MoveTo(TrMenu_1D.gameObject, iTween.Hash("y", -200, "time", 0.5f, "islocal", true, "oncomplete", "DeactiveMenu1", "oncompletetarget", this.gameObject));
    }

    // 显示翻团
    public void ShowFanTuan()
    {
        // The FanTuan sprite is visible and grey-tinted when an item is equipped or energy is
        // above 0. It is hidden when neither holds, which is the same case in which ClickPlayBtn
        // opens the energy shop. The plus label reads StrWordsInBtnManager[index + 3], so index 1
        // shows entry 4 and index 3 shows entry 6.
        if ((PublicHolder.Instance.GlobalData.iFanTuanIndex != 0)
            || (PublicHolder.Instance.GlobalData.Energy.Energy > 0))
        {
            PSFanTuan.transform.localScale = Vector3.one;
            PSFanTuan.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        }
        else
        {
            PSFanTuan.transform.localScale = Vector3.zero;
        }
        PSFanTuan.DoAnim(PublicHolder.Instance.GlobalData.iFanTuanIndex);

        if (PublicHolder.Instance.GlobalData.iFanTuanIndex != 0)
        {
            TrFanTuanAdd.localScale = Vector3.one;
            STFanTuanAdd.Text = PublicHolder.Instance.WordsInNinja.StrWordsInBtnManager[PublicHolder.Instance.GlobalData.iFanTuanIndex + 3];
        }
        else
        {
            TrFanTuanAdd.localScale = Vector3.zero;
        }
    }

    public void UpdateOpenItemAndStartBtn()
    {
        // Refreshes the open-item view now. The list scroll and the money view are reset 0.1 s
        // later through MoveScrollList.
        Invoke("MoveScrollList", 0.1f);
        csNinja.UpdateOpenItemView();
    }

    private void DeactiveMenu1()
    {
        // Called by tween oncomplete. It hides the panel that holds menu 1 through its CSOnEnable,
        // but only if the panel is still active.
        if (TrMenu_1D.transform.parent.gameObject.activeSelf)
        {
            TrMenu_1D.transform.parent.GetComponent<CSOnEnable>().Hide();
        }
    }

    // 检查菜单系统的newLogo症状
    public void CheckMenuNewLogoState()
    {
        // 如果精灵从未冰封过且尚未解锁，则出现new标记
        string DragonNewShare = CSDataTool.Instance.GetString("DragonNewSatan", "0", true);
        // TrMenuNewLogo slot 2 is shown while the stored DragonNewSatan value is "0" and
        // DragonList[5] is locked. Slot 0 is shown while PlayerPrefs isUpDress is "0", and slot 3
        // is handled by CheckIfClickSpeedMode. The rest of the method recounts the badge numbers
        // from GlobalData.
        if (DragonNewShare == "0" && PublicHolder.Instance.GlobalData.DragonList[5].IsLocked)
        {
            TrMenuNewLogo[2].localScale = Vector3.one;
        }
        else
        {
            TrMenuNewLogo[2].localScale = Vector3.zero;
        }
        if (PlayerPrefs.GetString("isUpDress", "0") == "0")
        {
            TrMenuNewLogo[0].localScale = Vector3.one;
        }
        else
        {
            TrMenuNewLogo[0].localScale = Vector3.zero;
        }


        // 是否第一次进入疾风模式
        CheckIfClickSpeedMode();

        // 更新未完成任务和活动
        STMissionNum.HintBadgeNum = PublicHolder.Instance.GlobalData.GetMissionAndActivityNum();
        // 更新称号任务提示
        if (PublicHolder.Instance.GlobalData.isShowNewTitleHint || PublicHolder.Instance.GlobalData.Title.HasTitleExam())
        {
            STNewTitleHint.HintBadgeNum = 1;
        }
        else
        {
            STNewTitleHint.HintBadgeNum = 0;
        }

        // 更新未完成的技能教学和称号任务
        RefreshNoFinishTitleMissionAndTutorial();

        // 更新投食红点
        ShowDragonFeedRewardNum();

        // 更新free lottery 红点
        ShowWeaponFreeLottery();
        // 更新购买玉奖励红点
        ShowBuyJadeBonus();
    }

    // 购买玉奖励红点
    public void ShowBuyJadeBonus()
    {
        // The badge shows 1 while a purchased-jade reward can be accepted, and 0 otherwise.
        if (PublicHolder.Instance.GlobalData.PurchasedJadeRewards.isConditionForAcceptReward())
        {
            STBuyJadeBonus.HintBadgeNum = 1;
        }
        else
        {
            STBuyJadeBonus.HintBadgeNum = 0;
        }
    }

    // 免费抽卡红点
    public void ShowWeaponFreeLottery()
    {
        STWeaponFreeLottery.HintBadgeNum = PublicHolder.Instance.GlobalData.GetTotalKeyNum();
    }

    // 检查快速模式是否点击过
    public void CheckIfClickSpeedMode()
    {
        // The NEW mark shows while isSpeedModeOpen is still "0", or once the score reaches 500000
        // and the entered flag in PlayerPrefs is still "0". Otherwise it shrinks with a spring
        // tween, but only if it is currently at full scale, so repeated calls do not restart the
        // tween.
        if (CSDataTool.Instance.GetString("isSpeedModeOpen", "0", true) == "0"
            || (PublicHolder.Instance.GlobalData.totalBestScore >= 500000
                && PlayerPrefs.GetString("isEnterSpeedMode", "0") == "0"))
        {
            TrMenuNewLogo[3].localScale = Vector3.one;
        }
        else
        {
            if (TrMenuNewLogo[3].localScale == Vector3.one)
            {
                iTween.ScaleTo(TrMenuNewLogo[3].gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.2f, "easetype", iTween.EaseType.spring));
            }
        }
    }

    // 显示投食奖励红点
    public void ShowDragonFeedRewardNum()
    {
       STFeedRewardNum.HintBadgeNum = PublicHolder.Instance.GlobalData.CheckDragonFeedRewardNum();
    }


    // 刷新未能完成的称号任务和技能教学
    public void RefreshNoFinishTitleMissionAndTutorial()
    {
        // The teaching badge is the sum of unfinished tutorials and unfinished title missions.
        STNewTeaching.HintBadgeNum = PublicHolder.Instance.GlobalData.Tutorial.NotFinishTutorialCount() + PublicHolder.Instance.GlobalData.Tutorial.NotFinishTitleMissionCount();
    }

    // 改变菜单的状态
    public void ChangeAllMenuItemsState(bool isShow)
    {
        // Shows or hides the right-hand menu and menu 1's lower half together. Either way, the
        // friend rank view and the rank list are rebuilt 0.1 s later in ForceUpdateList.
        TrAllMenuRight.gameObject.SetActive(isShow);
        TrMenu_1D.gameObject.SetActive(isShow);
        Invoke("ForceUpdateList", 0.1f);
    }

    private void ForceUpdateList()
    {
        csNinja.InitialFriendRankView();
        csNinja.InitialRankList();
    }

    // 点击人物
    private void ClickCharacter()
    {
         if (isBtnNotWork)
         {
             return;
         }

        // 按钮被阻止
        DisableBtn(1f);

        // Moves the ninja to (-96, 0, 210) at scale 0.4 for the character view. The panel is made
        // on the first click and reused afterwards, and then the menu items are hidden.
        TrNinja.localScale = Vector3.one * 0.4f;
        TrNinja.localPosition = new Vector3(-96f, 0, 210f);

        // 实例化第一次需要创建，之后调用就可以了
        if (theObjCharacter == null)
        {
            theObjCharacter = (GameObject)Instantiate(ObjCharacter);
        }
        theObjCharacter.SetActive(true);
        theObjCharacter.GetComponent<CSCharacterControl>().ShowSelf();

        ChangeAllMenuItemsState(false);
    }

    public void ShowWeaponInfo(BanWeapon _weapon)
    {
        // Does nothing until ClickCharacter has created the character panel.
        if (theObjCharacter != null)
        {
            theObjCharacter.GetComponent<CSCharacterControl>().ShowNewWeaponInfo(_weapon);
        }
    }

    // 快速模式隐藏菜单1，理论上一打开就开不了的对象都不会被刷新
    private void HideMenuForPerformance()
    {
        TrMenu_1D.gameObject.SetActive(false);
    }

    // 忍者向视野中移动
    public void NinjaShowOn(bool isStandAnim = false, bool isArenaJump = false)
    {
        // 走起来离开镜头
        csNinja.NinjaAnim.Stop();

        // 先关闭Menu的道具飞空的状态
        isNinjaJumpUp = false;
        // Offers two entrances. The arena jump spawns smoke and plays jump, starts the rise 0.05 s
        // later, and teleports the ninja to TrNinjaPos_NoSeen 1.2 s later to fall in. The plain
        // entrance sets scale 0.4 and starts the drop in Update at once. In both cases
        // isBtnNotWork is set directly, without a DisableBtn timer, and the landing in Update
        // clears it.
        isNinjaJumpUpShow = false;

        if (isArenaJump)
        {
            GameObject smoke = (GameObject)Instantiate(csNinja.p_smokejump, TrNinjaPos_Menu.position + new Vector3(-10f, -10f, 0f), Quaternion.identity);  
            smoke.transform.parent = Camera.mainCamera.transform;

            csNinja.NinjaAnim.animation.Play("jump");
            Invoke("PlayNinjaJumpOnArena", 1.2f);
            Invoke("PlayNinjaJumpOnDelay", 0.05f);
        }
        else
        {
            TrNinja.localScale = Vector3.one * 0.4f;
            isNinjaJumpShow = true;
        }
        isBtnNotWork = true;

        if (isStandAnim)
        {
            isPlayStandAnim = true;
        }
    }

    private void PlayNinjaJumpOnDelay()
    {
        isNinjaJumpUpShow = true;
    }

    private void PlayNinjaJumpOnArena()
    {
        // Ends the rise, puts the ninja at the hidden position, plays fall with its trail, and
        // hands over to Update's drop into the menu.
        isNinjaJumpUpShow = false;
        TrNinja.position = TrNinjaPos_NoSeen.position;
        csNinja.NinjaAnim.animation.Play("fall");
        EnableTrailRender();
        isNinjaJumpShow = true;
    }

    private void DisableTrailRender()
    {
        csNinja.DisableTrailRender();
    }

    private void EnableTrailRender()
    {
        csNinja.EnableTrailRender();
    }
    
    private void ClickDragon()
    {
        if (isBtnNotWork)
        {
            return;
        }

        // Locks for one second. Feed info is fetched from the server only until it first loads,
        // because ShowDragon sets isGetDragonFeedInfo; later clicks open the panel directly.
        DisableBtn(1f);
        if (!PublicHolder.Instance.GlobalData.isGetDragonFeedInfo)
        {
            if (PublicHolder.Instance.GlobalData.client.HeartBeat() == false)
            {
                PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickDragon;
                PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnClickDragon;
                CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
                PublicHolder.Instance.GlobalData.EnableServer(false);
            }
            else
            {
                OnClickDragon(true);
            }
        }
        else
        {
            #region 投食系统
            ShowDragon();
            #endregion 
        }
        
    }
    private void OnClickDragon(bool isSuccess)
    {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickDragon;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_GetDragonFeedInfo_Event -= OnGetDragonFeedInfo;
            PublicHolder.Instance.NetworkCallback.Callback_GetDragonFeedInfo_Event += OnGetDragonFeedInfo;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.client.GetDragonFeedInfo(  
            PublicHolder.Instance.GlobalData.myId, true);
        }
    }
    private void OnGetDragonFeedInfo(bool isSuccess, DataFormat.Table tab)
    {
        PublicHolder.Instance.NetworkCallback.Callback_GetDragonFeedInfo_Event -= OnGetDragonFeedInfo;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        Debug.Log(" on get dragon feed info " + isSuccess.ToString() + "tab is  " + tab.ToString());
        if (isSuccess && tab != null)
        {
            // Dragons 1 to DragonKind-1 each read three columns of row 0, starting at 3 * i - 3.
            // Dragon 1 uses columns 0-2 and dragon 2 uses columns 3-5. Dragon 0 is not reset here.
            for (int i = 1; i < PublicHolder.Instance.GlobalData.DragonKind; i++)
            {
                PublicHolder.Instance.GlobalData.DragonList[i].ResetFeedState(
                    tab.Value[0][3 * i - 3],tab.Value[0][3 * i - 2],tab.Value[0][3 * i - 1]);
            }
            ShowDragon();
        }
    }
    
    private void ShowDragon()
    {
        // Marks feed info as loaded, creates the dragon panel once and reuses it, and hides the
        // menu items.
        PublicHolder.Instance.GlobalData.isGetDragonFeedInfo = true;

        #region 投食系统
        if (theObjDragon == null)
        {
            theObjDragon = (GameObject)Instantiate(ObjDragon);
        }
        theObjDragon.SetActive(true);
        ChangeAllMenuItemsState(false);
        #endregion
    }

    // 20120322 点击显示物品购买情景
    public void ShowPurchaseView(int pos)
    {
        // pos is kept in mLastPos because the dialog may open only after an asynchronous sync;
        // callers pass 0 for jade and 1 for coins. When the character panel exists and the ninja
        // was changed there, the ninja info is synced first and OnShowPurchaseView runs as the
        // callback.
        mLastPos = pos;
        if (theObjCharacter != null)
        {
            CSCharacterControl csInfo = theObjCharacter.GetComponent<CSCharacterControl>();
            if (csInfo.IsNinjaOperated())
            {
                csInfo.SyncNinjaInfoFromServer(true, OnShowPurchaseView);
            }
            else
            {
                OnShowPurchaseView();
            }
            return;
        }
        OnShowPurchaseView();
    }

    private void OnShowPurchaseView()
    {
        if (theBuyDialog == null)
        {
            theBuyDialog = (GameObject)Instantiate(ObjBuyDialog);
        }
        theBuyDialog.GetComponent<CSBuyDialog>().ShowPurchaseView(mLastPos);
    }

    // 点击显示玉石界面
    public void ClickShowJade()
    {
        if (isBtnNotWork) return;

        // 2012/10/31 判断是否continue暂停
        if (csNinja.isContinuePause)
        {
            csNinja.isContinueForCoin = true;
        }
        ShowPurchaseView(0);
    }

    // 点击显示金币界面
    public void ClickShowCoins()
    {
        if (isBtnNotWork) return;

        // 2012/10/31 判断是否continue暂停
        if (csNinja.isContinuePause)
        {
            csNinja.isContinueForCoin = true;
        }
        ShowPurchaseView(1);
    }

    // 点击显示体力
    private void ClickShowSoul()
    {
        if (isBtnNotWork)
        {
            return;
        }

        // At 99 energy or more, the shop does not open and message 7 is shown instead.
        if (PublicHolder.Instance.GlobalData.Energy.Energy >= 99)
        {
            CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInBtnManager[7], 2);
            return;
        }

        if (theObjCharacter != null)
        {
            CSCharacterControl csInfo = theObjCharacter.GetComponent<CSCharacterControl>();
            if (csInfo.IsNinjaOperated())
            {
                csInfo.SyncNinjaInfoFromServer(true, ShowBuyEnergy);
                return;
            }
        }
        ShowBuyEnergy();
    }

    // 显示体力
    public void ShowBuyEnergy()
    {
        theBuyEnergy = (GameObject)Instantiate(p_buyEnergy);
    }

    // 显示购买魔石界面
    public void ShowBuyCoin(int ilogo)
    {
        // Values below 3, negatives included, open the reusable coin dialog at that logo. A value
        // of 3 replaces the fish dialog, and anything above 3 does nothing. Both opening branches
        // clear isBtnNotWork, ending a lock such as the 5 seconds set by ClickTreasureOnMenu2.
        if (ilogo < 3)
        {
            isBtnNotWork = false;
            if (theBuyCoin == null)
            {
                theBuyCoin = (GameObject)Instantiate(ObjBuyCoin);
            }
            theBuyCoin.GetComponent<CSBuyCoin>().ShowBuyCoin(ilogo);
        }
        else if (ilogo == 3)
        {
            isBtnNotWork = false;
            if (TheBuyFishDialog != null)
            {
                Destroy(TheBuyFishDialog);
            }
            TheBuyFishDialog = (GameObject)Instantiate(ObjBuyFishDialog);


        }
        else
        {
            return;
        }
    }

    // 显示兑换新鮮魚界面
    public void ShowBuyFishGift()
    {
        if (TheBuyFish != null)
        {
            Destroy(TheBuyFish);
        }
        TheBuyFish = (GameObject)Instantiate(ObjBuyFish);
    }

    // 召唤魔狼的按钮
    private void ClickWeaponAttack()
    {
        csNinja.CheckIfTiggerSkill();
    }

    // CTU卡片1
    private void ClickCtuCharacter0()
    {
        // The six card handlers differ only in the slot passed to ContinueCharacter, 0 to 5. Each
        // is ignored while locked and locks for one second.
        if (isBtnNotWork)
        {
            return;
        }

        DisableBtn(1f);
        csNinja.ContinueCharacter(0);
    }

    // CTU卡片2
    private void ClickCtuCharacter1()
    {
        if (isBtnNotWork)
        {
            return;
        }

        DisableBtn(1f);
        csNinja.ContinueCharacter(1);
    }

    // CTU卡片3
    private void ClickCtuCharacter2()
    {
        if (isBtnNotWork)
        {
            return;
        }

        DisableBtn(1f);
        csNinja.ContinueCharacter(2);
    }

    // CTU卡片4
    private void ClickCtuCharacter3()
    {
        if (isBtnNotWork)
        {
            return;
        }

        DisableBtn(1f);
        csNinja.ContinueCharacter(3);
    }

    // CTU卡片5
    private void ClickCtuCharacter4()
    {
        if (isBtnNotWork)
        {
            return;
        }

        DisableBtn(1f);
        csNinja.ContinueCharacter(4);
    }

    // CTU卡片6
    private void ClickCtuCharacter5()
    {
        if (isBtnNotWork)
        {
            return;
        }

        DisableBtn(1f);
        csNinja.ContinueCharacter(5);
    }

    // 道具使用按钮
    private void ClickOpenBtn0()
    {
        // The four item buttons pass slots 0 to 3 to OpenSkillTrigger and do not check the button
        // lock.
        csNinja.OpenSkillTrigger(0);
    }

    private void ClickOpenBtn1()
    {
        csNinja.OpenSkillTrigger(1);
    }

    private void ClickOpenBtn2()
    {
        csNinja.OpenSkillTrigger(2);
    }

    private void ClickOpenBtn3()
    {
        csNinja.OpenSkillTrigger(3);
    }

    int MiracleType
    {
        // The type is stored XORed with GlobalData.myintSecretor, and XOR with the same key undoes
        // itself. For example, 7 stored with key 5 becomes 2 and reads back as 7. The key must not
        // change between set and get, or the value read back differs.
        set
        {
            // 获取密钥并异或
            mMiracleType = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
        get
        {
            // 对密钥异或拿密
            return mMiracleType ^ PublicHolder.Instance.GlobalData.myintSecretor; ;
        }
    }

    // 在菜单2购买小宝箱描述
    public void ClickTreasureOnMenu2()
    {
        if (isBtnNotWork)
        {
            return;
        }

        // Locks buttons for 5 s and compares the coin balance with the price at BuyOpenItemIndex.
        // With enough coins, the box is opened on the server through OpenMiracleEgg, reconnecting
        // first if the heartbeat fails. Otherwise the coin shop opens, and ShowBuyCoin clears the
        // lock.
        DisableBtn(5f);

        CSGlobalData theGD = PublicHolder.Instance.GlobalData;
        miracleCost = theGD.buyOpenItemCost[theGD.BuyOpenItemIndex];
        // 判断是否钱够了
        if (theGD.Bank.Coins >= (ulong)miracleCost)
        {
            if (PublicHolder.Instance.GlobalData.client.HeartBeat() == false)
            {
                PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickTreasureOnMenu2;
                PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnClickTreasureOnMenu2;
                CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
                PublicHolder.Instance.GlobalData.EnableServer(false);
            }
            else
            {
                OnClickTreasureOnMenu2(true);
            }
        }
        else    // 钱木有
        {
            ShowBuyCoin(1);// 显示买魔石，直接点魔石而不是醒目的字样
        }
    }
    private void OnClickTreasureOnMenu2(bool isSuccess)
    {
        // Detaches from the status event and, if connected, requests the box. The reply arrives in
        // OnOpenMiracleEgg.
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickTreasureOnMenu2;
        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_OpenMiracleEgg_Event -= OnOpenMiracleEgg;
            PublicHolder.Instance.NetworkCallback.Callback_OpenMiracleEgg_Event += OnOpenMiracleEgg;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.client.OpenMiracleEgg(PublicHolder.Instance.GlobalData.myId, true);
        }
    }
    private void OnOpenMiracleEgg(bool isSuccess, DataFormat.Table tab)
    {
        // Reply columns in row 0 are: 0 status, 2 new coin balance, 3 item type, 4 the item's new
        // count as text. The balance is applied before the status check, so a refused purchase
        // still updates it.
        PublicHolder.Instance.GlobalData.Logger(" on open mirale egg" + isSuccess.ToString() + " tab is " + tab.ToString());

        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_OpenMiracleEgg_Event -= OnOpenMiracleEgg;
        if (isSuccess && tab != null && tab.Value.Count > 0)
        {
            // 魔镜号个数
            PublicHolder.Instance.GlobalData.Bank.ResetCoin(tab.Value[0][2], true);

            // Only status "0", after trimming, continues. A price of 0 shows message 8; any other
            // price shows messages 9 and 10 around the price. The type is stored through
            // MiracleType, the count goes into sSyncMiracleNum, and the closed box is shown.
            if (tab.Value[0][0].Trim().Equals("0"))
            {
                if (miracleCost == 0)
                {
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInBtnManager[8], 2);
                }
                else
                {
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInBtnManager[9] + miracleCost.ToString() + PublicHolder.Instance.WordsInNinja.StrWordsInBtnManager[10], 2);
                }
                CSAudioControl.singleAudio.PlayAu_UseCoinJade();

                int typeOfFeather = 0;
                if (!int.TryParse(tab.Value[0][3], out typeOfFeather))
                {
                    typeOfFeather = 0;
                }
                MiracleType = typeOfFeather;
                sSyncMiracleNum = tab.Value[0][4];

                ClickOpenTreasureBox2();
            }
        }
    }

    // 点击显示宝箱
    private void ClickOpenTreasureBox2()
    {
        // Shows the closed bought box: PSTreaseType frame 1, box and light visible, treasures and
        // close overlay hidden, titles cleared. The lock is cleared so the player can tap the box.
        isBtnNotWork = false;
        isMissionTreasure = false;
        STTreasureTitle.Text = string.Empty;
        STTreasureDes.Text = string.Empty;

        TrTreasureBox.gameObject.SetActive(true);
        TrTreasureBox.GetComponent<CSOnEnable>().Show();
        PSTreaseType.DoAnim(1);
        CSAudioControl.singleAudio.PlayAu_BoxShow();

        TrTreasureBox.localPosition = new Vector3(0f, 0f, TrTreasureBox.localPosition.z);
        TrCloseTreasureBox.localScale = Vector3.zero;
        TrBox.localScale = Vector3.one;
        TrLight.localScale = Vector3.one;
        TrAllTreasure.transform.localScale = Vector3.zero;
        STTreasureNum.transform.gameObject.SetActive(false);

    }

    // 点击打开宝箱
    private void ClickOpenBox2()
    {
        if (isBtnNotWork)
        {
            return;
        }

        DisableBtn(0.3f);

        // A tap on the closed box hides the box and light, spawns the explosion under the camera
        // at its centre, shows the close overlay and reveals the reward through RewardTreasure2,
        // behind a 0.3 s lock.
        TrBox.localScale = Vector3.zero;
        TrLight.localScale = Vector3.zero;
        GameObject exp = (GameObject)Instantiate(ObjBoxExplosure, TrTreasureBox.transform.position, Quaternion.identity);
        exp.transform.parent = Camera.mainCamera.transform;
        exp.transform.localPosition = Vector3.zero;
        
        TrCloseTreasureBox.localScale = Vector3.one;

        RewardTreasure2();
    }

    // 点击显示任务宝箱
    public void ClickOpenTreasureBox()
    {
        // Shows the same closed box as ClickOpenTreasureBox2, but for a daily mission reward:
        // frame 0 and isMissionTreasure set. It does not touch the button lock.
        STTreasureTitle.Text = string.Empty;
        STTreasureDes.Text = string.Empty;
        isMissionTreasure = true;

        TrTreasureBox.gameObject.SetActive(true);
        TrTreasureBox.GetComponent<CSOnEnable>().Show();
        PSTreaseType.DoAnim(0);
        CSAudioControl.singleAudio.PlayAu_BoxShow();

        TrTreasureBox.localPosition = new Vector3(0f, 0f, TrTreasureBox.localPosition.z);
        TrCloseTreasureBox.localScale = Vector3.zero;
        TrBox.localScale = Vector3.one;
        TrLight.localScale = Vector3.one;
        TrAllTreasure.transform.localScale = Vector3.zero;
        STTreasureNum.transform.gameObject.SetActive(false);
    }

    private void RewardTreasure2()
    {
        // Only displays the reward; counts change later in ClickCloseTreasureBox2, or in the
        // server reply for missions. Mission boxes show coins by mission index: 1 gives 800, 2
        // gives 1000, 3 gives 1200, 4 gives 1400, and any other index gives 1600.
        TrAllTreasure.transform.localScale = Vector3.one;
        STTreasureNum.transform.gameObject.SetActive(true);

        // 启动任务了吗？
        if (isMissionTreasure)
        {
            // 做每日任务翻牌了
            switch (PublicHolder.Instance.GlobalData.CurrentDailyMission.MissionIndex)
            {
                case 1:
                    ShowMissionReward(800);
                    break;
                case 2:
                    ShowMissionReward(1000);
                    break;              
                case 3:            
                    ShowMissionReward(1200);
                    break;
                    
                case 4:
                    ShowMissionReward(1400);
                    break;
                    
                default:
                    ShowMissionReward(1600);
                    break;
            }
            return;
        }

        //判断是否第一个宝物 需要加入的特殊物品
        iSpecialTreasure = -1;
        // 判断获取的宝物
        numToAdd = 1;// 小键盘玩家
        // Maps the bought type to a picture and count. Types 0-4 show pictures 0-4; 7-9 show 12-14
        // and equip FanTuan 1-3; 10 shows 6 with 5 pieces; 11 and 12 show 15 with 1 and 2; 13 and
        // 14 show 7 with 1 and 5; 15 shows 9. Types 5 and 6 only set iSpecialTreasure to 2 and
        // call no ShowTreasure. A type outside 0-15 changes nothing, and the count reads X1.
        switch (MiracleType)
        {
            case 0:      // 人傀儡术
                ShowTreasure(0);
                break;
            case 1:      // 忍法卷轴
                ShowTreasure(1);
                break;
            case 2:      // 风忍法卷轴
                ShowTreasure(2);
                break;
            case 3:      // 火忍法卷轴
                ShowTreasure(3);
                break;
            case 4:      // 雷忍法卷轴
                ShowTreasure(4);
                break;
            case 5:      // 铁甲忍者片段
                iSpecialTreasure = 2;
                break;
            case 6:      // 铁甲忍者片段
                iSpecialTreasure = 2;
                break;
            case 7:      // 【联动准备】翻团红色
                ShowTreasure(12);
                PublicHolder.Instance.GlobalData.iFanTuanIndex = 1;
                iSpecialTreasure = 0;
                break;
            case 8:      // 【联动准备】翻团紫色
                ShowTreasure(13);
                PublicHolder.Instance.GlobalData.iFanTuanIndex = 2;
                iSpecialTreasure = 0;
                break;
            case 9:      // 【联动准备】翻团橙色
                ShowTreasure(14);
                PublicHolder.Instance.GlobalData.iFanTuanIndex = 3;
                iSpecialTreasure = 0;
                break;
            case 10:     // 玉石x5
                numToAdd = 5;
                ShowTreasure(6);
                break;
            case 11:     // 蛇蛇标志
                ShowTreasure(15);
                break;
            case 12:     // 蛇蛇标志
                numToAdd = 2;
                ShowTreasure(15);
                break;
            case 13:     // 北君换马甲片段
                ShowTreasure(7);
                break;
            case 14:     // 北君换马甲片段
                numToAdd = 5;
                ShowTreasure(7);
                break;
            case 15:     // 水忍法卷轴
                ShowTreasure(9);
                break;
        }

        STTreasureNum.Text = "X" + numToAdd.ToString();
    }

    // 再次点屏幕，关闭宝箱
    private void ClickCloseTreasureBox2()
    {
        #region 任务用宝箱直接奖励
        // Closing a mission box asks the server for the reward, reconnecting first if needed, and
        // returns; the box is hidden only after the reply.
        if (isMissionTreasure)
        {
            if (PublicHolder.Instance.GlobalData.client.HeartBeat() == false)
            {
                PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickCloseMissionTreasureBox;
                PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnClickCloseMissionTreasureBox;
                CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
                PublicHolder.Instance.GlobalData.EnableServer(false);
            }
            else
            {
                OnClickCloseMissionTreasureBox(true);
            }
            return;
        }
        #endregion
        #region 购买用宝箱要等待服务器
        else
        {
            // Closing a bought box advances BuyOpenItemIndex, so the next box costs
            // buyOpenItemCost at the next index. The count from sSyncMiracleNum, as the server
            // sent it, is then written into the matching treasure or jade balance.
            PublicHolder.Instance.GlobalData.BuyOpenItemIndex++;
            ShowBuyOpenItemState();

            SLOpenItems.ForceUpdate();

            switch (MiracleType)
            {
                case 0:   // 人傀儡术
                    PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.OpenRush, sSyncMiracleNum);
                    csNinja.UpdateOpenItemView();
                    break;
                case 1:   // 忍法卷轴
                    PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Scroll, sSyncMiracleNum);
                    csNinja.UpdateOpenItemView();
                    break;
                case 2:   // 风忍法卷轴
                    PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Wind, sSyncMiracleNum);
                    csNinja.UpdateOpenItemView();
                    break;
                case 3:   // 火忍法卷轴
                    PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Fire, sSyncMiracleNum);
                    csNinja.UpdateOpenItemView();
                    break;
                case 4:   // 雷忍法卷轴
                    PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Thunder, sSyncMiracleNum);
                    csNinja.UpdateOpenItemView();
                    break;
                case 5:   // 铁甲忍者片段
                    iSpecialTreasure = 2;
                    break;
                case 6:   // 铁甲忍者片段
                    iSpecialTreasure = 2;
                    break;                
                case 7:   // 【联动准备】翻团红色
                    PublicHolder.Instance.GlobalData.iFanTuanIndex = 1;
                    iSpecialTreasure = 0;
                    break;
                case 8:   // 【联动准备】翻团紫色
                    PublicHolder.Instance.GlobalData.iFanTuanIndex = 2;
                    iSpecialTreasure = 0;
                    break;
                case 9:   // 【联动准备】翻团橙色
                    PublicHolder.Instance.GlobalData.iFanTuanIndex = 3;
                    iSpecialTreasure = 0;
                    break;
                case 10:  // 玉石x5
                    PublicHolder.Instance.GlobalData.Bank.ResetJade(sSyncMiracleNum, true);
                    break;
                case 11:  // 蛇蛇标志
                    PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Feather, sSyncMiracleNum);
                    break;
                case 12:  // 蛇蛇标志
                    PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Feather, sSyncMiracleNum);
                    break;
                case 13:  // 北君换马甲片段
                    PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Hammer_Iron, sSyncMiracleNum);
                    break;
                case 14:  // 北君换马甲片段
                    PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Hammer_Iron, sSyncMiracleNum);
                    break;
                case 15:    // 水忍法卷轴
                    PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Water, sSyncMiracleNum);
                    csNinja.UpdateOpenItemView();
                    break;
            }

            // iSpecialTreasure is -1 for types that do not fly. Value 0 flies to the FanTuan
            // sprite, 1 to PSMuDragon, and 2 to the open-item list. The item grows to 1.5 in 0.5 s
            // and returns to 1 over the next second while it moves under the camera. A 10 second
            // lock is set, which DisableNewLogo also clears.
            if (iSpecialTreasure >= 0)
            {

                // 设置旋转后的方向
                CSTreasureMove theTM = TrAllTreasure.GetComponent<CSTreasureMove>();
                if (iSpecialTreasure == 0)
                {
                    theTM.TrTarget = PSFanTuan.transform;
                }
                else if (iSpecialTreasure == 1)
                {
                    theTM.TrTarget = csNinja.PSMuDragon.transform;
                }
                else
                {
                    theTM.TrTarget = SLOpenItems.transform;
                }

                // 伸展动画
                iTween.ScaleTo(TrAllTreasure.gameObject, iTween.Hash("scale", Vector3.one * 1.5f, "time", 0.5f));
                iTween.ScaleTo(TrAllTreasure.gameObject, iTween.Hash("scale", Vector3.one, "time", 1f, "delay", 0.5f));

                TrAllTreasure.transform.parent = Camera.mainCamera.transform;
                theTM.isMoveToTarget = true;
                DisableBtn(10f);
            }
        }
        #endregion
        // Bought boxes hide 0.1 s later. Mission boxes returned above and are hidden from
        // OnTakeEverydayTaskReward instead.
        Invoke("DisableTreasureBox", 0.1f);
    }

    private void OnClickCloseMissionTreasureBox(bool isSuccess)
    {
        // On a live connection, sends TakeEverydayTaskReward and clears isMissionTreasure right
        // away. The reply is handled in OnTakeEverydayTaskReward.
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickCloseMissionTreasureBox;
        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_TakeEverydayTaskReward_Event -= OnTakeEverydayTaskReward;
            PublicHolder.Instance.NetworkCallback.Callback_TakeEverydayTaskReward_Event += OnTakeEverydayTaskReward;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.client.TakeEverydayTaskReward(
                PublicHolder.Instance.GlobalData.myId,
                true);
            
            isMissionTreasure = false;
        }        
    }

    // 接受任务返回
    private void OnTakeEverydayTaskReward(bool isSuccess, DataFormat.Table tab)
    {
        // Row 0 column 0 is the result; an unparseable result becomes -5 and falls to the general
        // message. Success columns are: 1 and 2 title and fame, 4 and 3 passed to Bank.Reset in
        // that order, 5 Feather count, 6 Hammer_Iron count. If ResetTitleAndFame returns true, the
        // level-up view starts and a rank update is requested.
        PublicHolder.Instance.NetworkCallback.Callback_TakeEverydayTaskReward_Event -= OnTakeEverydayTaskReward;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess)
        {
            if (tab != null && tab.Value.Count > 0)
            {
                int stateFlag = 0;
                if (!int.TryParse(tab.Value[0][0], out stateFlag))
                {
                    stateFlag = -5;
                }

                switch (stateFlag)
                { 
                    case 0:
                        if (PublicHolder.Instance.GlobalData.Title.ResetTitleAndFame(tab.Value[0][1], tab.Value[0][2]))
                        {
                            CSNinja.singleNinja.InitLevelUp();
                            PublicHolder.Instance.GlobalData.isLevelUpRequireRankUpdate = true;
                        }
                        PublicHolder.Instance.GlobalData.Bank.Reset(
                            tab.Value[0][4],
                            tab.Value[0][3],
                            true);
                        PublicHolder.Instance.GlobalData.Treasure.Reset(
                            TreasureName.Feather,
                            tab.Value[0][5]);
                        PublicHolder.Instance.GlobalData.Treasure.Reset(
                            TreasureName.Hammer_Iron,
                            tab.Value[0][6]);
                        break;
                    case -1:
                        #region 任务id错误
                        CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInBtnManager[11], 2);
                        #endregion
                        break;
                    case -2:
                        #region 不具备领取条件
                        CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInBtnManager[12], 2);
                        #endregion
                        break;
                    case -3:
                        #region 重复领取
                        CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInBtnManager[13], 2);
                        #endregion
                        break;
                    case -4:
                        #region 状态没应该
                        CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInBtnManager[14], 2);
                        #endregion
                        break;
                    default:
                        #region 其它
                        CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInBtnManager[15], 2);
                        #endregion
                        break;
                }
            }

            // Only a successful reply, whatever its status, schedules the mission follow-up and
            // hides the box 0.1 s later.
            if (theDailyMission != null)
            {
                Invoke("DailyMissionReward", 0.1f);
            }
            
            Invoke("DisableTreasureBox", 0.1f);
            isMissionTreasure = false;
        }
    }

    public void DisableNewLogo()
    {
        // Ends a flying reward. It stops the reward's tweens and puts it back under the box at
        // (-17, 0, -10) with scale 0. It refreshes the FanTuan sprite when a FanTuan item was won,
        // updates the lists and ends the button lock.
        iTween.Stop(TrAllTreasure.gameObject);
        TrAllTreasure.transform.parent = TrTreasureBox;
        TrAllTreasure.transform.localPosition = new Vector3(-17f, 0f, -10f);
        TrAllTreasure.transform.localScale = Vector3.zero;
        
        if (iSpecialTreasure == 0)
        {
            #region 联动道具使用
            PSFanTuan.DoAnim(PublicHolder.Instance.GlobalData.iFanTuanIndex);
            ShowFanTuan();
            #endregion
        }
        SLOpenItems.ForceUpdate();
        csNinja.UpdateMenu2View();

        isBtnNotWork = false;
    }

    private void ShowTreasure(int _idx)
    {
        // Activates only the TrTreasures entry at _idx, so an index beyond the array hides all of
        // them. Title and description come from the same index of StrTreasureName and
        // StrTreasureDes, which must be long enough.
        for (int i = 0; i < TrTreasures.Length; i++)
        {
            TrTreasures[i].gameObject.SetActive(i == _idx);
        }

        STTreasureTitle.Text = PublicHolder.Instance.WordsInNinja.StrTreasureName[_idx];
        STTreasureDes.Text = PublicHolder.Instance.WordsInNinja.StrTreasureDes[_idx];

        iTreasureIdx = _idx;
    }

    private void ShowMissionReward(int _coin)
    {
        // Uses picture 8 for coins, blanks the count label and writes the amount to the coin label
        // instead.
        ShowTreasure(8);
        STTreasureNum.Text = string.Empty;
        STMissionRewardCoinNum.Text = _coin.ToString();
        numToAdd = _coin;
    }

    private void DisableTreasureBox()
    {
        // Hides the box only while it is active, so a second scheduled call skips the hide. It
        // always refreshes the open-item list.
        if (TrTreasureBox.gameObject.activeSelf)
        {
            TrTreasureBox.GetComponent<CSOnEnable>().Hide();
        }

        SLOpenItems.ForceUpdate();
    }

    private void DailyMissionReward()
    {
    }

    public void ShowNotEnoughLv(string discription, bool isPiece = false, int pieceIndex = 0, bool isSword = false)
    {
        // Creates a new dialog on each call; theDialog keeps only the latest one.
        theDialog = (GameObject)Instantiate(ObjDialog);
        theDialog.GetComponent<CSDialog>().ShowNotEnoughLv(discription, isPiece, pieceIndex, isSword);
    }

    private void EnableBtn()
    {
        // Clears the lock directly. DisableBtn cancels a pending call to this method by name.
        isBtnNotWork = false;
    }
    
    // 菜单界面打开头衔界面
    public void ClickOpenMenuTitle()
    {
        try
        {
            // Ignored while locked, or in speed mode while the mission logo's parent is scaled to
            // 0. A pending level-unlock exam takes precedence: it removes the daily mission panel,
            // clears the flag and starts the exam instead of the title view. Any exception in the
            // method is caught and only logged.
            if (isBtnNotWork || PublicHolder.Instance.GlobalData.isSpeedMode && TrMissionLogo.transform.parent.localScale == Vector3.zero)
            {
                return;
            }

            // 提示是否只是等级解锁
            if (PublicHolder.Instance.GlobalData.isLevelUnlockExam)
            {
                if (theDailyMission != null)
                {
                    Destroy(theDailyMission);
                }
                PublicHolder.Instance.GlobalData.isLevelUnlockExam = false;
                csNinja.InitLevelUnlockExam();
                return;
            }

            // 关闭称号层的new的红点
            if (PublicHolder.Instance.GlobalData.isShowNewTitleHint)
            {
                PublicHolder.Instance.GlobalData.isShowNewTitleHint = false;
                PlayerPrefs.SetString("isShowNewTitleHint", "1");
                // The new-title flag is remembered in PlayerPrefs. The badge stays on while a
                // title exam is pending.
                if (!PublicHolder.Instance.GlobalData.Title.HasTitleExam())
                {
                    STNewTitleHint.HintBadgeNum = 0;
                }
            }

            // The title view is recreated on each click, and the panel that holds menu 1 is hidden
            // behind it.
            if (theObjNinjaTitle != null)
            {
                Destroy(theObjNinjaTitle);
            }
            theObjNinjaTitle = (GameObject)Instantiate(ObjNinjaTitle);
            TrMenu_1D.transform.parent.gameObject.SetActive(false);
        }
        catch (Exception ex)
        {
            Debug.Log("on click menu tile " + ex.Message);
        }
    }


    // 打开任务界面
    private void ClickMission()
    {
        if (isBtnNotWork)
        {
            return;
        }

        // Locks for one second. When system activity must be read, the read starts and the panel
        // opens from OnReadSystemActivity. EnableReadSystemActivity sets the need-to-read flag
        // again 20 s later. Otherwise the panel opens at once.
        DisableBtn(1f);

        if (PublicHolder.Instance.GlobalData.isNeedReadSystemActivity)
        {
            CancelInvoke("EnableReadSystemActivity");
            Invoke("EnableReadSystemActivity", 20f);
            PublicHolder.Instance.GlobalData.ReadSystemActivity();
            PublicHolder.Instance.GlobalData.EventReadSystemActivity -= OnReadSystemActivity;
            PublicHolder.Instance.GlobalData.EventReadSystemActivity += OnReadSystemActivity;
        }
        else
        {
            ShowDailyMission();
        }
    }

    private void EnableReadSystemActivity()
    {
        PublicHolder.Instance.GlobalData.isNeedReadSystemActivity = true;
    }

    private void OnReadSystemActivity()
    {
        PublicHolder.Instance.GlobalData.EventReadSystemActivity -= OnReadSystemActivity;
        ShowDailyMission();
    }



    public void ShowDailyMission(bool isShowInMenu = true)
    {
        // From the menu, the mission logo first slides to x 0 in 0.1 s, and LateShowDailyMission
        // then opens the panel. Otherwise the panel opens at once in its game-over form. Both
        // paths create the panel only if none exists.
        if (isShowInMenu)
        {
            iTween.Stop(TrMissionLogo.gameObject);
            iTween.MoveTo(TrMissionLogo.gameObject, iTween.Hash("x", 0, "islocal", true, "time", 0.1f, "oncomplete", "LateShowDailyMission", "oncompletetarget", this.gameObject));
        }
        else
        {        
            // 设置界面或者暂停界面出现
            if (theDailyMission == null)
            {
                theDailyMission = (GameObject)Instantiate(p_DailyMission);
            }
            theDailyMission.GetComponent<CSDailyMission>().ShowInGameOver();
        }
    }

    private void LateShowDailyMission()
    {
        // 设置界面或者暂停界面出现
        if (theDailyMission == null)
        {
            theDailyMission = (GameObject)Instantiate(p_DailyMission);
        }
        theDailyMission.GetComponent<CSDailyMission>().ShowMissionAndActivity();
    }

    // 点击回到菜单根节点
    public void ClickCloseDailyMission()
    {
        // Destroys the panel and slides the logo back to x -33 when it is active in the hierarchy.
        // It then drops the forced red point and recounts the mission badge.
        if (theDailyMission != null)
        {
            Destroy(theDailyMission);
        }

        if (TrMissionLogo.gameObject.activeInHierarchy)
        {
            iTween.MoveTo(TrMissionLogo.gameObject, iTween.Hash("x", -33, "islocal", true, "time", 0.3f));
        }

        // 强制重启活动提示
        PublicHolder.Instance.GlobalData.isForceShowMissionRedPoint = false;
        STMissionNum.HintBadgeNum = PublicHolder.Instance.GlobalData.GetMissionAndActivityNum();
    }

    // 菜单界面显示教学信息
    private void ClickTutorialOnMenu()
    {
        if (isBtnNotWork)
        {
            return;
        }

        // Locks for 3 s. Title missions are downloaded first only when they are not yet
        // initialised and the title is XiaRen or above. Lower titles and already-loaded data go
        // straight to OnGetTitleMission.
        DisableBtn(3f);

		if (!PublicHolder.Instance.GlobalData.Tutorial.IsTitleMissionInit)
		{
			if (PublicHolder.Instance.GlobalData.Title.Title >= TitleName.XiaRen)
			{
				//下载教学信息
				PublicHolder.Instance.GlobalData.Tutorial.GetTitleMission -= OnGetTitleMission;
				PublicHolder.Instance.GlobalData.Tutorial.GetTitleMission += OnGetTitleMission;
				PublicHolder.Instance.GlobalData.Tutorial.GetTitleMissionFromServer(true);
			}
			else
			{
				OnGetTitleMission();
			}
		}
		else
		{
			OnGetTitleMission();
		}
    }

	// 下载完教学信号，存储状态
    private void OnGetTitleMission()
    {
        PublicHolder.Instance.GlobalData.Tutorial.GetTitleMission -= OnGetTitleMission;
        // The lock from ClickTutorialOnMenu must be lifted here; otherwise ClickTutorial would
        // return at its own isBtnNotWork check.
        isBtnNotWork = false;
        ClickTutorial();
    }

    // 进入忍者学校教学课程版块
    public void ClickTutorial()
    {
        if (isBtnNotWork)
        {
            return;
        }

        // Locks for one second. It creates the school once and reactivates it afterwards, brings
        // TrMenu back to (0, 0, 20), slides menu 1 out with DeactiveMenu1 at the end, and fades
        // theBlack out if it is showing.
        DisableBtn(1f);

		if (theSchool == null)
		{
			theSchool = (GameObject)Instantiate(ObjSchool);
		}
		else
		{
			theSchool.gameObject.SetActive(true);
		}

		TrMenu.gameObject.SetActive(true);
		TrMenu.localPosition = new Vector3(0f, 0f, 20f);

		iTween.Stop(TrMenu_1U.gameObject);
		iTween.Stop(TrMenu_1D.gameObject);

		iTween.MoveTo(TrMenu_1U.gameObject, iTween.Hash("y", 200f, "time", 0.5f, "islocal", true));
		iTween.MoveTo(TrMenu_1D.gameObject, iTween.Hash("y", -200, "time", 0.6f, "islocal", true, "oncomplete", "DeactiveMenu1", "oncompletetarget", this.gameObject));

		if (theBlack.gameObject.activeInHierarchy)
		{
			iTween.Stop(theBlack);
			iTween.ColorTo(theBlack, iTween.Hash("a", 0, "time", 0.2f, "oncomplete", "TheBlackaTo0", "oncompletetarget", this.gameObject)); // 淡化黑色画面
		}
    }

    // 学校模式回到菜单
    public void ClickSchoolBackToMenu()
    {
        if (isBtnNotWork)
        {
            return;
        }

        // Locks for 0.5 s and restores Normal mode. It reshows the menu 1 panel and the player's
        // title, slides both halves back to y 0 after 0.2 s, and asks the school to hide and
        // destroy itself.
        DisableBtn(0.5f);

        PublicHolder.Instance.GlobalData.theGameMode = GameMode.Normal;

        TrMenu_1D.transform.parent.gameObject.SetActive(true);
        TrMenu_1D.transform.parent.GetComponent<CSOnEnable>().Show();
        csNinja.TrMenuTitle.GetComponent<CSTitleControl>().ShowTitle(
            PublicHolder.Instance.GlobalData.Title.Title,
            PublicHolder.Instance.GlobalData.bSpecialTitle,
			true);
        
        iTween.Stop(TrMenu_1U.gameObject);
        iTween.Stop(TrMenu_1D.gameObject);
        iTween.MoveTo(TrMenu_1U.gameObject, iTween.Hash("y", 0, "time", 0.5f, "delay", 0.2f, "islocal", true));
        iTween.MoveTo(TrMenu_1D.gameObject, iTween.Hash("y", 0, "time", 0.5f, "delay", 0.2f, "islocal", true));

        if (theSchool != null)
        {
            theSchool.GetComponent<CSNinjaSchool>().HideSchoolAndDestroy();
        }
    }

    /// <summary>
    /// True when the next message click may read from the server. A read clears it, and it is set
    /// again 10 s later, so reads happen at most once per 10 s. Clicks in between open the panel
    /// without reading.
    /// </summary>
    bool isGetMsgFromServer = true;

    // 有关留言
    private void ClickMessage()
    {
        if (isBtnNotWork)
        {
            return;
        }

        DisableBtn(5f);

        if (isGetMsgFromServer)
        {
            isGetMsgFromServer = false;
            Invoke("EnableGetMsgFromServerSignal", 10f);
            PublicHolder.Instance.GlobalData.MsgReadyEvent -= OnMsgReady;
            PublicHolder.Instance.GlobalData.MsgReadyEvent += OnMsgReady;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.ReadMessageFromServer(false);
        }
        else
        {
            OnClickMessage();
        }
    }
    private void OnMsgReady()
    {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.GlobalData.MsgReadyEvent -= OnMsgReady;
        OnClickMessage();
    }
    private void EnableGetMsgFromServerSignal()
    {
        isGetMsgFromServer = true;
    }

    private void OnClickMessage()
    {
        // Opens a fresh message panel only while still in GameMenu state. Otherwise nothing opens,
        // and the 5 s lock from ClickMessage runs out.
        if (PublicHolder.Instance.GlobalData.theGameState == GameState.GameMenu)
        {
            isBtnNotWork = false;

            if (theMessage != null)
            {
                Destroy(theMessage);
            }
            theMessage = (GameObject)Instantiate(ObjMessage);
        }
    }

    // 有关激活码
    private void ClickActivityCode()
    {
        // Creates a new activity-code object on each click while unlocked; it does not start a
        // lock.
        if (isBtnNotWork)
        {
            return;
        }
        Instantiate(ObjActivityCode);
    }

    /// <summary>
    /// The first click fetches the invited friend ids; OnGetInvitedFriendId then calls
    /// ClickAddFriendWithID again, which now opens the add-friend panel. Later clicks open the
    /// panel only when none exists.
    /// </summary>
    bool isFirstClickAddFriendWithID = true;
    public void ClickAddFriendWithID()
    {
        if (isBtnNotWork) return;
        if (isFirstClickAddFriendWithID)
        {
            isFirstClickAddFriendWithID = false;
            // 获取已经邀请过的好友列表
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.NetworkCallback.Callback_GetInvitedFriendId_Event -= OnGetInvitedFriendId;
            PublicHolder.Instance.NetworkCallback.Callback_GetInvitedFriendId_Event += OnGetInvitedFriendId;
            PublicHolder.Instance.GlobalData.client.GetInvitedFriendId(PublicHolder.Instance.GlobalData.myId, true);
        }
        else{
            if (theAddFriend == null)
            {
                theAddFriend = (GameObject)Instantiate(ObjAddFriend);
            }
        }
    }
    private void OnGetInvitedFriendId(bool isSuccess, DataFormat.Table tab)
    {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_GetInvitedFriendId_Event -= OnGetInvitedFriendId;
        if (isSuccess && tab.Value != null)
        {
            // Each row's column 0 is looked up in NotInGameFriends. Matching entries are marked
            // invited, and unknown ids are skipped.
            for (int i = 0; i < tab.Value.Count; i++)
            {
                CSSocialGuyInfo guy = null; ;
                if (PublishChannelHandler.Singleton.NotInGameFriends != null && PublishChannelHandler.Singleton.NotInGameFriends.TryGetValue(tab.Value[i][0], out guy))
                {
                    guy.IsInvited = true;
                }
            }
        }
        // Called whether or not the request succeeded, so the panel still opens after a failed
        // fetch unless the button lock is on.
        ClickAddFriendWithID();
    }
    
    // 有关设置
    private void ClickSetting()
    {
        if (isBtnNotWork)
        {
            return;
        }

        // Locks for 0.2 s and creates the settings object only when theSetting is null.
        DisableBtn(0.2f);

        if (theSetting == null)
        {
            theSetting = (GameObject)Instantiate(ObjSetting);
        }
    }

    public void InitPurchaseHint(int _hint)
    {
        // Places a new hint 30 units in front of the main camera and activates its jade (0), coin
        // (1) or fish (2) part. Other values show none of them.
        GameObject thePurchasedHint = (GameObject)Instantiate(ObjPurchasedHint);

        thePurchasedHint.transform.parent = Camera.mainCamera.transform;
        thePurchasedHint.transform.localPosition = new Vector3(0f, 0f, 30f);

        switch (_hint)
        {
            case 0:
                thePurchasedHint.GetComponent<CSPurchasedHint>().TrJade.gameObject.SetActive(true);
                break;
            case 1:
                thePurchasedHint.GetComponent<CSPurchasedHint>().TrCoin.gameObject.SetActive(true);
                break;            
            case 2:
                thePurchasedHint.GetComponent<CSPurchasedHint>().TrFish.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    // 点击重新加载菜单
    private void ShowReloadingMenu()
    {
    }




    #endregion

    #region 测试按钮仪
    // 如果wordTime为0，则特定时间的字样
    public string strWord;
    public float wordTime;
    public Transform TrFameTesting;
    public GameObject ObjReward;
    private void ClickShowWord()
    {
        CSReceiveRewardDialog.Instance.ShowReceivedWord(strWord, wordTime);
    }

    //换头测试
    public bool isChangingID;
    private void ClickShowHeadLogo()
    {
        csNinja.TrFriendNinja.GetComponent<CSNinjaCustomer>().TrHeadLogo.renderer.material.mainTexture = PublishChannelHandler.Singleton.PlayerInfo.ProfileTex;
    }

    //称号升级测试
    private void ClickUpgradeTitle()
    {
    }

    //奖励动画看看
    private void ShowReward()
    {
        Instantiate(ObjReward);
    }

    //称号升级
    private void ClickTitleUp()
    {
        csNinja.InitTitleUp(0);
    }
    //经验升级
    private void ClickLevelUp()
    {
        csNinja.InitTitleUp(0);
    }

    // 道具升级
    private void ClickTimeLimitGift()
    {
    }

    #endregion


    #region ninjaWars

    //忍者战争接口
    private void ClickNinjaWars()
    {
        if (isBtnNotWork)
        {
            return;
        }
        // Locks for 0.5 s and creates the DomainSystem when it is missing. Rank status is fetched
        // only until one reply succeeds, because OnGetPlayerDomainRankStatus sets
        // IsGetRankStatusFromServer; later clicks go straight to OnClickNinjaWars.
        DisableBtn(0.5f);

        if (PublicHolder.Instance.GlobalData.DoSystem == null)
        {
            PublicHolder.Instance.GlobalData.DoSystem = new CSGlobalData.DomainSystem();
        }

        if (PublicHolder.Instance.GlobalData.DoSystem.IsGetRankStatusFromServer == false)
        {
            GetRankStatus();
        }
        else
        {
            OnClickNinjaWars();
        }
    }
    private void OnClickNinjaWars()
    {
        // Opens the war interface, switches to Battle mode, hides the war entry and shows menu 2,
        // whose play button then takes the Battle branches.
        showNinjaWarInterface();
        PublicHolder.Instance.GlobalData.theGameMode = GameMode.Battle;

        hideNinjaWarEntry();

        ShowMenu2Items();
    }
    private void GetRankStatus()
    {
        if (PublicHolder.Instance.GlobalData.client.HeartBeat() == false)
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= GetPlayerDomainRankStatus;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += GetPlayerDomainRankStatus;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            GetPlayerDomainRankStatus(true);
        }
    }
    private void GetPlayerDomainRankStatus(bool isSuccess)
    {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= GetPlayerDomainRankStatus;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess)
        {
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDomainRankStatus_Event -= OnGetPlayerDomainRankStatus;
            PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDomainRankStatus_Event += OnGetPlayerDomainRankStatus;
            PublicHolder.Instance.GlobalData.client.GetPlayerDomainRankStatus(true);
        }
    }
    private void OnGetPlayerDomainRankStatus(bool isSuccess, DataFormat.Table tab)
    {
        PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDomainRankStatus_Event -= OnGetPlayerDomainRankStatus;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        CSGlobalData.DomainSystem DoSystem = PublicHolder.Instance.GlobalData.DoSystem;
        PublicHolder.Instance.GlobalData.Logger(" on get player domain rank status" + isSuccess.ToString() + "tab is " + tab.ToString());
        if (isSuccess && tab != null && tab.Value.Count > 0)
        {
            // Each row's column 0 names what the row carries. Type 10 resets the domain state and
            // type 11 the PVP state, both from columns 2 and 3. Rows with other or unreadable
            // types are skipped.
            for (int i = 0; i < tab.Value.Count; i++)
            {
                int CurType = 0;
                if (!int.TryParse(tab.Value[i][0], out CurType))
                {
                    continue;
                }
                switch (CurType)
                { 
                    case 10:
                        DoSystem.ResetDomainState(tab.Value[i][2], tab.Value[i][3]);
                        break;
                    case 11:
                        DoSystem.ResetPvpState(tab.Value[i][2], tab.Value[i][3]);
                        break;
                }
            }
            PublicHolder.Instance.GlobalData.DoSystem.IsGetRankStatusFromServer = true;
            PublicHolder.Instance.GlobalData.DoSystem.IsGetBestCountry = false;

            OnClickNinjaWars();
        }
    }
    private void ClickPlayBtnEntry()
    {

        // Unlike ClickPlayBtn, this needs energy above 0 even with a FanTuan item. In Battle mode
        // the domain must be in its valid time, checked before the lock; then the FanTuan effect
        // plays and EnterNinjaWar runs one second later. Other modes go through ClickPlayBtn.
        if (PublicHolder.Instance.GlobalData.Energy.Energy > 0)
        {
            //忍者战争控制
            if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Battle)
            {
                if(PublicHolder.Instance.GlobalData.DoSystem.isDomainValidTime() == false)
                {
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinjaWarsInterface[10],2);
                    return ;        
                }

                if (isBtnNotWork)
                {
                    return;
                }

                DisableBtn(1f);
                GameObject gofan = (GameObject)Instantiate(ObjFanTuanExp);
                gofan.transform.parent = PSFanTuan.transform;
                gofan.transform.localPosition = new Vector3(0, 0, -20);
                PSFanTuan.transform.animation.Play();
                Invoke("EnterNinjaWar", 1);
            }
            else
            {
                ClickPlayBtn();
            }
        }
        else
        {
            ShowBuyEnergy();
        }
    }


    private void EnterNinjaWar()
    {
        // Reconnects first when the heartbeat fails, clearing queued packages. OnNinjaWarEntry
        // then replaces any existing wars object with a new one.
        if (PublicHolder.Instance.GlobalData.client.HeartBeat() == false)
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnNinjaWarEntry;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnNinjaWarEntry;
            PublicHolder.Instance.GlobalData.client.ClearAllSendPackages();
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            OnNinjaWarEntry(true);
        }
    }
    private void OnNinjaWarEntry(bool isSuccess)
    {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnNinjaWarEntry;
        
        if (isSuccess)
        {
            if (TheNinjaWars != null)
            {
                Destroy(TheNinjaWars);
            }
            TheNinjaWars = (GameObject)Instantiate(ObjNinjaWars);
        }
    }
    public void ClickCloseLotteryInterface()
    {
        if (isBtnNotWork)
        {
            return;
        }
        DisableBtn(0.5f);
        // Goes through singleBtnManager, the instance set in Start, to close the lottery and
        // reopen the war interface.
        singleBtnManager.hideLotteryInterface();
        singleBtnManager.showNinjaWarInterface();

    }
    public void ClickLotteryResultAcceptBtn()
    {
        if (TheLotteryInterface != null)
        {
            TheLotteryInterface.GetComponent<CSLottery>().ChangeCatBack();
            TheLotteryInterface.GetComponent<CSLottery>().PlayCatMoeAnim();
        }
    }
    public void SetLotteryItemAndCount(int _itemId, int _itemCount)
    {
        lotteryItemId = _itemId;
        lotteryItemCount = _itemCount;
    }
    public void showNinjaWarInterface()
    {
        // Creates the interface once. If isEnterNinjaWarResultFromInterface is set, it is cleared
        // and the interface's TryMakeBillOfPvpOneByOne is called.
        if (TheNinjaWarsInterface == null)
        {
            TheNinjaWarsInterface = (GameObject)Instantiate(ObjNinjaWarsInterface);
        }
        if (PublicHolder.Instance.GlobalData.isEnterNinjaWarResultFromInterface)
        {
            PublicHolder.Instance.GlobalData.isEnterNinjaWarResultFromInterface = false;
            if (TheNinjaWarsInterface != null)
            {
                CSNinjaWarsInterface csNWI = TheNinjaWarsInterface.GetComponent<CSNinjaWarsInterface>();
                if (csNWI != null)
                {
                    csNWI.TryMakeBillOfPvpOneByOne();
                }
            }
        }
    }
    public void hideNinjaWarInterface()
    {
        if (TheNinjaWarsInterface != null)
        {
            Destroy(TheNinjaWarsInterface);
        }
    }
    public void showNinjaWarEntry()
    {
        // Slides the entry to x -150 after a 0.5 s delay; hideNinjaWarEntry slides it to x -300 at
        // once. Both stop running tweens first, so the latest call wins.
        iTween.Stop(ObjNinjaWarEntry);
        iTween.MoveTo(ObjNinjaWarEntry, iTween.Hash("x", -150, "islocal", true, "time", 0.5f,"delay",0.5f));
    }
    public void hideNinjaWarEntry()
    {
        iTween.Stop(ObjNinjaWarEntry);
        iTween.MoveTo(ObjNinjaWarEntry, iTween.Hash("x", -300, "time", 0.5f,"islocal",true));
    }
    //抽奖界面部分开始
    private void ClickLotteryOnMenu()
    {
        if (isBtnNotWork)
        {
            return;
        }
        // Locks for one second and opens the lottery with isLotteryOnMenu set to true.
        DisableBtn(1f);

        showLotteryInterface(true);
    }
    public void showLotteryInterface(bool isOnMenu = false)
    {
        PublicHolder.Instance.GlobalData.isLotteryOnMenu = isOnMenu;
        #region 服务器接口
        CheckRandomExchangeItems();
        #endregion
    }
    private void CheckRandomExchangeItems()
    {
        if (PublicHolder.Instance.GlobalData.client.HeartBeat() == false)
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= CheckRandomExchangeItemsEntry;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += CheckRandomExchangeItemsEntry;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.client.ClearAllSendPackages();
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            CheckRandomExchangeItemsEntry(true);
        }
    }
    private void CheckRandomExchangeItemsEntry(bool isSuccess)
    {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= CheckRandomExchangeItemsEntry;
        if (isSuccess)
        {
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.NetworkCallback.Callback_GetExchangableItemList_Event -= OnCheckRandomExchangeItems;
            PublicHolder.Instance.NetworkCallback.Callback_GetExchangableItemList_Event += OnCheckRandomExchangeItems;
            PublicHolder.Instance.GlobalData.client.GetExchangableItemList(
                PublicHolder.Instance.GlobalData.myId, true);
        }
    }
    private void OnCheckRandomExchangeItems(bool isSuccess, DataFormat.Table tab)
    {
        // Builds five exchange entries. The first is always item 405, with count 1 while
        // DragonList[5] is locked and 0 otherwise. Column 0 is parsed as its fish cost, falling
        // back to that dragon's UnlockCost.
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_GetExchangableItemList_Event -= OnCheckRandomExchangeItems;
        Debug.LogWarning(tab);
        if (isSuccess && tab != null)
        {
            GetRandomExchangeItemsAck lotteryData;
            lotteryData = new GetRandomExchangeItemsAck();
            ExchangeItemData curV;
            //小忍者
            uint itemCostFish = 0;
            uint itemCurCount = 0;
            uint itemId = 0;
            if (!uint.TryParse(tab.Value[0][0], out itemCostFish))
            {
                itemCostFish = PublicHolder.Instance.GlobalData.DragonList[5].UnlockCost;
            }
            itemCurCount = (uint)(PublicHolder.Instance.GlobalData.DragonList[5].IsLocked ? 1 : 0);
            itemId = 405;
            //
            curV = new ExchangeItemData();
            curV.curCount = itemCurCount;
            curV.itemId = itemId;
            lotteryData.items.Add(curV);
            // The other four entries read three columns each from row 0. Entry i has its id at
            // i*3+1, its cost at i*3+2 and its remaining count at i*3+3, so i 0 uses columns 1-3
            // and i 3 uses columns 10-12. Unreadable values become 0 and are logged.
            for (int i = 0; i < 4; i++)
            { 
                ExchangeItemData exchangeData = new ExchangeItemData();
                if(!uint.TryParse(tab.Value[0][(i * 3 + 1)],out itemId))
                {
                    PublicHolder.Instance.GlobalData.Logger(" item id is not correct");   
                    itemId = 0;                 
                }
                if(!uint.TryParse(tab.Value[0][(i * 3 + 2)],out itemCostFish))
                {
                    PublicHolder.Instance.GlobalData.Logger(" cost fish is not correct");   
                    itemCostFish = 0;                 
                }
                if (!uint.TryParse(tab.Value[0][i * 3 + 3], out itemCurCount))
                {
                    PublicHolder.Instance.GlobalData.Logger(" left count is not correct");
                    itemCurCount = 0;
                }
                exchangeData.curCount = itemCurCount;
                exchangeData.itemId = itemId;
                lotteryData.items.Add(exchangeData);

            }
            // The old lottery view is destroyed and the character and dragon panels are hidden
            // before the new view is created and filled.
            if (TheLotteryInterface != null)
            {
                Destroy(TheLotteryInterface);
            }
            if (theObjCharacter != null)
            {
                theObjCharacter.gameObject.SetActive(false);
            }
            if (theObjDragon != null)
            {
                theObjDragon.gameObject.SetActive(false);
            }
            TheLotteryInterface =
                (GameObject)Instantiate(ObjLotteryInterface);
            TheLotteryInterface.GetComponent<CSLottery>().InitRandomExchangeItems(lotteryData);
        }
    }
    public void hideLotteryInterface()
    {
        if (TheLotteryInterface != null)
        {
            Destroy(TheLotteryInterface);
        }
        // Also refreshes the open-item view after the lottery is closed.
        csNinja.UpdateOpenItemView();
    }
    public void hideNinjaWar()
    {
        if (TheNinjaWars != null)
        {
            Destroy(TheNinjaWars);
        }
    }
    public void showJiazi()
    {
        TrJiaZi.gameObject.SetActive(true);
    }
    public void hideJiazi()
    {
        TrJiaZi.gameObject.SetActive(false);
    }
    public void ClickNinjaWarErrorAcceptBtn()
    {
        // Acts only when the war interface is gone: it shows menu 2, sets game background 13 and
        // removes the wars object.
        if (TheNinjaWarsInterface == null)
        {
            //显示s跳的部分，这个部分的处理需要后续扩展
            ShowMenu2Items();
            CSNinja.singleNinja.InitGameBG(13, true);
            hideNinjaWar();
        }
    }

    public int CalcWinCup(int _myCupCount,int _coCupCount)
    {
        float cupParitalMax = 60;
        float cupParitalMin = 40;
        // Uses the logistic expected-score formula of Elo ratings, E = 1 / (1 + 10^((co - my) /
        // 400)), and returns floor(60 * (1 - E)). Equal counts give E = 0.5 and 30 cups. My 1000
        // against 1400 gives E = 1/11 and floor(54.5) = 54. The result stays between 0 and 60.
        System.Double result = 1.0 / (1 + Mathf.Pow(10, (_coCupCount - _myCupCount) * 1.0f / 400));
        return Mathf.FloorToInt( cupParitalMax * (1f - (float)result));  
    }

    public void StartNinjaWar()
    { 
        // Uses the normal start request. OnClickPlayBtn_NormalMode sends battle flag 1 when the
        // mode is Battle.
        if (PublicHolder.Instance.GlobalData.client.HeartBeat() == false)
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickPlayBtn_NormalMode;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnClickPlayBtn_NormalMode;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            OnClickPlayBtn_NormalMode(true);
        }
    }
	
	public void RemoveMenu()
	{
		// Performs the same slide-out as HideMenu1, ending in DeactiveMenu1.
		iTween.Stop(TrMenu_1D.gameObject);
		iTween.Stop(TrMenu_1U.gameObject);

		iTween.MoveTo(TrMenu_1U.gameObject, iTween.Hash("y", 200, "time", 0.5f, "islocal", true));
		iTween.MoveTo(TrMenu_1D.gameObject, iTween.Hash("y", -200, "time", 0.5f, "islocal", true, "oncomplete", "DeactiveMenu1", "oncompletetarget", this.gameObject));
	}

    public void showTheBlack()
    {
        // Both fades ignore timeScale, so they run while the game is paused. hideTheblack
        // reactivates theBlack, fades it from its current alpha to 0 and then calls
        // EndSceneMenuShow.
        theBlack.SetActive(true);
        iTween.Stop(theBlack);
        iTween.ColorTo(theBlack, iTween.Hash("a", 1, "time", 0.1f, "ignoretimescale", true));
    }
    public void hideTheblack()
    {
        theBlack.SetActive(true);
        iTween.Stop(theBlack);
        iTween.ColorTo(theBlack, iTween.Hash("a", 0, "time", 0.1f, "ignoretimescale", true, 
		"oncomplete", "EndSceneMenuShow", "oncompletetarget", this.gameObject));

    }

    private void ClickCatFish()
    {
        print(" click cat fish");
    }

    private void ClickNewWeapon()
    {
        if (isBtnNotWork)
        {
            return;
        }

        // Locks for one second, hides the menu items, and opens the weapon system on the template
        // of the equipped weapon instance.
        DisableBtn(1f);


        ChangeAllMenuItemsState(false);
        BanUIController.Instance.ComeWeaponSystem(PublicHolder.Instance.GlobalData.GetBanWeaponTempByInstID(PublicHolder.Instance.GlobalData.ninjaInUse.WeaponInstID));
    }

    public void DisableMenu()
    {
        ChangeAllMenuItemsState(false);
    }
    #endregion
}
