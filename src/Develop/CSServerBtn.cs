/*
 * Holds only a SpriteText label reference and has no behavior of its own.
 */
using UnityEngine;

public class CSServerBtn : MonoBehaviour {

    public SpriteText STServerBtnName;
}
