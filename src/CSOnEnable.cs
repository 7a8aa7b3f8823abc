/*
 * Moves its object between two containers: Show puts it under TrEnableContainer at ShowV3, and
 * Hide puts it under TrDisableContainer and deactivates it.
 */
using UnityEngine;

public class CSOnEnable : MonoBehaviour
{
    public Transform TrDisableContainer;
    public Transform TrEnableContainer;

    public Vector3 ShowV3;

    public int iOnEnableTag = -1;

    public void Show()
    {
        transform.parent = TrEnableContainer;
        transform.localPosition = ShowV3;
    }

    public void Hide()
    {
        transform.parent = TrDisableContainer;
        gameObject.SetActive(false);
    }
}
