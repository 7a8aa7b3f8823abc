/*
 * Level-up popup: it animates a fame progress bar, raises the level on each completed fill, and
 * chains further fills while more level-ups are pending. When no level-up remains, it enlarges the
 * confirm button. Confirming either closes the popup or, after a title threshold, confirms the
 * connection, asks the server for fame and a target title, and then closes. Closing hands off to
 * the first-play tutorial, loading popups or the title-up flow. The iTween callbacks and the
 * network events all route through the shared fixedProgress, upEffect, isTitleUp and stored
 * TargetTitle.
 */
using UnityEngine;
using DataFormat;

public class CSLevelUpLogic : MonoBehaviour {
	
	public Vector3 vPosOnCamera;
	public CCNumericSprite STLevel;
	
	public Transform TrBtnSure;
	public SpriteText STScoreAdd;
	public SpriteText STCoinAdd;

	public Transform TrProgress;
	public SpriteText STProgress;
	public float fStartX;
	public float fDis;
	/// <summary>
	/// Denominator for the bar fraction and the label; ShowProgress and OnLevelUp overwrite it with
	/// the current fame gap.
	/// </summary>
	public float fixedProgress;	
	
 	private GameObject upEffect;
	public GameObject ObjUpEffect;
	
	public SpriteText STLevelUpHint;
	
	private bool isTitleUp;
	
	private bool isUnlockExam;
	
	// Use this for initialization
	private void Start () {
		PublicHolder.Instance.GlobalData.MsgSystem.AddAmount((uint)MessageType.NEW_CHALLENGE, PublicHolder.Instance.GlobalData.Title.Fame);


		// Shows one hint per popup in rotation and stores the next index with wrap-around; with 3
		// hints and a stored value of 2, hint 2 is shown and 0 is saved.
		int idx = PlayerPrefs.GetInt("LevelUpHintIndex", 0);
		idx = Mathf.Clamp(idx, 0, PublicHolder.Instance.WordsInNinja.strLevelUpHint.Length - 1);
		STLevelUpHint.Text = PublicHolder.Instance.WordsInNinja.strLevelUpHint[idx];
		idx++;
		if(idx >= PublicHolder.Instance.WordsInNinja.strLevelUpHint.Length)
		{
			idx = 0;
		}
		PlayerPrefs.SetInt("LevelUpHintIndex", idx);
		
		STLevel.Text = PublicHolder.Instance.GlobalData.Title.CurrentLevelIndex.ToString();
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
		float curProgress = 0;
		float ff = 0;
		int lv = PublicHolder.Instance.GlobalData.GetLevelByFame(PublicHolder.Instance.GlobalData.Title.Fame);
		
		float gap = 0;
		// If the level derived from fame is below CurrentLevelIndex, the bar fills toward the
		// previous gap, using that gap as both target and denominator. Otherwise it fills to
		// LevelFameLeft over FameGapBetween2Level.
		if(lv < PublicHolder.Instance.GlobalData.Title.CurrentLevelIndex)
		{
			curProgress = PublicHolder.Instance.GlobalData.Title.PreLevelFameLeft;
			ff = PublicHolder.Instance.GlobalData.Title.PreFameGapBetween2Level;
			gap = ff;
		}
		else
		{
			curProgress = PublicHolder.Instance.GlobalData.Title.PreLevelFameLeft;
			ff = PublicHolder.Instance.GlobalData.Title.LevelFameLeft;
			gap = PublicHolder.Instance.GlobalData.Title.FameGapBetween2Level;
		}		
		ShowProgress(curProgress, ff, gap);
	}
		
	/// <summary>
	/// _fixedProgress is the fill target and _gap is the denominator. A zero target is replaced by
	/// 10, and the start value is clamped to the target.
	/// </summary>
	public void ShowProgress(float curProgress, float _fixedProgress, float _gap)
	{
		byte add = PublicHolder.Instance.GlobalData.Title.GetLevelAdd();
		STScoreAdd.Text = "+" + add.ToString() + "%";
		STCoinAdd.Text = "+" + add.ToString() + "%";
		
		float newProgress = 0;
		newProgress = _fixedProgress;

		fixedProgress = _gap;
		
		if(newProgress == 0)
		{
			newProgress = 10;
		}
		
		if(curProgress > newProgress)
		{
			curProgress = newProgress;
		}
		
		TrProgress.gameObject.renderer.material.mainTextureOffset = new Vector2(1 - curProgress/ fixedProgress, 0);		
		TrProgress.localPosition = new Vector3(fStartX + fDis * (curProgress / fixedProgress) ,TrProgress.localPosition.y,TrProgress.localPosition.z);
		
		iTween.Stop(gameObject);
		// The duration shrinks as the bar fills: a start of 30 over a gap of 100 gives 1 - 0.3 +
		// 0.1 = 0.8 s. Completion always calls OnLevelUp.
		float t = 1 - curProgress/ fixedProgress + 0.1f;
		iTween.ValueTo(gameObject, iTween.Hash("from", curProgress, "to", newProgress, "time", t, "delay",0.2f, "onupdate", "UpdatePerformDisplay", "oncomplete", "OnLevelUp", "oncompletetarget",gameObject));
		
	}
	
	private void UpdatePerformDisplay(float newScore)
	{
		// Guards against division by zero; the label then reads against 100.
		if(fixedProgress == 0)
		{
			print(" update perform dispaly fail : ");
			fixedProgress = 100;
		}
		TrProgress.gameObject.renderer.material.mainTextureOffset = new Vector2(1 - newScore/ fixedProgress, 0);		
		
		TrProgress.localPosition = new Vector3(fStartX + fDis * (newScore / fixedProgress) ,TrProgress.localPosition.y,TrProgress.localPosition.z);
		
		
		// Truncates the value, so 45.7 over 100 shows "45/100".
		STProgress.Text = ((int)newScore).ToString() + "/" + fixedProgress.ToString();		
	}
	
	private void OnLevelUp()
	{
		// OnLevelUp can run repeatedly through the chained tweens, so any earlier effect is
		// removed before a new one is spawned.
		if(upEffect != null)
		{
			Destroy(upEffect);
		}
		CSAudioControl.singleAudio.PlayAu_UpgradeNinja();	
		
		try
		{
			upEffect = (GameObject)Instantiate(ObjUpEffect);
			upEffect.transform.parent = transform;
			upEffect.transform.localPosition = STLevel.transform.localPosition;
		}
		catch(System.Exception e)
		{
			print(" on level up " + e.Message);
		}
		PublicHolder.Instance.GlobalData.Title.LevelUp();
		
		
		fixedProgress = PublicHolder.Instance.GlobalData.Title.FameGapBetween2Level;
		
		
		
		// A zero gap becomes 10 so that UpdatePerformDisplay does not divide by zero.
		if(fixedProgress == 0)
		{
			fixedProgress = 10;
		}
		
		float newProgress = PublicHolder.Instance.GlobalData.Title.LevelFameLeft ;
		
		
		float t = (1 -  newProgress / fixedProgress) + 0.1f;		
		iTween.Stop(gameObject);
		
		// Another pending level-up refills from 0 and re-enters OnLevelUp. Otherwise, if fame
		// moved within the level, the bar fills once and then enlarges the confirm button. If fame
		// did not move, the button is enlarged at once.
		if(PublicHolder.Instance.GlobalData.Title.CheckIfHasLevelUp())
		{			
			iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", newProgress,"time", 1.0f, "onupdate", "UpdatePerformDisplay", "oncomplete", "OnLevelUp", "oncompletetarget",gameObject));
		}
		else if(PublicHolder.Instance.GlobalData.Title.PreLevelFameLeft != PublicHolder.Instance.GlobalData.Title.LevelFameLeft)
		{
			iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", newProgress,"time", 1.0f, "onupdate", "UpdatePerformDisplay", "oncomplete", "EnlargeBtnSure", "oncompletetarget",gameObject));
		}
		else
		{
			EnlargeBtnSure();
		}
		
		STLevel.Text = PublicHolder.Instance.GlobalData.Title.CurrentLevelIndex.ToString();
		
		byte add = PublicHolder.Instance.GlobalData.Title.GetLevelAdd();
		STScoreAdd.Text = "+" + add.ToString() + "%";
		STCoinAdd.Text = "+" + add.ToString() + "%";
		
		
		// Reaching level 5, 30 or 50 while holding the matching title marks a title threshold.
		// ClickLevelUpEnsure then asks the server for the new title.
		if(PublicHolder.Instance.GlobalData.Title.CurrentLevelIndex == 5)
		{
			if(PublicHolder.Instance.GlobalData.Title.Title == TitleName.BuRuLiu)
			{
				isTitleUp = true;
			}
		}
		else if(PublicHolder.Instance.GlobalData.Title.CurrentLevelIndex == 30)
		{
			if(PublicHolder.Instance.GlobalData.Title.Title == TitleName.ZhongRen)
			{
				isTitleUp = true;
			}
		}
		else if(PublicHolder.Instance.GlobalData.Title.CurrentLevelIndex == 50)
		{
			if(PublicHolder.Instance.GlobalData.Title.Title == TitleName.ShangRen)
			{
				isTitleUp = true;
			}
		}
		
		
		
		
		// Levels 10, 20, 40 and 60 set the global unlock-exam flag, but only when Title reports an
		// exam.
		if(PublicHolder.Instance.GlobalData.Title.CurrentLevelIndex == 10 || PublicHolder.Instance.GlobalData.Title.CurrentLevelIndex == 20 || PublicHolder.Instance.GlobalData.Title.CurrentLevelIndex == 40 || PublicHolder.Instance.GlobalData.Title.CurrentLevelIndex == 60)
		{
			if(PublicHolder.Instance.GlobalData.Title.HasTitleExam())
			{
				print(" have title exam !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
				PublicHolder.Instance.GlobalData.isLevelUnlockExam = true;
			}
		}
	}
		
	private void EnlargeBtnSure()
	{
		iTween.ScaleTo(TrBtnSure.gameObject,iTween.Hash("scale", Vector3.one, "time", 0.5f,"easetype",iTween.EaseType.spring));
	}
	
	private void ClickLevelUpEnsure()
	{
		// Ignores clicks while buttons are disabled; the lock is then set for 3 s, and
		// OnCloseLevelUpEnsure clears it.
		if(CSBtnManager.singleBtnManager.isBtnNotWork)
		{
			return;
		}
		
		CSBtnManager.singleBtnManager.DisableBtn(3.0f);
		
		
		

		print("click level up ensure " + isTitleUp.ToString());
		
		// Cleared before any refresh, so the title-up checks in OnCloseLevelUpEnsure compare only
		// against a target supplied by OnRefreshTitleByFame.
		PublicHolder.Instance.GlobalData.TargetTitle = 0;
		
		
		if(isTitleUp)
		{
			// When the heartbeat fails, the code waits for a network status change before
			// continuing. Removing the handler before adding it keeps repeated clicks from
			// subscribing twice.
			if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
			{
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickLevelUpEnsure;
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnClickLevelUpEnsure;
				CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
				PublicHolder.Instance.GlobalData.EnableServer(false);
			}
			else
			{
				OnClickLevelUpEnsure(true);
			}

		}
		else
		{
			OnCloseLevelUpEnsure();
		}
		
	}
	
	/// <summary>
	/// On failure it only hides the wait circle and unsubscribes, and the popup stays open. On
	/// success it starts the fame and title refresh for myId.
	/// </summary>
	private void OnClickLevelUpEnsure(bool isSuccess)
	{
		print(" on click level up ensure " + isSuccess);
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickLevelUpEnsure;
		
		
		if(isSuccess)
		{
			PublicHolder.Instance.NetworkCallback.Callback_RefreshTitleByFame_Event -= OnRefreshTitleByFame;
			PublicHolder.Instance.NetworkCallback.Callback_RefreshTitleByFame_Event += OnRefreshTitleByFame;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.client.RefreshTitleByFame(PublicHolder.Instance.GlobalData.myId, true);
		}
	}
	
	private void OnRefreshTitleByFame(bool isSuccess, Table tab)
	{
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		PublicHolder.Instance.NetworkCallback.Callback_RefreshTitleByFame_Event -= OnRefreshTitleByFame;
		if(isSuccess)
		{		
			
			if(tab != null)
			{
				if(tab.Value.Count > 0)
				{
					print(" on refresh title by fame " + tab.Value[0][0]);
					uint fame = 0;
					
					// Reads fame from column 0 and the target title from column 1 of the first
					// row; a value that fails to parse becomes 0.
					if(!uint.TryParse(tab.Value[0][0], out fame))
					{
						fame = 0;
					}
					byte targetTitle = 0;
					if(!byte.TryParse(tab.Value[0][1], out targetTitle))
					{
						targetTitle = 0;
					}
				
					PublicHolder.Instance.GlobalData.Title.Fame = fame;
					PublicHolder.Instance.GlobalData.TargetTitle = targetTitle;
					
					print(" inside  on refresh title by fame " + tab.Value[0][0] + "  " + tab.Value[0][1]);
					
				}
			}
			
				
		}
		// Closes whether or not the refresh succeeded.
		OnCloseLevelUpEnsure();
		
	} 
	
	private void OnCloseLevelUpEnsure()
	{
		CSBtnManager.singleBtnManager.isBtnNotWork = false;
		
		print(" final on click levl up ");
		
		if(upEffect != null)
		{
			Destroy(upEffect);
		}	
		
		
		// During the first play, the close is forwarded to the first-pass tutorial and skips all
		// the loading and title-up handling below.
		if(CSNinja.singleNinja.isFirstPlayGame && CSNinja.singleNinja.csTutorialHint != null && CSNinja.singleNinja.csTutorialHint.theFirstPassTutorial != null)
		{
			CSNinja.singleNinja.csTutorialHint.theFirstPassTutorial.GetComponent<CSFirstPassTutorial>().OnHandleClickEvent();
			Destroy(gameObject);
			return;
		}
		
		
		// The rank-update flag is consumed once. A higher target title starts the title-up load
		// and returns; otherwise the new or old loading popup is shown before the general title
		// check.
		if(PublicHolder.Instance.GlobalData.isLevelUpRequireRankUpdate)
		{
			PublicHolder.Instance.GlobalData.isLevelUpRequireRankUpdate = false;
			if(PublicHolder.Instance.GlobalData.Title.Title < (TitleName)PublicHolder.Instance.GlobalData.TargetTitle)
			{
				PublicHolder.Instance.GlobalData.isLoadingTitleUp = true;
				CSNinja.singleNinja.InitTitleUp(0);				
				Destroy(gameObject);
				return;			
			}
			
			if(PublicHolder.Instance.GlobalData.IsNewSystemLoading)
			{
				CSNinja.singleNinja.NewLoadingPopUp();
				
			}
			else
			{
				CSNinja.singleNinja.ShowLoadingPopUp();
			}		
		}
		
		if(PublicHolder.Instance.GlobalData.Title.Title < (TitleName)PublicHolder.Instance.GlobalData.TargetTitle)
		{
			CSNinja.singleNinja.InitTitleUp(0);
		}
		
		Destroy(gameObject);
	}
	
	
	/// <summary>
	/// Unsubscribes so that pending network callbacks do not reach a destroyed popup.
	/// </summary>
	void OnDestroy()
	{
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickLevelUpEnsure;
		PublicHolder.Instance.NetworkCallback.Callback_RefreshTitleByFame_Event -= OnRefreshTitleByFame;
	}
}
