/*
 * Routes scroll input to registered scroll lists, so that at most one list takes the input each
 * frame. Lists register through AddScrollList on the instance that Awake stores. Each Update waits
 * until global data exists and then purges destroyed entries. Only in the GameMenu state does it
 * sort the lists by world z. It then offers input to the active lists in ascending z order and
 * stops at the first list that reports it consumed the input.
 */
using UnityEngine;
using System.Collections.Generic;

public class CCScrollInputMgr : MonoBehaviour {

    /// <summary>
    /// The most recently awakened instance sets this, so Instance returns null until some Awake has
    /// run.
    /// </summary>
    protected static CCScrollInputMgr mInstance = null;
    protected List<CCScrollList> mAllList = new List<CCScrollList>();

    private void Awake()
    {
        mInstance = this;
    }


    void Update()
    {
        if (PublicHolder.Instance.GlobalData == null)
            return;

        RemoveNullReferences();

        if (PublicHolder.Instance.GlobalData.theGameState != GameState.GameMenu)
        {
            return;
        }

        // The sort is ascending by z, so a list at z=-1 is asked before one at z=5. Lists with
        // equal z have no guaranteed order, because List.Sort is not stable.
        mAllList.Sort((CCScrollList a, CCScrollList b) => 
        {
            float az = a.transform.position.z;
            float bz = b.transform.position.z;
            if (az > bz)
            {
                return 1;
            }
            else if (az == bz)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        });

        foreach (CCScrollList item in mAllList)
        {
            if (item == null)
                continue;

            if (!item.gameObject.activeInHierarchy)
                continue;

            // A true result ends Update, so lists later in z order get no input this frame.
            if (item.HandleInput())
            {
                return;
            }
        }
    }

    /// <summary>
    /// Destroyed entries are gathered first because removing inside the foreach would throw.
    /// Unity's overloaded == treats destroyed components as null.
    /// </summary>
    public void RemoveNullReferences()
    {
        List<CCScrollList> tmp = new List<CCScrollList>();
        foreach (CCScrollList item in mAllList)
        {
            if (item == null)
            {
                tmp.Add(item);
            }
        }
        foreach (var item in tmp)
        {
            mAllList.Remove(item);
        }
    }

    public void AddScrollList(CCScrollList scrollList)
    {
        if (scrollList == null)
            return;
        if (mAllList.Contains(scrollList))
            return;
        mAllList.Add(scrollList);
    }

    public static CCScrollInputMgr Instance
    {
        get
        {
            return mInstance;
        }
    }
}
