using UnityEngine;

public class CSEmptyScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loads the Loading scene three seconds later.
		Invoke ( "ChangeToLoadingScene" , 3  );
		
		//destory the globaldata
		DestroyImmediate(PublicHolder.Instance.GlobalData.gameObject);
		PublicHolder.Instance.GlobalData = null;
		
	}
	
	void ChangeToLoadingScene()
	{
		Application.LoadLevel("Loading");
		
	}
}
