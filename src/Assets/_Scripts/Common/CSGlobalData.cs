/*
 * Keeps client-side state for messages, district rankings and daily rewards, as classes nested in
 * the global data behaviour. MessageSystem sorts incoming message units into lists by type through
 * AddMsgUnit. PostDeal then resolves activity reward entries. ReRankAllUnit rewrites each unit's
 * idx to its list position and raises the broadcast flag when the broadcast list differs from the
 * snapshot that Clear or ClearAsWish took. DomainSystem keeps four district ranking lists, filled
 * by AddOrReplace and ordered by SortAndRank, plus a country ranking whose top entry
 * SortCountryRank moves into No1Player. Many members read shared state through
 * PublicHolder.Instance.GlobalData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class CSGlobalData : MonoBehaviour
{
    public partial class MessageSystem
    {
        /// <summary>
        /// These properties return the live lists, not copies, so a caller that adds or removes
        /// through them changes the same state that Count, GetUnit, ExeMsg and ReRankAllUnit read.
        /// </summary>
        public List<MsgUnit> ListOfFanTuan { get { return mListOfFanTuan; } }
        public List<MsgUnit> ListOfContinueInfo { get { return mListOfContinueInfo; } }
        public List<MsgUnit> ListOfFriendInfo { get { return mListOfFriendInfo; } }
        public List<MsgUnit> ListOfSystem { get { return mListOfSystem; } }
        public List<MsgUnit> ListOfActivity { get { return mListOfActivity; } }
        public List<MsgUnit> ListOfBroadCast { get { return mListOfBroadCast; } }

        /// <summary>
        /// Searches only the system list, because AdBoard is not one of the types AddMsgUnit routes
        /// elsewhere, so such units land in its default branch.
        /// </summary>
        public bool isHaveAdBoard()
        {
            if( mListOfSystem.Count > 0 )
            {
                return ( mListOfSystem.Find( obj => obj.MsgType == MsgType.AdBoard ) != null );
            }
            return false;
        }

        /// <summary>
        /// Sums the fan tuan, continue, friend and system lists. The broadcast and activity lists
        /// are left out. When the system list holds an AdBoard unit, one is subtracted so that
        /// entry is not counted. Example: 2 + 1 + 0 + 3 with an AdBoard present gives 5.
        /// </summary>
        public int Count
        {
            get
            {
                if( isHaveAdBoard() )
                {
                    return mListOfFanTuan.Count + mListOfContinueInfo.Count + mListOfFriendInfo.Count + mListOfSystem.Count - 1;
                }
                return mListOfFanTuan.Count + mListOfContinueInfo.Count + mListOfFriendInfo.Count + mListOfSystem.Count;
            }
        }

        /// <summary>
        /// ReRankAllUnit sets this to true and this class never sets it back to false, so whoever
        /// consumes the flag has to reset it through this setter.
        /// </summary>
        public bool IsBroadCast { get { return mIsBroadCast; } set { mIsBroadCast = value; } }

        //1 : fanTuan 
        //2 : continueInfo 
        //3 : frindInfo 
        //4 : system
        public MsgUnit GetUnit(int _type, int _idx)
        {
            // Type codes 1 to 4 pick the list as in the comment above. Any other type, or an index
            // outside 0..Count-1, returns null instead of throwing, so callers must check for
            // null.
            switch (_type)
            {
                case 1:
                    {
                        if (_idx < 0 || _idx >= mListOfFanTuan.Count)
                            return null;
                        return mListOfFanTuan[_idx];
                    }
                case 2:
                    {
                        if (_idx < 0 || _idx >= mListOfContinueInfo.Count)
                            return null;
                        return mListOfContinueInfo[_idx];
                    }
                case 3:
                    {
                        if (_idx < 0 || _idx >= mListOfFriendInfo.Count)
                            return null;
                        return mListOfFriendInfo[_idx];
                    }
                case 4:
                    {
                        if (_idx < 0 || _idx >= mListOfSystem.Count)
                            return null;
                        return mListOfSystem[_idx];
                    }
                default:
                    return null;
            }
        }
        /// <summary>
        /// Routes a unit by its MsgType. Duplicates are not checked, so adding the same unit twice
        /// stores it twice. _mu must be non-null because its MsgType is read before anything else.
        /// </summary>
        public void AddMsgUnit(MsgUnit _mu)
        {
            switch (_mu.MsgType)
            {
                case MsgType.Energy:
                    {
                        mListOfFanTuan.Add(_mu);
                        break;
                    }
                case MsgType.ContinueBonus:
                    {
                        mListOfContinueInfo.Add(_mu);
                        break;
                    }
                case MsgType.AddFriendBonus:
                case MsgType.AddFriendConfirm:
                    {
                        mListOfFriendInfo.Add(_mu);
                        break;
                    }
                // Broadcast units go to their own list, which Count leaves out and ReRankAllUnit
                // compares against the snapshot.
                case MsgType.SystemBroadcast:
                    {
                        mListOfBroadCast.Add(_mu);
                        break;
                    }
                // SystemNotBroadcast units are dropped without being stored anywhere.
                case MsgType.SystemNotBroadcast:
                    {
                        break;
                    }
                // Every type not matched above, AdBoard and ActivityReward included, ends up in
                // the system list. Nothing in this method adds to the activity list.
                default:
                    {
                        mListOfSystem.Add(_mu);
                        break;
                    }
            }
        }

        /// <summary>
        /// Acts only for activity type 2. In that case it asks the client to execute a system
        /// activity for the local player id with the fixed arguments 0, 1 and false. _addAmount is
        /// not read, and any other type returns without doing anything.
        /// </summary>
        public void AddAmount( uint _activityType, uint _addAmount )
        {
            if(_activityType == 2)
            {
                PublicHolder.Instance.GlobalData.client.ExecSystemActivity( PublicHolder.Instance.GlobalData.myId, 0, 1, false );
                return;
            }
        }


        /// <summary>
        /// Works in two passes. The first pass scans the activity list for pop-up activity units.
        /// The second pass tidies the system list and fills in reward text, so the activity list
        /// has to be loaded before this is called.
        /// </summary>
        public void PostDeal()
        {
            int upperBound = mListOfActivity.Count;
            for (int loop = 0; loop < upperBound; ++loop)
            {
                MsgUnit temporaryMsg = mListOfActivity[loop];
                if (temporaryMsg == null)
                {
                    continue;
                }

                if (temporaryMsg.MsgType == MsgType.ActivityNotPopUp || temporaryMsg.MsgType == MsgType.ActivityPopUp)
                {
                    if( temporaryMsg.Type == 1u )
                    {
                        PublicHolder.Instance.GlobalData.MsgSystem.AddAmount( 1u, 1u );
                    }
                }
            }

            // Walks backward so that RemoveAt only shifts entries that were already visited. A
            // forward loop with removal would skip the element that follows each removed one.
            for (int loop = mListOfSystem.Count - 1; loop >= 0; --loop)
            {
                MsgUnit _mu = mListOfSystem[loop];
                // Null entries are dropped here, which keeps later ReRankAllUnit calls from
                // reading idx on a null unit in this list.
                if (_mu == null)
                {
                    mListOfSystem.RemoveAt(loop);
                }
                else if (_mu.MsgType == MsgType.ActivityReward)
                {
                    // An ActivityReward unit's MsgContent holds an activity MsgId as text.
                    // Example: content "12" matches the activity unit with MsgId 12, and that
                    // unit's MsgContent replaces the "12". With no match, the reward entry is
                    // removed.
                    MsgUnit _found = mListOfActivity.Find(obj => obj.MsgId.ToString().Equals(_mu.MsgContent));
                    if (_found == null)
                        mListOfSystem.RemoveAt(loop);
                    else
                        _mu.MsgContent = _found.MsgContent;
                }
            }
        }

        /// <summary>
        /// Types 1 to 4 renumber one list and any other value renumbers all four, so idx always
        /// equals the unit's position. Example: after ExeMsg removes entry 1 of [a, b, c], c's idx
        /// goes from 2 to 1. The broadcast and activity lists are not renumbered.
        /// </summary>
        public void ReRankAllUnit( int _type = 0 )
        {
            switch( _type )
            {
                case 1:
                    {
                        for( int index = 0; index < mListOfFanTuan.Count; ++index )
                        {
                            mListOfFanTuan[index].idx = index;
                        }
                        break;
                    }
                case 2:
                    {
                        for( int index = 0; index < mListOfContinueInfo.Count; ++index )
                        {
                            mListOfContinueInfo[index].idx = index;
                        }
                        break;
                    }
                case 3:
                    {
                        for( int index = 0; index < mListOfFriendInfo.Count; ++index )
                        {
                            mListOfFriendInfo[index].idx = index;
                        }

                        break;
                    }
                case 4:
                    {
                        for( int index = 0; index < mListOfSystem.Count; ++index )
                        {
                            mListOfSystem[index].idx = index;
                        }
                        break;
                    }
                default:
                    {
                        for( int index = 0; index < mListOfFanTuan.Count; ++index )
                        {
                            mListOfFanTuan[index].idx = index;
                        }
                        for( int index = 0; index < mListOfContinueInfo.Count; ++index )
                        {
                            mListOfContinueInfo[index].idx = index;
                        }
                        for( int index = 0; index < mListOfFriendInfo.Count; ++index )
                        {
                            mListOfFriendInfo[index].idx = index;
                        }
                        for( int index = 0; index < mListOfSystem.Count; ++index )
                        {
							mListOfSystem[index].idx = index;
                        }
                        break;
                    }
            }

            // 推播的判斷是？
            // 1. 數量變了？
            if( mListOfPreBroadCast.Count != mListOfBroadCast.Count )
            {
                // A different count alone counts as a change, whatever the entries are.
                mIsBroadCast = true;
            }
            else // 2. 數量一樣，但是內容變了
            {
                // With equal counts, any current broadcast whose MsgId is missing from the
                // snapshot marks a change. The same ids in a different order do not. Example:
                // snapshot ids {5, 7} against current {7, 9} finds no 9 and sets the flag.
                for( int i = 0; i < mListOfBroadCast.Count; ++i )
                {
                    MsgUnit cmp = mListOfPreBroadCast.Find( obj => obj.MsgId == mListOfBroadCast[i].MsgId );

                    if( cmp == null )
                    {
                        mIsBroadCast = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The snapshot is taken before any clearing, so the next ReRankAllUnit compares against
        /// the broadcasts that were present before this call. The copy is a new list that holds the
        /// same unit references.
        /// </summary>
        public void Clear( int _type = 0 )
        {
            mListOfPreBroadCast = new List<MsgUnit>( mListOfBroadCast );

            // Type codes 1 to 4 match GetUnit and 5 selects the broadcast list. Any other value
            // clears all five of those lists, but the activity list survives every branch.
            switch( _type )
            {
                case 1:
                    {
                        mListOfFanTuan.Clear();
                        break;
                    }
                case 2:
                    {
                        mListOfContinueInfo.Clear();
                        break;
                    }
                case 3:
                    {
                        mListOfFriendInfo.Clear();
                        break;
                    }
                case 4:
                    {
                        mListOfSystem.Clear();
                        break;
                    }
                case 5:
                    {
                        mListOfBroadCast.Clear();
                        break;
                    }
                default:
                    {
                        mListOfFanTuan.Clear();
                        mListOfContinueInfo.Clear();
                        mListOfFriendInfo.Clear();
                        mListOfSystem.Clear();
                        mListOfBroadCast.Clear();
                        break;
                    }
            }
        }

        /// <summary>
        /// Takes the same broadcast snapshot as Clear, then filters every list, activity included.
        /// From each one it removes null entries and units of the two activity pop-up types and the
        /// two system broadcast types, and keeps everything else. After this the broadcast list
        /// holds no SystemBroadcast units, so the next ReRankAllUnit sees a change whenever the
        /// snapshot was non-empty.
        /// </summary>
        public void ClearAsWish( )
        {
            mListOfPreBroadCast = new List<MsgUnit>( mListOfBroadCast );

            mListOfFanTuan.RemoveAll
            (
                obj =>
                {
                    if( obj == null )
                        return true;
                    return (
                            obj.MsgType == MsgType.ActivityNotPopUp ||
                         obj.MsgType == MsgType.ActivityPopUp ||
                         obj.MsgType == MsgType.SystemBroadcast ||
                         obj.MsgType == MsgType.SystemNotBroadcast
                        );
                }
            );

            mListOfContinueInfo.RemoveAll
            (
                obj =>
                {
                    if( obj == null )
                        return true;
                    return (
                             obj.MsgType == MsgType.ActivityNotPopUp ||
                             obj.MsgType == MsgType.ActivityPopUp ||
                             obj.MsgType == MsgType.SystemBroadcast ||
                             obj.MsgType == MsgType.SystemNotBroadcast
                            );
                }

            );

            mListOfFriendInfo.RemoveAll
            (
                obj =>
                {
                    if( obj == null )
                        return true;
                    return (
                         obj.MsgType == MsgType.ActivityNotPopUp ||
                         obj.MsgType == MsgType.ActivityPopUp ||
                         obj.MsgType == MsgType.SystemBroadcast ||
                         obj.MsgType == MsgType.SystemNotBroadcast
                        );
                }
            );

            mListOfActivity.RemoveAll
            (
                obj =>
                {
                    if( obj == null )
                        return true;
                    return (
                      obj.MsgType == MsgType.ActivityNotPopUp ||
                      obj.MsgType == MsgType.ActivityPopUp ||
                      obj.MsgType == MsgType.SystemBroadcast ||
                      obj.MsgType == MsgType.SystemNotBroadcast
                     );
                }
            );

            mListOfSystem.RemoveAll
            (
                obj =>
                {
                    if( obj == null )
                        return true;
                    return (
                            obj.MsgType == MsgType.ActivityNotPopUp ||
                            obj.MsgType == MsgType.ActivityPopUp ||
                            obj.MsgType == MsgType.SystemBroadcast ||
                            obj.MsgType == MsgType.SystemNotBroadcast
                        );
                }
            );
            mListOfBroadCast.RemoveAll
            (
                obj =>
                {
                    if( obj == null )
                        return true;
                    return (
                            obj.MsgType == MsgType.ActivityNotPopUp ||
                            obj.MsgType == MsgType.ActivityPopUp ||
                            obj.MsgType == MsgType.SystemBroadcast ||
                            obj.MsgType == MsgType.SystemNotBroadcast
                        );
                }
            );
        }

        /// <summary>
        /// Returns at the first non-null Energy unit and skips null entries. An empty list gives
        /// false.
        /// </summary>
        public bool CheckContainEnergyUnit()
        {
            for (int loop = 0; loop < mListOfFanTuan.Count; ++loop)
            {
                MsgUnit temporaryMsg = mListOfFanTuan[loop];
                if (temporaryMsg != null)
                {
                    if (temporaryMsg.MsgType == MsgType.Energy)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same scan as the energy check, applied to the continue list and ContinueBonus units.
        /// </summary>
        public bool CheckContainContinueInfoUnit()
        {
            for( int loop = 0; loop < mListOfContinueInfo.Count; ++loop )
            {
                MsgUnit temporaryMsg = mListOfContinueInfo[loop];
                if( temporaryMsg != null )
                {
                    if( temporaryMsg.MsgType == MsgType.ContinueBonus )
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes Energy units and nulls, walking backward for the same reason as PostDeal. Unlike
        /// ExeMsg, it does not call ReRankAllUnit, so the remaining units keep their old idx until
        /// something renumbers them.
        /// </summary>
        public void RemoveAllEnergyUnit()
        {
            for (int loop = mListOfFanTuan.Count - 1; loop >= 0; --loop)
            {
                MsgUnit temporaryMsg = mListOfFanTuan[loop];
                if (temporaryMsg == null || temporaryMsg.MsgType == MsgType.Energy)
                {
                    mListOfFanTuan.RemoveAt(loop);
                }
            }
        }

        /// <summary>
        /// Backward removal of ContinueBonus units and nulls. The surviving units' idx values are
        /// left as they were.
        /// </summary>
        public void RemoveAllContinueUnit()
        {
            for (int loop = mListOfContinueInfo.Count - 1; loop >= 0; --loop)
            {
                MsgUnit temporaryMsg = mListOfContinueInfo[loop];
                if (temporaryMsg == null || temporaryMsg.MsgType == MsgType.ContinueBonus)
                {
                    mListOfContinueInfo.RemoveAt(loop);
                }
            }
        }

        /// <summary>
        /// Removes the unit at _idx from the list chosen by the GetUnit type codes and silently
        /// ignores indexes out of range.
        /// </summary>
        public void ExeMsg(int _type, int _idx)
        {
            switch (_type)
            {
                case 1:
                    {
                        if (!(_idx < 0 || _idx >= mListOfFanTuan.Count))
                        {
                            mListOfFanTuan.RemoveAt(_idx);
                        }
                        break;
                    }
                case 2:
                    {
                        if (!(_idx < 0 || _idx >= mListOfContinueInfo.Count))
                        {
                            mListOfContinueInfo.RemoveAt(_idx);
                        }
                        break;
                    }
                case 3:
                    {
                        if (!(_idx < 0 || _idx >= mListOfFriendInfo.Count))
                        {
                            mListOfFriendInfo.RemoveAt(_idx);
                        }
                        break;
                    }
                case 4:
                    {
                        if (!(_idx < 0 || _idx >= mListOfSystem.Count))
                        {
                            mListOfSystem.RemoveAt(_idx);
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // Renumbers so that idx again equals position. For a type outside 1..4 nothing is
            // removed, but ReRankAllUnit's default branch renumbers all four lists.
            ReRankAllUnit(_type);
        }

    }
    /// <summary>
    /// Holds no state and does nothing beyond an empty constructor.
    /// </summary>
    public class RankData
    {
        public RankData()
        {

        }
    }

    /// <summary>
    /// One player's entry in a ranking list. Set fills it from district data with Rank reset to 0,
    /// and SortAndRank later assigns Idx and Rank. SetBestPlayer fills it from country data and
    /// uses the given type as the Rank.
    /// </summary>
    public class DomainProperty
    {
        private int mIdx;
        public int Idx { get { return mIdx; } set { mIdx = value; } }
        private uint mId;
        public uint ID { get { return mId; } set { mId = value; } }
        private uint mRank;
        public uint Rank { get { return mRank; } set { mRank = value; } }

        private TitleName mTitle;
        public TitleName Title { get { return mTitle; } }

        private string mName;
        public string Name { get { return mName; } set { mName = value; } }
        private NinjaName mNinja;
        public NinjaName Ninja { get { return mNinja; } set { mNinja = value; } }
        private byte mNinjaLevel;
        public byte NinjaLevel { get { return mNinjaLevel; } set { mNinjaLevel = value; } }

        /// <summary>
        /// Looked up from weaponID on every read and not cached, so it follows any later change to
        /// weaponID.
        /// </summary>
        public string weaponPic
        {
            get
            {
                return PublicHolder.Instance.GlobalData.GetWeaponPicByID( weaponID );
            }
        }

        public string namePic
        {
            get
            {
                return PublicHolder.Instance.GlobalData.GetWeaponNamePicByID( weaponID );
            }
        }

        /// <summary>
        /// Copied as given by Set or SetBestPlayer and not interpreted in this class.
        /// </summary>
        public byte bSpecialTitleTag;

        private int mweaponID;
        public int weaponID { get { return mweaponID; } set { mweaponID = value; } }
        private int mSwordLevel;
        public int SwordLevel { get { return mSwordLevel; } set { mSwordLevel = value; } }

        private DragonName mDragon;
        public DragonName Dragon { get { return mDragon; } set { mDragon = value; } }


        private byte mDragonLevel;
        public byte DragonLevel { get { return mDragonLevel; } set { mDragonLevel = value; } }

        private uint mCup;
        public uint Cup { get { return mCup; } set { mCup = value; } }

        private string mNextDistrictName;
        public string NextDistrictName { get { return mNextDistrictName; } set { mNextDistrictName = value; } }

        private byte mSkinIndex;
        /// <summary>
        /// Set writes mSkinIndex without clamping, so the getter guards again. It returns 0 when
        /// the stored index is not below SkinCount or when the ninja has no up dress. The setter
        /// clamps into 0..SkinCount-1 before storing.
        /// </summary>
        public byte SkinIndex
        {
            get
            {
                if( mSkinIndex >= PublicHolder.Instance.GlobalData.SkinCount || (!PublicHolder.Instance.GlobalData.isNinjaHasUpDress( Ninja)) )
                    return 0;
                return mSkinIndex;
            }
            set
            {
                mSkinIndex = (byte)Mathf.Clamp( value, 0, PublicHolder.Instance.GlobalData.SkinCount - 1 );
            }
        } 


        /// <summary>
        /// Built from the guarded SkinIndex. Example: a Ninja whose enum value is 3 with skin 2
        /// gives "3_2". If that ninja has no up dress, the result is "3_0".
        /// </summary>
        public string Suffix
        {
            get
            {
                return ( (int)Ninja ).ToString() + "_" + SkinIndex.ToString();
            }
        } 


        private uint mFame;
        public uint Fame { get { return mFame; } }

        private CharacterDetails mCharDetails;
        public CharacterDetails CharDetails { get { return mCharDetails; } set { mCharDetails = value; } }

        //添加 上一个区域的名字
        public void Set(uint id, uint cup, string name, NinjaName ninja, byte ninjaLevel, int sword, int swordLevel, DragonName dragon, byte dragonLevel, string _nextDic, byte _title, byte _specialtag, byte _skinIndex, uint _fame)
        {
            // Rank is reset to 0 because SortAndRank derives it after sorting. The title passes
            // through AdjustTitle before the cast, and the skin index is stored raw, with the
            // SkinIndex getter guarding reads.
            mRank = 0;

            mId = id;
            mCup = cup;

            mName = name;
            mNinja = ninja;
            mNinjaLevel = ninjaLevel;
            mweaponID = sword;
            mSwordLevel = swordLevel;
            mDragon = dragon;
            mDragonLevel = dragonLevel;
            mNextDistrictName = _nextDic;
            mTitle = (TitleName)PublicHolder.Instance.GlobalData.AdjustTitle( _title );
            mFame = _fame;
            mSkinIndex = _skinIndex;
            bSpecialTitleTag = _specialtag;
        }

        public void SetBestPlayer(uint type, string _nextDic, uint _id, string _name, uint _cup, NinjaName _ninja, byte _ninjaLv, int _sword, int _swordLv, byte _title, DragonName _dragon, byte _bTitle )
        {
            // The type value becomes Rank directly, which DomainPropertySortByRankAndCup sorts on
            // first. Skin index, fame and character details are not touched, so an entry reused by
            // AddCountryRankDomainProperty keeps its earlier values for those.
            mRank = type;
            mNextDistrictName = _nextDic;
            ID = _id;
            mName = _name;
            mCup = _cup;
            mNinja = _ninja;
            mNinjaLevel = _ninjaLv;
            weaponID = _sword;
            SwordLevel = _swordLv;
            mTitle = (TitleName)PublicHolder.Instance.GlobalData.AdjustTitle( _title );
            mDragon = _dragon;
            bSpecialTitleTag = _bTitle;
        }
        public string GetBestDistrictName()
        {
            // Keeps at most the first two characters of the name, wraps them in brackets and adds
            // a fixed suffix. Example: "ABCD" gives "[AB第一]" and "AB" gives "[AB第一]". An empty
            // name gives an empty string.
            if (string.IsNullOrEmpty(mNextDistrictName))
                return string.Empty;

            //在排行榜中这名字 只提取其中的前两个字
            if (mNextDistrictName.Length > 2)
                return "[" + mNextDistrictName.Substring(0, 2) + "第一]";

            return "[" + mNextDistrictName + "第一]";
        }
    }

    public class DomainPropertySortByRankAndCup : IComparer<DomainProperty>
    {
        /// <summary>
        /// Orders by Rank ascending, then by Cup descending. Either side being null counts as
        /// equal.
        /// </summary>
        public int Compare(DomainProperty _left, DomainProperty _right)
        {
            if (_left == null || _right == null)
                return 0;

            if (_left.Rank.CompareTo(_right.Rank) == 0)
            {
                if (_left.Cup == _right.Cup)
                {
                    // At equal rank and equal cups, the local player's entry is put after the
                    // other one. Example: both entries at rank 1 with 500 cups and the left one
                    // mine returns 1, so mine sorts later.
                    if (_left.ID == PublicHolder.Instance.GlobalData.myId)
                        return 1;
                    if (_right.ID == PublicHolder.Instance.GlobalData.myId)
                        return -1;
                }

                return -(_left.Cup.CompareTo(_right.Cup));
            }
            else
            {
                return _left.Rank.CompareTo(_right.Rank);
            }
        }
    }

    /// <summary>
    /// Keeps four district ranking slots, where slot type - 1 serves type codes 1 to 4, next to the
    /// four district names. It also keeps a country ranking list whose best entry is held
    /// separately in No1Player.
    /// </summary>
    public class DomainSystem
    {
        private bool mIsRequestName;

        //Members for 分城擂台赛.
        private bool mIsDomainValid; //检查当前时间是否为分城擂台赛的比赛时间.
        private bool mIsSameCity;
        private uint[] mDomainRank;
        private string[] mDomainNames;
        private List<DomainProperty>[] mListOfDomainProperty;
        /// <summary>
        /// Holds one refresh deadline per district slot, set by ResetNextRefreshTime.
        /// </summary>
        public DateTime[] NextRefreshTime;

        private bool mIsGetRankStatusFromServer;
        //查看 newGod & domain的状态
        private DateTime mNextDomainTime;
        public DateTime NextCalNewGodTime;
        public DateTime ClosePvpTime;
        public DateTime OpenPvpTime;

        //添加新成员 存储国服前100向玩家
        private List<DomainProperty> mListOfCountryRank;
        private DomainProperty mNo1Player;
        private bool mIsGetBestCountry;

        /// <summary>
        /// All times start at the moment of construction. Until server offsets arrive,
        /// isDomainValidTime therefore reads false and isPvpTime reads true, since OpenPvpTime is
        /// not in the future.
        /// </summary>
        public DomainSystem()
        {
            mIsRequestName = false;

            mIsDomainValid = false;
            mIsSameCity = false;
            mDomainNames = new string[4];
            for (int loop = 0; loop < mDomainNames.Length; ++loop)
            {
                mDomainNames[loop] = string.Empty;
            }
            mListOfDomainProperty = new List<DomainProperty>[4];
            NextRefreshTime = new DateTime[4];

            for (int loop = 0; loop < mListOfDomainProperty.Length; ++loop)
            {
                mListOfDomainProperty[loop] = new List<DomainProperty>();
            }

            ClosePvpTime = DateTime.Now;
            OpenPvpTime = DateTime.Now;
            NextDomainTime = DateTime.Now;
            NextCalNewGodTime = DateTime.Now;
        }

        public bool IsRequestName { get { return mIsRequestName; } set { mIsRequestName = value; } }
        public bool IsDomainValid { get { return mIsDomainValid; } }
        public bool IsSameCity { get { return mIsSameCity; } }
        public string FirstName { get { return mDomainNames[0]; } }
        public string SecondName { get { return mDomainNames[1]; } }
        public string ThirdName { get { return mDomainNames[2]; } }
        public string FourthName { get { return mDomainNames[3]; } }
        public List<DomainProperty> ListOfFirstDomain { get { return mListOfDomainProperty[0]; } }
        public List<DomainProperty> ListOfSecondDomain { get { return mListOfDomainProperty[1]; } }
        public List<DomainProperty> ListOfThirdDomain { get { return mListOfDomainProperty[2]; } }
        public List<DomainProperty> ListOfFourthDomain { get { return mListOfDomainProperty[3]; } }
        public bool IsGetRankStatusFromServer { get { return mIsGetRankStatusFromServer; } set { mIsGetRankStatusFromServer = value; } }
        public DateTime NextDomainTime { get { return mNextDomainTime; } set { mNextDomainTime = value; } }
        public List<DomainProperty> ListOfCountryRank { get { return mListOfCountryRank; } set { mListOfCountryRank = value; } }

        public DomainProperty No1Player { get { return mNo1Player; } set { mNo1Player = value; } }
        public bool IsGetBestCountry { get { return mIsGetBestCountry; } set { mIsGetBestCountry = value; } }

        /// <summary>
        /// Both inputs are second offsets as text, and unparsable text counts as 0, which means
        /// now. Example: "90" and "x" give NextDomainTime 90 seconds ahead and NextCalNewGodTime
        /// equal to now. The close offset feeds NextDomainTime and the open offset feeds
        /// NextCalNewGodTime.
        /// </summary>
        public void ResetDomainState(string _nextClose, string _nextOpen)
        {
            int tNextClose;
            if (!int.TryParse(_nextClose, out tNextClose))
                tNextClose = 0;

            int tNextOpen;
            if (!int.TryParse(_nextOpen, out tNextOpen))
                tNextOpen = 0;

            NextDomainTime = DateTime.Now.AddSeconds(tNextClose);
            NextCalNewGodTime = DateTime.Now.AddSeconds(tNextOpen);
        }
        /// <summary>
        /// Parses the same way as ResetDomainState, but the offsets set the PvP close and open
        /// times.
        /// </summary>
        public void ResetPvpState(string _nextClose, string _nextOpen)
        {
            int tNextClose;
            if (!int.TryParse(_nextClose, out tNextClose))
                tNextClose = 0;

            int tNextOpen;
            if (!int.TryParse(_nextOpen, out tNextOpen))
                tNextOpen = 0;

            ClosePvpTime = DateTime.Now.AddSeconds(tNextClose);
            OpenPvpTime  = DateTime.Now.AddSeconds(tNextOpen);
        }

        public bool isDomainValidTime()//检查当前时间是否为擂台赛时间.
        {
            // True until NextDomainTime passes. After ResetDomainState with offset 0, it is false
            // at once.
            return NextDomainTime > DateTime.Now;
        }
        /// <summary>
        /// True before ClosePvpTime or from OpenPvpTime on, and false in the window between them.
        /// Reading it once the open time has passed also clears IsGetRankStatusFromServer, so this
        /// query has a side effect.
        /// </summary>
        public bool isPvpTime()
        {
            if (OpenPvpTime <= DateTime.Now)
            {
                IsGetRankStatusFromServer = false;
            }
            return ClosePvpTime > DateTime.Now || OpenPvpTime <= DateTime.Now;
        }
        public bool ResetName( string first, string second, string third, string fourth )
        {
            // Rejects the call when the second, third and fourth names are all empty, leaving the
            // names, the lists and the validity flag unchanged.
            if( string.IsNullOrEmpty(second) && string.IsNullOrEmpty(third) && string.IsNullOrEmpty(fourth) )
                return false;

            first = first.Trim();
            second = second.Trim();
            third = third.Trim();
            fourth = fourth.Trim();
            // Clearing all four ranking lists here means that a new set of names always starts
            // with empty rankings.
            Clear();

            mDomainNames[0] = first;
            mDomainNames[1] = second;
            mDomainNames[2] = third;
            mDomainNames[3] = fourth;

            mIsDomainValid = true;

            // Compared after trimming. When the second and third names match, GetNextDistrictNamt
            // shifts which name each district slot shows.
            mIsSameCity = mDomainNames[1].Equals( mDomainNames[2] );

            return true;
        }	
       public bool AddOrReplace( int type, uint id, uint cup, string name, NinjaName ninja, byte ninjaLevel, int sword, int swordLevel, DragonName dragon, byte dragonLevel, string _nextDic, byte _title, byte _specialTag, byte _skinIndex, uint _fame )
        {
            // Type must be 1 to 4. Because cup is unsigned, the check only rejects zero cups, and
            // only for someone other than the local player. The local player's entry is accepted
            // even with zero cups.
            if (type <= 0 || type > 4 || (cup <= 0 && id != PublicHolder.Instance.GlobalData.myId))
                return false;

            //如果没有找到这个id所对应的人物信息
            DomainProperty found = mListOfDomainProperty[type - 1].Find(obj => obj.ID == id);
            // Matching by ID keeps at most one entry per player per slot. A repeat call overwrites
            // the existing entry in place instead of adding another.
            if (found == null)
            {
                //创建一个新的掌门信息对象
                found = new DomainProperty();
                //将该对象添加进列表
                mListOfDomainProperty[type - 1].Add( found );
            }

            //设置属性的相应信息
            found.Set( id, cup, name, ninja, ninjaLevel, sword, swordLevel, dragon, dragonLevel, _nextDic ,  _title , _specialTag , _skinIndex , _fame );

            return true;
        }
        
        public void ResetNextRefreshTime( int _index )
        {
            // The index is clamped into the four slots. Example: 7 maps to slot 3 and -1 maps to
            // slot 0. The deadline is 120 seconds from now.
            NextRefreshTime[Mathf.Clamp(_index, 0, 3)] = DateTime.Now.AddSeconds(120);
        }
        
       public void AddCountryRankDomainProperty( uint type, string _DomainName, uint _id, string _name, uint _cup, NinjaName _ninja, byte _ninjaLv, int _sword, int _swordLv, byte _title, DragonName _dragon, byte _bTitle )
        {
            // The country list is created lazily on the first added entry, and entries are
            // inserted or updated by ID as in AddOrReplace.
            if (mListOfCountryRank == null)
                mListOfCountryRank = new List<DomainProperty>();

            DomainProperty found = mListOfCountryRank.Find(obj => obj.ID == _id);
            if (found == null)
            {
                found = new DomainProperty();
                mListOfCountryRank.Add( found );
            }

            found.SetBestPlayer( type, _DomainName, _id, _name, _cup, _ninja, _ninjaLv, _sword, _swordLv, _title, _dragon , _bTitle );
        }

        public void SortCountryRank()
        {
            // After sorting, the top entry is moved out of the list into No1Player. Each call
            // therefore promotes the next-best entry and shrinks the list by one. The list must
            // already exist from AddCountryRankDomainProperty.
            mListOfCountryRank.Sort( new DomainPropertySortByRankAndCup() );
            if( mListOfCountryRank.Count > 0 )
            {
                if( mNo1Player == null )
                    mNo1Player = new DomainProperty();

                mNo1Player = mListOfCountryRank[ 0 ];
                mListOfCountryRank.RemoveAt( 0 );
                mIsGetBestCountry = true;
            }
        }

        private string GetNextDistrictNamt(int _type)
        {
            // Maps a district type to the name shown with the local player's entry. Example with
            // names A, B, B, D: IsSameCity is true, so type 2 gives D and type 3 gives empty. With
            // names A, B, C, D, type 2 gives C and type 3 gives D.
            switch (_type)
            {
                case 1:
                    return mDomainNames[1];
                case 2:
                    if (mIsSameCity)
                        return mDomainNames[3];
                    return mDomainNames[2];
                case 3:
                    if (mIsSameCity)
                        return string.Empty;
                    return mDomainNames[3];
                default: return string.Empty;
            }
        }
        public bool SortAndRank(int type , uint whatIsMyId)
        {
            if (type <= 0 || type > 4)
                return false;

            //添加自己本身的信息 大小排序以及index rank更新
            PublicHolder.Instance.GlobalData.Logger( " sort and rank " + PublicHolder.Instance.GlobalData.Bank.Cups.ToString() , true );
            // The local player's entry is inserted or refreshed from current global data before
            // sorting, so the slot always ranks the player with their present cups and equipment.
            AddOrReplace(type, PublicHolder.Instance.GlobalData.myId, (uint)PublicHolder.Instance.GlobalData.Bank.Cups,
                PublicHolder.Instance.GlobalData.myNickName, PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName, PublicHolder.Instance.GlobalData.ninjaInUse.NinjaLevel,
                PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.weaponID, PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.curLevel,
                PublicHolder.Instance.GlobalData.ninjaInUse.DragonName, PublicHolder.Instance.GlobalData.ninjaInUse.DragonLevel, GetNextDistrictNamt(type) , (byte)PublicHolder.Instance.GlobalData.Title.Title, PublicHolder.Instance.GlobalData.bSpecialTitle , PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex ,  PublicHolder.Instance.GlobalData.Title.Fame );

            // Sorts by Cup descending. Ties are broken by Name ascending, then by NinjaLevel
            // ascending.
            mListOfDomainProperty[type - 1].Sort(
                (left, right) =>
                {
                    if (left == null || right == null)
                        return 0;

                    if (left.Cup == right.Cup)
                    {
                        if (left.Name == right.Name)
                        {
                            return left.NinjaLevel.CompareTo(right.NinjaLevel);
                        }
                        return left.Name.CompareTo(right.Name);
                    }

                    return -left.Cup.CompareTo(right.Cup);
                }
            );



            // Assigns shared ranks to equal cups, and each new lower cup total takes its 1-based
            // position. Example: cups 50, 40, 40, 30 give ranks 1, 2, 2, 4.
            uint lastCup = uint.MaxValue;
            uint lastRank = 1;


            for (int loop = 0, count = mListOfDomainProperty[type - 1].Count; loop < count; ++loop)
            {
                DomainProperty temporaryDomianProperty = mListOfDomainProperty[type - 1][loop];

                if (temporaryDomianProperty == null)
                    continue;

                // Idx is the entry's position after sorting, while Rank can repeat across tied
                // entries.
                temporaryDomianProperty.Idx = loop;

                //确定这个rank的列表中 哪个人物是cup最少的 那其rank为这个list的数目
                if (temporaryDomianProperty.Cup < lastCup)
                {
                    lastCup = temporaryDomianProperty.Cup;
                    lastRank = (uint)(loop + 1);
                }

                temporaryDomianProperty.Rank = lastRank;

                //如果我的杯子数比 最后一个小 且我的id是myId 且该区域的id为 99 则 将rank赋值为 111
                if (loop >= count - 1 && temporaryDomianProperty.ID == whatIsMyId && count >= 99)
                {
                    temporaryDomianProperty.Rank = 111;
                }
            }

            return true;
        }


        /// <summary>
        /// Type 0 clears all four slots, types 1 to 4 clear one, and types above 4 return false
        /// without clearing anything.
        /// </summary>
        public bool Clear( int type = 0 )
        {
            if( type == 0 )
            {
                mListOfDomainProperty[0].Clear();
                mListOfDomainProperty[1].Clear();
                mListOfDomainProperty[2].Clear();
                mListOfDomainProperty[3].Clear();   
            }
            else
            {
                if( type > 4 )
                    return false;
                mListOfDomainProperty[type - 1].Clear();
            }
            return true;
        }

    }

    //per day reward
    public partial class DailyRewardSystem
    {
        /// <summary>
        /// Holds seven reward slots, all created in the constructor, so every element is non-null
        /// from the start.
        /// </summary>
        private DailyRewardUnit[] mTheDailyRewarUnits;
        public DailyRewardUnit[] TheDailyRewardUnits { get { return mTheDailyRewarUnits; } }
        private byte mReceivedDailyRewardTag;
        public byte ReceivedDailyRewardTag { get { return mReceivedDailyRewardTag; } }
        private bool mHasDailyReward;
        public bool HasDailyReward { get { return mHasDailyReward; } set { mHasDailyReward = value; } }

        private uint mToday;
        public uint Today { get { return mToday; } }
        private bool mIsFirst7Day;
        public bool IsFirst7Day { get { return mIsFirst7Day; } }

        public DailyRewardSystem()
        {
            mTheDailyRewarUnits = new DailyRewardUnit[7];

            for (int intIndex = 0; intIndex < mTheDailyRewarUnits.Length; ++intIndex)
            {
                mTheDailyRewarUnits[intIndex] = new DailyRewardUnit();
            }
        }
    }
}
