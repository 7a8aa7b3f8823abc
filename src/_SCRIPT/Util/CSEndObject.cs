/*
 * Places a marker disgap to the right of its follow target, at y 0 and z 1. During play it drifts
 * right at 100 minus base rate times move rate, so a product of 100 holds it still. It removes
 * itself when it falls 300 units behind the camera or the game returns to the menu. Tutorial
 * markers register in AllEnemys, and when destroyed they ask the ninja to check the hint, unless
 * the hint was already triggered or the ninja is dying.
 */
using UnityEngine;

public class CSEndObject : MonoBehaviour {
	Transform myTrans;

	public float         disgap;
	public Transform     TrFollowTarget;
	public bool          isTutorialHint = false;
	public string[]      StrTutorialHint =  new string[0] ;
	public Transform     TrTutorialHint ;
	public bool          isTutorialHintTrigger;
	
	// Use this for initialization
	void Start () {
		isTutorialHintTrigger = false;
		if(isTutorialHint)
		{
			// The hint object is shown only when there are at least two entries and the first is
			// "1", "2" or "3".
			if(StrTutorialHint.Length>1)
			{
		      	switch (StrTutorialHint[0])
		      	{
		      		case "1":
		      		case "2":
		      		case "3":
		      			TrTutorialHint.gameObject.SetActive(true);
		      			break;
		      	}
		       
		      }
		
		}
		
		myTrans = transform;
		
		// A target named with "TrLastTarget" is not followed, so the marker keeps its own x.
		if(TrFollowTarget!=null && !TrFollowTarget.name.Contains("TrLastTarget"))
		{
		    myTrans.position =new Vector3 (TrFollowTarget.transform.position.x+disgap,0,1);
		}else
		{
		    myTrans.position = new Vector3(myTrans.position.x,0,1);
		}
		
		if(isTutorialHint)
			PublicHolder.Instance.GlobalData.AllEnemys.Add(gameObject);
	}
	// Update is called once per frame
	void Update () 
	{
		if(PublicHolder.Instance.GlobalData == null)
			return;
		
		if(PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming)
			myTrans.position += Vector3.right*CSNinja.adjustDeltaTime*(100-PublicHolder.Instance.GlobalData.flBaseMoveRate*PublicHolder.Instance.GlobalData.flmoveRate);
		
		if(myTrans.position.x < Camera.mainCamera.transform.position.x -300 || PublicHolder.Instance.GlobalData.theGameState == GameState.GameMenu)
		   RemoveFromList();
		
	}
	
	void RemoveFromList()
	{
		if(PublicHolder.Instance.GlobalData.AllEnemys.Contains(gameObject))
			PublicHolder.Instance.GlobalData.AllEnemys.Remove(gameObject);
		
		Destroy(gameObject);
	}
	
	void DestroySelf()
	{
		RemoveFromList();
	}
	
	void OnDestroy()
	{
		// Runs for every kind of destruction, including the removal in RemoveFromList.
		if(isTutorialHint && !isTutorialHintTrigger && !CSNinja.singleNinja.isDying)
		{
			CSNinja.singleNinja.CheckTutorialHint(StrTutorialHint);
		}
	}
}
