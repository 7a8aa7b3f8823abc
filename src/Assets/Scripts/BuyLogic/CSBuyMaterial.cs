/*
 * Only holds a camera offset and four text fields; it has no methods.
 */
using UnityEngine;

public class CSBuyMaterial : MonoBehaviour
{
    public Vector3 vPosOnCamera;

    public SpriteText STHammerRequire;
    public SpriteText STHammerNeed;
    public SpriteText STHammerCurrent;
    public SpriteText STJadeRequire;
}
