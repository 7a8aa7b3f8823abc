/*
 * Keeps this object curGap units behind Target on x. ShadowToPlace widens the gap from 0 by 100
 * per adjusted second up to fixedGap; ShadowReadyToHide shrinks it by 60 per second to 0 and then
 * deactivates the object.
 */
using UnityEngine;

public class CSNinjaShadowBehaviour : MonoBehaviour 
{
	public Transform Target;
	
	public bool isShadowShow;
	public bool isShadowHide;
	
	public float curGap;
	public int fixedGap;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
		if (isShadowShow)
		{
			if (curGap < fixedGap)
			{
				curGap += CSNinja.adjustDeltaTime * 100f;
			}
			else 
			{
				curGap = fixedGap;
				isShadowShow = false;
			}
		}
		
		if (isShadowHide)
		{
			if (curGap > 0f)
			{
				curGap -= CSNinja.adjustDeltaTime * 60f;
			}
			else 
			{
				curGap = 0f;
				isShadowHide = false;
				ShadowNotFollow();
			}
		}
		
		// Runs every frame, also when neither flag is set.
		this.transform.position = Target.position - new Vector3(curGap, 0f, 0f);
	}
	
	public void ShadowToPlace()
	{
		curGap = 0f;
		isShadowShow = true;
		this.gameObject.SetActive(true);
	}
	
	public void ShadowReadyToHide()
	{
		isShadowHide = true;
	}

	public void ShadowNotFollow()
	{
		this.gameObject.SetActive(false);
	}
}
