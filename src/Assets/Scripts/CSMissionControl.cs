/*
 * Runs a mission dispatch panel that shows a number of mission cards from the global mission list
 * and lets the player assign ninjas and dragons to them. ShowMission sets the card count and
 * scroll range, and each card is drawn by RefreshMissionOutLook. Update runs these steps in order:
 * an auto-scroll that brings a chosen slot to iShowY and then opens the selection board, finger
 * dragging with resistance past the limits, inertial coasting, a snap back into range, and a timer
 * refresh every 30 frames. Slot clicks store the chosen index in iCurSelectNinja or
 * iCurSelectDragon along with isShowDragon, and the board and the Choose handlers later read these
 * to write the role into the mission.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSMissionControl : MonoBehaviour 
{	
	//Adjust Pos Var
	public GameObject[] ObjMissions;
	/// <summary>
	/// Count of cards shown. It also bounds the timer loop in Update, so the mission list and
	/// STTimeLeft must hold at least this many entries.
	/// </summary>
	public int iMissionNum;
	public Transform TrMissionContainer;
	public bool isScrollMovable = false;
	/// <summary>
	/// World-space y that a selected slot is scrolled to before the selection board opens.
	/// </summary>
	public int iShowY = 40;
	/// <summary>
	/// Lowest allowed local y of TrMissionContainer. Below it the drag slows, coasting stops 30
	/// units past it, and the snap-back pushes the container up.
	/// </summary>
	public int iUpY = 80;
	/// <summary>
	/// Finger y at press time. It tells a flick (more than 30 pixels in total) apart from a tap.
	/// </summary>
	public float preMousePos;
	/// <summary>
	/// Finger y of the last frame. Each frame's drag moves by the change since this value.
	/// </summary>
	public float curMousePos;
	/// <summary>
	/// Drag factor: 0.4 inside the range, falling toward 0.1 past either limit.
	/// </summary>
	public float fRate;
	/// <summary>
	/// Highest allowed local y, set by ShowMission: 90 for two missions and 200 for three.
	/// </summary>
	public int iDownY;
	/// <summary>
	/// Release velocity in pixels per second, taken from the last frame's finger movement only.
	/// </summary>
	public float speed;
	public float flStopDis; //calculate through inertial speed
	/// <summary>
	/// isSpeedDown raises the container's local y and isSpeedUp lowers it.
	/// </summary>
	public bool isSpeedUp = false;
	public bool isSpeedDown = false;
	/// <summary>
	/// Snap-back flag. It is cleared on each new press so it doesn't fight the finger.
	/// </summary>
	public bool isAdjustPos = false;
	public bool isTouchArea;
	
	
	private Ray ray;
	public bool isShowPos = false;
	/// <summary>
	/// While true, presses start no drag. It is set when the board opens and during the card
	/// refresh slide.
	/// </summary>
	public bool isTouchNotUse = false;
	/// <summary>
	/// Selects whether the auto-scroll, the board and the pulse act on a ninja slot or a dragon
	/// slot.
	/// </summary>
	public bool isShowDragon = false;	
	
	//Mission Descprition
	
	public PackedSprite[] PSMisType;
	public SpriteText[] STMisTitle;
	public SpriteText[] STMisDes;
	public SpriteText[] STMisSuccessRate;
	public SpriteText[] STMisFameAdd;
	public SpriteText[] STMisTreasure;
	public SpriteText[] STTimeLeft;
	public SpriteText[] STCompleteCost;
	public Transform[] TrBtnComplete;
	public Transform[] TrBtnStart;
	
	//Show Mission Role
	public Transform[] TrSelectedItems;   //the ninja and dragon images that can be selected
	public Transform[] TrMisNinja;  //5 displayed in mission dispatch
	public Transform[] TrMisWeapon;
	public Transform[] TrMisNinjaName;
	public Transform[] TrDragons; //5 famous dragon are available
	public Transform[] TrDragonNames;
	public Transform[] TrMisBtnBg;
	
	//Show Mission Selects
	public Transform TrSelectNinjaBoard;
	public Transform TrNinjaBorad;
	public Transform TrUsefulNinja;
	public Transform TrUsefulDragon;
	public Transform TrSTDragonHint;
	public Transform TrSTNinjaHint;
	public Transform TrTriAngle;  //this is a bar's icon
	public Transform TrBoardBg;  //the board that can display all can be used baibabibia chajiang
	public Transform TrRateHint;
	public Transform[] TrAllNinjas;  //7 ninjas
	public Transform[] TrAllDragons;
	public PackedSprite[] PSAllWeapon; //7 ninjas's weapon

	/// <summary>
	/// Flat ninja slot index, card * 3 + slot. For example, 7 means card 2, slot 1.
	/// </summary>
	public int iCurSelectNinja = 0;
	/// <summary>
	/// Card index whose single dragon slot is selected.
	/// </summary>
	public int iCurSelectDragon = 0; //the value that will be used in later role refresh functions
	/// <summary>
	/// Indexed by the mission's MissionID, not by card position.
	/// </summary>
	public string[] MissionTitle;
	public string[] MissionDes;
	public string[] MissionSuccess;
	public string[] MissionFail;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
        // Auto-scroll: each frame closes the gap to iShowY by five times its size per second of
        // adjusted time, so the motion slows as it nears. Within 5 units the board opens, new
        // drags are blocked and the auto-scroll ends.
        if (isShowPos)
        {
            if (!isShowDragon)
            {
                if (Mathf.Abs(TrMisNinja[iCurSelectNinja].position.y - iShowY) > 5) //allow the difference
                {
                    TrMissionContainer.localPosition += new Vector3(0f, (iShowY - TrMisNinja[iCurSelectNinja].position.y) * CSNinja.adjustDeltaTime * 5f, 0f);
                }
                else
                {
                    ShowSelectBoard();
                    isTouchNotUse = true;
                    isShowPos = false;
                }
            }
            else
            {
                if (Mathf.Abs(TrDragons[iCurSelectDragon].position.y - iShowY) > 5) //allow the difference
                {
                    TrMissionContainer.localPosition += new Vector3(0f, (iShowY - TrDragons[iCurSelectDragon].position.y) * CSNinja.adjustDeltaTime * 5f, 0f);
                }
                else
                {
                    ShowSelectBoard();
                    isTouchNotUse = true;
                    isShowPos = false;
                }
            }
        }
        if (isScrollMovable)
        {
            // A press only starts a drag when it lands on a collider tagged scrollArea.
            // isAdjustPos is cleared first, so any snap-back stops even when the press misses.
            if (Input.GetMouseButtonDown(0) && !isShowPos && !isTouchNotUse)
            {
                isAdjustPos = false;
                ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, Mathf.Infinity))
                {
                    if (hit.collider.tag == "scrollArea")
                    {
                        preMousePos = Input.mousePosition.y;
                        curMousePos = Input.mousePosition.y;
                        isTouchArea = true;
                    }
                }
            }
            if (Input.GetMouseButton(0) && isTouchArea == true)
            {
                //Get the correct move rate, when the tr get to a scope, the speed will slow down, and if the speed is too low, the speed 
                //will be replaced with 1
                if ((TrMissionContainer.localPosition.y > iDownY))
                {
                    if ((Mathf.Abs(TrMissionContainer.localPosition.y - iDownY) < 1))
                    {
                        fRate = 0.4f;
                    }
                    else
                    {
                        fRate = (1 / Mathf.Abs(TrMissionContainer.localPosition.y - iDownY)) * 0.4f; //here must be float number!!!!! because 1 is int number!!!                       
                        if (fRate < 0.1f)
                        {
                            fRate = 0.1f;
                        }
                    }
                }
                else if (TrMissionContainer.localPosition.y < iUpY)
                {
                    if ((Mathf.Abs(TrMissionContainer.localPosition.y - iUpY) < 1))
                    {
                        fRate = 0.4f;
                    }
                    else
                    {
                        fRate = (1 / Mathf.Abs(TrMissionContainer.localPosition.y - iUpY)) * 0.4f;
                        if (fRate < 0.1f)
                        {
                            fRate = 0.1f;
                        }
                    }
                }
                else
                {
                    fRate = 0.4f;
                }
                // Move by the change since last frame, then store this frame's y so the next frame
                // measures only new movement.
                float deltaPos = (Input.mousePosition.y - curMousePos) * fRate;
                curMousePos = Input.mousePosition.y;

                TrMissionContainer.localPosition += new Vector3(0, deltaPos, 0);
            }
            if (Input.GetMouseButtonUp(0) && isTouchArea == true)
            {
                isTouchArea = false;
                // On the release frame GetMouseButton is false, so curMousePos still holds the
                // previous frame's y and speed is that last step per second.
                speed = (Input.mousePosition.y - curMousePos) / CSNinja.adjustDeltaTime;
                isSpeedUp = false;
                isSpeedDown = false;
                // Only a total movement over 30 pixels since the press starts coasting. A positive
                // speed (finger moved up) raises y through isSpeedDown.
                if (Mathf.Abs((Input.mousePosition.y - preMousePos)) > 30)
                {
                    if (speed >= 0)
                    {
                        isSpeedDown = true;
                    }
                    else
                    {
                        isSpeedUp = true;
                    }
                }

                // Coast strength is a fifth of the speed, capped at 300: 1000 px/s gives 200, and
                // 2000 px/s gives 300.
                flStopDis = Mathf.Abs(speed) * 0.2f;
                if (flStopDis > 300f)
                {
                    flStopDis = 300f;
                }
            }
        }
        if (isSpeedUp == true)
        {
            // FloatUpdate eases flStopDis toward zero each frame. Once it falls to 20, or the
            // container passes 30 units beyond iUpY, coasting hands over to the snap-back.
            flStopDis = iTween.FloatUpdate(flStopDis, 0, 3);
            if (flStopDis > 20)
            {
                if (TrMissionContainer.localPosition.y > (iUpY - 30))
                {
                    TrMissionContainer.localPosition -= new Vector3(0f, flStopDis * CSNinja.adjustDeltaTime, 0f);
                }
                else
                {
                    isAdjustPos = true;
                    isSpeedUp = false;
                }
            }
            else
            {
                isAdjustPos = true;
                isSpeedUp = false;
            }
        }
        if (isSpeedDown == true)
        {
            // Mirror of the case above, moving up until 30 units past iDownY.
            flStopDis = iTween.FloatUpdate(flStopDis, 0, 3);
            if (flStopDis > 20)
            {
                if (TrMissionContainer.localPosition.y < (iDownY + 30))
                {
                    TrMissionContainer.localPosition += new Vector3(0f, flStopDis * CSNinja.adjustDeltaTime, 0f);
                }
                else
                {
                    isAdjustPos = true;
                    isSpeedDown = false;
                }
            }
            else
            {
                isAdjustPos = true;
                isSpeedDown = false;
            }
        }

        if (isAdjustPos == true)
        {
            // Snap-back speed is five times the remaining distance per second, so it eases in.
            // Each side clears the flag once the container reaches or crosses its limit.
            if (TrMissionContainer.localPosition.y < iUpY)
            {
                TrMissionContainer.localPosition += new Vector3(0f, Mathf.Abs(TrMissionContainer.localPosition.y - iUpY) * 5f * (CSNinja.adjustDeltaTime), 0f);
                if (TrMissionContainer.localPosition.y >= iUpY)
                {
                    isAdjustPos = false;
                }
            }
            if (TrMissionContainer.localPosition.y > iDownY)
            {
                TrMissionContainer.localPosition -= new Vector3(0f, Mathf.Abs(TrMissionContainer.localPosition.y - iDownY) * 5f * (CSNinja.adjustDeltaTime), 0f);
                if (TrMissionContainer.localPosition.y <= iDownY)
                {
                    isAdjustPos = false;
                }
            }
        }
        // Timer labels refresh every 30th frame rather than every frame.
        if ((Time.frameCount % 30) == 0)
        {
            for (int i = 0; i < iMissionNum; i++)
            {
                CSGlobalData.MissionInProgress mip = PublicHolder.Instance.GlobalData.Missions.AllMission[i];
                STTimeLeft[i].Text = mip.TimeLeft;
            }

        }
	}

    /// <summary>
    /// Sets the card count and scroll range. One card doesn't scroll, two allow local y from iUpY
    /// to 90, and three allow up to 200. Any other count disables scrolling but still sets
    /// iMissionNum, which AdjustMissionActive then uses.
    /// </summary>
    public void ShowMission(int iMission)
    {
        iMissionNum = iMission;
        switch (iMission)
        {
            case 1:
                isScrollMovable = false;
                break;
            case 2:
                isScrollMovable = true;
                iDownY = 90;
                break;
            case 3:
                isScrollMovable = true;
                iDownY = 200;
                break;
            default:
                isScrollMovable = false;
                break;
        }
        AdjustMissionActive();
    }

	/// <summary>
	/// Cards below iMissionNum are activated at full scale and redrawn; the rest are scaled to zero
	/// and deactivated.
	/// </summary>
	private void AdjustMissionActive() 
	{ 
		//input the mission number and adjust the display state of misssions
		for (int i = 0; i < ObjMissions.Length; i++)
		{
			if (i < iMissionNum)
			{
				ObjMissions[i].SetActive(true);
                ObjMissions[i].transform.localScale = Vector3.one;
                RefreshMissionOutLook(i);
			}
			else
			{
                ObjMissions[i].transform.localScale = Vector3.zero;
				ObjMissions[i].SetActive(false);
			}
		}
	}	
	
	/// <summary>
	/// Redraws card iTag from its mission. Ninja slots use the flat index iTag * 3 + i, so card 1's
	/// slots are 3, 4 and 5.
	/// </summary>
	private void RefreshMissionOutLook(int iTag)
	{
		//refresh mission out look
		CSGlobalData.MissionInProgress mip = PublicHolder.Instance.GlobalData.Missions.AllMission[iTag];
		int[] Ninja = mip.Ninjas;
		int[] Sword = mip.Swords;
		int iDragon = (int)mip.Dragon;
		
		for (int i = 0; i < 3; i++) 
		{
			// An id outside 0..NinjaKind-1 counts as an empty slot: the sprite and weapon are
			// hidden by zero scale and the name label is shown instead.
			if (Ninja[i] < 0 || Ninja[i] >= PublicHolder.Instance.GlobalData.NinjaKind)
			{
				TrMisNinja[iTag * 3 + i].localScale = Vector3.zero;
				TrMisNinjaName[iTag * 3 + i].renderer.enabled = true;
				TrMisWeapon[iTag * 3 + i].localScale = Vector3.zero;
			}
			else
			{
				TrMisNinja[iTag * 3 + i].localScale = Vector3.one;
				TrMisNinjaName[iTag * 3 + i].renderer.enabled = false;
				TrMisWeapon[iTag * 3 + i].localScale = Vector3.one; 
				// The ninja id and sword id are used directly as animation indices.
				TrMisNinja[iTag * 3 + i].GetComponent<PackedSprite>().DoAnim(Ninja[i]);
				TrMisWeapon[iTag * 3 + i].GetComponent<PackedSprite>().DoAnim(Sword[i]);
			}
		}
		
		// Dragon 0 or an out-of-range dragon counts as empty. Valid dragons start at 1, so dragon
		// 1 plays animation 0.
		if ((iDragon <= 0) || (iDragon >= PublicHolder.Instance.GlobalData.DragonKind))
		{
			TrDragons[iTag].localScale = Vector3.zero;
			TrDragonNames[iTag].renderer.enabled = true;
		}
		else
		{
			TrDragons[iTag].localScale = Vector3.one;
			TrDragonNames[iTag].renderer.enabled = false;
			TrDragons[iTag].GetComponent<PackedSprite>().DoAnim(iDragon - 1);
		}
		
		// Only NotBegin and WaitToFinish change the buttons; any other status leaves them as they
		// were.
		if (mip.Status == MissionStatus.NotBegin)//missionbegin
		{
			TrBtnStart[iTag].localScale = Vector3.one;
			TrBtnComplete[iTag].localScale = Vector3.zero;
		}
		else if (mip.Status == MissionStatus.WaitToFinish)
		{
			TrBtnStart[iTag].localScale = Vector3.zero;
			TrBtnComplete[iTag].localScale = Vector3.one;
		}	
		
		STTimeLeft[iTag].Text = mip.TimeLeft;
		if (!PSMisType[iTag].gameObject.activeInHierarchy)
		{
			PSMisType[iTag].gameObject.SetActive(true);
		}
		PSMisType[iTag].DoAnim((int)(mip.Mission.Level));
		int iMissionID = (int)mip.Mission.MissionID;
		// MissionTitle and MissionDes must have an entry for every MissionID that can occur.
		STMisTitle[iTag].Text = MissionTitle[iMissionID];
		STMisDes[iTag].Text = MissionDes[iMissionID];
		STMisSuccessRate[iTag].Text = mip.SuccessRate.ToString();
		STMisFameAdd[iTag].Text = mip.Mission.BonusFame.ToString();
	}

	/// <summary>
	/// Starts mission 0 and redraws its card. The two handlers below do the same for missions 1 and
	/// 2.
	/// </summary>
	private void ClickStartMis1() //missionbegin
	{
		CSGlobalData.MissionInProgress mip = PublicHolder.Instance.GlobalData.Missions.AllMission[0];
		mip.BeginMission();
		RefreshMissionOutLook(0);
	}

	private void ClickStartMis2() //missionbegin
	{
		CSGlobalData.MissionInProgress mip = PublicHolder.Instance.GlobalData.Missions.AllMission[1];
		mip.BeginMission();
		RefreshMissionOutLook(1);
	}

	private void ClickStartMis3() //missionbegin
	{
		CSGlobalData.MissionInProgress mip = PublicHolder.Instance.GlobalData.Missions.AllMission[2];
		mip.BeginMission();
		RefreshMissionOutLook(2);
	}

	/// <summary>
	/// Starts a refresh of card 0: touches are blocked, the card slides out to x -400 in 0.2 s, and
	/// Mission1Refresh runs on completion.
	/// </summary>
	private void ClickRefreshMis1()
	{
		isTouchNotUse = true; //once click it, it would not be touched anyway. 
		iTween.MoveTo(ObjMissions[0].gameObject,
		iTween.Hash("x", -400, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.spring,
		"oncomplete", "Mission1Refresh", "oncompletetarget", gameObject));
	}

	/// <summary>
	/// Swaps mission 0 and redraws it while off screen, then jumps the card to x 400 and slides it
	/// back to 0. Touches return only when that slide ends.
	/// </summary>
	private void Mission1Refresh()
	{
		PublicHolder.Instance.GlobalData.Missions.SwitchMission(0);
		RefreshMissionOutLook(0);
		ObjMissions[0].transform.localPosition = new Vector3(400f, ObjMissions[0].transform.localPosition.y, ObjMissions[0].transform.localPosition.z);
		iTween.MoveTo(ObjMissions[0],
		iTween.Hash("x", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInBack,
		"oncomplete", "EnableTouchEvent", "oncompletetarget", gameObject));
	}

	private void EnableTouchEvent()
	{
		print("is touch evet is false");
		isTouchNotUse = false;
	}
	
	/// <summary>
	/// Sets the z of card ipos's selectable items to -50. BackwardSelectItem puts every item back
	/// to 0.
	/// </summary>
	private void ForwardSelectItem(int ipos)
	{
		TrSelectedItems[ipos].transform.localPosition = new Vector3(TrSelectedItems[ipos].transform.localPosition.x,
		TrSelectedItems[ipos].transform.localPosition.y, -50);
	}
	
	private void BackwardSelectItem()
	{
		for (int i = 0; i < TrSelectedItems.Length; i++)
		{
			TrSelectedItems[i].transform.localPosition = new Vector3(TrSelectedItems[i].transform.localPosition.x,
			TrSelectedItems[i].transform.localPosition.y, 0);
		}
	}

	/// <summary>
	/// In each ClickSelectNinja handler, the first digit of the suffix is the card and the second
	/// is the slot. The handler passes card digit - 1 and flat slot (card - 1) * 3 + (slot - 1);
	/// for example, ClickSelectNinja23 gives card 1, slot 5.
	/// </summary>
	private void ClickSelectNinja11()
	{
		isShowDragon = false;
		ForwardSelectItem(0);
		ShowBoard(0);
	}
	
	private void ClickSelectNinja12()
	{
		isShowDragon = false;
		ForwardSelectItem(0);
		ShowBoard(1);
	}
	
	private void ClickSelectNinja13()
	{
		isShowDragon = false;
		ForwardSelectItem(0);
		ShowBoard(2);
	}
	
		private void ClickSelectNinja21()
	{
		isShowDragon = false;
		ForwardSelectItem(1);
		ShowBoard(3);
	}
	
	private void ClickSelectNinja22()
	{
		isShowDragon = false;
		ForwardSelectItem(1);
		ShowBoard(4);
	}
	
	private void ClickSelectNinja23()
	{
		isShowDragon = false;
		ForwardSelectItem(1);
		ShowBoard(5);
	}
	
		private void ClickSelectNinja31()
	{
		isShowDragon = false;
		ForwardSelectItem(2);
		ShowBoard(6);
	}
	
	private void ClickSelectNinja32()
	{
		isShowDragon = false;
		ForwardSelectItem(2);
		ShowBoard(7);
	}
	
	private void ClickSelectNinja33()
	{
		isShowDragon = false;
		ForwardSelectItem(2);
		ShowBoard(8);
	}
	
	/// <summary>
	/// Dragon handlers pass the card index for both the item and the board, since each card has one
	/// dragon slot.
	/// </summary>
	private void ClickSelectDragon1()
	{
		isShowDragon = true;
		ForwardSelectItem(0);
		ShowBoard(0);
	}
	
	private void ClickSelectDragon2()
	{
		isShowDragon = true;
		ForwardSelectItem(1);
		ShowBoard(1);
	}
	
	private void ClickSelectDragon3()
	{
		isShowDragon = true;
		ForwardSelectItem(2);
		ShowBoard(2);
	}
	
	/// <summary>
	/// Stops the pulse on the parents of the currently selected ninja and dragon and rescales both
	/// to 1 over 0.05 s. ShowBoard calls this before changing the indices, so the old selection is
	/// the one that stops.
	/// </summary>
	private void StopBtnAnimation()
	{
        iTween.Stop(TrMisNinja[iCurSelectNinja].transform.parent.gameObject);
		iTween.ScaleTo(TrMisNinja[iCurSelectNinja].transform.parent.gameObject, 
		iTween.Hash("scale", Vector3.one, "time", 0.05f));
        iTween.Stop(TrDragons[iCurSelectDragon].transform.parent.gameObject);
		iTween.ScaleTo(TrDragons[iCurSelectDragon].transform.parent.gameObject, 
		iTween.Hash("scale", Vector3.one, "time", 0.05f));
	}
	
	/// <summary>
	/// Cancels a pending ScaleToSpecial start, stores the slot for the active kind, and sets
	/// isShowPos so that Update scrolls the slot into view and then calls ShowSelectBoard.
	/// </summary>
	private void ShowBoard(int ipos)
	{
		CancelInvoke("ScaleToSpecial");
		StopBtnAnimation();
		if (!isShowDragon) 
		{
			iCurSelectNinja = ipos;
		}
		else
		{
			iCurSelectDragon = ipos;
		}		
		isShowPos = true;
	}
	
	
	/// <summary>
	/// Opens the board over the selected slot. The triangle takes the slot's x, and the slot is
	/// emptied in the mission (DelRole, or SetDragon Nothing) before choosing. Then the card is
	/// redrawn, the candidates are listed, and the slot starts pulsing after 0.2 s.
	/// </summary>
	private void ShowSelectBoard()
	{
		TrSelectNinjaBoard.localScale = Vector3.one;
		if (!isShowDragon)
		{
			TrTriAngle.position = new Vector3 (TrMisNinja[iCurSelectNinja].position.x, TrTriAngle.position.y, TrTriAngle.position.z);
			int iMissionPos = iCurSelectNinja / 3;
			CSGlobalData.MissionInProgress mip = PublicHolder.Instance.GlobalData.Missions.AllMission[iMissionPos];
			mip.DelRole(iCurSelectNinja % 3);
			RefreshMissionOutLook((int)iMissionPos);
			ShowUsefulNinja();
			Invoke("ScaleToSpecial", 0.2f);
		}
		else
		{
			TrTriAngle.position = new Vector3 (TrDragons[iCurSelectDragon].position.x, TrTriAngle.position.y, TrTriAngle.position.z);
			CSGlobalData.MissionInProgress mip = PublicHolder.Instance.GlobalData.Missions.AllMission[iCurSelectDragon];
			mip.SetDragon(DragonName.Nothing);
			RefreshMissionOutLook(iCurSelectDragon);
			ShowUsefulDragon();
			Invoke("DragonScaleToSpecial", 0.2f);
		}
		
	}
	
	
	/// <summary>
	/// DragonScaleToNormal and DragonScaleToSpecial call each other on completion, pulsing the
	/// dragon slot between scale 1 and 1.1. Each half waits 0.2 s then takes 0.5 s, and the loop
	/// runs until iTween.Stop in StopBtnAnimation.
	/// </summary>
	private void DragonScaleToNormal()
	{
		iTween.ScaleTo(TrDragons[iCurSelectDragon].transform.parent.gameObject, 
		iTween.Hash("scale", Vector3.one, "time", 0.5f, "delay", 0.2f, 
		"oncomplete", "DragonScaleToSpecial", "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));
	}
	
	private void DragonScaleToSpecial()
	{
		iTween.ScaleTo(TrDragons[iCurSelectDragon].transform.parent.gameObject, 
		iTween.Hash("scale", Vector3.one * 1.1f, "time", 0.5f, "delay", 0.2f, 
		"oncomplete", "DragonScaleToNormal", "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));
	}
	
	/// <summary>
	/// The same ping-pong for the selected ninja slot.
	/// </summary>
	private void ScaleToNormal()
	{
		iTween.ScaleTo(TrMisNinja[iCurSelectNinja].transform.parent.gameObject, 
		iTween.Hash("scale", Vector3.one, "time", 0.5f, "delay", 0.2f, 
		"oncomplete", "ScaleToSpecial", "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));
	}
	
	private void ScaleToSpecial()
	{
		iTween.ScaleTo(TrMisNinja[iCurSelectNinja].transform.parent.gameObject, 
		iTween.Hash("scale", Vector3.one * 1.1f, "time", 0.5f, "delay", 0.2f, 
		"oncomplete", "ScaleToNormal", "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));
	}
	
	/// <summary>
	/// Lists those of the 7 ninja kinds that are in NinjaAvail and not locked. HandleNinja must run
	/// first, since IsLocked and SwordName are read from the handler afterwards.
	/// </summary>
	private void ShowUsefulNinja()
	{
		TrUsefulNinja.localScale = Vector3.one;
		TrUsefulDragon.localScale = Vector3.zero;
		TrSTNinjaHint.renderer.enabled = true;
		TrSTDragonHint.renderer.enabled = false;
		List<NinjaName > lsInTime = PublicHolder.Instance.GlobalData.NinjaAvail;
		int iCount = 0;
		for (int i = 0; i < 7; i++)
		{
			PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja((NinjaName)i);
			if ((lsInTime.Contains((NinjaName)i)) && !PublicHolder.Instance.GlobalData.ninjaHandler.IsLocked)
			{
				TrAllNinjas[i].localScale = Vector3.one;
				// Shown ninjas are packed at x = 0, 50, 100 and so on. The container is then
				// shifted by (count - 1) * -25 to centre them, so three ninjas end up at -50, 0
				// and 50.
				TrAllNinjas[i].transform.localPosition = new Vector3(iCount * 50, TrAllNinjas[i].transform.localPosition.y, 
				TrAllNinjas[i].transform.localPosition.z);
				PSAllWeapon[i].DoAnim((int)PublicHolder.Instance.GlobalData.ninjaHandler.SwordName);
				iCount = iCount + 1;
			}
			else
			{
				TrAllNinjas[i].localScale = Vector3.zero;
			}
		}
		TrUsefulNinja.transform.localPosition = new Vector3((iCount - 1) * -25, TrUsefulNinja.transform.localPosition.y, 
			TrUsefulNinja.transform.localPosition.z);
	}
	
	/// <summary>
	/// Same as ShowUsefulNinja but for 6 dragons, whose names are i + 1, so value 0 is never
	/// listed. No weapon is drawn.
	/// </summary>
	private void ShowUsefulDragon()
	{
		TrUsefulNinja.localScale = Vector3.zero;
		TrUsefulDragon.localScale = Vector3.one;
		TrSTNinjaHint.renderer.enabled = false;
		TrSTDragonHint.renderer.enabled = true;
		List<DragonName > lsInTime = PublicHolder.Instance.GlobalData.DragonAvail;
		int iCount = 0;
		for (int i = 0; i < 6; i++)
		{
			PublicHolder.Instance.GlobalData.dragonHandler.HandleDragon((DragonName)(i + 1));
			if ((lsInTime.Contains((DragonName)(i + 1))) && !PublicHolder.Instance.GlobalData.dragonHandler.IsLocked)
			{
				TrAllDragons[i].localScale = Vector3.one;
				TrAllDragons[i].transform.localPosition = new Vector3(iCount * 50, TrAllDragons[i].transform.localPosition.y, 
				TrAllDragons[i].transform.localPosition.z);
				iCount = iCount + 1;
			}
			else
			{
				TrAllDragons[i].localScale = Vector3.zero;
			}
		}
		TrUsefulDragon.transform.localPosition = new Vector3((iCount - 1) * -25, TrUsefulDragon.transform.localPosition.y, 
			TrUsefulDragon.transform.localPosition.z);
	}

	/// <summary>
	/// Places the board upright, with the triangle and rate hint at fixed local heights.
	/// AdjustBoardTo180 instead rotates the board and triangle 180 degrees about x and moves them
	/// to the other heights.
	/// </summary>
	private void AdjustBoradTo0()
	{
		TrBoardBg.transform.localPosition = new Vector3 (TrBoardBg.transform.localPosition.x, 7, TrBoardBg.transform.localPosition.z);
		TrTriAngle.transform.localPosition = new Vector3 (TrTriAngle.transform.localPosition.x, 38, TrTriAngle.transform.localPosition.z);
		TrRateHint.transform.localPosition = new Vector3 (TrRateHint.transform.localPosition.x, 41, TrRateHint.transform.localPosition.z);
		TrBoardBg.transform.localEulerAngles = Vector3.zero;
		TrTriAngle.transform.localEulerAngles = Vector3.zero;
	}
	
	private void AdjustBoardTo180()
	{
		TrBoardBg.transform.localPosition = new Vector3 (TrBoardBg.transform.localPosition.x, 1, TrBoardBg.transform.localPosition.z);
		TrTriAngle.transform.localPosition = new Vector3 (TrTriAngle.transform.localPosition.x, -30, TrTriAngle.transform.localPosition.z);
		TrRateHint.transform.localPosition = new Vector3 (TrRateHint.transform.localPosition.x, -25, TrRateHint.transform.localPosition.z);
		TrBoardBg.transform.localEulerAngles = new Vector3 (180, 0, 0);
		TrTriAngle.transform.localEulerAngles = new Vector3 (180, 0, 0);
	}
	
	/// <summary>
	/// Closes the board: the snap-back is re-armed, touches are allowed, the pulse stops, the items
	/// go back to z 0 and the board is scaled to zero.
	/// </summary>
	private void ClickCloseSelectNinja()
	{
		isAdjustPos = true;
		isTouchNotUse = false;
		StopBtnAnimation();
		BackwardSelectItem();
		TrSelectNinjaBoard.localScale = Vector3.zero;
	}
	
	/// <summary>
	/// Each ChooseNinja handler passes ninja kind N - 1, where N is its number. Each ChooseDragon
	/// handler below also passes N - 1, which RefreshDragon turns into dragon N.
	/// </summary>
	private void ChooseNinja1()
	{
		RefreshNinja(0);
	}
	
	private void ChooseNinja2()
	{
		RefreshNinja(1);
	}
	
	private void ChooseNinja3()
	{
		RefreshNinja(2);
	}
	
	private void ChooseNinja4()
	{
		RefreshNinja(3);
	}
	
	private void ChooseNinja5()
	{
		RefreshNinja(4);
	}
		
	private void ChooseNinja6()
	{
		RefreshNinja(5);
	}
	
	private void ChooseNinja7()
	{
		RefreshNinja(6);
	}
	
	private void ChooseDragon1()
	{
		RefreshDragon(0);
	}
	
	private void ChooseDragon2()
	{
		RefreshDragon(1);
	}
	
	private void ChooseDragon3()
	{
		RefreshDragon(2);
	}
	
	private void ChooseDragon4()
	{
		RefreshDragon(3);
	}
	
	private void ChooseDragon5()
	{
		RefreshDragon(4);
	}
		
	private void ChooseDragon6()
	{
		RefreshDragon(5);
	}
	
	/// <summary>
	/// Writes the chosen dragon into the selected card's mission, then redraws the card and the
	/// dragon list.
	/// </summary>
	private void RefreshDragon(int iPos)
	{
		CSGlobalData.MissionInProgress mip = PublicHolder.Instance.GlobalData.Missions.AllMission[iCurSelectDragon];
		mip.SetDragon((DragonName)(iPos + 1));
		RefreshMissionOutLook(iCurSelectDragon); //refresh image once have selected
		ShowUsefulDragon();
	}
	
	/// <summary>
	/// HandleNinja comes before SetRole so that SwordName is the chosen ninja's sword. The role
	/// goes into slot iCurSelectNinja % 3 of card iCurSelectNinja / 3.
	/// </summary>
	private void RefreshNinja(int iPos)
	{
		int iMissionPos = iCurSelectNinja / 3;
		CSGlobalData.MissionInProgress mip = PublicHolder.Instance.GlobalData.Missions.AllMission[iMissionPos];
		PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja((NinjaName)iPos);
		mip.SetRole(iCurSelectNinja % 3, iPos, (int)PublicHolder.Instance.GlobalData.ninjaHandler.SwordName);
		RefreshMissionOutLook(iMissionPos); //refresh image once have selected
		ShowUsefulNinja();
	}

}
