/*
 * Holds the client-side data for several reward and player-detail features as nested types inside
 * the partial CSGlobalData class. A seven-day login reward table is filled from server values or
 * built-in defaults, and jade top-up milestones are tracked against a fixed threshold table.
 * Ranked pools give fame and coin by rank tier, and the time-limited gift is parsed from string
 * fields. Notice URLs are kept in lists paired with numeric ids and handed out through a read
 * cursor. Record classes hold match history, friend and character details. Several members read
 * shared state through PublicHolder.Instance.GlobalData, such as ServerTime, PoolKind and weapon
 * picture lookups, so that object must exist before these are used.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using System.Collections.Generic;
using ClientProvider;
using GameProto;

public partial class CSGlobalData : MonoBehaviour
{
    public partial class DailyRewardSystem
    {
        /// <summary>
        /// Fills the seven daily slots, one pair of parameters per slot. Slot i (0 to 6) takes the
        /// server's type and amount only when _stage is at least i + 1, and otherwise takes a fixed
        /// built-in pair. For example, _stage 0 gives all seven defaults, and _stage 3 gives server
        /// values for slots 0 to 2 and defaults for slots 3 to 6. mTheDailyRewarUnits must already
        /// hold seven constructed units, because each slot is written through InitDailyUnit rather
        /// than replaced.
        /// </summary>
        public void LoadNormalDailyReward(
            byte _count,
            byte _stage,
            uint _today,
            int _type0, uint _amount0,
            int _type1, uint _amount1,
            int _type2, uint _amount2,
            int _type3, uint _amount3,
            int _type4, uint _amount4,
            int _type5, uint _amount5,
            int _type6, uint _amount6
            )
        {
            mHasDailyReward = true;
            mReceivedDailyRewardTag = _count;
            mToday = _today;

            if (_stage < 1)
            {
                mTheDailyRewarUnits[0].InitDailyUnit(2, 588);
            }
            else
            {
                mTheDailyRewarUnits[0].InitDailyUnit(_type0, _amount0);
            }

            if (_stage < 2)
            {
                mTheDailyRewarUnits[1].InitDailyUnit(1, 60);
            }
            else
            {
                mTheDailyRewarUnits[1].InitDailyUnit(_type1, _amount1);
            }

            if (_stage < 3)
            {
                mTheDailyRewarUnits[2].InitDailyUnit(4, 90);
            }
            else
            {
                mTheDailyRewarUnits[2].InitDailyUnit(_type2, _amount2);
            }

            if (_stage < 4)
            {
                mTheDailyRewarUnits[3].InitDailyUnit(108, 1);
            }
            else
            {
                mTheDailyRewarUnits[3].InitDailyUnit(_type3, _amount3);
            }

            if (_stage < 5)
            {
                mTheDailyRewarUnits[4].InitDailyUnit(2, 2888);
            }
            else
            {
                mTheDailyRewarUnits[4].InitDailyUnit(_type4, _amount4);
            }

            if (_stage < 6)
            {
                mTheDailyRewarUnits[5].InitDailyUnit(588, 1);
            }
            else
            {
                mTheDailyRewarUnits[5].InitDailyUnit(_type5, _amount5);
            }

            if (_stage < 7)
            {
                mTheDailyRewarUnits[6].InitDailyUnit(109, 1);
            }
            else
            {
                mTheDailyRewarUnits[6].InitDailyUnit(_type6, _amount6);
            }

            // This only ever sets the flag to true; a stage of 7 or more leaves mIsFirst7Day at
            // whatever value it already had.
            if (_stage < 7)
            {
                mIsFirst7Day = true;
            }
        }

    }

    /// <summary>
    /// One daily slot as a type and amount pair. Both stay 0 after construction until InitDailyUnit
    /// writes them, and the public properties are read-only.
    /// </summary>
    public class DailyRewardUnit
    {
        public DailyRewardUnit()
        {

        }

        int mRewardType;

        public int RewardType
        {
            get { return mRewardType; }
        }

        uint mRewardNum;

        public uint RewardNum
        {
            get { return mRewardNum; }
        }

        public void InitDailyUnit(int _rewardType, uint _rewardNum)
        {
            mRewardType = _rewardType;
            mRewardNum = _rewardNum;
        }
    }

    /// <summary>
    /// An immutable snapshot of one ninja setup: id, name, ninja, level, weapon id, sword level and
    /// dragon. SkinIndex is the only member that can change after construction.
    /// </summary>
    public class ContinueNinjaProperty
    {
        uint mId;
        /// <summary>
        /// The _swordName argument is stored as the weapon id, and that id is what weaponPic and
        /// namePic look up.
        /// </summary>
        public ContinueNinjaProperty(uint _id, string _name, NinjaName _ninja, byte _ninjaLv, int _swordName, int _swordLv, DragonName _dragon)
        {
            mId = _id;
            mName = _name;
            mNinja = _ninja;
            mNinjaLv = _ninjaLv;
            mWeaponID = _swordName;
            mSwordLv = _swordLv;
            mDragon = _dragon;
        }

        public uint Id
        {
            get { return mId; }
        }

        string mName;

        public string Name
        {
            get { return mName; }
        }

        NinjaName mNinja;

        public NinjaName Ninja
        {
            get { return mNinja; }
        }

        byte mNinjaLv;

        public byte NinjaLv
        {
            get { return mNinjaLv; }
        }

        int mWeaponID;

        public int weaponID
        {
            get { return mWeaponID; }
        }

        byte mSkinIndex;
        public byte SkinIndex
        {
            get { return mSkinIndex; }
            set { mSkinIndex = value; }
        }

        /// <summary>
        /// Builds a key from the ninja enum's integer value and the skin index joined by an
        /// underscore; ninja value 3 with skin 1 gives "3_1". NinjaWarHistoryDetail and
        /// FriendDetail build their keys the same way.
        /// </summary>
        public string Suffix
        {
            get { return ((int)Ninja) + "_" + SkinIndex; }
        }

        /// <summary>
        /// Looked up through the global data on every read, so the result follows whatever table
        /// GlobalData holds at that moment.
        /// </summary>
        public string weaponPic
        {
            get { return PublicHolder.Instance.GlobalData.GetWeaponPicByID(weaponID); }
        }

        public string namePic
        {
            get { return PublicHolder.Instance.GlobalData.GetWeaponNamePicByID(weaponID); }
        }

        int mSwordLv;

        public int SwordLv
        {
            get { return mSwordLv; }
        }

        DragonName mDragon;
        public DragonName Dragon
        {
            get { return mDragon; }
        }
    }

    /// <summary>
    /// Keeps notice addresses and their numeric ids in two lists that stay index-aligned, plus a
    /// byte cursor for reading the addresses in order.
    /// </summary>
    public class OnlineNotice
    {
        public OnlineNotice()
        {
            mOnlineNoticeAddress = new List<string>();
            mListOfOnlineNotice = new List<CSGlobalData.MsgUnit>();
            mOnlineNoticeID = new List<uint>();
            mOnlineIndex = 0;
        }

        List<CSGlobalData.MsgUnit> mListOfOnlineNotice;
        public List<CSGlobalData.MsgUnit> ListOfOnlineNotice
        {
            get { return mListOfOnlineNotice; }
        }

        /// <summary>
        /// Cursor into the address list. GetLoadingOnlineNoticeAddress advances it, and setting it
        /// back to 0 replays the list from the start.
        /// </summary>
        byte mOnlineIndex;
        public byte OnlineIndex
        {
            get { return mOnlineIndex; }
            set { mOnlineIndex = value; }
        }

        /// <summary>
        /// True while the cursor has not yet passed the last stored address.
        /// </summary>
        public bool HasOnlineNotice
        {
            get { return mOnlineIndex < mOnlineNoticeAddress.Count; }
        }

        //use for human update news new add
        List<string> mOnlineNoticeAddress;
        public List<string> OnlineNoticeAddress;

        byte mOnlineNoticeCount;

        public byte OnlineNoticeCount
        {
            // The list count is cast to byte, so it wraps modulo 256 once there are 256 or more
            // addresses.
            get { return (byte)mOnlineNoticeAddress.Count; }
        }

        List<uint> mOnlineNoticeID;

        public List<uint> OnlineNoticeId
        {
            get { return mOnlineNoticeID; }
        }

        void ClearNoticeList()
        {
            mOnlineNoticeAddress.Clear();
            mOnlineNoticeID.Clear();
        }

        /// <summary>
        /// The title must parse as a uint id. If it does not, nothing is added to either list,
        /// which keeps ids and addresses paired at the same index. _idx is not read.
        /// </summary>
        public void AddOnlineNotice(string _notice, string _title, int _idx)
        {
            uint id = 0;
            if (!uint.TryParse(_title, out id))
                return;

            mOnlineNoticeID.Add(id);
            mOnlineNoticeAddress.Add(_notice);
        }

        /// <summary>
        /// Finds the first position of the id in the id list and returns the address at that same
        /// position. An unknown id gives an empty string.
        /// </summary>
        public string GetUrlByOnticeId(uint id)
        {
            var index = mOnlineNoticeID.IndexOf(id);
            if (index < 0 || index >= mOnlineNoticeAddress.Count)
                return string.Empty;

            return mOnlineNoticeAddress[index];
        }

        /// <summary>
        /// Returns the address at the cursor and then moves the cursor on by one. Once every
        /// address has been handed out it returns an empty string and leaves the cursor where it
        /// is.
        /// </summary>
        public string GetLoadingOnlineNoticeAddress()
        {
            if (mOnlineIndex < mOnlineNoticeAddress.Count)
            {
                var address = mOnlineNoticeAddress[mOnlineIndex];
                mOnlineIndex++;
                return address;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Random access by position that does not touch the cursor; any out-of-range index gives
        /// an empty string.
        /// </summary>
        public string GetCurrentOnlineNoticeAddress(int _idx)
        {
            if (_idx < 0 || _idx >= mOnlineNoticeAddress.Count)
            {
                return string.Empty;
            }
            else
            {
                return mOnlineNoticeAddress[_idx];
            }
        }
    }

    /// <summary>
    /// One rank tier's reward, as a fame and coin pair.
    /// </summary>
    public class PoolUnit
    {
        public PoolUnit(int _fame, int _coin)
        {
            mFame = _fame;
            mCoin = _coin;
        }

        int mFame;
        public int Fame
        {
            get { return mFame; }
        }

        int mCoin;
        public int Coin
        {
            get { return mCoin; }
        }
    }

    /// <summary>
    /// Reward table for one pool. It holds seven rank-tier units chosen by pool index, per-pool
    /// medal counts, and the first-place fame and coin for every pool.
    /// </summary>
    public class AllPoolUnit
    {
        PoolUnit[] mAllUnits;
        public PoolUnit[] AllUnits
        {
            get { return mAllUnits; }
        }

        int[] mFameReward;
        public int[] FameReward
        {
            get { return mFameReward; }
        }

        int[] mCoinReward;
        public int[] CoinReward
        {
            get { return mCoinReward; }
        }

        /// <summary>
        /// Builds the tiers for _poolIndex 0 to 7; any other index falls back to the same values as
        /// pool 0.
        /// </summary>
        public AllPoolUnit(int _poolIndex)
        {
            var allPoolAmount = PublicHolder.Instance.GlobalData.PoolKind;
            int[] allFame = new int[] { };
            int[] allCoin = new int[] { };

            // Sized by PoolKind from the global data, while the tier loop below writes exactly
            // seven entries into this array.
            mAllUnits = new PoolUnit[allPoolAmount];
            mMedal = new int[allPoolAmount];
            for (int j = 0; j < allPoolAmount; j++)
            {
                mMedal[j] = 0;
            }

            switch (_poolIndex)
            {
                case 0:
                    // Pool 0 and the default case give fame only; their coin array is seven zeros.
                    allFame = new int[] { 100, 90, 80, 70, 60, 50, 50 };
                    allCoin = new int[7];
                    break;
                case 1:
                    allFame = new int[] { 120, 110, 100, 90, 80, 75, 70 };
                    allCoin = new int[] { 3500, 3000, 2500, 2000, 1500, 1000, 1000 };
                    break;
                case 2:
                    allFame = new int[] { 130, 120, 110, 100, 90, 85, 80 };
                    allCoin = new int[] { 6000, 5000, 4000, 3500, 3000, 2500, 2000 };
                    break;
                case 3:
                    allFame = new int[] { 150, 140, 130, 120, 110, 100, 90 };
                    allCoin = new int[] { 8000, 7000, 6000, 5500, 5000, 4500, 4000 };
                    break;
                case 4:
                    allFame = new int[] { 170, 160, 150, 140, 130, 120, 110 };
                    allCoin = new int[] { 12000, 11000, 10000, 9000, 8000, 7000, 6000 };
                    break;
                case 5:
                    allFame = new int[] { 190, 180, 170, 160, 150, 140, 130 };
                    allCoin = new int[] { 14000, 13000, 12000, 11000, 10000, 9500, 9000 };
                    break;
                case 6:
                    allFame = new int[] { 210, 200, 190, 180, 170, 160, 150 };
                    allCoin = new int[] { 18000, 17000, 16000, 15000, 14000, 13000, 12000 };
                    break;
                case 7:
                    allFame = new int[] { 230, 220, 210, 200, 190, 180, 170 };
                    allCoin = new int[] { 20000, 19000, 18000, 17000, 16000, 15500, 15000 };
                    break;
				default:
                    allFame = new int[] { 100, 90, 80, 70, 60, 50, 50 };
                    allCoin = new int[7];
                    break;
            }

            // Tier i holds the i-th fame and coin value for this pool; GetFameReward and
            // GetCoinReward map ranks onto these seven tiers.
            for (int i = 0; i < 7; i++)
            {
                mAllUnits[i] = new PoolUnit(allFame[i], allCoin[i]);
            }

            // Entry k equals the first-tier fame or coin of pool k in the switch above; for
            // example, index 2 gives 130 fame and 6000 coin.
            mFameReward = new int[] { 100, 120, 130, 150, 170, 190, 210, 230 };
            mCoinReward = new int[] { 0, 3500, 6000, 8000, 12000, 14000, 18000, 20000 };
        }

        int[] mMedal;

        public int[] Medal
        {
            get { return mMedal; }
        }
        /// <summary>
        /// Parses a pool number and a medal count from strings, and either one becomes 0 if it does
        /// not parse. A pool number from 1 to PoolKind is turned into a 0-based index, so "3"
        /// writes mMedal[2]. Other numbers, "0" among them, are used as the index unchanged.
        /// </summary>
        public void ResetMedalNum(string _idx, string _num)
        {
            int index = 0;
            if (!int.TryParse(_idx, out index))
            {
                index = 0;
            }

            if (index >= 1 && index <= PublicHolder.Instance.GlobalData.PoolKind)
            {
                index--;
            }

            int num = 0;
            if (!int.TryParse(_num, out num))
            {
                num = 0;
            }

            mMedal[index] = num;
        }

        //find Num According to rank
        public int GetFameReward(int _rank)
        {
            // Rank tiers: 1, 2, 3, then 4–5, 6–10, 11–20, and everything else in tier 6. Rank 7
            // gives tier 4, and rank 0, a negative rank or rank 21 gives tier 6.
            if (_rank == 1)
            {
                return mAllUnits[0].Fame;
            }

            if (_rank == 2)
            {
                return mAllUnits[1].Fame;
            }

            if (_rank == 3)
            {
                return mAllUnits[2].Fame;
            }

            if (_rank >= 4 && _rank <= 5)
            {
                return mAllUnits[3].Fame;
            }

            if (_rank >= 6 && _rank <= 10)
            {
                return mAllUnits[4].Fame;
            }

            if (_rank >= 11 && _rank <= 20)
            {
                return mAllUnits[5].Fame;
            }

            return mAllUnits[6].Fame;
        }

        /// <summary>
        /// Uses the same rank-to-tier mapping as GetFameReward but reads Coin; in pool 2, rank 15
        /// gives 2500.
        /// </summary>
        public int GetCoinReward(int _rank)
        {
            if (_rank == 1)
            {
                return mAllUnits[0].Coin;
            }

            if (_rank == 2)
            {
                return mAllUnits[1].Coin;
            }

            if (_rank == 3)
            {
                return mAllUnits[2].Coin;
            }

            if (_rank >= 4 && _rank <= 5)
            {
                return mAllUnits[3].Coin;
            }

            if (_rank >= 6 && _rank <= 10)
            {
                return mAllUnits[4].Coin;
            }

            if (_rank >= 11 && _rank <= 20)
            {
                return mAllUnits[5].Coin;
            }

            return mAllUnits[6].Coin;
        }
    }

    /// <summary>
    /// The current time-limited gift offer, filled from string fields by ResetLimitGift. After
    /// that, ServerTime and the remaining buy count decide whether the offer is still live.
    /// </summary>
    public class TimeLimitGift
    {
        public TimeLimitGift(){}

        //so that we can known which give we are showing
        private uint mGiftID;
        public uint GiftID
        {
            get { return mGiftID; }
        }

        private uint mBuyCountLeft;
        public uint BuyCountLeft
        {
            get { return mBuyCountLeft; }
        }

        private string mDisappearDescribe;
        public string DisappearDescribe
        {
            get { return mDisappearDescribe; }
        }
        
        private string mShowValue;
        public string ShowValue
        {
            get { return mShowValue; }
        }

        private uint mJadeCost;
        public uint JadeCost
        {
            get { return mJadeCost; }
        }

        private bool mIsMessagePayOpen;
        public bool IsMessagePayOpen
        {
            get { return mIsMessagePayOpen; }
        }

        private string mTitle;
        public string Title
        {
            get { return mTitle; }
        }

        private DateTime mEndTime;
        public DateTime EndTime
        {
            get { return mEndTime; }
        }

        string sContent;
        public string Content
        {
            get { return sContent; }
        }
        
        /// <summary>
        /// Parses the gift fields in order and returns false at the first one that fails. Fields
        /// assigned before that failure keep their new values. It succeeds only when the id, a left
        /// count above zero, the jade cost and the seconds left all parse as uint.
        /// </summary>
        public bool ResetLimitGift(string _giftID, 
                                   string _leftCount, 
                                   string _disappear, 
                                   string _showValue, 
                                   string _jadeCost, 
                                   string _isMessagePay,
                                   string _title,
                                   string _secondsLeft,
                                   string _content)
        {
            uint finalResult = 0;
            
            //this is important to check packet
            //so that we can known if we are showing this gift
            if (!uint.TryParse(_giftID, out finalResult))
            {
                return false;
            }
            else
            {
                mGiftID = finalResult;
            }
            
            // A left count of 0 fails the whole reset, so a gift that reports no purchases left is
            // never loaded.
            if (!uint.TryParse(_leftCount, out finalResult))
            {
                return false;
            }
            else
            {
                if(finalResult <= 0)
                { 
                    return false;
                }
                mBuyCountLeft = finalResult;
            }

            // Both display strings are built from fixed text around the raw input, without any
            // checks.
            mDisappearDescribe = "礼包将在 " + _disappear + " 消失";
            mShowValue = "原价:￥" + _showValue;

            if (!uint.TryParse(_jadeCost, out finalResult))
            {
                return false;
            }
            else
            {
                mJadeCost = finalResult;
            }

            // Any value except exactly "0" turns message pay on.
            mIsMessagePayOpen = !_isMessagePay.Equals("0");
            mTitle = _title;
            
            if (!uint.TryParse(_secondsLeft, out finalResult))
            {
                return false;
            }
            else
            {
                // The end time is relative to the server clock rather than the device clock, so it
                // lines up with CheckIfTimeUp; 3600 seconds gives ServerTime plus one hour.
                mEndTime = PublicHolder.Instance.GlobalData.ServerTime.AddSeconds(finalResult);
            }

            sContent = _content;

            return true;
        }

        /// <summary>
        /// Takes one purchase off the count and returns false once the count reaches zero. For
        /// example, a count of 2 gives true, then false.
        /// </summary>
        public bool OnBuyTimeLimitGift()
        {
            mBuyCountLeft--;
            if (mBuyCountLeft == 0)
            {
                return false;
            }
            return true;            
        }

        public bool CheckIfTimeUp()
        {
            return mEndTime < PublicHolder.Instance.GlobalData.ServerTime;
        }

        /// <summary>
        /// True when the offer has expired or is sold out, which signals that fresh gift data is
        /// needed.
        /// </summary>
        public bool CheckIfNeedLoadDataFromServer()
        {
            if (mEndTime < PublicHolder.Instance.GlobalData.ServerTime || mBuyCountLeft == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// One match-history row with public fields set directly from the constructor. NickName keeps
    /// the caller's byte array as given.
    /// </summary>
    public class NinjaWarHistoryDetail
    {
        public uint roleId;
        public uint pvpScore;
        public uint pvpDistance;
        public uint pvpMode;
        public uint Result;
        public uint Reword;
        public int cupCount;
        public int Score;
        public uint ninjaIndex;
        public uint title;
        public uint costMode;
        public byte[] NickName;
        public int myScore;
        public int SkinIndex;

        public NinjaWarHistoryDetail(
            uint _roleID,
            uint _pvpScore,
            uint _pvpDistance,
            uint _pvpMode,
            uint _Result,
            uint _Reword,
            int _cupCount,
            int _Score,
            uint _ninjaIndex,
            uint _title,
            uint _costMode,
            byte[] _NickName,
            int _myScore,
        int _skinIndex
        )
        {
            roleId = _roleID;
            pvpScore = _pvpScore;
            pvpDistance = _pvpDistance;
            pvpMode = _pvpMode;
            Result = _Result;
            Reword = _Reword;
            cupCount = _cupCount;
            Score = _Score;
            ninjaIndex = _ninjaIndex;
            title = _title;
            costMode = _costMode;
            NickName = _NickName;
            myScore = _myScore;
            SkinIndex = _skinIndex;
        }

        /// <summary>
        /// The ninja index is cast to int before joining, giving a key like "2_0".
        /// </summary>
        public string Suffix
        {
            get { return ((int)ninjaIndex) + "_" + SkinIndex; }
        }
    }

    public class FriendDetail
    {
        public uint NinjaIndex;
        public uint NinjaLv;
        public uint WeaponId;
        public uint WeaponLv;
        public int WeaponStar;
        public int SkinIndex;
        /// <summary>
        /// Note the parameter order: the skin index is the third argument here, while the field
        /// declarations list it last.
        /// </summary>
        public FriendDetail(uint _NinjaIndex, uint _NinjaLv, int _skinIndex, uint _WeaponId, uint _WeaponLv, int _WeaponStar)
        {
            NinjaIndex = _NinjaIndex;
            NinjaLv = _NinjaLv;
            WeaponId = _WeaponId;
            WeaponLv = _WeaponLv;
            WeaponStar = _WeaponStar;
            SkinIndex = _skinIndex;
        }

        public string Suffix
        {
            get { return ((int)NinjaIndex) + "_" + SkinIndex; }
        }
    }

    /// <summary>
    /// Bundles a player's friend ninja list, dragon list and win count.
    /// </summary>
    public class CharacterDetails
    {
        public List<FriendDetail> ListFriendDetail = new List<FriendDetail>();
        public List<ViewDragonInfoData> ListDragon = new List<ViewDragonInfoData>();
        private uint mPvpWin;
        public uint PvpWin
        {
            get { return mPvpWin; }
            set { mPvpWin = value; }
        }
        /// <summary>
        /// The passed lists replace the field-initialized empty ones. They are stored as
        /// references, so later changes the caller makes to them show up here.
        /// </summary>
        public CharacterDetails(List<FriendDetail> _ListFriendDetail, 
                                List<ViewDragonInfoData> _ListDragon,
                                uint _PvpWin)
        {
            ListFriendDetail = _ListFriendDetail;
            ListDragon = _ListDragon;
            PvpWin = _PvpWin;
        }
    }

    /// <summary>
    /// Tracks top-up jade milestones. There are 13 ascending thresholds, an accept tag for the next
    /// milestone not yet claimed, and a show tag for the milestone on display. Reward type and
    /// amount, and a description, sit at the same index as each threshold.
    /// </summary>
    public class PurchasedJadeRewardSystem
    {
        int[] mJadeRewardTag;
        public int[] JadeRewardTag
        {
            get { return mJadeRewardTag; }
        }

        int mTotalJade;
        public int TotalJade
        {
            get { return mTotalJade; }
            set { mTotalJade = value; }
        }

        /// <summary>
        /// Index of the next milestone to claim; it equals TotalRewardKind (13) once all have been
        /// claimed.
        /// </summary>
        byte mAcceptTag;
        public byte AcceptTag
        {
            get
            {
                return mAcceptTag;
            }
            set { mAcceptTag = value; }
        }

        byte mTotalRewardKind;
        public byte TotalRewardKind
        {
            get
            {
                return mTotalRewardKind;
            }
        }
        //current match tag
        byte mCurrentMatchTag;
        //current show tag 
        byte mCurrentShowTag;
        public byte CurrentShowTag
        {
            get { return mCurrentShowTag; }
            // Keeps the shown milestone between the next unclaimed one and the last index. With
            // AcceptTag 4, setting 2 gives 4 and setting 20 gives 12.
            set { mCurrentShowTag = (byte)Mathf.Clamp(value, AcceptTag, TotalRewardKind - 1); }
        }

        int[,] mAllPurchasedJadeRewards;
        public int[,] AllPurchasedJadeRewards
        {
            get { return mAllPurchasedJadeRewards; }
        }

        public string GetCurrentDescribe()
        {
            int showTag = CurrentShowTag;
            // Clamped again to the description array bounds, so a show tag past the end still
            // reads the last entry.
            showTag = Mathf.Clamp(showTag, 0, PurchasedJadeDescribe.Length - 1);
            return PurchasedJadeDescribe[showTag];
        }

        public string GetCurrentRequiredNum(bool isRequireJade = true)
        {
            if (isRequireJade)
            {
                return GetRequireNum() + "勾玉";
            }
            else
            {
                return GetRequireNum().ToString();
            }
        }

        /// <summary>
        /// Compares the total with the threshold for the shown milestone; with show tag 3
        /// (threshold 500), a total of 500 is enough.
        /// </summary>
        public bool isTotalJadeLargeThanCurrent()
        {
            return GetRequireNum() <= TotalJade;
        }

        /// <summary>
        /// Claimable only when the total reaches the shown threshold, the shown milestone is the
        /// next unclaimed one, and not every milestone has been claimed. For example, a total of
        /// 350 with both tags at 2 (threshold 300) gives true.
        /// </summary>
        public bool isConditionForAcceptReward()
        {
            return isTotalJadeLargeThanCurrent() && CurrentShowTag
                == AcceptTag && AcceptTag != TotalRewardKind;
        }

        /// <summary>
        /// The level shown is 1-based; show tag 2 gives level 3.
        /// </summary>
        public string GetCurrentAcceptLv()
        {
            return "领取 Lv." + (CurrentShowTag + 1);
        }

        /// <summary>
        /// Threshold for the shown milestone, clamped to the table bounds. Every threshold is
        /// positive, so GetCurrentProgress never divides by zero.
        /// </summary>
        private int GetRequireNum()
        {
            int tagNow = CurrentShowTag;
            tagNow = Mathf.Clamp(tagNow, 0, JadeRewardTag.Length - 1);
            return JadeRewardTag[tagNow];
        }
        public string GetCurrentProgressDescribe()
        {
            return TotalJade + "/" + GetCurrentRequiredNum(false);
        }

        public float GetCurrentProgress()
        {
            // With show tag 3 (threshold 500) and a total of 350, this gives 0.7. Totals above the
            // threshold are clamped to 1 on return.
            var percent = (float)TotalJade / GetRequireNum();
            PublicHolder.Instance.GlobalData.Logger(" get current percent is " + percent, false);

            return Mathf.Clamp(percent, 0, 1);
        }

        /// <summary>
        /// True when exactly one milestone is left, at index 12.
        /// </summary>
        public bool isLastJadeReward()
        {
            return AcceptTag == TotalRewardKind - 1;
        }

        public bool isReceivedAllJadeRewards()
        {

            PublicHolder.Instance.GlobalData.Logger(" is received all rewards " + AcceptTag
                + " total rewards kind is " + TotalRewardKind, false);
            // Uses >= rather than ==, so an accept tag above 13 also counts as all received.
            return AcceptTag >= TotalRewardKind;
        }

        /// <summary>
        /// Moves the display back to the next unclaimed milestone, clamped through the
        /// CurrentShowTag setter.
        /// </summary>
        public void ConfirmReceivedCurrentJade()
        {
            CurrentShowTag = AcceptTag;
        }

        /// <summary>
        /// Counts how many thresholds the total meets; a total of 350 meets 20, 100 and 300, giving
        /// 3. Each read also stores the count in mCurrentMatchTag.
        /// </summary>
        public byte CurrentRewardTag
        {
            get
            {
                mCurrentMatchTag = 0;
                for (int i = 0; i < JadeRewardTag.Length; i++)
                {
                    if (TotalJade >= JadeRewardTag[i])
                    {
                        mCurrentMatchTag++;
                    }
                }
                return mCurrentMatchTag;
            }
        }

        /// <summary>
        /// Column 0 of the reward row is the type and column 1, read by GetCurrentRewardNum, is the
        /// amount. Both are indexed by the show tag without clamping.
        /// </summary>
        public int GetCurrentRewardType()
        {
            return AllPurchasedJadeRewards[CurrentShowTag, 0];
        }

        public int GetCurrentRewardNum()
        {
            return AllPurchasedJadeRewards[CurrentShowTag, 1];
        }

        public string[] PurchasedJadeDescribe;
        public string sReceivedAllJadeDescribe;

        public PurchasedJadeRewardSystem(string _totalJade, string _acceptTag)
        {
            // This runs before the tables below exist. It is safe because
            // ResetTotalJadeAndAcceptTag writes the tag fields directly instead of going through
            // the clamping setter, which would need TotalRewardKind.
            ResetTotalJadeAndAcceptTag(_totalJade, _acceptTag);
            mJadeRewardTag = new int[13]
			{
				20,100,300,500,1000,2000,3500,6000,10000,15000,20000,30000,50000
			};

            // The reward count comes from the threshold table length, so the reward rows and
            // descriptions must be kept at the same length (13).
            mTotalRewardKind = (byte)mJadeRewardTag.Length;

            mAllPurchasedJadeRewards = new int[13, 2]
			    {
				    //1
				    {2,10000},
				    {517,1},
				    
				    {4,300},{521,1},
                    {8888,2},{2,100000},
                    {1101,5},{540,1},
				    //2
				    {8888,5},{1101,10},
				    //3
				    {585,1},{1104,5},
				    //4
				    {528,1}
			    };

            PurchasedJadeDescribe = new string[13]
			{
				//1
				"忍币*10000","一把3星绝地光剑",
				//2
				"金鱼*300","一把4星伏龙笔",
				//3
                "风锤、火锤、雷锤、冰锤各2个", "忍币*100000",
				//4
				"织魂石*5","一把5星风魔刀",
				//5
				"风锤、火锤、雷锤、冰锤各5个","织魂石*10",
				//6
				"一把5星冰峰刃","风之羽*5",
				//7
				"一把5星绝影剑"
			};
            sReceivedAllJadeDescribe = "您已领取所有充值奖励！";
        }

        /// <summary>
        /// Parses the total and the accept tag, using 0 for any value that does not parse. The tag
        /// must fit a byte (0–255). Both the accept and show tags are set to it without clamping,
        /// so the display starts on the next unclaimed milestone.
        /// </summary>
        public void ResetTotalJadeAndAcceptTag(string _totalJade, string _acceptTag)
        {
            int totalResult = 0;
            if (!int.TryParse(_totalJade, out totalResult))
                totalResult = 0;
            mTotalJade = totalResult;

            byte nextTag = 0;
            if (!byte.TryParse(_acceptTag, out nextTag))
                nextTag = 0;
            mAcceptTag = mCurrentShowTag = nextTag;
        }
    }
    
    /// <summary>
    /// These delegate types are nested in CSGlobalData, so outside code names them as
    /// CSGlobalData.BeginLoad and so on.
    /// </summary>
    public delegate void BeginLoad();


    public delegate void EventOnReadMessage(int num);

    public delegate void LoadingStatus(string sStatus);

    public delegate void OnFronzenAccount(string unfreezeTime, string freezeReason);

}
