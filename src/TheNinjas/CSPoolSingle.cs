/*
 * Shows any chosen pool's reward table in its own window pinned to the main camera. ShowGroup is
 * called right after instantiation, so it runs before Start re-parents the window.
 */
using UnityEngine;

public class CSPoolSingle : MonoBehaviour 
{
	public Vector3 vPosOnCamera;
	
	public CSReuseablePicture PSPoolLogo;
	public PackedSprite PSPoolName;
	public GameObject ObjPoolUnit;
	
	public Transform TrMyGroup;
	
	// Use this for initialization
	void Start () 
	{
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
	}
	
	public void ShowGroup(int _idx)
	{
		for(int iI = 0; iI < 7; iI++)
		{
			GameObject tempUnit = (GameObject)Instantiate(ObjPoolUnit);
			
			// Built per row for pool _idx. Passing _idx as the current pool shows logos on rows 0
			// through _idx.
			CSGlobalData.AllPoolUnit APU = new CSGlobalData.AllPoolUnit(_idx);
			
			tempUnit.transform.parent = TrMyGroup;
			tempUnit.transform.localPosition = new Vector3(-50, 29 - iI * 15, 0);
			tempUnit.GetComponent<CSPoolRewardUnit>().ShowPoolRewardUnit(APU.AllUnits[iI].Fame, 
					APU.AllUnits[iI].Coin, iI, _idx);
		}
		
		PSPoolLogo.DoAnim(_idx);
		PSPoolName.DoAnim(_idx);
	}
	
	void ClickCloseSelf()
	{
		Destroy(gameObject);
	}
}
