/*
 * Scrolls an object along x at a constant speed and jumps it ahead of the camera once it falls too
 * far behind.
 */
using UnityEngine;

public class CSHellFireMove : MonoBehaviour 
{
    public float mySpeed;
    public float leftEnd;
    public float rightEnd;
    Transform myTrans;
    Transform camTrans;

    // Use this for initialization
    void Start() 
    {
        myTrans = transform;
        camTrans = Camera.mainCamera.transform;
	}
	
    // Update is called once per frame
    void Update() 
    {
        myTrans.position += CSNinja.adjustDeltaTime * Vector3.right * mySpeed;
        // If the camera is at x 10, with leftEnd -5 and rightEnd 8, the object jumps to x 18 once
        // its x drops below 5.
        if(myTrans.position.x < camTrans.position.x + leftEnd)
            myTrans.position = new Vector3(camTrans.position.x + rightEnd, 
                                           myTrans.position.y, 
                                           myTrans.position.z);
	}
}
