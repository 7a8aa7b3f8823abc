/*
 * Handles a choice to switch accounts, shown as a panel pinned to the main camera. Cancel clears
 * the channel's local settings and closes the panel. Confirm checks the connection the same way
 * other panels do and sends SwitchAccount; OnSwitchAccount then calls DoYixinLogin and closes the
 * panel.
 */
using UnityEngine;
using ClientProvider ;
using DataFormat ;

public class CSTransferGuestToYixin : MonoBehaviour {
	
	public Vector3 vPosOnCamera ;
	
	void Start () {
		// Parenting to the camera with a fixed local position keeps the panel at the same spot on
		// screen as the camera moves.
		this.transform.parent = Camera.mainCamera.transform ;
        this.transform.localPosition = vPosOnCamera ;
	}
    
    private void ClickTransferCancel()
    {
        PublishChannelHandler.Singleton.ClearLocalSettings();
        Destroy(this.gameObject) ;
    }
    
    private void ClickTransferSure()
    {
        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent-=OnClickTransferSure;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent+=OnClickTransferSure;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;	 
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            OnClickTransferSure(true);
        }
    }
    
    private void OnClickTransferSure(bool isSuccess)
    {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent-=OnClickTransferSure;
        
        PublicHolder.Instance.NetworkCallback.Callback_SwitchAccount_Event-=OnSwitchAccount;
        PublicHolder.Instance.NetworkCallback.Callback_SwitchAccount_Event+=OnSwitchAccount;

        string tRMoveid = PublishChannelHandler.Singleton.PlayerInfo.ID;
        byte tType = 0 ;
        tType = 1;

        // The request is sent whether or not the connection check succeeded; only the wait circle
        // depends on isSuccess.
        PublicHolder.Instance.GlobalData.client.SwitchAccount(PublicHolder.Instance.GlobalData.DeviceInfo,tType,tRMoveid,true);

        if(isSuccess)
        {
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;	    
        }
    }

    private void OnSwitchAccount(bool isSuccess,Table tab)
    {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;

        PublicHolder.Instance.NetworkCallback.Callback_SwitchAccount_Event-=OnSwitchAccount;
        
        // This runs for any reply, since neither isSuccess nor tab is read here.
        CSNinja.singleNinja.DoYixinLogin();

        Destroy(this.gameObject);
    }
}
