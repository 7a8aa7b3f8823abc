/*
 * Keeps the player's in-memory economy and social state: jade and coin balances, treasure counts,
 * a time-based energy pool, per-block coin bonuses, and ranked friend and competition lists.
 * Balances are stored XORed with ulongSecretor, so each read XORs the field back and each write
 * XORs the new plain value before storing, followed by OnChange. Most types reach shared state
 * through PublicHolder.Instance.GlobalData, for example myId to pick out the local player, and the
 * treasure and friend code also drives UI objects such as CSBtnManager and CSNinja. The list
 * classes expect Sort and then Rerange, so that each entry's Idx matches its list position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Linq;
using UnityEngine;

public partial class CSGlobalData : MonoBehaviour {
    #region Bank System
    public partial class BankSystem {
        public delegate void NotifyMe();

        /// <summary>
        /// Converts jade into coins using the given jade2Coin row, where GetFrom is the jade price
        /// and GetTo the coin payout, both held as text and parsed here. Any failure (row outside 0
        /// to Count - 1, unparsable text, or not enough jade) returns false before either balance
        /// changes, so the exchange is all or nothing. Example: a row with from "100" and to
        /// "5000", with jade 250 and coin 10, leaves jade 150 and coin 5010.
        /// </summary>
        public bool Jade2Coin(int iExchangeType) {
            if (iExchangeType < 0 || iExchangeType >= PublicHolder.Instance.GlobalData.jade2Coin.Count)
                return false;

            ulong fromValue;
            if (!ulong.TryParse(PublicHolder.Instance.GlobalData.jade2Coin.GetFrom(iExchangeType), out fromValue))
                return false;

            ulong toValue;
            if (!ulong.TryParse(PublicHolder.Instance.GlobalData.jade2Coin.GetTo(iExchangeType), out toValue))
                return false;

            // The stored field is the masked form, so it is decoded by XOR before being compared
            // with a plain amount.
            if (fromValue > (ulEncrypedJade ^ ulongSecretor))
                return false;

            // Each update decodes the field, applies the change and re-applies the same XOR, so
            // the field always holds the masked form.
            ulEncrypedJade = ((ulEncrypedJade ^ ulongSecretor) - fromValue) ^ ulongSecretor;
            ulEncrypedCoin = ((ulEncrypedCoin ^ ulongSecretor) + toValue) ^ ulongSecretor;

            OnChange();

            return true;
        }

        /// <summary>
        /// Outside the Unity editor, a jade grant is refused with false while the client reports no
        /// valid network; in the editor this check is skipped. A zero amount returns true without
        /// touching the balance or calling OnChange.
        /// </summary>
        public bool AddJade(ulong theJades, string _reason) {
            if (!Application.isEditor && !PublicHolder.Instance.GlobalData.client.IsNetworkValid) { return false; }
            if (theJades > 0) {
                ulEncrypedJade = ((ulEncrypedJade ^ ulongSecretor) + theJades) ^ ulongSecretor;
                OnChange();
            }

            return true;
        }

        public void UploadMoneyChangeRecord(string _reson, ulong num) {
            CSGlobalData GlobalData = PublicHolder.Instance.GlobalData;
        }

        /// <summary>
        /// Spends jade only when the amount is non-zero and no larger than the decoded balance;
        /// because theJades is unsigned, the &lt;= 0 test only rejects zero. The spend sound plays
        /// only on success, before the deduction. Example: with a balance of 30, spending 30 leaves
        /// 0 and returns true, while spending 31 returns false and changes nothing.
        /// </summary>
        public bool UseJade2(ulong theJades, string _reason) {
            if (theJades > (ulEncrypedJade ^ ulongSecretor) || theJades <= 0)
                return false;
            CSAudioControl.singleAudio.PlayAu_UseCoinJade();
            ulEncrypedJade = ((ulEncrypedJade ^ ulongSecretor) - theJades) ^ ulongSecretor;
            OnChange();

            return true;
        }

        /// <summary>
        /// Unlike AddJade, coin grants have no network check and always return true; a zero amount
        /// changes nothing and skips OnChange.
        /// </summary>
        public bool AddCoin(ulong theCoins, string _reason) {
            if (theCoins > 0) {
                ulEncrypedCoin = ((ulEncrypedCoin ^ ulongSecretor) + theCoins) ^ ulongSecretor;
                OnChange();
            }

            return true;
        }

        /// <summary>
        /// Mirrors UseJade2 for coins: zero, or more than the decoded balance, returns false with
        /// no sound and no change; otherwise the sound plays, the balance drops and OnChange runs.
        /// </summary>
        public bool UseCoin2(ulong theCoins, string _reson) {
            if (theCoins > (ulEncrypedCoin ^ ulongSecretor) || theCoins <= 0)
                return false;
            CSAudioControl.singleAudio.PlayAu_UseCoinJade();
            ulEncrypedCoin = ((ulEncrypedCoin ^ ulongSecretor) - theCoins) ^ ulongSecretor;
            OnChange();

            return true;
        }
    }
    #endregion

    #region Treasure
    /// <summary>
    /// Holds one integer count per TreasureName. Adds, uses and resets also refresh the lottery
    /// button when key counts change, and register ban-weapon entries in list_BanWeaponTemp.
    /// </summary>
    public class TreasureBox {
        Dictionary<TreasureName, int> mTreasureDictionary;
        public TreasureBox() {
            // The field has no initializer, so this check always creates the dictionary, and the
            // loop below then seeds every defined enum value with 0.
            if (mTreasureDictionary == null)
                mTreasureDictionary = new Dictionary<TreasureName, int>();
            Array _treasure_array = Enum.GetValues(typeof(TreasureName));
            foreach (TreasureName v in _treasure_array)
                if (!mTreasureDictionary.ContainsKey(v))
                    mTreasureDictionary.Add(v, 0);
        }

        /// <summary>
        /// Returns 0 rather than throwing for a name that is not in the dictionary.
        /// </summary>
        public int TreasureAmount(TreasureName name) {
            if (mTreasureDictionary.ContainsKey(name))
                return mTreasureDictionary[name];
            else
                return 0;
        }

        /// <summary>
        /// Adds iAmount with no sign check, so a negative amount lowers the count. A name missing
        /// from the dictionary is inserted with iAmount as its starting count.
        /// </summary>
        public void AddTreasure(TreasureName name, int iAmount) {
            if (mTreasureDictionary.ContainsKey(name))
                mTreasureDictionary[name] += iAmount;
            else
                mTreasureDictionary.Add(name, iAmount);

            // Gold and silver key counts feed the free weapon lottery button, so the button is
            // asked to refresh. The null check lets this run before that UI exists.
            if (name == TreasureName.Key_Gold || name == TreasureName.Key_Silver) {
                if (CSBtnManager.singleBtnManager != null)
                    CSBtnManager.singleBtnManager.ShowWeaponFreeLottery();
            }

            // The range test compares the enum's numeric values, so it depends on every ban-weapon
            // name being declared between BanWeapon_Gold and BanWeapon_ShenLan, with no other name
            // between them.
            if (name >= TreasureName.BanWeapon_Gold && name <= TreasureName.BanWeapon_ShenLan) {
                BanWeaponTemp t = PublicHolder.Instance.GlobalData.list_BanWeaponTemp.Find(delegate (BanWeaponTemp obj) {
                    return obj.id == (int)name;
                });

                // An entry is created only the first time a ban weapon appears, using the amount
                // just added. An existing entry with the same id is left unchanged by later
                // additions.
                if (t == null) {
                    PublicHolder.Instance.GlobalData.list_BanWeaponTemp.Add(new BanWeaponTemp((int)name, iAmount));
                }
            }
        }

        /// <summary>
        /// Subtracts without checking the current count, so the stored value can go negative. An
        /// unknown name is only logged and is not inserted, yet the key-button refresh below still
        /// runs for key names.
        /// </summary>
        public void UseTreasure(TreasureName name, int iAmount) {
            if (mTreasureDictionary.ContainsKey(name))
                mTreasureDictionary[name] -= iAmount;
            else
                PublicHolder.Instance.GlobalData.Logger("something wrong when use treasure", false);

            if (name == TreasureName.Key_Gold || name == TreasureName.Key_Silver) {
                if (CSBtnManager.singleBtnManager != null)
                    CSBtnManager.singleBtnManager.ShowWeaponFreeLottery();
            }
        }

        /// <summary>
        /// Accepts the treasure as the enum's numeric value in unsigned decimal text. Text that
        /// fails to parse logs a warning and leaves the box untouched; otherwise the value is cast
        /// through int and passed to the typed overload, which checks that it is a defined name.
        /// </summary>
        public void Reset(string name, string _amount) {
            uint uName = 0;
            if (!uint.TryParse(name, out uName)) {
                Debug.LogWarning("Fail To Reset Treasure : " + name);
				return;
            }
			Reset((TreasureName)((int)uName), _amount);
        }

		/// <summary>
		/// Overwrites the count with the parsed amount, whereas AddTreasure adds to it. Names not
		/// defined in the enum are ignored entirely, and an amount that is not an integer becomes
		/// 0. Example: Reset(Key_Gold, "abc") sets the gold key count to 0 and refreshes the
		/// lottery button.
		/// </summary>
		public void Reset(TreasureName name, string _amount) {
            if (Enum.IsDefined(typeof(TreasureName), name)) {
                int iRealCount = 0;
                if (!int.TryParse(_amount, out iRealCount)) {
                    iRealCount = 0;
                }

                if (mTreasureDictionary.ContainsKey(name))
                    mTreasureDictionary[name] = iRealCount;
                else
                    mTreasureDictionary.Add(name, iRealCount);

                if (name >= TreasureName.BanWeapon_Gold && name <= TreasureName.BanWeapon_ShenLan) {
                    BanWeaponTemp t = PublicHolder.Instance.GlobalData.list_BanWeaponTemp.Find(delegate (BanWeaponTemp obj) {
                        return obj.id == (int)name;
                    });

                    // As in AddTreasure, only a missing ban-weapon entry is created; an existing
                    // one keeps its old amount even though the count was just overwritten.
                    if (t == null) {
                        PublicHolder.Instance.GlobalData.list_BanWeaponTemp.Add(new BanWeaponTemp((int)name, iRealCount));
                    }
                }

                if (name == TreasureName.Key_Gold || name == TreasureName.Key_Silver) {
                    if (CSBtnManager.singleBtnManager != null)
                        CSBtnManager.singleBtnManager.ShowWeaponFreeLottery();
                }
            }
        }
    }
    #endregion
    
    #region Energy System
    /// <summary>
    /// Regenerates one energy unit every RecoveryPeriod minutes, measured from BeginRecoveryTime.
    /// Recovery does not run on a timer: CheckRecovery folds elapsed periods into curEnergy when it
    /// is called, and AddEnergy calls it first. AddEnergy can push energy above maxEnergy, but
    /// regeneration stops at the cap.
    /// </summary>
    public class EnergySystem {
        int maxEnergy;
        int curEnergy;
        DateTime BeginRecoveryTime;
        /// <summary>
        /// Length of one recovery step in minutes; CheckRecovery converts it to seconds, and
        /// GetTimeLeft adds it with AddMinutes.
        /// </summary>
        float RecoveryPeriod;

        /// <summary>
        /// _curEnergy falls back to the maximum when unparsable and is raised to 0 when negative,
        /// but it is not capped at the maximum. _lastUsedTime is read as seconds already spent
        /// toward the next unit, so the start is set that many seconds before now; bad or negative
        /// text means recovery starts now. Example: "90" with a 5 minute period leaves 3.5 minutes
        /// until the next unit.
        /// </summary>
        public EnergySystem(int iMaxEnergy, float flRecovery, string _curEnergy, string _lastUsedTime) {
            maxEnergy = iMaxEnergy;
            RecoveryPeriod = flRecovery;

            if (!int.TryParse(_curEnergy, out curEnergy))
                curEnergy = iMaxEnergy;
            curEnergy = curEnergy < 0 ? 0 : curEnergy;

            double iRecoveryTime = -1.0f;
            if (!double.TryParse(_lastUsedTime, out iRecoveryTime))
                iRecoveryTime = 0;
			if (iRecoveryTime < 0)
				iRecoveryTime = 0;
            
            BeginRecoveryTime = DateTime.Now.AddSeconds(-iRecoveryTime);
		}

		/// <summary>
		/// Same parsing rules as the constructor, keeping the existing maximum and recovery period.
		/// </summary>
		public void Reset(string _curEnergy, string _lastUsedTime)
		{
            if (!int.TryParse(_curEnergy, out curEnergy))
                curEnergy = maxEnergy;
            curEnergy = curEnergy < 0 ? 0 : curEnergy;

            double iRecoveryTime = -1.0f;
            if (!double.TryParse(_lastUsedTime, out iRecoveryTime))
				iRecoveryTime = 0;
			if(iRecoveryTime < 0)
                iRecoveryTime = 0;

			BeginRecoveryTime = DateTime.Now.AddSeconds(-iRecoveryTime);
		}

        /// <summary>
        /// Writes curEnergy and BeginRecoveryTime, each followed by the _INTERAL_MASK separator.
        /// The time goes through DateTime.ToString, so its text follows the current culture's date
        /// format.
        /// </summary>
        public override string ToString() {
            string Ret = curEnergy.ToString() + PublicHolder.Instance.GlobalData._INTERAL_MASK +
                         BeginRecoveryTime.ToString() + PublicHolder.Instance.GlobalData._INTERAL_MASK ;

            return Ret;
        }

        public int MaxEnergy {
            get { return maxEnergy; }
        }
        public int Energy {
            get { return curEnergy; }
        }
        /// <summary>
        /// CheckRecovery runs first so that time already earned is credited before the new units
        /// are added; the result may go above maxEnergy. A non-positive amount does nothing.
        /// </summary>
        public void AddEnergy(int iAddAmount = 1, bool isAddToServer = true) {
            if (iAddAmount > 0) {
                CheckRecovery();
                curEnergy += iAddAmount;

                // A start time at or after the current moment is set to now, so the countdown
                // never starts in the future.
                if (DateTime.Compare(BeginRecoveryTime, DateTime.Now) >= 0)
                    BeginRecoveryTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Shows "MAX" at the cap and "+N" above it. Below the cap it shows the time until the next
        /// single unit, not until full. It does not call CheckRecovery, so once that moment has
        /// passed it shows "00:00" until recovery is checked.
        /// </summary>
        public string GetTimeLeft() {
            if (curEnergy == maxEnergy) {
                return "MAX";
            } else if (curEnergy > maxEnergy) {
                return "+" + (curEnergy - maxEnergy).ToString();
            } else {
                TimeSpan spCost = BeginRecoveryTime.AddMinutes(RecoveryPeriod) - DateTime.Now;
                if (spCost.Ticks <= 0)
                    return "00:00";

                // TotalMinutes is truncated and not split into hours, so 75 minutes left shows as
                // "75:..".
                long mins = (long)spCost.TotalMinutes;
                // Seconds are rounded up so the display never reads 00:00 while time remains. For
                // example, 4 minutes 30.6 seconds shows "04:31", and 2 minutes 59.4 seconds
                // carries over to "03:00".
                int secs = spCost.Seconds;
                if (secs == 59) {
                    secs = 0;
                    mins++;
                } else {
                    secs++;
                }
                string m = mins < 10 ? ("0" + mins.ToString()) : mins.ToString();
                string s = secs < 10 ? ("0" + secs.ToString()) : secs.ToString();

                return m + ":" + s;
            }
        }

        /// <summary>
        /// Credits the whole recovery periods that have elapsed since BeginRecoveryTime, without
        /// going past maxEnergy. Example with a 5 minute period and 12 minutes elapsed: 720 / 300
        /// gives 2 units. At 1 of 5 energy the result is 3, and the start moves forward 10 minutes,
        /// keeping the 2 leftover minutes toward the next unit. At 4 of 5 only 1 unit fits, energy
        /// reaches the cap, and the start is left where it is.
        /// </summary>
        public void CheckRecovery() {
            // At or above the cap nothing accrues and BeginRecoveryTime is not moved.
            if (curEnergy >= maxEnergy)
                return;

            TimeSpan tsAlreadyCost = DateTime.Now - BeginRecoveryTime;
            int iEnergyRecovery = (int)(tsAlreadyCost.TotalSeconds / (RecoveryPeriod * 60.0f));
            if (iEnergyRecovery > 0) {
                iEnergyRecovery = Mathf.Clamp(curEnergy + iEnergyRecovery, curEnergy, maxEnergy) - curEnergy;
                curEnergy += iEnergyRecovery;
                if (curEnergy < maxEnergy)
                    BeginRecoveryTime = BeginRecoveryTime.AddMinutes(RecoveryPeriod * iEnergyRecovery);
            }
        }
    }
    #endregion

    #region Bonus System
    /// <summary>
    /// Tracks coin bonus blocks in a fixed ring of MaxCoinBlock slots, addressed by integer tags. A
    /// caller takes a tag from BeginBonusBlock, adds units with their bonus, then counts units
    /// down; when the count reaches zero, the block's summed bonus is sent once through
    /// BonusOccurEvent.
    /// </summary>
    public class BonusSystem {
        public delegate void BonusOccur(UInt32 iBonus);

        private int MaxCoinBlock;
        private CoinBonusBlock[] CoinBonusList;
        private int iAvailableCoinTag;

        /// <summary>
        /// A non-positive size falls back to 10 slots. Slots start null and are created on first
        /// use by BeginBonusBlock.
        /// </summary>
        public BonusSystem(int iMaxCoinBlock) {
            if (iMaxCoinBlock <= 0)
                iMaxCoinBlock = 10;

            MaxCoinBlock = iMaxCoinBlock;
            CoinBonusList = new CoinBonusBlock[iMaxCoinBlock];
            iAvailableCoinTag = 0;
        }

        #region Notify outside when bonus happens
        public event BonusOccur BonusOccurEvent;
        public void RegisterBonusOccurEvent(BonusOccur OnBonusOccur) {
            BonusOccurEvent += OnBonusOccur;
        }

        public void IgnoreBonusOccurEvent(BonusOccur OnBonusOccur) {
            BonusOccurEvent -= OnBonusOccur;
        }

        private void TriggerWhenBonusOccur(UInt32 iBonus) {
            if (BonusOccurEvent != null)
                BonusOccurEvent(iBonus);
        }
        #endregion

        /// <summary>
        /// Hands out tags in the order 0, 1, and so on, wrapping after MaxCoinBlock - 1 and
        /// resetting whatever block was in that slot. With 10 slots, the eleventh call returns 0
        /// again and clears block 0, so a caller still holding tag 0 from the first call now shares
        /// the fresh block.
        /// </summary>
        public int BeginBonusBlock() {
            iAvailableCoinTag = iAvailableCoinTag >= MaxCoinBlock ? 0 : iAvailableCoinTag;
            if (CoinBonusList[iAvailableCoinTag] == null)
                CoinBonusList[iAvailableCoinTag] = new CoinBonusBlock(iAvailableCoinTag);
            CoinBonusList[iAvailableCoinTag].ResetBlock();

            int iCurTag = iAvailableCoinTag;

            ++iAvailableCoinTag;
            return iCurTag;
        }

        private bool IsTagValid(int iCoinTag) {
            if (iCoinTag < 0 || iCoinTag >= MaxCoinBlock)
                return false;

            return true;
        }

        /// <summary>
        /// Callers must pass a tag returned by BeginBonusBlock, because a slot's block object is
        /// created only there. Each unit raises the block's pending count by one and its total by
        /// iUnitBonus.
        /// </summary>
        public bool AddBlockUnit(int iCoinTag, UInt32 iUnitBonus) {
            if (!IsTagValid(iCoinTag))
                return false;

            CoinBonusList[iCoinTag].AddBlockUnit(iUnitBonus);

            return true;
        }

        /// <summary>
        /// Returns false only for an out-of-range tag; a valid tag returns true whether or not the
        /// bonus fired.
        /// </summary>
        public bool CountDown(int iCoinTag) {
            if (!IsTagValid(iCoinTag))
                return false;

            // The event fires at most once per block between resets, carrying the total. Example:
            // three units of 5 followed by three CountDown calls fire 15 on the third call, and a
            // fourth call fires nothing.
            if (CoinBonusList[iCoinTag].CountDown())
                TriggerWhenBonusOccur(CoinBonusList[iCoinTag].Bonus);

            return true;
        }

        /// <summary>
        /// Counter and running total for one tag. isRewarded latches after the first payout, so
        /// further counting down is ignored until ResetBlock.
        /// </summary>
        private class CoinBonusBlock {
            private int iCoinTag;

            private int iBlockCount;
            private UInt32 iFullBonus;
            private bool isRewarded;

            public CoinBonusBlock(int iTag) {
                iCoinTag = iTag;

                ResetBlock();
            }

            public UInt32 Bonus {
                get { return iFullBonus; }
            }

            public void ResetBlock() {
                iBlockCount = 0;
                iFullBonus = 0;
                isRewarded = false;
            }

            public void AddBlockUnit(UInt32 iBonus) {
                ++iBlockCount;
                iFullBonus += iBonus;
            }

            public bool CountDown() {
                if (isRewarded) {
                    return false;
                }
                else {
                    // Counting down a block with no units drops the count to -1, which still meets
                    // <= 0 and pays out a total of 0.
                    --iBlockCount;
                    if (iBlockCount <= 0) {
                        isRewarded = true;
                        return true;
                    }

                    return false;
                }
            }
        }
    }
    #endregion

    #region Friend PropertyComparedByScore
    /// <summary>
    /// Orders friends by this week's high score, highest first. On equal scores the local player
    /// (myId) goes after the tied entry it is compared with; otherwise higher fame comes first,
    /// then the lower id. A null on either side compares as equal.
    /// </summary>
    public class FriendPropertyComparedByScore : IComparer<FriendProperty> {
        public int Compare(FriendProperty _left, FriendProperty _right) {
            if (_left == null || _right == null) {
                return 0;
            } else if (_left.thisWeekHighScore.CompareTo(_right.thisWeekHighScore) == 0) {
                if (_left.id == PublicHolder.Instance.GlobalData.myId) {
                    return 1;
                } else if (_right.id == PublicHolder.Instance.GlobalData.myId) {
                    return -1;
                } else {
                    if (_left.fame.CompareTo(_right.fame) != 0) {
                        return -_left.fame.CompareTo(_right.fame);
                    } else {
                        return _left.id.CompareTo(_right.id);
                    }
                }
            } else {
                return -_left.thisWeekHighScore.CompareTo(_right.thisWeekHighScore);
            }
        }
    }
    #endregion

    #region Friend Property & PropertyList & FriendAndMeList
    #region Friend PropertyAndTitle
    /// <summary>
    /// A ranked friend record that adds energy-giving and recovery timing to the shared character
    /// fields.
    /// </summary>
    public class FriendProperty : CharacterProperty {
        public DateTime nextGiveEnergy;
        private DateTime mRecoveryTime;
        private bool mIsRejectReceiveEnergy;

        public byte AddMethod;

        public FriendProperty(uint _id, string _nickname, uint _lastWeekHighScore,
                              uint _thisWeekHighScore, NinjaName _ninja, byte _NinjaLevel,
                              int _sword, int _SwordLevel,
                              uint _fame, TitleName _title, string _nextGiveEnergy, DragonName _dragon, byte _dragonlv, string _recoveryTime,
                              byte _snType, string _snID, bool _isReject, byte _addMethod, byte _bTitle, byte _skinIndex) {
            id = _id;
            nickname = _nickname;
            lastWeekHighScore = _lastWeekHighScore;
            thisWeekHighScore = _thisWeekHighScore;
            // A ninja value outside 0 to NinjaKind - 1 falls back to XiaoHei.
            if ((int)_ninja < 0 || (int)_ninja >= PublicHolder.Instance.GlobalData.NinjaKind)
                ninja = NinjaName.XiaoHei;
            else
                ninja = _ninja;
            NinjaLevel = _NinjaLevel;
            weaponID = _sword;
            SwordLevel = _SwordLevel;
            fame = _fame;
            // The raw title passes through AdjustTitle before being stored.
            title = (TitleName)PublicHolder.Instance.GlobalData.AdjustTitle((int)_title);
            dragon = _dragon;
            dragonLevel = _dragonlv;

            nextGiveEnergy = PublicHolder.Instance.GlobalData.GetTimeByString(_nextGiveEnergy, 5399);

            // Idx stays -1 until Friend.Rerange or DelFriend assigns the list position.
            Idx = -1;
            mRecoveryTime = PublicHolder.Instance.GlobalData.GetTimeByString(_recoveryTime,
                                                                      -6 * 60 * 60 - 1);
            SnType = _snType;
            SnID = _snID;
            mIsRejectReceiveEnergy = _isReject;
            AddMethod = _addMethod;
            bSpecialTitleTag = _bTitle;
            // Assigned through the SkinIndex property, so the value is clamped to the available
            // skin range.
            SkinIndex = _skinIndex;
        }
        
        public DateTime RecoveryTime {
            get { return mRecoveryTime; }
            set { mRecoveryTime = value; }
        }
        public bool IsRejectReceiveEnergy {
            get { return mIsRejectReceiveEnergy; }
        }
        /// <summary>
        /// True once the server clock is at least six hours past RecoveryTime; GetCoolDownTime
        /// formats the time remaining until that same point.
        /// </summary>
        public bool isCanBeUseForContinue {
            get {
                return PublicHolder.Instance.GlobalData.ServerTime >= mRecoveryTime.AddHours(6);
            }
        }
        /// <summary>
        /// Formats the remaining cooldown with the two largest units: 2 h 15 m gives "2h:15m",
        /// exactly 2 h gives "2h", 45 m 10 s gives "45m:10", and 30 s gives "30". A remainder under
        /// one second, or none at all, gives "CoolDown". TimeSpan.Hours is the 0 to 23 hour
        /// component, so whole days are not shown.
        /// </summary>
        public string GetCoolDownTime() {
            TimeSpan spCoolDown = mRecoveryTime.AddHours(6) - PublicHolder.Instance.GlobalData.ServerTime;
            if (spCoolDown.Ticks > 0) {
                string _str = string.Empty;
                if (spCoolDown.Hours > 0) {
                    _str += spCoolDown.Hours.ToString() + "h";
                    if (spCoolDown.Minutes > 0) {
                        _str += ":" + spCoolDown.Minutes.ToString() + "m";
                    }
                    return _str;
                } else if (spCoolDown.Minutes > 0) {
                    _str += spCoolDown.Minutes.ToString() + "m";
                    if (spCoolDown.Seconds > 0) {
                        _str += ":" + spCoolDown.Seconds.ToString();
                    }
                    return _str;
                } else if (spCoolDown.Seconds > 0) {
                    _str = spCoolDown.Seconds.ToString();
                    return _str;
                } else {
                    return "CoolDown";
                }
            } else {
                return "CoolDown";
            }
        }
    }
    #endregion

    #region Friend
    /// <summary>
    /// Owns the friend ranking list. Entries are appended through AddFriend or
    /// AddMyRecordAndRerange, ordered by Sort with FriendPropertyComparedByScore, and numbered by
    /// Rerange; ListAllFriend returns the live list itself.
    /// </summary>
    public class Friend {
        private List<FriendProperty> listFriend = new List<FriendProperty>();
        public Friend() {
        }

        public int Count {
            get { return listFriend.Count; }
        }
        public List<FriendProperty> ListAllFriend {
            get { return listFriend; }
        }

        /// <summary>
        /// Appends a record without checking for an existing id, so calling it twice for the same
        /// friend adds two entries. An empty nickname is replaced by the platform friend's name
        /// when InGameFriends knows that SnID.
        /// </summary>
        public void AddFriend(uint _id, string _nickname, uint _lastWeekHighScore,
                              uint _thisWeekHighScore, NinjaName _ninja, byte _NinjaLevel,
                              int _sword, byte _SwordLevel,
                              uint _fame, TitleName _title, string _nextGiveEnergy, DragonName _dragon, byte _dragonLv, string _recoveryTime,
                              byte _snType, string _snID, bool _isReject, byte _addMethod, byte _bTitle, byte _skinIndex) {
            if (string.IsNullOrEmpty(_nickname) && PublishChannelHandler.Singleton.InGameFriends != null &&
                PublishChannelHandler.Singleton.InGameFriends.ContainsKey(_snID)) {
                _nickname = PublishChannelHandler.Singleton.InGameFriends[_snID].Name;
            }

            listFriend.Add(new FriendProperty(_id, _nickname, _lastWeekHighScore,
                                              _thisWeekHighScore, _ninja, _NinjaLevel,
                                              _sword, _SwordLevel,
                                              _fame, _title, _nextGiveEnergy, _dragon, _dragonLv, _recoveryTime,
                                              _snType, _snID, _isReject, _addMethod, _bTitle, _skinIndex));
        }

        /// <summary>
        /// Keeps the same list object when one exists, so references obtained from ListAllFriend
        /// see the emptied list.
        /// </summary>
        public void Clear() {
            if (listFriend != null)
                listFriend.Clear();
            else
                listFriend = new List<FriendProperty>();
        }

        /// <summary>
        /// With isSyncBestScore, the local player's entry, if present, supplies myBestScore before
        /// sorting. Idx values are not updated here, so Rerange must follow.
        /// </summary>
        public void Sort(bool isSyncBestScore = false) {
            FriendProperty myself = listFriend.Find(delegate(FriendProperty obj) {
                if (obj == null)
                    return false;
                else
                    return obj.id == PublicHolder.Instance.GlobalData.myId;
            });

            if (myself != null && isSyncBestScore) {
                PublicHolder.Instance.GlobalData.myBestScore = myself.thisWeekHighScore;
            }

            listFriend.Sort(new FriendPropertyComparedByScore());
        }

        /// <summary>
        /// Sets each entry's Idx to its current position; it is needed after any sort or insertion
        /// for Idx to match the list.
        /// </summary>
        public void Rerange() {
            for (int i = 0; i < listFriend.Count; i++)
                listFriend[i].Idx = i;
        }

        /// <summary>
        /// Appends the local player's current state as a new entry, with "0" for both time strings
        /// and 0 as AddMethod, then sorts and renumbers. It does not look for an existing entry for
        /// myId first.
        /// </summary>
        public void AddMyRecordAndRerange() {
            listFriend.Add(new FriendProperty(PublicHolder.Instance.GlobalData.myId, PublicHolder.Instance.GlobalData.myNickName,
                                              PublicHolder.Instance.GlobalData.myLastWeekScore, PublicHolder.Instance.GlobalData.myBestScore,
                                              PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName,
                                              PublicHolder.Instance.GlobalData.ninjaInUse.NinjaLevel, PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.weaponID,
                                              PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.curLevel,
                                              PublicHolder.Instance.GlobalData.Title.Fame, PublicHolder.Instance.GlobalData.Title.Title, "0",
                                              PublicHolder.Instance.GlobalData.ninjaInUse.DragonName, PublicHolder.Instance.GlobalData.ninjaInUse.DragonLevel,
                                              "0", PublicHolder.Instance.GlobalData.mySnType, PublicHolder.Instance.GlobalData.mySnId,
                                              PublicHolder.Instance.GlobalData.isRejectReceiveEnergy, 0,
                                              PublicHolder.Instance.GlobalData.bSpecialTitle, PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex));
            Sort();
            Rerange();
        }

        /// <summary>
        /// Fame is only ever raised here. A higher global fame copies fame and title into the local
        /// player's entry, reorders and renumbers the list, and asks CSNinja to rebuild the friend
        /// rank view. Equal or lower fame, or no entry for the local player, changes nothing.
        /// </summary>
        public void UpdateMyFame() {
            FriendProperty mySelf = listFriend.Find(delegate(FriendProperty someone) {
                return someone.id == PublicHolder.Instance.GlobalData.myId;
            });

            if (mySelf != null) {
                uint iCurFame = PublicHolder.Instance.GlobalData.Title.Fame;
                if (iCurFame > mySelf.fame) {
                    mySelf.fame = iCurFame;
                    mySelf.title = PublicHolder.Instance.GlobalData.Title.Title;

                    Sort();
                    Rerange();
                    CSNinja.singleNinja.InitialFriendRankView();
                }
            }
        }

        /// <summary>
        /// Removes the entry at _idx when it is in range, then renumbers from that position onward.
        /// Example: deleting index 2 of 5 shifts the old entries 3 and 4 to positions 2 and 3 and
        /// sets their Idx to match. A negative index removes nothing and renumbers the whole list.
        /// </summary>
        public void DelFriend(int _idx) {
            if (_idx >= 0 && _idx < listFriend.Count)
                listFriend.RemoveAt(_idx);
            for (int i = Math.Max(_idx, 0); i < listFriend.Count; i++)
                listFriend[i].Idx = i;
        }
    }
    #endregion
    #endregion

    #region Compition PropertyAndTitle & PropertyList & CompetitionComparer  &  CompetitionList

    /// <summary>
    /// Shared fields for any ranked player entry in the friend and competition lists. Weapon
    /// picture names are looked up from weaponID on each read.
    /// </summary>
    public class CharacterProperty {
        public uint id;
        public string nickname;
        public uint lastWeekHighScore;
        public uint thisWeekHighScore;
        public NinjaName ninja;
        public byte NinjaLevel;
        public int weaponID;
        public int SwordLevel;
        public uint fame;
        public TitleName title;
        public int Idx;
        public DragonName dragon;
        public byte dragonLevel;
        public byte SnType;
        public string SnID;
        public byte bSpecialTitleTag;

        private byte mSkinIndex;
        private CharacterDetails mCharDetails;

        public string weaponPic {
            get {
                return PublicHolder.Instance.GlobalData.GetWeaponPicByID(this.weaponID);
            }
        }

        public string namePic {
            get {
                return PublicHolder.Instance.GlobalData.GetWeaponNamePicByID(this.weaponID);
            }
        }

        /// <summary>
        /// The getter returns 0 when the stored index is at or beyond SkinCount or when the ninja
        /// has no dress-up, so the value read can differ from the one stored. The setter clamps
        /// into 0 to SkinCount - 1.
        /// </summary>
        public byte SkinIndex {
            get {
                if (mSkinIndex >= PublicHolder.Instance.GlobalData.SkinCount ||
                    PublicHolder.Instance.GlobalData.isNinjaHasUpDress(ninja) == false)
                    return 0;
                return mSkinIndex;
            }
            set {
                mSkinIndex = (byte)Mathf.Clamp(value, 0, PublicHolder.Instance.GlobalData.SkinCount - 1);
            }
        }

        /// <summary>
        /// The ninja's number and its effective skin joined by an underscore; for example, ninja 3
        /// with skin 1 gives "3_1".
        /// </summary>
        public string Suffix {
            get {
                return ((int)ninja)+"_"+SkinIndex;
            }
        }

        public CharacterDetails CharDetails { get { return mCharDetails; } set { mCharDetails = value; } }
    }

    /// <summary>
    /// Same ordering as FriendPropertyComparedByScore but without the local-player tie rule: score
    /// descending, then fame descending, then id ascending.
    /// </summary>
    public class CharacterPropertyComparedByScore : IComparer<CharacterProperty> {
        public int Compare(CharacterProperty _left, CharacterProperty _right) {
            if (_left == null || _right == null) {
                return 0;
            } else if (_left.thisWeekHighScore.CompareTo(_right.thisWeekHighScore) == 0) {
                if (_left.fame.CompareTo(_right.fame) != 0) {
                    return -_left.fame.CompareTo(_right.fame);
                } else {
                    return _left.id.CompareTo(_right.id);
                }
            } else {
                return -_left.thisWeekHighScore.CompareTo(_right.thisWeekHighScore);
            }
        }
    }

    public class CompetitionProperty : CharacterProperty {
        public int rankDiff;
        public bool isClickAddFriend;

        /// <summary>
        /// Short form for entries known only by ninja, name, title, score and id. The remaining
        /// fields keep their defaults, including Idx 0 rather than the -1 set by the full
        /// constructor.
        /// </summary>
        public CompetitionProperty(NinjaName _nn, string _name, TitleName _titile, uint _score, uint _id) {
            ninja = _nn;
            nickname = _name;
            title = (TitleName)PublicHolder.Instance.GlobalData.AdjustTitle((int)_titile);
            thisWeekHighScore = _score;
            rankDiff = 0;
            id = _id;
            SnType = 0;
        }

        public CompetitionProperty(uint _id, string _nickname, uint _lastWeekHighScore,
                                   uint _thisWeekHighScore, NinjaName _ninja, byte _NinjaLevel,
                                   int _sword, int _SwordLevel,
                                   uint _fame, TitleName _title, DragonName _dragon, byte _dragonlv,
                                   byte _bTitle, byte _skinIndex) {
            id = _id;
            nickname = _nickname;
            lastWeekHighScore = _lastWeekHighScore;
            thisWeekHighScore = _thisWeekHighScore;
            if ((int)_ninja < 0 || (int)_ninja >= PublicHolder.Instance.GlobalData.NinjaKind)
                ninja = NinjaName.XiaoHei;
            else
                ninja = _ninja;
            NinjaLevel = _NinjaLevel;
            // An unrecognised weapon id is replaced by the default weapon template's id.
            if (PublicHolder.Instance.GlobalData.IsWeaponIDCorrect(_sword))
                weaponID = _sword;
            else
                weaponID = PublicHolder.Instance.GlobalData.weaponTemp_Default.id;
            SwordLevel = _SwordLevel;
            fame = _fame;
            title = (TitleName)PublicHolder.Instance.GlobalData.AdjustTitle((int)_title);
            dragon = _dragon;
            dragonLevel = _dragonlv;

            Idx = -1;
            SnType = 0;
            bSpecialTitleTag = _bTitle;
            // Assigned through SkinIndex, so the value is clamped like any other setter call.
            SkinIndex = _skinIndex;
        }
    }

    #region <LastWeekScorePakComparedByLastRound>
    /// <summary>
    /// Orders last-week packs by score, highest first. Equal scores compare as 0, and List.Sort is
    /// not stable, so the order of tied packs is unspecified.
    /// </summary>
    public class LastWeekScorePackComparedByLastRound : IComparer<LastWeekScorePack> {
        public int Compare(LastWeekScorePack _left, LastWeekScorePack _right) {
            if (_left == null || _right == null) {
                return 0;
            } else {
                return -_left.score.CompareTo(_right.score);
            }
        }
    }
    #endregion

    #region <CompetitionPropertyComparedByCurrRound>
    /// <summary>
    /// Puts the local player last when their current score is 0; on an unsigned value the &lt;= 0
    /// test matches only 0. Otherwise the order is score descending, then title by enum value
    /// descending, then id ascending.
    /// </summary>
    public class CompetitionPropertyComparedByCurrRound : IComparer<CompetitionProperty> {
        public int Compare(CompetitionProperty _left, CompetitionProperty _right) {
            if (_left == null || _right == null) {
                return 0;
            } else if (_left.id == PublicHolder.Instance.GlobalData.myId && _left.thisWeekHighScore <= 0) {
                return 1;
            } else if (_right.id == PublicHolder.Instance.GlobalData.myId && _right.thisWeekHighScore <= 0) {
                return -1;
            } else {
                if (_left.thisWeekHighScore == _right.thisWeekHighScore) {
                    if (_left.title.CompareTo(_right.title) != 0) {
                        return -_left.title.CompareTo(_right.title);
                    } else {
                        return _left.id.CompareTo(_right.id);
                    }
                } else {
                    return -_left.thisWeekHighScore.CompareTo(_right.thisWeekHighScore);
                }
            }
        }
    }
    #endregion

    #region Competition
    public partial class Competition {
        private List<CompetitionProperty> listCompetition = new List<CompetitionProperty>();
        public Competition() {
        }

        public int Count {
            get { return listCompetition.Count; }
        }
        public List<CompetitionProperty> ListAllCompetition {
            get { return listCompetition; }
        }

        /// <summary>
        /// Ignores an id already in the list, so repeated data does not duplicate players; the
        /// check scans the whole list each time.
        /// </summary>
        public void AddCompetitionProperty(uint _id, string _nickname, uint _lastWeekHighScore,
                                           uint _thisWeekHighScore, NinjaName _ninja, byte _NinjaLevel,
                                           int _sword, int _SwordLevel,
                                           uint _fame, TitleName _title, DragonName _dragon, byte _dragonLv, byte _bTitle,
                                           byte _skinIndex) {
            for (int i = 0; i < listCompetition.Count; i++) {
                if (listCompetition[i].id == _id) {
                    return;
                }
            }
            listCompetition.Add(new CompetitionProperty(_id, _nickname, _lastWeekHighScore,
                                                        _thisWeekHighScore, _ninja, _NinjaLevel, _sword,
                                                        _SwordLevel, _fame, _title, _dragon, _dragonLv,
                                                        _bTitle, _skinIndex));
        }

        /// <summary>
        /// Keeps the same list object when one exists, so references from ListAllCompetition see
        /// the emptied list.
        /// </summary>
        public void Clear() {
            if (listCompetition != null)
                listCompetition.Clear();
            else
                listCompetition = new List<CompetitionProperty>();
        }

        /// <summary>
        /// With isResetMyScore, finds the local player's entry and, if isSyncBestScore is set,
        /// copies its score into myBestScore; a missing entry is logged. Sorting then uses
        /// CompetitionPropertyComparedByCurrRound, and Idx is left for Rerange.
        /// </summary>
        public void Sort(bool isResetMyScore, bool isSyncBestScore = true) {

            if (isResetMyScore) {
                CompetitionProperty myself = listCompetition.Find(delegate(CompetitionProperty obj) {
                    if (obj == null)
                        return false;
                    else
                        return obj.id == PublicHolder.Instance.GlobalData.myId;
                });

                if (myself != null) {
                    if (isSyncBestScore) {
                        PublicHolder.Instance.GlobalData.myBestScore = myself.thisWeekHighScore;
                    }
                } else {
                    PublicHolder.Instance.GlobalData.Logger(" Can not find the matching id ", true);
                }
            }
            listCompetition.Sort(new CompetitionPropertyComparedByCurrRound());
        }

        public void Rerange() {
            for (int i = 0; i < listCompetition.Count; i++)
                listCompetition[i].Idx = i;
        }

        /// <summary>
        /// Only refreshes an entry for myId that is already in the list; when none exists, nothing
        /// is added or changed.
        /// </summary>
        public void AddMyRecord() {
            CompetitionProperty mySelf = listCompetition.Find(delegate(CompetitionProperty obj) {
                if (obj == null)
                    return false;
                else
                    return obj.id == PublicHolder.Instance.GlobalData.myId;
            });

            if (mySelf != null) {
                mySelf.nickname = PublicHolder.Instance.GlobalData.myNickName;
                mySelf.ninja = PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName;
                mySelf.NinjaLevel = PublicHolder.Instance.GlobalData.ninjaInUse.NinjaLevel;
                mySelf.weaponID = PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.weaponID;
                mySelf.SwordLevel = PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.curLevel;
                mySelf.fame = PublicHolder.Instance.GlobalData.Title.Fame;
                mySelf.title = PublicHolder.Instance.GlobalData.Title.Title;
                mySelf.dragon = PublicHolder.Instance.GlobalData.ninjaInUse.DragonName;
                mySelf.dragonLevel = PublicHolder.Instance.GlobalData.ninjaInUse.DragonLevel;

                // The flow then runs the other way: the entry's weekly scores, taken from the list
                // data, overwrite the global myLastWeekScore and myBestScore.
                PublicHolder.Instance.GlobalData.myLastWeekScore = mySelf.lastWeekHighScore;
                PublicHolder.Instance.GlobalData.myBestScore = mySelf.thisWeekHighScore;
            }
        }
    }
    #endregion
    #endregion
}
