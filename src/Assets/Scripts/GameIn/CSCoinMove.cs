/*
 * Moves a group of stationary coins as one. Start places it 250 units right of the camera at y
 * -32, and Update scrolls it left at flmoveRate times flBaseMoveRate while Gaming.
 */
using UnityEngine;

/// <summary>
/// 控制整个stationary coin在出场时的运动
/// </summary>
public class CSCoinMove : MonoBehaviour
{
    public GameObject[] allCoins;
    private Transform myTrans;

    public float flDestroyDis;

    // Use this for initialization
    void Start()
    {
        myTrans = transform;
        myTrans.position = new Vector3(Camera.mainCamera.transform.position.x + 250, -32, 0);

    }

    // Update is called once per frame
    void Update()
    {
        if (PublicHolder.Instance.GlobalData == null)
        {
            return;
        }
        if (PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming)
        {
            myTrans.position -= new Vector3(PublicHolder.Instance.GlobalData.flmoveRate * CSNinja.adjustDeltaTime * PublicHolder.Instance.GlobalData.flBaseMoveRate, 0, 0);
        }
        //如果这个物体被移除掉摄像机看的视野
        if (Camera.mainCamera.transform.position.x - myTrans.position.x > flDestroyDis || PublicHolder.Instance.GlobalData.theGameState == GameState.GameMenu)
        {
            DestroySelf();
        }
    }

    private void DestroySelf()
    {
        // Each child coin is removed from AllCoins before the group is destroyed, so CSClearScreen
        // no longer finds it.
        for (int i = 0; i < allCoins.Length; i++)
        {
            if (allCoins[i] != null)
            {
                PublicHolder.Instance.GlobalData.AllCoins.Remove(allCoins[i]);
            }
        }
        Destroy(gameObject);
    }
}
