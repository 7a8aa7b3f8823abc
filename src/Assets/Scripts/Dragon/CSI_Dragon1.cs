/*
 * Drives a helper dragon that first flies to the ninja it follows, then picks enemies (and, for a
 * gold dragon, coins) inside a band 250 units either side of the camera's x, dives at each and
 * sends it DestroySelf. Between runs it returns to a hover spot beside the ninja. Update is a
 * per-frame state machine over the boolean flags, and FindTarget chooses the next target and sets
 * those flags. Every move subtracts the normalized GetV3 offset. Each pick counts toward a hit
 * limit, and when the timed lifetime runs out the dragon flies to an exit point and destroys
 * itself.
 */
using UnityEngine;
using System;

public class CSI_Dragon1: MonoBehaviour {

    /// <summary>
    /// Child animated as the head: its local Z rotation faces the flight offset and its local Y
    /// bobs or eases back toward zero.
    /// </summary>
    public GameObject TrailHeadPlane;

    /// <summary>
    /// Ninja the dragon escorts; it must carry a CSNinja component, and its position anchors the
    /// hover spot.
    /// </summary>
    public Transform TrFollowPos;

    /// <summary>
    /// Point the dragon flies to once isDisappear is set, before destroying itself.
    /// </summary>
    public Transform TrDisappearPos;

    /// <summary>
    /// Enemy or coin currently chased; it is cleared after each hit or when it leaves the camera
    /// band.
    /// </summary>
    public Transform TrTarget;

    public Transform TrIdlePos;

    public Vector3 mTargetPosition = Vector3.zero;

    /// <summary>
    /// Stays false until the dragon first gets within 20 units of TrFollowPos; until then Update
    /// only flies there at a fixed 600 units per second.
    /// </summary>
    public bool isArrivingTarget;

    /// <summary>
    /// Start sets this to 10, so any inspector value is replaced.
    /// </summary>
    public int iMaxHitCount;

    /// <summary>
    /// Multiplier turning the remaining distance into chase speed.
    /// </summary>
    public int iHitSpeed;

    /// <summary>
    /// Counts targets assigned by FindTarget; it resets at the limit and when the dragon settles at
    /// the hover spot.
    /// </summary>
    public int iCurHitCount;

    /// <summary>
    /// Phase in radians for swaying and bobbing; it grows by 1.5π per second, so one cycle takes
    /// about 1.33 seconds.
    /// </summary>
    public float fDegree;

    /// <summary>
    /// Lifetime countdown in adjusted seconds; it only counts while positive.
    /// </summary>
    public float fHaveDragonTime;

    /// <summary>
    /// Hovering beside the ninja and polling for targets.
    /// </summary>
    public bool isIdle;

    /// <summary>
    /// Exit has begun; it blocks hovering, attacking and the return flight.
    /// </summary>
    public bool isDisappear;

    /// <summary>
    /// Chasing a target taken from AllEnemys.
    /// </summary>
    public bool isAttackingSpecial;

    /// <summary>
    /// Chasing a target from AllSmallEnemys; coins also use this flag.
    /// </summary>
    public bool isAttackingSmall;

    /// <summary>
    /// Set once dragon 2 has switched away from its first pick, so it does not switch again before
    /// the next hit.
    /// </summary>
    public bool isChangeTarget;

    /// <summary>
    /// Flying back to the hover spot.
    /// </summary>
    public bool isToIdlePlace;

    /// <summary>
    /// Also pulls nearby coins and may pick coins as targets.
    /// </summary>
    public bool isGoldDragon;

    /// <summary>
    /// Index 1 takes AllEnemys targets even when small enemies exist; index 2 takes small ones even
    /// when AllEnemys is non-empty, and switches target once per run.
    /// </summary>
    public int iDragonIndex;

    private void Start() {
        isArrivingTarget = false;
        iMaxHitCount = 10;
    }

    private void Update() {
        // Once the value drops below zero the countdown stops, so the exit and the NinjaUnattck
        // call happen a single time.
        if (fHaveDragonTime > 0f) {
            fHaveDragonTime -= CSNinja.adjustDeltaTime;
            if (fHaveDragonTime < 0f) {
                isDisappear = true;
                TrFollowPos.GetComponent<CSNinja>().NinjaUnattck(2f, false);
            }
        }
        if (!isArrivingTarget) {
            if (TrFollowPos != null) {
                Vector3 v3Pos = GetV3(TrFollowPos.position);
                // Fixed 600 units per second; subtracting the normalized offset moves toward the
                // ninja because GetV3 returns dragon minus point.
                if (v3Pos.magnitude > 20f) {
                    // Atan2 gives the offset angle in radians, and 57.29578 converts it to
                    // degrees.
                    TrailHeadPlane.transform.localEulerAngles = new Vector3(0f, 0f, Mathf.Atan2(v3Pos.y, v3Pos.x) * 57.29578f);
                    base.transform.position -= new Vector3(v3Pos.normalized.x * CSNinja.adjustDeltaTime * 600f, v3Pos.normalized.y * CSNinja.adjustDeltaTime * 600f, 0f);
                    return;
                }
                // Arrival is latched, and FindTarget either starts an attack or marks the dragon
                // for the hover spot.
                isArrivingTarget = true;
                FindTarget();
            }
        } else {
            // Advances in every arrived state, so the bob stays continuous across state changes.
            fDegree += CSNinja.adjustDeltaTime * Mathf.PI * 1.5f;
            if (isIdle && !isDisappear) {
                // Hover: the head sways between 120 and 240 degrees and bobs ±50 units, while the
                // body is pinned 30 units right of the ninja at y -32.
                TrailHeadPlane.transform.localEulerAngles = new Vector3(TrailHeadPlane.transform.localEulerAngles.x, TrailHeadPlane.transform.localEulerAngles.y, Mathf.Cos(fDegree) * 60f + 180f);
                TrailHeadPlane.transform.localPosition = new Vector3(TrailHeadPlane.transform.localPosition.x, Mathf.Sin(fDegree) * 50f, TrailHeadPlane.transform.localPosition.z);
                base.transform.position = new Vector3(TrFollowPos.position.x + 30f, -32f, TrFollowPos.position.z);
                // Polls for a target every tenth frame rather than every frame.
                if (Time.frameCount % 10 == 0) {
                    FindTarget();
                }
            }
            if (isGoldDragon) {
                // Coin magnet: the first coin within 200 units is handed to its own homing
                // (TargetNinja, isToNinja), moved under the camera's parent and removed from
                // AllCoins. The break after RemoveAt avoids reading shifted indices and limits
                // pickup to one coin per frame.
                for (int i = 0; i < PublicHolder.Instance.GlobalData.AllCoins.Count; i++) {
                    if ((base.transform.position - PublicHolder.Instance.GlobalData.AllCoins[i].transform.position).magnitude < 200f) {
                        PublicHolder.Instance.GlobalData.AllCoins[i].transform.GetComponent<CSCoin>().TargetNinja = base.transform;
                        PublicHolder.Instance.GlobalData.AllCoins[i].transform.GetComponent<CSCoin>().isToNinja = true;
                        PublicHolder.Instance.GlobalData.AllCoins[i].transform.parent = Camera.mainCamera.transform.parent;
                        PublicHolder.Instance.GlobalData.AllCoins.RemoveAt(i);
                        break;
                    }
                }
            }
            if (isAttackingSmall || isAttackingSpecial) {
                if (!isDisappear) {
                    // During a dive the head eases back into the ±10 band at 50 units per second.
                    if (TrailHeadPlane.transform.localPosition.y > 10f) {
                        TrailHeadPlane.transform.localPosition -= new Vector3(0f, CSNinja.adjustDeltaTime * 50f, 0f);
                    } else if (TrailHeadPlane.transform.localPosition.y < -10f) {
                        TrailHeadPlane.transform.localPosition += new Vector3(0f, CSNinja.adjustDeltaTime * 50f, 0f);
                    }
                    if (TrTarget != null && TrTarget.gameObject.activeSelf) {
                        // The target left the camera band: drop it and seek another, or head to
                        // the hover spot if none is found.
                        if (!(TrTarget.position.x > Camera.mainCamera.transform.position.x - 250f)) {
                            TrTarget = null;
                            isAttackingSmall = false;
                            isAttackingSpecial = false;
                            isChangeTarget = false;
                            if (!FindTarget()) {
                                isToIdlePlace = true;
                            }
                        } else if (!(TrTarget.position.x < Camera.mainCamera.transform.position.x + 250f)) {
                            TrTarget = null;
                            isAttackingSmall = false;
                            isAttackingSpecial = false;
                            isChangeTarget = false;
                            if (!FindTarget()) {
                                isToIdlePlace = true;
                            }
                        } else {
                            // One-time switch for dragon 2. With several AllEnemys entries it
                            // moves to the first other active one in the band. With exactly one,
                            // it moves to a small enemy. If neither worked and more than one small
                            // enemy exists, it moves to another small one.
                            if (iDragonIndex == 2 && !isChangeTarget) {
                                if (PublicHolder.Instance.GlobalData.AllEnemys.Count > 1) {
                                    for (int j = 0; j < PublicHolder.Instance.GlobalData.AllEnemys.Count; j++) {
                                        if (!(PublicHolder.Instance.GlobalData.AllEnemys[j] != null) || !(PublicHolder.Instance.GlobalData.AllEnemys[j].transform != TrTarget) || !PublicHolder.Instance.GlobalData.AllEnemys[j].activeSelf) {
                                            continue;
                                        }
                                        if (!(PublicHolder.Instance.GlobalData.AllEnemys[j].transform.position.x > Camera.mainCamera.transform.position.x - 250f)) {
                                            continue;
                                        }
                                        if (!(PublicHolder.Instance.GlobalData.AllEnemys[j].transform.position.x < Camera.mainCamera.transform.position.x + 250f)) {
                                            continue;
                                        }
                                        TrTarget = PublicHolder.Instance.GlobalData.AllEnemys[j].transform;
                                        isAttackingSmall = false;
                                        isAttackingSpecial = true;
                                        isChangeTarget = true;
                                        break;
                                    }
                                } else if (PublicHolder.Instance.GlobalData.AllEnemys.Count == 1 && PublicHolder.Instance.GlobalData.AllSmallEnemys.Count > 0) {
                                    for (int k = 0; k < PublicHolder.Instance.GlobalData.AllSmallEnemys.Count; k++) {
                                        if (!(PublicHolder.Instance.GlobalData.AllSmallEnemys[k] != null) || !(PublicHolder.Instance.GlobalData.AllSmallEnemys[k].transform != TrTarget) || !PublicHolder.Instance.GlobalData.AllSmallEnemys[k].activeSelf) {
                                            continue;
                                        }
                                        if (!(PublicHolder.Instance.GlobalData.AllSmallEnemys[k].transform.position.x > Camera.mainCamera.transform.position.x - 250f)) {
                                            continue;
                                        }
                                        if (!(PublicHolder.Instance.GlobalData.AllSmallEnemys[k].transform.position.x < Camera.mainCamera.transform.position.x + 250f)) {
                                            continue;
                                        }
                                        isAttackingSmall = true;
                                        isAttackingSpecial = false;
                                        isChangeTarget = true;
                                        TrTarget = PublicHolder.Instance.GlobalData.AllSmallEnemys[k].transform;
                                        break;
                                    }
                                }
                                if (PublicHolder.Instance.GlobalData.AllSmallEnemys.Count > 1 && !isChangeTarget) {
                                    for (int l = 0; l < PublicHolder.Instance.GlobalData.AllSmallEnemys.Count; l++) {
                                        if (!(PublicHolder.Instance.GlobalData.AllSmallEnemys[l] != null) || !(PublicHolder.Instance.GlobalData.AllSmallEnemys[l].transform != TrTarget) || !PublicHolder.Instance.GlobalData.AllSmallEnemys[l].activeSelf) {
                                            continue;
                                        }
                                        if (!(PublicHolder.Instance.GlobalData.AllSmallEnemys[l].transform.position.x > Camera.mainCamera.transform.position.x - 250f)) {
                                            continue;
                                        }
                                        if (!(PublicHolder.Instance.GlobalData.AllSmallEnemys[l].transform.position.x < Camera.mainCamera.transform.position.x + 250f)) {
                                            continue;
                                        }
                                        isAttackingSmall = true;
                                        isAttackingSpecial = false;
                                        isChangeTarget = true;
                                        TrTarget = PublicHolder.Instance.GlobalData.AllSmallEnemys[l].transform;
                                        break;
                                    }
                                }
                            }
                            // Aims 20 units right of the target. Speed is distance × iHitSpeed
                            // with a floor of 300: at 100 units with iHitSpeed 5 that gives 500
                            // per second; at 40 units it gives 200, raised to 300.
                            Vector3 v3Pos2 = GetV3(TrTarget.position + new Vector3(20f, 0f, 0f));
                            if (v3Pos2.magnitude > 30f) {
                                TrailHeadPlane.transform.localEulerAngles = new Vector3(0f, 0f, Mathf.Atan2(v3Pos2.y, v3Pos2.x) * 57.29578f);
                                float num = v3Pos2.magnitude * iHitSpeed;
                                if (num < 300f) {
                                    num = 300f;
                                }
                                base.transform.position -= new Vector3(v3Pos2.normalized.x * CSNinja.adjustDeltaTime * num, v3Pos2.normalized.y * CSNinja.adjustDeltaTime * num, 0f);
                            } else {
                                // Within 30 units counts as a hit: the target gets DestroySelf,
                                // flags clear and the next target is sought.
                                if (TrTarget != null && TrTarget.gameObject.activeSelf) {
                                    TrTarget.gameObject.SendMessage("DestroySelf");
                                }
                                TrTarget = null;
                                isAttackingSmall = false;
                                isAttackingSpecial = false;
                                isChangeTarget = false;
                                if (!FindTarget()) {
                                    isToIdlePlace = true;
                                }
                            }
                        }
                    } else {
                        // Target missing or deactivated elsewhere: same reset as after a hit, but
                        // without sending DestroySelf.
                        TrTarget = null;
                        isAttackingSmall = false;
                        isAttackingSpecial = false;
                        isChangeTarget = false;
                        if (!FindTarget()) {
                            isToIdlePlace = true;
                        }
                    }
                }
            }
            // Return flight to (ninja x, -32) at twice the distance per second with a floor of
            // 200. Within 20 units the dragon turns idle and its hit count resets, and the hover
            // block then pins it 30 units right.
            if (isToIdlePlace && !isDisappear) {
                TrailHeadPlane.transform.localPosition = new Vector3(TrailHeadPlane.transform.localPosition.x, Mathf.Sin(fDegree) * 50f, TrailHeadPlane.transform.localPosition.z);
                Vector3 v3Pos4 = GetV3(new Vector3(TrFollowPos.position.x, -32f, TrFollowPos.position.z));
                if (v3Pos4.magnitude > 20f) {
                    TrailHeadPlane.transform.localEulerAngles = new Vector3(0f, 0f, Mathf.Atan2(v3Pos4.y, v3Pos4.x) * 57.29578f);
                    float num2 = v3Pos4.magnitude * 2f;
                    if (num2 < 200f) {
                        num2 = 200f;
                    }
                    base.transform.position -= new Vector3(v3Pos4.normalized.x * CSNinja.adjustDeltaTime * num2, v3Pos4.normalized.y * CSNinja.adjustDeltaTime * num2, 0f);
                } else {
                    isToIdlePlace = false;
                    iCurHitCount = 0;
                    isIdle = true;
                }
            }
            // The exit flight runs at a fixed 400 units per second; within 20 units of
            // TrDisappearPos the dragon destroys itself.
            if (isDisappear) {
                Vector3 v3Pos5 = GetV3(TrDisappearPos.position);
                if (v3Pos5.magnitude > 20f) {
                    TrailHeadPlane.transform.localPosition = new Vector3(TrailHeadPlane.transform.localPosition.x, Mathf.Sin(fDegree) * 50f, TrailHeadPlane.transform.localPosition.z);
                    TrailHeadPlane.transform.localEulerAngles = new Vector3(0f, 0f, Mathf.Atan2(v3Pos5.y, v3Pos5.x) * 57.29578f);
                    base.transform.position -= new Vector3(v3Pos5.normalized.x * CSNinja.adjustDeltaTime * 400f, v3Pos5.normalized.y * CSNinja.adjustDeltaTime * 400f, 0f);
                } else {
                    UnityEngine.Object.Destroy(base.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Returns true only when an attack starts. It checks the hit limit, then AllEnemys, then small
    /// enemies, and coins only for a gold dragon when AllSmallEnemys is empty. A candidate must be
    /// non-null, active and strictly inside camera x ±250.
    /// </summary>
    private bool FindTarget() {
        // Limit reached: reset the count, clear attacks and send the dragon to the hover spot.
        if (iCurHitCount >= iMaxHitCount) {
            iCurHitCount = 0;
            isToIdlePlace = true;
            isAttackingSmall = false;
            isAttackingSpecial = false;
            isChangeTarget = false;
            isIdle = false;
            return false;
        }
        if (PublicHolder.Instance.GlobalData.AllEnemys.Count > 0) {
            for (int i = 0; i < PublicHolder.Instance.GlobalData.AllEnemys.Count; i++) {
                if (!(PublicHolder.Instance.GlobalData.AllEnemys[i] != null) || !PublicHolder.Instance.GlobalData.AllEnemys[i].activeSelf) {
                    continue;
                }
                if (!(PublicHolder.Instance.GlobalData.AllEnemys[i].transform.position.x > Camera.mainCamera.transform.position.x - 250f)) {
                    continue;
                }
                if (!(PublicHolder.Instance.GlobalData.AllEnemys[i].transform.position.x < Camera.mainCamera.transform.position.x + 250f)) {
                    continue;
                }
                TrTarget = PublicHolder.Instance.GlobalData.AllEnemys[i].transform;
                // The count rises for every in-band candidate assigned, including ones passed over
                // below, so skipped candidates use up hits too.
                iCurHitCount++;
                // While heading to the hover spot the loop keeps going, so TrTarget ends as the
                // last in-band candidate and no attack starts.
                if (isToIdlePlace) {
                    continue;
                }
                // If both kinds exist, only dragon 1 takes this one; other dragons move on, and
                // dragon 2 then takes a small enemy. With no small enemies, any dragon takes it.
                if (PublicHolder.Instance.GlobalData.AllSmallEnemys.Count > 0) {
                    if (iDragonIndex == 1) {
                        isIdle = false;
                        isAttackingSpecial = true;
                        return true;
                    }
                    continue;
                }
                isIdle = false;
                isAttackingSpecial = true;
                return true;
            }
        }
        if (PublicHolder.Instance.GlobalData.AllSmallEnemys.Count > 0) {
            for (int j = 0; j < PublicHolder.Instance.GlobalData.AllSmallEnemys.Count; j++) {
                if (!(PublicHolder.Instance.GlobalData.AllSmallEnemys[j] != null) || !PublicHolder.Instance.GlobalData.AllSmallEnemys[j].activeSelf) {
                    continue;
                }
                if (!(PublicHolder.Instance.GlobalData.AllSmallEnemys[j].transform.position.x > Camera.mainCamera.transform.position.x - 250f)) {
                    continue;
                }
                if (!(PublicHolder.Instance.GlobalData.AllSmallEnemys[j].transform.position.x < Camera.mainCamera.transform.position.x + 250f)) {
                    continue;
                }
                TrTarget = PublicHolder.Instance.GlobalData.AllSmallEnemys[j].transform;
                iCurHitCount++;
                if (isToIdlePlace) {
                    continue;
                }
                // Mirror rule: if AllEnemys is non-empty, only dragon 2 takes a small enemy, so a
                // dragon of any other index except 1 passes over everything and returns false.
                if (PublicHolder.Instance.GlobalData.AllEnemys.Count > 0) {
                    if (iDragonIndex == 2) {
                        isIdle = false;
                        isAttackingSmall = true;
                        return true;
                    }
                    continue;
                }
                isIdle = false;
                isAttackingSmall = true;
                return true;
            }
        }
        else if (isGoldDragon && PublicHolder.Instance.GlobalData.AllCoins.Count > 0) {
            for (int k = 0; k < PublicHolder.Instance.GlobalData.AllCoins.Count; k++) {
                // Skips coins already homing to the ninja.
                if (!(PublicHolder.Instance.GlobalData.AllCoins[k] != null) || PublicHolder.Instance.GlobalData.AllCoins[k].GetComponent<CSCoin>().isToNinja || !PublicHolder.Instance.GlobalData.AllCoins[k].activeSelf || !(PublicHolder.Instance.GlobalData.AllCoins[k].transform.position.x > Camera.mainCamera.transform.position.x - 250f) || !(PublicHolder.Instance.GlobalData.AllCoins[k].transform.position.x < Camera.mainCamera.transform.position.x + 250f)) {
                    continue;
                }
                TrTarget = PublicHolder.Instance.GlobalData.AllCoins[k].transform;
                iCurHitCount++;
                // Coins use the small-attack flag, so the chase and hit path in Update treats them
                // like small enemies.
                if (!isToIdlePlace) {
                    isIdle = false;
                    isAttackingSmall = true;
                    return true;
                }
            }
        }
        // If the last assigned target is missing or inactive, attack flags clear; a dragon neither
        // hovering nor attacking is sent to the hover spot.
        if (TrTarget == null || (TrTarget != null && !TrTarget.gameObject.activeSelf)) {
            isAttackingSmall = false;
            isAttackingSpecial = false;
        }
        if (!isIdle && !isAttackingSmall && !isAttackingSpecial) {
            isToIdlePlace = true;
        }
        return false;
    }

    /// <summary>
    /// Dragon position minus the point; callers subtract its normalized value to move toward the
    /// point and use its magnitude as the remaining distance.
    /// </summary>
    private Vector3 GetV3(Vector3 v3Pos) {
        return base.transform.position - v3Pos;
    }

}
