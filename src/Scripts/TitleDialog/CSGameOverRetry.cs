/*
 * Shows a retry dialog attached to the main camera at vPosOnCamera that springs its body in. The
 * player can then either show the final scoreboard or return to the menu, and the dialog destroys
 * itself in both cases. Its animations ignore time scale, so they play while the game is paused.
 */
using UnityEngine;

public class CSGameOverRetry : MonoBehaviour 
{
	public Vector3 vPosOnCamera;
	public Transform TrMainBody;
	
	void Start () 
	{
		transform.parent=Camera.mainCamera.transform;
		transform.localPosition=vPosOnCamera;
		if(TrMainBody!=null)
		{
			TrMainBody.localScale=Vector3.zero;
			
			iTween.ScaleTo(TrMainBody.gameObject,iTween.Hash("scale",Vector3.one
			                      ,"ignoretimescale",true    
			                       ,"time",0.5f
			                       ,"easetype",iTween.EaseType.spring));
			
		}
	}
	void ClickReuploadData()
	{
		// Plays the spring to full scale again and shows the scoreboard only when that tween
		// completes.
		iTween.ScaleTo(TrMainBody.gameObject,iTween.Hash("scale",Vector3.one
		                      ,"ignoretimescale",true       
		                     ,"time",0.5f
		                     ,"easetype",iTween.EaseType.spring
		                      ,"oncomplete","ReuploadData"
		                      ,"oncompletetarget",gameObject));
	}
	void ReuploadData()
	{
		
		CSNinja.singleNinja.FinalScoreBoardShow();
		Destroy(gameObject);
		
	}
	void ClickCancelReuploadData()
	{
		
		CSBtnManager.singleBtnManager.ClickEndSceneToMenu();
		Destroy(gameObject);
	}
}
