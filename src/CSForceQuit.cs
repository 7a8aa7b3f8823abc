/*
 * Shows a forced-quit hint on the camera and acts on its button.
 */
using UnityEngine;

public class CSForceQuit : MonoBehaviour {
	public Vector3 vPosOnCamera;
	
	public SpriteText STForceHint;
	public string[] StrForceHint;
	public int iForceHint;
	public int ErrorCode;
	
	void Start () {
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
		
		if(ErrorCode != -100){
			// The index is clamped into the array. An ErrorCode of -100 hides the error suffix.
			STForceHint.Text = StrForceHint[Mathf.Clamp(iForceHint,0,StrForceHint.Length - 1)] + "( Error:" + ErrorCode.ToString() + ")";
		} else {
			STForceHint.Text = StrForceHint[Mathf.Clamp(iForceHint,0,StrForceHint.Length - 1)];
		}
	}
	
	void ClickForceQuit(){
		// Hints 0, 1 and 3 clear local settings and log in again, hint 2 returns to the menu, and
		// other values only close the panel.
		switch(iForceHint){
			case 0:
			case 1:
			case 3:
				PublishChannelHandler.Singleton.ClearLocalSettings();
				CSNinja.singleNinja.DoYixinLogin();
			break;
			
			case 2:
				CSBtnManager.singleBtnManager.ClickEndSceneToMenu();
			break;
		}
		
		Destroy(this.gameObject);
	}
}
