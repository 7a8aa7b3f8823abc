/*
 * Strikes enemies one after another from a point that hops between them. Start parents it to the
 * camera, places it at the ninja and calls TianLunLinkAllEnemy. Each call spends one hit and
 * gathers active enemies left of TrFixTarget, nearest to the ninja first. It strikes the first
 * valid one with a line and an optional rune, converts it to energy and re-invokes itself after
 * 0.03 seconds. The object destroys itself when hits run out or no target is left.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CSTianLunLinker : MonoBehaviour
{

    List<GameObject> CurrentEnemys;
    List<GameObject> AllTianLunLines;
    public GameObject ObjTianLunLine;
    public GameObject ObjFuwen;
    /// <summary>
    /// Overwritten by CSTianLun with a value from 3 to 5 right after creation, before Start runs.
    /// </summary>
    public int iMaxHitCount = 9;
	
	public AudioSource Au_TianLunShot;

    // Use this for initialization
    void Start()
    {
        CurrentEnemys = new List<GameObject>();
        AllTianLunLines = new List<GameObject>();
        transform.parent = Camera.mainCamera.transform;
        transform.position = CSNinja.singleNinja.transform.position;
		TianLunLinkAllEnemy();
		if(PublicHolder.Instance.GlobalData.isSoundEffect){
			Instantiate(Au_TianLunShot);
		}
    }

    /// <summary>
    /// 集中缠绕所有敌人
    /// </summary>
    void TianLunLinkAllEnemy()
    {
        // Each call uses one hit, so a count of 3 allows at most three strikes.
        if (iMaxHitCount > 0)
        {
            iMaxHitCount--;
            if (PublicHolder.Instance.GlobalData.AllEnemys.Count > 0)
            {
                for (int i = 0; i < PublicHolder.Instance.GlobalData.AllEnemys.Count; i++)
                {
					if(PublicHolder.Instance.GlobalData.AllEnemys[i] != null && PublicHolder.Instance.GlobalData.AllEnemys[i].activeSelf){
	                    // Only enemies whose x is less than TrFixTarget's x are gathered.
	                    if (PublicHolder.Instance.GlobalData.AllEnemys[i].transform.position.x < CSNinja.singleNinja.csEnemy.TrFixTarget.position.x)
	                    {
	                        CurrentEnemys.Add(PublicHolder.Instance.GlobalData.AllEnemys[i]);
	                    }
					}
                }
            }
            if (PublicHolder.Instance.GlobalData.AllSmallEnemys.Count > 0)
            {
                for (int i = 0; i < PublicHolder.Instance.GlobalData.AllSmallEnemys.Count; i++)
                {
					if(PublicHolder.Instance.GlobalData.AllSmallEnemys[i] != null && PublicHolder.Instance.GlobalData.AllSmallEnemys[i].activeSelf){
	                    if (PublicHolder.Instance.GlobalData.AllSmallEnemys[i].transform.position.x < CSNinja.singleNinja.csEnemy.TrFixTarget.position.x)
	                    {
	                        CurrentEnemys.Add(PublicHolder.Instance.GlobalData.AllSmallEnemys[i]);
	                    }
					}
                }
            }
			if(CurrentEnemys.Count>0){
	            // The order is by distance to the ninja, not to this linker's current position.
	            CurrentEnemys.Sort(new CurrentEnemySortByDistance());
	            for (int i = 0; i < CurrentEnemys.Count; i++)
	            {
					// Dead or inactive entries are skipped. The return below means at most one
					// enemy is struck per call.
					if(CurrentEnemys[i] == null || ! CurrentEnemys[i].activeInHierarchy)
						continue;
					if(ObjFuwen != null){
						GameObject objFuwen = Instantiate(ObjFuwen) as GameObject;
						objFuwen.transform.position = CurrentEnemys[i].transform.position;
					}
	                GameObject curLine = Instantiate(ObjTianLunLine) as GameObject;
	                curLine.GetComponent<LineRenderer>().SetPosition(0, transform.position);
	                // The end point takes the ninja's z so the line lies in the ninja's plane.
	                curLine.GetComponent<LineRenderer>().SetPosition(1, new Vector3(CurrentEnemys[i].transform.position.x, CurrentEnemys[i].transform.position.y, CSNinja.singleNinja.transform.position.z));
	                // Moving here makes the next line start from this enemy, which chains the
	                // strikes.
	                transform.position = CurrentEnemys[i].transform.position;
	                // Large and small enemies differ only in the third EnemyTurnToEnergy argument;
	                // both are told to remove themselves from their lists.
	                if (PublicHolder.Instance.GlobalData.AllEnemys.Contains(CurrentEnemys[i]))
	                {
	                    CSNinja.singleNinja.EnemyTurnToEnergy(CurrentEnemys[i].transform.position, 3, true, false);
	                    CurrentEnemys[i].gameObject.SendMessage("RemoveFromList");
	                }
	                if (PublicHolder.Instance.GlobalData.AllSmallEnemys.Contains(CurrentEnemys[i]))
	                {
	                    CSNinja.singleNinja.EnemyTurnToEnergy(CurrentEnemys[i].transform.position, 3, false, false);
	                    CurrentEnemys[i].gameObject.SendMessage("RemoveFromList");
	                }
	                Invoke("TianLunLinkAllEnemy", 0.03f);
					return;
	            }
				// Reached when every gathered entry was null or inactive.
				Destroy(gameObject);
			}else{
				CancelInvoke();
				Destroy(gameObject);
			}
        }else{
			Destroy(gameObject);
		}
    }



    public class CurrentEnemySortByDistance : IComparer<GameObject>
    {
        public int Compare(GameObject _left, GameObject _right)
        {
			// A null on either side counts as equal, so nulls stay where the sort puts them.
			if(_left == null || _right == null)
				return 0;
            return Mathf.Abs(Vector3.Distance(_left.transform.position, CSNinja.singleNinja.transform.position)).CompareTo(Mathf.Abs(Vector3.Distance(_right.transform.position, CSNinja.singleNinja.transform.position)));
        }
    }
}
