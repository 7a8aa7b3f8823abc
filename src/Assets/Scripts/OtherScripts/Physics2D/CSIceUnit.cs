/*
 * Each ice unit spawns a separate holder that follows TrFollowPos through CSFollowPos. Every
 * frame, the unit copies TrIceHolder's scale onto that holder and turns it to point from
 * TrOriginalPos toward TrFollowPos. Because the holder is not parented to the unit, OnDestroy
 * removes it along with the unit.
 */
using UnityEngine;
public class CSIceUnit : MonoBehaviour
{
    public GameObject ObjIceHolder;
    GameObject theIceHolder;

    public Transform TrFollowPos;

    public Transform TrOriginalPos;
    public Transform TrIceHolder;

    // Use this for initialization
    void Start()
    {
        theIceHolder = (GameObject)Instantiate(ObjIceHolder);
        theIceHolder.GetComponent<CSFollowPos>().Target = TrFollowPos;
        theIceHolder.transform.localEulerAngles = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        if (TrOriginalPos != null && TrIceHolder != null)
        {
            theIceHolder.transform.localScale = TrIceHolder.localScale;

            // The angle comes from atan2 of the offset, e.g. an offset of (0,10) gives 90°.
            Vector3 v3 = TrFollowPos.position - TrOriginalPos.position;
            theIceHolder.transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(v3.y, v3.x) * Mathf.Rad2Deg);
        }
    }

    void OnDestroy()
    {
        if (theIceHolder != null)
        {
            Destroy(theIceHolder);
        }
    }
}
