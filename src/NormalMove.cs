using UnityEngine;

public class CSNormalMove : MonoBehaviour {
	
	//the transform of this obj
	private Transform myTrans;
	
	// Use this for initialization
	void Start () {
		myTrans = this.transform;
	}
	
	// Update is called once per frame
	void Update () {
        if (PublicHolder.Instance.GlobalData == null)
        {
            return;
        }
		if(PublicHolder.Instance.GlobalData.theGameState==GameState.Gaming)
		{
			// Moves right at 100 minus base rate times rate, per adjusted time unit. For example,
			// 0.5 × 120 = 60 gives a speed of 40.
			myTrans.position+=Vector3.right*CSNinja.adjustDeltaTime*(100f - PublicHolder.Instance.GlobalData.flBaseMoveRate*PublicHolder.Instance.GlobalData.flmoveRate);
		}
		//distance more than 300f destroy this
        if (Camera.mainCamera.transform.position.x - myTrans.position.x > 300f || PublicHolder.Instance.GlobalData.theGameState == GameState.GameMenu)
		{
            Destroy(gameObject);
		}
	}
}
