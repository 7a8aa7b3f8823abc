using UnityEngine;

/// <summary>
/// Runs in the editor so OutputString updates while editing.
/// </summary>
[ExecuteInEditMode]
public class CSChanging : MonoBehaviour {

    public string InputString;
    public string OutputString;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        // In "\r\n" line endings only the "\r" is replaced, leaving ",\n".
        OutputString = InputString.Replace("\r", ",");

	}
}
