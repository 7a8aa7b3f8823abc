/*
 * Drifts a randomly scaled cloud against moveDir each frame. It is destroyed once it is more than
 * flDestroyDis behind the camera or the game leaves the Gaming state.
 */
using UnityEngine;
/// <summary>
/// 控制云朵的移动
/// </summary>
public class CSCloudMove : MonoBehaviour {

    private Transform myTrans;
    public float flDestroyDis;
    public Vector3 moveDir;      //移动方向
    public float factor;         //移动权值

	// Use this for initialization
	void Start () {
        myTrans = transform;
        myTrans.localScale = Vector3.one * Random.Range(0.7f, 1f);
	}
	
	// Update is called once per frame
	void Update () {
        if (PublicHolder.Instance.GlobalData == null)
        {
            return;
        }

        // Moves opposite to moveDir; for example, moveDir (1,0), factor 50 and a 0.02 step shift
        // it 1 unit left.
        myTrans.position = new Vector3(myTrans.position.x - moveDir.x * factor * CSNinja.adjustDeltaTime, myTrans.position.y - moveDir.y * factor * CSNinja.adjustDeltaTime, myTrans.position.z);
        if (Camera.mainCamera.transform.position.x - myTrans.position.x > flDestroyDis || PublicHolder.Instance.GlobalData.theGameState != GameState.Gaming)
        {
            DestroySelf();
        }
	}

    //销毁云朵
    private void DestroySelf()
    {
        Destroy(gameObject);
    }
}
