/*
 * Makes an afterimage that trails Target while the game is running: ShadowToPlace snaps it onto
 * the target and fades it in, Update eases its x toward the target, and ShadowReadyToHide fades it
 * out and parks it.
 */
using UnityEngine;

public class CSNinjaShadow : MonoBehaviour 
{
	public Transform Target;
	private Vector3 SavePos = new Vector3();
	public SmoothMoves.BoneAnimation ShadowAnim;
	public int offsetX;
	public float aValue;
	public float flToaValueTime;
	
	public bool isFollowTarget;
	
	void Start () 
	{
		this.PSWeapon.transform.parent = ShadowAnim.GetBoneTransform("sword");
		PSWeapon.transform.localPosition = new Vector3(-6f, -18f, 0f);
		PSWeapon.transform.localEulerAngles = new Vector3(0f, 0f, 350f);
	}
	
	void Update () 
	{
        if (PublicHolder.Instance.GlobalData == null)
        {
            return;
        }
		if (isFollowTarget && PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming)
		{
			SavePos = this.transform.position;
			// Each frame closes adjustDeltaTime × 10 of the gap; at 0.016 that is 16 percent. y
			// and rotation snap to the target, z is kept.
			SavePos.x = Mathf.Lerp(this.transform.position.x, Target.position.x + offsetX, CSNinja.adjustDeltaTime * 10f);
			SavePos.y = Target.position.y;
			this.transform.position = SavePos;
			this.transform.localEulerAngles = Target.localEulerAngles;	
		}
	}
	
	public PackedSprite PSWeapon;
	
	public void ShadowToPlace()
	{
		ShadowAnim.animation.Play("rush");
		PSWeapon.DoAnim((int)PublicHolder.Instance.GlobalData.ninjaInUse.SwordName);
		this.transform.localEulerAngles = Target.localEulerAngles;
		this.transform.position = Target.position;
		isFollowTarget = true;
		this.Invoke("ShadowShow", flToaValueTime);
	}
	
	void ShadowShow()
	{
		iTween.ColorTo(this.gameObject, iTween.Hash("a", aValue, "time", 0.2f));
	}
	
	public void ShadowReadyToHide()
	{
		// The hide delay is one second minus the show delay; with flToaValueTime 0.3 the fade-out
		// starts 0.7 s after this call.
		this.Invoke("ShadowHide", 1f - flToaValueTime);
	}
	
	void ShadowHide()
	{
		iTween.ColorTo(this.gameObject, iTween.Hash("a", 0, "time", 0.3f, "oncomplete", "ShadowNotFollow", "oncompletetarget", this.gameObject));	
	}
	
	public void ShadowNotFollow()
	{
		// Cancels any still-pending ShadowShow or ShadowHide call before parking the shadow at
		// (-100, 200) and deactivating it.
		this.CancelInvoke();
		isFollowTarget = false;
		this.transform.position = new Vector3(-100f, 200f, this.transform.position.z);
		this.gameObject.SetActive(false);
	}
}
