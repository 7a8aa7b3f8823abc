/*
 * Shows a detail popup for one player, picked either from the ranking list or from the friend
 * list. It also lets the user add that player as a friend or delete them, over a network round
 * trip. ShowFriendWindow fills the labels and keeps the selection in fields that the click
 * handlers read later: `cp` for adding and `iFriendIndex` for deleting. Every network action
 * follows the same chain. A heartbeat check runs first, an optional wait for the connection status
 * event comes next, then the request is sent and a result callback unsubscribes itself. Buttons
 * and panels are hidden by setting localScale to zero and shown by setting it to one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DataFormat;
using GameProto;

public class CSFriendWindow : MonoBehaviour
{
	public Vector3 vPosOnCamera;
	public SpriteText STFriName;		//昵称
	public SpriteText STFriendID;	//ID
	public CCNumericSprite STFriNinjaLv;
	public CSReuseablePicture PSWeapon;	//武器显示
	public SpriteText STFriWepLv;
	
	
	public Transform TrBtnDelFriend;
	public Transform TrBtnAddFriend;
	public Transform TrNextContinueTime;	//下次续接时间
	public SpriteText STNextContineTime;
	/// <summary>
	/// True while the continue-time label is counting down. Update polls `coolDownFP` only while
	/// this is set.
	/// </summary>
	bool isCoolDown;
	CSGlobalData.FriendProperty coolDownFP;
	public Transform TrDelFriend;		// 删除好友
	public SpriteText STDelFriendDes;
	
	public CCScrollList FriendCharList;		//列表
	public Transform[] CharListBtn;
	public Transform[] DragonListBtn;
	public Transform TrCharList;
	public Transform TrDragonList;
	public PackedSprite[] DragonHead;
	public PackedSprite[] DragonName;
	
	public SpriteText PvPWin;
	/// <summary>
	/// Index into ListAllFriend for the friend shown. It is set only when the delete button is made
	/// visible, and the delete flow reads it later.
	/// </summary>
	int iFriendIndex;
	/// <summary>
	/// Ranking entry shown by the last rank-list call. The add-friend request uses its id, and the
	/// result handler marks it as already clicked.
	/// </summary>
	CSGlobalData.CompetitionProperty cp;
	// Use this for initialization
	
	void Start ()
	{
		// Parents the window to the main camera, so vPosOnCamera keeps it at a fixed spot in view.
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
	}
	
	void Update()
	{
		// Polls only on every 30th frame instead of every frame.
		if(isCoolDown && Time.frameCount % 30 == 0)//每0.5s检查一次
		{	//	update cool down!
			string strTime = coolDownFP.GetCoolDownTime();
			// GetCoolDownTime returns the literal "CoolDown" when the wait is over. The label is
			// then hidden and polling stops; any other string is shown as the remaining time.
			if( strTime == "CoolDown" ) // over
			{
				TrNextContinueTime.localScale = Vector3.zero;
				isCoolDown = false;
			}
			else
				STNextContineTime.Text = strTime;
		}
	}
		
	public void ShowFriendWindow( int _idx, bool isRankList = false  )
	{
		CSGlobalData fGD = PublicHolder.Instance.GlobalData;
		// Hidden by default. Only the friend branch can turn it back on.
		TrNextContinueTime.localScale = Vector3.zero;
		if(isRankList)
		{
			TrBtnDelFriend.localScale = Vector3.zero;
				cp = PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition[ _idx ];
				// For the player's own entry, the stored record is overwritten with the live
				// nickname, dragon and weapon data. The level shown comes from the title index
				// rather than from fame.
				if( cp.id == PublicHolder.Instance.GlobalData.myId )
				{
					cp.nickname = fGD.myNickName;
					cp.dragon = fGD.ninjaInUse.DragonName;
					cp.weaponID = fGD.ninjaInUse.Weapon.weaponID;
					cp.SwordLevel = fGD.ninjaInUse.Weapon.curLevel;
					cp.NinjaLevel = fGD.ninjaInUse.NinjaLevel;
					TrBtnAddFriend.localScale = Vector3.zero;
					STFriNinjaLv.Text = PublicHolder.Instance.GlobalData.Title.CurrentLevelIndex.ToString();
				}
				else
				{
					CSGlobalData.FriendProperty me = PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend.Find( obj=>obj.id == cp.id );
					// The add button appears only if this entry was not already sent an add
					// request and the player is not in the friend list yet.
					if(!cp.isClickAddFriend && me == null)
					{
						TrBtnAddFriend.localScale = Vector3.one;
					}
					else
					{
						TrBtnAddFriend.localScale = Vector3.zero;
					}
					STFriNinjaLv.Text = PublicHolder.Instance.GlobalData.GetLevelByFame(cp.fame).ToString();
				}
				STFriName.Text = cp.nickname;
				STFriendID.Text = "ID:"+ PublicHolder.Instance.GlobalData.Encrypt(cp.id).ToString();
				
				PSWeapon.DoAnim( cp.weaponPic, false );
				// The weapon level is clamped so that a stored 0 displays as 1.
				STFriWepLv.Text = PublicHolder.Instance.WordsInNinja.StrWordsInFriendWindow[0] + Mathf.Max(1, cp.SwordLevel).ToString();
		}
		else
		{
			CSGlobalData.FriendProperty fp = PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[ _idx ];
			TrBtnAddFriend.localScale = Vector3.zero;
			if( fp.id == PublicHolder.Instance.GlobalData.myId )
			{
				TrBtnDelFriend.localScale = Vector3.zero;
				fp.nickname = fGD.myNickName;
				fp.dragon = fGD.ninjaInUse.DragonName;
				fp.weaponID = fGD.ninjaInUse.Weapon.weaponID;
				fp.SwordLevel = fGD.ninjaInUse.Weapon.curLevel;
				fp.NinjaLevel = fGD.ninjaInUse.NinjaLevel;
				STFriNinjaLv.Text = PublicHolder.Instance.GlobalData.Title.CurrentLevelIndex.ToString();
			}
			else
			{
				// Hidden first, and shown again only when the condition below allows deletion.
				TrBtnDelFriend.localScale = Vector3.zero;
				byte mType = PublicHolder.Instance.GlobalData.mySnType;
				// Deletion is blocked only when the player's own SnType is 1 or 2, the friend has
				// the same SnType, and the friend's AddMethod is 1. For example, own 1, friend 1
				// and AddMethod 1 keeps the button hidden, while AddMethod 2 shows it.
				if( (mType != 1 && mType != 2) || fp.SnType != mType || fp.AddMethod != 1 )
				{
					TrBtnDelFriend.localScale = Vector3.one;
					iFriendIndex = _idx;
				}
				STFriNinjaLv.Text = PublicHolder.Instance.GlobalData.GetLevelByFame(fp.fame).ToString();
			}
			print (" idx is " + _idx.ToString() + "friend sn type is " + fp.SnType);
			STFriName.Text = fp.nickname;
			STFriendID.Text = "ID:"+ PublicHolder.Instance.GlobalData.Encrypt(fp.id).ToString();
			
			PSWeapon.DoAnim( fp.weaponPic, false );
			STFriWepLv.Text = PublicHolder.Instance.WordsInNinja.StrWordsInFriendWindow[0] + fp.SwordLevel.ToString();
			
			// A friend that cannot be used for continuing yet starts the countdown, and Update
			// then polls this friend.
			if(!fp.isCanBeUseForContinue && fp.id != PublicHolder.Instance.GlobalData.myId  )
			{
				TrNextContinueTime.localScale = Vector3.one;
				isCoolDown = true;
				coolDownFP = fp;
			}
		}
	}
	
	public void ShowDomainInfo( CSGlobalData.DomainProperty _Domain )
	{
		TrBtnAddFriend.localScale = Vector3.zero;
		TrBtnDelFriend.localScale = Vector3.zero;
		TrNextContinueTime.localScale = Vector3.zero;
		// Sets the same scales as a rank entry but with domain data; no add or delete button is
		// ever offered here.
		TrBtnDelFriend.localScale = Vector3.zero;
		
		CSGlobalData fGD = PublicHolder.Instance.GlobalData;
		if(_Domain.ID == PublicHolder.Instance.GlobalData.myId)
		{
			_Domain.Name = fGD.myNickName;
			_Domain.Dragon = fGD.ninjaInUse.DragonName;
			_Domain.weaponID = fGD.ninjaInUse.Weapon.weaponID;
			_Domain.SwordLevel = fGD.ninjaInUse.Weapon.curLevel;
			_Domain.NinjaLevel = fGD.ninjaInUse.NinjaLevel;
			
			STFriNinjaLv.Text = PublicHolder.Instance.GlobalData.Title.CurrentLevelIndex.ToString();
		}
		else{
			STFriNinjaLv.Text = PublicHolder.Instance.GlobalData.GetLevelByFame(_Domain.Fame).ToString();
		}
		STFriName.Text = _Domain.Name;
		STFriendID.Text = "ID:"+ PublicHolder.Instance.GlobalData.Encrypt(_Domain.ID).ToString();
		
		PSWeapon.DoAnim( _Domain.weaponPic, false );
		STFriWepLv.Text = PublicHolder.Instance.WordsInNinja.StrWordsInFriendWindow[0] + Mathf.Max(1, _Domain.SwordLevel) .ToString();
	}
	
	void ClickCloseFriend()
	{
		CSNinja.singleNinja.CloseFriendWindow();
	}
	
	void ClickShowDelFriend()
	{
		TrDelFriend.gameObject.SetActive(true);
		// Builds the confirmation text from two fixed phrases around the nickname of the friend at
		// iFriendIndex.
		STDelFriendDes.Text = PublicHolder.Instance.WordsInNinja.StrWordsInFriendWindow[1] + PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[iFriendIndex].nickname +PublicHolder.Instance.WordsInNinja.StrWordsInFriendWindow[2];
	}
	
	void ClickDelFriend()
	{
		// If the heartbeat fails, the call waits for the status event before sending. Removing the
		// handler before adding it keeps it from being subscribed twice.
		if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
		{
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -=  OnClickDelFriend;
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent +=  OnClickDelFriend;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
			PublicHolder.Instance.GlobalData.EnableServer(false);
		}
		else
		{
			OnClickDelFriend( true );
		}
	}
	
	/// <summary>
	/// Runs either directly or from the status event. It unsubscribes itself, and sends the delete
	/// request only on a good connection; the answer arrives in OnDeleteFriend.
	/// </summary>
	void OnClickDelFriend( bool isSuccess )
	{
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -=  OnClickDelFriend;
		if(isSuccess)
		{
			PublicHolder.Instance.NetworkCallback.Callback_DelFriend_Event -= OnDeleteFriend;
			PublicHolder.Instance.NetworkCallback.Callback_DelFriend_Event += OnDeleteFriend;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
			PublicHolder.Instance.GlobalData.client.DelFriend( PublicHolder.Instance.GlobalData.myId, PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[iFriendIndex].id, true );
		}
	}
	
	void ClickAddFriend()
	{
		if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
		{
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -=  OnClickAddFriend;
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnClickAddFriend;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
			PublicHolder.Instance.GlobalData.EnableServer(false);
		}
		else
		{
			OnClickAddFriend( true );
		}
	}
	
	/// <summary>
	/// Same connection chain as delete, but it sends an add request for the ranking entry in `cp`,
	/// and the answer arrives in OnAddFriendWithID.
	/// </summary>
	void OnClickAddFriend( bool isSuccess )
	{
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -=  OnClickAddFriend;
		if(isSuccess)
		{
			PublicHolder.Instance.NetworkCallback.Callback_AddFriendWithID_Event -= OnAddFriendWithID;
			PublicHolder.Instance.NetworkCallback.Callback_AddFriendWithID_Event += OnAddFriendWithID;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
			PublicHolder.Instance.GlobalData.client.AddFriendWithID(PublicHolder.Instance.GlobalData.myId, cp.id,  true);
		}
	}
	
	void OnAddFriendWithID( bool isSuccess, Table tab )
	{
		if(tab != null)
			print(" add friend success" + tab.Value[0][0] );
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		PublicHolder.Instance.NetworkCallback.Callback_AddFriendWithID_Event -= OnAddFriendWithID;
		if(isSuccess && tab != null)
		{
			int iFailIndex = 0;
			// The first cell of the reply is a status code. If it is not numeric, the reply is
			// only logged and `cp` stays unmarked.
			if (!Int32.TryParse(tab.Value[0][0], out iFailIndex))
			{
				print("Add friend error " + tab.Value[0][0]);
			}
			else
			{
				// Any parsed reply marks the entry, so reopening it hides the add button, even
				// after a failure.
				cp.isClickAddFriend = true;
				// Both 0 and -2 count as success. For example, a reply of "-6" goes to
				// AddFriendFail and shows StrWordsInAddFriend[0].
				if(iFailIndex == 0 || iFailIndex == -2)
				{
					AddFriendSuccess();
				}
				else
				{
					AddFriendFail( iFailIndex );
				}
			}
		}
	}
	
	void AddFriendFail( int iFailIndex )
	{
		string strFail = string.Empty;
		// Maps each known negative code to its message entry 0–4. Any other code uses entry 5.
		switch( iFailIndex )
		{
			case -6: strFail = PublicHolder.Instance.WordsInNinja.StrWordsInAddFriend[0];//"自己的好友数量已达上限";
				break;
			case -1:	strFail = PublicHolder.Instance.WordsInNinja.StrWordsInAddFriend[1];//"对方的队列已满";
				break;
			case -3:	strFail = PublicHolder.Instance.WordsInNinja.StrWordsInAddFriend[2];//"对方未创建角色";
				break;
			case -5:	strFail = PublicHolder.Instance.WordsInNinja.StrWordsInAddFriend[3];//"添加的不是好友";
				break;
			case -7:	strFail = PublicHolder.Instance.WordsInNinja.StrWordsInAddFriend[4];//"请求操作的过缓";
				break;
			default:	strFail = PublicHolder.Instance.WordsInNinja.StrWordsInAddFriend[5];//"未知错误";
				break;
		}
		CSReceiveRewardDialog.Instance.ShowReceivedWord( strFail , 3 );
	}

	void AddFriendSuccess( )
	{
		CSReceiveRewardDialog.Instance.ShowReceivedWord( PublicHolder.Instance.WordsInNinja.StrWordsInAddFriend[6] + cp.nickname + PublicHolder.Instance.WordsInNinja.StrWordsInAddFriend[7] ,3 );
		TrBtnAddFriend.localScale = Vector3.zero;
	}
	
	void OnDeleteFriend( bool isSuccess, Table tab )
	{
		// Unsubscribes and closes the window whatever the result. The local list and the friend
		// list view are updated only on success.
		PublicHolder.Instance.NetworkCallback.Callback_DelFriend_Event -= OnDeleteFriend;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		if( isSuccess )
		{
			CSReceiveRewardDialog.Instance.ShowReceivedWord( PublicHolder.Instance.WordsInNinja.StrWordsInFriendWindow[3],2);
			PublicHolder.Instance.GlobalData.AllFriends.DelFriend( iFriendIndex );
			CSNinja.singleNinja.UpdateFriendList();
		}
		ClickCloseFriend();
	}
	
	public void SetScrollList( List<CSGlobalData.FriendDetail> friendDetail )
	{
		// Clears the old items before binding the new detail list.
		FriendCharList.ClearAll();
		FriendCharList.SetDataSource( friendDetail );
	}
	
	public void SetDragonInfo(List<ViewDragonInfoData> _DragonList )
	{
		if( _DragonList.Count > 0 )
		{
			// Shows one head and name per dragon in list order. The DragonHead and DragonName
			// arrays must be at least as long as the list.
			for(int i = 0; i < _DragonList .Count; i++)
			{
				DragonHead[ i ].gameObject.transform.localScale = Vector3.one;
				DragonHead[ i ].DoAnim((int)_DragonList[ i ].DragonIndex);
				DragonName[i ].DoAnim((int)_DragonList[ i ].DragonIndex);
			}
		}
	}
	
	public void SetPvPWin( int _PvPWin)
	{
		PvPWin.Text = _PvPWin.ToString();
	}
	public void ClickRoleListBtn()
	{
		// In each button pair, element 0 is visible for the active list and element 1 for the
		// inactive one.
		CharListBtn[ 0 ].localScale = Vector3.one;
		CharListBtn[ 1 ].localScale = Vector3.zero;
		
		DragonListBtn[ 0 ].localScale = Vector3.zero;
		DragonListBtn[ 1 ].localScale = Vector3.one;
		
		TrCharList.localScale = Vector3.one;
		TrDragonList.localScale = Vector3.zero;
		
		// The character list is refreshed when it becomes visible; the dragon tab does no refresh.
		FriendCharList.ForceUpdate();
	}
	
	public void ClickDragonListBtn()
	{
		CharListBtn[ 0 ].localScale = Vector3.zero;
		CharListBtn[ 1 ].localScale = Vector3.one;
		
		DragonListBtn[ 0 ].localScale = Vector3.one;
		DragonListBtn[ 1 ].localScale = Vector3.zero;
		
		TrCharList.localScale = Vector3.zero;
		TrDragonList.localScale = Vector3.one;
	}
	
	void ClickCancelDelFriend()
	{
		TrDelFriend.gameObject.SetActive(false);
	}
	void OnDestroy()
	{
		// Removes the delete-flow handlers so that a pending event does not call into a destroyed
		// window.
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -=  OnClickDelFriend;
		PublicHolder.Instance.NetworkCallback.Callback_DelFriend_Event -= OnDeleteFriend;
	}
}
