/*
 * Moves a progress bar and a position marker as the ninja's distance grows toward a target set by
 * ShowRunningProgress; a target of 10 or less destroys the bar after one second.
 */
using UnityEngine;

public class CSRunningProgress : MonoBehaviour
{
    public Transform TrPosition;
    public Transform TrProgress;
    public SpriteText STProgressName;
    public float fStartX;
    public float fDis;
    private float fFixedProgress;

	// Update is called once per frame
	void Update ()
    {
        // The zero check prevents division by zero before a target is set, and the bar is only
        // refreshed every tenth frame. Example: distance 250 with target 1000 gives x = 0.25, a
        // texture offset of -0.75 and a bar at fStartX + 0.25 * fDis.
        if (fFixedProgress != 0 && Time.frameCount % 10 == 0)
        {
            float x = CSNinja.singleNinja.flDistance / fFixedProgress;
            x = Mathf.Clamp(x, 0, 1);
            TrProgress.gameObject.renderer.material.mainTextureOffset = new Vector2(-1 + x, 0);
            TrProgress.localPosition = new Vector3(fStartX + fDis * x, TrProgress.localPosition.y, TrProgress.localPosition.z);
            TrPosition.localPosition = new Vector3(fStartX / 2 + fDis * x, TrPosition.localPosition.y, TrPosition.localPosition.z);
        }
	}
    public void ShowRunningProgress(string _des, float fixProgress)
    {
        STProgressName.Text = _des;
        fFixedProgress = fixProgress;
        if (fixProgress <= 10.0f)
        {
            Destroy(gameObject, 1);
        }
    }
}
