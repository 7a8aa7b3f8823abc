/*
 * Builds per-ninja state from save strings and answers level, skin, skill, weapon, cost and unlock
 * questions from configuration tables. Most stored ints are kept XOR-combined with myintSecretor
 * and are recovered by XOR-ing again; float bounds are read back by adding myfloatSecretor.
 * NinjaHandler and DragonHandler hold references to entries in the global NinjaList and
 * DragonList, so changes made through them change that shared state. NinjaInUse resolves a saved
 * ninja index to an unlocked ninja and a usable dragon. BankSystem keeps coin, jade and cup
 * balances masked the same way, and fires its valueChange listeners after resets.
 */
using UnityEngine;
using System;

public partial class CSGlobalData : MonoBehaviour
{
    #region Inner Class
    public partial class NinjaProperty
    {
        /// <summary>
        /// Builds an unlocked ninja from explicit values; the level is stored masked, and the lock
        /// flag is stored as masked 0, which IsLocked reads as unlocked.
        /// </summary>
        public NinjaProperty(NinjaName _nn, byte _level, int _weaponID, int _weaponLv, byte _skinIndex)
            : this((int)_nn)
        {
            mSkinIndex = _skinIndex;
            weaponID = _weaponID;
            WeaponLevel = _weaponLv;

            mIsLocked = 0 ^ PublicHolder.Instance.GlobalData.myintSecretor; ;
            mLevel = _level ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }

        /// <summary>
        /// Builds a ninja from save strings. Any string that fails to parse becomes 0, so a bad
        /// level string gives a locked ninja, a bad weapon string gives instance ID 0, and a bad
        /// skin string gives skin 0.
        /// </summary>
        public NinjaProperty(
            int index,
            string _lv, string _sd, string _skinIndex) : this(index)
        {
            /// 忍者等级
            int iLevel = 0;
            if (!int.TryParse(_lv, out iLevel))
            {
                iLevel = 0;
            }

            /// 忍者武器
            ulong ulInstID = 0;
            if (!ulong.TryParse(_sd, out ulInstID))
            {
                ulInstID = 0;
            }
            mWeaponInstID = ulInstID;

            /// 忍者皮肤
            byte iSkinIndex = 0;
            if (!byte.TryParse(_skinIndex, out iSkinIndex))
            {
                iSkinIndex = 0;
            }
            mSkinIndex = iSkinIndex;

            // 判断忍者是否锁定
            if (iLevel <= 0)
            {
                mIsLocked = 1 ^ PublicHolder.Instance.GlobalData.myintSecretor;
            }
            else
            {
                mIsLocked = 0 ^ PublicHolder.Instance.GlobalData.myintSecretor;
            }
            mLevel = iLevel ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }

        /// 忍者名字
        public NinjaName Name { get { return name; } }
        /// 皮肤后缀名
        public string Suffix { get { return ((int)name).ToString() + "_" + SkinIndex.ToString(); } }
        /// 忍者等级
        public int Level
        {
            // Unmasks the stored level and clamps it to [1, MaxLevel], so a locked ninja stored at
            // level 0 still reads as level 1.
            get
            {
                return Mathf.Clamp(
                    mLevel ^ PublicHolder.Instance.GlobalData.myintSecretor,
                    1, (int)MaxLevel);
            }
            // Stores the value as given without masking, so every caller must pass an already
            // masked value, as Unlock and Upgrade do with "^ myintSecretor".
            set { mLevel = value; }
        }

        /// 武器配置
        public ulong WeaponInstID
        {
            get { return mWeaponInstID; }
            set { mWeaponInstID = value; }
        }
        public int weaponID
        {
            get { return mWeaponID; }
            set { mWeaponID = value; }
        }
        public int WeaponLevel
        {
            get { return mWeaponLevel; }
            set { mWeaponLevel = value; }
        }
        /// <summary>
        /// Looks up the weapon in list_BanWeaponWithoutMaterial whose instID equals WeaponInstID
        /// and falls back to weaponTemp_Default when none matches, so the result is never null as
        /// long as the default is set.
        /// </summary>
        public BanWeaponTemp TempWeapon
        {
            get
            {
                BanWeaponTemp wt = PublicHolder.Instance.GlobalData.list_BanWeaponWithoutMaterial.Find(
                    delegate(BanWeaponTemp obj) { return obj.instID == WeaponInstID; });
                if (wt == null)
                {
                    wt = PublicHolder.Instance.GlobalData.weaponTemp_Default;
                }
                return wt;
            }
        }
        public BanWeapon Weapon
        {
            // Each read builds a new BanWeapon. A weaponID accepted by IsWeaponIDCorrect wins and
            // is built from weaponID and WeaponLevel; otherwise the weapon comes from the
            // instance-ID lookup in TempWeapon.
            get
            {
                BanWeapon wp = new BanWeapon();
                if (PublicHolder.Instance.GlobalData.IsWeaponIDCorrect(weaponID))
                {
                    wp = new BanWeaponTemp(weaponID, WeaponLevel, 0).ToBanWeapon();
                }
                else
                {
                    wp = TempWeapon.ToBanWeapon();
                }
                return wp;
            }
        }
        /// 忍者自用的坐骑
        public DragonName Dragon
        {
            get { return dragon; }
        }
        public bool IsLocked
        {
            get { return (mIsLocked ^ PublicHolder.Instance.GlobalData.myintSecretor) >= 1; }
        }

        /// 解锁方法
        public UnlockType TypeOfUnlock
        {
            get { return unlockType; }
        }
        public uint UnlockCost
        {
            get
            {
                return iUnlockCost ^ PublicHolder.Instance.GlobalData.myuintSecretor;
            }
        }
        public uint HavePiece
        {
            get { return iHavePiece; }
        }

        public NinjaUpgradeCost NextLevelCost
        {
            get
            {
                return (IsMaxLevel ? new NinjaUpgradeCost(0 ^ PublicHolder.Instance.GlobalData.myintSecretor, 0 ^ PublicHolder.Instance.GlobalData.myintSecretor) : CheckUpgradeCost());
            }
        }
        public byte MaxLevel
        {
            // The max level grows with the number of skins owned. The count of mAllNinjaSkin is
            // capped at SkinCount and used minus one as the index into mMaxLevel, so one owned
            // skin reads mMaxLevel[0] and two read mMaxLevel[1]. At least one skin must be in the
            // list for the index to be valid.
            get 
            {
                int iAllSkinCount = 0;
                iAllSkinCount = mAllNinjaSkin.Count;
                if (iAllSkinCount > PublicHolder.Instance.GlobalData.SkinCount)
                {
                    iAllSkinCount = PublicHolder.Instance.GlobalData.SkinCount;
                }
                return (byte)(mMaxLevel[iAllSkinCount - 1] ^ PublicHolder.Instance.GlobalData.myintSecretor);
            }
        }
        /// <summary>
        /// The skin index is clamped to [0, SkinCount - 1] before the lookup, so out-of-range
        /// requests return the first or last entry.
        /// </summary>
        public byte GetNinjaMaxLevelByIndex(int _skinIndex)
        {
            _skinIndex = Mathf.Clamp(_skinIndex, 0, PublicHolder.Instance.GlobalData.SkinCount - 1);
            return (byte)(mMaxLevel[_skinIndex] ^ PublicHolder.Instance.GlobalData.myintSecretor);
        }
        /// 忍者星级
        public byte NinjaStar(byte _skinIndex)
        {
            // Any non-base skin returns a fixed star count by ninja: 6 for Baifa, 5 for XiaoShimei
            // and 4 for all others. Skin 0 uses the configured mNinjaStar.
            if (_skinIndex > 0)
            {
                if (this.name == NinjaName.Baifa)
                    return 6;
                if (this.name == NinjaName.XiaoShimei)
                    return 5;
                return 4;
            }
            return mNinjaStar;
        }
        public bool IsMaxLevel { get { return Level >= MaxLevel; } }
        /// 物理.
        public PropertyName Property
        {
            get { return mProperty; }
            set
            {
                mProperty = value;
            }
        }

        /// 皮肤序号
        public byte SkinIndex
        {
            get
            {
                // Reads back 0 when the stored index is not below SkinCount or when
                // isNinjaHasUpDress says this ninja has no extra dress. The stored value itself is
                // kept.
                if (mSkinIndex >= PublicHolder.Instance.GlobalData.SkinCount ||
                    !PublicHolder.Instance.GlobalData.isNinjaHasUpDress(name))
                {
                    return 0;
                }
                return mSkinIndex;
            }
            set
            {
                mSkinIndex = (byte)Mathf.Clamp(value, 0, PublicHolder.Instance.GlobalData.SkinCount - 1);
            }
        }
        /// <summary>
        /// Every index, including 1, returns the skin-1 list.
        /// </summary>
        public System.Collections.Generic.List<NinjaUnlockSkinTreasure> GetUnlockSkinTreasue(int _skinIndex)
        {
            switch (_skinIndex)
            {
                case 1:
                    return mUnlockSkinTreasure1;
                default:
                    break;
            }
            return mUnlockSkinTreasure1;
        }
        public System.Collections.Generic.List<byte> AllNinjaSkin { get { return mAllNinjaSkin; } }
        public Boolean IsSkinUnlock(byte _skinIndex)
        {
            return mAllNinjaSkin.Contains(_skinIndex);
        }
        /// 解锁皮肤所需的道具个数是否足够
        /// 皮肤0的解锁要求是: 满足此级别忍者的.
        public Boolean IsSkinTreasureEnough(byte _skinIndex)
        {
            // Only skin 1 has a material requirement: every entry in mUnlockSkinTreasure1 must be
            // covered by the Treasure amount. Any other index counts as enough.
            switch (_skinIndex)
            {
                /// 皮肤1需要消耗
                case 1:
                    for (int i = 0; i < mUnlockSkinTreasure1.Count; i++)
                    {
                        if (PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(mUnlockSkinTreasure1[i].Treasure) <
                            mUnlockSkinTreasure1[i].TreasureNum)
                        {
                            return false;
                        }
                    }
                    return true;
            }
            return true;
        }
        /// 等级是否足够穿戴服装
        public bool IsSkinLevelEnoughToPutOn(int _skinIndex)
        {
            // Skin 0 can always be worn. Higher indexes are capped at SkinCount - 1 before
            // comparing the level with PutOnSkinLevel.
            if (_skinIndex == 0)
            {
                return true;
            }
            if (_skinIndex >= PublicHolder.Instance.GlobalData.SkinCount)
            {
                _skinIndex = PublicHolder.Instance.GlobalData.SkinCount - 1;
            }
            return Level >= PutOnSkinLevel(_skinIndex);
        }
        /// 穿戴此服装所需忍者级别
        public byte PutOnSkinLevel(int _skinIndex)
        {
            // The table is indexed by skin minus one and clamped, so skin 1 reads
            // mPutOnSkinLevel[0], and skin 0 also reads entry 0.
            return (byte)(mPutOnSkinLevel[Mathf.Clamp(_skinIndex - 1, 0, mPutOnSkinLevel.Length - 1)] ^ PublicHolder.Instance.GlobalData.myintSecretor);
        }
        public void AddSkinToNinja(byte _skinIndex)
        {
            // Adding is idempotent, so the list never holds duplicates. MaxLevel depends on this
            // count.
            if (!mAllNinjaSkin.Contains(_skinIndex))
            {
                mAllNinjaSkin.Add(_skinIndex);
            }
        }
        /// <summary>
        /// Below level 60 only coin is charged, taken from NextLevelCoinCost[Level - 1], and jade
        /// is masked 0. From 60 on, jade is added from NextLevelJadeCost[Level - 60]. For example,
        /// level 62 reads coin entry 61 and jade entry 2. Both indexes are clamped to the table
        /// ends, and the same ninjaUpgradeCost instance is overwritten and returned each call.
        /// </summary>
        private NinjaUpgradeCost CheckUpgradeCost()
        {
            /// 忍者等级至60级
            if (Level < 60)
            {
                ninjaUpgradeCost.SetCost(
                    NextLevelCoinCost[Mathf.Clamp(Level - 1, 0, NextLevelCoinCost.Length - 1)],
                    0 ^ PublicHolder.Instance.GlobalData.myintSecretor);
            }
            else
            {
                ninjaUpgradeCost.SetCost(
                    NextLevelCoinCost[Mathf.Clamp(Level - 1, 0, NextLevelCoinCost.Length - 1)],
                     NextLevelJadeCost[Mathf.Clamp(Level - 60, 0, NextLevelJadeCost.Length - 1)]);
            }
            return ninjaUpgradeCost;
        }

        /// 解锁皮肤1需要的所有道具
        public System.Collections.Generic.List<NinjaUnlockSkinTreasure> UnlockSkinTreasure1
        { get { return mUnlockSkinTreasure1; } }
        /// 特殊技能解锁需要达到的等级
        public int GetUnlockSkillLevel(int _Index)
        {
            // The index is clamped into mUnlockSkillLevel, and the entry is unmasked with
            // myintSecretor.
            return mUnlockSkillLevel[Mathf.Clamp(_Index, 0, mUnlockSkillLevel.Length - 1)] ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
        /// 当此忍者等级满足解锁特殊技能
        public bool IsLevelEnoughForSpecialSkill(int _index)
        {
            // The threshold is the skin wear level from PutOnSkinLevel, not the skill unlock table
            // in GetUnlockSkillLevel.
            if (Level >= PutOnSkinLevel(_index))
                return true;
            return false;

        }
        /// 根据忍者等级获取已解锁的技能序号
        public NinjaSkillType GetSkillLevelIndex(int _skinIndex)
        {
            // Skin 1 checks the three unlock thresholds from highest to lowest and returns the
            // first one reached. For example, a level that meets entries 0 and 1 but not 2 gives
            // ThirdSkill. Every other skin can only reach SecondSkill, through entry 0.
            switch (_skinIndex)
            {
                case 1:
                    if (Level >= GetUnlockSkillLevel(2))
                    {
                        return NinjaSkillType.ForthSkill;
                    }
                    if (Level >= GetUnlockSkillLevel(1))
                    {
                        return NinjaSkillType.ThirdSkill;
                    }
                    if (Level >= GetUnlockSkillLevel(0))
                    {
                        return NinjaSkillType.SecondSkill;
                    }
                    return NinjaSkillType.FirstSkill;
                default:
                    if (Level >= GetUnlockSkillLevel(0))
                    {
                        return NinjaSkillType.SecondSkill;
                    }
                    return NinjaSkillType.FirstSkill;
            }

        }
        /// 在选人界面，对忍者能力的描述要根据是否详细来截取字符串的不同长度，
        public string GetSkillDescribeOnMenu(int _skinIndex, bool isDetail, bool isAllDes)
        {
            // mSkillDescribe[0] is the initial ability, and [1] is unlocked at skill level entry
            // 0; both are shown for skin 0 or when isAllDes is set. Entries [2] and [3] are added
            // only for skin 1. Empty entries are skipped, and a newline is placed only between
            // pieces.
            string _Describe = String.Empty;
            string strInit = mSkillDescribe[0];
            int _preCount = 6;
            if (_skinIndex == 0 || isAllDes)
            {
                if(!String.IsNullOrEmpty(strInit)){
                    _Describe += "（初始能力）";
                if (!isDetail)
                {
                    // In the short form each non-empty entry is cut to its first _preCount (6)
                    // characters, so such entries must be at least six characters long, or
                    // Substring throws.
                    _Describe += strInit.Substring(0, _preCount);
                }
                else
                {
                    _Describe += strInit;
                }}
                string strFirst = mSkillDescribe[1];
                if (!String.IsNullOrEmpty(strFirst))
                {
                    if(!String.IsNullOrEmpty(_Describe)){
                        _Describe += "\n";
                    }

                    if (!isDetail)
                    {
                        _Describe += "(" + GetUnlockSkillLevel(0).ToString() + "级解锁)" + strFirst.Substring(0, _preCount);
                    }
                    else
                    {
                        _Describe += "(" + GetUnlockSkillLevel(0).ToString() + "级解锁)" +strFirst;
                    }
                }
            }
            if (_skinIndex == 1)
            {
                string strSecond = mSkillDescribe[2];
                if (!String.IsNullOrEmpty(strSecond))
                {
                    if(!String.IsNullOrEmpty(_Describe)){
                        _Describe += "\n";
                    }
                    if (!isDetail)
                    {
                        _Describe += "(" + GetUnlockSkillLevel(1).ToString() + "级解锁)" + strSecond.Substring(0, _preCount);
                    }
                    else
                    {
                        _Describe += "(" + GetUnlockSkillLevel(1).ToString() + "级解锁)" +strSecond;
                    }
                }
                string strThird = mSkillDescribe[3];
                if (!String.IsNullOrEmpty(strThird))
                {
                    if (!String.IsNullOrEmpty(strThird))
                    {
                        if(!String.IsNullOrEmpty(_Describe)){
                            _Describe += "\n";
                        }
                        if (!isDetail)
                        {
                            _Describe += "(" + GetUnlockSkillLevel(2).ToString() + "级解锁)" + strThird.Substring(0, _preCount);
                        }
                        else
                        {
                            _Describe += "(" + GetUnlockSkillLevel(2).ToString() + "级解锁)" + strThird;
                        }
                    }
                }
            }

            return _Describe;
        }
        /// 如果解锁皮肤1，只有特殊道具都集齐的时候，才能消耗除石把皮肤1解锁。否则，不管勾玉是否足够都没用
        public bool isMaterialEnoughForUnlock(int _skinIndex)
        {
            // For skin 1 only the first two entries of mUnlockSkinTreasure1 are checked, so that
            // list needs at least two entries. Other indexes always pass.
            switch (_skinIndex)
            {
                case 1:
                    if (PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(mUnlockSkinTreasure1[0].Treasure) >= mUnlockSkinTreasure1[0].TreasureNum &&
                            PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(mUnlockSkinTreasure1[1].Treasure) >= mUnlockSkinTreasure1[1].TreasureNum)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                default:
                    break;
            }
            return true;
        }


        /// 初始化忍者，加载本地配置时使用
        public void Reset(byte _level)
        {
            // Level 0 locks the ninja. Any other level unlocks it and is capped at MaxLevel before
            // the level is stored masked.
            if (_level <= 0)
            {
                mIsLocked = 1 ^ PublicHolder.Instance.GlobalData.myintSecretor;
            }
            else
            {
                mIsLocked = 0 ^ PublicHolder.Instance.GlobalData.myintSecretor;
                if (_level > MaxLevel)
                {
                    _level = MaxLevel;
                }
            }
            mLevel = _level ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
        public float GetMaxSkillTime(SkillName sn)
        {
            // The row is chosen by the skill's enum value, and the stored bound is read back by
            // adding myfloatSecretor.
            return maxSkillBound[(int)sn] + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        /// 获取使用技能的情况下，根据当前等级使用我这个忍者能够获得的坠落加分
        public int GetLevelScoreAdd()
        {
            // A weapon whose property matches the ninja's adds 10 on top of Level - 1. For
            // example, at level 5 this gives 14 with a match and 4 without.
            if (Weapon.property == Property)
            {
                return Level + 9;
            }
            return Level - 1;
        }
        /// 获取当前等级下，使用技能情况下获得的额外金钱
        public int GetLevelCoinAdd()
        {
            return Level - 1;
        }
        /// 获取使用技能的情况下，升到下一级能够获得的坠落加分
        public int GetNextLevelScoreAdd()
        {
            // This is the same formula one level ahead: Level + 10 with a matching weapon
            // property, otherwise Level.
            if (Weapon.property == Property)
            {
                return Level + 10;
            }
            return Level;
        }
        /// 获取下一级使用技能情况下金钱的比例
        public int GetNextLevelCoinAdd()
        {
            return Level;
        }
        /// 当前等级下，下一次技能能力总时间
        public float GetNextSkillTime()
        {
            // Levels advance in cycles of six: iN counts full cycles and iR is the position in the
            // cycle, which selects the skillTimeBound row. For example, level 8 gives iq 7, iN 1
            // and iR 1, so the result is row 1 base plus row 1 step times 2.
            int iN;
            int iq = Level - 1;
            iN = iq / 6;
            int iR = iq % 6;

            return skillTimeBound[iR][0] + PublicHolder.Instance.GlobalData.myfloatSecretor +
                (skillTimeBound[iR][1] + PublicHolder.Instance.GlobalData.myfloatSecretor) * (iN + 1);
        }
        /// 我当前的技能的能力是满级能力的百分比
        public float GetSkillTimePercent(SkillName sn)
        {
            // For EscapeSpeed the ratio is inverted to max bound over current time. Every other
            // skill uses current time over max bound.
            if (sn == SkillName.EscapeSpeed)
            {
                return (maxSkillBound[(int)sn] + PublicHolder.Instance.GlobalData.myfloatSecretor) / GetSkillTime(sn);
            }
            return GetSkillTime(sn) / (maxSkillBound[(int)sn] + PublicHolder.Instance.GlobalData.myfloatSecretor);
        }
        /// 获取当前等级下某种技能的持续时间
        public float GetSkillTime(SkillName sn)
        {
            // Each level in a six-level cycle raises one skill in turn. A skill gets the extra
            // step once iq % 6 passes its rank, with Boost at 0 up to AbsorbEnergy at 4. For
            // example, level 10 gives iq 9, iN 1 and remainder 3, so Boost, Fire and Thunder use 2
            // steps and Water uses 1. EscapeSpeed gets only full cycles.
            int iN;
            int iq = Level - 1;
            iN = iq / 6;
            // 根据不同技能类型进行不同等级技能持续时间加成
            switch (sn)
            {
                case SkillName.Boost:
                    if (iq % 6 > 0)
                    {
                        iN += 1;
                    }
                    break;
                case SkillName.Fire:
                    if (iq % 6 > 1)
                    {
                        iN += 1;
                    }
                    break;
                case SkillName.Thunder:
                    if (iq % 6 > 2)
                    {
                        iN += 1;
                    }
                    break;
                case SkillName.Water:
                    if (iq % 6 > 3)
                    {
                        iN += 1;
                    }
                    break;
                case SkillName.AbsorbEnergy:
                    if (iq % 6 > 4)
                    {
                        iN += 1;
                    }
                    break;
                case SkillName.EscapeSpeed:
                    break;
                default:
                    break;
            }
            // The skillTimeBound row is chosen by the skill's enum value, and the result is base
            // plus step times iN, with both read back through myfloatSecretor.
            int iR = (int)sn;
            return skillTimeBound[iR][0] + PublicHolder.Instance.GlobalData.myfloatSecretor +
                (skillTimeBound[iR][1] + PublicHolder.Instance.GlobalData.myfloatSecretor) * iN;

        }
        /// <summary>
        /// Clears the lock. For the monkey ninja, also asks the tutorial to check for the
        /// MoneyCloud lesson.
        /// </summary>
        public void Unlock()
        {
            mIsLocked = 0 ^ PublicHolder.Instance.GlobalData.myintSecretor;
            if (Level <= 0)
            {
                Level = 1 ^ PublicHolder.Instance.GlobalData.myintSecretor;
            }
            if (name == NinjaName.monkey)
            {
                PublicHolder.Instance.GlobalData.Tutorial.CheckIfNewTeaching(TutorialKind.MoneyCloud);
            }
        }

        /// <summary>
        /// Returns false at max level. Otherwise the target is clamped to MaxLevel, so level 9 with
        /// a max of 10 and iUpgrade 3 becomes 10, and true is returned only when the level actually
        /// rose.
        /// </summary>
        public bool Upgrade(byte iUpgrade = 1)
        {
            if (IsMaxLevel)
            {
                return false;
            }
            int iTmp = Mathf.Clamp(Level + iUpgrade, 0, MaxLevel);
            if (iTmp > Level)
            {
                Level = iTmp ^ PublicHolder.Instance.GlobalData.myintSecretor;
                return true;
            }
            return false;
        }
        /// <summary>
        /// A forced change sets the dragon with no checks. Otherwise a locked dragon is refused,
        /// and any ninja already riding that dragon, including this one, is first set to Nothing,
        /// so afterwards no other ninja holds it.
        /// </summary>
        public bool ChangeDragon(DragonName otherDragon, bool isForceChange = false)
        {
            if (isForceChange)
            {
                dragon = otherDragon;
                return true;
            }
            if (PublicHolder.Instance.GlobalData.DragonList[(int)otherDragon].IsLocked)
            {
                return false;
            }
            for (int i = 0; i < PublicHolder.Instance.GlobalData.NinjaList.Length; i++)
            {
                if (PublicHolder.Instance.GlobalData.NinjaList[i].Dragon == otherDragon)
                {
                    PublicHolder.Instance.GlobalData.NinjaList[i].ChangeDragon(DragonName.Nothing, true);
                }
            }
            dragon = otherDragon;
            return true;
        }
        /// <summary>
        /// Pieces are collected only while locked. When the new total reaches UnlockCost, the count
        /// is set to exactly UnlockCost and the ninja is unlocked; true is returned only in that
        /// case.
        /// </summary>
        public bool AddPiece(uint iPiece = 1)
        {
            if (!IsLocked)
            {
                return false;
            }
            if (iHavePiece + iPiece >= UnlockCost)
            {
                iHavePiece = UnlockCost;
                Unlock();
                return true;
            }
            iHavePiece += iPiece;
            return false;
        }
    }

    /// 被忍者使用的时候，需要使用这个父类来获取某个忍者的各种信息和权限
    public class NinjaInUse : NinjaHandler
    {
        /// <summary>
        /// Parses a saved ninja index; an unparseable or out-of-range value becomes 0. A locked
        /// result is replaced by XiaoHei.
        /// </summary>
        public NinjaInUse(String str)
        {
            int iNinjaIndex = 0;
            if (!int.TryParse(str, out iNinjaIndex))
            {
                iNinjaIndex = -1;
            }

            if (iNinjaIndex < 0 || iNinjaIndex >= PublicHolder.Instance.GlobalData.NinjaKind)
            {
                iNinjaIndex = 0;
            }

            HandleNinja((NinjaName)iNinjaIndex);
            if (IsLocked)
            {
                HandleNinja(NinjaName.XiaoHei);
            }
            
            // HandleNinja points dh at the global DragonInuse. If that dragon is locked, this
            // ninja's dragon is cleared to Nothing and dh is pointed at it instead.
            if (dh.IsLocked)
            {
                np.ChangeDragon(DragonName.Nothing, true);
                dh.HandleDragon(np.Dragon);
            }
        }
        /// <summary>
        /// Returns the ninja's numeric index, which is the same form the string constructor parses.
        /// </summary>
        public override string ToString()
        {
            return ((int)NinjaName).ToString();
        }
        /// <summary>
        /// Runs the same locked-dragon fallback as the constructor, but does not replace a locked
        /// ninja.
        /// </summary>
        public void ChangeNinja(NinjaName name)
        {
            HandleNinja(name);
            if (dh.IsLocked)
            {
                np.ChangeDragon(DragonName.Nothing, true);
                dh.HandleDragon(np.Dragon);
            }
        }

        public float GetWeaponSkillTime()
        {
            return np.Weapon.lastTime;
        }
        // 获得武器用来施放技能的基础能量
        public int GetWeponBaseSkill()
        {
            return np.Weapon.skillBaseEnergy;
        }
    }

    public class NinjaHandler
    {
        /// <summary>
        /// This is a reference to an entry in the global NinjaList, not a copy. It is null until
        /// HandleNinja is called, and nearly every member reads through it.
        /// </summary>
        protected NinjaProperty np;
        protected DragonHandler dh = new DragonHandler();

        public NinjaHandler()
        {
        }

        /// <summary>
        /// Out-of-range names return false and leave np and dh unchanged. On success the dragon
        /// handler is pointed at the global DragonInuse, not at the ninja's own Dragon.
        /// </summary>
        public bool HandleNinja(NinjaName name)
        {
            int iTmp = (int)name;
            if (iTmp < 0 || iTmp >= PublicHolder.Instance.GlobalData.NinjaList.Length)
            {
                return false;
            }
            np = PublicHolder.Instance.GlobalData.NinjaList[iTmp];
            dh.HandleDragon(PublicHolder.Instance.GlobalData.DragonInuse);
            return true;
        }
        public void HandleNinja(NinjaProperty _np, DragonProperty _dp)
        {
            np = _np;
            dh.HandleDragon(_dp);
        }

        public byte SkinIndex
        {
            get { return np.SkinIndex; }
            set { np.SkinIndex = value; }
        }

        public byte PutOnSkinLevel(int _skinIndex)
        {
            return np.PutOnSkinLevel(_skinIndex);
        }
        public bool IsLocked
        {
            get { return np.IsLocked; }
        }
        public UnlockType TypeOfUnlock
        {
            get { return np.TypeOfUnlock; }
        }
        public uint UnlockCost
        {
            get { return np.UnlockCost; }
        }
        public uint HavePiece
        {
            get { return np.HavePiece; }
        }
        public bool IsSkinUnlock(byte _skinIndex)
        {
            return np.IsSkinUnlock(_skinIndex);
        }
        public void AddSkinToNina(byte _skinIndex)
        {
            np.AddSkinToNinja(_skinIndex);
        }
        public bool IsSkinTreasureEnough(byte _skinIndex)
        {
            return np.IsSkinTreasureEnough(_skinIndex);
        }
        public bool IsSkinLevelEnoughToPutOn(byte _skinIndex)
        {
            return np.IsSkinLevelEnoughToPutOn(_skinIndex);
        }
        public int GetUnlockSkillLevel(int _skinIndex)
        {
            return np.GetUnlockSkillLevel(_skinIndex);
        }
        public bool IsLevelEnoughForSpecialSkill(int _index)
        {
            return np.IsLevelEnoughForSpecialSkill(_index);
        }
        public NinjaSkillType GetSkillLevelIndex(int _skinIndex)
        {
            return np.GetSkillLevelIndex(_skinIndex);
        }
        public bool isMaterialEnoughForUnlock(int _skinIndex)
        {
            return np.isMaterialEnoughForUnlock(_skinIndex);
        }
        public bool IsMaxLevel
        {
            get { return np.IsMaxLevel; }
        }
        public NinjaUpgradeCost NextLevelCost
        {
            get
            {
                return np.NextLevelCost;
            }
        }
        public NinjaUpgradeCost GetNextLevelCost()
        {
            return np.NextLevelCost;
        }
        public byte NinjaMaxLevel
        {
            get { return np.MaxLevel; }
        }
        public byte GetNinjaMaxLevelByIndex(int _skinIndex)
        {
            return np.GetNinjaMaxLevelByIndex(_skinIndex);
        }
        public byte NinjaStar(byte _skinIndex)
        {
            return np.NinjaStar(_skinIndex);
        }
        public NinjaName NinjaName { get { return np.Name; } }
        public string Suffix { get { return np.Suffix; } }
        public SwordName SwordName
        {
            // The weapon's skillType is shifted down by one to give the SwordName value.
            get { return (SwordName)(np.Weapon.skillType - 1); }
        }
        public BanWeapon Weapon
        {
            get { return np.Weapon; }
        }
        public ulong WeaponInstID
        {
            get { return np.WeaponInstID; }
            set { np.WeaponInstID = value; }
        }
        public DragonName DragonName
        {
            get { return dh.Name; }
        }
        public byte NinjaLevel
        {
            get { return (byte)np.Level; }
        }
        public byte DragonLevel
        {
            get { return dh.Level; }
        }

        /// 物理属性
        public PropertyName Property
        {
            get
            {
                return np.Property;
            }
        }
        public System.Collections.Generic.List<NinjaUnlockSkinTreasure> GetUnlockSkinTreasue(int _skinIndex)
        {
            return np.GetUnlockSkinTreasue(_skinIndex);
        }
        public string GetSkillDescribeOnMenu(int _skinIndex, bool isDetail, bool isAllDes)
        {
            return np.GetSkillDescribeOnMenu(_skinIndex, isDetail, isAllDes);
        }

        public void Reset(byte _level)
        {
            np.Reset(_level);
        }
        public bool AddPieceToNinja(uint iPieceAmount = 1)
        {
            return np.AddPiece(iPieceAmount);
        }
        /// 得到某种技能持续的总时间
        public float GetSkillTime(SkillName sn)
        {
            return np.GetSkillTime(sn);
        }
        /// 获取升级后可以得到的技能持续的总时间
        public float GetNextSkillTime()
        {
            return np.GetNextSkillTime();
        }
        public float GetSkillTimePercent(SkillName sn)
        {
            return np.GetSkillTimePercent(sn);
        }

        /// 获取使用技能的情况下，根据当前等级使用我这个忍者能够获得的坠落加分
        public int GetLevelScoreAdd()
        {
            return np.GetLevelScoreAdd();
        }

        /// 获取当前等级下，使用技能情况下获得的额外金钱
        public int GetLevelCoinAdd()
        {
            return np.GetLevelCoinAdd();
        }

        /// 获取使用技能的情况下，升到下一级能够获得的坠落加分
        public int GetNextLevelScoreAdd()
        {
            return np.GetNextLevelScoreAdd();
        }

        /// 获取下一级使用技能情况下金钱的比例
        public int GetNextLevelCoinAdd()
        {
            return np.GetNextLevelCoinAdd();
        }

        /// 获取武器自带的额外积分点数
        public int GetWeaponScoreAdd()
        {
            return (int)np.Weapon.scoreAdd;
        }

        /// 从武器的属性获取忍者被使用技能的情况下引发特殊坠落的概率
        public int GetSpecialKillRate()
        {
            return (int)np.Weapon.critOdds;
        }

        /// 获得忍者加的坠落上限.
        public int GetNinjaScoreAdd()
        {
            return np.GetLevelScoreAdd();
        }

        /// 获得有忍者技能情况下的金钱
        public int GetTotalCoinAdd()
        {
            return np.GetLevelCoinAdd();
        }

        /// <summary>
        /// Coin and jade unlocks deduct the cost and show the purchase hint but do not unlock;
        /// RealUnlockNinja must follow. Piece unlocks only report whether enough pieces are held.
        /// An already unlocked ninja, or an unknown unlock type, returns true.
        /// </summary>
        public bool UnlockNinja()
        {
            if (IsLocked)
            {
                switch (TypeOfUnlock)
                {
                    case UnlockType.ByCoin:
                        if (!PublicHolder.Instance.GlobalData.Bank.UseCoin2(UnlockCost, "1"))
                        {
                            return false;
                        }
                        CSBtnManager.singleBtnManager.InitPurchaseHint(1);
                        break;
                    case UnlockType.ByJade:
                        if (!PublicHolder.Instance.GlobalData.Bank.UseJade2(UnlockCost, "2"))
                        {
                            return false;
                        }
                        CSBtnManager.singleBtnManager.InitPurchaseHint(0);
                        break;
                    case UnlockType.ByPiece:
                        return HavePiece >= UnlockCost;
                    default:
                        break;
                }
            }
            return true;
        }
        public void RealUnlockNinja()
        {
            np.Unlock();
        }
        /// <summary>
        /// 升级忍者函数
        /// 如果满级或者忍者还是锁定状态，不允许升级，并不消耗任何货币
        /// 升级完成的这一刻就扣取升级需要的费用，
        /// 如果费用不够就全部不扣
        /// </summary>
        public bool UpgradeNinja()
        {
            if (IsMaxLevel || IsLocked)
            {
                return false;
            }
            // Both balances are checked before either is spent, so a shortfall in either one
            // leaves coins and jades untouched.
            NinjaUpgradeCost BarCost = GetNextLevelCost();
            
            if (PublicHolder.Instance.GlobalData.Bank.Coins >= BarCost.Coin &&
                PublicHolder.Instance.GlobalData.Bank.Jades >= BarCost.Jade)
            {
                PublicHolder.Instance.GlobalData.Bank.UseCoin2(BarCost.Coin, "2");
                PublicHolder.Instance.GlobalData.Bank.UseJade2(BarCost.Jade, "2");
            }
            else
            {
                return false;
            }
            np.Upgrade(1);
            return true;
        }
        /// <summary>
        /// After a successful change, dh is pointed at the ninja's new dragon so that DragonName
        /// and DragonLevel stay in step.
        /// </summary>
        public bool ChangeDragon(DragonName name)
        {
            if (np.ChangeDragon(name))
            {
                dh.HandleDragon(np.Dragon);
                return true;
            }
            return false;
        }
    }

    public class DragonHandler
    {
        /// <summary>
        /// This is a reference into the global DragonList. It is null until one of the HandleDragon
        /// overloads is called.
        /// </summary>
        protected DragonProperty dp;
        public DragonHandler()
        {
        }

        public bool HandleDragon(DragonName name)
        {
            int iTmp = (int)name;
            if (iTmp < 0 || iTmp >= PublicHolder.Instance.GlobalData.DragonList.Length)
            {
                return false;
            }
            dp = PublicHolder.Instance.GlobalData.DragonList[iTmp];
            return true;
        }
        public void HandleDragon(DragonProperty _dp)
        {
            dp = _dp;
        }

        public bool IsLocked
        {
            get { return dp.IsLocked; }
        }
        public UnlockType TypeOfUnlock
        {
            get { return dp.TypeOfUnlock; }
        }
        public uint UnlockCost
        {
            get { return dp.UnlockCost; }
        }
        public uint HavePiece
        {
            get { return dp.HavePiece; }
        }
        public DragonName Name
        {
            get { return dp.Name; }
        }
        public byte Level
        {
            get { return dp.Level; }
        }

        /// 每秒距离增加
        public int FlyDistance
        {
            get { return dp.FlyDistance; }
        }
        /// <summary>
        /// 坐骑等级的不同导致得到的额外积分不同
        /// </summary>
        public int DragonScoreAdd(bool isTotalScore = true)
        {
            return dp.DragonScoreAdd(isTotalScore);
        }

        /// <summary>
        /// Returns 0 when the unlock can be paid. Otherwise it returns -2, -3, -4 or -5 for too few
        /// coins, jades, pieces or fish; -6 for an unknown unlock type; and -1 when the dragon is
        /// already unlocked.
        /// </summary>
        public int CheckUnlockCondition()
        {
            if (IsLocked)
            {
                switch (TypeOfUnlock)
                {
                    case UnlockType.ByCoin:
                        return (PublicHolder.Instance.GlobalData.Bank.Coins >= UnlockCost ? 0 : -2);
                    case UnlockType.ByJade:
                        return (PublicHolder.Instance.GlobalData.Bank.Jades >= UnlockCost ? 0 : -3);
                    case UnlockType.ByPiece:
                        return (HavePiece >= UnlockCost ? 0 : -4);
                    case UnlockType.ByFish:
                        return (PublicHolder.Instance.GlobalData.Bank.Fishs >= UnlockCost ? 0 : -5);
                    default:
                        break;
                }
                return -6;
            }
            return -1;
        }

        /// <summary>
        /// Guarded by IsLocked, so calling this on an unlocked dragon does nothing.
        /// </summary>
        public void UnlockDragon()
        {
            if (IsLocked)
            {
                dp.Unlock();
            }
        }
    }
    #endregion


    /// 货币兑换
    public class CurrencyExchange
    {
        /// <summary>
        /// The number of exchange pairs. It sizes both arrays and bounds the indexes accepted by
        /// GetFrom and GetTo.
        /// </summary>
        private int count;
        private string[] fromCurrrency;
        private string[] toCurrrency;
        public CurrencyExchange(int iCount, string str)
        {
            count = iCount;
            fromCurrrency = new string[count];
            toCurrrency = new string[count];
            // GetNext is called with the string by reference, alternately for a from field and a
            // to field, so for count 2 four fields are read in the order from0, to0, from1, to1.
            for (int i = 0; i < count; i++)
            {
                fromCurrrency[i] = PublicHolder.Instance.GlobalData.GetNext(ref str, ',');
                toCurrrency[i] = PublicHolder.Instance.GlobalData.GetNext(ref str, ',');
            }
        }
        public int Count { get { return count; } }
        public String GetFrom(int i)
        {
            // An index outside [0, count - 1] throws instead of returning an empty value.
            if (i < 0 || i >= count)
            {
                throw new System.Exception("CurrencyExchange.GetFrom: input i is not in [0, count - 1]");
            }
            return fromCurrrency[i];
        }
        public String GetTo(int i)
        {
            if (i < 0 || i >= count)
            {
                throw new System.Exception("CurrencyExchange.GetTo: input i is not in [0, count - 1]");
            }
            return toCurrrency[i];
        }
    }

    /// 钱包系统有关货币的相加，状态转换方法(注意虚拟币，砖石，杯子的区别）
    public partial class BankSystem
    {
        /// 加密钥
        private ulong ulongSecretor;

        /// 储存着加密的金币数目
        private ulong ulEncrypedCoin;
        /// 储存着加密的勾玉数目
        private ulong ulEncrypedJade;
        /// 储存着加密的杯子数目
        private ulong ulEncrypedCup;

        /// <summary>
        /// Each balance is parsed from its string, with a failed parse counted as 0, then stored
        /// XOR-combined with the key. The cup balance is not set here.
        /// </summary>
        public BankSystem(ulong _ulongSecretor, string _coin, string _jade)
        {
            ulongSecretor = _ulongSecretor;

            ulong iCoin = 0;
            if (!ulong.TryParse(_coin, out iCoin))
            {
                iCoin = 0;
            }
            ulEncrypedCoin = iCoin ^ _ulongSecretor;

            ulong iJade = 0;
            if (!ulong.TryParse(_jade, out iJade))
            {
                iJade = 0;
            }
            ulEncrypedJade = iJade ^ ulongSecretor;
        }


        public event NotifyMe valueChange;

        /// 游戏中个钱包的虚拟币的数值，
        public ulong Coins
        {
            // Every balance getter XORs the stored value with the same key to undo the masking.
            get { return ulEncrypedCoin ^ ulongSecretor; }
        }

        /// 游戏中钱包的勾玉的数值
        public ulong Jades
        {
            get { return ulEncrypedJade ^ ulongSecretor; }
        }
        /// 游戏中钱包的“杯子”的数目
        public ulong Cups
        {
            get { return ulEncrypedCup ^ ulongSecretor; }
        }
        
        /// 游戏中钱包的鱼干的数值
        public ulong Fishs
        {
            // Fish are not kept in the bank; they are read from the Treasure store.
            get { return (ulong)(PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Fish)); }
        }

        public void AddNotify(NotifyMe me)
        {
            valueChange += me;
        }
        public void DelNotify(NotifyMe me)
        {
            valueChange -= me;
        }
        /// <summary>
        /// Calls every registered listener once; with no listener it does nothing.
        /// </summary>
        public void OnChange()
        {
            if (valueChange != null)
            {
                valueChange();
            }
        }

        /// <summary>
        /// Strings that fail to parse reset the balance to 0. Listeners are notified unless
        /// isOnChange is false, which lets callers batch several resets before one notification.
        /// </summary>
        public void Reset(String strCoin, String strJade, bool isOnChange = true)
        {
            ulong iCoin = 0;
            if (!ulong.TryParse(strCoin, out iCoin))
            {
                iCoin = 0;
            }
            ulEncrypedCoin = iCoin ^ ulongSecretor;

            ulong iJade = 0;
            if (!ulong.TryParse(strJade, out iJade))
            {
                iJade = 0;
            }
            ulEncrypedJade = iJade ^ ulongSecretor;
            if (isOnChange)
            {
                OnChange();
            }
        }
        public void ResetCoin(String strCoin, bool isOnChange = true)
        {
            ulong iCoin = 0;
            if (!ulong.TryParse(strCoin, out iCoin))
            {
                iCoin = 0;
            }
            ulEncrypedCoin = iCoin ^ ulongSecretor;
            if (isOnChange)
            {
                OnChange();
            }
        }
        public void ResetJade(String strJade, bool isOnChange = true)
        {
            ulong iJade = 0;
            if (!ulong.TryParse(strJade, out iJade))
            {
                iJade = 0;
            }
            ulEncrypedJade = iJade ^ ulongSecretor;
            if (isOnChange)
            {
                OnChange();
            }
        }
        /// <summary>
        /// Unlike the coin and jade resets, this always notifies listeners.
        /// </summary>
        public void ResetCup(String strcup)
        {
            ulong iCup = 0;
            if (!ulong.TryParse(strcup, out iCup))
            {
                iCup = 0;
            }
            ulEncrypedCup = iCup ^ ulongSecretor;
            OnChange();
        }

        /// <summary>
        /// The fish amount is stored in Treasure, and listeners are notified afterwards.
        /// </summary>
        public void ResetFish(string strfish)
        {
            PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Fish, strfish);
            OnChange();
        }

        // --------------------------
        // 操作 -> 结果 用户行为
        public bool Dollar2Jade(int iExchangeType)
        {
            // An index outside the dollar2Jade table, or an unparseable target amount, returns
            // false before anything is shown or added.
            if (iExchangeType < 0 || iExchangeType >= PublicHolder.Instance.GlobalData.dollar2Jade.Count)
            {
                return false;
            }

            ulong to;
            if (!ulong.TryParse(PublicHolder.Instance.GlobalData.dollar2Jade.GetTo(iExchangeType), out to))
            {
                return false;
            }

            // The message is shown before AddJade runs, so it appears whatever AddJade returns.
            CSReceiveRewardDialog.Instance.ShowReceivedWord(" 恭喜你成功购买 " + to.ToString() + " 勾玉", 2.0f);

            return AddJade(to, "6");
        }

        public bool Jade2Energy(int iExchageType)
        {
            // Fails when the index is outside jade2Energy or no Energy object exists.
            if (iExchageType < 0 || iExchageType >= PublicHolder.Instance.GlobalData.jade2Energy.Count ||
                PublicHolder.Instance.GlobalData.Energy == null)
            {
                return false;
            }
            ulong from;
            if (!ulong.TryParse(PublicHolder.Instance.GlobalData.jade2Energy.GetFrom(iExchageType), out from))
            {
                return false;
            }
            int to;
            if (!int.TryParse(PublicHolder.Instance.GlobalData.jade2Energy.GetTo(iExchageType), out to))
            {
                return false;
            }

            // A negative energy amount is refused before any jade is spent.
            if (to < 0)
            {
                return false;
            }

            // Energy is added only when spending the jade succeeds, so a failed payment grants
            // nothing.
            if (UseJade2(from, "7"))
            {
                PublicHolder.Instance.GlobalData.Energy.AddEnergy(to);
                return true;
            }
            return false;
        }
    }

}
