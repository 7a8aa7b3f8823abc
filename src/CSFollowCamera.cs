/*
 * Eases this object's x toward the main camera's x each frame; y and z stay fixed.
 */
using UnityEngine;

public class CSFollowCamera : MonoBehaviour {
	Transform myTrans;
	void Start () {
		myTrans = transform;
	}
	
	// Update is called once per frame
	void Update () {
		myTrans.position = new Vector3(Mathf.Lerp(myTrans.position.x,Camera.mainCamera.transform.position.x,CSNinja.adjustDeltaTime * 20),myTrans.position.y,myTrans.position.z);
	}
}
