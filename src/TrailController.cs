/*
 * Each frame turns the head plane toward the world point under the mouse, 200 units from the main
 * camera, and eases this object toward that point.
 */
using UnityEngine;

public class TrailController : MonoBehaviour {
	public Vector3 mTargetPosition = Vector3.zero;
	public GameObject TrailHeadPlane;
	public Transform TrNinjaPos;
	public Transform TrDisappearPos;
	public Transform TrTarget;
	public bool isArrivingTarget = false;
	
	public int iMaxHitCount;
	public int iMaxSpeed;
	
	public bool isIdle =false;
	
	// Use this for initialization
	void Start () 
	{
		isArrivingTarget  = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		mTargetPosition = Camera.mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 200));
		TrailHeadPlane.transform.LookAt(mTargetPosition, Vector3.right);
		// With adjustDeltaTime 0.02, each step covers 20% of the remaining distance.
		transform.position = Vector3.Lerp(transform.position, mTargetPosition, CSNinja.adjustDeltaTime * 10);
	}
}
