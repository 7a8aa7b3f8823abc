/*
 * Shows a kill-count display attached to the main camera at vPosOnCamera and destroys it after 1.1
 * s. After 0.05 s it queues three alpha tweens on STKillNum: to transparent almost at once, a
 * fade-in over 0.3 s after a 0.1 s delay, then a fade-out over 0.5 s after a 0.6 s delay.
 */
using UnityEngine;
public class CSKillFriendAnim : MonoBehaviour {
    public Vector3 vPosOnCamera;
    public CCNumericSprite STKillNum;
    // Use this for initialization
    void Start() {
        Invoke("KillNumTrans", 0.05f);
        transform.parent = Camera.mainCamera.transform;
        transform.localPosition = vPosOnCamera;
        Destroy(gameObject, 1.1f);        
    }

    void KillNumTrans() {
        iTween.ColorTo(STKillNum.gameObject, iTween.Hash("a", 0, "time", 0.01f));
        iTween.ColorTo(STKillNum.gameObject, iTween.Hash("a", 1, "time", 0.3f, "delay", 0.1f));
        iTween.ColorTo(STKillNum.gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.6f));
    }
}
