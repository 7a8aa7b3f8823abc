/*
 * Sets the object's starting z angle and adds a position offset once at Start. Each frame after
 * that, it spins by the x, y and z rates in degrees per adjusted second.
 */
using UnityEngine;

public class CSMoonBlade : MonoBehaviour {


	Transform myTrans;
	public float xValue;
	public float yValue;
	public float zValue;
	public SmoothMoves.BoneAnimation NinjaAnim;
	public float InitAngel;
	public Vector3 vPos;
	// Use this for initialization
	void Start () {
		myTrans = transform;
		myTrans.localEulerAngles = new Vector3(myTrans.localEulerAngles.x,myTrans.localEulerAngles.y,InitAngel);
		myTrans.localPosition +=vPos;
	}
	
	// Update is called once per frame
	void Update () {
		myTrans.localEulerAngles +=  CSNinja.adjustDeltaTime*new Vector3(xValue,yValue,zValue);
	}
}
