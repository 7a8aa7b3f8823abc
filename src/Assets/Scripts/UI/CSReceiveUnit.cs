using UnityEngine;
using ClientProvider;

/// <summary>
/// Empty component; Start and Update do nothing.
/// </summary>
public class CSReceiveUnit : MonoBehaviour {

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}
}
