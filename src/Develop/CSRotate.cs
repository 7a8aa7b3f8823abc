using UnityEngine;

public class CSRotate : MonoBehaviour
{
	private Transform myTrans;
	public float xValue;
    public float yValue;
    public float zValue;
		
	// Use this for initialization
	void Start ()
	{
		myTrans = transform;
		// Starts at a random z angle of 0..358, since int Random.Range excludes 359.
		myTrans.localEulerAngles=new Vector3(myTrans.localEulerAngles.x,myTrans.localEulerAngles.y,Random.Range(0,359));
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Values are degrees per unit of CSNinja.adjustDeltaTime.
		myTrans.localEulerAngles+=CSNinja.adjustDeltaTime*new Vector3(xValue,yValue,zValue);
	}
}
