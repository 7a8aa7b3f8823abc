/*
 * A list-row button that collects its child sprites, texts and numeric sprites so that one
 * clipping rectangle can be applied to all of them. Start scans the children and computes the
 * item's rectangle. SetContent and DataHold store the bound data and then call the overridable
 * RefeshItemContent, which also runs whenever the object is enabled. Adding or removing a sprite
 * registers it with the container when one is set and marks the parent list dirty. Setting
 * ClippingRect pushes the rectangle to every collected child, and Unclip releases them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CCListItem : UIButton
{
    protected bool mMeActivate;
    protected CCScrollList mParentList;
    protected int	mIdx;
    protected object mDataHold;

    protected float		mItemWidth;
    protected float		mItemHeight;
    protected bool      mUnCulled;
    /// <summary>
    /// Holds the last rectangle pushed to the children. Null means none has been applied yet or
    /// Unclip has cleared it, so the next assignment always propagates.
    /// </summary>
    protected Rect3D?   mLastClippingRect = null;

    private bool mIsInSwitchInOneByOneAnim = false;
    private bool mIsInPopupAnim = false;

    protected List<SpriteRoot> mUiObjs = new List<SpriteRoot>();
    protected List<SpriteText> mTextObjs = new List<SpriteText>();
    protected Rect mItemRect = new Rect(0.0f,0.0f,0.0f,0.0f);

    protected List<CCNumericSprite> numericSpriteObjs = new List<CCNumericSprite>();

    /// <summary>
    /// Base initialisation runs before the scan. The rect uses the current width and height, which
    /// stay zero unless set before Start.
    /// </summary>
    void Start()
    {
        base.Start();
        ScanChildren();
        UpdateItemShape();
    }

    public virtual void UpdateItemShape()
    {
        // The rect is centred on the world x and y: position (10,4) with width 6 and height 2
        // gives x=7, y=3, w=6, h=2.
        mItemRect = new Rect(transform.position.x - mItemWidth*0.5f,transform.position.y - mItemHeight*0.5f,mItemWidth,mItemHeight);
    }

    public virtual void OnClicked()
    {

    }

    /// <summary>
    /// The index is stored before the refresh so that RefeshItemContent overrides can read both the
    /// data and the index.
    /// </summary>
    public virtual void SetContent(object content,int dataIdx)
    {
        mDataHold = content;
        mIdx = dataIdx;
        RefeshItemContent();
    }

    public virtual void RefeshItemContent()
    {

    }

    /// <summary>
    /// Returns false for a null or destroyed sprite. Otherwise it returns true if any collected
    /// numeric sprite reports containing it.
    /// </summary>
    public bool SpriteIsANumericSpriteCell(SpriteRoot obj)
    {
        if (!obj)
        {
            return false;
        }
        foreach (var item in numericSpriteObjs)
        {
            if (item.IsContains(obj))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Null and duplicate sprites are ignored, so the container and the parent list are notified
    /// only once per sprite.
    /// </summary>
    public void AddSpriteObject(SpriteRoot sprite)
    {
        if (sprite == null)
        {
            return;
        }
        if (mUiObjs.Contains(sprite))
        {
            return;
        }
        mUiObjs.Add(sprite);
        if (container != null)
        {
            container.AddSubject(sprite.gameObject);
        }
        if (mParentList)
        {
            mParentList.MakeDirty();
        }
    }

    /// <summary>
    /// A sprite that is not in the list triggers no container or parent-list notification.
    /// </summary>
    public void RemoveSpriteObject(SpriteRoot sprite)
    {
        if (sprite == null)
        {
            return;
        }
        if (!mUiObjs.Contains(sprite))
        {
            return;
        }
        mUiObjs.Remove(sprite);
        if (container != null)
        {
            container.RemoveSubject(sprite.gameObject);
        }
        if (mParentList)
        {
            mParentList.MakeDirty();
        }
    }

    /// <summary>
    /// Rebuilds all three lists from the whole hierarchy, including inactive children because of
    /// the true argument. Numeric sprites are collected but not registered with the container.
    /// </summary>
    public void ScanChildren()
    {
        numericSpriteObjs.Clear();
        Component[] tmpNumericSprites = transform.GetComponentsInChildren(typeof(CCNumericSprite),true);
        for (int i = 0; i < tmpNumericSprites.Length; i++)
        {
            numericSpriteObjs.Add((CCNumericSprite)tmpNumericSprites[i]);
        }

        mUiObjs.Clear();
        Component[] tmpUIObjs = transform.GetComponentsInChildren(typeof(SpriteRoot),true);
        for (int i = 0; i < tmpUIObjs.Length; i++)
        {
            // GetComponentsInChildren also returns components on this object, so the item excludes
            // itself.
            if (tmpUIObjs[i] == this)
            {
                continue;
            }
            if (tmpUIObjs[i] == null)
            {
                continue;
            }
            SpriteRoot tmpSR = (SpriteRoot)tmpUIObjs[i];
            mUiObjs.Add(tmpSR);
            if (container != null)
            {
                container.AddSubject(tmpSR.gameObject);
            }
        }

        mTextObjs.Clear();
        Component[] tmpSprText = transform.GetComponentsInChildren(typeof(SpriteText), true);
        for (int i = 0; i < tmpSprText.Length; i++)
        {
            if (tmpSprText[i] == this)
            {
                continue;
            }
            SpriteText spr = (SpriteText)tmpSprText[i];
            // Only texts without a Parent are collected and registered here.
            if (spr.Parent!=null)
            {
                continue;
            }
            mTextObjs.Add(spr);
            if (container != null)
            {
                container.AddSubject(spr.gameObject);
            }
        }
    }

    /// <summary>
    /// Hides the base property so that one assignment clips every collected child and this button's
    /// own text. A value equal to the last one pushed is skipped.
    /// </summary>
    public new Rect3D ClippingRect
    {
        get { return base.clippingRect; }
        set 
        {
            if (mLastClippingRect.HasValue && mLastClippingRect.Equals(value))
            {
                return;
            }
            base.ClippingRect = value;
            for (int i = 0; i < mUiObjs.Count; i++)
            {
                if (mUiObjs[i])
                {
                    mUiObjs[i].ClippingRect = value;
                }
            }
            for (int i = 0; i < mTextObjs.Count; i++)
			{
                mTextObjs[i].ClippingRect = value;
            }
            for (int i = 0; i < numericSpriteObjs.Count; i++)
            {
                numericSpriteObjs[i].ClippingRect = value;
            }
			if(spriteText != null)
			{
				spriteText.ClippingRect = value ;
			}
            mLastClippingRect = value;
        }
    }

    bool isClipped = false;
    /// <summary>
    /// Turning clipping on sets the flag and then reapplies the current clippingRect to all
    /// children. Turning it off calls Unclip. Setting the same value again only rewrites the flag.
    /// </summary>
    public bool Clipped
    {
        get { return isClipped; }
        set 
        {
            if (value && !isClipped)
            {
                isClipped = true;
                ClippingRect = this.clippingRect;
            }
            else if (!value && isClipped)
            {
                Unclip();
            }
            isClipped = value; 
        }
    }

    /// <summary>
    /// Clearing mLastClippingRect ensures a later assignment of the same rectangle is not skipped.
    /// </summary>
    public void Unclip()
    {
        isClipped = false;
        mLastClippingRect = null;
        for (int i = 0; i < mUiObjs.Count; i++)
        {
            mUiObjs[i].Unclip();
        }
        for (int i = 0; i < mTextObjs.Count; i++)
        {
            mTextObjs[i].Unclip();
        }
        for (int i = 0; i < numericSpriteObjs.Count; i++)
        {
            numericSpriteObjs[i].Unclip();
        }
    }

    /// <summary>
    /// On the first enable this runs before Start, so RefeshItemContent cannot yet rely on the
    /// collected child lists.
    /// </summary>
    void OnEnable()
    {
        RefeshItemContent();
    }

    /// <summary>
    /// The base version only clears the private popup flag and leaves the scale time to overrides.
    /// </summary>
    public virtual void StartPopuppingBack(float scalebackTime)
    {
        mIsInPopupAnim = false;
    }

    public virtual void StartPopupping(float scaleupTime)
    {
        mIsInPopupAnim = true;
    }

    public Rect ItemRect
    {
        get
        {
            return mItemRect;
        }
    }

    public bool MeActivate
    {
        get
        {
            return mMeActivate;
        }
        set
        {
            mMeActivate = value;
        }
    }

    public CCScrollList ParentList
    {
        get
        {
            return mParentList;
        }
        set
        {
            mParentList = value;
        }
    }

    public int Idx
    {
        get
        {
            return mIdx;
        }
        set
        {
            mIdx = value;
        }
    }

    public object DataHold
    {
        get { return mDataHold; }
        // Unlike SetContent, this refreshes the content but leaves Idx unchanged.
        set { mDataHold = value; RefeshItemContent(); }
    }

    public float ItemWidth
    {
        get
        {
            return mItemWidth;
        }
        set
        {
            mItemWidth = value;
        }
    }

    public float ItemHeight
    {
        get
        {
            return mItemHeight;
        }
        set
        {
            mItemHeight = value;
        }
    }

    public bool UnCulled
    {
        get
        {
            return mUnCulled;
        }
        set
        {
            mUnCulled = value;
        }
    }

    public bool IsInSwitchInOneByOneAnim
    {
        get
        {
            return mIsInSwitchInOneByOneAnim;
        }
        set
        {
            mIsInSwitchInOneByOneAnim = value;
        }
    }
}
