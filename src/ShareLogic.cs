/*
 * Shows a share card pinned to the main camera and sends a captured screen area with a caption to
 * one of several share channels. On start a white overlay fades in and out through chained iTween
 * callbacks: Start, then CaptureScreenShot, then DeactiveTheWhite, which springs the close button
 * into view. Each send handler shares the region bounded by TrLowerLeft and TrUpperRight, counts
 * the share in the message system and briefly hides the close button. Closing notifies TrParent by
 * SendMessage and destroys the card.
 */
using UnityEngine;

// share to Yixin
public class CSShareLogic : MonoBehaviour
{
	public Transform TrLowerLeft,TrUpperRight,TrWhite;
	public Transform TrCloseBestShareBtn;
	public SpriteText STPlayerName;
	public Transform TrParent;
	
	public Vector3 vPosOnCamera;
	/// <summary>
	/// Panels shown in place of sending when the channel SDK reports no support; each has its own
	/// close handler.
	/// </summary>
	public Transform TrDownloadYixin,iosTrDownloadYixin;
	
	public CSReuseablePicture PSCharacter;
	
	/// <summary>
	/// Read only by the FriendUp caption, between word entries 10 and 11.
	/// </summary>
	public string FriendName;
	
	void Start ()
	{
		//save the transform data, then camera shake don't ues it to calc
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
		
		CSAudioControl.singleAudio.PlayAu_Shutter();
		STPlayerName.Text = PublicHolder.Instance.GlobalData.myNickName;
		TrWhite.gameObject.SetActive(true);
		// Alpha rises to 0.6 over 0.2 seconds, then iTween calls CaptureScreenShot on this object.
		iTween.ColorTo(TrWhite.gameObject, iTween.Hash ("a", 0.6f,"time",0.2f,"oncomplete","CaptureScreenShot",
			"oncompletetarget",gameObject));
		
		var tempGlobalData = PublicHolder.Instance.GlobalData;
		// Selects the ninja stored in iPreContinueNinja, so the Suffix read next names that
		// ninja's animation for the portrait.
		tempGlobalData.ninjaHandler.HandleNinja((NinjaName)(CSNinja.singleNinja.iPreContinueNinja));
		PSCharacter.DoAnim(tempGlobalData.ninjaHandler.Suffix, false);
	}
	
	void ClickSentToFriend ()
	{
		// Without SDK support nothing is sent or counted; the download panel opens instead.
		if(! PublishChannelHandler.Singleton.Channel.IsSDKSupport())
		{
			TrDownloadYixin.gameObject.SetActive(true);
		}
		else
		{
	    	HideCloseBtnForAMoment ();
			PublishChannelHandler.Singleton.StartSendImageToFriend(TrLowerLeft,TrUpperRight,GetYixinShareDes());
			PublicHolder.Instance.GlobalData.MsgSystem.AddAmount (MessageName.ShareTimes,1);
		}
	}
	
	void ClickShareToFriendCircle ()
	{
		if(! PublishChannelHandler.Singleton.Channel.IsSDKSupport())
		{
			TrDownloadYixin.gameObject.SetActive(true);
		}
		else
		{
			HideCloseBtnForAMoment ();
			PublishChannelHandler.Singleton.StartSendImageToFriendCircle(TrLowerLeft,TrUpperRight,GetYixinShareDes());
			PublicHolder.Instance.GlobalData.MsgSystem.AddAmount (MessageName.ShareTimes,1);
		}
		
		
	}
	
	/// <summary>
	/// Wraps the nickname, and for some types a title or friend name, in fixed entries 0 to 11 of
	/// StrWordsInShareLogic. An unlisted share type yields an empty string.
	/// </summary>
	string GetYixinShareDes ()
	{
		string tempPlayerName = PublicHolder.Instance.GlobalData.myNickName;
		switch (PublicHolder.Instance.GlobalData.theYixinShareType) 
		{
		case YixinShareWordType.AcceptRankBonus :
			return PublicHolder.Instance.WordsInNinja.StrWordsInShareLogic[0] + tempPlayerName + PublicHolder.Instance.WordsInNinja.StrWordsInShareLogic[1];
		case YixinShareWordType.GetNewTitle :
			// Title+1 names the next title; a current Title of 2 gives the name of title 3.
			return PublicHolder.Instance.WordsInNinja.StrWordsInShareLogic[2] + tempPlayerName + PublicHolder.Instance.WordsInNinja.StrWordsInShareLogic[3]
				+ PublicHolder.Instance.GlobalData.Title.GetTitleNameByTitle(PublicHolder.Instance.GlobalData.Title.Title+1) + PublicHolder.Instance.WordsInNinja.StrWordsInShareLogic[4];
		case YixinShareWordType.BestRecord :
			return PublicHolder.Instance.WordsInNinja.StrWordsInShareLogic[5] + tempPlayerName + PublicHolder.Instance.WordsInNinja.StrWordsInShareLogic[6];
		case YixinShareWordType.RankUp :
			return PublicHolder.Instance.WordsInNinja.StrWordsInShareLogic[7] + tempPlayerName + PublicHolder.Instance.WordsInNinja.StrWordsInShareLogic[8];
		case YixinShareWordType.FriendUp :
			return PublicHolder.Instance.WordsInNinja.StrWordsInShareLogic[9] + tempPlayerName + PublicHolder.Instance.WordsInNinja.StrWordsInShareLogic[10]
				+ FriendName + PublicHolder.Instance.WordsInNinja.StrWordsInShareLogic[11];
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Unlike the two handlers above, this one does no SDK support check and passes no caption.
	/// </summary>
	void ClickSentToWXFriend()
	{
		HideCloseBtnForAMoment();
		PublishChannelHandler.Singleton.StartSendImageToFriendWX(TrLowerLeft,TrUpperRight);
		PublicHolder.Instance.GlobalData.MsgSystem.AddAmount (MessageName.ShareTimes,1);
	}
	
	void ClickSentToWXCircle()
	{
		HideCloseBtnForAMoment();
		PublishChannelHandler.Singleton.StartSendImageToFriendCircleWX(TrLowerLeft,TrUpperRight);
		PublicHolder.Instance.GlobalData.MsgSystem.AddAmount (MessageName.ShareTimes,1);
	}
	
	void HideCloseBtnForAMoment ()
	{
		// Reports the share to the activity system, then collapses the close button to zero scale
		// and grows it back over 0.5 seconds.
		PublicHolder.Instance.GlobalData.CheckIfNeedReadSystemActivity(ActivityType.ShareForYXWX,1);
		TrCloseBestShareBtn.localScale = Vector3.zero;
		iTween.ScaleTo(TrCloseBestShareBtn.gameObject, iTween.Hash("scale",Vector3.one,
			"time",0.5f));
	}
	
	void CaptureScreenShot ()
	{
		// Fades the overlay to alpha 0 over 0.4 seconds, then calls DeactiveTheWhite.
		iTween.ColorTo(TrWhite.gameObject, iTween.Hash ("a", 0.0f,"time",0.4f,"oncomplete","DeactiveTheWhite",
			"oncompletetarget",gameObject));
	}
	
	void DeactiveTheWhite ()
	{
		TrWhite.gameObject.SetActive(false);
		iTween.ScaleTo(TrCloseBestShareBtn.gameObject, iTween.Hash ("scale",Vector3.one,"time",0.5f,"easetype",iTween.EaseType.spring));
	}
	
	void ClickCloseShareBtn ()
	{
		TrParent.SendMessage("OnCloseShareBtn");
		
		Destroy(gameObject);
	}
	
	void ClickDownloadYixin ()
	{
		TrDownloadYixin.gameObject.SetActive(false);
		// Hides the panel and opens the download page in the system browser.
		Application.OpenURL ("http://www.yixin.im/");
	}
	
	void ClickCloseIosDonwLoadYixin ()
	{
		iosTrDownloadYixin.gameObject.SetActive(false);
	}
	
	void ClickCloseDownLoadYixin ()
	{
		TrDownloadYixin.gameObject.SetActive(false);
	}
}
