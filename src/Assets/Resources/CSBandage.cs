using UnityEngine;

public class CSBandage : MonoBehaviour {

    public float Speed_X;
    public float Speed_Y;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
        transform.position = transform.position - transform.up * Speed_Y * Time.deltaTime;
        // Spins around the parent's position at 2000 degrees per second while sliding along -up;
        // it needs a parent.
        transform.RotateAround(transform.parent.transform.position, transform.up, 2000 * Time.deltaTime);
	}
}
