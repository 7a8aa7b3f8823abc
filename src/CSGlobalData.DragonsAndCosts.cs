/*
 * Partial CSGlobalData code holding the dragon, sword and ninja cost models, a weapon sort order,
 * and helpers for the friend-invite reward tier, dragon score and coin bonuses, ranking pool text
 * and the stranger list for continue-ninja. Many numeric fields are stored XORed with
 * myintSecretor or myuintSecretor and XORed again on read, so the stored value and the readable
 * value differ. The score helpers read DragonAdditionTable rows keyed by a dragon's Level and pick
 * the column that matches the dragon. OnGetStrangerToContinue is a one-shot network callback that
 * parses rows into mListOfContinueNinja.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DataFormat;
using ClientProvider;
using MobileClient;

public partial class CSGlobalData : MonoBehaviour
{
    /// <summary>
    /// Sort order for BanWeaponTemp lists, with two modes chosen by the global isNewWeaponGuide
    /// flag.
    /// </summary>
    public class BanWeaponTempCompare : IComparer<BanWeaponTemp>
    {
        public int Compare(BanWeaponTemp _left, BanWeaponTemp _right)
        {
            // Both sides are converted to BanWeapon only to reach star; this happens even in guide
            // mode, where star is not used.
            BanWeapon left=_left.ToBanWeapon();
            BanWeapon right=_right.ToBanWeapon();
            // In guide mode, only the guide weapon's instance moves to the front; every other pair
            // compares equal, so their relative order depends on the sort algorithm.
            if (PublicHolder.Instance.GlobalData.isNewWeaponGuide)
            {
                if (_left.instID == _right.instID)
                {
                    return 0;
                }
                if (_left.instID == PublicHolder.Instance.GlobalData.uNewWeaponGuideInstID)
                {
                    return -1;
                }
                else if (_right.instID == PublicHolder.Instance.GlobalData.uNewWeaponGuideInstID)
                {
                    return 1;
                }
                return 0;
            }
            else
            {
                // Normal mode sorts by star descending, then curLevel descending, then id
                // descending, then instID ascending, so only two entries with the same instID
                // compare as 0. Example: stars 5 and 4 give -(5.CompareTo(4)) = -1, so the 5-star
                // weapon comes first.
                if (left.star.CompareTo(right.star) == 0)
                {
                    if (_left.curLevel.CompareTo(_right.curLevel) == 0)
                    {
                        if (_left.id == _right.id)
                        {
                            return _left.instID.CompareTo(_right.instID);
                        }
                        return -_left.id.CompareTo(_right.id);
                    }
                    return -_left.curLevel.CompareTo(_right.curLevel);
                }
                return -left.star.CompareTo(right.star);
            }
        }
    }

    //###SpecialKindUpgrade### strat
    public class DragonProperty
    {
        /// <summary>
        /// One dragon's data: unlock rule and cost, flight distance, level, and feeding state
        /// received from strings.
        /// </summary>
        DragonName name;
        public string NickName;
        /// <summary>
        /// Holds the level XORed with myintSecretor; read and write it only through Level.
        /// </summary>
        int mLevel;
        UnlockType unlockType;
        private readonly uint iUnlockCost;
        private readonly int mFlyDistance;
        bool mHasFeed;
        DateTime mTimeToGetReward;
        int mFeedNum;

        /// <summary>
        /// Takes a dragon index; an index outside 0..DragonKind-1 is replaced by 1 before the cast
        /// to DragonName.
        /// </summary>
        public DragonProperty(int _dn)
        {
            if (_dn < 0 || _dn >= PublicHolder.Instance.GlobalData.DragonKind)
            {
                _dn = 1;
            }

            name = (DragonName)_dn;

            switch (name)
            {
                case DragonName.Nothing:
                    // Nothing and BlackDragon are unlocked by ByNothing, so their level is raised
                    // to at least 1 here, which makes IsLocked false.
                    Level = (byte)Mathf.Max(Level, 1);
                    unlockType = UnlockType.ByNothing;
                    // Cost and distance are stored XORed with the masks and become readable
                    // through UnlockCost and FlyDistance. Example: storing 480 ^ mask and reading
                    // (480 ^ mask) ^ mask gives 480 again.
                    iUnlockCost = 0 ^ PublicHolder.Instance.GlobalData.myuintSecretor;
                    mFlyDistance = 300 ^ PublicHolder.Instance.GlobalData.myintSecretor;
                    NickName = string.Empty;
                    break;
                case DragonName.BlackDragon:
                    Level = (byte)Mathf.Max(Level, 1);
                    unlockType = UnlockType.ByNothing;
                    iUnlockCost = 0 ^ PublicHolder.Instance.GlobalData.myuintSecretor;
                    mFlyDistance = 300 ^ PublicHolder.Instance.GlobalData.myintSecretor;
                    NickName = "黑龙";
                    break;
                case DragonName.GreenDragon:
                    unlockType = UnlockType.ByJade;
                    iUnlockCost = 480 ^ PublicHolder.Instance.GlobalData.myuintSecretor;
                    mFlyDistance = 350 ^ PublicHolder.Instance.GlobalData.myintSecretor;
                    NickName = "青龙";
                    break;
                case DragonName.CuteDragon:
                    unlockType = UnlockType.ByJade;
                    iUnlockCost = 680 ^ PublicHolder.Instance.GlobalData.myuintSecretor;
                    mFlyDistance = 350 ^ PublicHolder.Instance.GlobalData.myintSecretor;
                    NickName = "精灵龙";
                    break;
                case DragonName.Phenix:
                    unlockType = UnlockType.ByPiece;
                    iUnlockCost = 100 ^ PublicHolder.Instance.GlobalData.myuintSecretor;
                    mFlyDistance = 400 ^ PublicHolder.Instance.GlobalData.myintSecretor;
                    NickName = "凤凰";
                    break;
                case DragonName.Satan:
                    unlockType = UnlockType.ByFish;
                    iUnlockCost = 3998 ^ PublicHolder.Instance.GlobalData.myuintSecretor;
                    mFlyDistance = 400 ^ PublicHolder.Instance.GlobalData.myintSecretor;
                    NickName = "魔犬撒旦";
                    break;
                // Any name without its own case is unlocked with coins, at cost 50000 and flight
                // distance 300.
                default:
                    unlockType = UnlockType.ByCoin;
                    iUnlockCost = 50000 ^ PublicHolder.Instance.GlobalData.myuintSecretor;
                    mFlyDistance = 300 ^ PublicHolder.Instance.GlobalData.myintSecretor;
                    NickName = string.Empty;
                    break;
            }
        }
        /// <summary>
        /// Runs the index constructor first, then overwrites the level with the given byte without
        /// clamping it here.
        /// </summary>
        public DragonProperty(DragonName _dn, byte _level)
            : this((int)_dn)
        {
            Level = _level;
        }
        /// <summary>
        /// Parses the level from text; a value that fails to parse becomes 0 (locked) and anything
        /// above 10 is capped to 10.
        /// </summary>
        public DragonProperty(int index, string str)
            : this(index)
        {
            byte level = 0;
            if (!byte.TryParse(str, out level))
            {
                level = 0;
            }
            Level = level;
            if (Level > 10)
            {
                Level = 10;
            }
        }

        //property
        public DragonName Name
        {
            get
            {
                return name;
            }
        }
        public byte Level
        {
            get
            {
                // Unmasks and clamps to 0..10, so a stored level out of that range still reads
                // inside it.
                return (byte)Mathf.Clamp(mLevel ^ PublicHolder.Instance.GlobalData.myintSecretor, 0, 10);
            }
            set
            {
                // Stores the masked value. Example: setting 3 keeps 3 ^ myintSecretor, and the
                // getter gives back 3.
                mLevel = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
            }
        }
        public bool IsLocked
        {
            get
            {
                // A level of 0 means locked; Unlock and the parsing paths are the only ways shown
                // that set it.
                return Level <= 0;
            }
        }
        public UnlockType TypeOfUnlock
        {
            get
            {
                return unlockType;
            }
        }
        public uint UnlockCost
        {
            get
            {
                return iUnlockCost ^ PublicHolder.Instance.GlobalData.myuintSecretor;
            }
        }
        /// <summary>
        /// Only Phenix has a piece count, read from the Feather treasure amount; every other dragon
        /// reports 0.
        /// </summary>
        public uint HavePiece
        {
            get
            {
                switch (name)
                {
                    case DragonName.Phenix:
                        return (uint)PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Feather);
                }
                return 0;
            }
        }
        public int FlyDistance
        {
            get
            {
                return mFlyDistance ^ PublicHolder.Instance.GlobalData.myintSecretor;
            }
        }
        /// <summary>
        /// Delegates to GetFlyScoreTotalBonus with this dragon's name; the float result is
        /// truncated to int.
        /// </summary>
        public int DragonScoreAdd(bool isTotalScore)
        {
            return (int)PublicHolder.Instance.GlobalData.GetFlyScoreTotalBonus(name, isTotalScore);
        }
        public bool HasFeed
        {
            get
            {
                return mHasFeed;
            }
            set
            {
                mHasFeed = value;
            }
        }
        public DateTime TimeToGetReward
        {
            get
            {
                return mTimeToGetReward;
            }
        }
        public int FeedNum
        {
            get
            {
                return mFeedNum;
            }
        }
        //function
        public bool CheckIfFeedReward()
        {
            return (mHasFeed && DateTime.Now >= mTimeToGetReward && FeedNum > 0)||(!mHasFeed&&!IsLocked);
        }
        /// <summary>
        /// Rebuilds the feed state from three server strings; any string that fails to parse counts
        /// as 0.
        /// </summary>
        public void ResetFeedState(string _hasFeed, string _timeLeft, string _num)
        {
            byte hasFeed = 0;
            if (!byte.TryParse(_hasFeed, out hasFeed))
            {
                hasFeed = 0;
            }
            if (hasFeed == 0)
            {
                mHasFeed = false;
            }
            else
            {
                // The reward time is computed from the local clock as now plus the remaining
                // seconds. Example: timeLeft "90" puts it 90 seconds after this call.
                mHasFeed = true;
                uint timeLeft = 0;
                if (!uint.TryParse(_timeLeft, out timeLeft))
                {
                    timeLeft = 0;
                }
                mTimeToGetReward = DateTime.Now.AddSeconds(timeLeft);
            }
            // FeedNum is updated whether or not a feed is running; when hasFeed is 0 the previous
            // reward time is kept as it was.
            int num = 0;
            if (!int.TryParse(_num, out num))
            {
                num = 0;
            }
            mFeedNum = num;
        }
        /// <summary>
        /// Returns the remaining time formatted by GetTimeLeftBySpan, or an empty string once the
        /// reward time has passed.
        /// </summary>
        public string GetTimeLeft()
        {
            string str = string.Empty;
            if(DateTime.Now <= TimeToGetReward)
            {
                TimeSpan ts = TimeToGetReward - DateTime.Now;
                str = PublicHolder.Instance.GlobalData.GetTimeLeftBySpan(ts);
            }
            return str;
        }
        public void Unlock()
        {
            Level = 1;
        }
        /// <summary>
        /// Sets the level from text; unparseable input gives 0 (locked), and values above 10 are
        /// kept as set but read back as 10.
        /// </summary>
        public void Reset(string _lv)
        {
            byte level = 0;
            if (!byte.TryParse(_lv, out level))
            {
                level = 0;
            }
            Level = level;
        }
    }
    //###end strat###
    

    //###SwordUpgrade###
    public class SwordUpgradeCost
    {
        /// <summary>
        /// The setters store values unchanged while the getters XOR them with myintSecretor, so a
        /// value read back equals the stored value XORed with the mask.
        /// </summary>
        int mCoinCost;
        int mHammerCost;

        public SwordUpgradeCost()
        {
        }

        public int CoinCost
        {
            get
            {
                return mCoinCost ^ PublicHolder.Instance.GlobalData.myintSecretor;
            }
            set
            {
                mCoinCost = value;
            }
        }
        public int HammerCost
        {
            get
            {
                return mHammerCost ^ PublicHolder.Instance.GlobalData.myintSecretor;
            }
            set
            {
                mHammerCost = value;
            }
        }
    }


    //###NinjaUpgrade###strat
    public class NinjaUpgradeCost
    {
        /// <summary>
        /// Coin and jade costs are stored as given by the constructor or SetCost and are XORed with
        /// myintSecretor, then cast to uint, when read through Coin and Jade.
        /// </summary>
        int mJade;
        public int mCoin;
        public NinjaUpgradeCost(int coin, int jade)
        {
            mCoin = coin;
            mJade = jade;
        }

        public uint Jade
        {
            get
            {
                return (uint)(mJade ^ PublicHolder.Instance.GlobalData.myintSecretor);
            }
        }
        public uint Coin
        {
            get
            {
                return (uint)(mCoin ^ PublicHolder.Instance.GlobalData.myintSecretor);
            }
        }
        public void SetCost(int _coin, int jade)
        {
            mCoin = _coin;
            mJade = jade;
        }
    }

    /// <summary>
    /// One treasure requirement for unlocking a ninja skin: which treasure and how many.
    /// </summary>
    public class NinjaUnlockSkinTreasure
    {
        private TreasureName mTreasure;
        private int mTreasureNum;
        public NinjaUnlockSkinTreasure(TreasureName _treasure, int _num)
        {
            mTreasure = _treasure;
            mTreasureNum = _num;
        }

        public TreasureName Treasure
        {
            get
            {
                return mTreasure;
            }
        }
        public int TreasureNum
        {
            get
            {
                return mTreasureNum;
            }
        }
    }

    public partial class NinjaProperty
    {
        //peroperty and const
        NinjaName name;
        int mLevel;
        ulong mWeaponInstID;
        int mWeaponID;
        int mWeaponLevel;
        DragonName dragon;
        int mIsLocked;
        UnlockType unlockType;
        readonly uint iUnlockCost;
        uint iHavePiece;
        readonly int[] NextLevelCoinCost;
        readonly int[] NextLevelJadeCost;
        NinjaUpgradeCost ninjaUpgradeCost;
        int[] mMaxLevel;
        byte mNinjaStar;
        PropertyName mProperty;
        byte mSkinIndex;
        List<byte> mAllNinjaSkin;
        int[] mPutOnSkinLevel;
        readonly float[][] skillTimeBound;
        readonly float[] maxSkillBound;
        List<NinjaUnlockSkinTreasure> mUnlockSkinTreasure1;
        //###Skill###strat
        string[] mSkillDescribe;
        int[] mUnlockSkillLevel;
        //###end strat###
    }
    //###end strat###

    //###eliminate limit gift and 1 2 3 4 5 
    public TimeLimitGift LimitGift
    {
        // Creates the TimeLimitGift on first access, so callers never get null from this property.
        get
        {
            if (mLimitGift == null)
            {
                mLimitGift = new TimeLimitGift();
            }
            return mLimitGift;
        }
    }
    //###end###

    //###QQ Invite Friend### start
    
    public void RefreshAddFriendReward()
    {
        // One is subtracted from the friend-list count before tiering. The result is rounded down
        // to the nearest tier among 0, 3, 5, 10, 15, 20, 25 and 30. Example: 12 entries give 11,
        // which becomes tier 10.
        int currentFriendNum = PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend.Count - 1;
        if (currentFriendNum < 3)
        {
            currentFriendNum = 0;
        }
        else if (currentFriendNum < 5)
        {
            currentFriendNum = 3;
        }
        else if (currentFriendNum < 10)
        {
            currentFriendNum = 5;
        }
        else if (currentFriendNum < 15)
        {
            currentFriendNum = 10;
        }
        else if (currentFriendNum < 20)
        {
            currentFriendNum = 15;
        }
        else if (currentFriendNum < 25)
        {
            currentFriendNum = 20;
        }
        else if (currentFriendNum < 30)
        {
            currentFriendNum = 25;
        }
        else
        {
            currentFriendNum = 30;
        }
        // A refresh is sent to the server only when the reached tier is above iTotalFriendAdd;
        // equal or lower tiers send nothing.
        if (currentFriendNum > iTotalFriendAdd)
        {
            PublicHolder.Instance.GlobalData.client.RefreshAddFriendBonus(myId, false);
        }
    }
    //###end###



    private int GetFlyScoreByBeastName(int nName, DragonAdditionTable dragonAddTable)
    {
        // The row is chosen by the dragon's current level, so the bonus grows with the level of
        // that one dragon.
        DragonAddition record = dragonAddTable.GetRecordByKey(PublicHolder.Instance.GlobalData.DragonList[nName].Level);
        if (record == null)
        {
            return 0;
        }
        // Indices 1 to 5 select columns ScoreAdd_1 to ScoreAdd_5; any other index, or a missing
        // row, gives 0.
        if (nName == 1)     //黑龙
        {
            return record.ScoreAdd_1;
        }
        else if (nName == 2)    //青龙
        {
            return record.ScoreAdd_2;
        }
        else if (nName == 3)    //精灵龙
        {
            return record.ScoreAdd_3;
        }
        else if (nName == 4)    //凤凰
        {
            return record.ScoreAdd_4;
        }
        else if (nName == 5)    //撒旦
        {
            return record.ScoreAdd_5;
        }
        return 0;
    }

    /// <summary>
    /// Returns a score bonus for one dragon, optionally including a share from the other unlocked
    /// dragons; the result is 0 if the table manager or the table is missing.
    /// </summary>
    private float GetFlyScoreTotalBonus(DragonName dragon, bool isTotalScore)
    {
        float chuangxinfenshu = 0;
        TableManager manager = SystemEnv.GetInstance().GetManager<TableManager>();
        if (manager == null)
        {
            PublicHolder.Instance.GlobalData.Logger("tableMgr == null", true);
            return 0;
        }
        DragonAdditionTable table = manager.GetTable<DragonAdditionTable>();
        if (table == null)
        {
            PublicHolder.Instance.GlobalData.Logger("DragonAdditionTable == null", true);
            return 0;
        }
        int dragonScore1 = GetFlyScoreByBeastName((int)dragon, table);
        // Each score is scaled by 0.01 while summing and multiplied by 100 at the end, so the
        // result is about the summed raw scores.
        chuangxinfenshu += (float)(dragonScore1 * 0.01);
        if (isTotalScore)
        {
            // Walks dragon indices 1 to 5, skipping the given dragon and any locked one; each of
            // the others adds 35% of its score, truncated to int. Example: own score 20 and one
            // other unlocked at 30 give (int)10.5 = 10, so about 30 in total.
            for (int i = 1; i < 6; ++i)
            {
                if (i == (int)dragon || PublicHolder.Instance.GlobalData.DragonList[i].IsLocked)
                {
                    continue;
                }
                dragonScore1 = (int)(0.35 * GetFlyScoreByBeastName(i, table));
                chuangxinfenshu += (float)(dragonScore1 * 0.01);
            }
        }
        return chuangxinfenshu * 100;
    }
    //####end####
    
    //###strat###
    private float GetFeedCoinBonus()
    {
        TableManager manager = SystemEnv.GetInstance().GetManager<TableManager>();
        if (manager == null)
        {
            PublicHolder.Instance.GlobalData.Logger("tableMgr == null", true);
            return 0;
        }
        DragonAdditionTable table = manager.GetTable<DragonAdditionTable>();
        if (table == null)
        {
            PublicHolder.Instance.GlobalData.Logger("DragonAdditionTable == null", true);
            return 0;
        }
        // Returns 0 if no row exists for the level; a name other than the five listed also gives
        // 0.
        DragonAddition record = table.GetRecordByKey(PublicHolder.Instance.GlobalData.dragonHandler.Level);
        if (record == null)
        {
            return 0;
        }
        if (PublicHolder.Instance.GlobalData.dragonHandler.Name == DragonName.BlackDragon)     //黑龙
        {
            return record.MoneyAdd_1;
        }
        else if (PublicHolder.Instance.GlobalData.dragonHandler.Name == DragonName.GreenDragon)    //青龙
        {
            return record.MoneyAdd_2;
        }
        else if (PublicHolder.Instance.GlobalData.dragonHandler.Name == DragonName.CuteDragon)    //精灵龙
        {
            return record.MoneyAdd_3;
        }
        else if (PublicHolder.Instance.GlobalData.dragonHandler.Name == DragonName.Phenix)    //凤凰
        {
            return record.MoneyAdd_4;
        }
        else if (PublicHolder.Instance.GlobalData.dragonHandler.Name == DragonName.Satan)    //撒旦
        {
            return record.MoneyAdd_5;
        }
        return 0;
    }
    //###end###


    //###eliminate delay by server time and chinatime### start

    public void Logger(string _str, bool isWarning = false)
    {
        // Nothing is logged while logSwitch is true; otherwise isWarning chooses between
        // LogWarning and Log.
        if (logSwitch)
        {
            return;
        }
        if (isWarning)
        {
            Debug.LogWarning(_str);
        }
        else
        {
            Debug.Log(_str);
        }
    }
    //#####end#####

    public string GetPoolName(int _idx)
    {
        // Out-of-range indices, including negative ones, give an empty string instead of throwing.
        if (_idx < 0 || _idx >= PoolName.Length)
        {
            return string.Empty;
        }
        return PoolName[_idx];
    }

    /// <summary>
    /// Builds the text explaining which ranks from last week's pool lead into the current pool. It
    /// uses the step between the two pool types.
    /// </summary>
    public string GetPoolTypeDescribe()
    {
        // A difference of -1 means the current pool is one step below last week's, and +1 means
        // one step above; any other difference falls through to the checks after the switch.
        int type = (int)thePoolType-(int)lastPoolType;
        int iThePoolType = (int)thePoolType;
        
        switch (type)
        {
            case -1:
                // When last week's pool was Wangzhe7, the text cites ranks 11-30 instead of 21-30.
                if (lastPoolType == PoolType.Wangzhe7)
                {
                    return "上周【" + GetPoolName((int)lastPoolType) + "】11-30名的玩家会分配到此组";
                }
                return "上周【" + GetPoolName((int)lastPoolType) + "】21-30名的玩家会分配到此组";
            case 1:     //+1
                // When last week's pool was Xinshou0, the promotion text cites ranks 1-20 instead
                // of 1-10.
                if (lastPoolType == PoolType.Xinshou0)
                {
                    return "上周【" + GetPoolName((int)lastPoolType) + "】1-20名的玩家会晋级到此组";
                }
                return "上周【" + GetPoolName((int)lastPoolType) + "】1-10名的玩家会晋级到此组";
        }
        // For any other difference, the pool named is the current one, and the cited ranks depend
        // on last week's pool: 21-30 for Xinshou0, 1-10 for Wangzhe7, and 11-20 otherwise.
        if (lastPoolType == PoolType.Xinshou0)
        {
            return "上周【" + GetPoolName(iThePoolType) + "】21-30名的玩家会分配到此组";
        }
        else if (lastPoolType == PoolType.Wangzhe7)
        {
            return "上周【" + GetPoolName(iThePoolType) + "】1-10名的玩家会分配到此组";
        }
        else
        {
            return "上周【" + GetPoolName(iThePoolType) + "】11-20名的玩家会分配到此组";
        }
    }



    //###Continue Ninja###
    private void OnGetStrangerToContinue(bool isSuccess, Table tab)
    {
        // The handler unsubscribes itself first, so each server request delivers results to it
        // only once.
        PublicHolder.Instance.NetworkCallback.Callback_GetStrangerToContinue_Event -= OnGetStrangerToContinue;
        if (isSuccess)
        {
            if (tab != null)
            {
                // Each row is read by column: 0 id, 1 name, 2 ninja index, 3 ninja level, 4 weapon
                // id, 5 weapon level, 6 dragon index. A row whose id does not parse is skipped.
                for (int i = 0; i < tab.Value.Count; ++i)
                {
                    uint id = 0;
                    if (!uint.TryParse(tab.Value[i][0], out id))
                    {
                        continue;
                    }

                    string str = tab.Value[i][1].Trim();
                    if (string.IsNullOrEmpty(str))
                    {
                        // An empty or blank name is replaced by "Player" followed by the result of
                        // Encrypt(id).
                        str = "Player" + Encrypt(id).ToString();
                    }

                    NinjaName ninja = NinjaName.XiaoHei;
                    int idx = -1;
                    if (int.TryParse(tab.Value[i][2], out idx))
                    {
                        if (idx >= 0 && idx < NinjaKind)
                        {
                            ninja = (NinjaName)idx;
                        }
                    }
                    byte ninjaLevel = 0;
                    if (!byte.TryParse(tab.Value[i][3], out ninjaLevel))
                    {
                        ninjaLevel = 0;
                    }
                    // A ninja level of 0 or an unparseable level forces the XiaoHei ninja, even if
                    // the index was valid.
                    if (ninjaLevel <= 0)
                    {
                        ninja = NinjaName.XiaoHei;
                    }

                    int weapon = weaponTemp_Default.id;
                    int idx_weapon=-1;
                    if (int.TryParse(tab.Value[i][4], out idx_weapon))
                    {
                        if (IsWeaponIDCorrect(idx_weapon))
                        {
                            weapon = idx_weapon;
                        }
                    }
                    byte weaponLevel = 0;
                    if (!byte.TryParse(tab.Value[i][5], out weaponLevel))
                    {
                        weaponLevel = 0;
                    }
                    // A weapon level of 0 forces weaponTemp_Default's id, even when the given
                    // weapon id passed IsWeaponIDCorrect.
                    if (weaponLevel <= 0)
                    {
                        weapon = weaponTemp_Default.id;
                    }

                    DragonName dragon = DragonName.Nothing;
                    int idx_dragon= -1;
                    if (!int.TryParse(tab.Value[i][6], out idx_dragon))
                    {
                        idx_dragon = 0;
                    }
                    // The server dragon index is shifted by 1 into DragonName, so valid inputs are
                    // 0..DragonKind-2. Example: "0" maps to (DragonName)1, and unparseable text
                    // counts as 0 and also maps there; out-of-range values give Nothing.
                    if (idx_dragon >= 0 && idx_dragon < (DragonKind-1))
                    {
                        dragon = (DragonName)(idx_dragon + 1);
                    }
                    else
                    {
                        dragon = DragonName.Nothing;
                    }

                    // A stranger whose id is already on the friend list is logged and not added;
                    // null friend entries are ignored in the search.
                    FriendProperty existFriend = PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend.Find(obj=> {
                        if(obj==null)
                        {
                            return false;
                        }
                        return obj.id == id;
                    });
                    if (existFriend == null)
                    {
                        mListOfContinueNinja.Add(new ContinueNinjaProperty(id, str, ninja, ninjaLevel, weapon, weaponLevel, dragon));
                    }
                    else
                    {
                        Logger(" some one has the same id with your friend list name is " + existFriend.nickname, true);
                    }
                }
            }
            else
            {
                Logger(" on get stranger to continue fail inside ..", true);
            }
        }
        else
        {
            Logger(" on get stranger to continue fail ..", true);
        }
    }
    //###end###
}
