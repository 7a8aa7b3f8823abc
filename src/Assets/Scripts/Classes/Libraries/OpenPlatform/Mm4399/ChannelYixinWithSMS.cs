/*
 * Adds SMS billing on top of the Yixin channel it extends. Init makes sure a SdkU3dCallbackMessage
 * child exists, registers that object's name with the Android invoker and points its channel at
 * this instance. doTrade sends a trade request to the pay server, adding an SMS pay channel for
 * SMS products and a Base64 extra-data block from ExtraDataForDoTrade. On a zero result it moves
 * mCurrentOrder to the paying state and passes the serial id, pay URL and trade id to the native
 * ntCheckOrder. onOrderCheck starts order validation, and onSuccessRetrieveGoods registers SMS
 * products with the native layer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class ChannelYixinWithSMS : ChannelYixin,IChannelAndroidCallbackPlugin
{ 
	/// <summary>
	/// Created as a child of this object in Init when missing; Init then sets its channel to this
	/// instance.
	/// </summary>
	protected SdkU3dCallbackMessage mCallbacker;

	/// <summary>
	/// Both tables are keyed by product name and must hold the same keys: ExtraDataForDoTrade
	/// checks only the fee-name table before reading this one, so a key missing here throws
	/// KeyNotFoundException.
	/// </summary>
	static Dictionary<string, string> productServiceIdMapInWo_app;//平台分配的编号
	static Dictionary<string, string> productFeeNameMapInWo_app;//计费名

	/// <summary>
	/// Runs once before the class is first used; Dictionary.Add throws on a repeated key, so a
	/// duplicate product name makes type initialization fail.
	/// </summary>
	static ChannelYixinWithSMS()
	{
		productServiceIdMapInWo_app = new Dictionary<string, string>();
		productServiceIdMapInWo_app.Add("sms_giftpackage2","906361653220141128104236574200003");
		productServiceIdMapInWo_app.Add("sms_giftpackage6","906361653220141128104236574200004");
		productServiceIdMapInWo_app.Add("sms_yue30","906361653220141128104236574200006");
		productServiceIdMapInWo_app.Add("sms_gouyu60","906361653220141128104236574200005");
		productServiceIdMapInWo_app.Add("sms_resurrection","906361653220141128104236574200002");
		productServiceIdMapInWo_app.Add("sms_energy5","906361653220141128104236574200001");

		//订购关系的计费点信息从CP获取，计费点信息中包括计费名称，该参数用来传递给T3用户详情接口；
		productFeeNameMapInWo_app = new Dictionary<string , string>();
		productFeeNameMapInWo_app.Add("sms_giftpackage2","2元超值礼包");
		productFeeNameMapInWo_app.Add("sms_giftpackage6","6元超值礼包");
		productFeeNameMapInWo_app.Add("sms_yue30","月卡");
		productFeeNameMapInWo_app.Add("sms_gouyu60","60勾玉");
		productFeeNameMapInWo_app.Add("sms_resurrection","复活");
		productFeeNameMapInWo_app.Add("sms_energy5","5个饭团");
	}

	public override void Init()
	{
		base.Init();
		PublicHolder.Instance.GlobalData.Logger("support imsi type: " + PlatformInvoker.AndroidInvoker.getIMsiType() ,false);
		// Unity's Object bool conversion is also false for a destroyed component, so a destroyed
		// callbacker is recreated.
		if(!mCallbacker)
		{
			// The object name must match the module name passed to setCallbackModule below.
			GameObject callbackObj = new GameObject("SdkU3dCallbackMessage");
			mCallbacker = callbackObj.AddComponent<SdkU3dCallbackMessage>();
			callbackObj.transform.parent = this.transform;
		}
		PlatformInvoker.AndroidInvoker.setCallbackModule("SdkU3dCallbackMessage");
		mCallbacker.channel = this;
	}

	/// <summary>
	/// Returns an empty string for any product absent from the fee-name table, so doTrade leaves
	/// out etc. For sms_yue30 it builds
	/// feename=...&amp;serviceid=...&amp;channelid=...&amp;macaddress=...&amp;imei=...&amp;appversion=...
	/// with the values unescaped; doTrade Base64-encodes the whole string.
	/// </summary>
	protected override string ExtraDataForDoTrade(string productName)
	{
		string fenjie = string.Empty;
		if(productFeeNameMapInWo_app.ContainsKey(productName))
		{ 
			fenjie += "feename=" + productFeeNameMapInWo_app[productName]; //计费名称
			fenjie += "&serviceid="+ productServiceIdMapInWo_app[productName];
			fenjie += "&channelid=00012243";//渠道编码，这个值需要游戏厂商提供
			fenjie += "&macaddress="+ PlatformInvoker.AndroidInvoker.getDeviceMacAddress();
			fenjie += "&imei="+ PlatformInvoker.AndroidInvoker.getDeviceIMEI();
			fenjie += "&appversion="+ PlatformInvoker.AndroidInvoker.getAppVersionName();
		}


		return fenjie;
	}

	/// <summary>
	/// Request remoted trading.
	/// </summary>
	/// <param name="productName">Product name.</param>
	/// <param name="packageCode">Package code.</param>
	protected override IEnumerator doTrade (string productName, ulong packageCode)
	{
		// Throws KeyNotFoundException if the product was not among the goods fetched from the
		// server, ending the coroutine before any request.
		ChannelOrderInfo srcOrder = mGoodsFromServer[productName];
		
		string postUrl = PublishChannelHandler.Singleton.PayServerUrl + "/tradeRequest?";
		postUrl += "accessToken=" + mAccessToken;
		postUrl += "&goodsname=" + productName;
		postUrl += "&playerID=" + PublicHolder.Instance.GlobalData.myId.ToString();
		postUrl += "&channel=" + ChannelName;
		postUrl += "&platform=" + PublishChannelHandler.Singleton.PlatfromName;
		postUrl += "&unum=0";
		postUrl += "&username=" + EncodeToBase64(UserNameWithAddOn);
		postUrl += "&aid=" + mAID;
		postUrl += "&userip=255.255.255.255";
		postUrl += "&devname=" + EncodeToBase64(SystemInfo.deviceModel);
		postUrl += "&goodscount=1";
		postUrl += "&goodsdescrp=" + EncodeToBase64("YixinProduct");
		postUrl += "&goodsprice=" + srcOrder.GoodsPrice;  
		postUrl += "&app_channel=" + PublicHolder.Instance.GlobalData.GetAppChannel();

		// Only products in the base class's SMSProductId map carry smsPayChannel, set to the
		// device's IMSI type.
		if(SMSProductId.ContainsKey(productName))
		{
			postUrl += "&smsPayChannel=" + PlatformInvoker.AndroidInvoker.getIMsiType();
		} 

		postUrl += "&associatePackageCode=" + packageCode;

		string etc = ExtraDataForDoTrade(productName);
		if(!string.IsNullOrEmpty(etc))
		{
			PublicHolder.Instance.GlobalData.Logger("wo_app etc: " + etc ,false);
			etc = EncodeToBase64(etc);
			PublicHolder.Instance.GlobalData.Logger("wo_app etc base64: " + etc ,false);
			postUrl += "&etc=" + etc ;
		}
		
		// The access token is masked before logging; the replace is skipped for an empty token
		// because String.Replace rejects an empty search string.
		PublicHolder.Instance.GlobalData.Logger(string.IsNullOrEmpty(mAccessToken) ? postUrl : postUrl.Replace(mAccessToken, "***"),false);
		WWW www = new WWW(postUrl);
		yield return www;

		if(!string.IsNullOrEmpty(www.error))
		{
			PublicHolder.Instance.GlobalData.Logger("Error: " + www.error,false);
			PublishChannelHandler.Singleton.FirePayNativeCallBackEvent( CCChannelPayStatus.PayStatus_NetworkError, "网络异常，无法连接到支付服务器.");
			mCurrentOrder = null;
		}
		else
		{
			JSONNode parsedJson = JSON.Parse(www.text);
			PublicHolder.Instance.GlobalData.Logger("response from server where order id is: " + www.text,false);
			// result is compared as text and anything but "0" is a failure. 401, 402 and 403 get
			// their own messages, every other code a generic one, and all report
			// PayStatus_NetworkError.
			string errcode = parsedJson["result"];
			if(errcode != "0")
			{
				PublicHolder.Instance.GlobalData.Logger("Response error code: " + errcode,false);
				if(errcode == "401")
				{
					PublishChannelHandler.Singleton.FirePayNativeCallBackEvent( CCChannelPayStatus.PayStatus_NetworkError, "参数错误.");
				}
				else if(errcode == "402")
				{
					PublishChannelHandler.Singleton.FirePayNativeCallBackEvent( CCChannelPayStatus.PayStatus_NetworkError, "没有此商品，请尝试重新登录.");
				}
				else if(errcode == "403")
				{
					PublishChannelHandler.Singleton.FirePayNativeCallBackEvent( CCChannelPayStatus.PayStatus_NetworkError, "您的充值操作太频繁，系统正在处理，请稍后再试.");
				}
				else
				{
					PublishChannelHandler.Singleton.FirePayNativeCallBackEvent( CCChannelPayStatus.PayStatus_NetworkError, "网络异常，解析订单失败.");
				}
				mCurrentOrder = null;
			}
			else
			{
				string serialID = parsedJson["trade_serialid"];
				string tradeID = parsedJson["trade_id"];
				string payUrl = parsedJson["pay_url"];
				
				// mCurrentOrder must be non-null here; it takes the server's serial id and trade
				// id.
				mCurrentOrder.TradingState = TradingState.Trading_Paying;
				mCurrentOrder.SerialID = serialID;
				mCurrentOrder.OrderGUID = tradeID;
				
				LastTradeOrderId = tradeID ;
				PublicHolder.Instance.GlobalData.Logger("StartTrading...",false);
				// Hands the order to the native payment flow; the coroutine ends without waiting
				// for its outcome.
				PlatformInvoker.AndroidInvoker.ntCheckOrder(serialID, payUrl, productName, mCurrentOrder.OrderGUID,string.Empty);
			}
			
			
		}
	}

	/// <summary>
	/// Walks every fetched product but registers only those in SMSProductId, passing description,
	/// price, ratio and the three codes stored under mSMS_TAG_MM_10086, mSMS_TAG_Play_Telecom and
	/// mSMS_TAG_Wo_App. On the Oppo channel type, descriptions first get an "x " prefix.
	/// </summary>
	public override void onSuccessRetrieveGoods()
	{
		int RegCount = 1;
		foreach(KeyValuePair<string,ChannelOrderInfo> oneGoods in mGoodsFromServer)
		{
			string fixedDescription = oneGoods.Value.GoodsDescrp;
			if(mChannelType == PublishChannelTypes.Channel_Oppo)
			{
				fixedDescription = "x " + fixedDescription;
			}
			
			if(SMSProductId.ContainsKey(oneGoods.Key))
			{
				PlatformInvoker.AndroidInvoker.regProduct(oneGoods.Key,fixedDescription,oneGoods.Value.GoodsPriceValue,oneGoods.Value.RatioValue
				                                          ,SMSProductId[oneGoods.Key][mSMS_TAG_MM_10086],SMSProductId[oneGoods.Key][mSMS_TAG_Play_Telecom],SMSProductId[oneGoods.Key][mSMS_TAG_Wo_App]);
			}
			RegCount++;
		}
	}

	/// <summary>
	/// IChannelAndroidCallbackPlugin hooks; the empty ones do nothing here and can be overridden.
	/// </summary>
	public virtual void onLoginDone(int code, string msg){}
	public virtual void onLogoutDone(int code, string msg){}
	/// <summary>
	/// Logs the code and order JSON, then starts order validation whatever the code is.
	/// </summary>
	public virtual void onOrderCheck(int code, string jsonOrder)
	{
		PublicHolder.Instance.GlobalData.Logger(string.Format("ChannelYixinWithSMS - onOrderCheck message: jsonstr={0}, message={1}", jsonOrder, code)
		                                        , false);
		PublishChannelHandler.Singleton.StartValidateOrder();
	}
	public virtual void onExitGame(int code, string msg){}
	public virtual void OnQueryMyAccountFinished(string json_msg){}
	public virtual void OnQueryFriendListFinished(string json_msg){}
	public virtual void OnQueryAvailablesInviteesFinished(string json_msg){}
	public virtual void OnApplyFriendFinished(string json_msg){}
}
