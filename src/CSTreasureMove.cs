/*
 * Moves this object toward TrTarget at 300 units per adjusted second. Within 5 units it snaps onto
 * the target, stops, and tells the button manager to disable the new logo.
 */
using UnityEngine;

public class CSTreasureMove : MonoBehaviour 
{
	
	public Transform TrBtnManager;
	public Transform TrTarget;
	public bool isMoveToTarget;
	
	// Update is called once per frame
	void Update () 
	{
		if(isMoveToTarget && TrTarget != null)
		{
			if((TrTarget.position-transform.position).magnitude>5f)
			{
				transform.position += (TrTarget.position-transform.position).normalized*CSNinja.adjustDeltaTime*300;
			}
			else	
			{
				transform.position = TrTarget.position;
				isMoveToTarget = false;
				TrBtnManager.GetComponent<CSBtnManager>().DisableNewLogo();
			}
		}
	}
	
}
