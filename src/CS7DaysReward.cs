/*
 * A daily-login popup that pins itself to the main camera, draws seven day slots from
 * DailyRewardSingleton and claims today's reward. ClickGet7DaysReward locks buttons for 5 seconds
 * and makes sure the client is connected, then OnClickGet7DaysReward sends TakeLoginReward.
 * OnTakeLoginReward unlocks the buttons and grants the reward locally by type. It then marks
 * today's slot and shows the reward board, and any failed or non-zero reply destroys the popup.
 * OnDestroy detaches both handlers, unlocks buttons and opens the next loading popup.
 */
using UnityEngine;

public class CS7DaysReward : MonoBehaviour {
	public Vector3 vPosOnCamera ;
	public Transform[] TrRewardUints ;
	public SpriteText[] STDayNums ;
	public Transform[] TrSelectedHints ;
	public GameObject[] ObjRewards ;
	public string[] StrChinese ;
	public Transform TrRewardBoard ;
	public SpriteText STRewardNum ;
	public SpriteText STDaysOfReward ;
	
	void Start() {
	
		transform.parent = Camera.mainCamera.transform ;
		transform.localPosition = vPosOnCamera ;
		ShowDailyReward() ;
	}
	
	private void ShowDailyReward() {
		// ReceivedDailyRewardTag is the zero-based index of today, so a tag of 2 shows "(3/7)".
		STDaysOfReward.Text = "("+((PublicHolder.Instance.GlobalData.DailyRewardSingleton.ReceivedDailyRewardTag)+1).ToString()+"/7)" ;
		// Indexes 0 to 6 into TheDailyRewardUnits, TrRewardUints, STDayNums and TrSelectedHints,
		// so each needs at least seven entries.
		for ( int i = 0 ;i < 7 ;i++ ) {
			CSGlobalData.DailyRewardUnit tUnit = PublicHolder.Instance.GlobalData.DailyRewardSingleton.TheDailyRewardUnits[i] ;
			GameObject ObjNewReward = null ;
			//Reward Picture
			if ( tUnit.RewardType > 500 && tUnit.RewardType < 1000 ) {
			    ObjNewReward = (GameObject)Instantiate(ObjRewards[1]) ;
			} else {
				ObjNewReward = (GameObject)Instantiate(ObjRewards[0]) ;
			}
			ObjNewReward.GetComponent<CSReuseablePicture>().DoAnim(tUnit.RewardType);
			ObjNewReward.transform.parent = TrRewardUints[i] ;
			ObjNewReward.transform.localPosition = new Vector3(0,4,-1) ;
			//Selected Effect
			if ( PublicHolder.Instance.GlobalData.DailyRewardSingleton.ReceivedDailyRewardTag == i) {
				TrRewardUints[i].GetComponent<PackedSprite>().DoAnim(1);
			}
	        // With a tag of 3, slots 0 to 2 show text 0 and their tick; slot 6 shows text 1 while
	        // IsFirst7Day holds; the rest show "x" and the count.
	        if (i < PublicHolder.Instance.GlobalData.DailyRewardSingleton.ReceivedDailyRewardTag) {
				STDayNums[i].Text = StrChinese[0] ;
				TrSelectedHints[i].renderer.enabled = true ;
			} else if (i == 6 && PublicHolder.Instance.GlobalData.DailyRewardSingleton.IsFirst7Day) {
				STDayNums[i].Text = StrChinese[1] ;
			} else {
			    STDayNums[i].Text = "x" + tUnit.RewardNum.ToString() ;
			}
		}
	}
	
	private void ClickGet7DaysReward() {
		// The 5-second lock blocks repeat taps and is cleared again by OnTakeLoginReward and
		// OnDestroy.
		if ( CSBtnManager.singleBtnManager.isBtnNotWork ) {
			return ;
		}
		CSBtnManager.singleBtnManager.DisableBtn(5f) ;
		if ( PublicHolder.Instance.GlobalData.client.HeartBeat() == false ) {
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(OnClickGet7DaysReward) ;
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += new ClientProvider.ClientAssistant.OnConnectStatusChanged(OnClickGet7DaysReward) ;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
			PublicHolder.Instance.GlobalData.EnableServer(false) ;
		} else {
			OnClickGet7DaysReward(true) ;
		}
	}
	
	private void OnClickGet7DaysReward(bool isConnected) {
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(OnClickGet7DaysReward) ;
		if ( isConnected ) {
		    PublicHolder.Instance.NetworkCallback.Callback_TakeLoginReward_Event -= OnTakeLoginReward ;
			PublicHolder.Instance.NetworkCallback.Callback_TakeLoginReward_Event += OnTakeLoginReward ;
		    CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
		    PublicHolder.Instance.GlobalData.client.TakeLoginReward(PublicHolder.Instance.GlobalData.myId,true) ;
		}
	}
	
	private void OnTakeLoginReward(bool isSuccess,DataFormat.Table tab) {
		CSBtnManager.singleBtnManager.isBtnNotWork = false ;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		PublicHolder.Instance.NetworkCallback.Callback_TakeLoginReward_Event -= OnTakeLoginReward ;
		if ( isSuccess ) {
		    // Only a status of "0" in column 0 grants anything; an unparsable type falls back to 2
		    // and an unparsable amount falls back to 0.
		    if ( tab != null && tab.Value[0][0] == "0" ) {
				int tType ;
				if ( !int.TryParse(tab.Value[0][1],out tType) ) {
					tType = 2 ;
				}
				int tNum ;
				if ( !int.TryParse(tab.Value[0][2],out tNum)) {
					tNum = 0 ;
				}
				PublicHolder.Instance.GlobalData.Logger(" type is "+((TreasureName)tType).ToString()+" amount is "+tNum.ToString(),false) ;
				// Coin and Jade go to the Bank. Types 501 to 999 add one weapon using the
				// equipment id from column 3, and the shown count becomes 1. Every other type goes
				// to Treasure.
				if ( tType == (int)TreasureName.Coin) {
					PublicHolder.Instance.GlobalData.Bank.AddCoin((ulong)tNum,"0");
				} else if ( tType == (int)TreasureName.Jade) {
					PublicHolder.Instance.GlobalData.Bank.AddJade((ulong)tNum,"9");
				} else if ( tType > 500 && tType < 1000) {
					uint tEquId ;
					if ( !uint.TryParse(tab.Value[0][3],out tEquId)) {
						tEquId = 0 ;
					}
					BanUIController.Instance.AddWeapon(tEquId,tType,1) ;
					tNum = 1 ;
				}  else {
					PublicHolder.Instance.GlobalData.Treasure.AddTreasure((TreasureName)tType,tNum) ;
					PublicHolder.Instance.GlobalData.Logger(" on take login reward",false) ;
				}
				// The unchanged ReceivedDailyRewardTag marks the same slot that ShowDailyReward
				// highlighted as today.
				TrSelectedHints[PublicHolder.Instance.GlobalData.DailyRewardSingleton.ReceivedDailyRewardTag].renderer.enabled = true ;
				STDayNums[PublicHolder.Instance.GlobalData.DailyRewardSingleton.ReceivedDailyRewardTag].Text = StrChinese[0] ;
				TrRewardBoard.gameObject.SetActive(true) ;
				GameObject ObjNewReward = null ;
				if ( tType > 500 && tType < 1000 ) {
				    ObjNewReward = (GameObject)Instantiate(ObjRewards[1]) ;
				} else {
					ObjNewReward = (GameObject)Instantiate(ObjRewards[0]) ;
				}
				ObjNewReward.GetComponent<CSReuseablePicture>().DoAnim(tType);
		        ObjNewReward.transform.parent = TrRewardBoard ;
		        ObjNewReward.transform.localPosition = new Vector3(0,3,-1) ;	
				STRewardNum.Text = "x"+tNum.ToString() ;
			} else {
				Destroy(gameObject) ;
			}
		} else {
			Destroy(gameObject) ;
		}
	}
	
	private void ClickConfirmGetReward() {
		Destroy(gameObject) ;
	}
	
	/// <summary>
	/// Runs on every close path; it removes both handlers so a reply arriving later does not reach
	/// a destroyed object, then picks the loading popup by IsNewSystemLoading.
	/// </summary>
	private void OnDestroy() {
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(OnClickGet7DaysReward) ;
	    PublicHolder.Instance.NetworkCallback.Callback_TakeLoginReward_Event -= OnTakeLoginReward ;
		CSBtnManager.singleBtnManager.isBtnNotWork = false ;
		if ( PublicHolder.Instance.GlobalData.IsNewSystemLoading ) {
			CSNinja.singleNinja.NewLoadingPopUp() ;
		} else {
			CSNinja.singleNinja.ShowLoadingPopUp() ;
		}
	}
}
