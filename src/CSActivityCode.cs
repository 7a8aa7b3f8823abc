/*
 * An activation-code popup pinned to the main camera. Tapping the input slides the popup up and
 * opens a number pad, and Update copies the keyboard text until it is done or cancelled.
 * Submitting splits the code into a type and a key and sends GetActivationReward. The reply either
 * opens the reward dialog and closes the popup, or maps failure codes -1 to -4 to messages.
 */
using UnityEngine;
using System.Collections.Generic ;

public class CSActivityCode : MonoBehaviour {
	
	public Vector3 vPosOnCamera ;
	private string strActiveCode ;
	public SpriteText STActiveCode ;
	public Transform TrActiveCodeBg ;
	public GameObject ObjReward ;
	
	private bool isKeyBoard = false ;
    private TouchScreenKeyboard keyBoard ;
	
	public Transform[] TrMonthlyStages ;
	private Dictionary<TreasureName,int> DicReward = new Dictionary<TreasureName, int>() ;
	public SpriteText STJadeToAccept ;
	public SpriteText STNotAcceptTimeLeft ;
	public SpriteText STAcceptTimeLeft ;
	
	public Transform TrChangeToYixin ;
	public GameObject ObjUnlockGuangJian ;
	
	public Transform TrConfirmBuyCard ;
	
	void Start() {
		transform.parent = Camera.mainCamera.transform ;
		transform.localPosition = vPosOnCamera ;
	}
	
	void Update() {
		if ( isKeyBoard ) {
			if ( keyBoard != null) {
		        strActiveCode = keyBoard.text.ToString() ;
			}
			// Keeps at most the first 20 characters of whatever the keyboard holds.
			if ( strActiveCode.Length > 20) {
			    strActiveCode = strActiveCode.Substring(0,20) ;
			    STActiveCode.Text = strActiveCode ;
			} else {
				STActiveCode.Text = strActiveCode ;
			}
			// A null, finished or cancelled keyboard ends input and slides the popup back from y
			// 90 to y 50.
			if ( keyBoard == null || keyBoard.done == true || keyBoard.wasCanceled == true ) {
				iTween.Stop(TrActiveCodeBg.gameObject) ;
				iTween.MoveTo(gameObject,iTween.Hash("y",50,"time",0.5f,"islocal",true));	
			    keyBoard = null ;
				isKeyBoard = false ;
			}
		}
	}
	
	private void ClickAcceptActiveCode() {
		strActiveCode = string.Empty ;
		STActiveCode.Text = string.Empty ;
	}
	
	private void ClickActiveCodeInput() {
		if ( isKeyBoard == false ) {
		    iTween.Stop(TrActiveCodeBg.gameObject) ;
		    iTween.MoveTo(gameObject,iTween.Hash("y",90,"time",0.5f,"islocal",true));
		    keyBoard = TouchScreenKeyboard.Open(string.Empty,TouchScreenKeyboardType.NumberPad) ;
		    isKeyBoard = true ;
			strActiveCode = string.Empty ;
		    STActiveCode.Text = string.Empty ;
		}
	}
	
	private void ClickAcceptActiveCodeGiftFromServer() {
		if ( CSBtnManager.singleBtnManager.isBtnNotWork) {
			return ;
		}
		//Development
		if ( Application.isEditor == false && string.IsNullOrEmpty(strActiveCode) ) {
			CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInActivityCode[0],2.0f) ;
			return ;
		}
		int tLen = 0;
		// The first digit N gives the length of the type field, the next N digits are the type and
		// the rest is the key, e.g. "3123456" gives N 3, type 123 and key 456. Codes of one
		// character, or a first character that is not a digit, are rejected.
		if ( strActiveCode.Length > 1 && int.TryParse(strActiveCode.Substring(0,1),out tLen) ) {
			if ( tLen <= 0 || tLen > 10 ) {
				ShowNotCorrectActivationCode() ;
				return ;
			}
			strActiveCode = strActiveCode.Substring(1,strActiveCode.Length-1) ;
			uint tType = 0 ;
			if ( strActiveCode.Length < tLen || uint.TryParse(strActiveCode.Substring(0,tLen),out tType) == false) {
				ShowNotCorrectActivationCode() ;
				return ;
			}
			strActiveCode = strActiveCode.Substring(tLen) ;
			uint tKeyCode = 0 ;
			if ( uint.TryParse(strActiveCode,out tKeyCode) == false ) {
				ShowNotCorrectActivationCode() ;
				return ;
			}
			CSBtnManager.singleBtnManager.DisableBtn(5f) ;
			PublicHolder.Instance.NetworkCallback.Callback_GetActivationReward_Event -= OnGetActivationReward ;
		    PublicHolder.Instance.NetworkCallback.Callback_GetActivationReward_Event += OnGetActivationReward ;
		    CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
		    PublicHolder.Instance.GlobalData.client.GetActivationReward(PublicHolder.Instance.GlobalData.myId, tType, tKeyCode,true) ;
		} else {
			ShowNotCorrectActivationCode() ;
		}
	}
	
	
	/// <summary>
	/// Keeps the first amount stored for each type; later entries for the same type are ignored.
	/// </summary>
	private void AddRewardToDic(TreasureName _type,int _num) {
		if ( DicReward.ContainsKey(_type) == false ) {
			DicReward.Add(_type,_num) ;
		}
	}
	
	private void OnGetActivationReward(bool isSuccess,DataFormat.Table tab) {
		// Every reply clears the button lock, the typed code and its own subscription before
		// looking at the result.
		CSBtnManager.singleBtnManager.isBtnNotWork = false ;
		PublicHolder.Instance.GlobalData.Logger(" on get activation reward  "+isSuccess.ToString() +" tab is "+(tab != null ? tab.ToString() : "null"),false) ;
		DicReward.Clear() ;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		PublicHolder.Instance.NetworkCallback.Callback_GetActivationReward_Event -= OnGetActivationReward ;
		strActiveCode = string.Empty ;
		STActiveCode.Text = string.Empty ;
		if ( isSuccess && tab != null) {
			// A trimmed "0" in row 0, column 0 means success; any other value there is passed on
			// as the failure code.
			if ( tab.Value.Count > 0 && tab.Value[0][0].Trim().Equals("0")) {
				GameObject tObj = (GameObject)Instantiate(ObjReward) ;
				tObj.GetComponent<CSRewardDialog>().ShowRewardFromTab(tab,string.Empty) ;
				Destroy(gameObject) ;
			} else {
				//Wrong Code
				ShowNotCorrectActivationCode(tab.Value[0][0]) ;
			}	
		} else {
			ShowNotCorrectActivationCode() ;
		}
	}
	
	/// <summary>
	/// Text that does not parse counts as -1; codes outside -1 to -4 show no message.
	/// </summary>
	private void ShowNotCorrectActivationCode(string _failCode = "-1") {
		int tResult = 0 ;
		if ( int.TryParse(_failCode, out tResult) == false ) {
			tResult = -1 ;
		}
		switch (tResult) {
		case -1: //wrong code
			CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInActivityCode[1],2.0f) ;
			break ;
		case -2: //No this code
			CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInActivityCode[2],2.0f) ;
			break ;
		case -3: //Repeated
			CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInActivityCode[3],2.0f) ;
			break ;
		case -4: //Time Out
			CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInActivityCode[4],2.0f) ;
			break ;
		}
	}
	
	private void ClickCloseActivityCode() {
		Destroy(gameObject) ;
	}
	
	/// <summary>
	/// Removes the reply handler so a reply arriving after the popup closes does not reach this
	/// destroyed object.
	/// </summary>
	private void OnDestroy() {
		PublicHolder.Instance.NetworkCallback.Callback_GetActivationReward_Event -= OnGetActivationReward ;
	}
}
