/*
 * Speed mode unlock popup pinned to the main camera. Each of its three click handlers closes it;
 * the open handler also re-enables buttons and calls ClickWindNextBtn after the speed mode check.
 */
using UnityEngine;

public class CSUnlockSpeedMode : MonoBehaviour {

	public Vector3 vPosOnCamera;
	
	// Use this for initialization
	void Start () {
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
	}

	/// <summary>
	/// 得到确认
	/// </summary>
	void ClickSure()
	{
		Destroy(gameObject);
	}

    void ClickOpenSpeedMode()
    {
        CSBtnManager.singleBtnManager.CheckIfClickSpeedMode();
        CSBtnManager.singleBtnManager.isBtnNotWork = false;
        CSBtnManager.singleBtnManager.ClickWindNextBtn();

        Destroy(gameObject);
    }
    void ClickShowUnlockSpeedMode()
    {
        CSBtnManager.singleBtnManager.CheckIfClickSpeedMode();

        Destroy(gameObject);
    }

}
