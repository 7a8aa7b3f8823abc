using UnityEngine;

public class CSCustomerService : MonoBehaviour {

	/// <summary>
	/// Unity creates this component itself, so setup belongs in Start rather than here.
	/// </summary>
	public CSCustomerService () { }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
