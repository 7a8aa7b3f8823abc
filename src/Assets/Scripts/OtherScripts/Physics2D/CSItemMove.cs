/*
 * Scrolls the object left each frame by flmoveRate × flBaseMoveRate × adjusted delta. Once it is
 * more than flDestroyDis behind the camera's x, it removes itself from AllSmallEnemys and is
 * destroyed.
 */
using System.Collections.Generic;

using UnityEngine;

public class CSItemMove:MonoBehaviour
{
    Transform myTrans;
    public float flDestroyDis;

    // Use this for initialization
    void Start()
    {
        myTrans = transform;
    }

    // Update is called once per frame
    void Update()
    {
        myTrans.position-=new Vector3(PublicHolder.Instance.GlobalData.flmoveRate * CSNinja.adjustDeltaTime*PublicHolder.Instance.GlobalData.flBaseMoveRate, 0, 0);
        if (Camera.mainCamera.transform.position.x - myTrans.position.x > flDestroyDis)
        {
            DestroySelf();
        }
    }

    void DestroySelf()
    {
        PublicHolder.Instance.GlobalData.AllSmallEnemys.Remove(gameObject);
        Destroy(gameObject);
    }
}
