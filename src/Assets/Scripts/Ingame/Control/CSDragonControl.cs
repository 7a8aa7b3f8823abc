/*
 * Runs the dragon selection panel: a horizontally scrolled carousel of dragon items, a detail view
 * for the focused dragon, and server round trips to unlock, level up, select and feed dragons.
 * Update turns mouse input into dragging the item container, then a decaying fling, then a snap
 * that centres one item on TrShowPos; CheckListPos scales, tilts and lifts items by their distance
 * from that point and keeps the container between ILeftValue and IRightValue. ShowDragon points
 * the shared global dragonHandler at one dragon and refreshes labels, lock widgets, feed state and
 * the 3D model borrowed from CSNinja. Each server action checks HeartBeat first, otherwise
 * subscribes to NetStatusChangedEvent and calls EnableServer(false), then subscribes to a result
 * event, shows the wait circle and sends the request. Each result handler unsubscribes, hides the
 * wait circle and reads row 0 of the returned Table. dragonHandler is re-pointed by many methods,
 * so code that reads it must call HandleDragon first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DataFormat;
using MobileClient;
using ClientProvider;

public class CSDragonControl : MonoBehaviour
{

#region General Logic
	
	/// <summary>
	/// Gates all input and feed countdown work in Update; ShowSelf sets it when the panel is
	/// enabled.
	/// </summary>
	public bool isShowingSelf;
	private Ray ray;
	/// <summary>
	/// Indexed by zero-based dragon index; ShowSelf copies the entries named by ListIntItems into
	/// ListSelectItems.
	/// </summary>
	public GameObject[] ObjItems;
	/// <summary>
	/// Parallel to ListIntItems: ListSelectItems[k] is ObjItems[ListIntItems[k]], and iListPos
	/// indexes both lists.
	/// </summary>
	public List<GameObject> ListSelectItems;
	public List<int> ListIntItems;
	public Transform TrShowPos;
	/// <summary>
	/// Horizontal world distance from TrShowPos inside which an item grows; CheckListPos and
	/// ShowSelf divide by it, so it must not be zero.
	/// </summary>
	public int intShowDis;
	/// <summary>
	/// Height an item is raised at the very centre; it falls off linearly to zero at intShowDis.
	/// </summary>
	public int intYoffset;
	public Transform TrItemsContainer;
	/// <summary>
	/// Drag bookkeeping: preMousePos is the x at press, used for the 30-pixel fling threshold, and
	/// curMousePos is the x of the last held frame, used for per-frame deltas and release speed.
	/// </summary>
	public Vector3 preContainerPos;
	public float preMousePos;
	public float curMousePos;
	private bool isTouchArea;
	
	/// <summary>
	/// Horizontal mouse speed in pixels per second at release; only its sign and size feed
	/// flStopDis.
	/// </summary>
	public float speed;
	/// <summary>
	/// Remaining fling speed in container units per second, started at half of |speed| and capped
	/// at 600, then eased toward zero; the fling ends when it drops to 80 or less.
	/// </summary>
	public float flStopDis;
	/// <summary>
	/// Fling flags: isSpeedDown moves the container toward +x, isSpeedUp toward -x. A press, a
	/// hold, or hitting the matching clamp edge clears them.
	/// </summary>
	public bool isSpeedDown;
	public bool isSpeedUp;
	/// <summary>
	/// Clamp range for the container's local x. ShowSelf sets ILeftValue to IRightValue minus 70
	/// per item, for example 0 - 70 * 5 = -350 for five items.
	/// </summary>
	public int ILeftValue;
	public int IRightValue;
	public int IitemSpace;
	/// <summary>
	/// Snap phase: while true, Update moves the container until item iListPos is within 5 units of
	/// TrShowPos.
	/// </summary>
	public bool isTreasureMove;
	public int iListPos;
	public int iPrePos;
	/// <summary>
	/// Multiplier on the snap speed; the per-frame step is the item's distance to TrShowPos times
	/// deltaTime times factor.
	/// </summary>
	public int factor;
	/// <summary>
	/// Extra scale at the exact centre: an item on TrShowPos gets scale 1 + flEnlargeFactor, and
	/// CheckDragonPos and ClickChooseDragon treat half of that extra as "focused".
	/// </summary>
	public float flEnlargeFactor;
	
	private bool isCharacterMove;
	
	private void Awake()
	{
		// Loads the two tables read later by Do_UpdateData and ClickBeastLevelUp; a missing table
		// is only logged here.
		TableManager manager = SystemEnv.GetInstance().GetManager<TableManager>();
		
		if (manager == null)
		{
			PublicHolder.Instance.GlobalData.Logger("tableMgr == null", true);
		}
		
		this.dragonAddTable = manager.GetTable<DragonAdditionTable>();
		if (this.dragonAddTable == null)
		{
			PublicHolder.Instance.GlobalData.Logger("DragonAdditionTable == null", true);
		}
		
		this.dragonUsedTable = manager.GetTable<DragonUsedTable>();
		if (this.dragonUsedTable == null)
		{
			PublicHolder.Instance.GlobalData.Logger("DragonUsedTable == null", true);
		}
	}
	
	public Vector3 vPosOnCamera;
	
	private void Update()
	{
	
		// All scrolling and countdown work runs only in game state 0 while the panel is shown.
		if (PublicHolder.Instance.GlobalData.theGameState == 0
			&& isShowingSelf)
		{
			if (isFindingTreasure)
			{
				if (this.CurrentDraon != null)
				{
					// The countdown label is refreshed every 30th frame. When GetTimeLeft gives
					// null or empty, ShowFeedState runs again so the panel can switch to the
					// dragon's current feed state, which may clear isFindingTreasure.
					if (Time.frameCount % 30 == 0)
					{
						string timeLeft = this.CurrentDraon.GetTimeLeft();
						if (string.IsNullOrEmpty(timeLeft))
						{
							this.ShowFeedState();
						}
						else
						{
							this.STTimeLeft.Text = timeLeft;
						}
					}
				}
				else
				{
					// With no current dragon there is nothing to count down, so the countdown
					// stops.
					this.isFindingTreasure = false;
				}
			}
		
			// A press starts a drag only if the ray from the main camera hits a collider tagged
			// "scrollArea". Any fling or snap in progress is cancelled, and the container and
			// mouse positions are recorded.
			if (Input.GetMouseButtonDown(0))
			{
				ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, float.PositiveInfinity) && hit.collider.tag == "scrollArea")
				{
					isSpeedUp = false;
					isSpeedDown = false;
					isTreasureMove = false;
					
					preContainerPos = TrItemsContainer.transform.localPosition;
					preMousePos = Input.mousePosition.x;
					curMousePos = Input.mousePosition.x;
					isTouchArea = true;
				}
			}
			
			// While the button is held, the fling flags are cleared every frame. If the press
			// began on the scroll area, the container follows 0.4 of the mouse movement since the
			// last frame: a 50-pixel move shifts it 20 units. It is then clamped to the bounds.
			if (Input.GetMouseButton(0))
			{
				isSpeedUp = false;
				isSpeedDown = false;
				if (isTouchArea)
				{
					// Items are reshaped from the position before this frame's move; the new
					// position is picked up on the next call.
					CheckListPos();
					
					float dis = (Input.mousePosition.x - curMousePos) * 0.4f;
					curMousePos = Input.mousePosition.x;
					TrItemsContainer.transform.localPosition = TrItemsContainer.transform.localPosition + new Vector3(dis, 0, 0);

					if (TrItemsContainer.localPosition.x > IRightValue)
					{
						TrItemsContainer.localPosition = new Vector3(IRightValue, TrItemsContainer.localPosition.y, TrItemsContainer.localPosition.z);
					}
					if (TrItemsContainer.localPosition.x < ILeftValue)
					{
						TrItemsContainer.localPosition = new Vector3(ILeftValue, TrItemsContainer.localPosition.y, TrItemsContainer.localPosition.z);
					}
				}
			}
			
			if (Input.GetMouseButtonUp(0))
			{
				// iPrePos keeps the focused index at release, whether or not a drag was in
				// progress.
				iPrePos = iListPos;
				if (isTouchArea)
				{	
					// Speed comes from the movement since the last held frame. For example, 10
					// pixels over a 0.02 s frame gives 500 px/s, so flStopDis becomes 250. A fling
					// starts only if the whole drag since the press exceeded 30 pixels; otherwise
					// both flags stay false and only the delayed CheckDragonPos acts.
					speed = (Input.mousePosition.x - curMousePos) / Time.deltaTime;
					isSpeedUp = false;
					isSpeedDown = false;
					if (Mathf.Abs(Input.mousePosition.x - preMousePos) > 30.0f)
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
					
					// Capped so a hard flick cannot start faster than 600 units per second.
					flStopDis = Mathf.Abs(speed) * 0.5f;
					if (flStopDis > 600)
					{
						flStopDis = 600;
					}
					
					isTouchArea = false;
					// CheckDragonPos re-polls every 0.1 s until the fling and snap are finished,
					// and only then picks and shows a dragon.
					Invoke("CheckDragonPos",0.1f);
				}
			}
			
			// Leftward fling. While flStopDis is above 80, the container moves left by flStopDis *
			// deltaTime. Once it slows below that, the last item with scale above 1 is chosen as
			// the snap target, searching from the last index down to index 1. If none is enlarged,
			// no snap starts here.
			if (isSpeedUp)
			{
				CheckListPos();

				// iTween.FloatUpdate eases the value toward 0 at speed 3 each frame, so the fling
				// slows smoothly rather than stopping at once.
				flStopDis = iTween.FloatUpdate(flStopDis, 0.0f, 3.0f);

				if (flStopDis > 80.0f)
				{
					TrItemsContainer.localPosition -= new Vector3(flStopDis * Time.deltaTime, 0, 0);
				}
				else
				{
					for (int i = ListSelectItems.Count - 1; i > 0; i--)
					{
						if (ListSelectItems[i].transform.localScale.x > 1)
						{
							iListPos = i;
							isTreasureMove = true;
							break;
						}
					}
					isSpeedUp = false;
				}
			}
			
			// Rightward fling, the mirror of the leftward case. When it slows, the first enlarged
			// item from index 0 upward becomes the snap target.
			if (isSpeedDown)
			{
				CheckListPos();

				flStopDis = iTween.FloatUpdate(flStopDis, 0.0f, 3.0f);

				if (flStopDis > 80.0f)
				{
					TrItemsContainer.localPosition += new Vector3(flStopDis * Time.deltaTime, 0, 0);
				}
				else
				{
					for (int i = 0; i < ListSelectItems.Count; i++)
					{
						if (ListSelectItems[i].transform.localScale.x > 1)
						{
							iListPos = i;
							isTreasureMove = true;
							break;
						}
					}
					isSpeedDown = false;
				}
			}
			
			// Snap step. If the target item is more than 5 units right of TrShowPos, the container
			// moves left, and if it is more than 5 units left, it moves right. The step is
			// proportional to the remaining distance, so it slows as it closes: a distance of 100
			// with factor 5 at 0.02 s moves 10 units. Inside the ±5 band the snap ends.
			if (isTreasureMove)
			{	
				if (ListSelectItems[iListPos].transform.position.x - TrShowPos.position.x > 5.0f)
				{
					TrItemsContainer.localPosition
						-= new Vector3((ListSelectItems[iListPos].transform.position - TrShowPos.position).magnitude * Time.deltaTime * factor, 0, 0);
				}
				else if (ListSelectItems[iListPos].transform.position.x - TrShowPos.position.x < -5.0f)
				{
					TrItemsContainer.localPosition
						+= new Vector3((ListSelectItems[iListPos].transform.position - TrShowPos.position).magnitude * Time.deltaTime * factor, 0, 0);
				}
				else
				{
					isTreasureMove = false;
				}
				CheckListPos();
			}			

		}

	}
	
	/// <summary>
	/// Items are reshaped only while the container is inside its bounds; otherwise it is first
	/// pulled back to the edge, and reshaping resumes on a later call.
	/// </summary>
	private void CheckListPos()
	{
		if (TrItemsContainer.localPosition.x <= IRightValue)
		{
			if (TrItemsContainer.localPosition.x >= ILeftValue)
			{
				for (int i = 0; i < ListSelectItems.Count; i++)
				{
					// Items farther than intShowDis from TrShowPos are reset to scale 1, no roll
					// and y 0, so nothing stays enlarged after it leaves the zone.
					if (Mathf.Abs(ListSelectItems[i].transform.position.x - TrShowPos.position.x) > intShowDis)
					{
						ListSelectItems[i].transform.localScale = Vector3.one;
						ListSelectItems[i].transform.localEulerAngles = Vector3.zero;
						ListSelectItems[i].transform.localPosition = new Vector3(ListSelectItems[i].transform.localPosition.x, 0, ListSelectItems[i].transform.localPosition.z);
					}
					else
					{
						// With t = (intShowDis - distance) / intShowDis, which runs from 0 at the
						// edge to 1 at the centre, scale is 1 + t * flEnlargeFactor, roll is t *
						// 30 degrees and height is t * intYoffset. For example, intShowDis 100,
						// distance 25 and flEnlargeFactor 0.6 give t 0.75, scale 1.45 and roll
						// 22.5 degrees.
						ListSelectItems[i].transform.localScale = Vector3.one
							* (1 + (intShowDis - Mathf.Abs(ListSelectItems[i].transform.position.x - TrShowPos.position.x)) / intShowDis * flEnlargeFactor);
						ListSelectItems[i].transform.localEulerAngles = new Vector3(0,0, (intShowDis - Mathf.Abs(ListSelectItems[i].transform.position.x - TrShowPos.position.x)) / intShowDis * 30);
						ListSelectItems[i].transform.localPosition = new Vector3(ListSelectItems[i].transform.localPosition.x,
							(intShowDis - Mathf.Abs(ListSelectItems[i].transform.position.x - TrShowPos.position.x)) / intShowDis * intYoffset,
							ListSelectItems[i].transform.localPosition.z);
					}
				}
			}
		}
		
		// Hitting the right edge stops a rightward fling, and hitting the left edge stops a
		// leftward one, so a fling never pushes against a clamp.
		if (TrItemsContainer.localPosition.x > IRightValue)
		{
			isSpeedDown = false;
			TrItemsContainer.localPosition = new Vector3(IRightValue, TrItemsContainer.localPosition.y, TrItemsContainer.localPosition.z);
		}
		if (TrItemsContainer.localPosition.x < ILeftValue)
		{
			isSpeedUp = false;
			TrItemsContainer.localPosition = new Vector3(ILeftValue, TrItemsContainer.localPosition.y, TrItemsContainer.localPosition.z);
		}
	}
	
	/// <summary>
	/// Runs after a release and re-invokes itself every 0.1 s while any fling or snap is active. It
	/// then takes the first item with at least half the extra scale, which means it lies within
	/// intShowDis / 2 of TrShowPos. If none qualifies, it takes the end the container is nearer to:
	/// right of the range midpoint gives index 0, otherwise the last index. Either way it starts a
	/// snap.
	/// </summary>
	private void CheckDragonPos()
	{
		if (isTreasureMove == true || isSpeedUp == true || isSpeedDown == true)
		{
			Invoke("CheckDragonPos", 0.1f);
			return;
		}
		bool hadFind = false;
		for (int i = 0; i < ListSelectItems.Count; i++)
		{
			if (ListSelectItems[i].transform.localScale.x >= 1 + flEnlargeFactor * 0.5f)
			{
				hadFind = true;
				iListPos = i;
				isTreasureMove = true;
				break;
			}
		}
		
		if (!hadFind)
		{
			if (TrItemsContainer.localPosition.x > (ILeftValue + IRightValue) * 0.5f)
			{
				iListPos = 0;
			}
			else
			{
				iListPos = ListSelectItems.Count - 1;
			}
			isTreasureMove = true;
		}
		
		// Passing false lets ShowDragon skip the rebuild when dragonHandler already points at this
		// dragon.
		ShowDragon(ListIntItems[iListPos], false);
	}
	
	/// <summary>
	/// Points dragonHandler at dragon iDragon + 1 and leaves it there. The item is shown and
	/// appended to ListIntItems only if HavePiece is positive; otherwise it is hidden by zero
	/// scale.
	/// </summary>
	private void CheckDragonUnlockState(int iDragon)
	{
		PublicHolder.Instance.GlobalData.dragonHandler.HandleDragon(
					(DragonName)(iDragon+1));
					
		if (PublicHolder.Instance.GlobalData.dragonHandler.HavePiece > 0)
		{
			ObjItems[iDragon].transform.localScale = Vector3.one;
			ListIntItems.Add(iDragon);
		}
		else
		{
			ObjItems[iDragon].transform.localScale = Vector3.zero;
		}
	}
	
	/// <summary>
	/// Linear search for a dragon index in ListIntItems. A value that is not present falls back to
	/// position 0, the first item.
	/// </summary>
	private int FindTreasurePos(int iValue)
	{
		for (int i = 0; i < ListIntItems.Count; i++)
		{
			if (ListIntItems[i] == iValue)
			{
				return i;
			}
		}
		
		return 0;
	}
	
	/// <summary>
	/// Rebuilds the carousel each time the panel is enabled. Because ListIntItems is fixed to 0..4,
	/// a list position equals a dragon index here, which is why iListPos can be passed straight to
	/// ShowDragon. The enum value of the equipped dragon is one-based, hence the minus one.
	/// </summary>
	private void ShowSelf()
	{
		this.isShowingSelf = true;
		this.ListSelectItems.Clear();
		this.ListIntItems.Clear();		
		
		this.ListIntItems = new List<int>(){0,1,2,3,4};
		ListIntItems.Sort();
		
		for (int i = 0; i < ListIntItems.Count; i++)
		{
			ListSelectItems.Add(ObjItems[ListIntItems[i]]);
		}
		
		// The clamp range depends on the item count, so it is recomputed after the list is
		// rebuilt.
		ILeftValue = IRightValue - 70 * ListIntItems.Count;
			
		iListPos = FindTreasurePos((int)PublicHolder.Instance.GlobalData.ninjaInUse.DragonName - 1);
		// Remembers the equipped dragon on entry, so ClickDragonBackToShop can tell whether a
		// server select request is needed.
		this.preDragon = (byte)PublicHolder.Instance.GlobalData.ninjaInUse.DragonName;
		ShowDragon(iListPos, true);
		isTreasureMove = true;
		
		for (int i = 0; i < ListSelectItems.Count; i++)
		{
			// Items are laid out IitemSpace apart from local x 0. This runs after ShowDragon, and
			// the snap started above moves the container to the equipped item over the next
			// frames.
			ListSelectItems[i].transform.localPosition = new Vector3(0 + i * IitemSpace, 0, 0);
		}
		
		// Initial sizing uses 1 + t without flEnlargeFactor and leaves rotation alone. The first
		// CheckListPos call during the snap replaces this with the full formula.
		for (int i = 0; i < ListSelectItems.Count; i++)
		{
			if (Mathf.Abs(ListSelectItems[i].transform.position.x - TrShowPos.position.x) > intShowDis)
			{
				ListSelectItems[i].transform.localScale = Vector3.one;
				ListSelectItems[i].transform.localPosition = new Vector3(ListSelectItems[i].transform.localPosition.x, 0, ListSelectItems[i].transform.localPosition.z);
			}
			else
			{
				ListSelectItems[i].transform.localScale = Vector3.one
					* (1 + (intShowDis - Mathf.Abs(ListSelectItems[i].transform.position.x - TrShowPos.position.x)) / intShowDis);
				ListSelectItems[i].transform.localPosition = new Vector3(ListSelectItems[i].transform.localPosition.x, 
					(intShowDis - Mathf.Abs(ListSelectItems[i].transform.position.x - TrShowPos.position.x)) / intShowDis * intYoffset,
					ListSelectItems[i].transform.localPosition.z);
			}
		}
		
		// The panel is attached to the main camera so it keeps a fixed screen placement at
		// vPosOnCamera.
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
		
		CheckDragonLockState();
		
		// The "new" badge shows while the stored DragonNewSatan flag is still "0" and
		// DragonList[5] is locked. ShowDragon sets the flag to "1" when a ByFish dragon is viewed.
		if (string.Equals(CSDataTool.Instance.GetString("DragonNewSatan", "0", true), "0")
			&& PublicHolder.Instance.GlobalData.DragonList[5].IsLocked)
		{
			TrDragonNewLogo.localScale = Vector3.one;
		}
		
		// Cleared to Nothing so the next ShowDragon call with false cannot take its early exit.
		PublicHolder.Instance.GlobalData.dragonHandler.HandleDragon(DragonName.Nothing);
	
	}
	
	/// <summary>
	/// Each ClickDragonN sets the carousel position of dragon index N-1 as the snap target; Update
	/// then moves the container.
	/// </summary>
	private void ClickDragon1()
	{
		TreasureToShowPos(FindTreasurePos(0));
	}
	
	private void ClickDragon2()
	{
		TreasureToShowPos(FindTreasurePos(1));
	}
	
	private void ClickDragon3()
	{
		TreasureToShowPos(FindTreasurePos(2));
	}
	
	private void ClickDragon4()
	{
		TreasureToShowPos(FindTreasurePos(3));
	}
	
	private void ClickDragon5()
	{
		TreasureToShowPos(FindTreasurePos(4));
	}
	
	/// <summary>
	/// Starts a snap to list position pos; nothing is shown until CheckDragonPos or
	/// ClickChooseDragon runs.
	/// </summary>
	private void TreasureToShowPos(int pos)
	{
		isTreasureMove = true;
		iListPos = pos;
	}
	
	/// <summary>
	/// Waits, polling every 0.1 s, until the carousel is still. It then takes the focused item; if
	/// none reaches half the extra scale, iListPos keeps its previous value. It points
	/// dragonHandler at that dragon before ChangeDragon, which reads the handler.
	/// </summary>
	private void ClickChooseDragon()
	{
		if (isTreasureMove == true || isSpeedUp == true || isSpeedDown == true)
		{
			Invoke("ClickChooseDragon", 0.1f);
			return;
		}
		
		for (int i = 0; i < ListSelectItems.Count; i++)
		{
			if (ListSelectItems[i].transform.localScale.x >= 1 + flEnlargeFactor * 0.5f)
			{
				iListPos = i;
				break;
			}
		}
		
		PublicHolder.Instance.GlobalData.dragonHandler.HandleDragon(
					(DragonName)(ListIntItems[iListPos]+1));
		
		ChangeDragon();
	}

#endregion

#region Text	

	public SpriteText STDragonDes;
	public SpriteText STCuteDragonSkill;
		
	private Texture2D thePic;
	
	private UnityEngine.Object picDragon;

	public SpriteText STDragonSelectState;
	public SpriteText STDragonSkill;
	public SpriteText STDragonFeed;
		
#endregion
	
#region Unlock Dragon
	
	/// <summary>
	/// Completion target of the alpha tween in OnUnlockDragon; it turns the faded overlay off once
	/// it reaches zero.
	/// </summary>
	private void BlackATo0()
	{
		CSNinja.singleNinja.theBlack.SetActive(false);
	}

#endregion

#region FlyDragonPanel_Change
	
	public Transform TrDragonSelected;
	
	/// <summary>
	/// Acts on whatever dragon dragonHandler points to. A locked Satan opens the lottery interface
	/// and hides this panel, debounced through isBtnNotWork and DisableBtn(0.5). Other locked
	/// dragons branch on CheckUnlockCondition. An unlocked dragon is equipped locally, and the
	/// server learns of it only when the panel is left through ClickDragonBackToShop.
	/// </summary>
	public void ChangeDragon()
	{
		if (PublicHolder.Instance.GlobalData.dragonHandler.IsLocked)
		{
			if (PublicHolder.Instance.GlobalData.dragonHandler.Name == DragonName.Satan)
			{
				if (CSBtnManager.singleBtnManager.isBtnNotWork)
				{
					return;
				}
				CSBtnManager.singleBtnManager.DisableBtn(0.5f);
				CSBtnManager.singleBtnManager.showLotteryInterface(false);
				this.gameObject.SetActive(false);
				return;
			}
			
			int resultCode = PublicHolder.Instance.GlobalData.dragonHandler.CheckUnlockCondition();
			// Code 0 sends the unlock request. Codes -2, -3 and -5 open ShowBuyCoin with 1, 0 and
			// 3. Code -4 shows the have/cost piece count. Code -1 and any other code do nothing.
			switch (resultCode)
			{
				case 0:
				{
					// If HeartBeat fails, OnChangeDragon is queued on the network status event and
					// the server connection is restarted. Removing the handler before adding it
					// keeps at most one subscription from this instance when the button is pressed
					// repeatedly.
					if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
					{
						PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnChangeDragon;
						PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnChangeDragon;
						CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
						PublicHolder.Instance.GlobalData.EnableServer(false);
					}else
					{
						this.OnChangeDragon(true);
					}
					
					break;
				}
				case -1:
				{
					break;
				}
				case -2:
				{
					CSBtnManager.singleBtnManager.ShowBuyCoin(1);
					break;
				}
				case -3:
				{
					CSBtnManager.singleBtnManager.ShowBuyCoin(0);
					break;
				}
				case -4:
				{
					string str = PublicHolder.Instance.GlobalData.dragonHandler.HavePiece.ToString()+"/"+PublicHolder.Instance.GlobalData.dragonHandler.UnlockCost.ToString() ;
					CSBtnManager.singleBtnManager.ShowNotEnoughLv(str, true, 0, false);
					break;
				}
				case -5:
				{
					CSBtnManager.singleBtnManager.ShowBuyCoin(3);
					break;
				}
				default:
					break;
			}
		}
		else
		{
			// Local equip. iDragonIndex is zero-based, while dragonHandler.Name and DragonInuse
			// use the one-based enum. ShowDragon is forced with true so the view rebuilds even for
			// the same dragon.
			this.TrDragonSelected.gameObject.SetActive(true);
			this.TrDragonSelected.animation.Play();
			CSNinja.singleNinja.iDragonIndex = (int)PublicHolder.Instance.GlobalData.dragonHandler.Name -1;
			PublicHolder.Instance.GlobalData.ninjaInUse.ChangeDragon(PublicHolder.Instance.GlobalData.dragonHandler.Name);
			ShowDragon(CSNinja.singleNinja.iDragonIndex, true);
			PublicHolder.Instance.GlobalData.DragonInuse = PublicHolder.Instance.GlobalData.dragonHandler.Name;
			UpdateDragonView();
			CheckDragonLockState();
		}

	}
	
	  // 解锁恐龙
	private void OnChangeDragon(bool isSuccess)
	{
		// Runs directly or from the network status event. It detaches itself first so a later
		// status change cannot resend the request. On success it sends UnlockDragon with the
		// zero-based index of the handler's dragon.
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnChangeDragon;
			
		if(isSuccess)
		{
			PublicHolder.Instance.NetworkCallback.Callback_UnlockDragon_Event -= OnUnlockDragon;
			PublicHolder.Instance.NetworkCallback.Callback_UnlockDragon_Event += OnUnlockDragon;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.client.UnlockDragon(
			PublicHolder.Instance.GlobalData.myId, (byte)((int)PublicHolder.Instance.GlobalData.dragonHandler.Name - 1), true);
		} 
	}
	private void OnUnlockDragon(bool isSuccess, Table tab)
	{
		// Row 0 of the reply is column 0 dragonType, where unparseable means return at once
		// without refreshing the lock icons, and column 1 state. State selects which DragonList
		// entry is reset from column 2 and which balance is refreshed from columns 3 and 4 when
		// FieldCount allows. An unparseable state becomes 0 and resets nothing, and any state
		// outside 0..4 returns early.
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		
		PublicHolder.Instance.NetworkCallback.Callback_UnlockDragon_Event -= OnUnlockDragon;
		
		if(isSuccess && tab != null && tab.Value.Count > 0)
		{
			int dragonType = 0;
			if(!int.TryParse(tab.Value[0][0], out dragonType))
			{
				dragonType = -1;
			}
			
			if(dragonType == -1)
			{
				return;
			}
			
			int state = 0;
			
			if(!int.TryParse(tab.Value[0][1], out state))
			{
				state = 0;
			}
			
			switch(state)
			{
				// 解锁成功
				case 0:
				{
					break;
				}
				// 需要消耗金币解锁
				case 1:
				{
					PublicHolder.Instance.GlobalData.DragonList[2].Reset(tab.Value[0][2]);
					if (tab.FieldCount > 4)
	                {
		                // Bank.Reset receives column 4 before column 3; the guard on FieldCount
		                // above 4 keeps column 4 in range.
		                PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][4], tab.Value[0][3], true);
	                }
					break;
				}
				// 需要消耗宝石解锁
				case 2:
				{
					PublicHolder.Instance.GlobalData.DragonList[3].Reset(tab.Value[0][2]);
					if (tab.FieldCount > 4)
	                {
		                PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][4], tab.Value[0][3], true);
	                }
					break;
				}
				// 需要使用碎片解锁
				case 3:
				{
					PublicHolder.Instance.GlobalData.DragonList[4].Reset(tab.Value[0][2]);
					if (tab.FieldCount > 3)
	                {
		                PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Feather, tab.Value[0][3]);
	                }
					break;
				}
				// 需要的鱼
				case 4:
				{
					PublicHolder.Instance.GlobalData.DragonList[5].Reset(tab.Value[0][2]);
					if (tab.FieldCount > 3)
	                {
		                PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Fish, tab.Value[0][3]);
	                }
					break;
				}
				default: return;
				
			}
			
			PublicHolder.Instance.GlobalData.Logger(" unlock dragon " + dragonType.ToString() 
				+ "tab is " + tab.ToString(), false);
			
			// Only dragonType 0 applies the unlock locally: purchase hint by unlock type, equip,
			// fade theBlack to alpha 0 over 0.2 s so BlackATo0 can switch it off, spawn the
			// level-up effect, and show the dragon. state doubles as the position passed to
			// AnimTransporter and ShowDragon.
			if(dragonType == 0)
			{
				CSNinja.singleNinja.isSyncTimeGift = true;
				
				if(PublicHolder.Instance.GlobalData.dragonHandler.TypeOfUnlock == UnlockType.ByCoin)
				{
					CSBtnManager.singleBtnManager.InitPurchaseHint(1);
				}
				else if(PublicHolder.Instance.GlobalData.dragonHandler.TypeOfUnlock == UnlockType.ByJade)
				{
					CSBtnManager.singleBtnManager.InitPurchaseHint(0);
				}
				else if(PublicHolder.Instance.GlobalData.dragonHandler.TypeOfUnlock == UnlockType.ByFish)
				{
					CSBtnManager.singleBtnManager.InitPurchaseHint(2);
				}
				
				CSNinja.singleNinja.iDragonIndex = (int)PublicHolder.Instance.GlobalData.dragonHandler.Name -1;
				PublicHolder.Instance.GlobalData.ninjaInUse.ChangeDragon(PublicHolder.Instance.GlobalData.dragonHandler.Name);
				iTween.ColorTo(CSNinja.singleNinja.theBlack, iTween.Hash("a", 0, "time", 0.2f,
			    	"oncomplete", "BlackATo0", "oncompletetarget", this.gameObject));
				
				PublicHolder.Instance.GlobalData.DragonInuse = PublicHolder.Instance.GlobalData.dragonHandler.Name;
				
				GameObject upObj = (GameObject)Instantiate(ObjUpEffect_Dragon);
				upObj.transform.parent = Camera.mainCamera.transform;
				upObj.transform.localPosition = new Vector3(-130, 0, 20);
				CSNinja.singleNinja.AnimTransporter[state].animation.Play("lvlup");
				ShowDragon(state, true);
			}

		}
		
		// Lock icons are refreshed after any reply that passes the dragonType parse, including
		// failures. This call also resets dragonHandler to Nothing.
		CheckDragonLockState();
		
	}

#endregion

#region Animation_Dragon

	/// <summary>
	/// Only the model at pos stays active; every other Transporter entry is deactivated.
	/// </summary>
	private void ActiveDragon(int pos)
	{
		for (int i = 0; i < CSNinja.singleNinja.Transporter.Length; i++)
		{
			CSNinja.singleNinja.Transporter[i].gameObject.SetActive(i == pos ? true : false);
		}
	}
		
	//获取飞行加成信息
	private int GetFlyBonus(DragonName nName, DragonAddition itemData)
	{
	    // Picks the table column matching the dragon. Any name other than the first four, Satan
	    // included, reads column 5.
	    if (nName == DragonName.BlackDragon)
	    {
		    return itemData.ScoreAdd_1;
	    }
	    else if (nName == DragonName.GreenDragon)
	    {
		    return itemData.ScoreAdd_2;
	    }
	    else if (nName == DragonName.CuteDragon)
	    {
		    return itemData.ScoreAdd_3;
	    }
	    else if (nName == DragonName.Phenix)
	    {
		    return itemData.ScoreAdd_4;
	    }
	    else
	    {
		    return itemData.ScoreAdd_5;
	    }
	
	}

	//获取喂食奖励
	private int GetFeedBonus(DragonName nName, DragonAddition itemData)
	{
	    // Same column choice as GetFlyBonus, over the money columns.
	    if (nName == DragonName.BlackDragon)
	    {
		    return itemData.MoneyAdd_1;
	    }
	    else if (nName == DragonName.GreenDragon)
	    {
		    return itemData.MoneyAdd_2;
	    }
	    else if (nName == DragonName.CuteDragon)
	    {
		    return itemData.MoneyAdd_3;
	    }
	    else if (nName == DragonName.Phenix)
	    {
		    return itemData.MoneyAdd_4;
	    }
	    else
	    {
		    return itemData.MoneyAdd_5;
	    }
	}

	public SpriteText txFlyBonusValue;
	
	public SpriteText txFlyBonusNextValue;
	
	public SpriteText txFeedBonusValue;
	
	public SpriteText txFeedBonusNextValue;
	
	public GameObject BtnBeastLvUp;
	
	public GameObject levelupItem1;
	public GameObject levelupItem2;
	public GameObject levelupItem3;
	
	public SpriteText txItem1Value;
	public SpriteText txItem2Value;
	public SpriteText txItem3Value;
	
	public SpriteText fullLevelTips;
    
	public SpriteText levelTips;
	
	public GameObject btnContent;
	
	public GameObject doLevelupBtn;
	
	public GameObject levelUpDisable;
	
	public SpriteText txItem1CurValue;
	public SpriteText txItem2CurValue;
	public SpriteText txItem3CurValue;
	
	public GameObject	  goItem1FinishoMark1;
	public GameObject	  goItem1FinishoMark2;
	public GameObject	  goItem2FinishoMark1;
	public GameObject	  goItem2FinishoMark2;
	public GameObject	  goItem3FinishoMark1;
	public GameObject	  goItem3FinishoMark2;
	
	/// <summary>
	/// Per-level tables loaded in Awake: dragonAddTable gives bonus percentages and dragonUsedTable
	/// gives level-up material costs, both keyed by level.
	/// </summary>
	private DragonAdditionTable dragonAddTable;
	private DragonUsedTable dragonUsedTable;
	
	public GameObject TipDlg;

	//更新数据
	private void Do_UpdateData(int nPos)
	{
		// Fills the bonus and level-up area for zero-based position nPos, which maps to DragonName
		// nPos + 1 and to that index in DragonList. There are three layouts: locked, unlocked and
		// equipped with the material panel, and unlocked but not equipped. The "next" labels are
		// hidden entirely for locked dragons.
		PublicHolder.Instance.GlobalData.Logger("Do_UpdateData is called", true);
		
	    DragonName nDragonName = (DragonName)(nPos + 1);
	    byte level = PublicHolder.Instance.GlobalData.DragonList[(int)nDragonName].Level;
		if (PublicHolder.Instance.GlobalData.DragonList[(int)nDragonName].IsLocked)
		{
			this.txFlyBonusNextValue.renderer.enabled = false;
			this.txFeedBonusNextValue.renderer.enabled = false;
		}
		else
		{
			this.txFlyBonusNextValue.renderer.enabled = true;
			this.txFeedBonusNextValue.renderer.enabled = true;
		}
		
		// The level badge shows "level/10" only from level 1. Below that, level is raised to 1
		// just for the table lookup, so locked level-0 dragons still show level-1 bonuses.
		if(level >= 1)
		{
			this.TrDragonLv.gameObject.SetActive(true);
			this.STDragonLv.Text = level.ToString() + "/10";
		}else
		{
			this.TrDragonLv.gameObject.SetActive(false);
		}
		
		if(level < 1)
		{
			level = 1;
		}
		
		DragonAddition itemData = this.dragonAddTable.GetRecordByKey(level);
	 	DragonAddition itemNextData = null;
		
		PublicHolder.Instance.GlobalData.Logger(string.Format("now level is : {0}, next level is {1}",level,level+1), true);
		
		// The next record is looked up only up to key 10: level 9 reads key 10, while level 10
		// leaves itemNextData null and gets the max-level layout.
		if(level + 1 <= 10)
		{
			itemNextData = this.dragonAddTable.GetRecordByKey((byte)(level+1));
	    }
			
		if( itemNextData == null)
		{
			PublicHolder.Instance.GlobalData.Logger(string.Format("{0} item next data is null ",nDragonName), true);
		}
			
		PublicHolder.Instance.GlobalData.Logger(string.Format("dragon name {0}",nDragonName), true);
	    if (PublicHolder.Instance.GlobalData.DragonList[(int)nDragonName].IsLocked)
	    {
			PublicHolder.Instance.GlobalData.Logger(string.Format("{0} is locked",nDragonName), true);
		    BtnBeastLvUp.gameObject.SetActive(false);

		    if (itemData != null)
		    {
				PublicHolder.Instance.GlobalData.Logger(string.Format("{0} itemData is not null {1}, {2}",nDragonName,itemData.ScoreAdd_1, itemData.MoneyAdd_1), true);
		        this.txFlyBonusValue.Text = string.Format("{0}%", 
														GetFlyBonus(nDragonName, itemData));
			    PublicHolder.Instance.GlobalData.Logger(string.Format("{0} text is ",txFlyBonusValue.Text), true);
			    this.txFeedBonusValue.Text = string.Format("{0}%", 
														 GetFeedBonus(nDragonName, itemData));
		
		        if (itemNextData != null)
		        {
					// The next fly label shows the next-level bonus and, after a localized word,
					// 35% of it truncated by the int cast. A bonus of 40 gives "-->40%(word 14%)".
					this.txFlyBonusNextValue.Text = string.Format(
						"-->{0}%(" + PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[0] + " {1}%)", 
						GetFlyBonus(nDragonName, itemNextData), 
						(int)(GetFlyBonus(nDragonName, itemNextData) * 0.35));
					
					this.txFeedBonusNextValue.Text = string.Format("-->{0}%", 
							                            GetFeedBonus(nDragonName, itemNextData));
		        }
			    else
			    {
					PublicHolder.Instance.GlobalData.Logger(string.Format("{0} itemData is null", nDragonName), true);
				    // Without a next level, only the bracketed 35% part is shown, based on the
				    // current bonus, and the feed line is blanked.
				    this.txFlyBonusNextValue.Text = string.Format(
				    "-->(" + PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[0] + " {0}%)", 
				    (int)(GetFlyBonus(nDragonName, itemData) * 0.35));
				    
				    this.txFeedBonusNextValue.Text = string.Empty;
			    }
		    }
		
	    }
	    else
	    {
			PublicHolder.Instance.GlobalData.Logger(string.Format("{0} is unlocked",nDragonName), true);
	        // Only the equipped dragon gets the level-up button and material panel; selection
	        // widgets are hidden because it is already in use.
	        if (nDragonName == PublicHolder.Instance.GlobalData.ninjaInUse.DragonName)
	        {
				PublicHolder.Instance.GlobalData.Logger(string.Format("current dragon is {0}",nDragonName), true);
		        //当前飞行恐龙里有一个可升级的恐龙
		        BtnBeastLvUp.gameObject.SetActive(true);
				
				this.TrDragonSelected.gameObject.SetActive(false);
				this.STDragonSelectState.gameObject.SetActive(false);

		        if (itemData != null)
		        {
			        this.txFlyBonusValue.Text = string.Format("{0}%", 
														GetFlyBonus(nDragonName, itemData));
			        this.txFeedBonusValue.Text = string.Format("{0}%", 
														GetFeedBonus(nDragonName, itemData));
		
			        if (itemNextData != null)
			        {
				        this.txFeedBonusNextValue.Text = string.Format("-->{0}%", 
														GetFeedBonus(nDragonName, itemNextData));
				        this.txFlyBonusNextValue.Text = string.Format(
				        "-->{0}%(" + PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[0] + " {1}%)", 
				        GetFlyBonus(nDragonName, itemNextData), 
				        (int)(GetFlyBonus(nDragonName, itemNextData) * 0.35));
				        levelTips.Text = "升级";
						this.btnContent.SetActive(true);
						this.fullLevelTips.gameObject.SetActive(false);
						this.doLevelupBtn.SetActive(true);
						this.levelUpDisable.SetActive(false);
			        }
			        else
			        {
				        // At max level the bracketed value comes from DragonScoreAdd(false) on the
				        // stored dragon rather than from the table.
				        this.txFlyBonusNextValue.Text = string.Format(
				        "-->(" + PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[0] + " {0}%)", 
				        (int)(PublicHolder.Instance.GlobalData.DragonList[(int)nDragonName].DragonScoreAdd(false) * 0.35));
				        
				        this.txFeedBonusNextValue.Text = string.Empty;
						fullLevelTips.Text = "满级";
				        this.btnContent.SetActive(false);
						this.fullLevelTips.gameObject.SetActive(true);
						this.doLevelupBtn.SetActive(false);
						this.levelUpDisable.SetActive(true);
			        }
		        }else
				{
					// Without a bonus record the material panel is left as it was.
					return;
				}
				
				// Material costs are keyed by the stored Level, not the clamped level used above.
				// Meat and milk counts are read once and shared by the cases below.
				DragonUsed useItem = dragonUsedTable.GetRecordByKey(PublicHolder.Instance.GlobalData.DragonList[(int)nDragonName].Level);
				int gigotNum = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Meat);
				int milkNum 	= PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Milk);
				// Black, Green, Cute and Satan show the meat and milk rows using their own suffix
				// column; Phenix shows only the feather row. In each row Mark1 shows when short
				// and Mark2 when enough, and the count turns red when short. For example, 3 meat
				// against a cost of 5 shows "3" in red, "/5" and Mark1.
				switch(nDragonName)
				{
					case DragonName.BlackDragon:
					{
						this.levelupItem3.gameObject.SetActive(false);
						this.levelupItem1.gameObject.SetActive(true);
						this.levelupItem2.gameObject.SetActive(true);
						
						if(useItem == null )
						{
							PublicHolder.Instance.GlobalData.Logger("useItem == null", true);
							return;
						}
						if( PublicHolder.Instance.GlobalData.Treasure == null )
						{
							PublicHolder.Instance.GlobalData.Logger("GlobalData Treasure == null", true);
						}

						bool needShowMark = gigotNum < useItem.Gigot_1; 
						goItem1FinishoMark1.gameObject.SetActive(needShowMark);
						goItem1FinishoMark2.gameObject.SetActive(!needShowMark);
							
						this.txItem1Value.Text = string.Format("/{0}", useItem.Gigot_1);
							
						this.txItem1CurValue.Text = gigotNum.ToString();
							
						if(gigotNum >= useItem.Gigot_1)
						{
							txItem1CurValue.FontColor = Color.white;
						}else
						{
							txItem1CurValue.FontColor = Color.red;
						}
						
						needShowMark = milkNum < useItem.Milk_1; 
						goItem2FinishoMark1.gameObject.SetActive(needShowMark);
						goItem2FinishoMark2.gameObject.SetActive(!needShowMark);
						
						this.txItem2Value.Text = string.Format("/{0}", useItem.Milk_1);
							
						this.txItem2CurValue.Text = milkNum.ToString();
							
						if(milkNum >= useItem.Milk_1)
						{
							txItem2CurValue.FontColor = Color.white;
						}else
						{
							txItem2CurValue.FontColor = Color.red;
						}
						
						break;
					}
					
					case DragonName.GreenDragon:
					{
						this.levelupItem3.gameObject.SetActive(false);
						this.levelupItem1.gameObject.SetActive(true);
						this.levelupItem2.gameObject.SetActive(true);
						
						if(useItem == null)
						{
							PublicHolder.Instance.GlobalData.Logger("useItem == null", true);
							return;
						}
						if( PublicHolder.Instance.GlobalData.Treasure == null )
						{
							PublicHolder.Instance.GlobalData.Logger("GlobalData Treasure == null", true);
						}
							
						bool needShowMark = gigotNum < useItem.Gigot_2; 
						goItem1FinishoMark1.gameObject.SetActive(needShowMark);
						goItem1FinishoMark2.gameObject.SetActive(!needShowMark);
							
						this.txItem1Value.Text = string.Format("/{0}", useItem.Gigot_2);
							
						this.txItem1CurValue.Text = gigotNum.ToString();
							
						if(gigotNum >= useItem.Gigot_2)
						{
							txItem1CurValue.FontColor = Color.white;
						}else
						{
							txItem1CurValue.FontColor = Color.red;
						}
						
						needShowMark = milkNum < useItem.Milk_2; 
						goItem2FinishoMark1.gameObject.SetActive(needShowMark);
						goItem2FinishoMark2.gameObject.SetActive(!needShowMark);
						
						this.txItem2Value.Text = string.Format("/{0}", useItem.Milk_2);
							
						this.txItem2CurValue.Text = milkNum.ToString();
							
						if(milkNum >= useItem.Milk_2)
						{
							txItem2CurValue.FontColor = Color.white;
						}else
						{
							txItem2CurValue.FontColor = Color.red;
						}
						
						break;
					}
					
					case DragonName.CuteDragon:
					{
						this.levelupItem3.gameObject.SetActive(false);
						this.levelupItem1.gameObject.SetActive(true);
						this.levelupItem2.gameObject.SetActive(true);
						
						if(useItem == null)
						{
							PublicHolder.Instance.GlobalData.Logger("useItem == null", true);
							return;
						}
						if( PublicHolder.Instance.GlobalData.Treasure == null )
						{
							PublicHolder.Instance.GlobalData.Logger("GlobalData Treasure == null", true);
						}
							
						bool needShowMark = gigotNum < useItem.Gigot_3; 
						goItem1FinishoMark1.gameObject.SetActive(needShowMark);
						goItem1FinishoMark2.gameObject.SetActive(!needShowMark);
							
						this.txItem1Value.Text = string.Format("/{0}", useItem.Gigot_3);
							
						this.txItem1CurValue.Text = gigotNum.ToString();
							
						if(gigotNum >= useItem.Gigot_3)
						{
							txItem1CurValue.FontColor = Color.white;
						}else
						{
							txItem1CurValue.FontColor = Color.red;
						}
						
						needShowMark = milkNum < useItem.Milk_3;
						goItem2FinishoMark1.gameObject.SetActive(needShowMark);
						goItem2FinishoMark2.gameObject.SetActive(!needShowMark);
						
						this.txItem2Value.Text = string.Format("/{0}", useItem.Milk_3);
							
						this.txItem2CurValue.Text = milkNum.ToString();
							
						if(milkNum >= useItem.Milk_3)
						{
							txItem2CurValue.FontColor = Color.white;
						}else
						{
							txItem2CurValue.FontColor = Color.red;
						}
						
						break;
					}
					
					case DragonName.Phenix :
					{
						this.levelupItem3.gameObject.SetActive(true);
						this.levelupItem1.gameObject.SetActive(false);
						this.levelupItem2.gameObject.SetActive(false);
						
						if(useItem == null)
						{
							PublicHolder.Instance.GlobalData.Logger("phenix DragonUsed == null", true);
							return;
						}
						
						
						// Phenix reads its feather count here because the shared counts above
						// cover only meat and milk.
						int featherNum = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Feather);
							
						bool needShowMark = featherNum < useItem.Feather_4; 
						goItem3FinishoMark1.gameObject.SetActive(needShowMark);
						goItem3FinishoMark2.gameObject.SetActive(!needShowMark);
							
						this.txItem3Value.Text = string.Format("/{0}", useItem.Feather_4);
							
						this.txItem3CurValue.Text = featherNum.ToString();
							
						if(needShowMark)
						{
							txItem3CurValue.FontColor = Color.red;
						}else
						{
							txItem3CurValue.FontColor = Color.white;
						}
	
						break;
					}
					
					case DragonName.Satan :
					{
						this.levelupItem3.gameObject.SetActive(false);
						this.levelupItem1.gameObject.SetActive(true);
						this.levelupItem2.gameObject.SetActive(true);
						
						if(useItem == null)
						{
							PublicHolder.Instance.GlobalData.Logger("useItem == null", true);
							return;
						}
						if( PublicHolder.Instance.GlobalData.Treasure == null )
						{
							PublicHolder.Instance.GlobalData.Logger("GlobalData Treasure == null", true);
						}
							
						bool needShowMark = gigotNum < useItem.Gigot_5; 
						goItem1FinishoMark1.gameObject.SetActive(needShowMark);
						goItem1FinishoMark2.gameObject.SetActive(!needShowMark);
							
						this.txItem1Value.Text = string.Format("/{0}", useItem.Gigot_5);
							
						this.txItem1CurValue.Text = gigotNum.ToString();
							
						if(gigotNum >= useItem.Gigot_5)
						{
							txItem1CurValue.FontColor = Color.white;
						}else
						{
							txItem1CurValue.FontColor = Color.red;
						}
						
						needShowMark = milkNum < useItem.Milk_5; 
						goItem2FinishoMark1.gameObject.SetActive(needShowMark);
						goItem2FinishoMark2.gameObject.SetActive(!needShowMark);
						
						this.txItem2Value.Text = string.Format("/{0}", useItem.Milk_5);
							
						this.txItem2CurValue.Text = milkNum.ToString();
							
						if(milkNum >= useItem.Milk_5)
						{
							txItem2CurValue.FontColor =Color.white;
						}else
						{
							txItem2CurValue.FontColor = Color.red;
						}
						
						break;
					}
					
					default:
					break;
				}
	        }
	        else
	        {
				// Unlocked but not equipped: the select state label is shown and the level-up
				// button hidden, with the same bonus text as the other branches.
				PublicHolder.Instance.GlobalData.Logger(string.Format("{0} is not current",nDragonName), true);
		        this.STDragonSelectState.gameObject.SetActive(true);
		        BtnBeastLvUp.gameObject.SetActive(false);
		        if (itemData != null)
		        {
					PublicHolder.Instance.GlobalData.Logger(string.Format("{0} itemData is not null",nDragonName), true);
				    this.txFlyBonusValue.Text = string.Format("{0}%", 
					GetFlyBonus(nDragonName, itemData));
				    this.txFeedBonusValue.Text = string.Format("{0}%", 
					GetFeedBonus(nDragonName, itemData));
		
				    if (itemNextData != null)
				    {
						PublicHolder.Instance.GlobalData.Logger(string.Format("{0} itemNextData is not null",nDragonName), true);
					    this.txFlyBonusNextValue.Text = string.Format(
					        "-->{0}%(" + PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[0]+ " {1}%)", 
					        GetFlyBonus(nDragonName, itemNextData), (int)(GetFlyBonus(nDragonName, itemNextData) * 0.35));
					    
					    this.txFeedBonusNextValue.Text = string.Format("-->{0}%", 
					    GetFeedBonus(nDragonName, itemNextData));
				    }
				    else
				    {
					    this.txFlyBonusNextValue.Text = string.Format(
					    "-->(" + PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[0] + " {0}%)", 
					    (int)(PublicHolder.Instance.GlobalData.DragonList[(int)nDragonName].DragonScoreAdd(false) * 0.35));
					    
					    this.txFeedBonusNextValue.Text = string.Empty;
				    }
				
		        }
	        }
	    }
	}

		  //显示和当前飞行恐龙信息
	
	public void ShowDragon(int pos, bool isRequireChange)
	{
		
		// Skips the rebuild when dragonHandler already points at this dragon and no change is
		// forced. ShowSelf and CheckDragonLockState reset the handler to Nothing, so the first
		// call after them always rebuilds.
		if(((int)PublicHolder.Instance.GlobalData.dragonHandler.Name == pos+1) && !isRequireChange)
		{
			return;
		}
		// Remembered for ClickBeastLevelUp and OnOperateDragon, which act on the last dragon
		// shown.
		this.m_nBeastPos = pos;
		
		PublicHolder.Instance.GlobalData.dragonHandler.HandleDragon((DragonName)(pos+1));
		PublicHolder.Instance.GlobalData.Logger(string.Format("dragon name {0}",PublicHolder.Instance.GlobalData.dragonHandler.Name), true);
		// CurrentDraon is the DragonList entry that the feed logic and Update's countdown read.
		this.CurrentDraon = PublicHolder.Instance.GlobalData.DragonList[(int)PublicHolder.Instance.GlobalData.dragonHandler.Name];
		this.PSDragonName.DoAnim(pos);
		
		// The shared TrDragon and DragonAnim slots on CSNinja are switched to this dragon. Only
		// its model stays active, and it gets a fresh texture, is parented under this panel at 0.3
		// scale and placed with a per-position pose.
		CSNinja.singleNinja.TrDragon = CSNinja.singleNinja.Transporter[pos];
		CSNinja.singleNinja.DragonAnim = CSNinja.singleNinja.AnimTransporter[pos];
		this.ActiveDragon(pos);
		// PutTextureOnDragon takes its index from dragonHandler, which is already pointing at this
		// dragon at this point.
		this.PutTextureOnDragon(pos);
		CSNinja.singleNinja.TrDragon.parent = this.transform;
		CSNinja.singleNinja.TrDragon.localScale = Vector3.one * 0.3f;
		this.ResetDragonPosAndRot(pos);
			
		if(!CSNinja.singleNinja.DragonAnim.animation.isPlaying)
		{
			CSNinja.singleNinja.DragonAnim.animation.Play("fly");
		}
		
		CSNinja.singleNinja.DragonAnim.updateColors = true;
		
		this.STDragonDes.Text = PublicHolder.Instance.WordsInNinja.StrChinese_DragonDes[pos];
		this.STDragonSkill.Text = PublicHolder.Instance.WordsInNinja.StrChinese_DragonSkill[pos];
		this.STDragonFeed.Text = PublicHolder.Instance.WordsInNinja.StrDraonFeed[pos];
			
		ShowFeedState();
		PublicHolder.Instance.GlobalData.dragonHandler.HandleDragon((DragonName)(pos+1));
			
		// Locked: the select widget and all three lock widgets are hidden first, then only the
		// widget for the unlock type is shown. ByCoin, ByJade and ByFish share the money widget
		// with logo frames 0, 1 and 2. ByPiece shows have/cost. ByOther shows its own widget and
		// hides the buy button.
		if(PublicHolder.Instance.GlobalData.dragonHandler.IsLocked)
		{
			this.TrDragonSelected.gameObject.SetActive(false);
			this.PSDragonName.transform.localScale = Vector3.one;
			this.PS_DragonState.DoAnim(1);
			this.TrDragonBuyBtn.localScale = Vector3.one;
			this.Tr_DragonState.localPosition = new Vector3(0, Tr_DragonState.localPosition.y, Tr_DragonState.localPosition.z);
			this.TrDragonSelect.localScale = Vector3.zero;
			this.TrDragonLockByMoney.localScale = Vector3.zero;
			this.TrDragonLockByPiece.localScale = Vector3.zero;
			this.TrDragonLockBy7Days.localScale = Vector3.zero;
				
			if(PublicHolder.Instance.GlobalData.dragonHandler.TypeOfUnlock == UnlockType.ByCoin)
			{
				this.TrDragonLockByMoney.localScale = Vector3.one;
				this.PS_DragonMoneyLogo.DoAnim(0);
				this.ST_DragonCost.Text = PublicHolder.Instance.GlobalData.dragonHandler.UnlockCost.ToString();
			}else if(PublicHolder.Instance.GlobalData.dragonHandler.TypeOfUnlock == UnlockType.ByJade)
			{
				this.TrDragonLockByMoney.localScale = Vector3.one;
				this.PS_DragonMoneyLogo.DoAnim(1);
				this.ST_DragonCost.Text = PublicHolder.Instance.GlobalData.dragonHandler.UnlockCost.ToString();
			}else if(PublicHolder.Instance.GlobalData.dragonHandler.TypeOfUnlock == UnlockType.ByFish)
			{
				this.TrDragonLockByMoney.localScale = Vector3.one;
				this.PS_DragonMoneyLogo.DoAnim(2);
				this.ST_DragonCost.Text = PublicHolder.Instance.GlobalData.dragonHandler.UnlockCost.ToString();
				
				// Viewing the ByFish dragon marks the "new" badge as seen. It stores the flag,
				// shrinks this panel's badge over 0.5 s and hides the menu badge at index 2.
				if (string.Equals(CSDataTool.Instance.GetString("DragonNewSatan", "0", true), "0"))
				{
					CSDataTool.Instance.SetString("DragonNewSatan", "1", true);
				}

				iTween.ScaleTo(this.TrDragonNewLogo.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f));

				CSBtnManager.singleBtnManager.TrMenuNewLogo[2].localScale = Vector3.zero;
			}else if(PublicHolder.Instance.GlobalData.dragonHandler.TypeOfUnlock == UnlockType.ByPiece)
			{
				this.PS_DragonState.DoAnim(0);
				this.TrDragonLockByPiece.localScale = Vector3.one;
				this.STDragonCurPiece.Text = PublicHolder.Instance.GlobalData.dragonHandler.HavePiece.ToString()
						 + "/" + PublicHolder.Instance.GlobalData.dragonHandler.UnlockCost.ToString();
			}else if(PublicHolder.Instance.GlobalData.dragonHandler.TypeOfUnlock == UnlockType.ByOther)
			{
				this.TrDragonLockBy7Days.localScale = Vector3.one;
				this.PS_DragonState.DoAnim(0);
				this.TrDragonBuyBtn.localScale = Vector3.zero;
			}
		}else
		{
			this.TrDragonLockByMoney.localScale = Vector3.zero;
			this.TrDragonLockByPiece.localScale = Vector3.zero;
			this.TrDragonLockBy7Days.localScale = Vector3.zero;
			// Unlocked: the equipped dragon hides the buy button and shows level-up; any other
			// dragon shows the select button with localized text 1.
			if(PublicHolder.Instance.GlobalData.dragonHandler.Name == PublicHolder.Instance.GlobalData.ninjaInUse.DragonName)
			{
				this.TrDragonBuyBtn.localScale = Vector3.zero;
				BtnBeastLvUp.gameObject.SetActive(true);
				this.TrDragonSelected.gameObject.SetActive(false);
				this.STDragonSelectState.gameObject.SetActive(false);
			}else
			{
				this.STDragonSelectState.gameObject.SetActive(true);
				BtnBeastLvUp.gameObject.SetActive(false);
				this.TrDragonBuyBtn.localScale = Vector3.one;
				this.TrDragonSelected.gameObject.SetActive(false);
				this.PS_DragonState.DoAnim(1);
				this.Tr_DragonState.localPosition = new Vector3(0, Tr_DragonState.localPosition.y, Tr_DragonState.localPosition.z);
				this.TrDragonSelect.localScale = Vector3.one;
				this.STDragonSelectState.Text = PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[1];
				this.TrDragonLockByMoney.localScale = Vector3.zero;
			}
		}
			
		// UpdateDragonView reads dragonHandler, so it must follow HandleDragon. Do_UpdateData runs
		// last and sets the level-up button and select label again for the same dragon.
		this.UpdateDragonView();
		this.Do_UpdateData(pos);
	}
	
	private int m_nBeastPos;
	
	public GameObject ObjUpEffect_Dragon;
			
	private void ClickBeastLevelUp()
	{
	    // Checks materials on the client using the same cost row as Do_UpdateData. Meat and milk
	    // are checked for four dragons, and feathers, held in phenixGigot, for Phenix. A name
	    // outside these five leaves isCanLvUp false and opens the shortage dialog.
	    DragonName nDragonName = (DragonName)(m_nBeastPos + 1);
	
	    DragonUsed useItem = dragonUsedTable.GetRecordByKey(PublicHolder.Instance.GlobalData.DragonList[(int)nDragonName].Level);
	    if (useItem == null)
	    {
		    PublicHolder.Instance.GlobalData.Logger("CuteDragon DragonUsed == null", true);
		    return;
	    }
		
		bool isCanLvUp 		= false;
		int  gigotNum 		= PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Meat);
		int  milkNum 		= PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Milk);
		
		int  phenixGigot  	= PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Feather);
	
	    if (nDragonName == DragonName.BlackDragon)
	    {
			if(gigotNum >= useItem.Gigot_1 && milkNum >= useItem.Milk_1)
			{
				isCanLvUp = true;
			}
	    }
	    else if (nDragonName == DragonName.GreenDragon)
	    {
			if(gigotNum >= useItem.Gigot_2 && milkNum >= useItem.Milk_2)
			{
				isCanLvUp = true;
			}
	    }
	    else if (nDragonName == DragonName.CuteDragon)
	    {
			if(gigotNum >= useItem.Gigot_3 && milkNum >= useItem.Milk_3)
			{
				isCanLvUp = true;
			}
	    }
	    else if (nDragonName == DragonName.Phenix)
	    {
			if(phenixGigot >= useItem.Feather_4)
			{
				isCanLvUp = true;
			}
	    }
	    else if (nDragonName == DragonName.Satan)
	    {
			if(gigotNum >= useItem.Gigot_5 && milkNum >= useItem.Milk_5)
			{
				isCanLvUp = true;
			}
	    }
		
		if(isCanLvUp)
		{
			// Same HeartBeat pattern as ChangeDragon. The request goes out in OnClickBeastLevelUp,
			// directly or after the connection status event.
			if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
			{
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickBeastLevelUp;
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnClickBeastLevelUp;
				CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
				PublicHolder.Instance.GlobalData.EnableServer(false);
			}else
			{
				this.OnClickBeastLevelUp(true);
			}
		}
		else
		{
		    // The shortage dialog is created under this panel at z -50 and given the zero-based
		    // position so it can list what is missing.
		    GameObject tipDlgObj = (GameObject)Instantiate(this.TipDlg);
		    tipDlgObj.transform.parent = this.transform;
		    tipDlgObj.transform.localPosition = new Vector3(0, 0, -50);
		    BeastLackMaterialProcess tipScript = tipDlgObj.GetComponent<BeastLackMaterialProcess>();
		    if (tipScript != null)
		    {
			    tipScript.UpdateData(this.m_nBeastPos);
		    }
		}

		
	}
	
	private void OnClickBeastLevelUp(bool isSuccess)
	{
		// Detaches from the status event before acting so it runs once per attempt. On success it
		// sends OperateDragon with the zero-based m_nBeastPos.
		PublicHolder.Instance.GlobalData.Logger(" On click beast level up " + isSuccess.ToString(), false);
		
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickBeastLevelUp;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		
		if(isSuccess)
		{
			PublicHolder.Instance.NetworkCallback.Callback_OperateDragon_Event -= OnOperateDragon;
			PublicHolder.Instance.NetworkCallback.Callback_OperateDragon_Event += OnOperateDragon;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.client.OperateDragon(
				PublicHolder.Instance.GlobalData.myId, (byte)this.m_nBeastPos, true);
		}
	}
	
	// 恐龙升级奖励
	private void OnOperateDragon(bool isSuccess, Table tab)
	{

		// Column 0 is the result. An unparseable value counts as -1, and codes -1 to -4 choose
		// localized messages 2 to 5. Code 0 plays sound, the effect and the level-up animation.
		// Do_UpdateData always runs at the end, so the panel shows the stored values whatever the
		// outcome.
		PublicHolder.Instance.GlobalData.Logger(" on operate dragon " 
			+ isSuccess.ToString() + " tab is " + tab, false);
		
		PublicHolder.Instance.NetworkCallback.Callback_OperateDragon_Event -= OnOperateDragon;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		
		if(isSuccess && tab != null)
		{
			int resultCode = -1;
			string dlgContent = string.Empty;
			if(!int.TryParse(tab.Value[0][0], out resultCode))
			{
				resultCode = -1;
			}
			
			switch(resultCode)
			{
				case -1:
				{
					dlgContent = PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[2];
					break;
				}
				case -2:
				{
					dlgContent = PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[3];
					break;
				}
				case -3:
				{
					dlgContent = PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[4];
					break;
				}
				case -4:
				{
					dlgContent = PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[5];
					break;
				}
				case 0:
				{
					CSNinja.singleNinja.isSyncTimeGift = true;
					
					CSAudioControl.singleAudio.PlayAu_UpgradeDragon();
					
					GameObject upObj = (GameObject)Instantiate(ObjUpEffect_Dragon);
					upObj.transform.parent = Camera.mainCamera.transform;
					upObj.transform.localPosition = new Vector3(-130, 0, 20);
					CSNinja.singleNinja.AnimTransporter[this.m_nBeastPos].animation.Play("lvlup");
					break;
				}
				default:
				break;
			}
			
			// Except for -1, the reply carries updated data. Column 1 is the zero-based dragon and
			// column 2 its new level, applied only when it matches the dragon on show. Columns 3
			// and 4 and columns 5 and 6 are two treasure type and amount pairs, each applied only
			// if both values parse.
			if(resultCode != -1)
			{
				// 恐龙
				byte dragonName = 0;
				if(byte.TryParse(tab.Value[0][1], out dragonName))
				{
					// 恐龙等级
					if(dragonName == this.m_nBeastPos)
					{
						byte dragonLevel = 0;
						if(byte.TryParse(tab.Value[0][2], out dragonLevel))
						{
							PublicHolder.Instance.GlobalData.DragonList[dragonName+1].Level = dragonLevel;
						}
					}
					
				}
				
				// 食材
				int treasureNameFirst = 0;
				int treasureNumFirst = 0;
				
				if(int.TryParse(tab.Value[0][3], out treasureNameFirst)
					&& int.TryParse(tab.Value[0][4], out treasureNumFirst))
				{
					PublicHolder.Instance.GlobalData.Treasure.Reset((TreasureName)treasureNameFirst, treasureNumFirst.ToString());
				}
				
				// 食材
				int treasureNameSecond = 0;
				int treasureNumSecond = 0;
				
				if(int.TryParse(tab.Value[0][5], out treasureNameSecond)
					&& int.TryParse(tab.Value[0][6], out treasureNumSecond))
				{
					PublicHolder.Instance.GlobalData.Treasure.Reset((TreasureName)treasureNameSecond, treasureNumSecond.ToString());
				}
			}
			if(!string.IsNullOrEmpty(dlgContent))
			{
				CSReceiveRewardDialog.Instance.ShowReceivedWord(dlgContent, 2.0f);
			}
		}
		
		
		this.Do_UpdateData(this.m_nBeastPos);
	}
		
#endregion
	
#region FeedDragon
	
	public Transform TrAllFeedStates;
	public Transform[] TrFeedDragonState;
	public SpriteText STTimeLeft;
	public SpriteText STFeedNumLeft;
	public GameObject ObjReward;
	
	/// <summary>
	/// The DragonList entry set by ShowDragon. The feed methods and the Update countdown use it;
	/// while it is null, feeding is refused and the countdown stops.
	/// </summary>
	private CSGlobalData.DragonProperty CurrentDraon;
	private bool isFindingTreasure;
	
	/// <summary>
	/// Picks one feed panel. A missing or locked dragon hides them all. No feeds left and not fed
	/// gives 3. Feeds left but not fed gives 0. Fed with the reward time passed gives 2. Fed and
	/// waiting gives 1, which also turns on Update's countdown.
	/// </summary>
	private void ShowFeedState()
	{
		if(this.CurrentDraon == null || this.CurrentDraon.IsLocked)
		{
			this.isFindingTreasure = false;
			this.TrAllFeedStates.gameObject.SetActive(false);
			return;
		}
		
		this.TrAllFeedStates.gameObject.SetActive(true);
			
		if(this.CurrentDraon.FeedNum <= 0
			&& !this.CurrentDraon.HasFeed)
		{
			this.ShowFeedOutlook(3);
		}else
		{
			this.STFeedNumLeft.Text = this.CurrentDraon.FeedNum.ToString();
			if(!this.CurrentDraon.HasFeed)
			{
				this.ShowFeedOutlook(0);
			}
			else if(DateTime.Now > this.CurrentDraon.TimeToGetReward)
			{
				ShowFeedOutlook(2);
			}
			else
			{
				this.ShowFeedOutlook(1);
			}
		}
	}

	/// <summary>
	/// Activates only child _state and sets isFindingTreasure for state 1 alone, so every other
	/// state stops the countdown. TrFeedDragonState needs at least four entries for state 3 to
	/// show.
	/// </summary>
	private void ShowFeedOutlook(int _state)
	{
		this.isFindingTreasure =_state == 1 ? true : false;
		for(int i = 0; i < this.TrFeedDragonState.Length; i++)
		{
			this.TrFeedDragonState[i].gameObject.SetActive(i == _state);
		}
	}
	
	public Transform Tr_DragonState;
	public PackedSprite PS_DragonState;
	public Transform TrDragonSelect;
	public Transform TrDragonLockByMoney;
	public Transform TrDragonLockByPiece;
	public Transform TrDragonLockBy7Days;
	public Transform TrDragonBuyBtn;
	public SpriteText STDragonCurPiece;
	public PackedSprite PS_DragonMoneyLogo;
	public CCNumericSprite ST_DragonCost;
	
	public PackedSprite[] PSDragonLockLogo;
	public PackedSprite[] PSDragonUseState;
	public Transform TrDragonNewLogo;

	/// <summary>
	/// An unset equipped dragon (value 0) defaults to BlackDragon. The loop covers names 1 to
	/// DragonKind-1 at indexes 0 to DragonKind-2 of both icon arrays. Locked dragons show the lock
	/// icon, and unlocked ones show use-state frame 1 if equipped and 0 otherwise. It ends by
	/// pointing dragonHandler at Nothing.
	/// </summary>
	public void CheckDragonLockState()
	{
		if(PublicHolder.Instance.GlobalData.ninjaInUse.DragonName == 0)
		{
			PublicHolder.Instance.GlobalData.ninjaInUse.ChangeDragon(DragonName.BlackDragon);
		}
		
		for(int i = 0; i < PublicHolder.Instance.GlobalData.DragonKind-1; i++)
		{
			PublicHolder.Instance.GlobalData.dragonHandler.HandleDragon((DragonName)(i+1));
			if(PublicHolder.Instance.GlobalData.dragonHandler.IsLocked)
			{
				this.PSDragonLockLogo[i].transform.localScale = Vector3.one;
				this.PSDragonUseState[i].transform.localScale = Vector3.zero;
			}else
			{
				
				this.PSDragonLockLogo[i].transform.localScale = Vector3.zero;
				this.PSDragonUseState[i].transform.localScale = Vector3.one;
				if((int)PublicHolder.Instance.GlobalData.ninjaInUse.DragonName == i+1)
				{
					this.PSDragonUseState[i].DoAnim(1);
				}else
				{
					this.PSDragonUseState[i].DoAnim(0);
				}
			}
		}
		PublicHolder.Instance.GlobalData.dragonHandler.HandleDragon(DragonName.Nothing);
	}
	

#endregion


	#region Dragon Effect for nothing

	//把一个恐龙的材质赋给飞行时出现的那条恐龙
	private void PutTextureOnDragon(int _idx)
	{
		// Frees the previous copied texture and unloads the previous asset before loading "dragon"
		// plus the handler's zero-based index. The loaded asset is copied with Instantiate,
		// assigned to that model's material, then unloaded at once, so only the copy stays alive
		// until the next call or leaving the panel.
		if(this.thePic != null)
		{
			Destroy(this.thePic);
		}
		
		if(this.picDragon != null)
		{
			Resources.UnloadAsset(picDragon);
		}
		
		int idx = (int)PublicHolder.Instance.GlobalData.dragonHandler.Name - 1;
		this.picDragon = Resources.Load("dragon" + idx, typeof(Texture2D));
		this.thePic = (Texture2D)Instantiate(picDragon);
		
		CSNinja.singleNinja.Transporter[idx].renderer.material.mainTexture = this.thePic;
		
		Resources.UnloadAsset(picDragon);
	}
	
	public Transform TrDragonLv;
	public SpriteText STDragonLv;
	public PackedSprite PSDragonName;
	public SpriteText STDragonScore;
	public SpriteText STDragonDis;
	/// <summary>
	/// Shows distance and score bonus of whatever dragon dragonHandler points to, so callers must
	/// point it first.
	/// </summary>
	public void UpdateDragonView()
	{
		this.STDragonDis.Text = PublicHolder.Instance.GlobalData.dragonHandler.FlyDistance.ToString()+"m";
		this.STDragonScore.Text = PublicHolder.Instance.GlobalData.dragonHandler.DragonScoreAdd(false).ToString()+"%";
	}
	
	/// <summary>
	/// Sets a fixed local pose per position under this panel; a position outside 0 to 5 keeps its
	/// current pose.
	/// </summary>
	private void ResetDragonPosAndRot(int pos)
	{
		switch(pos)
		{
			case 0:
				CSNinja.singleNinja.TrDragon.localPosition = new Vector3(-118, 22, -20);
				CSNinja.singleNinja.TrDragon.localEulerAngles = new Vector3(-3, 180, 350);
				break;
			case 1:
				CSNinja.singleNinja.TrDragon.localPosition = new Vector3(-118, 20, -20);
				CSNinja.singleNinja.TrDragon.localEulerAngles = new Vector3(3, 180, 340);
				break;
			case 2:
				CSNinja.singleNinja.TrDragon.localPosition = new Vector3(-108, 15, -20);
				CSNinja.singleNinja.TrDragon.localEulerAngles = new Vector3(0, 180, -35);
				break;
			case 3:
				CSNinja.singleNinja.TrDragon.localPosition = new Vector3(-98, 25, -20);
				CSNinja.singleNinja.TrDragon.localEulerAngles = new Vector3(0, 0, 10);
				break;
			case 4:
				CSNinja.singleNinja.TrDragon.localPosition = new Vector3(-108, 12, -20);
				CSNinja.singleNinja.TrDragon.localEulerAngles = new Vector3(0, 180, -20);
				break;
			case 5:
				CSNinja.singleNinja.TrDragon.localPosition = new Vector3(-130, 20, -20);
				CSNinja.singleNinja.TrDragon.localEulerAngles = new Vector3(0, 180, 0);
				break;
			default:
				break;
		}
	}

	#endregion
#region buycoin

	
	
	private void ClickShowCoins()
	{
		CSBtnManager.singleBtnManager.ClickShowCoins();
	}
	
	private void ClickShowJade()
	{
		CSBtnManager.singleBtnManager.ClickShowJade();
	}

#endregion
#region leave
	
	/// <summary>
	/// The equipped dragon when ShowSelf ran; ClickDragonBackToShop compares against it.
	/// </summary>
	private byte preDragon;
	
	/// <summary>
	/// If the equipped dragon changed while the panel was open, the selection is sent to the server
	/// before leaving. If not, the panel closes at once.
	/// </summary>
	private void ClickDragonBackToShop()
	{
		if(this.preDragon != (byte)PublicHolder.Instance.GlobalData.ninjaInUse.DragonName)
		{
			if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
			{
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnChangeSelectDragon;
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnChangeSelectDragon;
				CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
				PublicHolder.Instance.GlobalData.EnableServer(false);
			}else
			{
				this.OnChangeSelectDragon(true);
			}
		}else
		{
			OnClickDragonBackToShop(true);
		}

	}
	
	private void OnChangeSelectDragon(bool isSuccess)
	{
		// Detaches from the status event, then on success sends SelectDragon with iDragonIndex,
		// the zero-based index set when a dragon was equipped.
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnChangeSelectDragon;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		if(isSuccess)
		{
			PublicHolder.Instance.NetworkCallback.Callback_SelectDragon_Event -= OnSelectDragon;
			PublicHolder.Instance.NetworkCallback.Callback_SelectDragon_Event += OnSelectDragon;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.client.SelectDragon(
			PublicHolder.Instance.GlobalData.myId, (byte)CSNinja.singleNinja.iDragonIndex, true);
		}
	}
	
	// 选择恐龙
	private void OnSelectDragon(bool isSuccess, Table tab)
	{
		// Column 0 is the result, and an unparseable value becomes 1, which takes the default
		// error branch. Results 0 and -2 both carry data: column 1 is the zero-based selected
		// dragon, and each DragonList entry i is reset from column 2 + i, so DragonKind 6 reads
		// columns 3 to 7. Only 0 closes the panel; -2 shows message 6 and stays open.
		PublicHolder.Instance.NetworkCallback.Callback_SelectDragon_Event -= OnSelectDragon;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		if(isSuccess)
		{
			int resultCode = 0;
			if(!int.TryParse(tab.Value[0][0], out resultCode))
			{
				resultCode = 1;
			}
			
			bool isSuccess2 = false;
			if(resultCode == 0
				|| resultCode == -2)
			{
				isSuccess2 = true;
			}
			
			if(isSuccess2)
			{
				byte selectDragonName = 0;
				if(!byte.TryParse(tab.Value[0][1], out selectDragonName))
				{
					selectDragonName = 0;
				}
				
				PublicHolder.Instance.GlobalData.DragonInuse = (DragonName)(selectDragonName+1);
				
				for(int i = 1; i < PublicHolder.Instance.GlobalData.DragonKind; i++)
				{
					PublicHolder.Instance.GlobalData.DragonList[i].Reset(tab.Value[0][2+i]);
				}
			}
			
			PublicHolder.Instance.GlobalData.Logger(" on select dragn " + resultCode.ToString(), false);
			
			switch(resultCode)
			{
				case 0:
				{
					OnClickDragonBackToShop(true);
					break;
				}
				case -2:
				{
					CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[6], 2.0f);
					CheckDragonLockState();
					UpdateDragonView();
					break;
				}
				default:
				{
					CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[7] + "Error Code:" + resultCode.ToString(), 2.0f);
					break;
				}
			}
		}
	}
	
	private void OnClickDragonBackToShop(bool isSuccess)
	{
		//选择恐龙
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		
		if(isSuccess)
		{
			// Before the panel is destroyed, every dragon model is hidden and moved under the
			// camera's parent. This keeps the shared CSNinja models from being destroyed with this
			// panel.
			CSBtnManager.singleBtnManager.ChangeAllMenuItemsState(true);
			
			for (int i = 0; i < CSNinja.singleNinja.Transporter.Length; i++)
			{
				CSNinja.singleNinja.Transporter[i].gameObject.SetActive(false);
				CSNinja.singleNinja.Transporter[i].parent = Camera.mainCamera.transform.parent;
			}
			
			// The player's own entries in the competition and friend lists get the equipped
			// dragon, so those lists show it without a reload.
			CSGlobalData.CompetitionProperty infoData = PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition.Find((CSGlobalData.CompetitionProperty obj) => obj == null ? false : obj.id == PublicHolder.Instance.GlobalData.myId);
			if(infoData != null)
			{
				infoData.dragon = PublicHolder.Instance.GlobalData.ninjaInUse.DragonName;
			}
			
			CSGlobalData.FriendProperty data = PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend.Find((CSGlobalData.FriendProperty obj) => obj == null ? false : obj.id == PublicHolder.Instance.GlobalData.myId);
			if(data != null)
			{
				data.dragon = PublicHolder.Instance.GlobalData.ninjaInUse.DragonName;
			}
			
			CSNinja.singleNinja.PlayAtMenuAnim();
			CSNinja.singleNinja.UpdateMenu1View();
			
			if(this.thePic != null)
			{
				Destroy(this.thePic);
			}
		
			if(this.picDragon != null)
			{
				Resources.UnloadAsset(picDragon);
			}
		
			// Destroying the panel triggers OnDestroy, which removes the select-dragon
			// subscriptions.
			Destroy(this.gameObject);
		
		}

	
	}

#endregion

#region FeedDragon

	/// <summary>
	/// Feeding is refused with no dragon, or with no feeds left while not fed. If not fed, it needs
	/// at least 2 energy, otherwise the energy shop opens, and then it sends a feed request. If fed
	/// and the reward time has come, it claims the reward. Otherwise it shows the nickname with
	/// message 8.
	/// </summary>
	private void ClickFeedDragon()
	{
		if(this.CurrentDraon == null
			|| (this.CurrentDraon.FeedNum <= 0 && !this.CurrentDraon.HasFeed))
		{
			return;
		}
		
		DicReward.Clear();
		if(!this.CurrentDraon.HasFeed)
		{
			if(PublicHolder.Instance.GlobalData.Energy.Energy < 2)
			{
				CSBtnManager.singleBtnManager.ShowBuyEnergy();
				return;
			}
			if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
			{
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickFeedDragon;
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnClickFeedDragon;
				CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
				PublicHolder.Instance.GlobalData.EnableServer(false);
			}else
			{
				this.OnClickFeedDragon(true);
			}
		}else if(DateTime.Now >= this.CurrentDraon.TimeToGetReward)
		{
			if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
			{
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnGetFeedReward;
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnGetFeedReward;
				CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
				PublicHolder.Instance.GlobalData.EnableServer(false);
			}else
			{
				this.OnGetFeedReward(true);
			}
		}else
		{
			
			CSReceiveRewardDialog.Instance.ShowReceivedWord(
			this.CurrentDraon.NickName 
			+ PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[8], 2.0f);
		}
	}
	
	private void OnGetFeedReward(bool isSuccess)
	{
		// Detaches from the status event, then on success sends the reward claim with the
		// zero-based index of CurrentDraon.
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnGetFeedReward;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		if(isSuccess)
		{
			PublicHolder.Instance.NetworkCallback.Callback_GetDragonFeedReward_Event -= OnGetDraonFeedReward;
			PublicHolder.Instance.NetworkCallback.Callback_GetDragonFeedReward_Event += OnGetDraonFeedReward;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.client.GetDragonFeedReward(
				PublicHolder.Instance.GlobalData.myId, (byte)(this.CurrentDraon.Name-1), true);
		}
	}
	
	
	/// <summary>
	/// Maps a reward type key to an amount for CSRewardDialog. AddRewardToDic keeps the first
	/// amount for a key and ignores later ones. For example, 50 coins stored under key 2 stay 50
	/// when the pitched reward is also key 2.
	/// </summary>
	private Dictionary<int, int> DicReward = new Dictionary<int, int>();
	
	private void AddRewardToDic(int _type, int _num)
	{
		if(!this.DicReward.ContainsKey(_type))
		{
			this.DicReward.Add(_type, _num);
		}
	}
	
	// 获取恐龙喂食奖励
	private void OnGetDraonFeedReward(bool isSuccess, Table tab)
	{
		// Column 0 is the result, and an unparseable value becomes -2, which matches no case. For
		// 0, column 1 is the zero-based dragon and must be below DragonKind - 1; feed state comes
		// from columns 2, 3 and 10. Column 4 is the reward kind, column 5 the amount gained,
		// column 6 that kind's new total, column 7 coins gained, and columns 8 and 9 the bank.
		PublicHolder.Instance.NetworkCallback.Callback_GetDragonFeedReward_Event -= OnGetDraonFeedReward;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		string dlgContent = string.Empty;
		this.DicReward.Clear();
		
		if(isSuccess && tab != null)
		{
	
			int resultCode = -2;
			
			if(!int.TryParse(tab.Value[0][0], out resultCode))
			{
				resultCode = -2;
			}
			
			byte dragonType = 0;
			switch(resultCode)
			{
				case 0:
				{
					if(!byte.TryParse(tab.Value[0][1], out dragonType))
					{
						dragonType = 0;
					}
					
					if(dragonType >= 0 && dragonType < PublicHolder.Instance.GlobalData.DragonKind - 1)
					{
						PublicHolder.Instance.GlobalData.DragonList[dragonType+1].ResetFeedState(
					    tab.Value[0][2], tab.Value[0][3], tab.Value[0][10]);
					    
					    byte pitcheDragonType = 0;
					    if(!byte.TryParse(tab.Value[0][4], out pitcheDragonType))
					    {
							pitcheDragonType = 0;
					    }
					    
					    int treasureNum = 0;
					    
					    if(!int.TryParse(tab.Value[0][5], out treasureNum))
					    {
							treasureNum = 0;
					    }
					    
					    int coinNum = 0;
					    if(!int.TryParse(tab.Value[0][7], out coinNum))
					    {
							coinNum = 0;
					    }
					    
					    if(coinNum > 0)
					    {
							AddRewardToDic(2, coinNum);
					    }
					    
					    PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][8], tab.Value[0][9], false);
					    if(treasureNum > 0)
					    {
						    // Each reward kind maps to a key for the reward dialog and to the
						    // store that receives the new total from column 6. Kinds 5 and 7 go to
						    // the bank, the others to treasures, and an unknown kind is skipped.
						    switch(pitcheDragonType)
						    {
							    case 0:
							    {
							    	AddRewardToDic(101, treasureNum);
									PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.OpenRush, tab.Value[0][6]);
									break;
							    }
							    
							    case 1:
							    {
							    	AddRewardToDic(102, treasureNum);
									PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Scroll, tab.Value[0][6]);
							    	break;
							    }
							    
							    case 2:
							    {
							    	AddRewardToDic(105, treasureNum);
							    	PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Wind, tab.Value[0][6]);
							    	break;
							    }
							    
							    case 3:
							    {
							    	AddRewardToDic(104, treasureNum);
							    	PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Fire, tab.Value[0][6]);
							    	break;
							    }
							    
							    case 4:
							    {
							    	AddRewardToDic(103, treasureNum);
							    	PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Thunder, tab.Value[0][6]);
							    	break;
							    }
							    
							    case 5:
							    {
							    	AddRewardToDic(2, treasureNum);
							    	PublicHolder.Instance.GlobalData.Bank.ResetCoin(tab.Value[0][6], false);
							    	break;
							    }
							    
							    case 6:
							    {
							    	AddRewardToDic(201, treasureNum);
							    	PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Hammer_Iron, tab.Value[0][6]);
							    	break;
							    }
							    
							    case 7:
							    {
							    	AddRewardToDic(1, treasureNum);
							    	PublicHolder.Instance.GlobalData.Bank.ResetJade(tab.Value[0][6], false);
							    	break;
							    }
							    
							    default:
							    break;
							    
						    }
					    

					    }
					}
					break;
				}

				// For -1 the feed state is refreshed only if the reply has all 11 columns, but the
				// message with the dragon's nickname and message 8 is always shown.
				case -1:
				{
					if(!byte.TryParse(tab.Value[0][1], out dragonType))
					{
						dragonType = 0;
					}
					
					// 不到时间
					if(tab.FieldCount >= 11 && dragonType >= 0 && dragonType < PublicHolder.Instance.GlobalData.DragonKind - 1)
					{
						PublicHolder.Instance.GlobalData.DragonList[dragonType+1].ResetFeedState(
					    tab.Value[0][2], tab.Value[0][3], tab.Value[0][10]);
					}
					
					dlgContent = PublicHolder.Instance.GlobalData.DragonList[dragonType+1].NickName 
						+ PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[8];
					break;
				}

				default:
				break;
			}
			
			// Refreshed before the dialog so the panel already shows the new feed state.
			ShowFeedState();
			
			if(this.DicReward.Count > 0)
			{
				// Random.Range with int bounds excludes 8, so rdm is 0 to 7. Values 0 to 6 pick
				// messages 9 to 15, and 7 falls to the default, message 16. Any "XX" in the chosen
				// text is replaced with the nickname.
				int rdm = UnityEngine.Random.Range(0,8);
				string strText = string.Empty;
				
				switch(rdm)
				{
					case 0:
					{
						strText = PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[9];
						break;
					}
					case 1:
					{
						strText = PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[10];
						break;
					}
					case 2:
					{
						strText = PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[11];
						break;
					}
					case 3:
					{
						strText = PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[12];
						break;
					}
					case 4:
					{
						strText = PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[13];
						break;
					}
					case 5:
					{
						strText = PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[14];
						break;
					}
					case 6:
					{
						strText = PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[15];
						break;
					}
					
					default:
					{
						strText = PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[16];
						break;
					}
				}
				
				strText = strText.Replace("XX", this.CurrentDraon.NickName);
				
				GameObject rewardDlgObj = (GameObject)Instantiate(this.ObjReward);
				rewardDlgObj.GetComponent<CSRewardDialog>().ShowReward(this.DicReward, string.Empty, string.Empty, string.Empty);
				rewardDlgObj.GetComponent<CSRewardDialog>().ShowTitleContent(PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[17], strText);
                            
			}
		}
		if(!string.IsNullOrEmpty(dlgContent))
		{
			CSReceiveRewardDialog.Instance.ShowReceivedWord(dlgContent, 2.0f);
		}

	}
	
	private void OnClickFeedDragon(bool isSuccess)
	{
		// Detaches from the status event, then on success sends the feed request for
		// CurrentDraon's zero-based index.
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickFeedDragon;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		if(isSuccess)
		{
			PublicHolder.Instance.NetworkCallback.Callback_FeedDragon_Event -= OnFeedDragon;
			PublicHolder.Instance.NetworkCallback.Callback_FeedDragon_Event += OnFeedDragon;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.client.FeedDragon(
				PublicHolder.Instance.GlobalData.myId, (byte)(this.CurrentDraon.Name-1), true);
		}
	}
	
	/// <summary>
	/// Column 0 is the result, and an unparseable value becomes -1. Codes 0, -2, -1 and -3 choose
	/// messages 18 to 21. Code 0 also plays the level-up animation, reports the FeedDragon activity
	/// and plays a sound for Black, Green, Cute and Phenix; Satan gets none.
	/// </summary>
	private void OnFeedDragon(bool isSuccess, Table tab)
	{
		PublicHolder.Instance.NetworkCallback.Callback_FeedDragon_Event -= OnFeedDragon;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		string dlgContent = string.Empty;
		if(isSuccess && tab != null)
		{
			int resultCode = 0;
			if(!int.TryParse(tab.Value[0][0], out resultCode))
			{
				resultCode = -1;
			}
			
			switch(resultCode)
			{
				case 0:
				{
					CSNinja.singleNinja.DragonAnim.animation.Play("lvlup");
					dlgContent = PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[18];	
					
					PublicHolder.Instance.GlobalData.CheckIfNeedReadSystemActivity(ActivityType.FeedDragon, 1);
					
					if(this.CurrentDraon != null)
					{
						switch(this.CurrentDraon.Name)
						{
							case DragonName.BlackDragon:
							{
								CSAudioControl.singleAudio.PlayAu_BlackDragonSound();
								break;
							}
							case DragonName.GreenDragon:
							{
								CSAudioControl.singleAudio.PlayAu_GreenDragonSound();
								break;
							}
							case DragonName.CuteDragon:
							{
								CSAudioControl.singleAudio.PlayAu_CuteDragonSound();
								break;
							}
							case DragonName.Phenix:
							{
								CSAudioControl.singleAudio.PlayAu_PhenixSound();
								break;
							}
							default:
							break;
						}
					}
			
					break;
				}
					
				case -2:
				{
					dlgContent = PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[19];	
					break;
				}
				
				case -1:
				{
					dlgContent = PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[20];	
					break;
				}
				
				case -3:
				{
					dlgContent = PublicHolder.Instance.WordsInNinja.StrWordsInDragonControl[21];	
					break;
				}
				
				default:
				break;
			}
			
			// Results 0, -3 and -2 carry data: column 1 is the zero-based dragon, feed state comes
			// from columns 2, 3 and 6, and energy from columns 4 and 5. The dragon index must be
			// below DragonKind - 1 before anything is applied.
			if(resultCode == 0
				|| resultCode == -3
				|| resultCode == -2)
			{
				byte dragonName = 0;
				if(!byte.TryParse(tab.Value[0][1], out dragonName))
				{
					dragonName = 0;
				}
				
				if(dragonName >= 0 && dragonName < PublicHolder.Instance.GlobalData.DragonKind - 1)
				{
					PublicHolder.Instance.GlobalData.DragonList[dragonName+1].ResetFeedState(
					tab.Value[0][2], tab.Value[0][3], tab.Value[0][6]);
					PublicHolder.Instance.GlobalData.Energy.Reset(tab.Value[0][4], tab.Value[0][5]);
					
		
					ShowFeedState();
				}
				
			}
			
		}
		if(!string.IsNullOrEmpty(dlgContent))
		{
			CSReceiveRewardDialog.Instance.ShowReceivedWord(dlgContent, 2.0f);
		}
	}

#endregion FeedDragon
	
		private void OnDestroy()
	{
		// Updates the feed reward count shown by the button manager, and removes the select-dragon
		// handlers so a reply arriving after destruction does not call into this object.
		CSBtnManager.singleBtnManager.ShowDragonFeedRewardNum();
		
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnChangeSelectDragon;
		PublicHolder.Instance.NetworkCallback.Callback_SelectDragon_Event -= OnSelectDragon;
	}
	
	private void OnEnable()
	{
		// The carousel and detail view are rebuilt on every enable. The fly animation is checked
		// again 0.2 s later, after ShowDragon has swapped the shared model in.
		ShowSelf();
		Invoke("EnsureDragonFly", 0.2f);
	}
	
	private void EnsureDragonFly()
	{
		// Starts "fly" only when nothing is playing, so an animation already running, such as
		// "lvlup", is not cut off.
		if(!CSNinja.singleNinja.DragonAnim.animation.isPlaying)
		{
			CSNinja.singleNinja.DragonAnim.animation.Play("fly");
		}
	}
}
