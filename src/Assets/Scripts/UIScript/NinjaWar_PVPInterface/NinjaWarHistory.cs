/*
 * Popup listing ninja war history: it attaches to the main camera at vPosOnCamera, fills its
 * scroll list through SetScrollList, and destroys itself when closed.
 */
using UnityEngine;
using System.Collections.Generic;
public class NinjaWarHistory : MonoBehaviour 
{
    public Vector3 vPosOnCamera;
    public CCScrollList NinjaWarHistroy;
    public Transform histroyTips;
	void Start () 
    {
        transform.parent = Camera.mainCamera.transform;
        transform.localPosition = vPosOnCamera;
	}
	
	void Update () 
    {
	}
    void ClickCloseNinjaWarHistory()
    {
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }
    public void SetScrollList(List<CSGlobalData.NinjaWarHistoryDetail> historyDetail)
    {
        NinjaWarHistroy.SetDataSource(historyDetail);
        // The empty-history tip stays visible only when the list has no entries.
        if(historyDetail.Count > 0)
        {
            histroyTips.gameObject.SetActive(false);
        }
    }
}
