/*
 * Moves a pickup along a sine wave around Height and keeps it in AllBenefit while it lives. Start
 * fills in a zero Height or Curve at random, can snap x to disgap past a follow target and picks a
 * treasure animation from iToolTag; an unknown non-negative tag destroys the item. Update advances
 * the wave phase and drifts x at a speed that depends on whether the item is still more than 240
 * units right of the camera. It is destroyed 260 units left of the camera, and OnDestroy also
 * removes it from AllBenefit.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class CSItem_useful : MonoBehaviour {
    Transform myTrans;

    public float SpeedFactor = 1f;
    public float Curve = 1f;
    public float CurTime = 1f;

    float angle;

    public float Height;

    public Transform TrFollowTarget;

    public float disgap;

    public int iToolTag;
    public CSReuseablePicture PSTreasure;

    // Use this for initialization
    void Start() {
        angle = 0;
        // Zero means unset: Height becomes a random integer in -70..79 and Curve one in 10..29.
        if (Height == 0) {
            Height = UnityEngine.Random.Range(-70, 80);
        }
        if (Curve == 0) {
            Curve = UnityEngine.Random.Range(10, 30);
        }
        myTrans = transform;
        // The snap is skipped for targets whose name contains TrLastTarget.
        if (TrFollowTarget != null && !TrFollowTarget.name.Contains("TrLastTarget")) {
            myTrans.position = new Vector3(TrFollowTarget.transform.position.x + disgap, myTrans.position.y, myTrans.position.z);
        }
        PublicHolder.Instance.GlobalData.AllBenefit.Add(gameObject);

        if (iToolTag >= 0 && PSTreasure != null) {
            switch (iToolTag) {
                case 0:
                    PSTreasure.DoAnim(201);
                    break;
                case 1:
                    PSTreasure.DoAnim(106);
                    break;
                case 2:
                    PSTreasure.DoAnim(1001);
                    break;
                case 3:
                    PSTreasure.DoAnim(1002);
                    break;
                case 4:
                    PSTreasure.DoAnim(202);
                    break;
                case 5:
                    PSTreasure.DoAnim(203);
                    break;
                case 6:
                    PSTreasure.DoAnim(204);
                    break;
                case 7:
                    PSTreasure.DoAnim(205);
                    break;
                default:
                    Destroy(gameObject);
                    break;
            }
        }
    }

    // Update is called once per frame
    void Update() {
        // CurTime scales the wave speed; at 1 the phase grows π radians, half a cycle, per second.
        angle += CSNinja.adjustDeltaTime * Mathf.PI * CurTime;
        // Far right of the camera it moves at 100 minus the world scroll rate; nearer, at 50(1 −
        // SpeedFactor), e.g. SpeedFactor 1 stays put and 0.5 drifts 25 units per second right.
        if (myTrans.position.x >= Camera.mainCamera.transform.position.x + 240) {
            myTrans.position += Vector3.right * CSNinja.adjustDeltaTime * (100 - PublicHolder.Instance.GlobalData.flBaseMoveRate * PublicHolder.Instance.GlobalData.flmoveRate);
        } else {
            myTrans.position += new Vector3((50 - 50 * SpeedFactor) * CSNinja.adjustDeltaTime, 0, 0);
        }
        
        // y is overwritten every frame, e.g. Height 20 and Curve 15 swing between 5 and 35.
        myTrans.position = new Vector3(myTrans.position.x, Height + Mathf.Sin(angle) * Curve, myTrans.position.z);
        if (myTrans.position.x < Camera.mainCamera.transform.position.x - 260) {
            DestroySelf();
        }
    }
    void DestroySelf() {
        if (PublicHolder.Instance.GlobalData.AllBenefit.Contains(gameObject)) {
            PublicHolder.Instance.GlobalData.AllBenefit.Remove(gameObject);
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Also covers destruction that bypasses DestroySelf, such as the default tag case in Start, so
    /// AllBenefit keeps no destroyed entry.
    /// </summary>
    void OnDestroy() {
        if (PublicHolder.Instance.GlobalData) {
            if (PublicHolder.Instance.GlobalData.AllBenefit.Contains(gameObject)) {
                PublicHolder.Instance.GlobalData.AllBenefit.Remove(gameObject);
            }
        }
    }
}
