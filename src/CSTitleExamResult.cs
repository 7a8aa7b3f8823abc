/*
 * Shows the outcome of a title exam and, on success, reports the pass to the server before
 * leaving. ShowWithResult reveals one of two panels. ClickTitleExamFail returns to the title menu.
 * ClickTitleExamSuccess first makes sure the connection is up; OnClickTitleExamSuccess then sends
 * PassTutorial, and OnPassTutorial_TitleExam applies the reply and destroys this object. Each
 * network handler removes itself when it runs, and OnDestroy removes both so no event still points
 * at a destroyed object.
 */
using UnityEngine;
using ClientProvider;
using DataFormat;

public class CSTitleExamResult : MonoBehaviour {

	public Transform TrExamFail ;
	public SpriteText STExamFailDes ;
	
	public Transform TrExamSuccess;
	public SpriteText STExamSuccessDes ;
	
	public void ShowWithResult(bool isSuccess)
	{
		if(isSuccess)
		{
			CSAudioControl.singleAudio.PlayAu_Applause();
			
			TrExamSuccess.gameObject.SetActive(true) ;
			STExamSuccessDes .Text = PublicHolder.Instance.GlobalData.Title.GetTitleExamSuccessDes() ;
		}
		else
		{
			TrExamFail.gameObject.SetActive(true);
			STExamFailDes .Text = PublicHolder.Instance.GlobalData.Title.GetTitleExamFailDes() ;
		}
	}
	
	private void ClickTitleExamFail()
	{
		CSNinja.singleNinja.GameOverInitial();
		CSNinja.singleNinja.NinjaAtMenu();
		CSBtnManager.singleBtnManager.ClickOpenMenuTitle();
		
		CSNinja.singleNinja.csTutorialHint.SetToDefault();
		Destroy(this.gameObject);
	}
	
	private void ClickTitleExamSuccess()
	{
		if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
		{
			// Removing before adding keeps the handler subscribed only once, even if the button is
			// pressed again while waiting; the handler runs when NetStatusChangedEvent fires and
			// takes its bool as the connection result.
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent-=OnClickTitleExamSuccess;
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent+=OnClickTitleExamSuccess;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;   
			PublicHolder.Instance.GlobalData.EnableServer(false);
		}
		else
		{
			OnClickTitleExamSuccess(true);
		}
	}
	
	private void OnClickTitleExamSuccess(bool isSuccess)
	{
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent-=OnClickTitleExamSuccess;

        // On a false result nothing is sent, and this panel stays open.
        if(isSuccess)
		{
			PublicHolder.Instance.NetworkCallback.Callback_PassTutorial_Event-=OnPassTutorial_TitleExam;
			PublicHolder.Instance.NetworkCallback.Callback_PassTutorial_Event+=OnPassTutorial_TitleExam;	
			
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;  
			PublicHolder.Instance.GlobalData.client.PassTutorial(
			    PublicHolder.Instance.GlobalData.myId,(byte)PublicHolder.Instance.GlobalData.CurrentTitleExamIndex,true);
		}
	}
	
	private void OnPassTutorial_TitleExam(bool isSuccess, Table tab)
	{
		PublicHolder.Instance.NetworkCallback.Callback_PassTutorial_Event-=OnPassTutorial_TitleExam;	
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		CSNinja.singleNinja.GameOverInitial();
		if (isSuccess&&tab!=null&&tab.Value.Count>0)
		{
			CSNinja.singleNinja.SelectedTP.State = TutorialState.Passed ;
			uint lFame = 0 ;
			// Row 0 holds fame in column 1, the title in column 2 and energy in columns 3 and 4. A
			// fame that can't be parsed leaves the stored Fame unchanged, while a title that can't
			// be parsed still sets TargetTitle to 0.
			if (!uint.TryParse(tab.Value[0][1],out lFame))
			{
				lFame = 0 ;
			}
			byte tTitle = 0 ;
			if (!byte.TryParse(tab.Value[0][2],out tTitle))
			{
				tTitle = 0 ;
			}
			if (lFame> 0)
			{
				PublicHolder.Instance.GlobalData.Title.Fame = lFame ;
			}
			PublicHolder.Instance.GlobalData.TargetTitle = tTitle ;
			PublicHolder.Instance.GlobalData.Energy.Reset(tab.Value[0][3],tab.Value[0][4]);
			
			CSNinja.singleNinja.InitTitleUp(0.0f);
		}
		else
		{
			CSBtnManager.singleBtnManager.ClickEndSceneToMenu();
		}
		
		Destroy(this.gameObject);
	}
	
	private void OnDestroy()
	{
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent-=OnClickTitleExamSuccess;
		PublicHolder.Instance.NetworkCallback.Callback_PassTutorial_Event-=OnPassTutorial_TitleExam;
	}
}
