/*
 * Keeps one black cover as a child of this object while it is enabled. OnEnable creates it 5 units
 * along local z, turned 90° on x and optionally on the "BG" layer. OnDisable destroys it, so each
 * enable builds a fresh one.
 */
using UnityEngine;

public class CSBlackCover : MonoBehaviour {

    public GameObject ObjBlack;
    GameObject theBlack;
    public bool isSpecialLayer = false;
	// Use this for initialization
    void OnEnable()
    {
        if (theBlack == null)
        {
            GameObject b = (GameObject)Instantiate(ObjBlack, transform.position, Quaternion.Euler(90,0,0));
            theBlack = b;
            theBlack.transform.parent = transform;
            theBlack.transform.localPosition = new Vector3(0, 0, 5);
			if(isSpecialLayer)
			{
				theBlack.layer = LayerMask.NameToLayer("BG");
			}
        }
    }

    void OnDisable()
    {
        if (theBlack != null)
        {
            Destroy(theBlack);
            theBlack = null;
        }
    }
}
