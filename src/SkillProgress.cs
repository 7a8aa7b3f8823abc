/*
 * Draws a progress bar by sliding both its texture offset and its position by the given fraction.
 */
using UnityEngine;

public class CSSkillProgress : MonoBehaviour {
	
	public Transform TrProgress;
	
	public float fStartX;
	
	public float fDis;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	
	public void ShowProgress (float percent)
	{
		
		PublicHolder.Instance.GlobalData.Logger(" show progress "+percent.ToString(),false);
		
		// Percent is not clamped. For 0.25 the texture offset x is 0.75, and with fStartX -50 and
		// fDis 100 the local x becomes -25.
		TrProgress.gameObject.renderer.material.mainTextureOffset = new Vector2(1 - percent,0);
		
		TrProgress.localPosition = new Vector3(
		fStartX + fDis * percent
		,TrProgress.localPosition.y,TrProgress.localPosition.z);
	}
	

}
