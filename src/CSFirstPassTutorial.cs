/*
 * Handles the two end-of-tutorial buttons, retry and finish. Both upload the passed state, and
 * retry differs only in where the player goes afterwards. The upload reconnects first if the
 * heartbeat fails, then calls PassTutorial. The reply updates bank and title, and then
 * OnHandleClickEvent routes the player.
 */
using UnityEngine;
using ClientProvider;
using DataFormat;

public class CSFirstPassTutorial : MonoBehaviour {
	/// <summary>
	/// Chosen by the click, read later in OnHandleClickEvent once the server reply arrives.
	/// </summary>
	bool isRetryTutorial = false;
	
	void ClickRetryFirstTutorial(){
		isRetryTutorial = true;
		UploadTutorialPassState();
	}
	
	void ClickFinishFirstTutorial(){
		isRetryTutorial = false;
		UploadTutorialPassState();
	}
	
	void UploadTutorialPassState(){
		if(!PublicHolder.Instance.GlobalData.client.HeartBeat()){
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnUploadTutorialPassState;
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnUploadTutorialPassState;
			
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.EnableServer();
		} else {
			OnUploadTutorialPassState(true);
		}
	}
	
	/// <summary>
	/// When the connection fails, nothing is sent and the player is not routed anywhere.
	/// </summary>
	void OnUploadTutorialPassState(bool isSuccess){
		if(isSuccess){
			PublicHolder.Instance.NetworkCallback.Callback_PassTutorial_Event -= OnPassTutorial;
			PublicHolder.Instance.NetworkCallback.Callback_PassTutorial_Event += OnPassTutorial;
			
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.client.PassTutorial(PublicHolder.Instance.GlobalData.myId, 0, true);
		}
	}
	
	void OnPassTutorial(bool isSuccess, Table tab){
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		PublicHolder.Instance.NetworkCallback.Callback_PassTutorial_Event -= OnPassTutorial;
		
		CSGlobalData.TutorialProperty CSTP = CSNinja.singleNinja.SelectedTP;
		// Marked passed whatever the server replies.
		CSTP.State = TutorialState.Passed;
		
		if (isSuccess && tab != null && tab.Value.Count > 0)
		{
			int rtn = 0;
			// An unparseable code is treated as -2. Codes -1 and -2 leave bank and title
			// unchanged, and every other code applies the reply.
			if (!int.TryParse(tab.Value[0][0], out rtn))
			{
				rtn = -2;
			}
			
			switch (rtn)
			{
				case -1:
					break;
				
				case -2:
					break;
				
				default:
					// Columns 4 then 3 go to Bank, and columns 1–2 go to title and fame. The
					// level-up view is set up only when ResetTitleAndFame reports true.
					PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][4], tab.Value[0][3], true);
					if (PublicHolder.Instance.GlobalData.Title.ResetTitleAndFame(tab.Value[0][1], tab.Value[0][2]))
					{
						CSNinja.singleNinja.InitLevelUp();
					}
					
					break;
			}
		}
		
		OnHandleClickEvent();
	}
	
	public void OnHandleClickEvent(){
		if(isRetryTutorial){
			CSNinja.singleNinja.csTutorialHint.ClickRetryTutorial();
		} else {
			CSNinja.singleNinja.csTutorialHint.BackToTutorialScene();
		}
	}

    void OnDestroy() {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnUploadTutorialPassState;
        PublicHolder.Instance.NetworkCallback.Callback_PassTutorial_Event -= OnPassTutorial;
    }
}
