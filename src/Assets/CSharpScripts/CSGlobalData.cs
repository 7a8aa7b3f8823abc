/*
 * Keeps game-side records for daily missions, tutorials, title missions, gift packages and in-game
 * messages as nested types of CSGlobalData. TutorialSystem owns two lists of TutorialProperty. The
 * first holds tutorials and title exams, built once by InitTutorialSystem from CSLevelData entries
 * and marked from server strings. The second holds four title missions whose states come from
 * server byte tags. A title mission request passes a heartbeat check, then registers a handler
 * that removes itself when called, sends the request and passes the reply to
 * SyncTitleMissionWithLocalData, which raises GetTitleMission. GiftSystem keys GiftPackage records
 * by gift code, and MsgUnit turns a message type and raw content into a title, sender and display
 * text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using DataFormat;

public partial class CSGlobalData : MonoBehaviour {

	//日常任务的管理类.
	public partial class DailyUnit{

		public string GetTimeLeft()
		{
			// endEmergencyTime is declared elsewhere in the partial DailyUnit; a deadline already
			// reached returns the fixed "TIME OVER" text.
			TimeSpan timeLeft = endEmergencyTime - DateTime.Now;
			if (timeLeft.Ticks <= 0)
				return "TIME OVER";

			// Days and hours are folded into minutes, so the minute part can exceed 59; for
			// example 1 day 2 minutes gives 1442.
			long minute = timeLeft.Days * 24 * 60 + timeLeft.Hours * 60 + timeLeft.Minutes;
			int second = timeLeft.Seconds;
			// One second is taken off the displayed value, borrowing from the minutes when seconds
			// are zero: 5 min 30 s shows "05:29", and 2 min 0 s becomes minute 1, second 59, shown
			// as "01:59".
			if (second == 0)
			{
				second = 59;
				minute--;
			}
			else
				second--;

			// Values below 10 get a leading zero so both parts show at least two digits.
			string minuteInString = minute < 10 ? "0" + minute.ToString() : minute.ToString();
			string secondInString = second < 10 ? "0" + second.ToString() : second.ToString();
			return minuteInString + ":" + secondInString;
		}

		/// <summary>
		/// Holds one target amount for each DMType counter, which GetTargetAmout reads back by
		/// type.
		/// </summary>
		public class MissionTarget {
			private uint mDistance;
			private uint mScore;
			private int mEnemy;
			private byte mFriend;
			private uint mCoin;
			private byte mSkillBall;
			private byte mRideDragonCount;
			private byte mUseContinueCount;
			private byte mDeathTime;
			private int mRollCount;
			private byte mKillBatCount;
			private byte mUsePaperCount;
			
			public MissionTarget(uint _dis,uint _score,int _enemy,byte _friend,uint _coin,byte _skillBall,
			                     byte _rideDragon,byte _useContinueCount,
			                     byte _death,int _rollCout,byte _killbat,byte _usePaper){
				mDistance = _dis;
				mScore = _score;
				mEnemy = _enemy;
				mFriend = _friend;
				mCoin = _coin;
				mSkillBall = _skillBall;
				mRideDragonCount = _rideDragon;
				mUseContinueCount = _useContinueCount;
				mDeathTime = _death;
				mRollCount = _rollCout;
				mKillBatCount = _killbat;
				mUsePaperCount = _usePaper;
			}
			
			/// <summary>
			/// Signed fields are cast to uint, so a negative enemy or roll target comes back as a
			/// large unsigned number; a DMType without a case here returns 0.
			/// </summary>
			public uint GetTargetAmout(DMType _type)
			{
				switch (_type) {
				case DMType.Distance:return mDistance;
				case DMType.Score:return mScore;
				case DMType.Enemy:return (uint)mEnemy;
				case DMType.Friend:return mFriend;
				case DMType.Coin:return mCoin;
				case DMType.SkillBall:return mSkillBall;
				case DMType.RideDragonCount:return mRideDragonCount;
				case DMType.UseContinueCount:return mUseContinueCount;
				case DMType.DeathTime:return mDeathTime;
				case DMType.RollingTime:return (uint)mRollCount;
				case DMType.KillBatCount:return mKillBatCount;
				case DMType.UseToiletPaper:return mUsePaperCount;
					
				}
				
				return 0;
			}
		}
		
	}

	//教程的管理类.
	public class TutorialProperty{
		private int _index;
		private string _name;
		private int _bonusOfJade;
		private int _bonusOfFame;
		private int _useScene;
		private NinjaName _useNinja;
		private SwordName _useSword;
		private TutorialState _state;
		private string _game;

		private byte mStateTag;

		/// <summary>
		/// _tutorial is read as "name,jade,fame,scene,ninja,sword@game". The first four fields and
		/// the text after '@' are required, so a missing field or '@' throws from the indexing or
		/// from Convert.ToInt32.
		/// </summary>
		public TutorialProperty(int _idx,string _tutorial){
			this._index = _idx;
			string[] tmp = _tutorial.Split('@');
			string[] content = tmp[0].Split(',');
			_name = content[0];
			_bonusOfJade = Convert.ToInt32(content[1]);
			_bonusOfFame = Convert.ToInt32(content[2]);
			_useScene = Convert.ToInt32(content[3]);
			// A missing or non-numeric ninja field falls back to NinjaName.XiaoHei, because the
			// catch covers both an out-of-range index and a format error.
			try{
			_useNinja =(NinjaName) Convert.ToInt32(content[4]);
			}
			catch(Exception){
				_useNinja = NinjaName.XiaoHei;
			}
			// The sword field has the same fallback, to SwordName.Default.
			try{
			_useSword = (SwordName)Convert.ToInt32(content[5]);}
			catch(Exception){
				_useSword = SwordName.Default;
			}
			// Every entry starts Locked until server data or SyncLocalTitleMission changes it.
			_state = TutorialState.Locked;
			_game = tmp[1];
		}

		public int Index{
			get{return _index;}
		}

		public string Name{
			get{return _name;}
		}

		public int BonusOfJade{
			get{return _bonusOfJade;}
		}

		public int BonusOfFame{
			get{return _bonusOfFame;}
		}

		public int UseScene{
			get{return _useScene;}
		}

		public NinjaName UseNinja{
			get{return _useNinja;}
		}

		public SwordName UseSword{
			get{return _useSword;}
		}

		public TutorialState State{
			get{return _state;}
			set{_state = value;}
		}

		public string Game{
			get{return _game;}
		}

		/// <summary>
		/// Raw tag last given to SyncLocalTitleMission, kept as received even when it was not a
		/// number (stored then as 0).
		/// </summary>
		public byte StateTag{get{return mStateTag;}}

		/// <summary>
		/// 0:locked, odd:not passed, even:passed
		/// </summary>
		/// <param name="_mission">Mission.</param>
		public void SyncLocalTitleMission(string _mission){
			byte tmpValue;
			// Text that does not parse as a byte (null, empty, negative or above 255) counts as 0,
			// i.e. Locked.
			if(!byte.TryParse(_mission,out tmpValue))tmpValue = 0;
			mStateTag = tmpValue;
			if(tmpValue == 0){
				_state = TutorialState.Locked;
				return ;
			}
			// An even tag only marks the entry Passed; name, bonuses and game keep whatever they
			// held before.
			if(tmpValue % 2 == 0){
				_state = TutorialState.Passed;
				return;
			}
			_state = TutorialState.NotPassed;
			// An odd tag carries the game index in its upper bits: tag 43 gives 43/2 = 21, so game
			// 21 is loaded. The index is clamped between TutorialCount+TitleExamCount (10) and
			// TutorialGameCount-1, keeping it inside the title mission games.
			string tmp = CSLevelData.Instance.GetTutorialGame(Mathf.Clamp(tmpValue/2,PublicHolder.Instance.GlobalData.Tutorial.TutorialCount+PublicHolder.Instance.GlobalData.Tutorial.TitleExamCount,CSLevelData.Instance.TutorialGameCount-1));
			// The loaded entry uses the same "name,jade,fame,...@game" layout as the constructor,
			// but only name, bonuses and game are refreshed; scene, ninja and sword stay as built.
			string[] tmp1 = tmp.Split('@');
			string[] content = tmp1[0].Split(',');
			_name = content[0];
			_bonusOfJade = Convert.ToInt32(content[1]);
			_bonusOfFame = Convert.ToInt32(content[2]);
			_game = tmp1[1];
		}
	}

	public class TutorialSystem {
		private List<TutorialProperty> _listOfTutorials;
		private List<TutorialProperty> mListofTitleMission;
		private List<TutorialProperty> _listOfUnlockedTutorials;
		/// <summary>
		/// Tutorials take indices 0 to mTutorialCount-1 and title exams the next mTitleExamCount
		/// indices, 6 and 4 as set in the constructor.
		/// </summary>
		private byte mTutorialCount;
		private byte mTitleExamCount;
		/// <summary>
		/// Size of the game pool for each of the four title mission tiers;
		/// GetTitleMissionStartIndex adds these up to find where each pool starts.
		/// </summary>
		private byte[] mTitleMissionCount;
		/// <summary>
		/// Raised only after SyncTitleMissionWithLocalData has updated every title mission without
		/// an exception.
		/// </summary>
		public event Action GetTitleMission;
		/// <summary>
		/// 是否所有的title mission的信息都从server端获取到了~~~.
		/// </summary>
		private bool mIsTitleMissionInit;

		public TutorialSystem(){
			this._listOfTutorials = new List<TutorialProperty>();
			this.mListofTitleMission = new List<TutorialProperty>();
			// With 6 tutorials and 4 title exams, game indices 0 to 9 belong to them and title
			// mission pools start at index 10.
			this.mTutorialCount = 6;
			this.mTitleExamCount = 4;
			this.mTitleMissionCount = new byte[]{8,7,5,4};
			// One title mission entry per tier, first filled from tutorial game entries 0 to 3; an
			// odd server tag later replaces name, bonuses and game.
			for(int i = 0;i < mTitleMissionCount.Length;i ++){
				mListofTitleMission.Add(new TutorialProperty(i,CSLevelData.Instance.GetTutorialGame(i)));
			}
		}

		public List<TutorialProperty> ListOfTutorials{
			get{return _listOfTutorials;}
		}

		public List<TutorialProperty> ListOfTitleMission{
			get{return mListofTitleMission;}
		}

		public byte TutorialCount{get{return mTutorialCount;}}

		public byte TitleExamCount{get{return mTitleExamCount;}}


		private bool mIsDirdy = true;
		/// <summary>
		/// Rebuilt while mIsDirdy is true by scanning only the first mTutorialCount entries, so
		/// title exams never appear here. Indexing needs at least that many entries, which
		/// InitTutorialSystem provides; before it runs the loop throws.
		/// </summary>
		public List<TutorialProperty> ListOfUnlockedTutorials{
			get{			
				if(mIsDirdy){
					if(_listOfUnlockedTutorials == null){
						_listOfUnlockedTutorials = new List<TutorialProperty>();
					}
					else _listOfUnlockedTutorials.Clear();


					CSGlobalData data = PublicHolder.Instance.GlobalData;
					for(int i = 0;i < mTutorialCount;i ++){
						// Null entries and Locked entries are skipped; Passed and NotPassed ones
						// are both listed.
						if(_listOfTutorials[i] == null)continue;
						if(_listOfTutorials[i].State == TutorialState.Locked)continue;
						_listOfUnlockedTutorials.Add(_listOfTutorials[i]);
					}
				}
				return _listOfUnlockedTutorials;
			}
		}

		/// <summary>
		/// Counts NotPassed entries among the tutorials only, bounded by the list size so it works
		/// before InitTutorialSystem fills the list.
		/// </summary>
		public byte NotFinishTutorialCount(){
			byte tmpCount = 0;
			for(int i = 0;i < Mathf.Min(mTutorialCount,_listOfTutorials.Count);i ++){
				TutorialProperty tp = _listOfTutorials[i];
				if(tp == null)continue;
				if(tp.State == TutorialState.NotPassed){
					tmpCount ++;
				}
			}
			return tmpCount;
		}

		public byte NotFinishTitleMissionCount(){
			byte tmpCount = 0;
			// Before the server sync, the count is estimated from the player's title rank using
			// the same thresholds (2, 3, 5, 7) that decide which tiers get a mission rolled. For
			// example, a title value of 4 gives 2.
			if(IsTitleMissionInit){
				for(int i = 0;i < mListofTitleMission.Count;i ++){
					TutorialProperty tp = mListofTitleMission[i];
					if(tp == null)continue;
					if(tp.State == TutorialState.NotPassed){
						tmpCount++;
					}
				}
			}else{
				if((int)PublicHolder.Instance.GlobalData.Title.Title < 2)tmpCount = 0;
				else if((int)PublicHolder.Instance.GlobalData.Title.Title < 3)tmpCount = 1;
				else if((int)PublicHolder.Instance.GlobalData.Title.Title < 5)tmpCount = 2;
				else if((int)PublicHolder.Instance.GlobalData.Title.Title < 7)tmpCount = 3;
				else tmpCount = 4;
			}

			return tmpCount;
		}

		public string GetTitleMissionNameByIndex(int _index){
			// Maps a tier index 0 to 3 to its display name; any other index gives an empty string.
			switch (_index) {
			case 0:return "下忍修行";
			case 1:return "中忍修行";
			case 2:return "上忍修行";
			case 3:return "狂忍修行";
			}
			return string.Empty;
		}

		public bool CheckIfTutorial(){
			// Checks whether the selected entry is one of the tutorial or title exam objects;
			// title mission entries live in a separate list, so they give false.
			if(_listOfTutorials.Contains(CSNinja.singleNinja.SelectedTP)){
				return true;
			}
			return false;
		}

		private bool _hasInited;
		public void InitTutorialSystem(){
			// Runs once. Later calls change nothing, even if the server pass strings in GlobalData
			// have changed since.
			if(!_hasInited){
				_listOfTutorials.Clear();
				// Builds entries 0 to 9 from CSLevelData in index order, so list position equals
				// TutorialProperty.Index, which CheckIfNewTeaching depends on.
				for(int i = 0;i < mTutorialCount+mTitleExamCount;i ++){
					_listOfTutorials.Add(new TutorialProperty(i,CSLevelData.Instance.GetTutorialGame(i)));
				}
				UndateStatesFromServer(PublicHolder.Instance.GlobalData.mNotPassedFromServer,PublicHolder.Instance.GlobalData.mPassedFromServer);
				_hasInited = true;
			}
		}
		
		/// <summary>
		/// Gets the title mission from server.
		/// </summary>
		/// <param name="isHeartBeat">If set to <c>true</c> is heart beat.</param>
		public void GetTitleMissionFromServer(bool isHeartBeat = true){
			// With isHeartBeat true, a failed heartbeat defers the request until
			// NetStatusChangedEvent reports a status. Passing false skips the check and goes
			// straight to the request.
			if(isHeartBeat){
				if(!PublicHolder.Instance.GlobalData.client.HeartBeat()){
					// Removing before adding keeps one subscription even if this runs several
					// times before the network event arrives.
					PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnGetTitleMissionFromServer;
					PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnGetTitleMissionFromServer;
					CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
					PublicHolder.Instance.GlobalData.EnableServer(false);
				}else{
					OnGetTitleMissionFromServer(true);
				}
			}else{
				OnGetTitleMissionFromServer(true);
			}
		}
		
		
		private void OnGetTitleMissionFromServer(bool isConnected){
			CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
			// The handler unsubscribes itself so a later status change does not fire another
			// request.
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnGetTitleMissionFromServer;
			if(isConnected){
				// Same remove-then-add pattern so the reply is handled once.
				PublicHolder.Instance.NetworkCallback.Callback_GetTitleMissionInfo_Event -= OnGetTitleMissionInfo;
				PublicHolder.Instance.NetworkCallback.Callback_GetTitleMissionInfo_Event += OnGetTitleMissionInfo;
				PublicHolder.Instance.GlobalData.client.GetTitleMissionInfo(PublicHolder.Instance.GlobalData.myId,true);
				CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			}
		}
		
		private void OnGetTitleMissionInfo(bool isSuccess,Table tab){
			CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
			PublicHolder.Instance.NetworkCallback.Callback_GetTitleMissionInfo_Event -= OnGetTitleMissionInfo;
			if(isSuccess){
				// Receiving no row is handled by rolling and sending fresh missions through
				// InitTitleMissionFromServer, without another heartbeat since the connection just
				// answered.
				if(tab == null || tab.Value.Count <= 0){
					InitTitleMissionFromServer(false);
				}else if(tab.FieldCount > 3){
					SyncTitleMissionWithLocalData(tab.Value[0][0],tab.Value[0][1],tab.Value[0][2],tab.Value[0][3]);
				}
			}else{
				PublicHolder.Instance.GlobalData.Logger("On Get Title Mission Info Failed!",true);
			}
		}
		/// <summary>
		/// Syncs the title mission with local data.
		/// </summary>
		/// <param name="missions">Missions.</param>
		public void SyncTitleMissionWithLocalData(params string[] missions){
			try{
				for(int i = 0;i < mListofTitleMission.Count;i ++){
					mListofTitleMission[i].SyncLocalTitleMission(missions[i]);
				}

				mIsTitleMissionInit = true;
				if(GetTitleMission != null)GetTitleMission();
			}catch(Exception ex){
				PublicHolder.Instance.GlobalData.Logger(" sync title mission with local data" + ex.Message,true);
				return;
			}
		}

		/// <summary>
		/// Inits the title mission.
		/// </summary>
		/// <param name="isHeartBeat">If set to <c>true</c> is heart beat.</param>
		public void InitTitleMissionFromServer(bool isHeartBeat = true){
			// Same heartbeat gating as GetTitleMissionFromServer, leading to
			// OnInitTitleMissionFromServer.
			if(isHeartBeat){
				if(!PublicHolder.Instance.GlobalData.client.HeartBeat()){
					PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnInitTitleMissionFromServer;
					PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnInitTitleMissionFromServer;
					CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
					PublicHolder.Instance.GlobalData.EnableServer(false);
				}else{
					OnInitTitleMissionFromServer(true);
				}
			}else{
				OnInitTitleMissionFromServer(true);
			}
		}
		
		private void OnInitTitleMissionFromServer(bool isSuccess){
			CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnInitTitleMissionFromServer;
			
			if(isSuccess){
				PublicHolder.Instance.NetworkCallback.Callback_InitTitleMission_Event -= OnInitTitleMissionBack;
				PublicHolder.Instance.NetworkCallback.Callback_InitTitleMission_Event += OnInitTitleMissionBack;

				CSCallBackEvent.singleCallBack.isShowWaitCircle = true;

				// Tiers the player has not reached stay 0, which SyncLocalTitleMission reads as
				// Locked.
				byte chunin = 0;
				byte chuninPromotion = 0;
				byte jounin = 0;
				byte jouninPromotion = 0;
				if((int)PublicHolder.Instance.GlobalData.Title.Title >= 2){
					// Random.Range with int arguments excludes the upper bound, so the roll is 0
					// to count-1 within the tier's pool.
					chunin = (byte)UnityEngine.Random.Range(0,mTitleMissionCount[0]);
					// Encoded as an odd tag, (game index)*2+1: tier 1 starts at 18, and a roll of
					// 3 gives (18+3)*2+1 = 43, which SyncLocalTitleMission reads as NotPassed with
					// game 21.
					chunin = (byte)((GetTitleMissionStartIndex(0)+chunin)*2+1);
				}

				if((int)PublicHolder.Instance.GlobalData.Title.Title >= 3){
					chuninPromotion = (byte)UnityEngine.Random.Range(0,mTitleMissionCount[1]);
					chuninPromotion = (byte)((GetTitleMissionStartIndex(1)+chuninPromotion)*2+1);
				}

				if((int)PublicHolder.Instance.GlobalData.Title.Title >= 5){
					jounin = (byte)UnityEngine.Random.Range(0,mTitleMissionCount[2]);
					jounin = (byte)((GetTitleMissionStartIndex(2)+jounin)*2+1);
				}

				if((int)PublicHolder.Instance.GlobalData.Title.Title >= 7){
					jouninPromotion = (byte)UnityEngine.Random.Range(0,mTitleMissionCount[3]);
					jouninPromotion = (byte)((GetTitleMissionStartIndex(3)+jouninPromotion)*2+1);
				}
				PublicHolder.Instance.GlobalData.client.InitTitleMission(PublicHolder.Instance.GlobalData.myId,
				                                                         chunin,chuninPromotion,jounin,jouninPromotion,true);
			}else{
				PublicHolder.Instance.GlobalData.Logger("on init title mission from server fail :: " ,true);
			}
		}

		/// <summary>
		/// Reply to InitTitleMission; a successful table with at least four fields is synced the
		/// same way as a fetched one.
		/// </summary>
		private void OnInitTitleMissionBack(bool isSuccess,Table tab){
			CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
			PublicHolder.Instance.NetworkCallback.Callback_InitTitleMission_Event -= OnInitTitleMissionBack;
			if(isSuccess){
				if(tab != null && tab.FieldCount > 3){
					SyncTitleMissionWithLocalData(tab.Value[0][0],
					                              tab.Value[0][1],tab.Value[0][2],tab.Value[0][3]);
					
				}
			}else{
				PublicHolder.Instance.GlobalData.Logger(" On get title Mission info fail ~~~",true);
			}
		}
		/// <summary>
		/// Unlocks the title mission.
		/// </summary>
		public void UnlockTitleMission(){
			byte chunin = 0;
			byte chuninPromotion = 0;
			byte jounin = 0;
			byte jouninPromotion = 0;
			if((int)PublicHolder.Instance.GlobalData.Title.Title >= 2){
				chunin = (byte)UnityEngine.Random.Range(0,mTitleMissionCount[0]);
				chunin = (byte)((GetTitleMissionStartIndex(0)+chunin)*2+1);
			}
			
			if((int)PublicHolder.Instance.GlobalData.Title.Title >= 3){
				chuninPromotion = (byte)UnityEngine.Random.Range(0,mTitleMissionCount[1]);
				chuninPromotion = (byte)((GetTitleMissionStartIndex(1)+chuninPromotion)*2+1);
			}
			
			if((int)PublicHolder.Instance.GlobalData.Title.Title >= 5){
				jounin = (byte)UnityEngine.Random.Range(0,mTitleMissionCount[2]);
				jounin = (byte)((GetTitleMissionStartIndex(2)+jounin)*2+1);
			}
			
			if((int)PublicHolder.Instance.GlobalData.Title.Title >= 7){
				jouninPromotion = (byte)UnityEngine.Random.Range(0,mTitleMissionCount[3]);
				jouninPromotion = (byte)((GetTitleMissionStartIndex(3)+jouninPromotion)*2+1);
			}

			PublicHolder.Instance.NetworkCallback.Callback_UnlockTitleMission_Event -= OnUnlockTitleMission;
			PublicHolder.Instance.NetworkCallback.Callback_UnlockTitleMission_Event += OnUnlockTitleMission;
			PublicHolder.Instance.GlobalData.client.UnlockTitleMission(PublicHolder.Instance.GlobalData.myId,
			                                                           chunin,chuninPromotion,jounin,jouninPromotion,true);
		}

		private void OnUnlockTitleMission(bool isSuccess,Table tab){
			PublicHolder.Instance.NetworkCallback.Callback_UnlockTitleMission_Event -= OnUnlockTitleMission;
			if(isSuccess){
				// A successful reply without at least four fields is logged rather than synced.
				if(tab != null && tab.FieldCount > 3){
					SyncTitleMissionWithLocalData(tab.Value[0][0],tab.Value[0][1],tab.Value[0][2],tab.Value[0][3]);
				}else PublicHolder.Instance.GlobalData.Logger("Inside on unlock title mission fail ~~~",true);
			}else{
				PublicHolder.Instance.GlobalData.Logger(" on unlock title mission fail .",true);
			}
		}

		/// <summary>
		/// Checks if any title mission.
		/// </summary>
		/// <returns><c>true</c>, if any title mission was checked, <c>false</c> otherwise.</returns>
		public bool CheckAnyTitleMission(){
			// Returns at the first NotPassed title mission; the answer reflects local state, which
			// before the server sync still holds the Locked states from construction.
			for(int i = 0;i < mListofTitleMission.Count;i ++){
				TutorialProperty tp = mListofTitleMission[i];
				if(tp == null)continue;
				if(tp.State == TutorialState.NotPassed){
					return true;
				}
			}
			return false;
		}

		public bool IsTitleMissionInit{get{return mIsTitleMissionInit;}set{this.mIsTitleMissionInit = value;}}

		/// <summary>
		/// Both arguments must be non-null strings of indices wrapped in commas, such as ",0,3,",
		/// since matching looks for ",index,". An index in both strings ends Passed, and one in
		/// neither ends Locked.
		/// </summary>
		private void UndateStatesFromServer(string _notPassed,string _passed){
			for(int i = 0;i < _listOfTutorials.Count;i ++){
				TutorialProperty tp = _listOfTutorials[i];
				if(tp == null)continue;
				if(_passed.IndexOf(","+tp.Index.ToString()+",") >= 0){
					tp.State = TutorialState.Passed;
				}else if(_notPassed.IndexOf(","+tp.Index.ToString()+",") >= 0){
					tp.State = TutorialState.NotPassed;
				}else tp.State = TutorialState.Locked;
			}
		}

		/// <summary>
		/// Returns 10 plus the pool sizes of the earlier tiers: tier 0 starts at 10, tier 1 at 18,
		/// tier 2 at 25, tier 3 at 30.
		/// </summary>
		private byte GetTitleMissionStartIndex(int _count){
			byte sum = 0;
			for(int i = 0;i < _count;i ++){
				sum += mTitleMissionCount[i];
			}
			return (byte)(mTutorialCount+mTitleExamCount + sum);
		}
		
		public void CheckIfNewTeaching(TutorialKind _tk){
			// The TutorialKind value is used as a list index, so out-of-range values, or any value
			// before InitTutorialSystem, do nothing.
			if(_tk < 0 || (int)_tk >= _listOfTutorials.Count)return;
			TutorialProperty tp = _listOfTutorials[(int)_tk];
			if(tp != null){
				if(tp.State == TutorialState.Locked){
					// Only the six tutorials are reported to the server; a title exam turns
					// NotPassed locally only.
					if((int)_tk < 6){
						PublicHolder.Instance.GlobalData.client.UnlockTutorial(PublicHolder.Instance.GlobalData.myId,(byte)tp.Index,false);
					}
					tp.State = TutorialState.NotPassed;
				}
			}
		}
	}

	//应约券的管理系统.
	public class GiftPackage {
		private uint mGiftCode;
		private uint mJade;
		private uint mCoin;
		private byte mWind;
		private byte mFire;
		private byte mThunder;
		private byte mPaper;

		/// <summary>
		/// Setting goes through SetAll so construction and later updates assign the fields the same
		/// way.
		/// </summary>
		public GiftPackage(uint giftCode, uint jade, uint coin, byte wind, byte fire, byte thunder, byte paper) {
			this.SetAll(giftCode, jade, coin, wind, fire, thunder, paper);
		}

		public uint GiftCode {
			get {return this.mGiftCode;}
		}

		public uint Jade {
			get {return this.mJade;}
		}

		public uint Coin {
			get {return this.mCoin;}
		}

		public byte Wind {
			get {return this.mWind;}
		}

		public byte Fire {
			get {return this.mFire;}
		}

		public byte Thunder {
			get {return this.mThunder;}
		}

		public byte Paper {
			get {return this.mPaper;} 
		}

		public void SetAll(uint giftCode, uint jade, uint coin, byte wind, byte fire, byte thunder, byte paper) {
			this.mGiftCode = giftCode;
			this.mJade = jade;
			this.mCoin = coin;
			this.mWind = wind;
			this.mFire = fire;
			this.mThunder = thunder;
			this.mPaper = paper;
		}

	}

	public class GiftSystem {
		private Dictionary<uint, GiftPackage> mDictOfGift;

		public GiftSystem() {
			this.mDictOfGift = new Dictionary<uint, GiftPackage>();
		}

		public Dictionary<uint, GiftPackage> DictOfGift {
			get {return this.mDictOfGift;}
		}

		/// <summary>
		/// An existing package is updated in place, so any reference to it obtained earlier sees
		/// the new values.
		/// </summary>
		public void AddOrReplaceGift(uint giftCode, uint jade, uint coin, byte wind, byte fire, byte thunder, byte paper) {
			GiftPackage _pkg;
			if (this.mDictOfGift.TryGetValue(giftCode, out _pkg) && _pkg != null) {
				_pkg.SetAll(giftCode, jade, coin, wind, fire, thunder, paper);
			} else {
				this.mDictOfGift.Add(giftCode, new GiftPackage(giftCode, jade, coin, wind, fire, thunder, paper));
			}

		}

		/// <summary>
		/// Returns null when no package is stored for the code.
		/// </summary>
		public GiftPackage GetGiftByCode(uint giftCode) {
			GiftPackage _result;
			if (!this.mDictOfGift.TryGetValue(giftCode, out _result)) {
				_result = null;
			}
			return _result;
		}
	}

	//新型消息系统。
	public class MsgUnit {
		private MsgType mMsgType;
		private uint mSenderId;
		private string mBeginValid;
		private string mEndValid;
		private string mMsgContent;
		private bool mHasGift;
		private uint mGiftCode;
		private GiftLooking mGiftLooking;
		private uint mMsgId;
		private string mSenderName;
		private string mTitle;
		private int mFlag;
		public  int idx;
		private uint mType;
		private uint mTotalAmount;
		private uint mCurrentAmount;

		/// <summary>
		/// Used for normal message
		/// </summary>
		/// <param name="_title">_title.</param>
		/// <param name="_idx">_idx.</param>
		public MsgUnit(string _title,int _idx){
			idx = _idx;
			this.mTitle = _title;
			this.mMsgContent = string.Empty;
		}
		
		public MsgUnit(MsgType _msgType, 
		               uint _senderId, 
		               string _beginValid, 
		               string _endValid, 
		               string _msgContent, int _idx,
		               bool _hasGift,
		               uint _giftCode,
		               GiftLooking _giftLooking,
		               uint _msgId,
		               uint _type,
		               uint _total,
		               uint _current) {
			
			this.mMsgType = _msgType;
			this.mBeginValid = _beginValid;
			this.mEndValid = _endValid;
			this.mSenderId = _senderId;
			this.mHasGift = _hasGift;
			this.mGiftCode = _giftCode;
			this.mGiftLooking = _giftLooking;
			this.mMsgId = _msgId;

			// These go through the properties, so they are stored XORed with myuintSecretor rather
			// than as given.
			this.Type = _type;
			this.TotalAmount = _total;
			this.CurrentAmount = _current;
			// Title, sender name and display text are chosen per message type; for most types
			// _msgContent is the sender's name or raw text.
			switch (_msgType) {
			case global::MsgType.AddFriendConfirm:
				mTitle = "好友确认";
				mSenderName = _msgContent;
				mMsgContent = _msgContent + "  向您发来好友邀请";
				break;
			case global::MsgType.ContinueBonus:
				mTitle = "接力奖励";
				mSenderName = _msgContent;
				mMsgContent = _msgContent + "  使用你的角色接力,特来报恩！";
				break;
			case global::MsgType.Energy:
				// With no name in the content, the sender name is the text form of Encrypt applied
				// to the sender id.
				if(string.IsNullOrEmpty(_msgContent))mSenderName = PublicHolder.Instance.GlobalData.Encrypt(_senderId).ToString();
				else mSenderName = _msgContent.Trim();
				mTitle = "赠送饭团";
				mMsgContent = mSenderName + "  送来一个饭团，尽情跑吧！";
				break;
			case global::MsgType.AddFriendBonus:
				mTitle = "添加好友奖励";
				// The content is the number of friends added; empty or non-numeric content shows
				// 0.
				if(string.IsNullOrEmpty(_msgContent))mFlag = 0;
				else if(!int.TryParse(_msgContent,out mFlag)){mFlag = 0;}
				mSenderName = string.Empty;
				mMsgContent = "你己成功添加" + mFlag.ToString() + " 位好友，领取奖励吧！";
				break;
			case global::MsgType.TitleBonus:
				mTitle = "好友忍阶升级奖励";
				if(string.IsNullOrEmpty(_msgContent))mSenderName = PublicHolder.Instance.GlobalData.Encrypt(_senderId).ToString();
				else mSenderName = _msgContent.Trim();
				mMsgContent = mSenderName + "忍阶升级了，一起来分享吧！";
				break;
			case global::MsgType.ActivityPopUp:
				mTitle = "活动";
				mSenderName = "消息";
				mMsgContent = _msgContent;
				break;
			case global::MsgType.PaidInfo:
				mTitle = "支付确认";
				mSenderName = "系统";
				
				// Payment content forms: "0,0" selects one fixed text. Any other comma form puts
				// the part before the first comma into the purchase text, so "60,1" shows 60. "-1"
				// and "-2" select fixed texts, and anything else is shown as is.
				if (_msgContent.Contains(",")) {
					if(_msgContent.Equals("0,0")) {
						mMsgContent = "您已成功购买月卡!";
					}else mMsgContent = "您已成功购买 " + _msgContent.Substring(0,_msgContent.IndexOf(',')) + " 勾玉!";
				} else if(_msgContent.Trim().Equals("-1")) {
					mMsgContent = "您已成功购买商城礼包!";
				}else if(_msgContent.Trim().Equals("-2")) {
					mMsgContent = "复活奖励已发放！";
				}else {
					mMsgContent = _msgContent;
				}
				
				break;
			case global::MsgType.TextOnly:
				// "Title@@Body" splits at the first '@': "News@@Hello" gives title "News" and body
				// "Hello". With nothing after the "@@", the body and sender name stay null.
				if(_msgContent.Contains("@@")){
					int pos = _msgContent.IndexOf('@');
					mTitle = _msgContent.Substring(0,pos);
					if(_msgContent.Length > pos + 2){
						mMsgContent = _msgContent.Substring(pos+2,_msgContent.Length - pos - 2);
					}
				}else
				{
					mTitle = "系统消息";
					mSenderName = "系统消息";
					mMsgContent = _msgContent;
				}
				break;
			default:
				mTitle = "系统消息";
				mSenderName = "系统消息";
				mMsgContent = _msgContent;
				break;
			}
		}
		
		public MsgType MsgType {
			get {return this.mMsgType;}
			set {this.mMsgType = value;}
		}
		
		public uint SenderId {
			get {return this.mSenderId;}
		}
		
		public string BeginValid {
			get {return this.mBeginValid;}
		}
		
		public string EndValid {
			get {return this.mEndValid;}
		}
		
		public string MsgContent {
			get {return this.mMsgContent;}
			set {this.mMsgContent = value;}
		}
		
		public bool HasGift {
			get {return this.mHasGift;}
		}
		
		public uint GiftCode {
			get {return this.mGiftCode;}
		}
		
		public GiftLooking GiftLooking {
			get {return this.mGiftLooking;}
		}
		
		public uint MsgId {
			get {return this.mMsgId;}
		}
		
		public string SenderName{
			get{return mSenderName;}
		}
		
		public string Title{get{return mTitle;}}
		
		public int Flag{
			get{return mFlag;}
		}

		public uint Type{
			// Stored XORed with myuintSecretor and XORed again on read, so get returns the set
			// value only while myuintSecretor is unchanged.
			get{return mType^PublicHolder.Instance.GlobalData.myuintSecretor;}
			set{this.mType = value^PublicHolder.Instance.GlobalData.myuintSecretor;}
		}

		public uint TotalAmount{
			get{return mTotalAmount^PublicHolder.Instance.GlobalData.myuintSecretor;}
			set{this.mTotalAmount = value^PublicHolder.Instance.GlobalData.myuintSecretor;}
		}

		public uint CurrentAmount{
			get{return mCurrentAmount^PublicHolder.Instance.GlobalData.myuintSecretor;}
			set{this.mCurrentAmount = value^PublicHolder.Instance.GlobalData.myuintSecretor;}
		}


	}

	//消息管理类，负责从服务器 取得 && 添加 && 删除 消息对象.
	public partial class MessageSystem {
		/// <summary>
		/// One list of MsgUnit per message category, all created empty by the constructor.
		/// </summary>
		private List<MsgUnit> mListOfFanTuan;
		private List<MsgUnit> mListOfContinueInfo;
		private List<MsgUnit> mListOfFriendInfo;
		private List<MsgUnit> mListOfSystem;
		private List<MsgUnit> mListOfActivity;
		private List<MsgUnit> mListOfBroadCast;
		private List<MsgUnit> mListOfPreBroadCast;
		private bool mIsBroadCast;
		
		public MessageSystem() {
			this.mListOfFanTuan = new List<MsgUnit>();
			this.mListOfContinueInfo = new List<MsgUnit>();
			this.mListOfFriendInfo = new List<MsgUnit>();
			this.mListOfSystem = new List<MsgUnit>();
			this.mListOfBroadCast = new List<MsgUnit>();
			this.mListOfPreBroadCast = new List<MsgUnit>();
			this.mListOfContinueInfo = new List<MsgUnit>();
			this.mListOfActivity = new List<MsgUnit>();
		}

	}


}
