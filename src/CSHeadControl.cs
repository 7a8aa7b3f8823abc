using UnityEngine;
using SmoothMoves;

public class CSHeadControl : MonoBehaviour {

    /// <summary>
    /// Assigned in the inspector; no code here reads it.
    /// </summary>
    public PackedSprite PSHead;
    // Use this for initialization
    void Start() 
    {



	}
	
    // Update is called once per frame
    void Update() 
    {
	    

	}
}
