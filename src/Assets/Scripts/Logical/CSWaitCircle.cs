/*
 * Loading indicator built from a ring of circle meshes whose transparency pattern moves one circle
 * every fifth frame. It can optionally be pinned 10 units in front of the main camera.
 */
using UnityEngine;

public class CSWaitCircle : MonoBehaviour {

	public Transform[] TrCircles;
	private int iCurIndex = 0;
	private float aValue = 0;
	private bool isAValue = false;

	public Transform TrAnim;

	public bool isParentCamera = true;
	// Use this for initialization
	void Start () {
		iCurIndex = 0;
		for(int i = 0 ; i < TrCircles.Length; i++) 
		{
			// Initial fade: circle i gets alpha i × 0.1, so index 9 starts at 0.9.
			TrCircles[i].GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, i * 0.1f );
		}
		if(isParentCamera)
		{
			transform.parent = Camera.mainCamera.transform;
			transform.localPosition = new Vector3(0, 0, 10);
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(Time.frameCount % 5 == 0)
		{
			aValue = 0;

			
			isAValue = true;
			// Walks the ring from iCurIndex, wrapping round through the second loop. Alpha climbs
			// 0.1 per circle, and once it passes 1 every remaining circle gets 0; with up to ten
			// circles, the brightest sits just before iCurIndex.
			for(int i = iCurIndex; i < TrCircles.Length; i++)
			{
				if(aValue > 1)
				{
					isAValue = false;
				}
				if(isAValue)
				{
					aValue += 0.1f;
				}
				else
				{
					aValue = 0;
				}
				TrCircles[i].GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, aValue);
			}

			
			for(int i = 0; i < iCurIndex; i++)
			{
				if(aValue > 1)
				{
					isAValue = false;
				}
				if(isAValue)
				{
					aValue += 0.1f;
				}
				else
				{
					aValue = 0;
				}
				TrCircles[i].GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, aValue);
			}

			// Advancing the start index each pass moves the pattern one circle around the ring.
			iCurIndex++;
			if(iCurIndex >= TrCircles.Length)
			{
				iCurIndex = 0;
			}
		}

	}

	void ClickWaitCircle()
	{
		if(TrAnim != null && TrAnim.animation != null)
		{
			TrAnim.animation.Play();
		}
	}
}
