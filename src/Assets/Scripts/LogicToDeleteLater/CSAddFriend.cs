/*
 * Runs a camera-attached screen for adding friends by numeric ID and for inviting friends from the
 * publish channel. OnEnable counts friends, picks a reward tier, builds that tier's reward boards
 * and shows or hides the invite buttons by account and channel type. ClickAddFriend parses and
 * decrypts the typed ID, checks the connection and sends AddFriendWithID; if the heartbeat fails,
 * it first waits for a network status event. The result callbacks only set isAddFriend or
 * isAddFriendFail plus iFailIndex, and Update turns those flags into a message on the next frame.
 * OnDestroy removes both network handlers.
 */
using System;
using UnityEngine;
using ClientProvider;
using System.Collections;
using System.Collections.Generic;

public class CSAddFriend : MonoBehaviour
{
	/// <summary>
	/// Local offset the panel takes after Start parents it to the main camera.
	/// </summary>
	public Vector3						vPosOnCamera;
	
	/// <summary>
	/// True once the keyboard is open and the left panel has slid up, so Update slides the panel
	/// back only once after the keyboard goes away.
	/// </summary>
	bool								isKeyBoard=false;
	TouchScreenKeyboard					keyBoard=null;
	public SpriteText					STFriendID;
	public SpriteText					STMyID;
	
	/// <summary>
	/// Reward board prefabs indexed by tier; the last element fills the final slot of every tier
	/// that shows boards.
	/// </summary>
	public GameObject[]					AllReardBoard;
	public Transform					TrLeft;
	public Transform					TrRight;
	/// <summary>
	/// Tier from 0 to 7, produced by GetBoardIdx.
	/// </summary>
	int									iBoardIndex;
	/// <summary>
	/// Holds the instantiated boards; ShowRewardProgress reads indices 0 to 2, so it needs at least
	/// three slots.
	/// </summary>
	public GameObject[]					theRewardBoard;
	public GameObject					theReward0;
	public GameObject					theReward1;
	
	public Transform					TrGuestInvite;
	public Transform					TrChangeToYixinInvite;
	public Transform					TrChangeToChannelInvite;
	public Transform					TrYixinInvite;
	public CCNumericSprite				STInvitedNum;
	public CCScrollList					SLYixinInvite;
	public SpriteText					STNoFriendInvited;
	
	/// <summary>
	/// Friend count used for the tier, the progress bars and the invited number label.
	/// </summary>
	int									iCurrentFriend;
	/// <summary>
	/// Target ID after decryption, shared by ClickAddFriend and OnClickAddFriend, which sends it.
	/// </summary>
	uint								id;
	string								friendID;
	
	/// <summary>
	/// Set by the result path and cleared in Update, so each result shows exactly one message.
	/// </summary>
	bool								isAddFriend=false;
	bool								isAddFriendFail=false;
	/// <summary>
	/// Negative result code chosen in AddFriendFail; -6 (unparsable ID) and -5 (own ID) are set
	/// locally, the rest come from the server.
	/// </summary>
	int									iFailIndex;

	List<CSSocialGuyInfo>				ListYixin;

	/// <summary>
	/// Orders invite entries by IsInvited, then by Name when those are equal; if either entry is
	/// null, the pair counts as equal.
	/// </summary>
	public class SocialGuyCompareByInviteState : IComparer<CSSocialGuyInfo>
	{	
		public SocialGuyCompareByInviteState()
		{}
		
		public int Compare(CSSocialGuyInfo _left, CSSocialGuyInfo _right)
		{
			if(_left == null || _right == null) return 0;
			
			if(_left.IsInvited.CompareTo(_right.IsInvited)==0)
				return _left.Name.CompareTo(_right.Name);
			else
				return _left.IsInvited.CompareTo(_right.IsInvited);
		}
	}
	
	void Start()
	{
		// Once parented, vPosOnCamera is relative to the camera, so the panel follows the view.
		transform.parent=Camera.mainCamera.transform;
		transform.localPosition=vPosOnCamera;
	}
	
	void Update()
	{
		if(isAddFriendFail)
		{
			isAddFriendFail=false;
			AddFriendFail();
		}
		
		if(isAddFriend)
		{
			OnAddFriend();
			isAddFriend=false;
		}
		
		//friend id
		if(keyBoard!=null)
		{
			// Caps input at 10 characters and writes the cut text back to the keyboard, e.g. 12
			// typed digits leave the first 10.
			if(keyBoard.text.Length>10)
				keyBoard.text=keyBoard.text.Substring(0,10);
			
			STFriendID.Text=keyBoard.text;
		}
		
		//hide
		if(keyBoard==null||keyBoard.done||keyBoard.wasCanceled||(!keyBoard.active))
		{
			if(isKeyBoard)
			{
				isKeyBoard=false;
				keyBoard=null;

				iTween.Stop(TrLeft.gameObject);
				iTween.MoveTo(TrLeft.gameObject,iTween.Hash("y",0,"time",0.5f,"islocal",true));
			}
		}
	}
	
	void OnEnable()
	{
		// Takes the larger of the stored add count and the list size minus one, e.g. 4 and 7
		// entries give 6.
		iCurrentFriend=Mathf.Max(PublicHolder.Instance.GlobalData.iTotalFriendAdd,
			PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend.Count - 1);
		MonoBehaviour.print(" i current have friend count is "+iCurrentFriend.ToString());
		
		// The tier must be known before InitRewardBoard picks prefabs.
		iBoardIndex=GetBoardIdx();
		
		InitRewardBoard(iBoardIndex);
		
		//Logic by channel state
		if(PublicHolder.Instance.GlobalData.mySnType == (int)CommondHeader.Sntype.Device)
		{
			keyBoard=null;
			isKeyBoard=false;
		}
		// Buttons are hidden by scaling to zero rather than by deactivating them.
		if(PublicHolder.Instance.GlobalData.mySnType == (int)CommondHeader.Sntype.Guest 
		   || PublicHolder.Instance.GlobalData.mySnType == (int)CommondHeader.Sntype.Weibo)
		{
			TrChangeToYixinInvite.localScale = Vector3.one;
		}
		else
		{
			TrChangeToYixinInvite.localScale = Vector3.zero;
		}
		
		if(PublicHolder.Instance.PublishChannelHanderer.ChannelType == PublishChannelTypes.Channel_Wandoujia)
		{
			TrChangeToChannelInvite.localScale = Vector3.one;
		}
		else
		{
			TrChangeToChannelInvite.localScale = Vector3.zero;
		}

		// The label shows the encrypted form of the player's ID, and ClickAddFriend decrypts
		// whatever is typed, so players exchange encrypted numbers.
		STMyID.Text=PublicHolder.Instance.GlobalData.Encrypt(PublicHolder.Instance.GlobalData.myId).ToString();
		STFriendID.Text=string.Empty;
		STInvitedNum.Text=iCurrentFriend.ToString();
	}

	/// <summary>
	/// Thresholds: below 3 is 0, 3–4 is 1, 5–9 is 2, 10–14 is 3, 15–19 is 4, 20–24 is 5, 25–29 is
	/// 6, and 30 or more is 7; e.g. 12 friends give tier 3.
	/// </summary>
	int GetBoardIdx()
	{
		int theReturn = 0;
		if( iCurrentFriend < 3 )
		{
			theReturn = 0;
		}
		else if( iCurrentFriend < 5 )
		{
			theReturn = 1;
		}
		else if( iCurrentFriend < 10 )
		{
			theReturn = 2;
		}
		else if( iCurrentFriend < 15 )
		{
			theReturn = 3;
		}
		else if( iCurrentFriend < 20 )
		{
			theReturn = 4;
		}
		else if( iCurrentFriend < 25 )
		{
			theReturn = 5;
		}
		else if( iCurrentFriend < 30 )
		{
			theReturn = 6;
		}
		else
		{
			theReturn = 7;
		}
		return theReturn;
	}

	/// <summary>
	/// Tiers 0–4 show three boards, 5 shows two and 6 shows one. Tier 7 hides the right panel and
	/// shifts the left panel to x=-20 with no boards.
	/// </summary>
	void InitRewardBoard( int _idx )
	{
		int iNumber = 0;
		if( _idx <= 4 )
		{
			iNumber = 3;
		}
		else if( _idx == 5 )
		{
			iNumber = 2;
		}
		else if( _idx == 6 )
		{
			iNumber = 1;
		}
		else
		{
			TrRight.localScale = Vector3.zero;
			TrLeft.localPosition = new Vector3( -20f, 0f, 0f );
			return;
		}

		for( int i = 0; i < iNumber; i ++ )
		{
			print( "obj idx is " + i.ToString() );
			GameObject go = null;
			// Earlier slots take consecutive prefabs from _idx, and the last slot always takes the
			// final prefab, e.g. _idx 2 gives prefabs 2, 3, then last; _idx 6 gives only last.
			if( i != iNumber - 1 )
			{
				go = ( GameObject )Instantiate( AllReardBoard[_idx + i], transform.position, Quaternion.identity );
			}
			else
			{
				go = ( GameObject )Instantiate( AllReardBoard[AllReardBoard.Length - 1], transform.position, Quaternion.identity );
			}
			theRewardBoard[i] = go;
			theRewardBoard[i].transform.parent = TrRight;
			// Stacks boards downward at y = 15, -15 and -45.
			theRewardBoard[i].transform.localPosition = new Vector3( 10f, 15 - i * 30, 0f );
		}

		ShowRewardProgress();
	}

	void ShowRewardProgress()
	{
		// Empty slots are skipped when a tier shows fewer than three boards; each board gets the
		// friend count against a top value of 30.
		for( int i = 0; i < 3; i ++ )
		{
			if( theRewardBoard[i] != null )
			{
				theRewardBoard[i].GetComponent<CSProgress>().ShowProgress( iCurrentFriend, 30, false, 0, false );
			}
		}
	}
	
	//call this when click on the talk view friend id
	void ClickEnterFriendID()
	{
		// Opens only when no keyboard exists; it slides the left panel up to y=30 and clears the
		// shown ID.
		if(keyBoard==null)
		{
			iTween.Stop(TrLeft.gameObject);
			iTween.MoveTo(TrLeft.gameObject,iTween.Hash("y",30,"time",0.5f,"islocal",true));
			
			keyBoard=TouchScreenKeyboard.Open(string.Empty,TouchScreenKeyboardType.NumberPad);
			isKeyBoard=true;
			STFriendID.Text=string.Empty;
		}
	}
	
	void ShowKeyBoard()
	{
	}
	
	//call this to add friend
	void ClickAddFriend()
	{
		// Reads the label, which Update keeps in sync with the keyboard text.
		friendID=STFriendID.text;	
		
		//any way you need to check network
		if(!uint.TryParse(friendID,out id))
		{
			print("not valid id");
			isAddFriendFail=true;
			iFailIndex=-6;
			return;
		}
		
		print("in add friend");
		// Decrypts back to a raw ID so it can be compared with myId and sent.
		id=PublicHolder.Instance.GlobalData.Decrypt(id);
		
		if(id == PublicHolder.Instance.GlobalData.myId)
		{
			iFailIndex=-5;
			isAddFriendFail=true;
			return;
		}
		
		// If the heartbeat fails, it subscribes OnClickAddFriend (removing it first so it is never
		// added twice), shows the wait circle and calls EnableServer(false); the request is sent
		// later from the status event.
		if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
		{
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickAddFriend;
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnClickAddFriend;

			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.EnableServer(false);
		}
		else
		{
			OnClickAddFriend(true);
		}
	}

	/// <summary>
	/// Reached directly or from the status event; it always hides the wait circle and unsubscribes,
	/// and only on success does it hook the result handler and send myId and id.
	/// </summary>
	private void OnClickAddFriend(bool isSuccess)
	{
		//if time out
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;

		//if success
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickAddFriend;
		if(isSuccess)
		{
			PublicHolder.Instance.NetworkCallback.Callback_AddFriendWithID_Event -= OnAddFriendWithID;
			PublicHolder.Instance.NetworkCallback.Callback_AddFriendWithID_Event += OnAddFriendWithID;

			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.client.AddFriendWithID( PublicHolder.Instance.GlobalData.myId, id, true );
		}
	}

	/// <summary>
	/// Unsubscribes on arrival, so one response is handled per request; the result code is in the
	/// table's first cell.
	/// </summary>
	void OnAddFriendWithID(bool isSuccess, DataFormat.Table tab)
	{
		print(" add friend success" + (tab != null ? tab.Value[0][0] : string.Empty));
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		PublicHolder.Instance.NetworkCallback.Callback_AddFriendWithID_Event -= OnAddFriendWithID;

		// A failed call or null table shows nothing beyond hiding the wait circle; a non-numeric
		// code is only logged.
		if(isSuccess && tab != null)
		{
			int iResult = 0;
			if(!int.TryParse(tab.Value[0][0], out iResult))
			{
				print("Add friend error " + tab.Value[0][0]);
				return;
			}
			else
			{
				switch(iResult)
				{
				case 0://success
					{
						isAddFriend = true;
					}
					break;
				// Code -2 is treated like success and shows the same message.
				case -2://you'd already
					{
						isAddFriend = true;
					}
					break;
				default:
					{
						isAddFriendFail = true;
						iFailIndex = iResult;
					}
					break;
				}
			}
		}
	}
	
	//call this will active a bulletin a show you fail to add
	void AddFriendFail()
	{
		print(" add friend fail index is "+iFailIndex.ToString());
		string theText = string.Empty;

		// Codes -6, -1, -3, -5 and -7 map to entries 0–4, and any other code maps to 5; with
		// OnAddFriend using 6 and 7, the word table needs at least eight entries.
		switch( iFailIndex )
		{
		case -6:
			theText = PublicHolder.Instance.WordsInNinja.StrWordsInAddFriend[0];
			break;
		case -1:
			theText = PublicHolder.Instance.WordsInNinja.StrWordsInAddFriend[1];
			break;
		case -3:
			theText = PublicHolder.Instance.WordsInNinja.StrWordsInAddFriend[2];
			break;
		case -5:
			theText = PublicHolder.Instance.WordsInNinja.StrWordsInAddFriend[3];
			break;
		case -7:
			theText = PublicHolder.Instance.WordsInNinja.StrWordsInAddFriend[4];
			break;
		default:
			theText = PublicHolder.Instance.WordsInNinja.StrWordsInAddFriend[5];
			break;
		};

		CSReceiveRewardDialog.Instance.ShowReceivedWord(theText, 3f);
		STFriendID.Text=string.Empty;
	}
	
	//call this when add friend success
	public void OnAddFriend()
	{
		// Builds entry 6, then the typed friendID, then entry 7, so the message shows the ID as
		// entered, not the decrypted one.
		CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInAddFriend[6]
			+friendID+PublicHolder.Instance.WordsInNinja.StrWordsInAddFriend[7], 3f);
		STFriendID.Text=string.Empty;
	}

#region //Yixin
	/// <summary>
	/// With no channel friend list yet, it only starts the guest-to-channel login when the channel
	/// type matches and then returns. Otherwise it slides the guest panel out and the invite panel
	/// in.
	/// </summary>
	void ClickChangeToYixinInvite()
	{
		PublicHolder.Instance.GlobalData.Logger("\tvoid ClickChangeToYixinInvite()", false);
		//Return when NotInGameFriend is null
		if( PublishChannelHandler.Singleton.NotInGameFriends == null )
		{
			//should invited from login
			if( PublishChannelHandler.Singleton.ChannelType == PublishChannelTypes.Channel_Yixin )
			{
				CSNinja.singleNinja.OnGuestToYixinLogin();
			}

			return;
		}
		iTween.MoveTo(TrGuestInvite.gameObject, iTween.Hash("y", 300, "time", 0.5f, "islocal", true));
		iTween.MoveTo(TrYixinInvite.gameObject, iTween.Hash("y", 0, "time", 0.5f, "delay", 0.2f, "islocal", true));
		TrYixinInvite.gameObject.SetActive(true);
		
		// Copies the not-in-game friends and drops any whose trimmed ID matches an existing friend
		// of the player's own sn type, then sorts them.
		ListYixin = new List<CSSocialGuyInfo>(PublishChannelHandler.Singleton.NotInGameFriends.Values);
		ListYixin.RemoveAll( obj =>
		{
			if( PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend.Find(
				innerObj => innerObj != null ? ( innerObj.SnType == PublicHolder.Instance.GlobalData.mySnType && innerObj.SnID.Trim().Equals(obj.ID.Trim()) )  : false ) != null )
			{
				return true;
			}
			else
			{
				return false;
			}
		});
		ListYixin.Sort(new SocialGuyCompareByInviteState());

		// An empty result hides the scroll list and shows the no-friend label instead.
		if(ListYixin != null && ListYixin.Count > 0)
		{
			SLYixinInvite.gameObject.SetActive(true);
			STNoFriendInvited.renderer.enabled = false;
			
			SLYixinInvite.SetDataSource<CSSocialGuyInfo>(ListYixin);
			SLYixinInvite.MakeDirty();
		}
		else
		{
			SLYixinInvite.gameObject.SetActive(false);
			STNoFriendInvited.renderer.enabled = true;
		}
	}

	//Channel
	void ClickChangeToChannelInvite()
	{
		// Follows the same list building as ClickChangeToYixinInvite but has no login fallback
		// when the list is missing.
		PublicHolder.Instance.GlobalData.Logger("\tvoid ClickChangeToChannelInvite()", false);
		if( PublishChannelHandler.Singleton.NotInGameFriends == null )
		{
			return;
		}
		iTween.MoveTo(TrGuestInvite.gameObject, iTween.Hash("y", 300, "time", 0.5f, "islocal", true));
		iTween.MoveTo(TrYixinInvite.gameObject, iTween.Hash("y", 0, "time", 0.5f, "delay", 0.2f, "islocal", true));
		TrYixinInvite.gameObject.SetActive(true);
		
		ListYixin = new List<CSSocialGuyInfo>(PublishChannelHandler.Singleton.NotInGameFriends.Values);
		ListYixin.RemoveAll( obj =>
		                    {
			if( PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend.Find(
				innerObj => innerObj != null ? ( innerObj.SnType == PublicHolder.Instance.GlobalData.mySnType && innerObj.SnID.Trim().Equals(obj.ID.Trim()) )  : false ) != null )
			{
				return true;
			}
			else
			{
				return false;
			}
		});
		ListYixin.Sort(new SocialGuyCompareByInviteState());
		
		if(ListYixin != null && ListYixin.Count > 0)
		{
			SLYixinInvite.gameObject.SetActive(true);
			STNoFriendInvited.renderer.enabled = false;
			
			SLYixinInvite.SetDataSource<CSSocialGuyInfo>(ListYixin);
			SLYixinInvite.MakeDirty();
		}
		else
		{
			SLYixinInvite.gameObject.SetActive(false);
			STNoFriendInvited.renderer.enabled = true;
		}
	}
	void ClickBackToNormalInvite()
	{
		// On completion, the invite panel deactivates through DeactiveYixinInvite on this object;
		// the guest panel returns 0.2 s later.
		iTween.MoveTo(TrYixinInvite.gameObject, iTween.Hash("y", -300, "time", 0.5f, "islocal", true,
		                                                    "oncomplete", "DeactiveYixinInvite", "oncompletetarget", this.gameObject));
		iTween.MoveTo(TrGuestInvite.gameObject, iTween.Hash("y", 0, "time", 0.5f, "delay", 0.2f, "islocal", true));
	}
	void DeactiveYixinInvite()
	{
		TrYixinInvite.gameObject.SetActive(false);
	}
#endregion
	
	void ClickCloseAddFriend()
	{
		if(keyBoard!=null)
			keyBoard=null;

		// Destroying the panel triggers OnDestroy, which removes the network handlers.
		Destroy(gameObject);
	}
	
	//destory the game object
	void OnDestroy()
	{
		if(keyBoard!=null)
			keyBoard=null;

		// Without these removals, a late network event would call into a destroyed component.
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickAddFriend;
		PublicHolder.Instance.NetworkCallback.Callback_AddFriendWithID_Event -= OnAddFriendWithID;
	}

}
