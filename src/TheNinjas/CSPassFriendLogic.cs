/*
 * Runs a popup, pinned to the main camera, that celebrates the player moving up, first past an
 * entry in the competition list and then past a friend. ShowPassFriendAnim stores the old and new
 * zero-based positions and opens the rank view or the friend view; if neither improved, it
 * destroys the popup. When both improved, ClosePassedFriend moves from the rank view to the friend
 * view. Each view fills a "me" slot and an "other" slot with the old standings and plays
 * Anim_PassFriend. It swaps in the new numbers 1.5 s later, and the share and accept buttons grow
 * in after 2 and 2.3 s. OnDestroy detaches the icon callback and brings back the back-menu button.
 */
using UnityEngine;

public class CSPassFriendLogic : MonoBehaviour 
{
	public Vector3 vPosOnCamera;
	
	public CCNumericSprite STFriendRank;
	public SpriteText STFriendName;
	public CCNumericSprite STFriendScore;
	public Transform TrFriendLogo;
	public CSReuseablePicture PSFriendHead;
	
	public Transform TrFriend;
	public Transform TrLight;
	public Transform TrMe;
	public Transform TrRank;
	
	
	public CCNumericSprite STMyRank;
	public SpriteText STMyName;
	public CCNumericSprite STMyScore;
	public Transform TrMeLogo;
	public CSReuseablePicture PSMeHead;
	
	public Transform TrFriendAndMe;
	public Transform TrFriendUp;
	public Transform TrRankUp;
	
	public Transform TrBtnShare;
	public Transform TrBtnAccept;
	
	public GameObject ObjRatingAppStore;
	
	/// <summary>
	/// True while the rank view is up. ClickShareBtn uses it to choose the share wording, and
	/// ClosePassedFriend uses it to decide whether a friend view follows.
	/// </summary>
	bool isRankShow;
	/// <summary>
	/// Positions are zero-based list indices, and a smaller new value means the player moved up.
	/// Every label adds 1 before display.
	/// </summary>
	int iOldRank;
	int iNewRank;
	int iOldFriend;
	int iNewFriend;
	
	// Use this for initialization
	void Start () 
	{
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
		TrBtnShare.gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// Example: old rank 5 and new rank 2 open the rank view, which shows the player at 6 and then
	/// at 3. A rank improvement takes precedence, and a friend-only improvement goes straight to
	/// the friend view.
	/// </summary>
	public void ShowPassFriendAnim(int _oldRank, int _newRank, int _oldFriend, int _newFriend)
	{
		isRankShow = true;
		iOldRank = _oldRank;
		iNewRank = _newRank;
		
		iOldFriend = _oldFriend;
		iNewFriend = _newFriend;
		
		if(_oldRank > _newRank)
		{
			ShowRankPass();
		}
		else
		{
			if(_oldFriend > _newFriend)
			{
				ShowFriendPass();
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
	
	/// <summary>
	/// Puts the player's old competition entry beside the entry at the new rank, which is the one
	/// that was passed. Any exception, including indexing an empty competition list, destroys the
	/// popup.
	/// </summary>
	void ShowRankPass()
	{
		try
		{
			// The rank view shows the animated heads instead of the logo renderers; ShowFriendPass
			// does the reverse.
			TrMeLogo.renderer.enabled = false;
			TrFriendLogo.renderer.enabled = false;
			PSMeHead.transform.localScale = Vector3.one * 8.3f;
			PSFriendHead.transform.localScale = Vector3.one * 8.3f;
			
			CSAudioControl.singleAudio.PlayAu_Applause();
			TrRankUp.gameObject.SetActive(true);
			
			CSGlobalData.CompetitionProperty tempCP1 = GetCPByRank(iOldRank);
			if(tempCP1 == null)
			{
				Destroy(gameObject);
				return;
			}
			STMyName.Text = PublicHolder.Instance.GlobalData.myNickName;
			STMyRank.Text = (iOldRank + 1).ToString();
			// Starts as the old entry's weekly high score and is replaced by myBestScore when
			// ShowNewCPRankAndScore fires.
			STMyScore.Text = tempCP1.thisWeekHighScore.ToString();
			PSMeHead.DoAnim(PublicHolder.Instance.GlobalData.ninjaInUse.Suffix);
			
			CSGlobalData.CompetitionProperty tempCP2 = GetCPByRank(iNewRank);
			if(tempCP2 == null)
			{
				Destroy(gameObject);
				return;
			}
			STFriendName.Text = tempCP2.nickname;
			STFriendRank.Text = (iNewRank + 1).ToString();
			STFriendScore.Text = tempCP2.thisWeekHighScore.ToString();
			PSFriendHead.DoAnim(tempCP2.Suffix);
			
			TrFriendAndMe.animation.Play("Anim_PassFriend");
			// Fires after 1.5 s to overwrite the old numbers with the new ones. The button tweens
			// below start later, at 2 and 2.3 s.
			Invoke("ShowNewCPRankAndScore", 1.5f);
			
			TrBtnShare.localScale = Vector3.zero;
			TrBtnAccept.localScale = Vector3.zero;
			iTween.ScaleTo(TrBtnShare.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "delay", 2));
			iTween.ScaleTo(TrBtnAccept.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "delay", 2.3f));
		}
		catch(System.Exception ex)
		{
			Destroy(gameObject);
		}		
	}
	
	/// <summary>
	/// The player takes the new rank and the passed entry drops one place below, so with new rank 2
	/// the labels read 3 and 4.
	/// </summary>
	void ShowNewCPRankAndScore()
	{
		PublicHolder.Instance.GlobalData.Logger(" show new cp rank " + PublicHolder.Instance.GlobalData.myBestScore);
		STMyRank.Text = (iNewRank + 1).ToString();
		STMyScore.Text = PublicHolder.Instance.GlobalData.myBestScore.ToString();
		STFriendRank.Text = (iNewRank + 2).ToString();
	}
	
	/// <summary>
	/// Out-of-range ranks, negative ones included, return the first entry instead of throwing. An
	/// empty list still throws, and the caller's catch then destroys the popup.
	/// </summary>
	CSGlobalData.CompetitionProperty GetCPByRank(int _rank)
	{
		if(_rank < 0 || _rank >= PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition.Count)
		{
			return PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition[0];
		}
		
		return PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition[_rank];
	}
	
	/// <summary>
	/// Clearing isRankShow here makes sharing use FriendUp wording and makes closing end the popup.
	/// </summary>
	void ShowFriendPass()
	{	
		try
		{
			TrMeLogo.renderer.enabled = true;
			TrFriendLogo.renderer.enabled = true;
			// The heads start at zero scale because this view shows the logo renderers instead.
			PSMeHead.transform.localScale = Vector3.zero;
			PSFriendHead.transform.localScale = Vector3.zero;
			
			CSAudioControl.singleAudio.PlayAu_Applause();
			
			isRankShow = false;
			TrRankUp.gameObject.SetActive(false);
			TrFriendUp.gameObject.SetActive(true);
			
			TrFriendAndMe.animation.Play("Anim_PassFriend");
			
			CSGlobalData.FriendProperty tempFP1 = GetFPByRank(iOldFriend);
			if(tempFP1 == null)
			{
				Destroy(gameObject); 
				return;
			}
			STMyName.Text = PublicHolder.Instance.GlobalData.myNickName;
			STMyRank.Text = (iOldFriend + 1).ToString();
			STMyScore.Text = tempFP1.thisWeekHighScore.ToString();
			PSMeHead.DoAnim(PublicHolder.Instance.GlobalData.ninjaInUse.Suffix);
			// When mySnType is 1 or 2 and the publish channel holds a profile texture for the
			// player, that texture goes on the player's logo and the head renderer is turned off.
			if(PublicHolder.Instance.GlobalData.mySnType == 1 || PublicHolder.Instance.GlobalData.mySnType == 2)
			{
				if(PublishChannelHandler.Singleton.PlayerInfo != null && PublishChannelHandler.Singleton.PlayerInfo.ProfileTex != null)
				{
					TrMeLogo.renderer.material.mainTexture = PublishChannelHandler.Singleton.PlayerInfo.ProfileTex;
					PSMeHead.renderer.enabled = false;
				}
			}
			
			// Kept in a field so that the icon callback and OnDestroy reach the same friend's
			// InGameFriends entry.
			fpFriend = GetFPByRank(iNewFriend);
			if(fpFriend == null)
			{
				Destroy(gameObject);
				return;
			}
			STFriendName.Text = fpFriend.nickname;
			STFriendRank.Text = (iNewFriend + 1).ToString();
			STFriendScore.Text = fpFriend.thisWeekHighScore.ToString();
			PSFriendHead.DoAnim(fpFriend.Suffix);
			
			if(PublishChannelHandler.Singleton != null)
			{
				if(PublishChannelHandler.Singleton.InGameFriends != null && PublishChannelHandler.Singleton.InGameFriends.ContainsKey(fpFriend.SnID))
				{
					if(PublishChannelHandler.Singleton.InGameFriends[fpFriend.SnID].IsGetIcon)
					{
						if(PublishChannelHandler.Singleton.InGameFriends[fpFriend.SnID].ProfileTex != null)
						{
							TrFriendLogo.renderer.enabled = true;
							TrFriendLogo.renderer.material.mainTexture = PublishChannelHandler.Singleton.InGameFriends[fpFriend.SnID].ProfileTex;
						}
						else
						{
							TrFriendLogo.renderer.enabled = false;
						}
					}
					else
					{
						TrFriendLogo.renderer.enabled = false;
						PublishChannelHandler.Singleton.InGameFriends[fpFriend.SnID].OnIconRetrived += OnYixinIconRetrievedOver;
						PublishChannelHandler.Singleton.StartRetriveGuyProfileIcon(PublishChannelHandler.Singleton.InGameFriends[fpFriend.SnID], 64, 64);
					}
				}
				else
				{
					TrFriendLogo.renderer.enabled = false;
				}
			}
			Invoke("ShowNewFPRankAndScore", 1.5f);
			
			TrBtnShare.localScale = Vector3.zero;
			TrBtnAccept.localScale = Vector3.zero;
			iTween.ScaleTo(TrBtnShare.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "delay", 2));
			iTween.ScaleTo(TrBtnAccept.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "delay", 2.3f));
		}
		catch(System.Exception ex)
		{
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Does the same swap as ShowNewCPRankAndScore, but with friend-list positions.
	/// </summary>
	void ShowNewFPRankAndScore()
	{
		PublicHolder.Instance.GlobalData.Logger(" show new fp rank " + PublicHolder.Instance.GlobalData.myBestScore);
		STMyRank.Text = (iNewFriend + 1).ToString();
		STMyScore.Text = PublicHolder.Instance.GlobalData.myBestScore.ToString();
		STFriendRank.Text = (iNewFriend + 2).ToString();
	}
	
	// The friend icon is retrieved asynchronously
	void OnYixinIconRetrievedOver(Texture2D icon)
	{
		if(icon != null)
		{
			TrFriendLogo.renderer.enabled = true;
			TrFriendLogo.renderer.material.mainTexture = icon;
		}
		else
		{
			TrFriendLogo.renderer.enabled = false;
		}
		
		// Detaches itself and sets IsGetIcon, so a later friend view takes the cached branch
		// instead of starting another retrieval, even when the icon came back null.
		PublishChannelHandler.Singleton.InGameFriends[fpFriend.SnID].OnIconRetrived -= OnYixinIconRetrievedOver;
		PublishChannelHandler.Singleton.InGameFriends[fpFriend.SnID].IsGetIcon = true;
	}
	
	CSGlobalData.FriendProperty GetFPByRank(int _rank)
	{
		if(_rank < 0 || _rank >= PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend.Count)
		{
			return (PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[0]);
		}
		
		return (PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[_rank]);
	}
	
	CSGlobalData.FriendProperty fpFriend = null;
	
	/// <summary>
	/// Moves the four parts into the share layout and hides both buttons. It then spawns the share
	/// prefab, giving it this popup's transform and the friend's name.
	/// </summary>
	void ClickShareBtn()
	{
		if(isRankShow)
		{
			PublicHolder.Instance.GlobalData.theYixinShareType = YixinShareWordType.RankUp;
		}
		else
		{
			PublicHolder.Instance.GlobalData.theYixinShareType = YixinShareWordType.FriendUp;
		}
		TrFriend.localPosition = new Vector3(15, -10, -13);
		TrLight.localPosition = new Vector3(-84, 40, -4);
		TrMe.localPosition = new Vector3(5, 45, -13);
		TrRank.localPosition = new Vector3(-65, 15, -15);
		
		CSAudioControl.singleAudio.PlayAu_Shutter();
		
		TrBtnShare.localScale = Vector3.zero;
		TrBtnAccept.localScale = Vector3.zero;
		
		GameObject tempShare = (GameObject)Instantiate(CSNinja.singleNinja.ObjShareForFriend);
		tempShare.GetComponent<CSShareLogic>().TrParent = transform;
		tempShare.GetComponent<CSShareLogic>().FriendName = STFriendName.text;
	}
	
	/// <summary>
	/// Restores the layout that ClickShareBtn changed and springs both buttons back in.
	/// </summary>
	void OnCloseShareBtn()
	{
		TrFriend.localPosition = new Vector3(125, -30, -13);
		TrLight.localPosition = new Vector3(-75, 9, -4);
		TrMe.localPosition = new Vector3(2, 11, -13);
		TrRank.localPosition = new Vector3(-65, -20, -15);
	
		iTween.ScaleTo(TrBtnShare.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.spring));
		iTween.ScaleTo(TrBtnAccept.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.spring));
	}
	
	void ClosePassedFriend()
	{
		// Disabling buttons for 1 s keeps a double tap from advancing the popup twice.
		if(CSBtnManager.singleBtnManager.isBtnNotWork)
		{
			return;
		}
		CSBtnManager.singleBtnManager.DisableBtn(1.0f);
		
		if(isRankShow)
		{
			if(iOldFriend > iNewFriend)
			{
				ShowFriendPass();
			}
			else
			{
				// 本条信息全部完成
				Destroy(gameObject);
			}
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Unsubscribing here stops a retrieval that finishes later from calling into a destroyed
	/// popup.
	/// </summary>
	void OnDestroy()
	{
		if(fpFriend != null && PublishChannelHandler.Singleton != null && PublishChannelHandler.Singleton.InGameFriends != null && PublishChannelHandler.Singleton.InGameFriends.ContainsKey(fpFriend.SnID))
		{
			PublishChannelHandler.Singleton.InGameFriends[fpFriend.SnID].OnIconRetrived -= OnYixinIconRetrievedOver;
		}
		CSNinja.singleNinja.ShowBackMenuBtn();
	}
	
	void ShowGoToAppStoreAndRate()
	{
		Instantiate(ObjRatingAppStore);
	}
}
