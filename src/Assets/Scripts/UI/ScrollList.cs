/*
 * Shows a vertically scrolling grid of BanWeaponIcon tiles inside a fixed world-space window whose
 * top-left corner is this transform. All icons are children of a generated "ScrollParent" object,
 * and the scroll offset is that object's y distance from this transform. The pointer callbacks
 * drag that object. Releasing inside the range hands control to Update, which runs friction-based
 * Inertia; an overshoot goes to a Bounds spring that returns the offset to the nearest edge of
 * [f_MinOffset (0), f_MaxOffset]. After every move, UpdateData recycles icons that drift a row
 * past the window, and CalculateAllBounds clips registered meshes to the window. OnInit (or
 * AllReset) must run before icons are added or input arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScrollList : RedUILisener
{   
    /// <summary>
    /// Vertical screen-pixel travel from the press point beyond which the press counts as a drag,
    /// which cancels both tap and hold.
    /// </summary>
    public const float F_HoldDownOffset = 5f;

    public UnityEngine.Camera uiCamera;

	public bool b_NeedAnimation = true;
	public bool b_MoveEnable = true;

	public int I_Lie = 5 ;
	public int I_Hang = 6 ;

    /// <summary>
    /// Extra scroll range added after the computed maximum has been clamped to zero or more.
    /// </summary>
    public int f_MaxOffSetAdd = 0;

    public float f_TileWidth = 1;
    public float f_TileHeight = 1;

    public float f_LieSpace = 0.2f;
    public float f_HangSpace = 0.2f;

    /// <summary>
    /// Margin on each side of the grid; width and height both count it twice.
    /// </summary>
    public float f_EndSpace = 0.5f;

	public bool b_drawGizmos = true;
	public Color gizmosColor = Color.red;
	public Color itemColor;

	public ProcessBar processBar;

    public delegate void OnTapDelegate(int index);
    public delegate void OnHoldDelegate(int index);
    /// <summary>
    /// UpdateData invokes this event directly, so a subscriber must be attached before icons can be
    /// recycled.
    /// </summary>
    public delegate void OnReadIconDelegate(BanWeaponIcon icon, BanWeapon weapon);
    public event OnTapDelegate myOnTapDeletate;
    public event OnHoldDelegate myOnHoldDelegate;
    public event OnReadIconDelegate myOnReadIconDelegate;

	/// <summary>
	/// A press released sooner than this many seconds counts as a tap.
	/// </summary>
	[HideInInspector]
	public float f_TapTime = 0.3f;
    public float f_HoldDownTime = 1f;
    /// <summary>
    /// Factor applied to the pressed icon's localScale while it is held down.
    /// </summary>
    public float f_AnimScale = 1.1f;

    public int I_HangMax
    {
        // Two rows more than are visible, so a spare row of icons sits beyond the window for
        // UpdateData to recycle.
        get {
            return I_Hang + 2;//1及2为边缘
        }
    }

    public int i_MaxCount
    {
        get {
            // Data slots covered by the icon pool; shifting an icon by I_HangMax rows moves its
            // data index by exactly this much, e.g. 5 × (6 + 2) = 40.
            return I_Lie * I_HangMax;
        }
    }

    public float f_Left
    {
        // The window's edges in world space: it extends right by f_WidthInWorld and down by
        // f_HeightInWorld from this transform.
        get
        {
            return transform.position.x;
        }
    }
    public float f_Right
    {
        get
        {
            return f_WidthInWorld + transform.position.x;
        }
    }
    public float f_Up
    {
        get
        {
            return transform.position.y;
        }
    }
    public float f_Down
    {
        get
        {
            return -f_HeightInWorld + transform.position.y;
        }
    }
	/// <summary>
	/// Meshes clipped to the window after each move; see CalculateBounds.
	/// </summary>
	List<ClipItem> list_ClipItem = new List<ClipItem>();
	/// <summary>
	/// The pooled icons, parented under go_ScrollParent; their count is independent of the data
	/// count.
	/// </summary>
	public List<BanWeaponIcon> list_ScrollItem = new List<BanWeaponIcon>();

    /// <summary>
    /// Holds the list passed to SetData by reference, not a copy.
    /// </summary>
    List<BanWeapon> list_Data = new List<BanWeapon>();

	/// <summary>
	/// Placeholder range until CalculateMaxOffset or CalculateMaxOffset2 recomputes it from the
	/// data.
	/// </summary>
	float f_MaxOffset = 200;

    public int I_HangAll
    {
        get
        {
            // Rounds up to whole rows: 23 items with 5 per row give 4 + 1 = 5 rows; an empty list
            // gives 0.
            return list_Data.Count / I_Lie + (list_Data.Count % I_Lie > 0 ? 1 : 0);
        }
    }

	/// <summary>
	/// Destroys the pooled icons and returns to the top. Clip items and data stay registered.
	/// </summary>
	public void ClearScroll()
	{
		foreach(BanWeaponIcon icon in list_ScrollItem)
		{
			if(icon != null)
			{
                GameObject.Destroy(icon.gameObject);
			}
		}
		list_ScrollItem.Clear();
		go_ScrollParent.transform.position = this.transform.position;
		f_Offset = 0;
	}

    public void SetData(List<BanWeapon> list)
    {   
        // Only the reference changes; the scroll range is refreshed only when UpdateHeight or
        // CalculateMaxOffset2 runs again.
        list_Data = list;
    }

    /// <summary>
    /// Recycles pooled icons. An icon more than one row pitch above the window moves down I_HangMax
    /// pitches and is rebound to index + i_MaxCount. One more than a pitch below the window moves
    /// up and is rebound to index − i_MaxCount. With 5 per row and 8 pool rows, the icon showing
    /// item 3 becomes item 43. If the new index falls outside the data, the icon is left where it
    /// is. This relies on referWeapon.index matching the slot the icon currently shows.
    /// </summary>
    public void UpdateData()
    {   
        for (int i = 0; i < list_ScrollItem.Count; i++)
        {
            BanWeaponIcon icon = list_ScrollItem[i];
            if (icon.transform.position.y > f_Up + f_TileHeight + f_HangSpace)
            {
                int newIndex = icon.referWeapon.index + i_MaxCount;
                if (newIndex < list_Data.Count)
                {
                    icon.transform.position += Vector3.down * I_HangMax * (f_TileHeight + f_HangSpace);
                    myOnReadIconDelegate(icon, list_Data[newIndex]);
                }
            }
            else if (icon.transform.position.y < f_Down - f_TileHeight - f_HangSpace)
            {   
                int newIndex = icon.referWeapon.index - i_MaxCount;
                if (newIndex >= 0)
                {
                    icon.transform.position += Vector3.up * I_HangMax * (f_TileHeight + f_HangSpace);
                    myOnReadIconDelegate(icon, list_Data[newIndex]);
                }
            }
        }
    }

	public float f_HeightInWorld
	{
		// Margins plus gaps plus tiles; with the defaults this is 2·0.5 + 5·0.2 + 6·1 = 8 world
		// units.
		get{return 2 * f_EndSpace + (I_Hang - 1) * f_HangSpace + I_Hang * f_TileHeight;}
	}

	public float f_WidthInWorld
	{
		// With the defaults this is 2·0.5 + 4·0.2 + 5·1 = 6.8 world units.
		get{return 2 * f_EndSpace + (I_Lie - 1) * f_LieSpace + I_Lie * f_TileWidth;}
	}

	/// <summary>
	/// Parent of all icons; moving it scrolls them all at once.
	/// </summary>
	GameObject go_ScrollParent;
	float f_HeightInScreen;
	/// <summary>
	/// Committed scroll offset in world units; positive values mean the content has moved up.
	/// </summary>
	float f_Offset;
	float f_MinOffset;
	Vector3 v3_StartMousePos;
	/// <summary>
	/// World units per screen pixel, set in UpdateHeight and used to turn drag distance into
	/// offset.
	/// </summary>
	float f_WorldInScreenRate;
	/// <summary>
	/// Release velocity in world units per second, consumed by the Inertia state.
	/// </summary>
	float f_Speed;
	float f_BoundsTarget;

    /// <summary>
    /// Destroying the old parent also destroys the icons under it, so only the lists need clearing.
    /// Clip item objects are not destroyed here.
    /// </summary>
    public void AllReset()
    { 
		f_Offset = 0;
		if(go_ScrollParent != null)
		{
			GameObject.Destroy(go_ScrollParent);
		}
		go_ScrollParent = new GameObject("ScrollParent");
		go_ScrollParent.transform.position = this.transform.position;
		go_ScrollParent.transform.parent = this.transform;
		list_ClipItem.Clear();
		list_ScrollItem.Clear();
        list_ScrollPosRecorder.Clear();
    }

	public void AddClipItem(GameObject go)
	{   
		// curPosInfo starts as In, so an item that is inside on its first check gets no SetClip
		// call.
		ForMiniItween.MeshAnim meshAnim = go.AddComponent<ForMiniItween.MeshAnim>();
		meshAnim.Init(ForMiniItween.MeshAnim.vertexIndexType_2);
		list_ClipItem.Add(new ClipItem(go, meshAnim));
	}

	public void AddClipItem(GameObject go, int[] vertexType)
	{   
		ForMiniItween.MeshAnim meshAnim = go.AddComponent<ForMiniItween.MeshAnim>();
		meshAnim.Init(vertexType);
		list_ClipItem.Add(new ClipItem(go, meshAnim));
	}

	public void AddScrollItem(BanWeaponIcon icon)
	{
		// Parenting is what makes the icon follow the scroll, so go_ScrollParent must already
		// exist.
		icon.transform.parent = go_ScrollParent.transform;
		list_ScrollItem.Add(icon);
	}

	public Vector3 GetPos(int index)
	{
        // Returns the tile centre relative to the scroll parent. Index 7 with 5 per row gives row
        // 1, column 2: x = 0.5 + 0.5 + 1.2·2 = 3.4 and y = −(0.5 + 0.5 + 1.2·1) = −2.2 with the
        // defaults.
        int hang = index / I_Lie;
        int lie = index % I_Lie;
        return go_ScrollParent.transform.position + new Vector3(f_EndSpace + f_TileWidth / 2 + (f_TileWidth + f_LieSpace) * lie, -f_EndSpace - f_TileHeight / 2 - (f_TileHeight + f_HangSpace) * hang, 0);
    }

	bool b_Inited = false;

	public void OnInit()
	{
		// Later calls return early, so the collider and the parent are created only once.
		if(b_Inited)
		{
			return;
		}
		b_Inited = true;
		list_ClipItem = new List<ClipItem>();
		go_ScrollParent = new GameObject("ScrollParent");
		go_ScrollParent.transform.position = this.transform.position;
		go_ScrollParent.transform.parent = this.transform;

		// Needs uiCamera already assigned, because the scale and range are measured through it.
		UpdateHeight();
		GenerateCollider();
	}

    /// <summary>
    /// Drag while the pointer is down, Inertia while coasting after release, Bounds while springing
    /// back to an edge, and Normal when idle.
    /// </summary>
    public enum State
    { 
        Drag,
        Normal,
        Bounds,
        Inertia,
    }

    private State myState = State.Normal;

    /// <summary>
    /// 摩擦力
    /// </summary>
    float f_Friction = 1.2f;

    /// <summary>
    /// 速度平方常量
    /// </summary>
    float i_Friction = 1.0f;

    /// <summary>
    /// 基础摩擦力
    /// </summary>
    float f_FrictionBase = 10;

    /// <summary>
    /// 用以计算速度的采样数
    /// </summary>
    int i_TakeSampleCount = 5;

    /// <summary>
    /// Recent (offset, deltaTime) samples, capped at i_TakeSampleCount, used to estimate the
    /// release speed.
    /// </summary>
    List<ScrollPosRecorder> list_ScrollPosRecorder = new List<ScrollPosRecorder>();
    /// <summary>
    /// 回弹速度
    /// </summary>
    float f_BoundsReturnSpeed = 10;

    /// <summary>
    /// Advances the post-release motion; Drag and Normal do nothing here because the pointer
    /// callbacks move the content themselves.
    /// </summary>
    void Update()
    {
        switch (myState)
        {
            case State.Drag:
            case State.Normal:
                break;
            case State.Inertia:

                int dir = 0;

                if (f_Speed > 0)
                {
                    dir = 1;
                }
                else if (f_Speed < 0)
                {
                    dir = -1;
                }

                // Speed is exactly zero, for example after a release with no movement, so there is
                // nothing to coast.
                if (dir == 0)
                {
                    //速度变为0，一切都将停止

                    //但为了美观，还是先回弹回来吧。
                    if (f_Offset < f_MinOffset)
                    {
                        f_BoundsTarget = f_MinOffset;
                        myState = State.Bounds;
                    }
                    else if (f_Offset > f_MaxOffset)
                    {
                        f_BoundsTarget = f_MaxOffset;
                        myState = State.Bounds;
                    }
                    else//没有超出界限，好好呆着挺好
                    {
                        myState = State.Normal;
                    }

                    return;
                }


                float oldSpeed = f_Speed;
                float nowSpeed = Mathf.Abs(f_Speed);
                //速度平方
                float squareSpeed = Mathf.Pow(nowSpeed, i_Friction) * f_Friction;
                // Sign of the speed, ±1, so the friction always opposes the motion.
                float d = f_Speed / nowSpeed;
                f_Speed = f_Speed - d * Time.deltaTime * (squareSpeed +f_FrictionBase); //方向应该反向

                go_ScrollParent.transform.position += new Vector3(0, f_Speed * Time.deltaTime, 0);
                UpdateData();

                // Re-read from the parent so the committed offset matches the actual displacement.
                f_Offset = GetOffset();
                UpdateProcessBar(f_Offset);

                CalculateAllBounds();

                if (f_Offset < f_MinOffset)
                {
                    f_BoundsTarget = f_MinOffset;
                    myState = State.Bounds;
                }
                else if (f_Offset > f_MaxOffset)
                {
                    f_BoundsTarget = f_MaxOffset;
                    myState = State.Bounds;
                }
                else if (f_Speed * oldSpeed <= 0)//方向改变，速度改变，归零。
                {
                    myState = State.Normal;
                }

                break;
            case State.Bounds:
                // Exponential approach: each frame closes the fraction deltaTime·10 of the
                // remaining gap (0.2 at 50 fps), then snaps to the target once it is within 0.001.
                f_Offset = Mathf.Lerp(f_Offset, f_BoundsTarget, Time.deltaTime * f_BoundsReturnSpeed);
                if (Mathf.Abs(f_Offset - f_BoundsTarget) < 0.001f)
                {
                    f_Offset = f_BoundsTarget;
                    myState = State.Normal;
                }
                UpdateProcessBar(f_Offset);

                go_ScrollParent.transform.position = transform.position + new Vector3(0, f_Offset, 0);
                UpdateData();

                CalculateAllBounds();
                break;
        }
    }

	public bool b_Dragable = true;
	float GetOffset()
	{
		return (go_ScrollParent.transform.position.y - transform.position.y);
	}
	/// <summary>
	/// The parameterless overload defers the range calculation by one frame.
	/// </summary>
	void UpdateHeight()
	{
		UpdateHeight(false);
	}

    public void UpdateHeight(bool b_CalculateMaxOffsetDirectly)
    {
        // Projects the window's top and bottom edges through uiCamera to get its height in pixels.
        // For example, 8 world units over 400 pixels with rect height 1 gives 0.02 world units per
        // pixel.
        f_HeightInScreen = Mathf.Abs(uiCamera.WorldToScreenPoint(transform.position).y - uiCamera.WorldToScreenPoint(new Vector3(transform.position.x, transform.position.y - f_HeightInWorld, transform.position.z)).y);

        f_WorldInScreenRate = f_HeightInWorld / (f_HeightInScreen * uiCamera.rect.height);
        if (b_CalculateMaxOffsetDirectly)
        {
            CalculateMaxOffset2();
        }
        else
        {
            // StartCoroutine needs this component's object to be active.
            StartCoroutine(CalculateMaxOffset());
        }
    }

    void UpdateProcessBar(float offset)
    {
        if (processBar != null)
        {
            // Start and end are fractions of the total content height, which is the range plus the
            // window height. With max 4, min 0 and height 8, an offset of 2 gives 2/12 ≈ 0.17 and
            // 10/12 ≈ 0.83.
            processBar.f_Start = (offset) / (f_MaxOffset - f_MinOffset + f_HeightInWorld);
            processBar.f_End = (offset + f_HeightInWorld) / (f_MaxOffset - f_MinOffset + f_HeightInWorld);
        }
    }

	public void CalculateMaxOffset2()
	{   
		if(processBar != null)
        {   
            // The bar is hidden while the range is recomputed and shown again once it is current.
            processBar.renderer.enabled = false;
        }
		// Content height minus window height. With 5 per row, 50 items make 10 rows: 1 + 1.8 + 10
		// − 8 = 4.8. 23 items make 5 rows: 1 + 0.8 + 5 − 8 = −1.2, which clamps to 0, so nothing
		// scrolls.
		f_MaxOffset = 2f * f_EndSpace + (I_HangAll - 1) * f_HangSpace + I_HangAll * f_TileHeight - f_HeightInWorld;
		if(f_MaxOffset < 0)
		{
			f_MaxOffset = 0;
		}

        f_MaxOffset += f_MaxOffSetAdd;

		if(processBar != null)
		{
			processBar.renderer.enabled = true;
			UpdateProcessBar(f_Offset);;
		}
	}

    IEnumerator CalculateMaxOffset()
    {
        if (processBar != null)
        {
            processBar.renderer.enabled = false;
        }
        // Waits one frame, then runs the same calculation as CalculateMaxOffset2.
        yield return null;
        f_MaxOffset = 2f * f_EndSpace + (I_HangAll - 1) * f_HangSpace + I_HangAll * f_TileHeight - f_HeightInWorld;
        if (f_MaxOffset < 0)
        {
            f_MaxOffset = 0;
        }

        f_MaxOffset += f_MaxOffSetAdd;

        if (processBar != null)
        {
            processBar.renderer.enabled = true;
            UpdateProcessBar(f_Offset); ;
        }
    }

    /// <summary>
    /// Clears the tap and hold subscribers only; myOnReadIconDelegate keeps its subscribers.
    /// </summary>
    public void ResumeDelegate()
    {
        myOnTapDeletate = null;
        myOnHoldDelegate = null;
    }

	void GenerateCollider()
	{
		BoxCollider collider = this.gameObject.AddComponent<BoxCollider>();
		// The collider covers the window, hanging down and to the right of this transform. It is
		// 1.2 times as wide as the window and has zero depth.
		collider.center = new Vector3(f_WidthInWorld / 2f, -f_HeightInWorld / 2f, 0f);
		collider.size = new Vector3(f_WidthInWorld * 1.2f, f_HeightInWorld, 0f);
	}

	bool PtInRect(float ptX, float ptY, float left, float right, float up, float down)
	{
		// The rectangle is given relative to this transform and shifted into world space; its
		// edges count as inside.
		left += transform.position.x;
		right += transform.position.x;
		up += transform.position.y;
		down += transform.position.y;

		if(ptX >= left && ptX <= right && ptY >= down && ptY <= up)
		{
			return true;
		}

		return false;
	}

	int ClickWhat(Vector3 mousePostion)
	{   
        // Hit-tests each pooled icon's tile rectangle around its world position and returns the
        // data index of the first hit, or −1 when no tile is under the pointer.
        Vector3 v3_Pos = uiCamera.ScreenToWorldPoint(mousePostion);

		for(int i = 0 ; i < list_ScrollItem.Count ; i ++)
		{
			Vector3 pos = list_ScrollItem[i].transform.position;
			if(BanTools.PtInRect(v3_Pos.x, v3_Pos.y, pos.x - f_TileWidth / 2, pos.x + f_TileWidth / 2, pos.y + f_TileHeight / 2, pos.y - f_TileHeight / 2))
			{
				return list_ScrollItem[i].referWeapon.index;
			}
		}

        return -1;
	}

	/// <summary>
	/// Data index under the current press, or −1.
	/// </summary>
	int i_ClickIndex = -1;

    //独立的点击状态机  
    float f_PressStartTime;
    /// <summary>
    /// Set once the press has moved more than F_HoldDownOffset pixels vertically.
    /// </summary>
    bool b_DraggedBig = false;
    Vector3 v3_PressStartScreenPos;
    Vector3 v3_TempScale;

    public override void OnRedMouseDown(Vector3 mousePosition)
    {
        // When dragging is off, the press records nothing, so the tap and hold checks see the
        // previous press's values.
        if (!b_Dragable)
        {
            return;
        }
        f_PressStartTime = Time.time;
        v3_PressStartScreenPos = mousePosition;
        i_ClickIndex = ClickWhat(mousePosition);
        b_DraggedBig = false;

        // Entering Drag stops any Inertia or Bounds motion, and the sample list restarts from the
        // current offset.
        myState = State.Drag;
        v3_StartMousePos = mousePosition;
        list_ScrollPosRecorder.Clear();
        list_ScrollPosRecorder.Add(new ScrollPosRecorder(f_Offset, Time.deltaTime));

        if (b_NeedAnimation && i_ClickIndex >= 0 && i_ClickIndex < list_Data.Count)
        {
            //开始动画
            tempClick = i_ClickIndex;
            // The icon is found through the data item, so it must currently be bound to one; its
            // original scale is saved for the release.
            BanWeaponIcon icon = list_Data[i_ClickIndex].banWeaponIcon;
            if (icon != null)
            {
                v3_TempScale = icon.transform.localScale;
                icon.transform.localScale = v3_TempScale * f_AnimScale;
            }
        }
    }

    /// <summary>
    /// Data index whose icon is enlarged, or −1 once it has been restored.
    /// </summary>
    int tempClick = -1;
    public override void OnRedMouseUp(Vector3 mousePosition)
    {
        if (b_NeedAnimation && tempClick >= 0 && tempClick < list_Data.Count)
        {
            BanWeaponIcon icon = list_Data[tempClick].banWeaponIcon;
            if (icon != null)
            {
                icon.transform.localScale = v3_TempScale;
                tempClick = -1;
            }
            else
            {
                Debug.Log("come here");
            }
            
        }

        //判定点击
        if (i_ClickIndex != -1 && !b_DraggedBig && Time.time - f_PressStartTime < f_TapTime && myOnTapDeletate != null)
        {
            myOnTapDeletate(i_ClickIndex);
        }

		if(go_ScrollParent == null)
		{
			return;
		}

		if(!b_MoveEnable)
		{
			return;
		}

        //判定拖动
        if (myState == State.Drag)
        {   
			// Reads Input.mousePosition rather than the argument. The delta is taken from the
			// press point and halved, so f_Offset is committed only here. A 100-pixel drag at 0.02
			// world units per pixel moves the offset 1.0 unit.
			float deltaOffset = (Input.mousePosition.y - v3_StartMousePos.y) * f_WorldInScreenRate / 2f;
			float targetOffset = f_Offset + deltaOffset;

			f_Offset = targetOffset;
			
			UpdateProcessBar(f_Offset);

			// An overshoot springs to the nearest edge; otherwise the content coasts with the
			// sampled speed.
			if(f_Offset < f_MinOffset)
			{
				f_BoundsTarget = f_MinOffset;
				myState = State.Bounds;
			}
			else if(f_Offset > f_MaxOffset)
			{
				f_BoundsTarget = f_MaxOffset;
				myState = State.Bounds;
			}
			else//没有超出界限
			{
                myState = State.Inertia;
			}
            //设置目标，并换状态。
            go_ScrollParent.transform.position = transform.position + new Vector3(0, targetOffset, 0);
            UpdateData();
			
			CalculateAllBounds();


            // Drops the oldest sample first, so at most i_TakeSampleCount samples are kept.
            if (list_ScrollPosRecorder.Count >= i_TakeSampleCount)
            {
                list_ScrollPosRecorder.RemoveAt(0);
            }

            list_ScrollPosRecorder.Add(new ScrollPosRecorder(targetOffset, Time.deltaTime));

            float f_TotalTime = 0;
            foreach (ScrollPosRecorder recorder in list_ScrollPosRecorder)
			{
				f_TotalTime += recorder.f_DeltaTime;
			}

            // Net offset change over the summed frame times of all samples, the first included.
            // For example, 0 → 1.0 over samples totalling 0.1 s gives 10 units/s.
            f_Speed = (list_ScrollPosRecorder[list_ScrollPosRecorder.Count - 1].f_Offset - list_ScrollPosRecorder[0].f_Offset) / f_TotalTime;           
        }
    }

	public override void OnRedMouseMove(Vector3 mousePosition)
	{   
		if(!b_MoveEnable)
		{
			return;
		}
        // Only vertical travel is measured, so horizontal movement never cancels a tap or hold.
        if (Mathf.Abs(mousePosition.y - v3_PressStartScreenPos.y) > F_HoldDownOffset)
        {
            b_DraggedBig = true;    
        }

        // A hold fires once the press lasts f_HoldDownTime without a large drag. The icon's scale
        // is restored, and the camera's RedUICamera is then asked to drop the current listener.
        if (i_ClickIndex != -1 && !b_DraggedBig && Time.time - f_PressStartTime >= f_HoldDownTime && myOnHoldDelegate != null)
        {	
        	if (b_NeedAnimation && tempClick >= 0 && tempClick < list_Data.Count)
		    {
		        BanWeaponIcon icon = list_Data[tempClick].banWeaponIcon;
		        if (icon != null)
		        {
		            icon.transform.localScale = v3_TempScale;
		        }
		        else
		        {
		            Debug.Log("come here");
		        }
		        
		    }
            myOnHoldDelegate(i_ClickIndex);
			this.uiCamera.GetComponent<RedUICamera>().RemoveCurListener();
        }

        if(myState == State.Drag)
        {   
			// The content follows the pointer from the committed f_Offset without changing it; the
			// release commits the final value.
			float deltaOffset = (Input.mousePosition.y - v3_StartMousePos.y) * f_WorldInScreenRate / 2f;
			float targetOffset = f_Offset + deltaOffset;
			
			UpdateProcessBar(targetOffset);

            //设置目标，并换状态。
            go_ScrollParent.transform.position = transform.position + new Vector3(0, targetOffset, 0);
            UpdateData();
            CalculateAllBounds();

            if (list_ScrollPosRecorder.Count >= i_TakeSampleCount)
            {
                list_ScrollPosRecorder.RemoveAt(0);
            }

            list_ScrollPosRecorder.Add(new ScrollPosRecorder(targetOffset, Time.deltaTime));
        }
		
    }

    public int GetScrollListCount()
    {
        return list_ScrollItem.Count;
    }

    /// <summary>
    /// Indexes the icon pool, not the data list; returns null past the end.
    /// </summary>
    public BanWeaponIcon GetWeaponIcon(int index)
    {
        if (index < list_ScrollItem.Count)
        {
            return list_ScrollItem[index];
        }
        return null;
    }

	public void CalculateAllBounds()
	{
		for(int i = 0; i < list_ClipItem.Count ; i ++)
		{
			CalculateBounds(list_ClipItem[i]);
		}
	}

	/// <summary>
	/// Part straddles a window edge, In lies strictly inside, and Out lies entirely past an edge.
	/// </summary>
	public enum BoundsWithRect
	{
		Part,
		In,
		Out,
	}

	/// <summary>
	/// Shows and hides mesh renderers and sets each item's visible span. As used here, SetClip
	/// takes the span in bounds coordinates normalized from left and bottom: x-from, x-to, y-to,
	/// y-from. Fully inside is (0, 1, 1, 0), which is applied only on entering In.
	/// </summary>
	void CalculateBounds(ClipItem item)
	{	
		BoundsWithRect rect = IsBoundsInRect(item.go.renderer.bounds);

		switch(rect)
		{
		case BoundsWithRect.In:
            if (item.curPosInfo != BoundsWithRect.In)
            {
                item.meshAnim.SetClip(0, 1, 1, 0);
                item.go.renderer.enabled = true;
				item.curPosInfo = BoundsWithRect.In;
			}
			return;
		case BoundsWithRect.Out:
            if (item.curPosInfo != BoundsWithRect.Out)
            {
                item.go.renderer.enabled = false;
				item.curPosInfo = BoundsWithRect.Out;
			}
			return;
		case BoundsWithRect.Part:
			item.go.renderer.enabled = true;
			item.curPosInfo = BoundsWithRect.Part;
			break;
		}
		Bounds bounds  = item.go.renderer.bounds ;
		ForMiniItween.MeshAnim meshAnim  = item.meshAnim;

		float boundsLeft = (float)(bounds.center.x - bounds.extents.x);
		float boundsRight = (float)(bounds.center.x + bounds.extents.x);
		float boundsUp = (float)(bounds.center.y + bounds.extents.y);
		float boundsDown = (float)(bounds.center.y - bounds.extents.y);
		
		int kind = -1;
		
		// Sorts a straddling item by the edges it crosses, numbered clockwise from the top-left: 0
		// top-left, 1 top, 2 top-right, 3 right, 4 bottom-right, 5 bottom, 6 bottom-left, 7 left.
		// The left edge is tested first.
		if(boundsLeft < f_Left)
		{
			if(boundsUp > f_Up)
			{
				kind = 0;
			}
			else if(boundsUp < f_Up && boundsDown > f_Down)
			{
				kind = 7;
			}
			else
			{
				kind = 6;
			}
		}
		else if(boundsLeft > f_Left && boundsRight < f_Right)
		{
			if(boundsUp > f_Up)
			{
				kind = 1;
			}
			else if(boundsUp < f_Up && boundsDown > f_Down)
			{
				Debug.Log("？？？？？？？？？？？？？！21");
			}
			else
			{
				kind = 5;
			}
		}
		else
		{
			if(boundsUp > f_Up)
			{
				kind = 2;
			}
			else if(boundsUp < f_Up && boundsDown > f_Down)
			{
				kind = 3;
			}
			else
			{
				kind = 4;
			}
		}
		
		switch(kind)
		{
		case 0:
			// The fraction cut off from the left and the window top measured from the bounds'
			// bottom. For example, bounds from y = −1 to 1 with f_Up = 0.5 give a top of (0.5 +
			// 1)/2 = 0.75.
			meshAnim.SetClip((f_Left - boundsLeft) / bounds.size.x, 1, (f_Up - boundsDown) / bounds.size.y, 0);
			break;
		case 1:
			meshAnim.SetClip(0, 1 ,(f_Up - boundsDown) / bounds.size.y , 0);
			break;
		case 2:
			meshAnim.SetClip(0, (f_Right - boundsLeft) / bounds.size.x ,(f_Up - boundsDown) / bounds.size.y, 0);
			break;
		case 3:
			meshAnim.SetClip(0, (f_Right - boundsLeft) / bounds.size.x ,  1, 0);
			break;
		case 4:
			meshAnim.SetClip(0, (f_Right - boundsLeft) / bounds.size.x , 1, (f_Down - boundsDown) / bounds.size.y);
			break;
		case 5:
			meshAnim.SetClip(0, 1, 1,(f_Down - boundsDown) / bounds.size.y );	
			break;
		case 6:
			meshAnim.SetClip((f_Left - boundsLeft) / bounds.size.x, 1, 1 ,(f_Down - boundsDown) / bounds.size.y );			
			break;
		case 7:
			meshAnim.SetClip((f_Left - boundsLeft) / bounds.size.x, 1, 1, 0 );
			break;
		default:
			Debug.Log("？？？？？？？？？？？？？！21");
			break;
		}
	}

	/// <summary>
	/// Draws the window outline, the visible tile slots shifted by f_Offset, each clip item's
	/// bounds, and, in blue, the recycle thresholds used by UpdateData, one row pitch beyond the
	/// window.
	/// </summary>
	void OnDrawGizmos()
	{
		if(b_drawGizmos)
		{
			Gizmos.color = gizmosColor;
			GizmosRect(0, I_Lie * (f_LieSpace + f_TileWidth) - f_LieSpace + f_EndSpace * 2, 0, -I_Hang * (f_HangSpace + f_TileHeight) + f_HangSpace - f_EndSpace * 2);

			for(int i = 0 ; i < I_Hang ; i ++)
			{
				for(int k = 0 ; k < I_Lie ; k ++)
				{
					GizmosRect(k * (f_LieSpace + f_TileWidth) + f_EndSpace, k * (f_LieSpace + f_TileWidth) + f_EndSpace + f_TileWidth, -i * (f_HangSpace + f_TileHeight) - f_EndSpace + f_Offset, f_Offset - i * (f_HangSpace + f_TileHeight) - f_EndSpace - f_TileHeight);
				}
			}

            Gizmos.color = itemColor;
			for(int i = 0 ; i < list_ClipItem.Count ; i ++)
			{
                GameObject go = list_ClipItem[i].go;
				float boundsLeft = (float)(go.renderer.bounds.center.x - go.renderer.bounds.extents.x);
				float boundsRight = (float)(go.renderer.bounds.center.x + go.renderer.bounds.extents.x);
				float boundsUp = (float)(go.renderer.bounds.center.y + go.renderer.bounds.extents.y);
				float boundsDown = (float)(go.renderer.bounds.center.y - go.renderer.bounds.extents.y);		

                Gizmos.DrawLine(new Vector3(boundsLeft, boundsUp, 0), new Vector3(boundsRight, boundsUp, 0));
                Gizmos.DrawLine(new Vector3(boundsLeft, boundsDown, 0), new Vector3(boundsRight, boundsDown, 0));
                Gizmos.DrawLine(new Vector3(boundsLeft, boundsUp, 0), new Vector3(boundsLeft, boundsDown, 0));
                Gizmos.DrawLine(new Vector3(boundsRight, boundsUp, 0), new Vector3(boundsRight, boundsDown, 0));
			}

            Gizmos.color = Color.blue;
            Gizmos.DrawLine(new Vector3(f_Left, f_Up + f_TileHeight + f_HangSpace, 0), new Vector3(f_Right, f_Up + f_TileHeight + f_HangSpace, 0));
            Gizmos.DrawLine(new Vector3(f_Left, f_Down - f_TileHeight - f_HangSpace, 0), new Vector3(f_Right, f_Down - f_TileHeight - f_HangSpace, 0));

		}	
	}

	void GizmosRect(float left, float right, float up, float down)
	{
		Vector3 offset = this.transform.position;
        Gizmos.DrawLine(offset + new Vector3(left ,up , 0), offset + new Vector3(right, up, 0));
        Gizmos.DrawLine(offset + new Vector3(left, down, 0), offset + new Vector3(right, down, 0));
        Gizmos.DrawLine(offset + new Vector3(left, up, 0), offset + new Vector3(left, down, 0));
        Gizmos.DrawLine(offset + new Vector3(right, up, 0), offset + new Vector3(right, down, 0));
	}

	BoundsWithRect IsBoundsInRect(Bounds bounds)
	{
		float boundsLeft = (float)(bounds.center.x - bounds.extents.x);
		float boundsRight = (float)(bounds.center.x + bounds.extents.x);
		float boundsUp = (float)(bounds.center.y + bounds.extents.y);
		float boundsDown = (float)(bounds.center.y - bounds.extents.y);		

		// Inside needs strict clearance on all four sides.
		if(boundsLeft > f_Left && boundsRight < f_Right && boundsUp < f_Up && boundsDown > f_Down)
		{
			return BoundsWithRect.In;
		}
		else if(boundsRight <= f_Left || boundsLeft >= f_Right || boundsDown > f_Up || boundsUp < f_Down)
		{
			return BoundsWithRect.Out;
		}
		return BoundsWithRect.Part;
	}
}

/// <summary>
/// One velocity sample: the offset reached and that frame's deltaTime.
/// </summary>
public class ScrollPosRecorder
{
    public float f_Offset;
    public float f_DeltaTime;
    public ScrollPosRecorder(float offset, float deltaTime)
    {
        f_Offset = offset;
        f_DeltaTime = deltaTime;
    }
}

public class ClipItem
{
    public GameObject go;
    public ForMiniItween.MeshAnim meshAnim;
	/// <summary>
	/// The last classification, so CalculateBounds repeats SetClip or renderer changes only when
	/// the state changes.
	/// </summary>
	public ScrollList.BoundsWithRect curPosInfo = ScrollList.BoundsWithRect.In;
    public ClipItem(GameObject go, ForMiniItween.MeshAnim meshAnim)
    {
        this.go = go;
        this.meshAnim = meshAnim;
    }
}
