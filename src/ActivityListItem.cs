/*
 * A list row that shows one activity record, taken from the base class's mDataHold, and claims
 * that activity's reward. RefeshItemContent calls UpdateView, which fills in the texts and the
 * gift picture and shows either the reward button or the progress bar; monthly-card rows go to
 * UpdateMonlyCardView instead. A tap goes through ClickReadActivityBtn, which waits for a live
 * connection if needed, and then OnClickReadActivityBtn sends either the activity-reward request
 * or the card-bonus request. Each reply handler first unsubscribes itself and hides the wait
 * circle. It then applies the result, removes the activity from ActSystem by Idx and refreshes the
 * daily mission panel if one exists.
 */
using UnityEngine;
using System.Collections.Generic ;

public class CSActivityUnit : CCListItem {
	
	public CSReuseablePicture PSTreasure ;
	public SpriteText STTitle ;
	public SpriteText STContent ;
	public SpriteText STProgress ;
	public Transform TrProgress ;
	public Transform TrActivityProgress ;
	public UIButton BtnReward ;
	/// <summary>
	/// Prefix text written in front of the percentage in STProgress.
	/// </summary>
	public string sProgress ;
	
	public GameObject ObjReward ;
	
	public SpriteText STRewardState ;
	public SpriteText STBtnWord ;
	
	/// <summary>
	/// Reused across card-bonus replies; it is cleared before each fill so the reward dialog only
	/// sees the current reward.
	/// </summary>
	private Dictionary<int,int> DicReward = new Dictionary<int,int>() ;
	
	public override void  RefeshItemContent ()
	{
		UpdateView() ;
	}
	
	public void UpdateView() {
		// A missing record or one of another type leaves the row unchanged.
		CSGlobalData.ActivityUnit tAct = mDataHold as CSGlobalData.ActivityUnit ;
		if (tAct == null) {
			return ;
		}
		STRewardState.Text = string.Empty ;
		PublicHolder.Instance.GlobalData.Logger(" gift looking is "+tAct.GiftLooking.ToString(),false) ;
		// A value of zero or less is raised to 1 and written back onto the shared record, so the
		// picture animation index is at least 1 from then on.
		if ( tAct.GiftLooking <= 0 ) {
			tAct.GiftLooking = 1 ;
		}
		PSTreasure.DoAnim(tAct.GiftLooking) ;
		BtnReward.SetInputDelegate(ClickReadActivityBtn) ;
		if (tAct.IsMonthlyCard == false ) {
			STTitle.Text = tAct.ActivityTitle ;
			STContent.Text = tAct.ActivityContent ;
		    STBtnWord.Text = PublicHolder.Instance.WordsInNinja.StrWordsInActivityUnit[6];
			// Rows with a gift code and RewardStatus 3 show only the button; any other status
			// shows only the progress bar; rows without a gift code show neither.
			if ( tAct.HasGiftCode ) {
				if ( tAct.RewardStatus == 3) {
					ShowBtnState(true,false) ;
				} else {
					ShowBtnState(false,true) ;
		            // Integer maths truncates before formatting, e.g. CurrentAmount 2 and
		            // TotalAmount 3 give 200/3 = 66, shown as sProgress + "66%".
		            STProgress.Text = sProgress+(tAct.CurrentAmount*100/tAct.TotalAmount).ToString("n0")+"%";
		            TrActivityProgress.GetComponent<CSProgress>().ShowProgress(tAct.CurrentAmount,tAct.TotalAmount,false,0.0f,false);
				}
			} else {
				ShowBtnState(false,false) ;
			}
		} else {
			UpdateMonlyCardView() ;
		}
	}
	
	/// <summary>
	/// Card state 1 shows the button with the remaining-days text, or a fixed text when days are 0
	/// or less. State 2 shows the days text with both button and bar hidden. Any other state shows
	/// the button with a different label, e.g. state 2 with 5 days gives entry 7 + "5" + entry 4.
	/// </summary>
	private void UpdateMonlyCardView() {
		STTitle.Text = PublicHolder.Instance.WordsInNinja.StrWordsInActivityUnit[2] ;
		int tCardState = PublicHolder.Instance.GlobalData.TheMonthlyCard.GetMonlyCardState() ;
		int tDays = PublicHolder.Instance.GlobalData.TheMonthlyCard.iMonthlyDays ;
		string tContent = string.Empty ;
		switch(tCardState ) {
			case 1:
			    if ( tDays > 0) {
			        tContent = PublicHolder.Instance.WordsInNinja.StrWordsInActivityUnit[3] + tDays.ToString() + PublicHolder.Instance.WordsInNinja.StrWordsInActivityUnit[4];
			    } else {
				    tContent = PublicHolder.Instance.WordsInNinja.StrWordsInActivityUnit[5];
			    }
				STBtnWord.Text = PublicHolder.Instance.WordsInNinja.StrWordsInActivityUnit[6];
			    ShowBtnState(true,false) ;
			break ;
			case 2:
			    tContent = PublicHolder.Instance.WordsInNinja.StrWordsInActivityUnit[7]+tDays.ToString()+PublicHolder.Instance.WordsInNinja.StrWordsInActivityUnit[4];
			    ShowBtnState(false,false) ;
			break ;
			default:
			    tContent = PublicHolder.Instance.WordsInNinja.StrWordsInActivityUnit[8];
			    STBtnWord.Text = PublicHolder.Instance.WordsInNinja.StrWordsInActivityUnit[9];
			    ShowBtnState(true,false) ;
			break ;
		}
		STContent.Text = tContent ;
	}
	
	/// <summary>
	/// Hides by scaling to zero rather than deactivating, so the objects stay active and keep their
	/// components running.
	/// </summary>
	private void ShowBtnState(bool _isBtn,bool _isProgress) {
		BtnReward.transform.localScale = _isBtn ? Vector3.one : Vector3.zero;
		TrProgress.localScale =  _isProgress ? Vector3.one : Vector3.zero; ;
	}
	
	private void ClickReadActivityBtn(ref POINTER_INFO ptr) {
		// Only tap events act; a monthly-card row whose card state is 0 opens the purchase view
		// and destroys the daily mission panel instead of claiming.
		if ( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			if ( Activity != null ) {
				int tState = PublicHolder.Instance.GlobalData.TheMonthlyCard.GetMonlyCardState() ;
				if ( tState == 0 && Activity.IsMonthlyCard ) {
					CSBtnManager.singleBtnManager.ShowPurchaseView(0) ;
					if ( CSBtnManager.singleBtnManager.theDailyMission != null ) {
		                Destroy(CSBtnManager.singleBtnManager.theDailyMission) ;
		            }
				} else {
				    if ( PublicHolder.Instance.GlobalData.client.HeartBeat() == false ) {
						// Removing before adding keeps at most one subscription of this handler;
						// EnableServer(false) is called and the claim continues from the
						// status-change callback.
						PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(OnClickReadActivityBtn) ;
						PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += new ClientProvider.ClientAssistant.OnConnectStatusChanged(OnClickReadActivityBtn) ;
						CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
						PublicHolder.Instance.GlobalData.EnableServer(false) ;
				    } else {
					    OnClickReadActivityBtn(true) ;
				    }
				}
			}
		}
	}
	
	private void OnClickReadActivityBtn(bool isSuccess) {
		// Unsubscribes first so one status change is handled once; when isSuccess is false, only
		// the wait circle is hidden.
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(OnClickReadActivityBtn) ;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		if ( isSuccess) {
			if ( Activity.IsMonthlyCard == false ) {
		        // Same remove-then-add pattern; OnTakeSystemActivityReward removes itself when the
		        // reply arrives.
		        PublicHolder.Instance.NetworkCallback.Callback_TakeSystemActivityReward_Event -= OnTakeSystemActivityReward ;
		        PublicHolder.Instance.NetworkCallback.Callback_TakeSystemActivityReward_Event += OnTakeSystemActivityReward ;
		        CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
		        PublicHolder.Instance.GlobalData.client.TakeSystemActivityReward(PublicHolder.Instance.GlobalData.myId,Activity.ActivityId,true) ;
			} else {
				PublicHolder.Instance.NetworkCallback.Callback_TakeAssetCardBonus_Event -= OnTakeAssetCardBonus ;
				PublicHolder.Instance.NetworkCallback.Callback_TakeAssetCardBonus_Event += OnTakeAssetCardBonus ;
				CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
				PublicHolder.Instance.GlobalData.client.TakeAssetCardBonus(PublicHolder.Instance.GlobalData.myId,true) ;
			}
		}
	}
	
	/// <summary>
	/// Reads row 0 of the reply: columns 1 and 0 go to Bank.Reset, and columns 2 and 3 go to
	/// ResetMonthCard. The dialog receives the fixed pair (1, 60) together with the current fame
	/// and title.
	/// </summary>
	private void OnTakeAssetCardBonus(bool isSuccess,DataFormat.Table tab) {
		PublicHolder.Instance.GlobalData.Logger(" on take asset card bonus "+isSuccess.ToString()+" tab is "+(tab != null ? tab.ToString() : "null"),false) ;
	    PublicHolder.Instance.NetworkCallback.Callback_TakeAssetCardBonus_Event -= OnTakeAssetCardBonus ;	
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		if ( isSuccess && tab != null) {
			DicReward.Clear() ;
			PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][1],tab.Value[0][0],true) ;
			PublicHolder.Instance.GlobalData.TheMonthlyCard.ResetMonthCard(tab.Value[0][2],tab.Value[0][3]) ;
			DicReward.Add(1,60) ;
			GameObject tObj = (GameObject)Instantiate(ObjReward) ;
			tObj.GetComponent<CSRewardDialog>().ShowReward(DicReward,PublicHolder.Instance.GlobalData.Title.Fame.ToString(),((int)PublicHolder.Instance.GlobalData.Title.Title).ToString(),string.Empty) ;
			// Drops the claimed activity from ActSystem, then rebuilds the daily mission panel so
			// the row disappears.
			PublicHolder.Instance.GlobalData.ActSystem.RemoveActivityUnit(Activity.Idx) ;
			if ( CSBtnManager.singleBtnManager.theDailyMission != null ) {
				CSBtnManager.singleBtnManager.theDailyMission.GetComponent<CSDailyMission>().UpdateActivity() ;
			}
		}
	}
	
	/// <summary>
	/// Reads the status from row 0, column 0; a value that does not parse becomes -1 and shows
	/// message 0. Status 0 with more than one field opens the reward dialog built from the table;
	/// status 0 with a single field shows message 1. Other codes show nothing, but the activity is
	/// still removed.
	/// </summary>
	private void OnTakeSystemActivityReward(bool isSuccess,DataFormat.Table tab) {
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		PublicHolder.Instance.NetworkCallback.Callback_TakeSystemActivityReward_Event -= OnTakeSystemActivityReward ;
		string tStrContent = string.Empty ;
		string tActTitle = string.Empty ;
		if ( Activity != null) {
			// The activity's content text, not its title, is passed to ShowRewardFromTab along
			// with the table.
			tActTitle = Activity.ActivityContent ;
		}
		if ( isSuccess && tab != null && tab.Value != null && tab.Value.Count > 0 ) {
			int tState = 0 ;
			if ( int.TryParse(tab.Value[0][0],out tState) == false) {
				tState = -1 ;
			}
		    switch (tState ) {
			    case -1:
			        tStrContent = PublicHolder.Instance.WordsInNinja.StrWordsInActivityUnit[0];
			    break ;
			    case 0:
			        if ( tab.FieldCount > 1) {
						GameObject tObj = (GameObject)Instantiate(ObjReward) ;
						tObj.GetComponent<CSRewardDialog>().ShowRewardFromTab(tab,tActTitle) ;
			
			        } else {
				        tStrContent = PublicHolder.Instance.WordsInNinja.StrWordsInActivityUnit[1];
			        }
			    break ;
		    }
			PublicHolder.Instance.GlobalData.ActSystem.RemoveActivityUnit(Activity.Idx) ;
			if ( CSBtnManager.singleBtnManager.theDailyMission != null) {
		        CSBtnManager.singleBtnManager.theDailyMission.GetComponent<CSDailyMission>().UpdateActivity() ;
			}
		} else {
			print(" get activity reward fail;..") ;
		}
		// Any message chosen above is shown for 2 seconds; the failure branch only prints to the
		// log.
		if ( string.IsNullOrEmpty(tStrContent) == false) {
		    CSReceiveRewardDialog.Instance.ShowReceivedWord(tStrContent,2.0f) ;
		}
	}
	
	/// <summary>
	/// Same cast as UpdateView; null when the row holds no activity record.
	/// </summary>
	public CSGlobalData.ActivityUnit Activity {
		get {
			return mDataHold as CSGlobalData.ActivityUnit ;
		}
	}
}
