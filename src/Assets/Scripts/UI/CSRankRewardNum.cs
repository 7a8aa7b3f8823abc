/*
 * A popup that attaches itself to the main camera at vPosOnCamera and destroys itself when its
 * close handler runs.
 */
using UnityEngine;
using ClientProvider;
using DataFormat;

public class CSRankRewardNum : MonoBehaviour
{
	public Vector3 vPosOnCamera;
	// Use this for initialization
	void Start ()
	{
		transform.parent = Camera.mainCamera.transform;
 		transform.localPosition = vPosOnCamera;
	}
	
	void ClickCloseSelf()
	{
		Destroy(gameObject);
	}
}
