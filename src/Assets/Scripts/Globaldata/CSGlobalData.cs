/*
 * Holds the game's shared global data as nested types, all reading and writing through
 * PublicHolder.Instance.GlobalData. The ranking code finds the local player's entry by myId and
 * stores the resulting rank XOR-masked with myintSecretor. The title system keeps fame, previous
 * fame and title masked in the same way, works out the current tier and the progress within it
 * from the listOfLevelWithFame thresholds, and raises OnTitleLevelChange after each recalculation.
 * Activity entries are filtered on insert and sorted by a custom comparer on every read. Daily
 * missions are rebuilt from server strings and advanced from per-type accumulators kept in global
 * data. Almost every string is parsed with TryParse and a fixed fallback, so malformed input
 * becomes a default value instead of an exception.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public partial class CSGlobalData : MonoBehaviour
{
    //********************************************PVP RANK list Begin********************************************//
    //单个名人堂数据封装，每周刷新，进程存储

    public partial class Competition
    {
        //更新本地角色最高分的排名位置
        public void UpdateMyRankScore(uint _newScore)
        {
            // Finds the local player's entry by comparing each id with GlobalData.myId. When no
            // entry matches, Find returns null and the method does nothing, so it never adds the
            // player to the list.
            CompetitionProperty myCompetition = listCompetition.Find(_someone => { return _someone.id == PublicHolder.Instance.GlobalData.myId; });
            if (myCompetition != null)
            {
                // Only a strictly higher score changes anything. An equal or lower score leaves
                // the list, its order and the client's virtual score as they were.
                if (_newScore > myCompetition.thisWeekHighScore)
                {
                    //排名最高只是用来校验是否能碾压对手的，不允许保留
                    myCompetition.thisWeekHighScore = _newScore;
                    // Sends the same id and new score to the client's virtual rank score before
                    // the list is reordered.
                    PublicHolder.Instance.GlobalData.client.SetVirtualRankScore(PublicHolder.Instance.GlobalData.myId, _newScore, false);
                    // Sorts with the raised score already stored and only then calls Rerange, so
                    // the positions reflect the new high score.
                    Sort(true, true);
                    Rerange();
                }
            }
        }

        /// <summary>
        /// Has two ways of setting mCurRank. The default mode sorts the list and takes the local
        /// player's position. Reward mode counts how many entries beat the player's score and only
        /// sorts afterwards. In reward mode tied scores share a rank: with scores 900, 700, 700 and
        /// the player on 700, exactly one entry is higher, so the rank is 1.
        /// </summary>
        public void ResetAllRank(bool _isRewardMode = false)
        {
            if (!_isRewardMode)
            {
                Sort(true, true);

                //重置本地用户在名人堂中的位置
                for (int i = 0; i < listCompetition.Count; i++)
                {
                    // After the sort, each entry's Idx equals its position in the list.
                    listCompetition[i].Idx = i;
                    if (listCompetition[i].id == PublicHolder.Instance.GlobalData.myId)
                    {
                        // The zero-based position is stored XORed with myintSecretor, so readers
                        // must XOR it again to get the number back. If myId is not in the list,
                        // mCurRank keeps its previous value.
                        PublicHolder.Instance.GlobalData.mCurRank = i ^ PublicHolder.Instance.GlobalData.myintSecretor;
                    }
                }
            }
            else
            {
                // The predicate skips null entries so the lookup cannot dereference one.
                CompetitionProperty myCompetition = listCompetition.Find(obj =>
                {
                    if (obj != null)
                    {
                        return obj.id == PublicHolder.Instance.GlobalData.myId;
                    }
                    else
                        return false;
                });

                // A player who is missing, or who has no score this week, is placed at the last
                // index, clamped to 0..iMaxRankListCount. With 51 entries and a cap of 50, Count-1
                // is 50 and stays 50. With an empty list, -1 is clamped to 0.
                if (myCompetition == null)
                    PublicHolder.Instance.GlobalData.mCurRank = Mathf.Clamp((listCompetition.Count - 1), 0, PublicHolder.Instance.GlobalData.iMaxRankListCount) ^ PublicHolder.Instance.GlobalData.myintSecretor;
                else if (myCompetition.thisWeekHighScore <= 0)
                    PublicHolder.Instance.GlobalData.mCurRank = Mathf.Clamp((listCompetition.Count - 1), 0, PublicHolder.Instance.GlobalData.iMaxRankListCount) ^ PublicHolder.Instance.GlobalData.myintSecretor;
                else
                {
                    // Counts only entries whose score is strictly greater. The rank therefore does
                    // not depend on list order, and null entries are not counted.
                    int iTargetPoint = 0;
                    foreach (CompetitionProperty obj in listCompetition)
                    {
                        if (obj == null)
                            continue;

                        if (obj.thisWeekHighScore > myCompetition.thisWeekHighScore)
                            iTargetPoint++;
                    }
                    PublicHolder.Instance.GlobalData.mCurRank = iTargetPoint ^ PublicHolder.Instance.GlobalData.myintSecretor;
                }
                // The sort runs after the rank is computed, so the reordering cannot change the
                // rank that was just stored.
                Sort(false, true);
                Rerange();
            }
        }
        
    }

    /// <summary>
    /// Pairs a player id with that player's score for last week's list.
    /// </summary>
    public class LastWeekScorePack
    {

        #region 接收结构

        public uint id;         //ID
        public uint score;      //本周最高分
        /// <summary>
        /// The constructor never sets rank, so it stays 0 until some code assigns it.
        /// </summary>
        public int rank;        //当前的排名

        #endregion

        public LastWeekScorePack(uint _id, uint _score)
        {
            id = _id;
            score = _score;
        }
    }

    //********************************************PVP RANK list End********************************************//

    public class TitleSystem
    {
        /// <summary>
        /// Stored XORed with myuintSecretor. Read and write it only through Fame so the masking
        /// stays consistent.
        /// </summary>
        private uint mFame;                         //当前角色声望
        private uint mPreFame;                      //加成前的角色声望

        /// <summary>
        /// Holds the title index XORed with myintSecretor. Title unmasks it and also passes it
        /// through AdjustTitle.
        /// </summary>
        private int mTitle;                         //当前称号(加密)

        private byte mLevelCount;                   //阶数的数量
        private byte mTitleCount;                   //称号的数量
        /// <summary>
        /// A tier index i chosen so that fame lies below listOfLevelWithFame[i]. It is set to
        /// mLevelCount once fame reaches the last threshold.
        /// </summary>
        private byte mCurrentLevelIndex;            //当前阶数

        /// <summary>
        /// Progress inside the current tier, clamped to 0..mFameGapBetween2Level. At the top tiers
        /// both values are set to 1.
        /// </summary>
        private uint mLevelFameLeft;                //当前的阶数内已获得的声望
        private uint mFameGapBetween2Level;         //当前阶和下一阶的差值
        /// <summary>
        /// Copies of the progress pair as it was before the last AdjustGapAndLeft call, so callers
        /// can compare old and new progress.
        /// </summary>
        private uint mPreLevelFameLeft;             //前一阶数内已获得的声望
        private uint mPreFameGapBetween2Level;      //前一阶和下一阶的差值

        private bool mIsMaxLevel;                   //声望达到最高阶数了吗

        //要实现的功能中只有：超越、下一级名称、当前级等级（忍者的等级层次）
        public TitleSystem(uint _fame, byte _title)
        {
            // The chained assignment sets PreFame first, so the Fame setter sees an equal value
            // and does not raise the ninja sync flag. At this point mLevelCount is still 0, so the
            // setter's AdjustGapAndLeft takes the top-tier branch and fills the progress values
            // with 1. The real tier is calculated further down.
            Fame = PreFame = _fame;

            mLevelCount = (byte)PublicHolder.Instance.GlobalData.listOfLevelWithFame.Length;
            mTitleCount = (byte)PublicHolder.Instance.GlobalData.strTitleName.Length;

            // Any title index outside the title-name table falls back to title 0.
            if (_title < 0 || _title >= mTitleCount)
                mTitle = 0 ^ PublicHolder.Instance.GlobalData.myintSecretor;
            else
                mTitle = _title ^ PublicHolder.Instance.GlobalData.myintSecretor;

            // At or above the last threshold, the index is set one past the last threshold's
            // position. AdjustGapAndLeft is not called, so progress keeps the values 1 set by the
            // Fame setter.
            if (Fame >= PublicHolder.Instance.GlobalData.listOfLevelWithFame[mLevelCount - 1])
            {
                mIsMaxLevel = true;
                mCurrentLevelIndex = mLevelCount;
            }
            else
            {
                // Takes the first threshold above the fame. With thresholds [0, 100, 300] and fame
                // 150, i is 2, giving a gap of 200 and progress of 50.
                for (int i = 1; i < PublicHolder.Instance.GlobalData.listOfLevelWithFame.Length; i++)
                {
                    if (_fame < PublicHolder.Instance.GlobalData.listOfLevelWithFame[i])
                    {
                        mCurrentLevelIndex = (byte)i;
                        // Passing true copies the new progress into the Pre fields, so the initial
                        // state shows no change from a previous value.
                        AdjustGapAndLeft(true);
                        break;
                    }
                }
            }
            // A player still on title 0 whose tier is 5 or higher is moved to title 1. The check
            // reads Title, so it uses the value after AdjustTitle.
            if (Title == 0 && mCurrentLevelIndex >= 5)
            {
                mTitle = 1 ^ PublicHolder.Instance.GlobalData.myintSecretor;
            }

            // Raised once more after the tier and title are both settled. AdjustGapAndLeft may
            // already have raised it earlier in this call.
            if (PublicHolder.Instance.GlobalData.OnTitleLevelChange != null)
                PublicHolder.Instance.GlobalData.OnTitleLevelChange();
        }

        public uint Fame
        {   
            get
            {
                return mFame ^ PublicHolder.Instance.GlobalData.myuintSecretor; 
            }

            // Stores the new fame, then recomputes progress within the current tier. The tier
            // index itself is not changed here; only LevelUp and CoverTitleSystem move it.
            set 
            {
                // A real change in fame updates PreFame and sets isSyncTimeGift on the single
                // ninja, if one exists. Writing the same value again does neither.
                if (value != PreFame)
                {
                    PreFame = value;
                    if (CSNinja.singleNinja != null)
                    {
                        CSNinja.singleNinja.isSyncTimeGift = true;
                    }
                }

                mFame = value ^ PublicHolder.Instance.GlobalData.myuintSecretor;

                // Calls with false so the previous progress pair stays available in the Pre
                // fields. ResetTitleAndFame relies on this for its return value.
                AdjustGapAndLeft(false);
            }
        }
        public uint PreFame
        {
            get { return mPreFame ^ PublicHolder.Instance.GlobalData.myuintSecretor; }
            set { mPreFame = value ^ PublicHolder.Instance.GlobalData.myuintSecretor; }
        }

        public TitleName Title
        {
            // Unmasks the stored index, then lets GlobalData.AdjustTitle decide the title that is
            // exposed.
            get { return (TitleName)PublicHolder.Instance.GlobalData.AdjustTitle(mTitle ^ PublicHolder.Instance.GlobalData.myintSecretor); }
            set { mTitle = (int)value ^ PublicHolder.Instance.GlobalData.myintSecretor; }
        }

        public TitleName NextTitle
        {
            // Clamps Title + 1 to the range 1..mTitleCount. For example, title 0 gives 1.
            get { return (TitleName)Mathf.Clamp((int)Title + 1, 1, mTitleCount); }
        }

        public byte TitleCount
        {
            get { return mTitleCount; }
        }

        public byte CurrentLevelIndex
        {
            get { return mCurrentLevelIndex; }
        }

        public uint LevelFameLeft
        {
            get { return mLevelFameLeft; }
        }

        public uint FameGapBetween2Level
        {
            get { return mFameGapBetween2Level; }
        }

        public uint PreLevelFameLeft
        {
            get { return mPreLevelFameLeft; }
        }

        public uint PreFameGapBetween2Level
        {
            get { return mPreFameGapBetween2Level; }
        }

        public bool IsMaxLevel
        {
            get 
            {
                // Recomputes the flag on every read by comparing Fame with the threshold at
                // mCurrentLevelIndex - 1, and caches the result. Any value written through the
                // setter is replaced on the next read.
                mIsMaxLevel = this.Fame >= PublicHolder.Instance.GlobalData.listOfLevelWithFame[mCurrentLevelIndex - 1];
                return mIsMaxLevel;
            }
            set 
            {
                mIsMaxLevel = value;
            }
        }

        public bool IsMaxTitle
        {
            get 
            {
                bool bRes = false;
                // The last title has index mTitleCount - 1.
                if ((int)Title >= mTitleCount - 1)
                    bRes = true;
                return bRes;
            }
        }

        public string GetTitleNameByTitle(TitleName _title)
        {
            // Uses the enum value directly as the index into strTitleName.
            return PublicHolder.Instance.GlobalData.strTitleName[(int)_title];
        }

        public string GetFinishTitleMissionDes(TitleName _title, TutorialState _state)
        {
            // A passed tutorial state gives the "training done today" text. Every other state
            // gives the "unlock the title" text.
            if(_state==TutorialState.Passed)
                return "今天 (" + GetTitleNameByTitle(_title) + ") 修行已完成";
            else
                return "获得 (" + GetTitleNameByTitle(_title) + ") 称号解锁";
        }

        //**********************************号称升级体系封装***********************************

        public void TitleUpgrade()
        {
            // Does nothing at the last title. Otherwise it writes the next index masked and then
            // reads it back through Title, so the checks and message below see the value after
            // AdjustTitle.
            if ((byte)Title < mTitleCount - 1)
            {
                int nextTitle = (byte)Title + 1;
                mTitle = nextTitle ^ PublicHolder.Instance.GlobalData.myintSecretor;

                // These checks run against the new title, so the unlock mission fires when the
                // player arrives at one of these four titles.
                if (Title == TitleName.XiaRen
                    || Title == TitleName.ZhongRen
                    || Title == TitleName.ShangRen
                    || Title == TitleName.KuangRen)
                {
                    //解锁了称号给新手给予不同的奖励。
                    PublicHolder.Instance.GlobalData.Tutorial.UnlockTitleMission();
                }

                // GetCurrentTitleDes already returns the upgraded title, so the congratulation
                // names the new title.
                CSReceiveRewardDialog.Instance.ShowReceivedWord("恭喜你升至新的称号--[" + GetCurrentTitleDes() + " ]", 2f);

                if (PublicHolder.Instance.GlobalData.OnTitleLevelChange != null)
                    PublicHolder.Instance.GlobalData.OnTitleLevelChange();
            } 
        }

        //**********************************************************************************

        public string GetNextUnlockDes()
        {
            // Uses the current title index to pick the text from strNextUnlockDes.
            return PublicHolder.Instance.GlobalData.strNextUnlockDes[(int)Title];
        }

        /// <summary>
        /// 1.用总声望值和总称号初始化称号系统 ，2.用服务器的版本覆盖即可
        /// CoverTitleSystem本应是私有的，但由于存在不同类之间的数据交换，打破了原有数据封装的原则
        /// </summary>
        public void CoverTitleSystem(uint _fame, byte _title)
        {
            // Repeats the constructor's setup so server values replace the local state. Here the
            // Fame setter first runs with the previous tier index, and the tier is worked out
            // again below. At the top tier, progress keeps whatever that setter call computed.
            Fame = PreFame = _fame;

            mLevelCount = (byte)PublicHolder.Instance.GlobalData.listOfLevelWithFame.Length;
            mTitleCount = (byte)PublicHolder.Instance.GlobalData.strTitleName.Length;

            // Any title index outside the table falls back to 0, just as in the constructor.
            if (_title < 0 || _title >= mTitleCount)
                mTitle = 0 ^ PublicHolder.Instance.GlobalData.myintSecretor;
            else
                mTitle = _title ^ PublicHolder.Instance.GlobalData.myintSecretor;

            if (Fame >= PublicHolder.Instance.GlobalData.listOfLevelWithFame[mLevelCount - 1])
            {
                mIsMaxLevel = true;
                mCurrentLevelIndex = mLevelCount;
            }
            else
            {
                // Uses the same first-threshold-above-fame search as the constructor, with the Pre
                // fields synced to the new progress.
                for (int i = 1; i < PublicHolder.Instance.GlobalData.listOfLevelWithFame.Length; i++)
                {
                    if (_fame < PublicHolder.Instance.GlobalData.listOfLevelWithFame[i])
                    {
                        mCurrentLevelIndex = (byte)i;
                        AdjustGapAndLeft(true);
                        break;
                    }
                }
            }

            // Applies the same promotion from title 0 to title 1 at tier 5 or higher as the
            // constructor does.
            if ( Title == 0 && mCurrentLevelIndex >= 5)
            {
                mTitle = 1 ^ PublicHolder.Instance.GlobalData.myintSecretor;
            }

            if (PublicHolder.Instance.GlobalData.OnTitleLevelChange != null)
                PublicHolder.Instance.GlobalData.OnTitleLevelChange();
 
        }

        //GM的接，设置称号
        public bool ResetTitleAndFame(string _sfame, string _stitle)
        {
            // Returns false with nothing changed if either string fails to parse. Fame is written
            // before the tier comparison, so progress is first recomputed inside the current tier.
            uint fame = 0;
            if (!uint.TryParse(_sfame, out fame))
                return false;

            byte title = 0;
            if (!byte.TryParse(_stitle, out title))
                return false;

            this.Fame = fame;

            // Gets the tier that the new fame belongs to, using GlobalData's lookup.
            int iCurLevel = PublicHolder.Instance.GlobalData.GetLevelByFame(fame);

            // The title is applied only when the tier stays the same. When the tier rises, the
            // title is left alone and mCurrentLevelIndex is not advanced here. A lower tier only
            // updates fame.
            if (this.mCurrentLevelIndex == iCurLevel)
                this.Title = (TitleName)title;
            else if (this.mCurrentLevelIndex < iCurLevel)
            {
                //提示称号体系升阶
                PublicHolder.Instance.GlobalData.CheckIfNeedReadSystemActivity(ActivityType.LevelUp, (iCurLevel - this.mCurrentLevelIndex));
            }    

            // Returns true when progress grew within an unchanged tier, for example from 40 to 70,
            // or when the fame points to a higher tier. Progress that shrinks within the same tier
            // returns false.
            return ((this.mPreLevelFameLeft < this.mLevelFameLeft) && (this.mCurrentLevelIndex == iCurLevel)) || (this.mCurrentLevelIndex < iCurLevel) ;
        }

        public bool CheckIfHasLevelUp()
        {
            //失败：mCurrentLevel == mLevelCount 成功：mCurrentLevel == mLevelCount - 1
            if (mCurrentLevelIndex >= mLevelCount)
                return false;
            // Progress is clamped to the gap, so equality means the tier is full. With thresholds
            // [0, 100, 300], tier 2 and fame 300, progress is min(200, 200), which returns true.
            // At tier mLevelCount - 1 both values are 1, so this check returns true.
            return mLevelFameLeft >= mFameGapBetween2Level;
        }

        public void LevelUp()
        {
            // Advances one tier, then clamps to the tier that the current fame supports. For
            // example, going from 2 to 3 when GetLevelByFame gives 2 leaves the index at 2.
            mCurrentLevelIndex += 1;

            byte correctIndex = PublicHolder.Instance.GlobalData.GetLevelByFame(this.Fame);
            mCurrentLevelIndex = (byte)Mathf.Clamp(mCurrentLevelIndex, 0, correctIndex);

            // Below the top tier, progress is recomputed, which also raises the change event. At
            // the top tier only the event is raised.
            if (mCurrentLevelIndex < mLevelCount)
                AdjustGapAndLeft();
            else
            {
                if (PublicHolder.Instance.GlobalData.OnTitleLevelChange != null)
                    PublicHolder.Instance.GlobalData.OnTitleLevelChange();
            }
        }

        /// <summary>
        /// Saves the current progress into the Pre fields before recomputing it. The Pre fields
        /// therefore always describe the state just before this call.
        /// </summary>
        private void AdjustGapAndLeft(bool isSyncFameAndLevel = false)
        {
            //提前声明什么是正确的
            mPreLevelFameLeft = mLevelFameLeft;
            mPreFameGapBetween2Level = mFameGapBetween2Level;

            // Tier mLevelCount - 1 and above have no next threshold to measure against, so gap and
            // progress are both set to 1, which reads as full.
            if (mCurrentLevelIndex >= mLevelCount - 1)
            {
                mFameGapBetween2Level = 1;
                mLevelFameLeft = 1;
            }
            else
            {
                // The gap is the distance between the tier's lower and upper thresholds. Progress
                // is fame minus the lower threshold, clamped to that gap. With thresholds [0, 100,
                // 300], tier 2 and fame 150, the gap is 200 and progress is 50.
                mFameGapBetween2Level = PublicHolder.Instance.GlobalData.listOfLevelWithFame[mCurrentLevelIndex] - PublicHolder.Instance.GlobalData.listOfLevelWithFame[mCurrentLevelIndex - 1];
                mLevelFameLeft = (uint)Mathf.Clamp(this.Fame - PublicHolder.Instance.GlobalData.listOfLevelWithFame[mCurrentLevelIndex - 1], 0, mFameGapBetween2Level);
            }

            // Sync mode discards the saved snapshot, so the old and new progress are equal.
            // Loading or covering state uses this so no spurious change is reported.
            if (isSyncFameAndLevel)
            {
                mPreLevelFameLeft = mLevelFameLeft;
                mPreFameGapBetween2Level = mFameGapBetween2Level;
            }

            // Raised on every recalculation, which includes every write to Fame.
            if (PublicHolder.Instance.GlobalData.OnTitleLevelChange != null)
                PublicHolder.Instance.GlobalData.OnTitleLevelChange();
        }

        public byte GetNextTitleLevelBound()
        {
            // Looks up the tier needed to unlock the next title, using the current title as the
            // index into unlockTitleLevel.
            byte bNextLv = PublicHolder.Instance.GlobalData.unlockTitleLevel[(int)Title];
            return bNextLv;
        }

        public bool HasTitleExam()
        {
            // Only these four titles can have an exam, and the exam is available once the current
            // tier has reached the unlock bound.
            if(Title==TitleName.RenSheng
                ||Title==TitleName.XiaRen
                ||Title==TitleName.ZhongRenZhen
                ||Title==TitleName.ShangeRenZhen
                )
                    if (mCurrentLevelIndex >= GetNextTitleLevelBound())
                        return true;

            return false;
        }

        public void UnlockTitleExam()
        {
            // Maps each exam-capable title to the tutorial for the next rank's exam. Any other
            // title does nothing.
            switch (Title)
            {
                case TitleName.RenSheng:
                    PublicHolder.Instance.GlobalData.Tutorial.CheckIfNewTeaching(TutorialKind.XiaRenExam);
                    break;
                case TitleName.XiaRen:
                    PublicHolder.Instance.GlobalData.Tutorial.CheckIfNewTeaching(TutorialKind.ZhongRenExam);
                    break;
                case TitleName.ZhongRenZhen:
                    PublicHolder.Instance.GlobalData.Tutorial.CheckIfNewTeaching(TutorialKind.ShangRenExam);
                    break;
                case TitleName.ShangeRenZhen:
                    PublicHolder.Instance.GlobalData.Tutorial.CheckIfNewTeaching(TutorialKind.KuangRenExam);
                    break;
            }
        }

        public string GetCurrentTitleDes()
        {
            return PublicHolder.Instance.GlobalData.strTitleName[(int)Title];
        }

        /// <summary>
        /// Uses the name of the title after the current one. Passing false drops the exam suffix.
        /// </summary>
        public string GetTitleExamName(bool isAddExam = true)
        {
            if (isAddExam)
                return PublicHolder.Instance.GlobalData.strTitleName[(int)Title + 1] + "考试";
            else
                return PublicHolder.Instance.GlobalData.strTitleName[(int)Title + 1];
        }

        public string GetLevelUnlockExamDes()
        {
            return GetTitleExamName() + " 已解锁 !";
        }

        public string GetTitleExamSuccessDes()
        {
            return "恭喜你成功通过[ " + GetTitleExamName(false) + " ]考试";
        }

        public string GetTitleExamFailDes()
        {
            return "你未能通过[" + GetTitleExamName(false) + " ]考试";
        }


        /// <summary>
        /// Reads the title from the global Title instance, not from this one. The offset is +20 at
        /// ZhongRen or higher and +10 at XiaRen or higher. For example, tier 3 under XiaRen gives 3
        /// - 1 + 10 = 12.
        /// </summary>
        public byte GetLevelAdd()    //获得比当前层级高出多少个阶段，下忍和中忍比中忍下忍都会相差10阶段
        {          
            if (PublicHolder.Instance.GlobalData.Title.Title >= TitleName.ZhongRen)
                return (byte)(CurrentLevelIndex - 1 + 20);
            else if (PublicHolder.Instance.GlobalData.Title.Title >= TitleName.XiaRen)
                return (byte)(CurrentLevelIndex - 1 + 10);
            else
                return (byte)(CurrentLevelIndex - 1); 
        }

        public string GetNextTitleDesAndLevel()
        {
            // Returns an empty string at the last title.
            if (IsMaxTitle)
                return string.Empty;

            // If Title + 1 would run past the name table, the current title's name is used
            // instead.
            string title = PublicHolder.Instance.GlobalData.strTitleName[(int)Title + 1 >= PublicHolder.Instance.GlobalData.strTitleName.Length ? (int)Title : (int)Title + 1];

            string lv = GetNextTitleLevelBound().ToString();

            return "下一称号：" + title + "       需要忍阶：" + lv + " 阶";
        }
    }

    /// <summary>
    /// Immutable pair of a bonus kind and its amount.
    /// </summary>
    public class MissionBonus
    {
        private MissionBonusName name;
        private uint iAmount;

        public MissionBonus(MissionBonusName _name, uint _iAmount)
        {
            this.name = _name;
            this.iAmount = _iAmount;
        }

        public MissionBonusName Name
        {
            get{ return name; }
        }

        public uint Amount
        {
            get{ return iAmount; }
        }
    }

    /// <summary>
    /// Read-only mission record holding a fixed list of three bonuses.
    /// </summary>
    public class MissionUnit
    {
        private uint iMissionID;
        private MissionLevels level;
        private uint iDifficulty;               //度
        private uint iTotalFinish;
        private uint iBonusFame;                //经验的加成
        private MissionBonus[] bonus;

        public MissionUnit(uint _id, MissionLevels _level, uint _difficulty, uint _totalFinish, uint _bonusFame,
                           MissionBonus _bonus1, MissionBonus _bonus2, MissionBonus _bonus3)
        {
            this.iMissionID = _id;
            this.level = _level;
            this.iDifficulty = _difficulty;
            this.iTotalFinish = _totalFinish;
            this.iBonusFame = _bonusFame;

            // There are always exactly three slots, filled in argument order.
            bonus = new MissionBonus[3];
            bonus[0] = _bonus1;
            bonus[1] = _bonus2;
            bonus[2] = _bonus3;
        }

        public uint MissionID
        {
            get{ return iMissionID; }
        }

        public MissionLevels Level
        {
            get{ return level; }
        }

        public uint Difficulty
        {
            get { return iDifficulty; }
        }

        public uint TotalFinish
        {
            get { return iTotalFinish; }
        }

        public uint BonusFame
        {
            get{ return iBonusFame; }
        }

        public MissionBonusName GetBonusName(int i)
        {
            // An index outside 0..2 returns RenBi instead of throwing.
            if (i < 0 || i >= bonus.Length) 
                return MissionBonusName.RenBi;
            return bonus[i].Name;
        }

        public uint GetBonusAmount(int i)
        {
            // An index outside 0..2 returns an amount of 0.
            if (i < 0 || i >= bonus.Length) 
                return 0;

            return bonus[i].Amount;
        }
    }

    //*********************月卡状态*********************//
    public class MonthlyCard
    {
        public bool isGetMonthlyCard;   //获取月卡信息

        private int mDays; //天数
        private int mJades; //今天清月卡的玉
        /// <summary>
        /// A string that fails to parse becomes 0. Both the constructor and ResetMonthCard set
        /// isGetMonthlyCard to true.
        /// </summary>
        public MonthlyCard(string _days, string _Jades)
        {
            if (!int.TryParse(_days, out mDays))
                mDays = 0;
            if (!int.TryParse(_Jades, out mJades))
                mJades = 0;
            isGetMonthlyCard = true;
        }

        public int iMonthlyDays
        {
            get { return mDays; }
        }

        public int iMonthlyJades
        {
            get { return mJades; }
        }

        public void ResetMonthCard(string _days, string _Jades)
        {
            if (!int.TryParse(_days, out mDays))
                mDays = 0;
            if (!int.TryParse(_Jades, out mJades))
                mJades = 0;
            isGetMonthlyCard = true;
        }

        /// <summary>
        /// 0代表未获得月卡，1代表可以收取,2代表当日已收取//
        /// </summary>
        /// <returns></returns>
        public int GetMonlyCardState()
        {
            // Days and jades both at 0 give 0. Any jades give 1, for example days 0 and jades 5.
            // Days with no jades give 2, for example days 10 and jades 0.
            if (iMonthlyDays == 0 && iMonthlyJades == 0)
            {
                return 0;
            }
            if (iMonthlyJades > 0)
            {
                return 1;
            }
            return 2;
        }
    }

    //************************************************活动系统**********************************
    public class ActivitySortByDate : IComparer<ActivityUnit>
    {
        /// <summary>
        /// Orders activities with monthly-card units first, then by higher RewardStatus, then
        /// gift-code holders first when the status is 2 or below, then by higher ShowPriority, then
        /// by higher ActivityId. The left operand is checked first, and a null on either side
        /// compares as equal.
        /// </summary>
        public int Compare(ActivityUnit _left, ActivityUnit _right)
        {
            if (_left == null || _right == null)
                return 0;

            if (_left.IsMonthlyCard)
                return -1;

            if (_right.IsMonthlyCard)
                return 1;

            if (_left.RewardStatus == _right.RewardStatus)
            {
                // The gift-code rule applies only when both units have the same status and that
                // status is 2 or lower. For status 3 or higher, ordering falls through to
                // priority.
                if (_left.RewardStatus <= 2 && !_left.HasGiftCode.Equals(_right.HasGiftCode))
                    return _left.HasGiftCode ? -1 : 1;
                else
                {
                    if (_left.ShowPriority == _right.ShowPriority)
                    {
                        // Negating the comparison sorts by descending id, so id 20 comes before id
                        // 7.
                        return -_left.ActivityId.CompareTo(_right.ActivityId);
                    }
                    else
                        return -_left.ShowPriority.CompareTo(_right.ShowPriority);
                }
            }

            // Negating the comparison puts the higher status first, so status 3 comes before
            // status 1.
            return -_left.RewardStatus.CompareTo(_right.RewardStatus);
        }
    }

    /// <summary>
    /// Owns the activity list. Units are added through AddNewActivityUnit and read through
    /// ListOfActivity, which sorts the list before returning it.
    /// </summary>
    public class ActivitySystem
    {
        private List<ActivityUnit> mListOfActivity;

        public ActivitySystem()
        {
            if (mListOfActivity == null)
                mListOfActivity = new List<ActivityUnit>();
        }

        public List<ActivityUnit> ListOfActivity
        {
            get
            {
                // Sorts and re-indexes on every read. The live list is returned, so any change the
                // caller makes alters the stored list.
                Sort();

                return mListOfActivity;
            }
        }

        public void AddNewActivityUnit(string _activityid,
                                        string _endValid,
                                        string _msgTitle,
                                        string _msgContent,
                                        string _giftLooking,
                                        string _type,
                                        string _totalAmount,
                                        string _currentAmount,
                                        string _rewardStatus,
                                        string _isShowOnPanel,
                                        string _showPriority,
                                        string _hasGift,
                                        bool isMonthlyCard = false)
        {
            // A value of isShowOnPanel that fails to parse counts as 0. Any positive value adds
            // the unit unconditionally. Ids are not checked, so each call adds a new unit even if
            // the id repeats.
            int isCanShow = 0;

            if (!int.TryParse(_isShowOnPanel, out isCanShow))
                isCanShow = 0;

            if (isCanShow > 0)
            {
                ActivityUnit act = new ActivityUnit();

                act.ResetActivityUnit(_activityid,
                                      _endValid,
                                      _msgTitle,
                                      _msgContent,
                                      _giftLooking,
                                      _type,
                                      _totalAmount,
                                      _currentAmount,
                                      _rewardStatus,
                                      _showPriority,
                                      _hasGift, isMonthlyCard);
                mListOfActivity.Add(act);

                //一定要注意isCanShow一定要大于0
            }
            else
            {
                //1.非展示面板一定是需要领取其奖励的任务
                //2.没有展示值的需要展示已经奖励可领取的值

                int reward = 0;
                // The remaining fields are parsed here only to test whether a hidden unit should
                // still be listed.
                if (!int.TryParse(_rewardStatus, out reward))
                    reward = 0;

                int curAmount = 0;
                if (!int.TryParse(_currentAmount, out curAmount))
                    curAmount = 0;

                int totalAmount = 0;
                if (!int.TryParse(_totalAmount, out totalAmount))
                    totalAmount = 0;

                // A hidden unit is listed only when the value is exactly 0, the reward status is 3
                // and the target is met. For example, show "0", reward "3", current "5" and total
                // "5" is added, while a reward of "2" is dropped. A negative show value is never
                // added.
                if (isCanShow == 0 && reward == 3 && curAmount >= totalAmount)
                {
                    ActivityUnit act = new ActivityUnit();

                    act.ResetActivityUnit(_activityid,
                                          _endValid,
                                          _msgTitle,
                                          _msgContent,
                                          _giftLooking,
                                          _type,
                                          _totalAmount,
                                          _currentAmount,
                                          _rewardStatus,
                                          _showPriority,
                                          _hasGift, isMonthlyCard);
                    mListOfActivity.Add(act);
                }

            }
        }

        /// <summary>
        /// Always returns 0.
        /// </summary>
        public int GetCoinAdd()
        {
            return 0;
        }

        public void Clear()
        {
            mListOfActivity.Clear();
        }

        //加工
        private void Sort()
        {
            // Reassigns Idx after sorting so each unit's Idx matches its position in the list.
            mListOfActivity.Sort(new ActivitySortByDate());

            for (int i = 0; i < mListOfActivity.Count; i++)
            {
                mListOfActivity[i].Idx = i;
            }
        }

        public void RemoveActivityUnit(int _idx)
        {
            // Out-of-range indices are ignored. The index is a position in the list as last
            // sorted. Units after a removed one keep their old Idx until ListOfActivity is read
            // again.
            if (_idx < 0 || _idx >= mListOfActivity.Count)
                return;

            mListOfActivity.RemoveAt(_idx);
        }
    }

    //********************************************************小活动单元*****************************
    public class ActivityUnit
    {
        /// <summary>
        /// Set by ActivitySystem when it sorts, and equal to the unit's position in the list after
        /// that sort.
        /// </summary>
        int idx;

        //以下值没有通过拷贝程序拷贝到PublicHolder中，因而初始化的时候，只能一位的传入构造函数中，以便获得数据
        //下述的值是出现在短时间活动中的值的类型（活动进度一定是正值）
        uint mActivityId;                                                            //活动ID
        DateTime mEndValid;                                                         //活动生效时间
        string mActivityTitle;                                                       //活动消息标题
        string mActivityContent;                                                     //活动消息内容
        int mGiftLooking;                                                            //活动标签图片,控制第几个礼物是打开状态
        ActivityType mType;                                                          //活动类型
        uint mTotalAmount;                                                           //活动总任务额
        uint mCurrentAmount;                                                         //活动当玩家执行了游戏时，curamount自动变化   acituty会加上signdailyamount            
        byte mRewardStatus;                                                          //活动奖励状态,同login1
        byte mShowPriority;                                                          //显示优先级: 当处于同一状态是会以ID为主在进行排序，一般用于传奇系统
        bool mHasGiftCode;                                                           //是否有礼包码，不能领取礼物了，变成白色,这是奖励发放之后
        bool mIsMonthlyCard;                                                         //是否是月卡领取面板专属奖励

        public int Idx
        {
            get { return idx; }
            set { idx = value; }
        }

        public uint ActivityId
        {
            get { return mActivityId; }
        }

        public DateTime EndValid
        {
            get { return mEndValid; }
        }

        public string ActivityTitle
        {
            get { return mActivityTitle; }
        }

        public string ActivityContent
        {
            get { return mActivityContent; }
        }

        public int GiftLooking
        {
            get { return mGiftLooking; }
            set { mGiftLooking = value; }
        }

        public ActivityType Type
        {
            get { return mType; }
        }

        public uint TotalAmount
        {
            get { return mTotalAmount; }
        }

        public uint CurrentAmount
        {
            get { return mCurrentAmount; }
        }

        public byte RewardStatus
        {
            get { return mRewardStatus; }
        }

        public byte ShowPriority
        {
            get { return mShowPriority; }
        }

        public bool HasGiftCode
        {
            get { return mHasGiftCode; }
        }

        public bool IsMonthlyCard
        {
            get { return mIsMonthlyCard; }
        }

        public void ResetActivityUnit(string _activityid,
                                      string _endValid,
                                      string _msgTitle,
                                      string _msgContent,
                                      string _giftLooking,
                                      string _type,
                                      string _totalAmount,
                                      string _currentAmount,
                                      string _rewardStatus,
                                      string _showPriority,
                                      string _hasGift,
                                      bool _isMonthlyCard = false)
        {
            // Every field is parsed with a fallback, so malformed server text becomes 0, an empty
            // value or the default date.
            uint activityid = 0;
            if (!uint.TryParse(_activityid, out activityid))
                activityid = 0;

            mActivityId = activityid;

            DateTime endValid;
            // Parsed using the current culture's date rules. On failure the value is
            // default(DateTime).
            if (!DateTime.TryParse(_endValid, out endValid))
                endValid = default(DateTime);

            mEndValid = endValid;

            mActivityTitle = _msgTitle;

            mActivityContent = _msgContent;

            int giftLooking = 0;
            if (!int.TryParse(_giftLooking, out giftLooking))
                giftLooking = 0;

            mGiftLooking = giftLooking;

            uint totalAmount = 0;
            if (!uint.TryParse(_totalAmount, out totalAmount))
                totalAmount = 0;

            mTotalAmount = totalAmount;

            uint currentAmount = 0;
            if (!uint.TryParse(_currentAmount, out currentAmount))
                currentAmount = 0;

            mCurrentAmount = currentAmount;        //不在其中累加

            byte reawrdStatus = 0;
            if (!byte.TryParse(_rewardStatus, out reawrdStatus))
                reawrdStatus = 0;

            mRewardStatus = reawrdStatus;

            int type = 0;
            if (!int.TryParse(_type, out type))
                type = 0;

            // Type codes outside 0..10 become type 0 before the cast to the enum.
            if (type > 10 || type < 0)
                type = 0;

            mType = (ActivityType)type;

            byte showPriority = 0;
            if (!byte.TryParse(_showPriority, out showPriority))
                showPriority = 0;

            mShowPriority = showPriority;

            // Only "1", ignoring surrounding whitespace, counts as true. For example, " 1 " is
            // true and "true" is false.
            mHasGiftCode = _hasGift.Trim().Equals("1");

            mIsMonthlyCard = _isMonthlyCard;
        }
    }


    //***********************************************一周多活动进行状态数据封装***********************************
    public partial class DailyUnit
    {
        //DMState.WaitForEmergency.这个是由通过网络进行通讯的结果，如果当自己本身的时间出现错乱可能出现问题
        DMState state;                  //DMState.WaitForNormal,DMState.NormalReward,DMState.WaitForEmergency,DMState.EmergencyReward,         
        /// <summary>
        /// Compared with maxDailyNum by CheckIfFinishDailyMission.
        /// </summary>
        byte mMissionIndex;             //每日任务的次数index
        DMType type;                    //DMType.Coin,DMType.Disatance,DMType.Score,DMType.SkillBall,DMType.RideDragon ...
        byte mEmergencyRewardType;      //紧急任务的奖励类型，0成就点 1经验 2称号 3金币 4勇者徽章
        uint target;                    //每日任务的目标

        uint mcurrentAmount;			//每日小任务的进度-特殊任务不能进行累计计算
        bool hasEmergency;              //DMState.WaitForEmergency
        bool misEmergency;              //DMState.EmergencyReward
        DateTime endEmergencyTime;      //紧急时间截止时间
        /// <summary>
        /// Starts at 5 in the constructor and is replaced by the server's task amount.
        /// </summary>
        byte maxDailyNum;               //每周每日任务次数
        //初始化时设定，在更新最新的服务器数据时要将其恢复，否则，遍历的次数很可能会出现数据超标

        //***************CSPVEDRankListTM这次要添加的新成员*****************//
        bool mHasCompleteMission;       //任务是否完成(包括了领取和领取之后的任务)
        /// <summary>
        /// Filled from the server's fame field.
        /// </summary>
        byte mFameOfMission;            //可以获得的声望值
        byte mRewardType;               //奖励类型 0金币 1忍币 2勇者勋章
        uint mRewardNum;                //奖励数量

        public DailyUnit()
        {
            // Default limit used until ResetMissionDataFromServer provides the real count.
            maxDailyNum = 5;
        }

        public DMState State
        {
            get { return state; }
            set { state = value; }
        }

        public byte MissionIndex
        {
            get { return mMissionIndex; }
            set { mMissionIndex = value; }
        }

        public DMType Type
        {
            get { return type; }
            set { type = value; }
        }

        public byte EmergencyRewardType
        {
            get { return mEmergencyRewardType; }
        }

        public uint Target
        {
            get { return target; }
            set { target = value; }
        }

        public uint CurrentAmount
        {
            get { return mcurrentAmount; }
            set { mcurrentAmount = value; }
        }


        public bool HasEmergency
        {
            get { return hasEmergency; }
            set { hasEmergency = value; }
        }

        public bool IsEmergency
        {
            get { return misEmergency; }
            set { misEmergency = value; }
        }

        public byte MaxDailyNum
        {
            get { return maxDailyNum; }
        }

        public bool HasCompleteMission
        {
            get { return mHasCompleteMission; }
            set { mHasCompleteMission = value; }
        }

        public byte FameOfMission
        {
            get { return mFameOfMission; }
            set { mFameOfMission = value; }
        }

        public byte RewardType
        {
            get { return mRewardType; }
            set { mRewardType = value; }
        }

        public uint RewardNum
        {
            get { return mRewardNum; }
            set { mRewardNum = value; }
        }

        //***************CSPVEDRankListTM这次要添加的新成员*****************//
        public void ResetDailyMissionType(string _type)
        {
            // A string that fails to parse becomes type 0. The value is then clamped into the
            // range of defined kinds, so with 12 kinds, "40" becomes 11.
            byte taskType = 0;
            if (!byte.TryParse(_type, out taskType))
                taskType = 0;

            //为什么要进一步的做校验：因为要从整型数值映射到枚举值
            taskType = (byte)Mathf.Clamp(taskType, 0, PublicHolder.Instance.GlobalData.DMTypeKind - 1);
            type = (DMType)taskType;
        }

        public void AddCurAmount(DMType _dt, uint _amount)
        {
            // Adds to the shared per-type accumulator in GlobalData rather than to this unit.
            // UpdateCurrent later reads that accumulator into the unit's own progress.
            PublicHolder.Instance.GlobalData.SingleDailyAmout[(int)_dt] += _amount;
        }

        /// <summary>
        /// 检查每日任务是否做完
        /// </summary>
        /// <returns></returns>
        public bool CheckIfFinishDailyMission()
        {
            // The mission set is finished once the index reaches the limit. For example, with a
            // limit of 5, an index of 5 counts as finished.
            if (mMissionIndex >= maxDailyNum)
                return true;
            return false;
        }

        public void UpdateCurrent()
        {
            // Reads the accumulator for this unit's type. A value of 0 leaves progress unchanged.
            // The accumulator is not cleared here, so each call for a normal mission adds its
            // whole current value again.
            uint singleAmt = PublicHolder.Instance.GlobalData.SingleDailyAmout[(int)type];
            if (singleAmt > 0)
            {
                if (!misEmergency)
                {
                    mcurrentAmount += singleAmt;        //如果是每日任务需要叠加所有的任务进度

                }
                else
                {
                    // An emergency mission is judged on one run, so its progress is replaced
                    // rather than added to.
                    mcurrentAmount = singleAmt;         //如果是紧急任务不需要叠加所有的任务进度  
                }
            }
        }

        public bool CheckIfCompleteCurrentMission()
        {
            // A normal mission compares its stored progress with the target. An emergency mission
            // instead reads the live run values on CSNinja.singleNinja.
            if (!IsEmergency)
            {
                if (mcurrentAmount >= target)
                {
                    return true;
                }
                return false;
            }
            else
            {
                if (type == DMType.Score)
                {
                    // For an emergency Score mission, the run's total score is compared with the
                    // target.
                    int iPerTotal = (int)CSNinja.singleNinja.Score_Total;

                    if (iPerTotal >= target)
                    {
                        return true;
                    }
                        return false;
                }
                else
                {
                    // An emergency mission of any type other than Score is judged by the run's
                    // distance.
                    if (CSNinja.singleNinja.flDistance >= target)
                    {
                        return true;
                    }
                    return false;
                }
            }
        }

        public void ResetMissionDataFromServer(string _taskId, string _taskAmount, string _taskType, string _currentAmount, string _targetAmount, string _taskStatus, string _emergencyTime, string _fame, string _RewardType, string _RewardNum, string _AcceptStatus)
        {
            // Rebuilds the unit entirely from server strings. The task id falls back to 1, unlike
            // the other fields, which fall back to 0.
            byte taskId = 0;
            if (!byte.TryParse(_taskId, out taskId))
                taskId = 1;

            mMissionIndex = taskId;

            byte taskAmount = 0;
            if (!byte.TryParse(_taskAmount, out taskAmount))
                taskAmount = 0;

            // Replaces the default limit of 5 with the server's count, which can be 0.
            maxDailyNum = taskAmount;

            byte taskType = 0;
            if (!byte.TryParse(_taskType, out taskType))
                taskType = 0;

            // The cast is not clamped here, unlike ResetDailyMissionType.
            type = (DMType)taskType;

            uint currentAmount = 0;
            if (!uint.TryParse(_currentAmount, out currentAmount))
                currentAmount = 0;

            mcurrentAmount = currentAmount;

            uint targetAmount = 0;
            if (!uint.TryParse(_targetAmount, out targetAmount))
                targetAmount = 0;

            target = targetAmount;
            byte taskStatus = 0;
            if (!byte.TryParse(_taskStatus, out taskStatus))
                taskStatus = 0;

            // Status 1 marks an emergency mission, any status above 1 sets hasEmergency, and
            // status 3 also marks the mission complete. For example, status 2 sets hasEmergency
            // only.
            misEmergency = (taskStatus == 1);
            hasEmergency = (taskStatus > 1);
            mHasCompleteMission = (taskStatus == 3);

            int emergencyTime = 0;
            // When the time fails to parse, -1 is used, so the end time falls one second before
            // now.
            if (!int.TryParse(_emergencyTime, out emergencyTime))
                emergencyTime = -1;

            // The deadline is measured from the local clock at the moment of parsing.
            endEmergencyTime = DateTime.Now.AddSeconds(emergencyTime);

            byte fame = 0;
            if (!byte.TryParse(_fame, out fame))
                fame = 0;

            mFameOfMission = fame;

            byte typeCode = 0;
            if (!byte.TryParse(_RewardType, out typeCode))
                typeCode = 0;

            // Reward type 4 is remapped to type 0.
            if (typeCode == 4)
                typeCode = 0;

            mRewardType = typeCode;
            uint reawrdNumber;
            if (!uint.TryParse(_RewardNum, out reawrdNumber))
                reawrdNumber = 0;

            mRewardNum = reawrdNumber;

            // The target already met gives NormalReward, otherwise the mission is in progress. A
            // target of 0 with progress 0 counts as met.
            if (CurrentAmount >= target)
                state = DMState.NormalReward;
            else
                state = DMState.OnProgress;
            // A completed mission overrides either state with Nothing.
            if (mHasCompleteMission)
                state = DMState.Nothing;
        }

        public string GetMissionDescribe()
        {
            // Distance and Score missions say "in a single run" when they are emergencies and
            // "cumulative" otherwise. Every other type is always cumulative, and an unknown type
            // gives an empty string.
            switch (type)
            {
                case DMType.Distance:
                    {
                        if (!misEmergency)
                            return "从现在起，累计跑" + target.ToString() + " m";
                        else
                            return "单局游戏中跑" + target.ToString() + " m";
                    }
                case DMType.Score:
                    {
                        if (!misEmergency)
                            return "从现在起，累计获得 " + target.ToString() + " 分";
                        else
                            return "单局游戏中获得 " + target.ToString() + " 分";
                    }
                case DMType.Enemy:
                    return "从现在起，累计用忍术杀死  " + target.ToString() + " 个怪物";
                case DMType.Friend:
                    return "从现在起，累计砍杀 " + target.ToString() + " 名忍者";
                case DMType.Coin:
                    return "从现在起，累计获得 " + target.ToString() + " 忍币";
                case DMType.SkillBall:
                    return "从现在起，累计吃到  " + target.ToString() + " 个道具球";
                case DMType.RideDragonCount:
                    return "从现在起，累计进入飞龙模式 " + target.ToString() + " 次";
                case DMType.UseContinueCount:
                    return "从现在起，累计使用角色接力  " + target.ToString() + " 次";
                case DMType.DeathTime:
                    return "从现在起，累计进行 " + target.ToString() + " 局游戏";
                case DMType.RollingTime:
                    return "从现在起，累计进行  " + target.ToString() + " 次翻滚";
                case DMType.KillBatCount:
                    return "从现在起，累计用忍术杀死  " + target.ToString() + " 只蝙蝠";
                case DMType.UseToiletPaper:
                    return "从现在起，累计使用  " + target.ToString() + " 次替身卷轴";
                default:
                    return string.Empty;
            }
        }
    }
}
