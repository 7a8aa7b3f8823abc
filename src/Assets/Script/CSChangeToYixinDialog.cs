/*
 * Shows a prompt attached to the main camera at a fixed local offset. Cancelling clears the
 * publish channel's local settings, confirming starts the Yixin login, and either choice destroys
 * the prompt.
 */
using UnityEngine;

public class CSChangeToYixinDialog : MonoBehaviour {

    public Vector3 vPosOnCamera;
	// Use this for initialization
	void Start () {
        transform.parent = Camera.mainCamera.transform;
        transform.localPosition = vPosOnCamera;
	}

    private void ClickTransferCancel() {
        PublishChannelHandler.Singleton.ClearLocalSettings();
        Destroy(gameObject);
    }

    private void ClickTransferSure() {
        CSNinja.singleNinja.DoYixinLogin();
        Destroy(gameObject);
    }
}
