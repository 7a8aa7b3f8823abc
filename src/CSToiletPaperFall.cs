/*
 * A falling object that speeds up while the game runs; it is removed after ExistTime seconds, or
 * as soon as the menu state is reached.
 */
using UnityEngine;

public class CSToiletPaperFall : MonoBehaviour {
	
	public float ExistTime = 2.0f;
	
	// Use this for initialization
	void Start () {
		
        GameObject.Destroy(this.gameObject,ExistTime) ;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming)
		{
			ExistTime -= CSNinja.adjustDeltaTime;
			this.transform.Translate(Vector3.down*500*(2-ExistTime)*CSNinja.adjustDeltaTime, Space.World);
		}
		if (PublicHolder.Instance.GlobalData.theGameState == GameState.GameMenu)
		{
			Destroy(this.gameObject);	
		}
	}
}
