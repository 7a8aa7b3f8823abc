using UnityEngine;

public class CCScrollTest : MonoBehaviour {
	public CCListItem CCItemPrefab ;
	public CCScrollList TestList ;
	public int ReserveCount = 50 ;
	
	/// <summary>
	/// Fills TestList with strings "0" up to ReserveCount minus one.
	/// </summary>
	void Start()  {
		for ( int i = 0 ;i < ReserveCount ;i++) {
			TestList.AddData(i.ToString()) ;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
}
