/*
 * Shows one of several error messages on a panel attached to the main camera, and destroys the
 * panel when the message is accepted.
 */
using UnityEngine;

public class CsNinjaWarError : MonoBehaviour {

	public Vector3 vPosOnCamera;
	public Transform[] errorMessages;

    private int _errorIndex;

	void Start () 
	{
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
	}

	void Update () 
	{
	}

	public void ShowErrorMessage(int errorIndex)
	{
        errorMessages[errorIndex].gameObject.SetActive(true);

        _errorIndex = errorIndex;
	}

	public void ClickAccpetBtn()
	{
        // Only error indexes 0–4 also notify the button manager; higher indexes just close the
        // panel.
        if(_errorIndex < 5)
        {
		    CSBtnManager.singleBtnManager.ClickNinjaWarErrorAcceptBtn();
        }
		if (gameObject != null) 
		{
			Destroy(gameObject);
		}
	}
}
