/*
 * On Start, attaches the object to the main camera at the local offset vPosOnCamera.
 */
using UnityEngine;

public class CSSetParentToCamera : MonoBehaviour
{

	public Vector3 vPosOnCamera;
	
	void Start ()
    { 
		transform.parent=Camera.main.transform;
		transform.localPosition=vPosOnCamera;
	}
	
}
