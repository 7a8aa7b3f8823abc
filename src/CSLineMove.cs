/*
 * Scrolls a repeating set of line objects. Each frame during play, it hides lines that have passed
 * TrLineEnd and drifts the group. Once the camera is more than flEndX ahead of the group, it
 * shifts the group forward by flStartX and shows or hides every line depending on the global flag.
 */
using UnityEngine;

public class CSLineMove : MonoBehaviour 
{
	public float flStartX;
	public float flEndX;
	public int lastLine;
	public GameObject[] allLines;
	public Transform TrLineEnd; 
		
	public GameObject parBG0;
	public Transform TrNinja;
	// Use this for initialization
	void Start () 
	{
		lastLine = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(PublicHolder.Instance.GlobalData == null)
			return;
		
		if(PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming) 
		{
			// Scanning resumes at lastLine and stops at the first line not yet past TrLineEnd, so
			// lines are expected in ascending x order.
			for(int i=lastLine;i<allLines.Length;i++)
			{
				if(allLines[i].transform.position.x < TrLineEnd.position.x)
				{
					allLines[i].renderer.enabled = false;
				}
				else
				{
					lastLine = i;
					break;
				}
			}
			
			if(!CSNinja.singleNinja.isDying)
			{
				if(CSNinja.isOpenRush || CSNinja.singleNinja.isOnBoosting)
				{
				// The speed is 100 minus base rate times move rate, per adjusted second.
				transform.position += Vector3.right*CSNinja.adjustDeltaTime*(100-PublicHolder.Instance.GlobalData.flBaseMoveRate*PublicHolder.Instance.GlobalData.flmoveRate);
				}
				else
				{
				transform.position += Vector3.right*CSNinja.adjustDeltaTime*(100-PublicHolder.Instance.GlobalData.flBaseMoveRate*PublicHolder.Instance.GlobalData.flmoveRate);
				}
			}
		
			if(Camera.mainCamera.transform.position.x-transform.position.x > flEndX)
			{
				transform.position = new Vector3(transform.position.x+flStartX,transform.position.y,transform.position.z);
				lastLine = 0;
			
				if(!PublicHolder.Instance.GlobalData.isLineDeactive)
				{
					ActiveAllLines();
				}
				else
				{
					DeactiveAllLines();
				}
			}
		}
	}
	
	public void ActiveAllLines()
	{
		for(int i=0;i<allLines.Length;i++)
		{
			allLines[i].renderer.enabled = true;
			// When fireflies are on, every fifth line (indices 0, 5 and 10 of twelve) gets a
			// particle instance parented to it.
			if(PublicHolder.Instance.GlobalData.isFireFly&&i%5==0)
			{
				GameObject parBG0Tmp = (GameObject)Object.Instantiate(parBG0,allLines[i].transform.position+new Vector3(0,0,-30),Quaternion.identity);
				parBG0Tmp.GetComponent<CSParBG0>().TrNinja = TrNinja; 
				parBG0Tmp.transform.parent = allLines[i].transform;
			}
		}
		lastLine = 0;
	}
	
	public void DeactiveAllLines()
	{
		for(int i=0;i<allLines.Length;i++)
		{
			allLines[i].renderer.enabled = false;
		}
	}
	
}
