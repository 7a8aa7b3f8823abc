/*
 * Fronts the build's publishing channel for the rest of the game: InitChannel picks and adds the
 * IChannel component from ChannelType, and every account, friend, invite, share and payment call
 * is forwarded to it. The channel answers back through the Fire... methods, which log and raise
 * the matching event for whatever screens subscribed. Set ChannelType before InitChannel, and call
 * InitChannel before any forwarding member, since those dereference mChannel, which stays null
 * until then. The login flag is shared between GoLoginProgress or OnGetAuthCode, which set it, and
 * FireLoginProgressCallBack, which clears it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The publishing channel of this build (PublicHolder.InitHolder adds it on the object "PublishChannelHandler"):
/// sign-in, friends, invites, share and payment go through the channel of ChannelType.
/// The SDK answers by the events below.
/// </summary>
public class PublishChannelHandler : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; OnDestroy clears it only when this instance is still the one held, so a later
	/// handler's reference is kept.
	/// </summary>
	public static PublishChannelHandler Singleton = null;

	public event OnLoginProgressCallBack EventOnLoginProgressCallBack;
	public event OnEventPayNativeCallback EventPayNativeCallback;
	public event OnCompleteSendChannelMessage EventOnCompleteSendInviteMessage;

	// the game's Android plug-in (the Java side of AndroidInvoker)
	public AndroidJavaObject AnrdoidPlguinInstance;

	protected PublishChannelTypes mChannelType = PublishChannelTypes.Channel_Yixin;
	protected IChannel mChannel = null;
	/// <summary>
	/// True from the moment a channel sign-in starts until the channel reports a result through
	/// FireLoginProgressCallBack.
	/// </summary>
	protected bool mIsLoginingWithSDK = false;

	void Awake()
	{
		Singleton = this;
		DontDestroyOnLoad(gameObject);
		// Creates the Java-side plug-in object once; the handler survives scene loads, so this
		// happens once per handler.
		AnrdoidPlguinInstance = new AndroidJavaObject("com.ninja.publishchannel.PublishChannelPlugin");
	}

	void OnDestroy()
	{
		if (Singleton == this)
		{
			Singleton = null;
		}
	}

	public PublishChannelTypes ChannelType
	{
		get { return mChannelType; }
		set { mChannelType = value; }
	}

	public IChannel Channel
	{
		get { return mChannel; }
	}

	public void InitChannel()
	{
		switch (mChannelType)
		{
			case PublishChannelTypes.Channel_Yixin:
				// Also the case when ChannelType is never set, as mChannelType starts as
				// Channel_Yixin.
				mChannel = gameObject.AddComponent<ChannelYixinWithSMS>();
				break;
			case PublishChannelTypes.Channel_SMS_play_telecom:
			case PublishChannelTypes.Channel_SMS_Wo_app:
			case PublishChannelTypes.Channel_SMS_MM_10086:
				mChannel = gameObject.AddComponent<ChannelWithSMS>();
				break;
			case PublishChannelTypes.Channel_Wandoujia:
				mChannel = gameObject.AddComponent<ChannelSocial>();
				break;
			default:
				// Any type without its own case gets ChannelOther, which routes SDK messages
				// through a callback module.
				mChannel = gameObject.AddComponent<ChannelOther>();
				break;
		}
		// The channel keeps its own copy of the type, used for its ChannelName and default
		// ChannelCode.
		mChannel.ChannelType = mChannelType;
		mChannel.Init();
	}

	public string PayServerUrl
	{
		// An empty value means no pay server, so the base RetriveAllGoods logs and fetches no
		// goods.
		get { return PublicHolder.Instance.GlobalData.mySpecialPayUrl; }
	}

	public string PlatfromName
	{
		get { return "android"; }
	}

	public bool isShowPayBySMSButton
	{
		get { return (mChannel is ChannelYixinWithSMS) || (mChannel is ChannelWithSMS); }
	}

	public bool isDeviceRooted
	{
		get { return PlatformInvoker.AndroidInvoker.getDeviceIsRootOrNot(); }
	}

	#region Account
	public bool IsLoginingWithSDK
	{
		get { return mIsLoginingWithSDK; }
	}

	public CSSocialGuyInfo PlayerInfo
	{
		get { return mChannel.PlayerInfo; }
	}

	public Dictionary<string, CSSocialGuyInfo> InGameFriends
	{
		get { return mChannel.InGameFriends; }
	}

	public Dictionary<string, CSSocialGuyInfo> NotInGameFriends
	{
		get { return mChannel.NotInGameFriends; }
	}

	// at start: a sign-in that the channel kept signs in again with the SDK; without one the player picks guest or Yixin
	public void DoPreloading()
	{
		PublicHolder.Instance.GlobalData.Logger("DoPreloading: " + PlayerPrefs.GetString(IChannel.KeptSignIn, string.Empty), false);
		// IChannel.Login writes this key after a successful sign-in and removes it on failure or
		// ClearLocalSettings, so only a kept sign-in triggers an automatic login.
		if (PlayerPrefs.HasKey(IChannel.KeptSignIn))
		{
			GoLoginProgress();
		}
	}

	public void GoLoginProgress()
	{
		mIsLoginingWithSDK = true;
		mChannel.Login();
	}

	// the code of the Yixin OAuth web page (CSQuickLoadingYixin)
	public void OnGetAuthCode(string code)
	{
		mIsLoginingWithSDK = true;
		// The code is stored before Login so the channel's sign-in can use it; the base Login then
		// replaces it with the session message.
		mChannel.ParseOauthMessage(code);
		mChannel.Login();
	}

	public void FireLoginProgressCallBack(CCChannelLoginStatus loginStatus, string descrp)
	{
		// Cleared before the event is raised, so handlers see the sign-in as finished and may
		// start another.
		mIsLoginingWithSDK = false;
		PublicHolder.Instance.GlobalData.Logger("LoginProgress: " + loginStatus.ToString() + " " + descrp, false);
		if (EventOnLoginProgressCallBack != null)
		{
			EventOnLoginProgressCallBack(loginStatus, descrp);
		}
	}

	public void ClearLocalSettings()
	{
		mChannel.ClearLocalSettings();
	}

	public void StartRetriveGuyProfileIcon(CSSocialGuyInfo guy, int width, int height)
	{
		// Runs on this handler; the base coroutine sets guy.ProfileTex to null on an empty URL or
		// a download error.
		StartCoroutine(mChannel.RetrieveProfileIcon(guy));
	}
	#endregion

	#region Invite and share
	public void SendYixinInvite(string targetId, string descrption, string imageUrl, string title, string linkUrl)
	{
		mChannel.SendInvite(targetId, descrption, imageUrl, title, linkUrl);
	}

	public void FireOnCompleteSendInviteMessageEvent(string sourceGuyId, int code, string descrp)
	{
		if (EventOnCompleteSendInviteMessage != null)
		{
			EventOnCompleteSendInviteMessage(sourceGuyId, code, descrp);
		}
	}

	// the screen between the two corners is shared as an image (nothing is rendered here)
	public void StartSendImageToFriend(Transform lowerLeft, Transform upperRight, string descrption)
	{
		mChannel.Share(CaptureScreenRequestType.SendToFriend, descrption);
	}

	public void StartSendImageToFriendCircle(Transform lowerLeft, Transform upperRight, string descrption)
	{
		mChannel.Share(CaptureScreenRequestType.SendToFriendCircle, descrption);
	}

	public void StartSendImageToFriendWX(Transform lowerLeft, Transform upperRight)
	{
		mChannel.Share(CaptureScreenRequestType.SendToFriendWX, string.Empty);
	}

	public void StartSendImageToFriendCircleWX(Transform lowerLeft, Transform upperRight)
	{
		mChannel.Share(CaptureScreenRequestType.SendToFriendCircleWX, string.Empty);
	}
	#endregion

	#region Payment
	public void RetriveAllGoods()
	{
		mChannel.RetriveAllGoods();
	}

	public void DoPay(string productId, ulong packageCode)
	{
		mChannel.DoPay(productId, packageCode);
	}

	public void DoResurrectionPay()
	{
		// Package code 0; unless the pay server lists this product, the base DoPay validates with
		// the SDK straight away.
		mChannel.DoPay("sms_resurrection", 0);
	}

	public void continueValidateResurrectionPay()
	{
		// The base channel keeps an unpaid order as needing retry, so this re-checks it; after a
		// success the order is gone and the event reports PayStatus_Unknow.
		mChannel.StartValidateOrder();
	}

	public void StartValidateOrder()
	{
		mChannel.StartValidateOrder();
	}

	// App Store receipts kept by the iOS build (IAPPersistData) that were not yet confirmed
	public void CheckIOSLocalIAPHistory()
	{
		// Only the App Store build keeps these receipts; here their count is only logged.
		if (mChannelType != PublishChannelTypes.Channel_Appstore)
		{
			return;
		}
		IAPPersistData history = new IAPPersistData();
		history.DeserializeData();
		PublicHolder.Instance.GlobalData.Logger("IAP history: " + history.IAPStoredHistory.Count, false);
	}

	public void FirePayNativeCallBackEvent(CCChannelPayStatus payStatus, string descrp)
	{
		PublicHolder.Instance.GlobalData.Logger("PayNativeCallBack: " + payStatus.ToString() + " " + descrp, false);
		if (EventPayNativeCallback != null)
		{
			EventPayNativeCallback(payStatus, descrp);
		}
	}
	#endregion
}
