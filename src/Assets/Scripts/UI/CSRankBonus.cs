/*
 * Runs the rank-reward popup that is attached to the main camera. ShowRankBonus either shows last
 * period's ranking list, borrowed from CSNinja, or goes straight to the reward board. The confirm
 * button first checks the connection, then asks the server for the competition reward. The reply
 * fills rank, fame, coin, medal and title, and the board is rebuilt from those values. OnDestroy
 * returns the borrowed UI, applies the saved reply to title, fame and bank, and opens the next
 * loading popup.
 */
using UnityEngine;
using ClientProvider;
using DataFormat;

public class CSRankBonus : MonoBehaviour
{
	public Vector3 vPosOnCamera;
	public Transform TrPreRank;
	public Transform TrReward;
	public CCNumericSprite CCRank;
	public PackedSprite PsRankName;
	public SpriteText STName;
	
	public Transform TrFame;
	public Transform TrCoin;
	public Transform TrMedal;
	
	public SpriteText STFameAdd;
	public SpriteText STCoinAdd;
	
	private int mRank;
	
	/// <summary>
	/// The rank is stored XORed with a global secret value and decoded on every read, so mRank
	/// never holds the plain number.
	/// </summary>
	public int iRank
	{
		get{return mRank ^ PublicHolder.Instance.GlobalData.myintSecretor;}
		set{mRank = (value ^ PublicHolder.Instance.GlobalData.myintSecretor);}
	}
	
	private int iFame;
	private int iCoin;
	private int iMedal;
	private int iTitle;
	
	//for share
	public Transform TrBtnAccept;
	public Transform TrHeadLogo;
	public Transform TrBtnShare;
	public CSReuseablePicture [] PSPoolLogo;
	public CSReuseablePicture	 PSMedal;
	public PackedSprite[] PSPoolName;
	
	private DataFormat.Table preTab;

	// Use this for initialization
	void Start ()
	{
		// The popup is parented to the camera so that vPosOnCamera is a screen-relative offset.
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
		
		TrBtnShare.gameObject.SetActive(true);
		for (int i = 0; i < PSPoolLogo.Length; i++)
		{
			PSPoolLogo[i].DoAnim((int)PublicHolder.Instance.GlobalData.lastPoolType);			
		}
		
		for (int i = 0; i < PSPoolName.Length; i++)
		{
			PSPoolName[i].DoAnim((int)PublicHolder.Instance.GlobalData.lastPoolType);
		}
	}
	
	/// <summary>
	/// Fires when the profile icon arrives later. It unsubscribes itself, so it runs at most once
	/// per subscription.
	/// </summary>
	void OnYixinIconRetrievedOver(Texture2D icon)
	{
		if(icon != null)
		{
			TrHeadLogo.renderer.enabled = true;
			TrHeadLogo.renderer.material.mainTexture = icon;
		}
		else
		{
			TrHeadLogo.renderer.enabled = false;	
		}
		
		PublishChannelHandler.Singleton.PlayerInfo.OnIconRetrived -= OnYixinIconRetrievedOver;
	}
	
	/// <summary>
	/// Clears both pending-display flags first, so the popup is not requested twice.
	/// </summary>
	public void ShowRankBonus(int _Rank,bool isShowPreRank)
	{
		PublicHolder.Instance.GlobalData.isShowRankRewardWithBoard = false;
		PublicHolder.Instance.GlobalData.isShowRankRewardWithoutBoard = false;
		
		// The head logo shows the profile texture only if the player info has been retrieved and
		// an icon is present. If the icon is still pending, the logo is hidden until
		// OnYixinIconRetrievedOver fires.
		if(PublishChannelHandler.Singleton.PlayerInfo.Retrived)
		{
			if(PublishChannelHandler.Singleton.PlayerInfo.IsGetIcon)
			{
				if(PublishChannelHandler.Singleton.PlayerInfo.ProfileTex != null)
				{
					TrHeadLogo.renderer.enabled = true;
					TrHeadLogo.renderer.material.mainTexture = PublishChannelHandler.Singleton.PlayerInfo.ProfileTex;
				}
				else
				{
					TrHeadLogo.renderer.enabled = false;
				}
			}
			else
			{
				TrHeadLogo.renderer.enabled = false;
				PublishChannelHandler.Singleton.PlayerInfo.OnIconRetrived += OnYixinIconRetrievedOver;
			}
		}
		else
		{
			TrHeadLogo.renderer.enabled = false;
		}
		
		// This branch needs a non-empty competition list; with an empty list the reward board
		// opens directly.
		if(isShowPreRank && PublicHolder.Instance.GlobalData.AllCompetitionsRewards.ListAllCompetition.Count > 0)
		{
			PublicHolder.Instance.GlobalData.isHideRankReward = true;
			TrPreRank.localScale = Vector3.one;
			TrReward.localScale = Vector3.zero;
			CSNinja.singleNinja.SLFriendsList.gameObject.SetActive (false);
			CSNinja.singleNinja.SLRankList.gameObject.SetActive (true);

			// Borrows CSNinja's shared rank panel by reparenting it under this popup. Every later
			// path hands it back to TrRankParent.
			CSNinja.singleNinja.TrRank.parent = transform;
			CSNinja.singleNinja.STRankTitleDes.Text = PublicHolder.Instance.WordsInNinja.StrWordsInRankBonus[0];
			CSNinja.singleNinja.TrRank.localPosition = new Vector3(0f,60f,0f);
			CSNinja.singleNinja.SLRankList.SetDataSource<CSGlobalData.CompetitionProperty>(PublicHolder.Instance.GlobalData.AllCompetitionsRewards.ListAllCompetition);
			CSNinja.singleNinja.SLRankList.MakeDirty();
			CSNinja.singleNinja.SLRankList.ForceUpdate();
			
			CSNinja.singleNinja.SLRankList.ScrollTo(_Rank,false);
			
			CSNinja.singleNinja.TrRankNextBonus.localScale = Vector3.zero;
			
			// The list is refreshed and scrolled again after 0.1 s, this time to the player's
			// current rank, because the first ScrollTo runs just after the data source changes.
			Invoke("AdjustToShowRankCompetition",0.1f);
		}
		else
		{
			ShowRewardBoard();
		}
	}
	
	void AdjustToShowRankCompetition()
	{
		
		CSNinja.singleNinja.SLRankList.MakeDirty();
		CSNinja.singleNinja.SLRankList.ForceUpdate();
		
		CSNinja.singleNinja.SLRankList.ScrollTo(PublicHolder.Instance.GlobalData.iCurRank,false);
	}
	
	/// <summary>
	/// Fills the board from the fields that OnGetCompetitionReward parsed. When it is reached
	/// straight from ShowRankBonus, those fields are still 0.
	/// </summary>
	void ShowRewardBoard()
	{
		CSAudioControl.singleAudio.PlayAu_Applause();
		
		TrReward.localScale = Vector3.one;
		TrPreRank.localScale = Vector3.zero;
		
		CCRank.Text = iRank.ToString();
		STName.Text = PublicHolder.Instance.GlobalData.myNickName;
		
		// With no coins, the coin row is shrunk to nothing and the fame row moves to x = -10,
		// which takes the freed space.
		if(iCoin <= 0)
		{
			TrCoin.localScale = Vector3.zero;
			TrFame.localPosition = new Vector3(-10,TrFame.localPosition.y,TrFame.localPosition.z);
			STFameAdd.Text = "+" + iFame.ToString();
		}
		else
		{
			STFameAdd.Text = "+" + iFame.ToString();
			STCoinAdd.Text = "+" + iCoin.ToString();
		}
		
		// The medal is shown only for values 1 to PoolKind. The texture index is zero-based, so
		// medal 1 loads index 0.
		if(iMedal >= 1 && iMedal <= PublicHolder.Instance.GlobalData.PoolKind)
		{
			TrMedal.gameObject.SetActive(true);
			PSMedal.DoAnim(iMedal - 1);
		}
		
		PsRankName.DoAnim(iTitle);
		
		iTween.Stop(TrBtnShare.gameObject);
        iTween.Stop(TrBtnAccept.gameObject);

		// The share button springs in first, and the accept button follows after a 0.5 s delay.
		iTween.ScaleTo(TrBtnShare.gameObject,iTween.Hash("scale",Vector3.one,"time",0.5f,"easetype",iTween.EaseType.spring));
		iTween.ScaleTo(TrBtnAccept.gameObject,iTween.Hash("scale",Vector3.one,"time",0.5f,"delay",0.5f,"easetype",iTween.EaseType.spring));
	}
	
	/// <summary>
	/// The buttons are locked for 5 s while the request runs, and OnGetCompetitionReward unlocks
	/// them.
	/// </summary>
	void ClickConfirmScore()
	{
		if(CSBtnManager.singleBtnManager.isBtnNotWork)
		{
			return;
		}
		
		CSBtnManager.singleBtnManager.DisableBtn(5.0f);

		// If the heartbeat fails, the server connection is re-enabled and the request goes on from
		// the network-status event. Removing the handler before adding it keeps exactly one
		// subscription.
		if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
		{
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickAcceptRankBonus;
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnClickAcceptRankBonus;
			
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.EnableServer(false);
		}
		else
		{
			OnClickAcceptRankBonus(true);
		}
	}
	
	/// <summary>
	/// Runs at most once per attempt because it unsubscribes itself. On failure it only hides the
	/// wait circle, and the buttons stay locked until the 5 s lockout ends.
	/// </summary>
	void OnClickAcceptRankBonus(bool isSuccess)
	{
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickAcceptRankBonus;
		
		if(isSuccess)
		{
			PublicHolder.Instance.NetworkCallback.Callback_GetCompetitionReward_Event -= OnGetCompetitionReward;
			PublicHolder.Instance.NetworkCallback.Callback_GetCompetitionReward_Event += OnGetCompetitionReward;
			
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			// Requests the reward for this player's id, and the reply arrives in
			// OnGetCompetitionReward.
			PublicHolder.Instance.GlobalData.client.GetCompetitionReward(PublicHolder.Instance.GlobalData.myId,true);
		}
	}
	
	/// <summary>
	/// Every reply unlocks the buttons, hides the wait circle, unsubscribes, and clears the bonus
	/// flags, whether it succeeded or not.
	/// </summary>
	void OnGetCompetitionReward(bool isSuccess,DataFormat.Table tab)
	{
		CSBtnManager.singleBtnManager.isBtnNotWork = false;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		PublicHolder.Instance.NetworkCallback.Callback_GetCompetitionReward_Event -= OnGetCompetitionReward;
		CSNinja.singleNinja.isShowNewRank = true;
		PublicHolder.Instance.GlobalData.isHideRankReward = false;
		
		CSNinja.singleNinja.isBonus = false;
		
		if(isSuccess && tab != null && tab.Value.Count > 0)
		{
			PublicHolder.Instance.GlobalData.Logger(" on get competition reward" + tab.ToString(), false);
			int res;
			// Column 0 of the first row is the result code. Anything other than "0", including
			// text that fails to parse and becomes -1, closes the popup.
			if(!int.TryParse(tab.Value[0][0],out res))
			{
				res = -1;
			}
			
			switch(res)
			{
				case 0:
				{
					// The reply is kept so that OnDestroy can apply columns 1, 2, 5 and 6 later.
					preTab = tab;
					
					int tempRank;
					// Column 9 is the rank. If it cannot be parsed, it falls back to 1.
					if(!int.TryParse(tab.Value[0][9],out tempRank))
					{
						tempRank = 1;
					}
					
					iRank = tempRank;
					
					// Maps the rank to a title frame: 1→0, 2→1, 3→2, 4 to 10→3, and 11 or more→4.
					// For example, rank 7 gives 3 and rank 12 gives 4.
					if(tempRank == 1)
					{
						iTitle = 0;
					}
					else if(tempRank == 2)
					{
						iTitle = 1;
					}
					else if(tempRank == 3)
					{
						iTitle = 2;
					}
					else if(tempRank <= 5)
					{
						iTitle = 3;
					}
					else if(tempRank <= 10)
					{
						iTitle = 3;
					}
					else
					{
						iTitle = 4;
					}
					
					// Columns 3, 4 and 7 hold fame, coin and medal, and each defaults to 0 if it
					// cannot be parsed.
					if(!int.TryParse(tab.Value[0][3],out iFame))
					{
						iFame = 0;
					}
					
					if(!int.TryParse(tab.Value[0][4],out iCoin))
					{
						iCoin = 0;
					}
					
					if(!int.TryParse(tab.Value[0][7],out iMedal))
					{
						iMedal = 0;
					}

					// Column 10 set to "1", with surrounding spaces ignored, marks a new weekly
					// rank.
					CSNinja.singleNinja.isWeekNewRank = tab.Value[0][10].Trim().Equals("1");
					AfterConfirmScore();
					break;	
				}
				default:
				{
					// The borrowed rank panel must go back to its parent before this popup is
					// destroyed.
					CSNinja.singleNinja.TrRank.parent = CSNinja.singleNinja.TrRankParent;
					Destroy(gameObject);
					break;
				}
			}
		}
		else
		{
			CSNinja.singleNinja.TrRank.parent = CSNinja.singleNinja.TrRankParent;
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Hands the rank panel back to TrRankParent, shows its next-bonus part, hides the list, and
	/// then opens the reward board.
	/// </summary>
	void AfterConfirmScore()
	{
		CSNinja.singleNinja.STRankTitleDes.Text = PublicHolder.Instance.WordsInNinja.StrWordsInRankBonus[1];
		CSNinja.singleNinja.TrRank.parent = CSNinja.singleNinja.TrRankParent;
		
		CSNinja.singleNinja.TrRank.localPosition = new Vector3(8f,75f,-2f);
		
		CSNinja.singleNinja.TrRankNextBonus.localScale = Vector3.one;
		TrPreRank.localScale = Vector3.zero;
		CSNinja.singleNinja.SLRankList.gameObject.SetActive(false);
		
		ShowRewardBoard();
	}
	
	void ClickAcceptRankBonus()
	{  
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Hides both buttons and moves the reward and pool-name layout into position for the share
	/// overlay. The overlay receives this transform as its parent.
	/// </summary>
	void ClickShareBtn()
	{
		PublicHolder.Instance.GlobalData.theYixinShareType = YixinShareWordType.AcceptRankBonus;
		
		CSAudioControl.singleAudio.PlayAu_Shutter();
		iTween.Stop(TrBtnShare.gameObject);
        iTween.Stop(TrBtnAccept.gameObject);
				
		
		TrBtnShare.localScale = Vector3.zero;
		TrBtnAccept.localScale = Vector3.zero;
		
		GameObject tem = (GameObject)Instantiate(CSNinja.singleNinja.ObjShareForFriend);
		tem.GetComponent<CSShareLogic>().TrParent = (transform);
		
		 TrReward.localPosition = new Vector3(-35,75,3);
		 PSPoolName[1].transform.localPosition = new Vector3(-60,0,-2f);
	}
	
	/// <summary>
	/// Puts back the layout that ClickShareBtn changed and brings the buttons in again.
	/// </summary>
	void OnCloseShareBtn()
	{
		iTween.Stop(TrBtnShare.gameObject);
        iTween.Stop(TrBtnAccept.gameObject);

		iTween.ScaleTo(TrBtnShare.gameObject,iTween.Hash("scale",Vector3.one,"time",0.5f,"easetype",iTween.EaseType.spring));
		iTween.ScaleTo(TrBtnAccept.gameObject,iTween.Hash("scale",Vector3.one,"time",0.5f,"delay",0.5f,"easetype",iTween.EaseType.spring));
		
		TrReward.localPosition = new Vector3(0,45,3);
		PSPoolName[1].transform.localPosition = new Vector3(12,35,-2);
	}
	
	/// <summary>
	/// Applies columns 1 and 2 to title and fame only if a successful reply was saved. If that
	/// causes a level-up, the level-up flow runs instead of a loading popup.
	/// </summary>
	void OnDestroy()
	{	
		if(preTab != null && preTab.FieldCount > 2)
		{
			if(PublicHolder.Instance.GlobalData.Title.ResetTitleAndFame(preTab.Value[0][1],preTab.Value[0][2]) )
			{
				CSNinja.singleNinja.InitLevelUp();
				PublicHolder.Instance.GlobalData.isLevelUpRequireRankUpdate = true;
			}
			else if(PublicHolder.Instance.GlobalData.IsNewSystemLoading)
			{
				CSNinja.singleNinja.NewLoadingPopUp();
			}
			else
			{
				CSNinja.singleNinja.ShowLoadingPopUp();
			}
		}
		else
		{
			if(PublicHolder.Instance.GlobalData.IsNewSystemLoading)
			{
				CSNinja.singleNinja.NewLoadingPopUp();
			}
			else
			{
				CSNinja.singleNinja.ShowLoadingPopUp();
			}
		}
		
		// Applies columns 5 and 6 to the bank only when the saved reply is long enough.
		if(preTab != null && preTab.FieldCount > 6)
		{
			PublicHolder.Instance.GlobalData.Bank.Reset(preTab.Value[0][5],preTab.Value[0][6],true);
		}
		
		
		CSNinja.singleNinja.theBlack.gameObject.SetActive(false);
		
		// Detaching both handlers here stops late network callbacks from reaching a destroyed
		// popup.
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickAcceptRankBonus;
		PublicHolder.Instance.NetworkCallback.Callback_GetCompetitionReward_Event -= OnGetCompetitionReward;
	}
}
