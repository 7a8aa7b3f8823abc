/*
 * Implements a pooled vertical scrolling list: a few row objects parented under a child "Mover"
 * transform are reused for a longer data list, with mItems[i] showing data entry mCurrentIdx + i.
 * Pointer input arrives through HandleInput, which turns vertical drags into a target position and
 * a release velocity. Update decays that velocity, clamps the target, lerps the mover toward it,
 * then runs calcMinPresentCount, updateScrolling, refreshContents, repositionItems and
 * updateClipping in that order. updateClipping recycles rows that leave the cull rectangle to the
 * opposite end of mItems and shifts mCurrentIdx, so the next refresh refills them. The switch-in,
 * switch-out, one-by-one and popup animations are chains of iTween tweens whose completion
 * messages name methods on this object, and while any of their flags is set HandleInput and the
 * normal Update path are skipped.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class CCScrollList : MonoBehaviour {
    public float DragFix = 1;
    /// <summary>
    /// Multiplies the pointer's vertical travel between the last drag sample and the release point
    /// to give the release velocity in HandleInput.
    /// </summary>
    public float ScrollSpeedDelta = 1;
    /// <summary>
    /// Overscroll allowance: the drag-time clamp range reaches this far past both ends of the
    /// content (see updateMaxMinDragClamp).
    /// </summary>
    public float DragOutDelta = 15;
    /// <summary>
    /// Lerp rate per second of the mover toward mTargetDragPos while the pointer is down;
    /// UnDragDammping is used otherwise (see updateScrolling).
    /// </summary>
    public float DragDammping = 5;
    public float UnDragDammping = 5;
    public GameObject ItemPrefab;
    /// <summary>
    /// Width and height of the visible cull rectangle, centred on this transform's world position;
    /// also the box collider's size for hit tests.
    /// </summary>
    public float CullWidth = 200;
    public float CullHeight = 800;
    public float ItemSpacing = 0;
    public float CellItemHeight = 50;
    public float CellItemWidth = 200;
    /// <summary>
    /// Local z given to every laid-out row.
    /// </summary>
    public float ItemDepth = 5;
    /// <summary>
    /// Pool of row objects; after refreshContents, row i shows data entry mCurrentIdx + i.
    /// </summary>
    protected List<CCListItem> mItems = new List<CCListItem>();
    /// <summary>
    /// Data shown by the list; SetDataSource copies into this same instance, while the DataSource
    /// setter swaps it out.
    /// </summary>
    protected List<object> mDataSource = new List<object>();
    protected CCListItem mFirstItem = null;
    protected CCListItem mLastItem = null;
    /// <summary>
    /// Data index held by mItems[0]; layout, content refresh and recycling are all offset by it.
    /// </summary>
    protected int mCurrentIdx = 0;
    protected int mCurrentIdxEx = 0;
    /// <summary>
    /// How many pool rows should be active, from calcMinPresentCount: the remaining data, capped at
    /// the reserve count plus four.
    /// </summary>
    protected int mCurrentItemPresentCount = 0;
    /// <summary>
    /// Child transform that carries the rows; its local y is the scroll offset, growing as the list
    /// scrolls toward later entries.
    /// </summary>
    protected Transform mMover = null;
    /// <summary>
    /// Set only after the held pointer has moved more than 0.5 units from the press point;
    /// mInMouseDown is set by any press that hits the container.
    /// </summary>
    protected bool mIsDragging = false;
    protected Ray mInputCaster;
    protected CCListItem mCurrentItem = null;
    /// <summary>
    /// Scroll speed in units per second along y, set on release and decayed in Update.
    /// </summary>
    protected float mDragVelocity = 0;
    protected Vector3 mPreCastPosition = Vector3.zero;
    protected Vector3 mTargetCastPosition = Vector3.zero;
    protected String ContainerTag = "CCScrollListContainer";
    protected String ContainerLayer = "CCScrollListContainerLayer";
    /// <summary>
    /// Visible area in world space, rebuilt from transform.position before each cull pass.
    /// </summary>
    protected Rect mCullRect = new Rect();
    protected bool mInMouseDown = false;
    protected bool mDirtyFlag = true;
    /// <summary>
    /// Scroll limits from updateMaxMinDragClamp: zero up to content height minus CullHeight, plus
    /// the same range widened by DragOutDelta for dragging and docking.
    /// </summary>
    protected Vector3 mMaxDragClampPosition = Vector3.zero;
    protected Vector3 mMinDragClampPosition = Vector3.zero;
    protected Vector3 mMaxDragClampPositionOnDragging = Vector3.zero;
    protected Vector3 mMinDragClampPositionOnDragging = Vector3.zero;
    /// <summary>
    /// Scroll position the mover lerps toward; input, velocity, docking and the scroll calls all
    /// write it, and fixTargetPos clamps it.
    /// </summary>
    protected Vector3 mTargetDragPos = Vector3.zero;
    /// <summary>
    /// Forces one run of the rebuild pipeline in Update even after the mover has settled.
    /// </summary>
    protected bool mIsDirty = true;
    protected Vector3 mDragStart = Vector3.zero;
    /// <summary>
    /// Collider size at rest and while dragging; the drag size is twenty times taller, so raycasts
    /// keep landing on the container when the pointer leaves the list vertically.
    /// </summary>
    protected Vector3 mInitColliderSize = Vector3.zero;
    protected Vector3 mDragColliderSize = Vector3.zero;
    protected Vector3 mLastDragPos = Vector3.zero;
    protected Vector3 mStartDragPos = Vector3.zero;
    /// <summary>
    /// Progress counters for the switch and popup iTween chains.
    /// </summary>
    protected int mCurrentSwitchOutItemIdx = 0;
    protected int mCurrentSwitchInItemIdx = 0;
    protected int mCurrentSwitchInOneByOneItemIdx = 0;
    protected int mCurrentPopupItemIdx = 0;
    protected int mCurrentPopupToItemIdx = 0;
    protected int mPopupToIdx = 0;
    protected int mPopupFromIdx = 0;
    protected int mPopupDropToIdx = 0;
    protected float mSwitchOutX = 0;

    protected float mSwitchOutTime = 0;
    protected float mSwitchOutDelayTime = 0;

    protected bool mIsInSwitchOutAnim = false;
    protected bool mIsInSwitchInAnim = false;
    protected bool mIsInSwitchInOneByOneAnim = false;
    protected bool mIsInPopupAnim = false;
    /// <summary>
    /// Row lifted out of the pool during a popup and the data entry it carried; the entry stays out
    /// of mDataSource until the popup finishes.
    /// </summary>
    protected CCListItem mCurrentPopupItem = null;
    protected object mCurrentPopupData = null;
    protected int mFromTest = 5;
    protected bool mPopScrollInSameList = false;
    /// <summary>
    /// True when the popped entry sits within one screenful of the end of the data.
    /// </summary>
    protected bool mPopFromBottom = false;
    protected bool mAntiScrollPop = false;
    /// <summary>
    /// Dock modes change which clamp edge fixTargetPos lets the target pass when not dragging.
    /// </summary>
    protected bool mIsDockUpperMode = false;
    protected bool mIsDockLowerMode = false;
    protected float mDockUpperOffset = 0;
    protected float mDockLowerOffset = 0;
    protected float mSwitchInTime = 0;
    protected float mSwitchInOneByOneTime = 0;
    protected float mSwitchInDelayTime = 0;
    protected float mSwitchInDelayOneByOneTime = 0;
    protected float mSwitchInDropDownTime = 0;
    protected float mPopScaleTime = 0;
    protected float mPopScaleBackTime = 0;
    protected float mPopMoveTime = 0;
    protected float mBackgroundScrollSpeed = 0;
    protected float mBannerOffsetY = 0;
    protected Transform mHeadBanner = null;
    protected int mToTest = 0;
    /// <summary>
    /// True when the popped entry lies among the last mCurrentItemPresentCount entries.
    /// </summary>
    protected bool mDragToMini = false;
    public delegate void EventOnSwitchInOver();
    public event EventOnSwitchInOver OnSwitchInOver;

    public delegate void EventOnSwitchOutOver();
    public event EventOnSwitchOutOver OnSwitchOutOver;

    public delegate void EventOnSwitchInOneByOneOver();
    public event EventOnSwitchInOneByOneOver OnSwitchInOneByOneOver;

    public delegate void EventOnPopupBegin();
    public event EventOnPopupBegin OnPopupBegin;

    public delegate void EventOnPopupOver();
    public event EventOnPopupOver OnPopupOver;

    /// <summary>
    /// Creates the Mover child if none is set and sizes the BoxCollider, which this component needs
    /// on the same GameObject, to the cull area. It then gives the object the tag and layer that
    /// HandleInput tests for; the tag must exist in the project's tag list or Unity throws on
    /// assignment.
    /// </summary>
    void Awake() {
        if (!mMover) {
            mMover = (new GameObject("Mover")).transform;
            mMover.transform.parent = this.transform;
            mMover.transform.localPosition = Vector3.zero;
            mPreCastPosition = mMover.localPosition;
        }
        mInitColliderSize = new Vector3(CullWidth, CullHeight, 0.1f);
        mDragColliderSize = new Vector3(CullWidth, 20 * CullHeight, 0.1f);
        BoxCollider b = (collider as BoxCollider);
        b.size = mInitColliderSize;
        this.gameObject.tag = this.ContainerTag;
        this.gameObject.layer = LayerMask.NameToLayer(this.ContainerLayer);
    }

    // Use this for initialization
    void Start() {
        // Registers with CCScrollInputMgr.Instance, then builds the first pool from whatever data
        // is already set.
        CCScrollInputMgr.Instance.AddScrollList(this);

        checkMaxShowsCount();
    }

    /// <summary>
    /// Parents the banner under the mover so it scrolls with the rows, and repositionItems keeps it
    /// mBannerOffsetY above mItems[0]. Example: offsetY 100 gives mBannerOffsetY 95 and a target y
    /// of -95, though ForceUpdate passes the target through fixTargetPos, which can pull it back
    /// toward zero.
    /// </summary>
    public void AddHeadBanner(Transform bannerObj, float offsetY) {
        mHeadBanner = bannerObj;
        mHeadBanner.transform.parent = mMover;
        mBannerOffsetY = offsetY - 5;
        mTargetDragPos = Vector3.zero - mBannerOffsetY * Vector3.up;
        mMover.localPosition = mTargetDragPos;
        ForceUpdate();
    }

    public void MakeDirty() {
        mIsDirty = true;
    }

    /// <summary>
    /// Rebuilds layout and content at once; updateScrolling gets a zero time step, so the mover
    /// stays put. With forceClear the list returns to the first entry, but mTargetDragPos is not
    /// reset, so the next Update lerps the mover back toward the old target unless something else
    /// sets it.
    /// </summary>
    public void Reset(bool forceClear = true) {
        if (forceClear) {
            mCurrentIdx = 0;
            mCurrentIdxEx = 0;
            mMover.transform.localPosition = Vector3.zero;
            mDragVelocity = 0;
        }
        mCullRect = new Rect(transform.position.x - CullWidth * 0.5f, transform.position.y - CullHeight * 0.5f, CullWidth, CullHeight);

        calcMinPresentCount();
        reserveItems();
        updateScrolling(0);
        refreshContents();
        repositionItems();
        updateClipping();
        mIsDirty = true;
    }

    protected int itemsCountToReserve() {
        // Rows that fit in the cull height, counting spacing between rows but not after the last
        // one. Example: CullHeight 800, CellItemHeight 50 and ItemSpacing 10 give 810 / 60 = 13.5,
        // truncated to 13.
        return (int)((CullHeight + ItemSpacing) / (CellItemHeight + ItemSpacing));
    }

    /// <summary>
    /// Update calls this every frame, so the pool grows or hides rows as soon as the data count
    /// changes.
    /// </summary>
    protected virtual void checkMaxShowsCount() {
        calcMinPresentCount();

        reserveItems();
    }

    /// <summary>
    /// When fewer than reserve-plus-four entries remain from mCurrentIdx, the start index steps
    /// back by one per call, clamped at zero, while the present count uses the remaining count
    /// measured before the step. Example with a reserve of 16 (cap 20) and 30 entries: mCurrentIdx
    /// 11 leaves 19, so the index becomes 10 and the count 19; the next call sees 20 left and
    /// settles at 20. With fewer than 20 entries the index drifts to 0 over successive calls.
    /// </summary>
    protected void calcMinPresentCount() {
        int maxItemsAvailable = itemsCountToReserve() + 4;
        int dataSourceAvailable = mDataSource.Count - mCurrentIdx;
        if (dataSourceAvailable < maxItemsAvailable) {
            mCurrentIdx = mCurrentIdx - 1;
            mCurrentIdxEx = mCurrentIdxEx - 1;

            mCurrentIdx = Mathf.Clamp(mCurrentIdx, 0, mDataSource.Count);
            mCurrentIdxEx = Mathf.Clamp(mCurrentIdxEx, 0, mDataSource.Count);
        }
        mCurrentItemPresentCount = Mathf.Min(dataSourceAvailable, maxItemsAvailable);
        mCurrentItemPresentCount = Mathf.Max(mCurrentItemPresentCount, 0);
    }

    /// <summary>
    /// Grows the pool to mCurrentItemPresentCount and activates the needed rows; rows beyond the
    /// count are deactivated, never destroyed, so the pool only grows here. On an empty pool the
    /// first loop fills it completely and neither later branch runs.
    /// </summary>
    protected virtual void reserveItems() {
        if (mItems.Count == 0) {
            for (int ni = 0; ni < mCurrentItemPresentCount; ni++) {
                CCListItem item = this.GenItem();
                item.Idx = ni;
            }
        }
        if (mCurrentItemPresentCount > mItems.Count) {
            for (int i = 0; i < mItems.Count; i++) {
                mItems[i].gameObject.SetActive(true);
            }
            int beginIdx = mItems.Count;
            for (int i = beginIdx; i < mCurrentItemPresentCount; i++) {
                CCListItem item = this.GenItem();
                item.gameObject.SetActive(true);
            }

        }
        else if (mCurrentItemPresentCount < mItems.Count) {
            for (int i = 0; i < mItems.Count; i++) {
                if (i < mCurrentItemPresentCount) {
                    mItems[i].gameObject.SetActive(true);
                }
                else {
                    mItems[i].gameObject.SetActive(false);
                }
            }
        }

    }

    /// <summary>
    /// The prefab must carry a CCListItem component. The new row is parented under the mover, named
    /// by its pool position, sized to the cell and appended to mItems, so callers must not add it
    /// again.
    /// </summary>
    public CCListItem GenItem() {
        GameObject itemObj = Instantiate(ItemPrefab) as GameObject;
        CCListItem li = itemObj.GetComponent<CCListItem>();
        li.transform.parent = this.mMover;
        li.transform.localPosition = Vector3.zero;
        li.name = "CCItem " + mItems.Count;
        li.ParentList = this;
        li.ItemWidth = CellItemWidth;
        li.ItemHeight = CellItemHeight;
        li.ScanChildren();
        mItems.Add(li);
        return li;
    }

    /// <summary>
    /// Copies the new elements into the existing mDataSource list instead of keeping the caller's
    /// list, so later changes to the caller's list are not seen. Shrinking trims the tail and
    /// clamps both indices.
    /// </summary>
    public void SetDataSource<T>(List<T> dataSource) {
        if (dataSource.Count >= mDataSource.Count) {
            for (int i = 0; i < dataSource.Count; i++) {
                if (i < mDataSource.Count) {
                    mDataSource[i] = dataSource[i];
                }
                else {
                    mDataSource.Add(dataSource[i]);
                }
            }
        }
        else {
            for (int i = 0; i < dataSource.Count; i++) {
                mDataSource[i] = dataSource[i];
            }
            mDataSource.RemoveRange(dataSource.Count, mDataSource.Count - dataSource.Count);
            // With an empty result the clamp's upper bound is -1, so mCurrentIdx becomes -1 and
            // the check below restores it to 0.
            mCurrentIdx = Mathf.Clamp(mCurrentIdx, 0, mDataSource.Count - 1);
            mCurrentIdxEx = Mathf.Clamp(mCurrentIdxEx, 0, mDataSource.Count - 1);
            if (mCurrentIdx < 0) {
                mCurrentIdx = 0;
            }
        }
        // An empty source also destroys every pooled row through ClearAll.
        if (mDataSource.Count == 0) {
            this.ClearAll();
        }
        repositionItems();
        mIsDirty = true;
    }
    #region Input
    /// <summary>
    /// Returns true when the pointer event belongs to this list: a press on the container, any
    /// frame of a held press that began here, or any release. Returns false during animations, so
    /// the input is left for others.
    /// </summary>
    public bool HandleInput() {
        if (mIsInSwitchInAnim || mIsInSwitchOutAnim || mIsInSwitchInOneByOneAnim || mIsInPopupAnim) {
            return false;
        }
        // The ray is rebuilt on every call from the main camera and the current mouse position.
        mInputCaster = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Input.GetMouseButtonDown(0)) {
            int layerMask = ~LayerMask.NameToLayer(ContainerLayer);
            BoxCollider b = (collider as BoxCollider);
            // Restore the rest-size collider so that only presses inside the visible area count.
            b.size = mInitColliderSize;

            RaycastHit hitInfo;
            if (Physics.Raycast(mInputCaster, out hitInfo, Mathf.Infinity, layerMask)) {
                if (hitInfo.collider && hitInfo.collider.CompareTag(ContainerTag)) {
                    mStartDragPos = mMover.localPosition;
                    // mDragStart keeps the mover's x and z with the hit's y, so later drag deltas
                    // are purely vertical.
                    mDragStart = new Vector3(mStartDragPos.x, hitInfo.point.y, mStartDragPos.z);
                    mInMouseDown = true;
                    return true;
                }
            }
            return false;
        }
        else if (Input.GetMouseButton(0) && mInMouseDown) {
            BoxCollider b = (collider as BoxCollider);
            // While held, the collider grows to the tall drag size so the ray keeps hitting it
            // above or below the list.
            b.size = mDragColliderSize;
            RaycastHit hitInfo;
            int layerMask = ~LayerMask.NameToLayer(ContainerLayer);
            if (Physics.Raycast(mInputCaster, out hitInfo, Mathf.Infinity, layerMask)) {
                if (!mIsDragging) {
                    float dragDelta = Mathf.Abs(hitInfo.point.y - mDragStart.y);
                    // Dragging starts only after more than 0.5 units of vertical movement, so a
                    // tap does not scroll.
                    mIsDragging = (dragDelta > 0.5f);
                }
                if (mIsDragging) {
                    Vector3 dragDirection = new Vector3(mStartDragPos.x, hitInfo.point.y, mStartDragPos.z) - mDragStart;
                    // The target is the mover's position at press time plus the pointer's vertical
                    // travel; mLastDragPos records this frame's hit for the release velocity.
                    mTargetDragPos = mStartDragPos + (dragDirection.y) * Vector3.up;
                    mLastDragPos = new Vector3(mStartDragPos.x, hitInfo.point.y, mStartDragPos.z);
                }
            }
            return true;
        }
        else if (Input.GetMouseButtonUp(0)) {
            BoxCollider b = (collider as BoxCollider);
            if (mIsDragging) {
                RaycastHit hitInfo;
                int layerMask = ~LayerMask.NameToLayer(ContainerLayer);
                if (Physics.Raycast(mInputCaster, out hitInfo, Mathf.Infinity, layerMask)) {
                    // Release velocity is the vertical gap between the release hit and the last
                    // drag sample, times ScrollSpeedDelta; a release with no movement since the
                    // last held frame gives zero.
                    Vector3 poslast = hitInfo.point - mLastDragPos;
                    mDragVelocity = (poslast.y) * ScrollSpeedDelta;
                }
            }
            mIsDragging = false;
            mInMouseDown = false;
            // A release always ends the press and shrinks the collider, even if the press never
            // hit this list.
            b.size = mInitColliderSize;
            return true;
        }
        return false;

    }
    #endregion

    // Update is called once per frame
    void Update() {
        // Nothing scrolls or lays out while the data is empty.
        if (mDataSource.Count == 0) {
            return;
        }
        if (mIsInSwitchInOneByOneAnim) {
            // During the one-by-one switch-in only culling runs, since iTween is placing the rows.
            onPushDownUpdate();
            return;
        }
        if (mIsInSwitchInAnim || mIsInSwitchOutAnim || mIsInSwitchInOneByOneAnim || mIsInPopupAnim) {
            return;
        }

        // Reserve rows and refresh the limits before moving, so the clamps match the current data
        // count.
        checkMaxShowsCount();
        updateMaxMinDragClamp();
        float deltaT = Time.deltaTime;
        // After release the velocity eases toward zero at rate 10 per second and snaps to zero at
        // 0.3 or below. Example at 60 fps: each frame keeps about 83% of the speed.
        if (!mIsDragging && Mathf.Abs(mDragVelocity) > 0.3f) {
            mDragVelocity = Mathf.Lerp(mDragVelocity, 0, 10 * deltaT);
        }
        if (Mathf.Abs(mDragVelocity) <= 0.3f) {
            mDragVelocity = 0;
        }
        Vector3 dragDelta = Vector3.up * mDragVelocity * deltaT;
        // A frame's step is capped at four rows plus one spacing. Example: CellItemHeight 50 and
        // ItemSpacing 10 cap it at 210 units.
        float totalY = 4 * CellItemHeight + ItemSpacing;
        if (dragDelta.y > totalY || dragDelta.y < -totalY) {
            dragDelta.y = Mathf.Clamp(dragDelta.y, -totalY, totalY);
        }

        mTargetDragPos = mTargetDragPos + dragDelta;

        fixTargetPos();

        mCullRect = new Rect(transform.position.x - CullWidth * 0.5f, transform.position.y - CullHeight * 0.5f, CullWidth, CullHeight);

        // The rebuild pipeline runs while the mover is still moving or when marked dirty; once
        // settled and clean, Update stops after clamping.
        if (!this.DragSlideOver || mIsDirty) {
            if (!mIsInSwitchInAnim && !mIsInSwitchOutAnim && !mIsInSwitchInOneByOneAnim) {
                calcMinPresentCount();

                updateScrolling(deltaT);

                refreshContents();

                repositionItems();

                updateClipping();
                // mIsDirty is cleared only when the pipeline actually runs.
                mIsDirty = false;
            }
        }
    }
    /// <summary>
    /// 让添加的物品贴在最底下
    /// </summary>
    /// <param name="offset">滚动列表的下边缘偏移</param>
    public void SetDockLowerMode(float offset = 0) {
        // The target is set offset below the minimum; in this mode fixTargetPos later allows at
        // most DragOutDelta below it.
        updateMaxMinDragClamp();
        mIsDockLowerMode = true;
        mIsDockUpperMode = false;
        mDockLowerOffset = offset;

        mTargetDragPos = new Vector3(mTargetDragPos.x, mMinDragClampPosition.y - mDockLowerOffset, mTargetDragPos.z);
    }
    /// <summary>
    /// 让添加的物品贴在最上面,添加后滚动列表将自动滚动到整个物品都显示的位置
    /// </summary>
    /// <param name="offset">滚动列表的上边缘偏移</param>
    public void SetDockUpperMode(float offset = 0) {
        // The target starts offset above the drag-widened maximum; in this mode fixTargetPos caps
        // it at mMaxDragClampPositionOnDragging, so a positive offset is trimmed back.
        updateMaxMinDragClamp();
        mIsDockUpperMode = true;
        mIsDockLowerMode = false;
        mDockUpperOffset = offset;

        mTargetDragPos = new Vector3(mTargetDragPos.x, mMaxDragClampPositionOnDragging.y + mDockUpperOffset, mTargetDragPos.z);
    }
    /// <summary>
    /// 取消上边靠围
    /// </summary>
    public void CancelDockUpperMode() {
        mIsDockUpperMode = false;
    }

    public void CancelDockLowerMode() {
        mIsDockLowerMode = false;
    }

    /// <summary>
    /// The scrollable range is the total content height minus the visible height. Example: 30
    /// entries, CellItemHeight 50, ItemSpacing 10 and CullHeight 800 give 29*10 + 30*50 - 800 =
    /// 990; content shorter than the view gives 0, so the list cannot scroll.
    /// </summary>
    protected void updateMaxMinDragClamp() {
        mMinDragClampPosition = Vector3.zero;
        float maxPos = (mDataSource.Count - 1) * ItemSpacing + mDataSource.Count * CellItemHeight - CullHeight;
        if (maxPos < 0) {
            maxPos = 0;
        }

        mMaxDragClampPosition = maxPos * Vector3.up;

        mMinDragClampPositionOnDragging = mMinDragClampPosition - DragOutDelta * Vector3.up;
        mMaxDragClampPositionOnDragging = mMaxDragClampPosition + DragOutDelta * Vector3.up;
    }

    /// <summary>
    /// Clamps only the target's y. Dragging uses the widened range at both ends, upper dock widens
    /// only the top, lower dock widens only the bottom, and otherwise the strict range applies;
    /// with both dock flags set the strict range is used.
    /// </summary>
    protected void fixTargetPos() {
        float fixYPos = mTargetDragPos.y;
        if (mIsDragging) {
            if (fixYPos > mMaxDragClampPositionOnDragging.y) {
                fixYPos = mMaxDragClampPositionOnDragging.y;
            }
            if (fixYPos < mMinDragClampPositionOnDragging.y) {
                fixYPos = mMinDragClampPositionOnDragging.y;
            }
        }
        else if (mIsDockUpperMode && !mIsDockLowerMode) {
            if (fixYPos > mMaxDragClampPositionOnDragging.y) {
                fixYPos = mMaxDragClampPositionOnDragging.y;
            }
            if (fixYPos < mMinDragClampPosition.y) {
                fixYPos = mMinDragClampPosition.y;
            }
        }
        else if (!mIsDockUpperMode && mIsDockLowerMode) {
            if (fixYPos > mMaxDragClampPosition.y) {
                fixYPos = mMaxDragClampPosition.y;
            }
            if (fixYPos < mMinDragClampPositionOnDragging.y) {
                fixYPos = mMinDragClampPositionOnDragging.y;
            }
        }
        else {
            if (fixYPos > mMaxDragClampPosition.y) {
                fixYPos = mMaxDragClampPosition.y;
            }
            if (fixYPos < mMinDragClampPosition.y) {
                fixYPos = mMinDragClampPosition.y;
            }
        }
        mTargetDragPos = new Vector3(mTargetDragPos.x, fixYPos, mTargetDragPos.z);
    }


    /// <summary>
    /// Orders the pool by world y, highest first, so mItems[0] is the top row again after tweens
    /// have moved rows around.
    /// </summary>
    void sortItemsByPosY() {
        mItems.Sort((CCListItem left, CCListItem right) => {
            Vector3 rtp = right.transform.position;
            return rtp.y.CompareTo(left.transform.position.y);
        });
    }

    /// <summary>
    /// Sorts before the guard, so the pool is re-sorted even when another animation blocks the
    /// start. Each active row then slides to x = switchOutX in turn, top first, and OnSwitchOutOver
    /// fires after the last one.
    /// </summary>
    public void BeginSwitchOutAnim(float switchTime, float switchOutX, float delayBetweenItems) {
        this.sortItemsByPosY();
        if (mIsInSwitchInAnim || mIsInSwitchOutAnim || mIsInSwitchInOneByOneAnim) {
            return;
        }
        mIsDockUpperMode = false;
        mIsDockLowerMode = false;
        mIsInSwitchOutAnim = false;
        if (mItems.Count == 0) {
            return;
        }
        mIsInSwitchOutAnim = true;
        mSwitchOutX = switchOutX;
        mCurrentSwitchOutItemIdx = 0;
        mSwitchOutTime = switchTime;
        mSwitchOutDelayTime = delayBetweenItems;
        beginSwitchOutItem(mCurrentSwitchOutItemIdx);
    }

    protected string printNowData() {
        string ss = string.Empty;
        foreach (object o in mDataSource) {
            CSGlobalData.CompetitionProperty ci = o as CSGlobalData.CompetitionProperty;
            ss += Enum.GetName(typeof(NinjaName), ci.ninja) + "   ";
        }
        return ss;
    }

    /// <summary>
    /// Stops tweens on this object, the mover and every pooled row; while the popup row floats it
    /// is not in mItems, so it is not stopped here.
    /// </summary>
    public void StopAllItemTween() {
        iTween.Stop(gameObject);
        iTween.Stop(mMover.gameObject);

        foreach (CCListItem item in mItems) {
            iTween.Stop(item.gameObject);
        }
    }
    /// <summary>
    /// 刷新列表，将所有物品移动到切出屏幕的位置，只作数据刷新和移动。
    /// 该方法只用于这一个功能
    /// </summary>
    public void SetAllToOutPos() {
        // Places rows at x = mSwitchOutX, stacked from the top of the view by pool position
        // without the mCurrentIdx offset.
        for (int i = 0; i < mItems.Count; i++) {
            CCListItem ci = mItems[i];
            iTween.Stop(ci.gameObject);
            ci.transform.localPosition = new Vector3(mSwitchOutX, -i * (CellItemHeight + ItemSpacing) - CellItemHeight * 0.5f + CullHeight * 0.5f, ItemDepth);
        }
    }

    public bool IsInPopupAnim {
        get {
            return mIsInPopupAnim;
        }
    }

    /// <summary>
    /// Lifts the row for entry fromIdx out of the list, scales it up, scrolls the list toward
    /// toIdx, opens a one-row gap and drops the row in, after which the entry is reinserted at
    /// toIdx. Returns null if a popup is running or an index is out of range, and fromIdx 0 is
    /// rejected. The steps continue in onComplePopScaleItem, beginScrollOneItemDelta,
    /// onDropItemsOK, onPushItemsDown and onPopItemScaleBackComplete.
    /// </summary>
    public CCListItem BeginPopupItemAnim(float scaleUpTime, float scaleBackTime, float backgroudScrollSpeed, Vector3 flowScale, int fromIdx, int toIdx) {
        if (mIsInPopupAnim) {
            return null;
        }
        StopAllItemTween();
        mIsDockUpperMode = false;
        mIsDockLowerMode = false;

        if (fromIdx >= mDataSource.Count || fromIdx <= 0) {
            return null;
        }
        if (toIdx >= mDataSource.Count || toIdx < 0) {
            return null;
        }
        // Finishes the popup after 4 seconds even if the tween chain stalls;
        // onPopItemScaleBackComplete cancels this timer when it is reached first.
        this.Invoke("onPopItemScaleBackComplete", 4.0f);
        mCurrentPopupItem = null;
        int rectShowItemCount = this.getRectShowItemCount();
        // Example: 30 entries and 16 visible rows; fromIdx 20 leaves 9 entries after it, fewer
        // than 16, so mPopFromBottom is true.
        mPopFromBottom = (mDataSource.Count - 1 - fromIdx) < rectShowItemCount;





        mDragToMini = (fromIdx >= mDataSource.Count - mCurrentItemPresentCount);

        // Snap the view so the pool starts at a known mCurrentIdx; the popped row's pool position
        // then follows as fromIdx - mCurrentIdx.
        this.scrollToInternal(fromIdx, mPopFromBottom, 0);

        mIsInPopupAnim = true;
        mPopScaleTime = scaleUpTime;
        mPopScaleBackTime = scaleBackTime;
        mBackgroundScrollSpeed = backgroudScrollSpeed;
        mPopupToIdx = toIdx;
        mPopupFromIdx = fromIdx;
        mPopScrollInSameList = false;

        int currentPopItemIndex = 0;
        if (mDragToMini) {
            currentPopItemIndex = fromIdx - mCurrentIdx;
        }
        else {
            currentPopItemIndex = fromIdx - mCurrentIdx;
        }
        mCurrentPopupItem = mItems[currentPopItemIndex];
        mCurrentPopupItemIdx = currentPopItemIndex;
        // The entry leaves mDataSource and the row leaves mItems, so the rest of the list lays out
        // without them until the finisher puts the data back.
        mCurrentPopupData = mDataSource[fromIdx];
        mDataSource.Remove(mCurrentPopupData);
        // Reparenting to the list itself keeps the row still while the mover scrolls; it is also
        // shifted 15 units along local -z, off the rows' ItemDepth.
        mCurrentPopupItem.transform.parent = this.transform;
        mCurrentPopupItem.transform.localPosition -= Vector3.forward * 15;
        mItems.Remove(mCurrentPopupItem);

        // Scales to flowScale; iTween then sends onComplePopScaleItem to this object.
        iTween.ScaleTo(mCurrentPopupItem.gameObject,
        iTween.Hash(
            "scale", flowScale,
            "time", mPopScaleTime,
            "easetype", iTween.EaseType.easeInBack,
            "oncomplete", "onComplePopScaleItem",
            "oncompletetarget", this.gameObject
            )
        );

        mCurrentPopupItem.StartPopupping(mPopScaleTime);
        return mCurrentPopupItem;
    }

    /// <summary>
    /// Computes mPopupDropToIdx from the distance between the mover and the scroll position for
    /// mPopupToIdx. Example with 50-unit rows and no spacing: from 20 with a delta of -500 gives 20
    /// - 10 - 1 = 9, clamped to the data range.
    /// </summary>
    void onComplePopScaleItem() {
        this.StopAllItemTween();
        Vector3 addition = mPopupToIdx == 0 ? Vector3.zero : -(CellItemHeight + ItemSpacing) * Vector3.up;
        bool DragReachBottom = false;
        Vector3 targetScrollPos = GetTargetScrollPos(mPopupToIdx, mPopFromBottom, ref DragReachBottom);
        float yPosDelta = targetScrollPos.y - mMover.localPosition.y;

        mPopupDropToIdx = mPopupFromIdx + Mathf.FloorToInt(yPosDelta / (CellItemHeight + ItemSpacing)) - 1;
        mPopupDropToIdx = Mathf.Clamp(mPopupDropToIdx, 0, mDataSource.Count - 1);

        targetScrollPos += addition;
        this.beginScrollOneItemDelta();
    }

    /// <summary>
    /// Animates an index from mPopupFromIdx to the destination (one less when the destination is
    /// above zero) at mBackgroundScrollSpeed. Each step calls scrollToInternal with a 1.5 offset,
    /// so the rows scroll beneath the floating row, and completion goes on to onDropItemsOK.
    /// </summary>
    void beginScrollOneItemDelta() {
        int popToVal = mPopupToIdx;
        if (popToVal > 0) {
            popToVal--;
        }
        iTween.ValueTo(this.gameObject,
            iTween.Hash(
                "from", mPopupFromIdx,
                "to", popToVal,
                "speed", mBackgroundScrollSpeed,
                "onupdatetarget", this.gameObject,
                "onupdate", "OnPopScrollUpdateCallBack",
                "easetype", iTween.EaseType.linear,
                "oncomplete", "onPopupAnimDropDownComplete",
                "oncompletetarget", this.gameObject
            )
        );
    }

    void OnPopScrollUpdateCallBack(int idxVal) {
        this.scrollToInternal(idxVal, true, 1.5f);
    }

    void onPopupAnimDropDownComplete() {
        this.onDropItemsOK();
    }

    protected void onItemZeroUpdate() {
        this.updateClipping();
    }

    void printAfterSorted() {
        for (int i = 0; i < mItems.Count; i++) {
            CCListItem ci = mItems[i];
            ci.UpdateItemShape();
            if (ci.DataHold != null) {
                CSGlobalData.CompetitionProperty comProp = ci.DataHold as CSGlobalData.CompetitionProperty;
            }
            else {
                print("ItemName : " + ci.name + "  Active:" + ci.gameObject.activeInHierarchy);
            }

        }

    }

    /// <summary>
    /// After sorting, deltaItemCount is the first pool row to push down: 0 for a drop at the top, 1
    /// otherwise, or mPopupToIdx when the list is at its first entry, and leading inactive rows are
    /// skipped when mDragToMini is set. Every row from there moves down one row over 0.6 s, and
    /// only the first carries the update and completion callbacks; if deltaItemCount reaches the
    /// pool size no tween starts, and only the 4-second timer ends the popup.
    /// </summary>
    protected void onDropItemsOK() {
        this.sortItemsByPosY();

        int deltaItemCount = mPopupToIdx == 0 ? 0 : 1;
        if (mCurrentIdx == 0 && mPopupToIdx != 0) {
            deltaItemCount = mPopupToIdx;
        }

        if (mDragToMini) {
            for (int i = 0; i < mItems.Count; i++) {
                CCListItem ci = mItems[i];

                ci.UpdateItemShape();
                if (!ci.gameObject.activeInHierarchy) {
                    deltaItemCount++;
                }
                else {
                    break;
                }

            }
        }
        else {
        }

        for (int i = deltaItemCount; i < mItems.Count; i++) {
            CCListItem item = mItems[i];
            if (i == deltaItemCount) {
                iTween.MoveBy(item.gameObject, iTween.Hash(
                    "y", -(CellItemHeight + ItemSpacing), "time", 0.6f, "islocal", true,
                    "onupdate", "onPushItemsDowningUpdate",
                    "onupdatetarget", this.gameObject,
                    "oncomplete", "onPushItemsDown",
                    "oncompletetarget", this.gameObject
                    )
                );
            }
            else {
                iTween.MoveBy(item.gameObject, iTween.Hash("y", -(CellItemHeight + ItemSpacing), "time", 0.6f, "islocal", true));
            }
        }


    }

    /// <summary>
    /// Re-culls the rows below the gap on each frame of the push; inactive rows stay hidden, and
    /// rows in a one-by-one animation are left alone. mAntiScrollPop skips one more row.
    /// </summary>
    void onPushItemsDowningUpdate() {
        mCullRect = new Rect(transform.position.x - CullWidth * 0.5f, transform.position.y - CullHeight * 0.5f, CullWidth, CullHeight);

        int showIndexFrom = mPopupToIdx == 0 ? 0 : 1;
        if (mAntiScrollPop) {
            showIndexFrom++;
        }
        for (int i = showIndexFrom; i < mItems.Count; i++) {
            CCListItem item = mItems[i];
            item.UpdateItemShape();
            Rect r = new Rect();
            if (!item.IsInSwitchInOneByOneAnim) {
                if (!item.gameObject.activeInHierarchy) {

                }
                else {
                    if (this.PartialCullIntersect(mCullRect, item.ItemRect, ref r)) {
                        item.ClippingRect = new Rect3D(r);
                        item.gameObject.SetActive(true);
                    }
                    else {
                        item.gameObject.SetActive(false);
                    }
                }
            }



        }

        if (mPopScrollInSameList) {
            showIndexFrom = mCurrentPopupItemIdx - (mPopupFromIdx - mPopupToIdx) + 1;
        }
    }
    /// <summary>
    /// Returns the floating row to the mover, re-culls, then finds the row just below the gap
    /// (deltaItemCount plus any leading inactive rows). The floating row scales back to one and
    /// moves into the slot one row above that row, or into the top slot when the destination is 0,
    /// with both tweens lasting mPopScaleBackTime.
    /// </summary>
    void onPushItemsDown() {
        mCurrentPopupItem.transform.parent = mMover;

        this.sortItemsByPosY();
        int deltaItemCount = mPopupToIdx == 0 ? 0 : 1;

        for (int i = deltaItemCount; i < mItems.Count; i++) {
            CCListItem item = mItems[i];
            item.UpdateItemShape();
            Rect r = new Rect();
            if (!item.IsInSwitchInOneByOneAnim) {
                if (!item.gameObject.activeInHierarchy) {
                }
                else {
                    if (this.PartialCullIntersect(mCullRect, item.ItemRect, ref r)) {
                        item.ClippingRect = new Rect3D(r);
                        item.gameObject.SetActive(true);
                    }
                    else {
                        item.gameObject.SetActive(false);
                    }
                }
            }



        }
        if (mCurrentIdx == 0 && mPopupToIdx != 0) {
            deltaItemCount = mPopupToIdx;
        }

        for (int i = 0; i < mItems.Count; i++) {
            CCListItem ci = mItems[i];

            ci.UpdateItemShape();
            if (!ci.gameObject.activeInHierarchy) {
                deltaItemCount++;
            }
            else {
                break;
            }

        }


        Vector3 newPos = Vector3.zero;
        if (mPopupToIdx != 0) {
            newPos = mItems[deltaItemCount].transform.localPosition + (CellItemHeight + ItemSpacing) * Vector3.up;
        }
        else {
            // Top slot: half a row below the top of the view.
            newPos = (-CellItemHeight * 0.5f + CullHeight * 0.5f) * Vector3.up;
        }
        iTween.Stop(mCurrentPopupItem.gameObject);

        mCurrentPopupItem.StartPopuppingBack(mPopScaleBackTime);

        iTween.ScaleTo(mCurrentPopupItem.gameObject,
            iTween.Hash("scale", Vector3.one,
                        "time", mPopScaleBackTime,
                        "oncomplete", "onPopItemScaleBackComplete",
                        "oncompletetarget", this.gameObject
            )
        );

        iTween.MoveTo(mCurrentPopupItem.gameObject,
            iTween.Hash(
                "position", newPos,
                "time", mPopScaleBackTime,
                "islocal", true
            )
        );

    }

    /// <summary>
    /// Ends the popup. The floating row is destroyed immediately, so the pool is one row short
    /// until reserveItems adds one in a later Update. The entry goes back at mPopupToIdx unless an
    /// equal object is already present, and the target is set to the mover's current position so
    /// nothing jumps before OnPopupOver fires.
    /// </summary>
    void onPopItemScaleBackComplete() {
        this.CancelInvoke("onPopItemScaleBackComplete");
        mIsInPopupAnim = false;
        StopAllItemTween();
        DestroyImmediate(mCurrentPopupItem.gameObject);
        if (!mDataSource.Contains(mCurrentPopupData)) {
            this.mDataSource.Insert(mPopupToIdx, mCurrentPopupData);
        }

        this.sortItemsByPosY();
        this.MakeDirty();
        mTargetDragPos = this.mMover.transform.localPosition;
        this.ForceUpdate();
        if (OnPopupOver != null) {
            OnPopupOver();
        }
    }

    /// <summary>
    /// Rebuilds the pool, content, layout and culling without moving the mover.
    /// </summary>
    void onPopupUpdate() {

        calcMinPresentCount();

        reserveItems();

        refreshContents();

        repositionItems();

        updateClipping();
    }

    /// <summary>
    /// Returns the mover position that puts entry idx at the top, and clears mAntiScrollPop. idx
    /// moves one later when mCurrentIdx is at or past it, kickToBottom caps it so a full screen
    /// remains below, and the result is clamped to the strict range. Example: 30 entries, 16
    /// visible, 50-unit rows without spacing, idx 20 with kickToBottom: min(20, 14) = 14, so y =
    /// 700, which is also the maximum.
    /// </summary>
    public Vector3 GetTargetScrollPos(int idx, bool kickToBottom, ref bool reachBottom) {
        int rectShowItemCount = this.getRectShowItemCount();

        mAntiScrollPop = false;
        if (mCurrentIdx >= idx) {
            idx++;
        }
        if (kickToBottom) {
            int maxItemZeroIdx = mDataSource.Count - rectShowItemCount;
            idx = Mathf.Min(idx, maxItemZeroIdx);
        }
        Vector3 v3 = idx * (CellItemHeight + ItemSpacing) * Vector3.up;

        float fixYPos = v3.y;

        if (fixYPos > mMaxDragClampPosition.y) {
            fixYPos = mMaxDragClampPosition.y;
        }
        if (fixYPos < mMinDragClampPosition.y) {
            fixYPos = mMinDragClampPosition.y;
        }

        return new Vector3(v3.x, fixYPos, v3.z);
    }


    /// <summary>
    /// Jumps without animation so the entry before toIdx heads the pool, clamped to leave a screen
    /// of data below. The incoming kickToBottom is replaced by whether toIdx is the last entry.
    /// Returns the new mCurrentIdx, or -1 for an out-of-range index.
    /// </summary>
    public int ScrollTo(int toIdx, bool kickToBottom) {
        kickToBottom = toIdx == mDataSource.Count - 1;
        if (toIdx >= mDataSource.Count || toIdx < 0) {
            return -1;
        }
        mCurrentIdx = toIdx - 1;
        int rectShowItemCount = this.getRectShowItemCount();
        // Example: 30 entries, 16 visible rows, toIdx 29: the start 28 is capped at max(0, 30 - 1
        // - 16) = 13.
        int maxItemZeroIdx = mDataSource.Count - 1 - rectShowItemCount;

        maxItemZeroIdx = Mathf.Max(0, maxItemZeroIdx);

        mCurrentIdx = Mathf.Max(0, mCurrentIdx);
        mCurrentIdx = Mathf.Min(maxItemZeroIdx, mCurrentIdx);

        for (int i = 0; i < mItems.Count; i++) {
            CCListItem ci = mItems[i];
            if (i + mCurrentIdx < mDataSource.Count && i + mCurrentIdx >= 0) {
                ci.SetContent(mDataSource[i + mCurrentIdx], i + mCurrentIdx);
            }
            else {
                ci.gameObject.SetActive(false);
                ci.SetContent(null, -1);
            }
        }
        mDragVelocity = 0;

        // For the last entry the target goes two rows further. Continuing the example with 50-unit
        // rows: 15 * 50 = 750, which fixTargetPos trims to the 700 maximum.
        this.mTargetDragPos = ((kickToBottom ? mCurrentIdx + 2 : mCurrentIdx) * (CellItemHeight + ItemSpacing) * Vector3.up);

        fixTargetPos();
        this.mMover.localPosition = mTargetDragPos;

        repositionItems();
        this.sortItemsByPosY();
        this.MakeDirty();
        // ForceUpdate runs the pipeline, then the rows are culled directly and the pipeline runs
        // again, so content and visibility agree with the snapped mover.
        this.ForceUpdate();
        mCullRect = new Rect(transform.position.x - CullWidth * 0.5f, transform.position.y - CullHeight * 0.5f, CullWidth, CullHeight);
        foreach (CCListItem item in mItems) {

            item.UpdateItemShape();
            Rect r = new Rect();
            if (this.PartialCullIntersect(mCullRect, item.ItemRect, ref r)) {
                item.ClippingRect = new Rect3D(r);
                item.gameObject.SetActive(true);
            }
            else {
                item.gameObject.SetActive(false);
            }

        }
        this.MakeDirty();
        this.ForceUpdate();
        return mCurrentIdx;
    }
    /// <summary>
    /// 列表移动到具体位置。只作滚动列表使用
    /// </summary>
    /// <param name="toIdx"> 输入数据序号 </param>
    /// <param name="kickToBottom"> 因为数据序号是从1开始排序，而物品序号是从0开始排序，如果目的地数据序号为的size为4，
    /// 那么与的正确移动位置为0，但是列表会移动到1，所以这是一个解释为什么有物品0显示为ItemIdx 0 , 却是iDataSource 3
    ///</param>
    /// <param name="yOffset"></param>

    public bool scrollToInternal(int toIdx, bool kickToBottom, float yOffset = 0) {
        // Both branches put the mover at toIdx rows plus yOffset and differ only in which entry
        // heads the pool: near the end it starts at Count - mCurrentItemPresentCount so every row
        // has data, otherwise at toIdx. The mover is set directly without fixTargetPos, so yOffset
        // can leave the clamp range. Returns true for the near-end branch and false otherwise or
        // for an out-of-range index.
        if (toIdx >= mDataSource.Count || toIdx < 0) {
            return false;
        }


        // Example: with 30 entries and 20 present rows, toIdx 10 or later counts as near the end
        // and the pool starts at entry 10.
        bool maxItemCountLowerIdx = toIdx >= (mDataSource.Count - mCurrentItemPresentCount);
        if (maxItemCountLowerIdx) {
            mCurrentIdx = mDataSource.Count - mCurrentItemPresentCount;

            mTargetDragPos = mCurrentIdx * (CellItemHeight + ItemSpacing) * Vector3.up;

            mTargetDragPos += ((toIdx - mCurrentIdx) * (CellItemHeight + ItemSpacing) * Vector3.up) + yOffset * Vector3.up;

            mMover.localPosition = mTargetDragPos;
            mCullRect = new Rect(transform.position.x - CullWidth * 0.5f, transform.position.y - CullHeight * 0.5f, CullWidth, CullHeight);

            for (int i = 0; i < mItems.Count; i++) {
                CCListItem ci = mItems[i];
                // Rows get the standard layout for the chosen start index, then their content,
                // then a cull test; a row without data is hidden.
                ci.transform.localPosition = new Vector3(0, (-i - mCurrentIdx) * (CellItemHeight + ItemSpacing) - (CellItemHeight) * 0.5f + CullHeight * 0.5f, ItemDepth);

                ci.UpdateItemShape();
                ci.SetContent(mDataSource[i + mCurrentIdx], i + mCurrentIdx);

                if (ci.DataHold == null) {
                    ci.gameObject.SetActive(false);
                    ci.UnCulled = false;
                }
                else {
                    Rect r = new Rect();

                    if (this.PartialCullIntersect(mCullRect, ci.ItemRect, ref r)) {
                        ci.ClippingRect = new Rect3D(r);
                        ci.gameObject.SetActive(true);
                        ci.UnCulled = true;
                    }
                    else {
                        ci.gameObject.SetActive(false);
                        ci.UnCulled = false;
                    }
                }
            }
        }
        else {
            mCurrentIdx = toIdx;
            mTargetDragPos = mCurrentIdx * (CellItemHeight + ItemSpacing) * Vector3.up + yOffset * Vector3.up;


            mCullRect = new Rect(transform.position.x - CullWidth * 0.5f, transform.position.y - CullHeight * 0.5f, CullWidth, CullHeight);
            mMover.localPosition = mTargetDragPos;
            for (int i = 0; i < mItems.Count; i++) {
                CCListItem ci = mItems[i];
                ci.transform.localPosition = new Vector3(0, (-i - mCurrentIdx) * (CellItemHeight + ItemSpacing) - (CellItemHeight) * 0.5f + CullHeight * 0.5f, ItemDepth);

                ci.UpdateItemShape();
                ci.SetContent(mDataSource[i + mCurrentIdx], i + mCurrentIdx);
                if (ci.DataHold == null) {
                    ci.gameObject.SetActive(false);
                    ci.UnCulled = false;
                }
                else {
                    Rect r = new Rect();

                    if (this.PartialCullIntersect(mCullRect, ci.ItemRect, ref r)) {
                        ci.ClippingRect = new Rect3D(r);
                        ci.gameObject.SetActive(true);
                        ci.UnCulled = true;
                    }
                    else {
                        ci.gameObject.SetActive(false);
                        ci.UnCulled = false;
                    }

                }
            }
        }

        mDragVelocity = 0;
        mMover.localPosition = mTargetDragPos;
        sortItemsByPosY();
        return maxItemCountLowerIdx;
    }


    /// <summary>
    /// Rows needed to cover the view, counting partial ones. Example: CullHeight 800 with 60-unit
    /// steps gives 13.33, rounded up to 14.
    /// </summary>
    int getRectShowItemCount() {
        float oneFullItemHei = (CellItemHeight + ItemSpacing);
        float DividedByOneFullItemHei = CullHeight / oneFullItemHei;
        int rectShowItemCount = Mathf.CeilToInt(DividedByOneFullItemHei);
        return rectShowItemCount;
    }

    /// <summary>
    /// Resets to the top, parks every row off to the side at mSwitchOutX, then brings entries in
    /// one at a time from fromDataIdx down to 0. Each newcomer slides into the top slot while the
    /// rows already in place are pushed down one row, so entry 0 ends on top;
    /// OnSwitchInOneByOneOver fires when the index runs past 0.
    /// </summary>
    public void BeginSwitchInOneByOneAnim(float switchTime, float delayBetweenItems, int fromDataIdx, float outX, float pushDownTime) {
        if (mIsInSwitchInAnim || mIsInSwitchOutAnim || mIsInSwitchInOneByOneAnim) {
            return;
        }

        mCurrentIdx = 0;
        ScrollTo(0, false);
        mSwitchOutX = outX;

        SetAllToOutPos();

        mIsDockUpperMode = false;
        mIsDockLowerMode = false;

        // mCurrentIdx holds fromDataIdx during the animation; the finishing step resets it to 0.
        mCurrentIdx = fromDataIdx;

        for (int i = 0; i < mItems.Count; i++) {
            CCListItem ci = mItems[i];
            ci.IsInSwitchInOneByOneAnim = true;
        }
        sortItemsByPosY();

        mIsInSwitchInOneByOneAnim = false;
        if (mItems.Count == 0) {
            return;
        }
        mIsInSwitchInOneByOneAnim = true;
        mCurrentSwitchInOneByOneItemIdx = fromDataIdx;

        mSwitchInOneByOneTime = switchTime;
        mSwitchInDropDownTime = pushDownTime;
        mSwitchInDelayOneByOneTime = delayBetweenItems;
        this.beginSwitchInItemOneByOne(mCurrentSwitchInOneByOneItemIdx);
    }

    /// <summary>
    /// An index outside the data ends the sequence. Otherwise the pool slot is the data index
    /// modulo the present count, so with 20 present rows entry 25 uses slot 5. The row gets its
    /// content, is unclipped, set in the top slot at mSwitchOutX and tweened to x = 0 after the
    /// configured delay.
    /// </summary>
    void beginSwitchInItemOneByOne(int idx) {
        if (idx >= mDataSource.Count || idx < 0) {
            mIsInSwitchInOneByOneAnim = false;
            StopAllItemTween();
            mCurrentIdx = 0;
            if (OnSwitchInOneByOneOver != null) {
                OnSwitchInOneByOneOver();
            }
            this.MakeDirty();
            return;
        }
        int currentItemIdx = mCurrentSwitchInOneByOneItemIdx % mCurrentItemPresentCount;
        CCListItem item = mItems[currentItemIdx];
        object dataHolder = mDataSource[mCurrentSwitchInOneByOneItemIdx];
        item.SetContent(dataHolder, mCurrentSwitchInOneByOneItemIdx);
        item.IsInSwitchInOneByOneAnim = true;
        iTween.Stop(item.gameObject);
        item.Unclip();
        item.transform.localPosition = new Vector3(mSwitchOutX, -CellItemHeight * 0.5f + CullHeight * 0.5f, ItemDepth);
        if (!item.gameObject.activeInHierarchy) {
            item.gameObject.SetActive(true);
        }
        iTween.MoveTo(item.gameObject, iTween.Hash(
            "x", 0,
            "islocal", true,
            "time", mSwitchInOneByOneTime,
            "easetype", iTween.EaseType.easeInBack,
            "delay", mSwitchInDelayOneByOneTime,
            "oncompletetarget", this.gameObject,
            "oncomplete", "onCompleOneSwitchInOneByOneItem"
            )
        );
    }

    /// <summary>
    /// The next row is started before PushDownOne, so it is already flagged as animating and is not
    /// pushed along with the others.
    /// </summary>
    void onCompleOneSwitchInOneByOneItem() {
        int currentItemIdx = mCurrentSwitchInOneByOneItemIdx % mCurrentItemPresentCount;
        CCListItem item = mItems[currentItemIdx];
        item.IsInSwitchInOneByOneAnim = false;

        mCurrentSwitchInOneByOneItemIdx--;



        beginSwitchInItemOneByOne(mCurrentSwitchInOneByOneItemIdx);
        if (mCurrentSwitchInOneByOneItemIdx < mDataSource.Count && mCurrentSwitchInOneByOneItemIdx >= 0) {
            PushDownOne();
        }
    }

    /// <summary>
    /// Moves every active row that is not in a one-by-one slide down by one row height plus spacing
    /// over mSwitchInDropDownTime.
    /// </summary>
    public void PushDownOne() {
        for (int i = 0; i < mItems.Count; i++) {
            CCListItem item = mItems[i];
            if (!item.IsInSwitchInOneByOneAnim && item.gameObject.activeInHierarchy) {
                iTween.MoveBy(item.gameObject, iTween.Hash("y", (-CellItemHeight - ItemSpacing), "time", mSwitchInDropDownTime));
            }
        }
    }

    /// <summary>
    /// Per-frame culling used by Update during the one-by-one switch-in; only active rows that have
    /// finished sliding are tested.
    /// </summary>
    void onPushDownUpdate() {
        mCullRect = new Rect(transform.position.x - CullWidth * 0.5f, transform.position.y - CullHeight * 0.5f, CullWidth, CullHeight);

        for (int i = 0; i < mItems.Count; i++) {
            CCListItem item = mItems[i];
            item.UpdateItemShape();
            Rect r = new Rect();
            if (!item.IsInSwitchInOneByOneAnim) {
                if (!item.gameObject.activeInHierarchy) {

                }
                else {
                    if (this.PartialCullIntersect(mCullRect, item.ItemRect, ref r)) {
                        item.ClippingRect = new Rect3D(r);
                        item.gameObject.SetActive(true);
                    }
                    else {
                        item.gameObject.SetActive(false);
                    }
                }
            }

        }

    }

    /// <summary>
    /// SetAllToOutPos, the sort and ScrollTo(0) run before the guard, so they take effect even when
    /// another animation blocks the start. Active rows are then tweened to x = 0 one after another,
    /// and OnSwitchInOver fires after the last one.
    /// </summary>
    public void BeginSwitchInAnim(float switchTime, float delayBetweenItems) {
        SetAllToOutPos();
        this.sortItemsByPosY();

        ScrollTo(0, false);

        if (mIsInSwitchInAnim || mIsInSwitchOutAnim || mIsInSwitchInOneByOneAnim) {
            return;
        }
        mIsInSwitchInAnim = false;
        if (mItems.Count == 0) {
            return;
        }
        mIsInSwitchInAnim = true;
        mCurrentSwitchInItemIdx = 0;
        mSwitchInTime = switchTime;
        mSwitchInDelayTime = delayBetweenItems;
        this.beginSwitchInItem(mCurrentSwitchInItemIdx);
    }

    /// <summary>
    /// Past the last pool row the chain ends and OnSwitchOutOver fires. Missing or inactive rows
    /// are skipped by recursing to the next index within the same call.
    /// </summary>
    void beginSwitchOutItem(int idx) {
        if (idx >= mItems.Count) {
            mIsInSwitchOutAnim = false;
            // stop all items
            StopAllItemTween();
            if (OnSwitchOutOver != null) {
                OnSwitchOutOver();
            }
            return;
        }
        CCListItem item = mItems[mCurrentSwitchOutItemIdx];
        if (!item || !item.gameObject.activeInHierarchy) {
            mCurrentSwitchOutItemIdx++;
            beginSwitchOutItem(mCurrentSwitchOutItemIdx);
            return;
        }

        iTween.MoveTo(item.gameObject, iTween.Hash(
            "x", mSwitchOutX,
            "islocal", true,
            "time", mSwitchOutTime,
            "easetype", iTween.EaseType.easeInBack,
            "delay", mSwitchOutDelayTime,
            "oncompletetarget", this.gameObject,
            "oncomplete", "onCompleOneSwitchOutItem"
            )
        );
    }

    void onCompleOneSwitchOutItem() {
        mCurrentSwitchOutItemIdx++;
        beginSwitchOutItem(mCurrentSwitchOutItemIdx);
    }
    /// <summary>
    /// in position: 0  , islocal true, time, easetype, delay, sw in item delay , complete target complete
    /// </summary>
    /// <param name="idx"></param>
    void beginSwitchInItem(int idx) {
        // Same chain as beginSwitchOutItem but toward x = 0; reaching the end stops all tweens and
        // raises OnSwitchInOver.
        if (idx >= mItems.Count) {
            mIsInSwitchInAnim = false;
            // stop all items
            StopAllItemTween();
            if (OnSwitchInOver != null) {
                OnSwitchInOver();
            }
            return;
        }
        CCListItem item = mItems[mCurrentSwitchInItemIdx];
        if (!item || !item.gameObject.activeInHierarchy) {
            mCurrentSwitchInItemIdx++;
            beginSwitchInItem(mCurrentSwitchInItemIdx);
            return;
        }

        iTween.MoveTo(item.gameObject, iTween.Hash(
            "x", 0,
            "islocal", true,
            "time", mSwitchInTime,
            "easetype", iTween.EaseType.easeInBack,
            "delay", mSwitchInDelayTime,
            "oncompletetarget", this.gameObject,
            "oncomplete", "onCompleOneSwitchInItem"
            )
        );
    }

    void onCompleOneSwitchInItem() {
        mCurrentSwitchInItemIdx++;
        beginSwitchInItem(mCurrentSwitchInItemIdx);
    }

    /// <summary>
    /// Runs Update immediately with the dirty flag set, so the pipeline executes now unless the
    /// data is empty or an animation is running.
    /// </summary>
    public void ForceUpdate() {
        mIsDirty = true;
        this.Update();
    }
    /// <summary>
    /// 进入切换玩家动画后，移动item
    /// </summary>
    public void SwitchToOutState() {
        // Moves rows to x = mSwitchOutX while keeping their normal vertical slots.
        for (int i = 0; i < mItems.Count; i++) {
            CCListItem ci = mItems[i];
            ci.transform.localPosition = new Vector3(mSwitchOutX, (-i - mCurrentIdx) * (CellItemHeight + ItemSpacing) - (CellItemHeight) * 0.5f + CullHeight * 0.5f, ItemDepth);

            ci.UpdateItemShape();
        }
    }
    /// <summary>
    /// Each frame closes a fraction, damping times the time step, of the remaining distance.
    /// Example: damping 5 at 60 fps closes about 8% of the gap per frame, and a zero time step
    /// leaves the mover where it is.
    /// </summary>
    protected virtual void updateScrolling(float timeDiff) {
        if (mInMouseDown) {
            mMover.localPosition = Vector3.Lerp(mMover.localPosition, mTargetDragPos, DragDammping * timeDiff);
        }
        else {
            mMover.localPosition = Vector3.Lerp(mMover.localPosition, mTargetDragPos, UnDragDammping * timeDiff);
        }
    }

    /// <summary>
    /// True once no drag is in progress and the mover is within 0.1 units of the target vertically;
    /// Update then skips the pipeline unless the list is dirty.
    /// </summary>
    public bool DragSlideOver {
        get {
            if (mIsDragging) {
                return false;
            }
            return Mathf.Abs((mTargetDragPos - mMover.localPosition).y) < 0.1f;
        }
    }

    /// <summary>
    /// Shows rows that overlap the view and recycles rows that just left it. A row that was visible
    /// and now lies above the view centre moves to the end of mItems and mCurrentIdx rises by one,
    /// while one below moves to the front and mCurrentIdx falls by one; the next refreshContents
    /// gives recycled rows their new data. Example: scrolling toward later entries from the top,
    /// entry 0's row leaves the top, goes to the back, and mCurrentIdx becomes 1.
    /// </summary>
    protected virtual void updateClipping() {

        List<CCListItem> toRemove = new List<CCListItem>();
        List<CCListItem> toRemoveInsert = new List<CCListItem>();
        mCullRect = new Rect(transform.position.x - CullWidth * 0.5f, transform.position.y - CullHeight * 0.5f, CullWidth, CullHeight);
        foreach (CCListItem item in mItems) {

            item.UpdateItemShape();
            Rect r = new Rect();
            if (item.DataHold == null) {
                item.gameObject.SetActive(false);
                item.UnCulled = false;
            }
            else if (this.PartialCullIntersect(mCullRect, item.ItemRect, ref r)) {
                item.ClippingRect = new Rect3D(r);
                item.gameObject.SetActive(true);
                item.UnCulled = true;
            }
            else {
                if ((item.ItemRect.center.y > mCullRect.center.y) && item.UnCulled) {
                    // Forward recycling stops once the pool already reaches the last entry, so the
                    // tail rows stay in place.
                    if (mCurrentIdx < mDataSource.Count - mCurrentItemPresentCount) {
                        toRemove.Add(item);
                        mCurrentIdx++;
                        mCurrentIdxEx = mCurrentIdx;
                        mCurrentIdx = Mathf.Clamp(mCurrentIdx, 0, mDataSource.Count - 1);
                        item.gameObject.SetActive(false);
                        item.UnCulled = false;
                        mDirtyFlag = true;
                        continue;
                    }
                }
                else if ((item.ItemRect.center.y < mCullRect.center.y) && item.UnCulled && mCurrentIdx > 0) {
                    // Backward recycling needs mCurrentIdx above 0.
                    toRemoveInsert.Add(item);
                    mCurrentIdx--;
                    mCurrentIdxEx = mCurrentIdx;
                    mCurrentIdx = Mathf.Clamp(mCurrentIdx, 0, mDataSource.Count - 1);
                    item.gameObject.SetActive(false);
                    mDirtyFlag = true;
                    item.UnCulled = false;
                    continue;
                }

                // Rows outside the view that were not recycled are hidden.
                if (item.gameObject.activeInHierarchy) {
                    item.gameObject.SetActive(false);
                    item.UnCulled = false;
                }
            }
        }
        // The moves happen after the loop, so the foreach over mItems is not disturbed.
        foreach (CCListItem item in toRemove) {
            mItems.Remove(item);
            mItems.Add(item);
        }
        foreach (CCListItem item in toRemoveInsert) {
            mItems.Remove(item);
            mItems.Insert(0, item);
        }
    }

    /// <summary>
    /// Row i is placed at y = (-i - mCurrentIdx) * (height + spacing) - height/2 + CullHeight/2 in
    /// mover space, so each entry keeps a fixed slot no matter which row shows it. Example: 50-unit
    /// rows, no spacing, CullHeight 800: entry 0 at 375 and entry 1 at 325, so at mover y 0 entry 0
    /// is centred half a row below the top of the view.
    /// </summary>
    protected void repositionItems() {
        for (int i = 0; i < mItems.Count; i++) {
            CCListItem ci = mItems[i];
            ci.transform.localPosition = new Vector3(0, (-i - mCurrentIdx) * (CellItemHeight + ItemSpacing) - (CellItemHeight) * 0.5f + CullHeight * 0.5f, ItemDepth);

            ci.UpdateItemShape();
        }
        // A head banner follows mItems[0], mBannerOffsetY above it.
        if (mHeadBanner && mItems.Count > 0) {
            mHeadBanner.transform.position = mItems[0].transform.position + mBannerOffsetY * Vector3.up;
        }
    }

    /// <summary>
    /// Removes one entry if the index is valid and marks the list dirty. When the removed index is
    /// at or before mCurrentIdx, the target moves down half a row height, clamped with the limits
    /// from the last updateMaxMinDragClamp, which still reflect the old count. calcMinPresentCount
    /// then replaces the temporary present count, and refreshContents reassigns data.
    /// </summary>
    public void RemoveData(int index) {
        if (index >= 0 && index < mDataSource.Count) {
            mDataSource.RemoveAt(index);
        }
        mCurrentItemPresentCount = mDataSource.Count;
        mIsDirty = true;
        if (index <= mCurrentIdx) {
            mTargetDragPos -= CellItemHeight * 0.5f * Vector3.up;
            float fixYPos = mTargetDragPos.y;
            if (mIsDragging) {
                if (fixYPos > mMaxDragClampPositionOnDragging.y) {
                    fixYPos = mMaxDragClampPositionOnDragging.y;
                }
                if (fixYPos < mMinDragClampPositionOnDragging.y) {
                    fixYPos = mMinDragClampPositionOnDragging.y;
                }
            }
            else {
                if (fixYPos > mMaxDragClampPosition.y) {
                    fixYPos = mMaxDragClampPosition.y;
                }
                if (fixYPos < mMinDragClampPosition.y) {
                    fixYPos = mMinDragClampPosition.y;
                }
            }
            mTargetDragPos = new Vector3(mTargetDragPos.x, fixYPos, mTargetDragPos.z);
        }
        mCurrentIdx = Mathf.Clamp(mCurrentIdx, 0, mDataSource.Count);
        calcMinPresentCount();
        refreshContents();
    }

    /// <summary>
    /// 删除滚动列表所有物品，并且清空数据，使物品列表旧容器最少。
    /// </summary>
    public void ClearAll() {
        // Destroys every pooled row (Destroy takes effect at the end of the frame), clears the
        // data and returns the mover to zero; the target keeps the banner offset so a head banner
        // still has room.
        if (mItems == null) {
            return;
        }
        foreach (CCListItem item in mItems) {
            if (item != null)
                Destroy(item.gameObject);
            else
                print(" cc list item is null ");
        }
        mItems.Clear();
        mDataSource.Clear();
        if (mMover != null)
            mMover.localPosition = Vector3.zero;
        else
            print(" mover suppose not to be null");

        mTargetCastPosition = Vector3.zero;
        mTargetDragPos = Vector3.zero - mBannerOffsetY * Vector3.up;
    }
    /// <summary>
    /// 刷新可视域内的滚动列表内容
    /// </summary>
    protected void refreshContents() {
        // Gives the first mCurrentItemPresentCount pool rows the entries from mCurrentIdx onward,
        // and a row past the end of the data gets null with its index. Every other row gets null
        // content and index -1 and is deactivated.
        List<CCListItem> notHandled = new List<CCListItem>();
        foreach (CCListItem item in mItems) {
            notHandled.Add(item);
        }
        for (int i = 0; i < mCurrentItemPresentCount; i++) {
            if (i < mItems.Count) {
                CCListItem ci = mItems[i];
                object dataHolder = null;
                if (i + mCurrentIdx < mDataSource.Count) {
                    dataHolder = mDataSource[i + mCurrentIdx];
                }
                ci.SetContent(dataHolder, i + mCurrentIdx);
                if (notHandled.Contains(ci)) {
                    notHandled.Remove(ci);
                }
            }
        }
        //将容器中现有的，但是数据源中已经不存在的数据隐藏
        foreach (CCListItem item in notHandled) {
            item.SetContent(null, -1);
            item.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 添加本页数据，未生效
    /// </summary>
    /// <param name="data"></param>
    public void AddData(object data) {
        // Appends only; rows are reserved and laid out by the next Update.
        mDataSource.Add(data);
        mIsDirty = true;
    }

    /// <summary>
    /// Adopts an existing GameObject as a row, adding a CCListItem if it has none, and a null
    /// object returns null. A new row is parented to the mover and appended, and the present count
    /// is set to the pool size until calcMinPresentCount recomputes it. Adding the same row twice
    /// only marks the list dirty.
    /// </summary>
    public CCListItem AddItem(GameObject itemObj) {
        if (!itemObj) return null;
        CCListItem item = itemObj.GetComponent<CCListItem>();
        if (!item) {
            item = itemObj.AddComponent<CCListItem>();
        }
        if (!mItems.Contains(item)) {
            item.transform.parent = this.mMover;
            mItems.Add(item);
            mCurrentItemPresentCount = mItems.Count;
            repositionItems();
        }
        mIsDirty = true;

        return item;
    }

    /// <summary>
    /// Normalises both rectangles, then requires strict overlap on both axes, so rectangles that
    /// only touch at an edge do not intersect.
    /// </summary>
    public bool CullIntersect(Rect a, Rect b) {
        FlipNegative(ref a);
        FlipNegative(ref b);

        bool c1 = a.xMin < b.xMax;
        bool c2 = a.xMax > b.xMin;
        bool c3 = a.yMin < b.yMax;
        bool c4 = a.yMax > b.yMin;
        return c1 && c2 && c3 && c4;
    }

    /// <summary>
    /// Tests only the vertical axis: true when sub's bottom or top edge lies inside main's span,
    /// edges included, so a sub that extends past main on both sides gives false. The intersection
    /// is the overlap of both rectangles. Example: main y 0 to 800 and sub y 780 to 830 give an
    /// intersection from 780 to 800.
    /// </summary>
    public bool PartialCullIntersect(Rect main, Rect sub, ref Rect intersect) {

        bool yMinIntersect = sub.yMin >= main.yMin && sub.yMin <= main.yMax;
        bool yMaxIntersect = sub.yMax <= main.yMax && sub.yMax >= main.yMin;

        if (yMinIntersect) {
            intersect.xMin = Mathf.Max(main.xMin, sub.xMin);
            intersect.yMin = Mathf.Max(main.yMin, sub.yMin);
            intersect.xMax = Mathf.Min(main.xMax, sub.xMax);
            intersect.yMax = Mathf.Min(main.yMax, sub.yMax);
            return true;
        }
        else if (yMaxIntersect) {
            intersect.xMin = Mathf.Max(main.xMin, sub.xMin);
            intersect.yMin = Mathf.Max(main.yMin, sub.yMin);
            intersect.xMax = Mathf.Min(main.xMax, sub.xMax);
            intersect.yMax = Mathf.Min(main.yMax, sub.yMax);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Turns a negative width or height positive by moving the origin. Example: x 10 with width -4
    /// becomes x 6 with width 4.
    /// </summary>
    public void FlipNegative(ref Rect r) {
        float f;
        if (r.width < 0) {
            float _x = r.x;
            r.width = f = r.width * -1;
            r.x = _x - f;
        }

        if (r.height < 0) {
            float _y = r.y;
            r.height = f = r.height * -1;
            r.y = _y - f;
        }
    }

    /// <summary>
    /// Clears leftover fling speed and forces a rebuild when the list is enabled again.
    /// </summary>
    void OnEnable() {
        mDragVelocity = 0;
        mIsDirty = true;
    }

    /// <summary>
    /// Exposes the live list, so direct changes need MakeDirty; the setter replaces the instance,
    /// unlike SetDataSource.
    /// </summary>
    public List<object> DataSource {
        get {
            return mDataSource;
        }
        set {
            mDataSource = value;
            mIsDirty = true;
        }
    }

    /// <summary>
    /// Live pool, in the order used by layout.
    /// </summary>
    public List<CCListItem> Items {
        get {
            return mItems;
        }
    }

    protected int CurrentIdx {
        get {
            return mCurrentIdx;
        }
    }
    protected int CurrentItemPresentCount {
        get {
            return mCurrentItemPresentCount;
        }
    }
}
