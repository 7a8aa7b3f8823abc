using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using SimpleJSON;
using Sdk;

/// <summary>
/// One publishing channel: its account (sign-in through the channel's SDK), its friends and its billing.
/// PublishChannelHandler adds the channel of its ChannelType as a component and forwards to it.
/// </summary>
public abstract class IChannel : MonoBehaviour
{
	protected PublishChannelTypes mChannelType = PublishChannelTypes.Channel_Unknow;
	protected CSSocialGuyInfo mPlayerInfo = new CSSocialGuyInfo();
	protected string mAccessToken = string.Empty;
	protected string mAID = string.Empty;

	protected Dictionary<string, ChannelOrderInfo> mGoodsFromServer = new Dictionary<string, ChannelOrderInfo>();
	protected ChannelOrderInfo mCurrentOrder = null;
	protected string mLastTradeOrderId = string.Empty;

	// product name -> (SMS operator tag -> the operator's product id)
	protected Dictionary<string, Dictionary<string, string>> SMSProductId = new Dictionary<string, Dictionary<string, string>>();
	protected string mSMS_TAG_MM_10086 = "mm_10086";
	protected string mSMS_TAG_Play_Telecom = "play_telecom";
	protected string mSMS_TAG_Wo_App = "wo_app";

	// the sign-in that the channel keeps on the device between starts (PublishChannelHandler.DoPreloading signs in with it again)
	public const string KeptSignIn = "ChannelSignIn";

	public PublishChannelTypes ChannelType
	{
		get { return mChannelType; }
		set { mChannelType = value; }
	}

	// the account type of this channel (the server's snType)
	public virtual int ChannelCode
	{
		get { return (int)mChannelType; }
	}

	public virtual string AppID
	{
		get { return string.Empty; }
	}

	public string ChannelName
	{
		get { return mChannelType.ToString(); }
	}

	public string UserNameWithAddOn
	{
		get { return mPlayerInfo.Name; }
	}

	public string LastTradeOrderId
	{
		get { return mLastTradeOrderId; }
		set { mLastTradeOrderId = value; }
	}

	public CSSocialGuyInfo PlayerInfo
	{
		get { return mPlayerInfo; }
	}

	// friends come with a channel sign-in: none without one
	public virtual Dictionary<string, CSSocialGuyInfo> InGameFriends
	{
		get { return null; }
	}

	public virtual Dictionary<string, CSSocialGuyInfo> NotInGameFriends
	{
		get { return null; }
	}

	public virtual void Init()
	{
		PublicHolder.Instance.GlobalData.Logger("Channel Init: " + mChannelType.ToString(), false);
	}

	public virtual bool isLoginByYinxin()
	{
		return false;
	}

	public virtual bool IsSDKSupport()
	{
		return ChannelSdk.IsAppInstalled();
	}

	#region Account
	public virtual void Login()
	{
		string accountId = ChannelSdk.SignIn();
		if (string.IsNullOrEmpty(accountId))
		{
			// not signed in (any more): no sign-in is kept
			mPlayerInfo.ID = string.Empty;
			mPlayerInfo.Retrived = false;
			ClearLocalSettings();
			PublishChannelHandler.Singleton.FireLoginProgressCallBack(CCChannelLoginStatus.Status_Failed, "未登录.");
			return;
		}
		mPlayerInfo.ID = accountId;
		mPlayerInfo.Retrived = true;
		PlayerPrefs.SetString(KeptSignIn, accountId);
		// the SDK's session message of the sign-in (its session: the account)
		ParseSauthMessage(accountId);
		PublishChannelHandler.Singleton.FireLoginProgressCallBack(CCChannelLoginStatus.Status_OK, string.Empty);
	}

	// session sign-in message from the SDK
	public virtual void ParseSauthMessage(string message)
	{
		mAccessToken = message;
	}

	// OAuth sign-in message (the web page's code)
	public virtual void ParseOauthMessage(string message)
	{
		mAccessToken = message;
	}

	public virtual void ClearLocalSettings()
	{
		mAccessToken = string.Empty;
		mAID = string.Empty;
		PlayerPrefs.DeleteKey(KeptSignIn);
	}

	public IEnumerator RetrieveProfileIcon(CSSocialGuyInfo guy)
	{
		if (string.IsNullOrEmpty(guy.IconUrl))
		{
			guy.ProfileTex = null;
			yield break;
		}
		WWW www = new WWW(guy.IconUrl);
		yield return www;
		guy.ProfileTex = string.IsNullOrEmpty(www.error) ? www.texture : null;
	}
	#endregion

	#region Billing
	// the goods that are paid through the channel's pay server (its address comes with the server list); without one,
	// a payment is the SDK's alone
	public virtual void RetriveAllGoods()
	{
		if (string.IsNullOrEmpty(PublishChannelHandler.Singleton.PayServerUrl))
		{
			PublicHolder.Instance.GlobalData.Logger("RetriveAllGoods: no pay server", false);
			return;
		}
		StartCoroutine(retriveGoods());
	}

	protected IEnumerator retriveGoods()
	{
		string getUrl = PublishChannelHandler.Singleton.PayServerUrl + "/goodsList?";
		getUrl += "channel=" + ChannelName;
		getUrl += "&platform=" + PublishChannelHandler.Singleton.PlatfromName;
		getUrl += "&app_channel=" + PublicHolder.Instance.GlobalData.GetAppChannel().ToString();
		WWW www = new WWW(getUrl);
		yield return www;

		if (!string.IsNullOrEmpty(www.error))
		{
			PublicHolder.Instance.GlobalData.Logger("RetriveAllGoods error: " + www.error, false);
			yield break;
		}
		// like {"result":"0", "goods":[{"name":"sms_energy5", "price":"2", "descrp":"5个饭团", "ratio":"1"}]}
		JSONNode jsonNode = JSON.Parse(www.text);
		if (jsonNode["result"] != "0")
		{
			PublicHolder.Instance.GlobalData.Logger("RetriveAllGoods error code: " + jsonNode["result"].Value, false);
			yield break;
		}
		mGoodsFromServer.Clear();
		JSONNode goods = jsonNode["goods"];
		for (int i = 0; i < goods.Count; i++)
		{
			ChannelOrderInfo oneGoods = new ChannelOrderInfo();
			oneGoods.GoodsName = goods[i]["name"];
			oneGoods.GoodsPrice = goods[i]["price"];
			oneGoods.GoodsDescrp = goods[i]["descrp"];
			oneGoods.Ratio = goods[i]["ratio"];
			mGoodsFromServer[oneGoods.GoodsName] = oneGoods;
		}
		PublicHolder.Instance.GlobalData.Logger("RetriveAllGoods: " + mGoodsFromServer.Count, false);
		onSuccessRetrieveGoods();
	}

	public virtual void onSuccessRetrieveGoods()
	{
	}

	public virtual void DoPay(string productName, ulong packageCode)
	{
		PublicHolder.Instance.GlobalData.Logger(string.Format("DoPay: {0}, {1}", productName, packageCode), false);
		mCurrentOrder = new ChannelOrderInfo();
		mCurrentOrder.GoodsName = productName;
		mCurrentOrder.OrderID = packageCode.ToString();
		if (mGoodsFromServer.ContainsKey(productName))
		{
			// goods of the pay server: the trade goes through it, the SDK answers by onOrderCheck
			StartCoroutine(doTrade(productName, packageCode));
			return;
		}
		mCurrentOrder.TradingState = TradingState.Trading_Paying;
		StartValidateOrder();
	}

	// asks the SDK whether the current order is paid
	public virtual void StartValidateOrder()
	{
		if (mCurrentOrder == null)
		{
			PublishChannelHandler.Singleton.FirePayNativeCallBackEvent(CCChannelPayStatus.PayStatus_Unknow, "没有待确认的订单.");
			return;
		}
		mCurrentOrder.TradingState = TradingState.Trading_Validating;
		if (ChannelSdk.CheckOrder(mCurrentOrder.GoodsName))
		{
			mCurrentOrder.TradingState = TradingState.Trading_Success;
			mCurrentOrder = null;
			PublishChannelHandler.Singleton.FirePayNativeCallBackEvent(CCChannelPayStatus.PayStatus_PaySuccess, "支付成功.");
		}
		else
		{
			mCurrentOrder.TradingState = TradingState.Trading_NeedRetry;
			PublishChannelHandler.Singleton.FirePayNativeCallBackEvent(CCChannelPayStatus.PayStatus_PayFail, "支付未完成.");
		}
	}

	protected virtual string ExtraDataForDoTrade(string productName)
	{
		return string.Empty;
	}

	// a trade through the channel's pay server (the SMS channels)
	protected virtual IEnumerator doTrade(string productName, ulong packageCode)
	{
		yield break;
	}
	#endregion

	#region Share
	public virtual void Share(CaptureScreenRequestType target, string descrption)
	{
		if (!ChannelSdk.Share(target.ToString(), descrption))
		{
			PublicHolder.Instance.GlobalData.Logger("share cancelled: " + target.ToString(), false);
		}
	}

	public virtual void SendInvite(string targetId, string descrption, string imageUrl, string title, string linkUrl)
	{
		if (ChannelSdk.SendInvite(targetId, descrption))
		{
			PublishChannelHandler.Singleton.FireOnCompleteSendInviteMessageEvent(targetId, 1, "Success.");
		}
		else
		{
			PublishChannelHandler.Singleton.FireOnCompleteSendInviteMessageEvent(targetId, -1, "Cancelled.");
		}
	}
	#endregion

	public static string EncodeToBase64(string source)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(source == null ? string.Empty : source));
	}
}
