/*
 * Moves a background piece left during play and wraps it back to StartPoint once it reaches
 * EndPoint; cloud pieces come back at a random extra distance and height.
 */
using UnityEngine;

public class CSBG_SmallMove : MonoBehaviour 
{
	Transform myTrans;
	public int EndPoint;
	public int StartPoint;
	public int moveFactor;
	public int upY;
	public int downY;
	public bool isCloud;
	public bool isBamboo;
	
	void Start () 
	{
		myTrans = transform;
	}

	// Update is called once per frame
	void Update () 
	{
		if(PublicHolder.Instance.GlobalData == null)
			return;
		
		if((PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming)&&!CSNinja.singleNinja.isDying)
		{
			myTrans.localPosition -= new Vector3(moveFactor*CSNinja.adjustDeltaTime*PublicHolder.Instance.GlobalData.flmoveRate,0,0);
			if(myTrans.localPosition.x <= EndPoint)
			{
				if(isCloud)
				{
				// Integer Random.Range excludes its upper bound, so the x offset is 300 to 599 and
				// y runs from downY to upY - 1.
				myTrans.localPosition = new Vector3(StartPoint+Random.Range(300,600),Random.Range(downY,upY),myTrans.localPosition.z);
				}
				else
				{
					myTrans.localPosition = new Vector3(StartPoint,myTrans.localPosition.y,myTrans.localPosition.z);
				}
			}
		}	
	}
	
	void OnEnable()
	{
		if(isBamboo)
		{
			gameObject.transform.localPosition = new Vector3(StartPoint,gameObject.transform.localPosition.y,gameObject.transform.localPosition.z);
		}
	}
}
