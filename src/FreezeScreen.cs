/*
 * Attaches two screen halves to the main camera, places them at the screen's left and right edges,
 * plays an optional sound and destroys itself after 2 seconds.
 */
using UnityEngine;

public class FreezeScreen : MonoBehaviour {

	public Transform FreezeScreenLeft;
	public Transform FreezeScreenRight;
	Vector3 ScreenPosLeft;
	Vector3 ScreenPosRight;
	public Vector3 vPosOnCamera;
    public AudioSource Au_FreezeScreen;

	// Use this for initialization
	void Start () {
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
		float cameraHeight = Camera.mainCamera.rect.height;
		// The x offset scales with the aspect ratio: on a 16:9 screen, 1.7778 × 0.5625 = 1, so
		// with a full-height camera rect the halves sit at -225 and 225, and wider screens push
		// them further out.
		ScreenPosLeft = new Vector3((float)Screen.width/(float)Screen.height * 0.5625f * -225 / cameraHeight, 0, 0);
		ScreenPosRight = new Vector3((float)Screen.width/(float)Screen.height * 0.5625f * 225 / cameraHeight, 0, 0);
		FreezeScreenLeft.localPosition = ScreenPosLeft;
		FreezeScreenRight.localPosition = ScreenPosRight;
        if (PublicHolder.Instance.GlobalData.isSoundEffect)
        {
            Instantiate(Au_FreezeScreen);
        }
		Destroy (gameObject, 2f);
	}

	void FreezeScreenEntry()
	{
	}
}
