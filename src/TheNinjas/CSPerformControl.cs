/*
 * Shows a performance grade with three sprites. Values up to 6 pick that frame on the first sprite
 * alone, 7 shows frame 6 plus the second sprite, and any higher value shows all three.
 */
using UnityEngine;

public class CSPerformControl : MonoBehaviour 
{
	/// <summary>
	/// Needs at least three entries, and the first must carry a PackedSprite.
	/// </summary>
	public Transform[] TrPerforms;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void ShowPerform(int iPerform)
	{
		if(iPerform <= 6)
		{
			TrPerforms[0].GetComponent<PackedSprite>().DoAnim(iPerform);
			TrPerforms[1].localScale = Vector3.zero;
			TrPerforms[2].localScale = Vector3.zero;
		}
		else if(iPerform == 7)
		{
			TrPerforms[0].GetComponent<PackedSprite>().DoAnim(6);
			TrPerforms[1].localScale = Vector3.one;
			TrPerforms[2].localScale = Vector3.zero;
		}
		else // iPerform == 8
		{
			TrPerforms[0].GetComponent<PackedSprite>().DoAnim(6);
			TrPerforms[1].localScale = Vector3.one;
			TrPerforms[2].localScale = Vector3.one;
		}
	}
}
