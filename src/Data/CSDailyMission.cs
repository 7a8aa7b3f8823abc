/*
 * Drives a Unity panel that shows the player's daily mission on one tab and a scrollable activity
 * list on the other, placed either under the main camera in the menu or on the final board after a
 * game. All mission figures come from PublicHolder.Instance.GlobalData.CurrentDailyMission. When
 * that data must be reloaded, a chain runs from a heartbeat check, through an optional reconnect
 * reported by NetStatusChangedEvent, to GetEverydayTaskInfo, whose reply ends in
 * FinalShowMissionAndActivity. UpdateDailyMission redraws a completed, normal or emergency layout
 * from the data. Claiming a reward follows the same pattern up to TakeEverydayTaskReward, whose
 * reply updates title, bank, treasures and the next mission; each network handler unsubscribes
 * itself before acting.
 */
using UnityEngine;

/// <summary>
/// Mission state as read by UpdateDailyMission and OnNormalReward; only NormalReward is compared,
/// and it turns on the claim button or the emergency reward animation.
/// </summary>
public enum DMState
{
    Nothing = -1,
    OnProgress = 0,
    NormalReward = 1,
};

public class CSDailyMission : MonoBehaviour
{
	public Transform TrHideItem;

	public GameObject ParMissionComplete;
	/// <summary>
	/// Set to true by EnlargeEmergencyRewardBtn once the emergency reward banner starts to grow.
	/// </summary>
	public bool isMissionReward = false;

	/// <summary>
	/// Shader placed on TrNormalReward while the reward can't be claimed; it is swapped for
	/// "Transparent/Vertex Colored" when it can.
	/// </summary>
	public Shader NotColor;
	
	public Transform Trblack;
	public Transform TrEmergencyRewardPoint;
	public Transform TrMisstionComplete;
	public Transform TrEmergencyRewardBtn;

	// Mission Item;
	public Transform TrMissionItem;
	public SpriteText STMissionCompleteNum;
	public SpriteText STMissionDescribe;
	public Transform TrMissionProgress;
	public Transform TrMissionComplete;
	public Transform TrMissionWaiting;
	public Transform TrRewardItems;
	public Transform TrNormalReward;
	public Transform TrNoramlBtn;
	public Transform TrEmergencyReward;
	public Transform TrNormalBox;
	public Transform TrEmergencyItem;
	public SpriteText STEmergencyDescribe;
	public SpriteText STEmergencyTimeLeft;
    public bool isTimeOver = false;
	public string strUnlockPhinex;
	public SpriteText STAcceptReward;
	public SpriteText STMissionState;
	/// <summary>
	/// Index 0 is the state text for a reward that can't be claimed yet, index 1 for one that can,
	/// so at least two entries are needed.
	/// </summary>
	public string[] StrMission;

	public SpriteText STEmFameNum;
	public SpriteText STEmRewardNum;
	public SpriteText STNormalFameNum;
	public SpriteText STNormalRewardNum;

	public SpriteText STFameInGet;
	public SpriteText STRewardInGet;

	public Transform TrNormalTreasure;


	public GameObject ObjReward;
	/// <summary>
	/// The one live copy of ObjReward made by UpdateDailyMission; each redraw destroys the previous
	/// copy before it instantiates a new one.
	/// </summary>
	private GameObject  theReward;



    /// <summary>
    /// One-shot latch: Start sets it and Update clears it after scheduling a reload on emergency
    /// timeout, and nothing in this class sets it back, so that reload is asked for at most once
    /// per instance.
    /// </summary>
    private bool isUpdateEmergencyFromServer = false;
	
	// Activity
	public SpriteText STWaitingNet;
	public SpriteText STNoActivity;
	/// <summary>
	/// TrBtnEnable, TrBtnDisable, STBtnName and TrItemsShow are parallel arrays indexed by tab (0
	/// missions, 1 activities) and must all be at least as long as TrBtnEnable.
	/// </summary>
	public Transform[] TrBtnEnable;
	public Transform[] TrBtnDisable;
	public SpriteText[] STBtnName;
	public Transform[] TrItemsShow;
	public CCScrollList SLActivityList;

	public CCTipsHint STMissions;
	public CCTipsHint STActivitys;
	
	public Transform TrPosUp;
	public Transform TrPosDown;

	public CSReuseablePicture PSTreasure;
	public SpriteText STDailyTip;

    /// <summary>
    /// Refreshes both badge counts, then shows tab _idx and hides the rest. For _idx = 1,
    /// TrBtnEnable[0] scales to zero, TrBtnDisable[0] to one, TrItemsShow[0] is deactivated and
    /// label 0 turns grey, while tab 1 gets the opposite with a black label.
    /// </summary>
    void ShowEnableBtn(int _idx)
    {
		STMissions.HintBadgeNum = PublicHolder.Instance.GlobalData.GetMissionNum();
		STActivitys.HintBadgeNum = PublicHolder.Instance.GlobalData.GetActivityNum();

        for (int i=0;i<TrBtnEnable.Length;i++)
        {
            TrBtnEnable[i].localScale = Vector3.one * (i == _idx ? 1 : 0);
            TrBtnDisable[i].localScale = Vector3.one * (i != _idx ? 1 : 0);
            TrItemsShow[i].gameObject.SetActive((i == _idx));

            if (i == _idx)
            {
                STBtnName[i].FontColor = Color.black;
            }
            else
            {
                STBtnName[i].FontColor = new Color(0.72f, 0.72f, 0.72f, 1.0f);
            }


        }
    }

    // Use this for initialization
	private bool isForceShowDailyMission = false;
    void Start()
    {
		isForceShowDailyMission = false;
        isUpdateEmergencyFromServer = true;

    }

    // Update is called once per frame
    void Update()
    {
        // Does the work only every 20th frame; at 60 fps that is three checks a second.
        if (Time.frameCount % 20 == 0)
        {
			CSGlobalData.DailyUnit theData = PublicHolder.Instance.GlobalData.CurrentDailyMission;
            if (theData.IsEmergency)
            {
                string strTime = PublicHolder.Instance.GlobalData.CurrentDailyMission.GetTimeLeft();
                STEmergencyTimeLeft.Text = strTime;
                // The literal "TIME OVER" is what GetTimeLeft's result is compared against to
                // detect that the emergency mission expired.
                if (strTime == "TIME OVER")
                {
                    strTime = string.Empty;
                    STEmergencyTimeLeft.Text = string.Empty;

                    // Check if need to update
						if (theData.MissionIndex < theData.MaxDailyNum && isUpdateEmergencyFromServer && PublicHolder.Instance.GlobalData.theGameState == GameState.GameMenu)
                    {
						isForceShowDailyMission = true;

                        // Called by name, so renaming CheckIfNewDailyMission breaks this; the
                        // three-second delay runs before the heartbeat check.
                        Invoke("CheckIfNewDailyMission", 3.0f);

                        STEmergencyTimeLeft.Text = "TIME OVER";
                        isUpdateEmergencyFromServer = false;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Shows the mission and activity.
    /// </summary>
    public void ShowMissionAndActivity()
    {
        // Parents the panel to the main camera 100 units in front of it, the same placement
        // ShowInMenu uses.
        this.transform.parent = Camera.mainCamera.transform;
        this.transform.localPosition = new Vector3(0.0f, 0.0f, 100.0f);

		// Make sure the Button can Work At first;
		CSBtnManager.singleBtnManager.isBtnNotWork = false;

		// Reloads from the server when a failed claim flagged it or when no mission has been
		// loaded yet (MissionIndex 0 or less). The flag is cleared first so the next open uses
		// cached data unless something sets it again.
		if (PublicHolder.Instance.GlobalData.isNeedLoadDailyMissionFromServer
			|| 
			PublicHolder.Instance.GlobalData.CurrentDailyMission.MissionIndex <= 0
			)
		{
			PublicHolder.Instance.GlobalData.isNeedLoadDailyMissionFromServer = false;
			CheckIfNewDailyMission ();
		}
		else
			FinalShowMissionAndActivity();
    }

	/// <summary>
	/// Final step before display, reached directly or from OnGetEverydayTaskInfo. Unless forced to
	/// the mission tab, it opens the activity tab when any activity is counted or today's missions
	/// are all done, otherwise the mission tab through ShowInMenu.
	/// </summary>
	private void FinalShowMissionAndActivity()
	{
		CSGlobalData.DailyUnit theData = PublicHolder.Instance.GlobalData.CurrentDailyMission;
		if (theData.HasCompleteMission)
			STMissionCompleteNum.Text = PublicHolder.Instance.WordsInNinja.StrWordsInDailyMission[0];
		else
		STMissionCompleteNum.Text = PublicHolder.Instance.WordsInNinja.StrWordsInDailyMission[1]
			+ theData.MissionIndex.ToString()
			+ "/"
			+ theData.MaxDailyNum.ToString() + ")";

		if (!isForceShowDailyMission)
		{
			if(PublicHolder.Instance.GlobalData.GetActivityNum() > 0 || PublicHolder.Instance.GlobalData.CurrentDailyMission.HasCompleteMission)
			{
				ClickActivity();
				return;
			}
		}

		isForceShowDailyMission = false;

		ShowInMenu();
	}

    /// <summary>
    /// Menu layout: shows TrHideItem and puts the x of the three emergency reward transforms back
    /// to 0, since ShowInGameOver shifts them left.
    /// </summary>
    public void ShowInMenu()
    {
        ShowEnableBtn(0);

        this.transform.parent = Camera.mainCamera.transform;
        this.transform.localPosition = new Vector3(0.0f, 0.0f, 100.0f);
        TrHideItem.localScale = Vector3.one;


        TrEmergencyRewardPoint.localPosition = new Vector3(0.0f, TrEmergencyRewardPoint.localPosition.y, TrEmergencyRewardPoint.localPosition.z);
        TrEmergencyRewardBtn.localPosition = new Vector3(0.0f, TrEmergencyRewardBtn.localPosition.y, TrEmergencyRewardBtn.localPosition.z);
        TrMisstionComplete.localPosition = new Vector3(0.0f, TrMisstionComplete.localPosition.y, TrMisstionComplete.localPosition.z);

        UpdateDailyMission();
    }

	/// <summary>
	/// Once true it stays true, since nothing in this class resets it; it hides the claim UI in
	/// UpdateDailyMission and moves the treasure popup in OnTakeEverydayTaskReward.
	/// </summary>
	private bool isShowInGameOver = false;
	/// <summary>
	/// Set when ResetTitleAndFame returns true. It is consumed at once for an emergency claim, or
	/// when the treasure popup closes for a normal one.
	/// </summary>
	private bool isLevelUp = false;
	/// <summary>
	/// After-game layout: attached to the final board at 0.9 scale with TrHideItem collapsed and
	/// the emergency reward parts shifted to x -90, -77 and -80.
	/// </summary>
	public void ShowInGameOver()
	{
		isShowInGameOver = true;

		this.transform.parent = CSNinja.singleNinja.TrfinalBoardRight;
        this.transform.localPosition = new Vector3(-5f, -35f, 0f);
		this.transform.localScale = Vector3.one * 0.9f;

        TrHideItem.localScale = Vector3.zero;

        TrEmergencyRewardPoint.localPosition = new Vector3(-90.0f, TrEmergencyRewardPoint.localPosition.y, TrEmergencyRewardPoint.localPosition.z);
        TrEmergencyRewardBtn.localPosition = new Vector3(-77.0f, TrEmergencyRewardBtn.localPosition.y, TrEmergencyRewardBtn.localPosition.z);
        TrMisstionComplete.localPosition = new Vector3(-80.0f, TrMisstionComplete.localPosition.y, TrMisstionComplete.localPosition.z);

		UpdateDailyMission();
	}

	/// <summary>
	/// Locks buttons for five seconds. If HeartBeat() returns false it subscribes
	/// OnCheckIfNewDailyMission (remove then add, so at most one subscription), shows the wait
	/// circle and calls EnableServer(false); otherwise it goes on at once as if the connection
	/// succeeded.
	/// </summary>
	private void CheckIfNewDailyMission()
	{
		CSBtnManager.singleBtnManager.DisableBtn(5f);
		if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
		{
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnCheckIfNewDailyMission;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnCheckIfNewDailyMission;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.EnableServer(false);
		}
		else
		{
			OnCheckIfNewDailyMission(true);
		}
	}

	/// <summary>
	/// On failure the chain ends here and no mission request is sent.
	/// </summary>
	private void OnCheckIfNewDailyMission(bool isSuccess)
	{
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnCheckIfNewDailyMission;
		if(isSuccess)
		{
			PublicHolder.Instance.NetworkCallback.Callback_GetEverydayTaskInfo_Event -= OnGetEverydayTaskInfo;
            PublicHolder.Instance.NetworkCallback.Callback_GetEverydayTaskInfo_Event += OnGetEverydayTaskInfo;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.client.GetEverydayTaskInfo(PublicHolder.Instance.GlobalData.myId, true);
		}
	}

	/// <summary>
	/// Clears the button lock first, whatever the outcome. A reply is accepted only with a row and
	/// more than 10 fields, because columns 0 to 10 of the first row are handed to
	/// ResetMissionDataFromServer; otherwise the panel is not redrawn.
	/// </summary>
	private void OnGetEverydayTaskInfo(bool isSuccess , DataFormat.Table tab)
	{
		CSBtnManager.singleBtnManager.isBtnNotWork = false;

		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		PublicHolder.Instance.NetworkCallback.Callback_GetEverydayTaskInfo_Event -= OnGetEverydayTaskInfo;
		if(isSuccess && tab != null && tab.Value.Count > 0 && tab.FieldCount>10)
		{
			PublicHolder.Instance.GlobalData.CurrentDailyMission.ResetMissionDataFromServer(
					tab.Value[0][0],
					tab.Value[0][1],
					tab.Value[0][2],
					tab.Value[0][3],
					tab.Value[0][4],
					tab.Value[0][5],
					tab.Value[0][6],
					tab.Value[0][7],
					tab.Value[0][8],
					tab.Value[0][9],
					tab.Value[0][10]
				);
			
			// Initialize 
            FinalShowMissionAndActivity();
            
			// Dismiss noting there
			STWaitingNet.renderer.enabled = false;
		}

	}
	
	/// <summary>
	/// Redraws the mission tab from CurrentDailyMission. It also rotates the daily tip and
	/// refreshes the mission badge, and it chooses between the completed, normal and emergency
	/// layouts.
	/// </summary>
	private void UpdateDailyMission()
	{
		Trblack.gameObject.SetActive(false);

		// The tip
		int theTip = PublicHolder.Instance.GlobalData.iDailyMissionTip;
		// A stored tip index past the end of sDailyTips falls back to 0.
		if (theTip >= PublicHolder.Instance.WordsInNinja.sDailyTips.Length)
			theTip = 0;
		STDailyTip.Text = PublicHolder.Instance.WordsInNinja.sDailyTips[theTip];

		// The saved index moves on only when the shown tip matches it. With 3 tips, and both the
		// global and saved index at 2, tip 2 is shown and 0 is saved. GlobalData.iDailyMissionTip
		// itself is not changed here.
		if(theTip == PlayerPrefs.GetInt("iDailyMissionTip",0))
		{
			theTip++;
			if(theTip >= PublicHolder.Instance.WordsInNinja.sDailyTips.Length)
				theTip = 0;
			PlayerPrefs.SetInt("iDailyMissionTip",theTip);
		}

		STMissions.HintBadgeNum = PublicHolder.Instance.GlobalData.GetMissionNum();

		CSGlobalData.DailyUnit theData = PublicHolder.Instance.GlobalData.CurrentDailyMission;
        // With no mission loaded it returns before hiding STNoActivity and STWaitingNet, so those
        // labels keep their state.
        if (theData.MissionIndex <= 0)
        {
			return;
        }
        STNoActivity.renderer.enabled = false;
        STWaitingNet.renderer.enabled = false;

	
		// All of today's missions are done: completed banner shown, emergency item moved off to x
		// 400, waiting view and reward items collapsed.
		if (theData.HasCompleteMission)
		{
			STMissionCompleteNum.Text = PublicHolder.Instance.WordsInNinja.StrWordsInDailyMission[0];
			TrMissionItem.localScale = Vector3.one;
			TrMissionItem.localPosition = Vector3.zero;
			TrEmergencyItem.localPosition = new Vector3(400.0f, 0.0f, TrEmergencyItem.localPosition.z);
			TrMissionComplete.localScale = Vector3.one;
			TrMissionWaiting.localScale = Vector3.zero;
			TrRewardItems.localScale = Vector3.zero;
		}
		else
		{
			STMissionCompleteNum.Text = PublicHolder.Instance.WordsInNinja.StrWordsInDailyMission[1]
				+ theData.MissionIndex.ToString()
					+ "/"
					+ theData.MaxDailyNum.ToString() + ")";
			
			if(!theData.IsEmergency)
			{
				STNormalFameNum.Text = "+" + theData.FameOfMission.ToString();
				STNormalRewardNum.Text = "+" + theData.RewardNum.ToString();

				TrEmergencyItem.localPosition = new Vector3(400.0f, 0.0f, TrEmergencyItem.localPosition.z);
				TrMissionItem.localPosition = new Vector3(0.0f, 0.0f, TrMissionItem.localPosition.z);
				
				TrMissionItem.localScale = Vector3.one;
				TrMissionComplete.localScale = Vector3.zero;
				TrMissionWaiting.localScale = Vector3.one;
				
				STMissionDescribe.Text = theData.GetMissionDescribe();
				TrMissionProgress.GetComponent<CSProgress>().ShowProgress(theData.CurrentAmount, theData.Target,false,0.0f,true);
				
				TrNormalReward.localScale = Vector3.one;
				TrEmergencyReward.localScale = Vector3.zero;
				TrNormalBox.localScale = Vector3.one;
				
				
				// The old reward picture is destroyed before a new one is made, so redraws don't
				// stack copies.
				if (theReward != null)
				{
					Destroy(theReward);
				}
				theReward = Instantiate(ObjReward)as GameObject;
				
				// Show the animation according to mission
				if(theData.MissionIndex <= 4)
				{
					theReward.GetComponent<CSReuseablePicture>().DoAnim(1);
				}
				else
				{
					theReward.GetComponent<CSReuseablePicture>().DoAnim(108);
				}
				
				theReward.transform.parent = TrNormalBox;
				// Halves whatever scale the prefab copy has after it is parented to TrNormalBox.
				theReward.transform.localScale = theReward.transform.localScale * 0.5f ;
				theReward.transform.localPosition = new Vector3(-15f,-8.0f,-1.0f);
				
				// The claim button and highlight appear only in the menu layout, never after a
				// game.
				if (theData.State == DMState.NormalReward && !isShowInGameOver)
				{
					STMissionState.Text = StrMission[1];
					STAcceptReward.renderer.enabled = true;
					TrNormalReward.animation.Play();
					TrNormalReward.renderer.material.shader = Shader.Find("Transparent/Vertex Colored");
					TrNoramlBtn.localScale = Vector3.one;
				}
				else
				{
					STMissionState.Text = StrMission[0];
					TrNormalReward.renderer.material.shader = NotColor;
					TrNoramlBtn.localScale = Vector3.zero;
					STAcceptReward.renderer.enabled = false;
				}
			}
			else
			{
				STEmFameNum.Text = "+" + theData.FameOfMission.ToString();
				STEmRewardNum.Text = "+" + theData.RewardNum.ToString();
				STAcceptReward.renderer.enabled = false;
				
				UpdateEmergencyReward();
				
				TrMissionItem.localScale = Vector3.zero;
				TrEmergencyItem.localScale = Vector3.one;
				
				TrNormalBox.localScale = Vector3.zero;
				TrNormalReward.localScale = Vector3.zero;
				
				
				if (theReward != null)
				{
					Destroy(theReward);
				}

				theReward = Instantiate(ObjReward)as GameObject;
				switch(theData.RewardType)
				{
				case 0:
					theReward.GetComponent<CSReuseablePicture>().DoAnim(2);
					break;
				case 1:
					theReward.GetComponent<CSReuseablePicture>().DoAnim(106);
					break;
				case 2:
					theReward.GetComponent<CSReuseablePicture>().DoAnim(201);
					break;
				default:
					theReward.GetComponent<CSReuseablePicture>().DoAnim(1);
					break;
				}
				
				theReward.transform.parent = TrEmergencyReward;
				theReward.transform.localPosition = new Vector3(0f,0f,0f);
				theReward.transform.localScale = theReward.transform.localScale * 0.7f ;
				
				TrEmergencyItem.localPosition = new Vector3(0.0f, 0.0f, TrEmergencyItem.localPosition.z);
				STEmergencyDescribe.Text = theData.GetMissionDescribe();
				STEmergencyTimeLeft.Text = theData.GetTimeLeft();
				
				// When the emergency reward can be claimed in the menu, the background is dimmed
				// and the item slides to TrEmergencyRewardPoint over 0.5 s; iTween then calls
				// EnlargeEmergencyRewardBtn on this object.
				if (theData.State == DMState.NormalReward && !isShowInGameOver)
				{
					Trblack.gameObject.SetActive(true);
					iTween.MoveTo(TrEmergencyItem.gameObject, iTween.Hash("position", TrEmergencyRewardPoint.localPosition, "time", 0.5f,"islocal",true, "oncomplete", "EnlargeEmergencyRewardBtn", "oncompletetarget",this.gameObject));
				}
				
			}
		} 
	}
	
	/// <summary>
	/// Applies the claimable visuals without a full redraw and does nothing unless State is
	/// NormalReward. Unlike UpdateDailyMission, it does not check isShowInGameOver.
	/// </summary>
	public void OnNormalReward()
	{
		CSGlobalData.DailyUnit theData = PublicHolder.Instance.GlobalData.CurrentDailyMission;

		if (theData.State == DMState.NormalReward)
		{
			if(!theData.IsEmergency)
			{
				STMissionState.Text = StrMission[1];
				STAcceptReward.renderer.enabled = true;
				TrNormalReward.animation.Play();
				TrNormalReward.renderer.material.shader = Shader.Find("Transparent/Vertex Colored");
				TrNoramlBtn.localScale = Vector3.one;
			}
			else
			{
				Trblack.gameObject.SetActive(true);
				iTween.MoveTo(TrEmergencyItem.gameObject, iTween.Hash("position", TrEmergencyRewardPoint.localPosition, "time", 0.5f,"islocal",true, "oncomplete", "EnlargeEmergencyRewardBtn", "oncompletetarget",this.gameObject));
			}
		}
	}

    /// <summary>
    /// After a redraw it forces the emergency reward group visible and the normal reward hidden,
    /// whichever branch the redraw took.
    /// </summary>
    private void EmergencyMissionComeIn()
    {
        UpdateDailyMission();
        UpdateEmergencyReward();
    }

    private void UpdateEmergencyReward()
    {
        TrRewardItems.localScale = Vector3.one;
        TrEmergencyReward.localScale = Vector3.one;
        TrNormalReward.localScale = Vector3.zero;
    }

    /// <summary>
    /// Redraws, then slides the mission item in from x -300 to 0 over 0.3 s.
    /// </summary>
    private void NewDailyMissionComeIn()
    {
        UpdateDailyMission();
        TrMissionItem.localPosition = new Vector3(-300.0f, TrMissionItem.localPosition.y, TrMissionItem.localPosition.z);
        iTween.MoveTo(TrMissionItem.gameObject, iTween.Hash("x", 0, "time", 0.3f,"islocal",true));
    }

	private void ClickCloseDailyMission()
	{
        if (CSBtnManager.singleBtnManager.isBtnNotWork)
            return;
        CSBtnManager.singleBtnManager.ClickCloseDailyMission();
	}

	/// <summary>
	/// iTween completion callback. Both parts collapse to zero, then spring to full size, the
	/// banner first and the button 0.5 s later.
	/// </summary>
	private void EnlargeEmergencyRewardBtn()
	{

        isMissionReward = true;
        TrEmergencyRewardBtn.localScale = Vector3.zero;
        TrMisstionComplete.localScale = Vector3.zero;

        iTween.ScaleTo(TrMisstionComplete.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.spring));
        iTween.ScaleTo(TrEmergencyRewardBtn.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.spring));
	}

	/// <summary>
	/// Starts a claim for the current mission, normal or emergency, through the same
	/// heartbeat-then-reconnect pattern as CheckIfNewDailyMission. The reply handler chooses the
	/// branch by IsEmergency.
	/// </summary>
	private void ClickNormalReward()
	{
        if (CSBtnManager.singleBtnManager.isBtnNotWork)
            return;
		CSBtnManager.singleBtnManager.DisableBtn(5f);
		if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
		{
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickGetEmergencyReward;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnClickGetEmergencyReward;
		    CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.EnableServer(false);
		}
		else
		{
			OnClickGetEmergencyReward(true);
		}
		
	}

	/// <summary>
	/// On success, subscribes the reward reply handler once and sends TakeEverydayTaskReward; on
	/// failure nothing more is sent.
	/// </summary>
	private void OnClickGetEmergencyReward(bool isSuccess)
	{
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickGetEmergencyReward;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		if(isSuccess)
		{
			PublicHolder.Instance.NetworkCallback.Callback_TakeEverydayTaskReward_Event -= OnTakeEverydayTaskReward;
            PublicHolder.Instance.NetworkCallback.Callback_TakeEverydayTaskReward_Event += OnTakeEverydayTaskReward;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.client.TakeEverydayTaskReward(
				PublicHolder.Instance.GlobalData.myId,
				true
				);
		}
	}

    /// <summary>
    /// Removes all four network handlers so the NetworkCallback events hold no reference to this
    /// destroyed component, then calls ClickTimeLimitGift on CSNinja.
    /// </summary>
    private void OnDestroy()
    {
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnCheckIfNewDailyMission;
		PublicHolder.Instance.NetworkCallback.Callback_GetEverydayTaskInfo_Event -= OnGetEverydayTaskInfo;

        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickGetEmergencyReward; ;
        PublicHolder.Instance.NetworkCallback.Callback_TakeEverydayTaskReward_Event -= OnTakeEverydayTaskReward;

        CSNinja.singleNinja.ClickTimeLimitGift();
    }

    /// <summary>
    /// Reply layout in row 0: column 0 result code, 1 and 2 title and fame, 3 and 4 bank (passed as
    /// 4 then 3), 5, 6 and 18 treasures, 7 to 17 the next mission. Result 0 therefore relies on at
    /// least 19 columns.
    /// </summary>
    private void OnTakeEverydayTaskReward(bool isSuccess , DataFormat.Table tab)
    {
		CSBtnManager.singleBtnManager.isBtnNotWork = false;
        PublicHolder.Instance.NetworkCallback.Callback_TakeEverydayTaskReward_Event -= OnTakeEverydayTaskReward;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess && tab != null && tab.Value.Count > 0)
        {
            // Get Result
            int iResult = 0;

            // A result that won't parse becomes -5, which lands in the default message.
            if (!int.TryParse(tab.Value[0][0], out iResult))
                iResult = -5;

            switch (iResult)
            {
                case 0:
                    // Get the reward

                    if(PublicHolder.Instance.GlobalData.Title.ResetTitleAndFame(
                        tab.Value[0][1],
                        tab.Value[0][2]
                        ))
                        isLevelUp = true;

                    PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][4], tab.Value[0][3],true);

                    
					PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Feather, tab.Value[0][5]);
					PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Hammer_Iron, tab.Value[0][6]);
					PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Key_Silver, tab.Value[0][18]);

                    // Normal claim: the treasure popup is shown, and the level-up and redraw wait
                    // for ClickCloseNormalTreasure. Emergency claim: both happen here.
                    if(!PublicHolder.Instance.GlobalData.CurrentDailyMission.IsEmergency)
                    {
						if(isShowInGameOver)
						{
							TrNormalTreasure.localPosition = new Vector3(-90.0f,30.0f,-10.0f);
						}

                        STMissionState.Text = StrMission[0];
                        TrNormalReward.renderer.material.shader = NotColor;
                        TrNormalReward.animation.Stop();
                        TrNoramlBtn.localScale = Vector3.zero;
                        STAcceptReward.renderer.enabled = false;

                        TrNormalTreasure.gameObject.SetActive(true);
						if(PublicHolder.Instance.GlobalData.CurrentDailyMission.MissionIndex <= 4)
						{
							PSTreasure.DoAnim(1);
						}
						else
						{
							PSTreasure.DoAnim(108);
						}

						// Copies the shown amounts into the popup before the mission data is
						// replaced with the next mission's.
						STFameInGet.Text = STNormalFameNum.text;
						STRewardInGet.Text = STNormalRewardNum.text;

						// Update Mission
						PublicHolder.Instance.GlobalData.CurrentDailyMission.ResetMissionDataFromServer(
								tab.Value[0][7],
								tab.Value[0][8],
								tab.Value[0][9],
								tab.Value[0][10],
								tab.Value[0][11],
								tab.Value[0][12],
								tab.Value[0][13],
								tab.Value[0][14],
								tab.Value[0][15],
								tab.Value[0][16],
								tab.Value[0][17]
							);
                    }
                    else
                    {
						if(isLevelUp)
						{
							CSNinja.singleNinja.InitLevelUp();
							PublicHolder.Instance.GlobalData.isLevelUpRequireRankUpdate = true;
							isLevelUp = false;
						}

						// Update Mission
						PublicHolder.Instance.GlobalData.CurrentDailyMission.ResetMissionDataFromServer(
								tab.Value[0][7],
								tab.Value[0][8],
								tab.Value[0][9],
								tab.Value[0][10],
								tab.Value[0][11],
								tab.Value[0][12],
								tab.Value[0][13],
								tab.Value[0][14],
								tab.Value[0][15],
								tab.Value[0][16],
								tab.Value[0][17]
							);

						UpdateDailyMission();
                    }

                    break;
                // For -1, -2 and any other code, the reload flag is set so the next
                // ShowMissionAndActivity fetches fresh data, and a message shows for two seconds.
                case -1:
                    // Has Already Get This Reward
                    PublicHolder.Instance.GlobalData.isNeedLoadDailyMissionFromServer = true;
					CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInDailyMission[2],2.0f);
                    break;
                case -2:
                    // Complete
                    PublicHolder.Instance.GlobalData.isNeedLoadDailyMissionFromServer = true;
					CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInDailyMission[3],2.0f);
                    break;
                default :
                    PublicHolder.Instance.GlobalData.isNeedLoadDailyMissionFromServer = true;
					CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInDailyMission[4],2.0f);
                    break;
            }


        }

		// Whatever the result, the dimmer and the emergency button and banner are cleared.
		Trblack.gameObject.SetActive(false);
		TrEmergencyRewardBtn.localScale = Vector3.zero;
		TrMisstionComplete.localScale = Vector3.zero;
    }

	/// <summary>
	/// Closing the popup applies a deferred level-up, then redraws with the mission data stored at
	/// claim time.
	/// </summary>
	private void ClickCloseNormalTreasure()
	{
		if(isLevelUp)
		{
			CSNinja.singleNinja.InitLevelUp();
			PublicHolder.Instance.GlobalData.isLevelUpRequireRankUpdate = true;
			isLevelUp = false;
		}
        TrNormalTreasure.gameObject.SetActive(false);

		// Update Mission
		UpdateDailyMission();
	}

    /// <summary>
    /// Ignored while buttons are locked; ShowInMenu calls ShowEnableBtn(0) again.
    /// </summary>
    void ClickMission()
    {
        if (CSBtnManager.singleBtnManager.isBtnNotWork)
            return;
        ShowEnableBtn(0);
		
        ShowInMenu();
    }

    /// <summary>
    /// Also called from FinalShowMissionAndActivity, where the lock was just cleared, so the lock
    /// check passes.
    /// </summary>
    void ClickActivity()
    {
        if (CSBtnManager.singleBtnManager.isBtnNotWork)
            return;
        STWaitingNet.renderer.enabled = false;

        ShowEnableBtn(1);
        ShowActivityView();
    }

    /// <summary>
    /// Refreshes the activity badge and then redraws the activity view.
    /// </summary>
    public void UpdateActivity()
    {
        STActivitys.HintBadgeNum = PublicHolder.Instance.GlobalData.GetActivityNum();
        ShowActivityView();
    }

	/// <summary>
	/// Same heartbeat pattern as CheckIfNewDailyMission, leading to a monthly card request.
	/// </summary>
	private void SyncMonthlyCardInfo()
	{
		if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
		{
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnSyncMonthlyCardInfo;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnSyncMonthlyCardInfo;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.EnableServer(false);
		}
		else
		{
			OnSyncMonthlyCardInfo(true);
		}
	}

	private void OnSyncMonthlyCardInfo(bool isSuccess)
	{
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnSyncMonthlyCardInfo;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		if(isSuccess)
		{
            PublicHolder.Instance.NetworkCallback.Callback_GetAssetCardInfo_Event -= OnGetAssetCardInfo;
            PublicHolder.Instance.NetworkCallback.Callback_GetAssetCardInfo_Event += OnGetAssetCardInfo;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.client.GetAssetCardInfo(PublicHolder.Instance.GlobalData.myId, true);
		}
	}

    /// <summary>
    /// Draws the activity list even on failure, using whatever monthly card data is already held.
    /// </summary>
    private void OnGetAssetCardInfo(bool isSuccess, DataFormat.Table tab)
    {
		PublicHolder.Instance.NetworkCallback.Callback_GetAssetCardInfo_Event -= OnGetAssetCardInfo;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		
		if (isSuccess && tab != null && tab.Value.Count > 0)
            PublicHolder.Instance.GlobalData.TheMonthlyCard.ResetMonthCard(tab.Value[0][0], tab.Value[0][1]);

        ShowActivityScroll();
    }

    /// <summary>
    /// Monthly card info is fetched first only when the card is not yet held and the gift box is
    /// enabled; otherwise the list is drawn at once.
    /// </summary>
    void ShowActivityView()
    {
		if(!PublicHolder.Instance.GlobalData.TheMonthlyCard.isGetMonthlyCard && PublicHolder.Instance.GlobalData.isShowGiftBox)
		{
			SyncMonthlyCardInfo();
		}
		else
			ShowActivityScroll();



    }

    /// <summary>
    /// Makes sure the activity list has a monthly card entry. It resets the first entry with
    /// IsMonthlyCard to fixed values, or creates one and appends it, so repeated calls don't add
    /// duplicates.
    /// </summary>
    void ShowActivityScroll()
    {
		// Check if there is any Monthly Card Activity
		CSGlobalData.ActivityUnit theMonthlyCard 
				= PublicHolder.Instance.GlobalData.ActSystem.ListOfActivity.Find(
					delegate(CSGlobalData.ActivityUnit obj)
					{
						return obj.IsMonthlyCard;
					}
					);
		bool isNeedAdd = false;
		if(theMonthlyCard == null)
		{
			theMonthlyCard = new CSGlobalData.ActivityUnit();
			isNeedAdd = true;
		}

		theMonthlyCard.ResetActivityUnit("0","0",string.Empty,string.Empty,"1",string.Empty,string.Empty,string.Empty,"3",string.Empty,string.Empty,true);

		if(isNeedAdd)
			PublicHolder.Instance.GlobalData.ActSystem.ListOfActivity.Add(theMonthlyCard);

        SLActivityList.SetDataSource(PublicHolder.Instance.GlobalData.ActSystem.ListOfActivity);
        SLActivityList.ForceUpdate();


		// Need it to force update another time;

        Invoke("ActivityListUpdate", 0.05f);

        // After the step above the list holds at least one entry, so this check hides
        // STNoActivity.
        if(PublicHolder.Instance.GlobalData.ActSystem.ListOfActivity.Count>0)
        {
            STNoActivity.renderer.enabled = false;
        }
        else
        {
            STNoActivity.renderer.enabled = true;
        }
    }

    /// <summary>
    /// Invoked by name 0.05 s after the first ForceUpdate to refresh the scroll list a second time.
    /// </summary>
    void ActivityListUpdate()
    {
        SLActivityList.ForceUpdate();
    }
}
