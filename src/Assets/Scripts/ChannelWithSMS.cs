/*
 * Payment channel for devices that can pay by SMS. On init it logs the SIM operator type. After
 * the goods list arrives, it registers each product with the native plugin, adding SMS product
 * codes when the product has them. doTrade sends a GET request to the pay server's tradeRequest
 * endpoint. For products in the two static maps, it appends base64-encoded extra fields. When the
 * server answers with result "0", it stores the trade id and hands the order to the native
 * checkout; any other result raises an error event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using SimpleJSON;

public class ChannelWithSMS : ChannelOther
{
	public ChannelWithSMS() : base()
	{
	}

	public override void Init()
	{
		base.Init();
		PublicHolder.Instance.GlobalData.Logger("support imsi type: " + PlatformInvoker.AndroidInvoker.getIMsiType());
	}

	/// <summary>
	/// The two maps must share the same keys, because ExtraDataForDoTrade checks only the fee-name
	/// map before indexing this one.
	/// </summary>
	static Dictionary<string, string> productServiceIdMapInWo_app = new Dictionary<string, string>() {
		{"sms_giftpackage2", "WO_APP_SERVICE_ID_GIFTPACKAGE2"},
		{"sms_giftpackage6", "WO_APP_SERVICE_ID_GIFTPACKAGE6"},
		{"sms_yue30", "WO_APP_SERVICE_ID_YUE30"},
		{"sms_gouyu60", "WO_APP_SERVICE_ID_GOUYU60"},
		{"sms_resurrection", "WO_APP_SERVICE_ID_RESURRECTION"},
		{"sms_energy5", "WO_APP_SERVICE_ID_ENERGY5"}
	};

	static Dictionary<string, string> productFeeNameMapInWo_app = new Dictionary<string, string>(){
		{"sms_giftpackage2", "2元超值礼包"},
		{"sms_giftpackage6", "6元超值礼包"},
		{"sms_yue30", "月卡"},
		{"sms_gouyu60", "60勾玉"},
		{"sms_resurrection", "复活"},
		{"sms_energy5", "5个饭团"}
	};

	/// <summary>
	/// For "sms_yue30" this builds
	/// "feename=…&amp;serviceid=WO_APP_SERVICE_ID_YUE30&amp;channelid=WO_APP_CHANNEL_ID&amp;macaddress=…&amp;imei=…&amp;appversion=…";
	/// any product not in the map gets an empty string.
	/// </summary>
	protected override string ExtraDataForDoTrade(string productName)
	{
		string etc = string.Empty;
		if (productFeeNameMapInWo_app.ContainsKey(productName))
		{
			etc += "feename=" + productFeeNameMapInWo_app[productName];
			etc += "&serviceid=" + productServiceIdMapInWo_app[productName];
			etc += "&channelid=WO_APP_CHANNEL_ID";
			etc += "&macaddress=" + PlatformInvoker.AndroidInvoker.getDeviceMacAddress();
			etc += "&imei=" + PlatformInvoker.AndroidInvoker.getDeviceIMEI();
			etc +=  "&appversion=" + PlatformInvoker.AndroidInvoker.getAppVersionName();
		}
		return etc;
	}

	protected override IEnumerator doTrade(string productName, ulong packageCode)
	{
		// productName must be a key of mGoodsFromServer, because the dictionary indexer throws
		// KeyNotFoundException otherwise.
		ChannelOrderInfo srcOrder = mGoodsFromServer[productName];
		string postUrl = PublishChannelHandler.Singleton.PayServerUrl + "/tradeRequest?";
		postUrl += "accessToken=" + mAccessToken;
		postUrl += "&goodsname=" + productName;
		postUrl += "&playerID=" + PublicHolder.Instance.GlobalData.myId.ToString();
		postUrl += "&channel=" + ChannelName;
		postUrl += "&platform=" + PublishChannelHandler.Singleton.PlatfromName;
		postUrl += "&unum=0";
		postUrl += "&username=" + IChannel.EncodeToBase64(UserNameWithAddOn);
		postUrl += "&aid=" + mAID;
		postUrl += "&userip=255.255.255.255";
		postUrl += "&devname=" + IChannel.EncodeToBase64(SystemInfo.deviceModel);
		postUrl += "&goodscount=1";
		postUrl += "&goodsdescrp=" + IChannel.EncodeToBase64(srcOrder.GoodsDescrp);
		postUrl += "&goodsprice=" + srcOrder.GoodsPrice;
		postUrl += "&app_channel=" + PublicHolder.Instance.GlobalData.GetAppChannel().ToString();
		// smsPayChannel is added only for products that have SMS product ids.
		if (SMSProductId.ContainsKey(productName)) {
			postUrl += "&smsPayChannel=" + PlatformInvoker.AndroidInvoker.getIMsiType();
		}
		postUrl += "&associatePackageCode=" + packageCode.ToString();

		string etc = ExtraDataForDoTrade(productName);
		if (!string.IsNullOrEmpty(etc)) {
			PublicHolder.Instance.GlobalData.Logger("wo_app etc: " + etc);
			// The whole extra string is base64-encoded as one value before it is appended as the
			// etc parameter.
			etc = IChannel.EncodeToBase64(etc);
			PublicHolder.Instance.GlobalData.Logger("wo_app etc base64: " + etc);
			postUrl += "&etc=" + etc;
		}
		
		// A WWW built with only a URL issues a GET request, and yielding it resumes the coroutine
		// once the download has finished.
		WWW www = new WWW(postUrl);
		yield return www;
		
		if (!String.IsNullOrEmpty(www.error))
		{
			PublicHolder.Instance.GlobalData.Logger("Error: " + www.error);
			PublishChannelHandler.Singleton.FirePayNativeCallBackEvent(CCChannelPayStatus.PayStatus_NetworkError, "网络异常，无法连接到支付服务器.");
			// Clearing mCurrentOrder ends the attempt, so no order stays in progress after a
			// failed request.
			mCurrentOrder = null;
		} 
		else
		{
			// www.text contain the response from server
			// like {"result":"0", "trade_id":"5001-9fc0d5607b7b68102c5811f0f135f4ed"}
			// {"result":"-400000001", "message":"Ticket is invalid"}
			JSONNode jsonNode = JSON.Parse(www.text);
			PublicHolder.Instance.GlobalData.Logger("response from server where order id is: " + www.text);

			string result = (String)jsonNode["result"];
			// Every non-zero result fires PayStatus_NetworkError; 401, 402 and 403 get their own
			// messages and all other codes share a generic one.
			if (result != "0")
			{
				PublicHolder.Instance.GlobalData.Logger("Response error code: " + result);

				if (result == "401")
				{
					PublishChannelHandler.Singleton.FirePayNativeCallBackEvent(CCChannelPayStatus.PayStatus_NetworkError, "支付请求失败，请联系客服.");
				}
				else if (result == "402")
				{
					PublishChannelHandler.Singleton.FirePayNativeCallBackEvent(CCChannelPayStatus.PayStatus_NetworkError, "没有此商品，请尝试重新登录.");
				}
				else if (result == "403")
				{
					PublishChannelHandler.Singleton.FirePayNativeCallBackEvent(CCChannelPayStatus.PayStatus_NetworkError, "您的充值操作太频繁，系统正在处理，请稍后再试.");
				}
				else
				{
					PublishChannelHandler.Singleton.FirePayNativeCallBackEvent(CCChannelPayStatus.PayStatus_NetworkError, "网络异常，解析订单失败.");
				}
				mCurrentOrder = null;
			}
			else
			{
				string tradeID = (String)jsonNode["trade_id"];
				// On success the trade id becomes both LastTradeOrderId and the GUID of a new
				// order in the Trading_Paying state.
				LastTradeOrderId = tradeID;
				
				mCurrentOrder = new ChannelOrderInfo();
				mCurrentOrder.TradingState = TradingState.Trading_Paying;
				mCurrentOrder.OrderGUID = tradeID;

				PublicHolder.Instance.GlobalData.Logger("ChannelWithSMS StartTrading...");
				
				PublicHolder.Instance.GlobalData.Logger("productName: " + productName + ", orderid: " + mCurrentOrder.OrderGUID);
				// The native side receives the product name and trade id, with an empty third
				// argument.
				PlatformInvoker.AndroidInvoker.ntCheckOrder(productName, mCurrentOrder.OrderGUID, string.Empty);

				PublicHolder.Instance.GlobalData.Logger("pay with sms operator: " + 
				    PlatformInvoker.AndroidInvoker.getIMsiType());
			}

		}
	}

	public override void onSuccessRetrieveGoods()
	{
		foreach (KeyValuePair<string, ChannelOrderInfo> e in mGoodsFromServer)
		{
			string descCopy = e.Value.GoodsDescrp;
			// On the Oppo channel the registered description is prefixed with "x ".
			if (mChannelType == PublishChannelTypes.Channel_Oppo) {
				descCopy = "x " + descCopy;
			}
			if (SMSProductId.ContainsKey(e.Key)) {
				// SMS products are registered with three extra codes taken from their SMSProductId
				// entry under the channel tag fields.
				PlatformInvoker.AndroidInvoker.regProduct(e.Key, descCopy, e.Value.GoodsPriceValue, e.Value.RatioValue, 
				                                          SMSProductId[e.Key][mSMS_TAG_MM_10086],
				                                          SMSProductId[e.Key][mSMS_TAG_Play_Telecom],
				                                          SMSProductId[e.Key][mSMS_TAG_Wo_App]);
			}
			else {
				PlatformInvoker.AndroidInvoker.regProduct(e.Key, descCopy, e.Value.GoodsPriceValue, e.Value.RatioValue);
			}
		}
	}

}
