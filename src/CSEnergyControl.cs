/*
 * Shows an energy-refill panel attached to the main camera. It offers two ways to refill: spending
 * jades through the game server, or paying through PublishChannelHandler. The jade path checks
 * energy and balance, reconnects if the heartbeat fails, then sends FillEnergy4Running and acts on
 * the reply table. Payment callbacks only store the result and set a flag, and Update does the
 * handling on a later frame. Each handler unsubscribes itself and OnDestroy removes all of them;
 * the panel also destroys itself once the game state becomes Gaming.
 */
using UnityEngine;
using ClientProvider;
using DataFormat;

public class CSEnergyControl : MonoBehaviour {
	public string sFullEnergy;
	public Transform TrJadeBuy,TrMoneyBuy;
	public SpriteText EnergySTSMSPay;
	
	void Start () {
		// The panel sits 100 units ahead along the camera's local z, so it moves with the view.
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = new Vector3(0,0,100);
		
		TrMoneyBuy.gameObject.SetActive(true);
		TrMoneyBuy.localPosition = new Vector3(50,TrMoneyBuy.localPosition.y,TrMoneyBuy.localPosition.z);
		
		TrJadeBuy.localPosition = new Vector3(-50,TrJadeBuy.localPosition.y,TrJadeBuy.localPosition.z);
		
		if(!PublishChannelHandler.Singleton.isShowPayBySMSButton){
			EnergySTSMSPay.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Written by HanlePayCallback and read by Update, which hands them to LadeHanlePayCallback.
	/// </summary>
	bool isHandlePayCallBack = false;
	CCChannelPayStatus PayStatus;
    string PayDescription;
	void Update () {
		if(isHandlePayCallBack){
			// The flag is cleared before handling, so each stored payment result is handled once.
			isHandlePayCallBack = false;
			LadeHanlePayCallback(PayStatus,PayDescription);
		}
        // Game-state checks wait until GlobalData exists.
        if (PublicHolder.Instance.GlobalData == null)
        {
            return;
        }

        if (PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming)
        {   
            Destroy(this.gameObject);
        }
	}
	
	void ClickFunTuanBtn(){
		// Clicks are ignored while buttons are blocked. The flag is cleared again in
		// OnClickFanTuanBtn and HanlePayCallback.
		if(CSBtnManager.singleBtnManager.isBtnNotWork){
			return;
		} else {
			CSBtnManager.singleBtnManager.DisableBtn(5);
		}
		
		// At 99 or more energy, no request is sent and the sFullEnergy message shows for 2
		// seconds.
		if(PublicHolder.Instance.GlobalData.Energy.Energy >= 99){
			CSReceiveRewardDialog.Instance.ShowReceivedWord(sFullEnergy, 2.0f);
			
			return;
		}
		if(PublicHolder.Instance.GlobalData.Bank.Jades >= 20) {
			// If the heartbeat fails, the request waits for NetStatusChangedEvent after the server
			// is re-enabled. Removing the handler before adding it keeps one subscription even
			// after repeated clicks.
			if(!PublicHolder.Instance.GlobalData.client.HeartBeat()){
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickFanTuanBtn;
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnClickFanTuanBtn;
				
				CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
				PublicHolder.Instance.GlobalData.EnableServer(false);
			} else {
				OnClickFanTuanBtn(true);
			}
			
			return;
		} else{
			CSBtnManager.singleBtnManager.ShowBuyCoin(0);
		}
	}
	
	/// <summary>
	/// Runs either directly or from a network status change. When isSuccess is false it only
	/// unblocks buttons, unsubscribes and hides the wait circle.
	/// </summary>
	void OnClickFanTuanBtn(bool isSuccess){
		CSBtnManager.singleBtnManager.isBtnNotWork = false;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickFanTuanBtn;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		
		if(isSuccess){
			PublicHolder.Instance.NetworkCallback.Callback_FillEnergy4Running_Event -= OnFillEnergy4Running;
			PublicHolder.Instance.NetworkCallback.Callback_FillEnergy4Running_Event += OnFillEnergy4Running;
			
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.client.FillEnergy4Running(PublicHolder.Instance.GlobalData.myId, true);
			
			Debug.Log((ushort)62);
		}
	}
	
	void OnFillEnergy4Running(bool isSuccess, Table tab) {
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		PublicHolder.Instance.NetworkCallback.Callback_FillEnergy4Running_Event -= OnFillEnergy4Running;
		// rtn stays -4 when the reply failed, is empty, or its first cell is not an integer, and
		// that value falls to the default case.
		int rtn = -4;
		
		if (isSuccess && tab != null && tab.Value.Count > 0) {
			if (!int.TryParse(tab.Value[0][0], out rtn))
			{
				rtn = -4;
			}
			
			for (int i = 0; i < tab.FieldCount; i++)
			{
				print(" tab value is " + i + "    " + tab.Value[0][i]); 
			}
			
			// Reply row layout: column 0 is the return code, columns 1–2 go to Energy, and columns
			// 4 then 3 go to Bank, in that order.
			PublicHolder.Instance.GlobalData.Energy.Reset(tab.Value[0][1], tab.Value[0][2]);
			PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][4], tab.Value[0][3], true);
		}
		
		// For example, an empty table leaves rtn at -4, which reaches default; the FanTuan view is
		// then shown and the panel is destroyed. Code -2 returns early, so the panel stays open
		// behind the buy-coin view.
		switch (rtn)
		{
			case 0:
				PublicHolder.Instance.GlobalData.CheckIfNeedReadSystemActivity(ActivityType.FillEnergy, 1);
				CSAudioControl.singleAudio.PlayAu_UseCoinJade();
				break;
			
			case -1:
				CSReceiveRewardDialog.Instance.ShowReceivedWord(sFullEnergy, 2.0f);
				break;
				
			case -2:
				CSBtnManager.singleBtnManager.ShowBuyCoin(0);
				return;
				
			default:
				break;
		}
		
		CSBtnManager.singleBtnManager.ShowFanTuan();
		Destroy(this.gameObject);
	}
	
	void ClickMoneyBuyEntergy(){
		PublishChannelHandler.Singleton.EventPayNativeCallback -= HanlePayCallback;
		PublishChannelHandler.Singleton.EventPayNativeCallback += HanlePayCallback;
		
		CSCallBackEvent.singleCallBack.ShowWaitBuy();
		
		// The payment result arrives later through HanlePayCallback.
		PublishChannelHandler.Singleton.DoPay("sms_energy5",0);
	}
	
	/// <summary>
	/// Only records the result here; the UI work runs in the next Update.
	/// </summary>
	public void HanlePayCallback(CCChannelPayStatus payStatus , string descrp){
		CSBtnManager.singleBtnManager.isBtnNotWork = false;
		
		PublishChannelHandler.Singleton.EventPayNativeCallback -= HanlePayCallback;
		
		PayStatus = payStatus;
		PayDescription = descrp;
		isHandlePayCallBack = true;
	}
	
	void LadeHanlePayCallback(CCChannelPayStatus payStatus , string descrp){
		CSCallBackEvent.singleCallBack.HideWaitBuy();
		
		// Only success syncs energy and closes the panel. A failure or any other status shows
		// descrp for 2 seconds and leaves the panel open.
		switch(payStatus){  
			case CCChannelPayStatus.PayStatus_PayFail:
				CSReceiveRewardDialog.Instance.ShowReceivedWord(descrp, 2.0f);
				break;
			case CCChannelPayStatus.PayStatus_PaySuccess:
				PublicHolder.Instance.GlobalData.SyncEnergy();
				Destroy(this.gameObject);
				break;
			default:
				CSReceiveRewardDialog.Instance.ShowReceivedWord(descrp, 2.0f);
				break;
		}
	}
	
	void ClickCloseBuyEnergy(){
		Destroy(this.gameObject);
	}

    /// <summary>
    /// Drops every subscription this panel may still hold. Removing a handler that is not
    /// subscribed has no effect in C#.
    /// </summary>
    void OnDestroy() {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickFanTuanBtn;
        PublicHolder.Instance.NetworkCallback.Callback_FillEnergy4Running_Event -= OnFillEnergy4Running;

        PublishChannelHandler.Singleton.EventPayNativeCallback -= HanlePayCallback;
    }
}
