/*
 * Runs a one-second countdown for a CSNinja reference. It ticks only while that ninja is paused
 * for a continue, no continue payment is pending, the game is not paused and the network board is
 * hidden. At zero it clears both flags and ends the run, but it stays in the scene.
 */
using UnityEngine;

public class CSCountDown : MonoBehaviour
{
	public CSNinja csNinja;
	public CCNumericSprite STTime;
	public int iFixTime;
	public float fCurTime;
	
	// Use this for initialization
	void  Start ()
	{
	}
	
	// Update is called once per frame
	void  Update ()
	{
		if(csNinja.isContinuePause && !csNinja.isContinueForCoin && !CSBtnManager.singleBtnManager.isGamePause && !CSCallBackEvent.singleCallBack.TrNetConnectedBoard.gameObject.activeInHierarchy)
		{
			if(Time.realtimeSinceStartup > fCurTime + 1)
			{
				
				CSAudioControl.singleAudio.PlayAu_ClockCick();
				
				iFixTime -= 1;
				STTime.Text = (iFixTime - 1).ToString();
				fCurTime = Time.realtimeSinceStartup;
				
				//if count finish 
				if(iFixTime <= 0)
				{
					csNinja.isContinuePause = false;
					
					csNinja.isContinueForCoin = false;
					
					csNinja.CountDownGameOver();
				}
			}
		}
	}
	
	/// <summary>
	/// Call this before the ninja enters continue pause. The label shows one less than the tick
	/// count, so 10 shows 9.
	/// </summary>
	public void StartCountDown(int time)
	{
		iFixTime = time;
		fCurTime = Time.realtimeSinceStartup;
		STTime.Text = (iFixTime-1).ToString();
	}
	
	public void PauseCountDown()
	{
		STTime.Text = string.Empty;
		csNinja.isContinuePause = false;
		csNinja.isContinueForCoin = false;
	}
}
