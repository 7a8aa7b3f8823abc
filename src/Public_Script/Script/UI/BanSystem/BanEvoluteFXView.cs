/*
 * Shows the weapon that an item evolves into, placed in front of the main camera the same way as
 * the dialog, and raises its single event when OK is pressed.
 */
using UnityEngine;

public class BanEvoluteFXView : MonoBehaviour
{
	public delegate void YesDelegate();
	
	public event YesDelegate myYesDelegate;
	
	//进化后的武器
	public BanResourceTexture textureWeapon;
	public BanResourceTexture textureWeaponName;
	
	public Vector3 localOffset = new Vector3(0f, 0f, 200f);
	
	void Start()
	{
		transform.parent = Camera.main.transform;
		transform.localPosition = localOffset;
	}
	
	//** 显示进化成的武器
	public void Read(int targetWeaponID)
	{
		MobileClient.Item item = BanDataManager.Instance.GetItem(targetWeaponID);
		// An unknown ID only logs a warning and leaves both textures as they were.
		if (item == null)
		{
			Debug.LogWarning("evolute fx view: no item " + targetWeaponID);
			return;
		}
		textureWeapon.Load(item.PictrueID);
		textureWeaponName.Load(item.NamePictrue);
	}
	
	//** 确定
	public void BtnOK()
	{
		if (myYesDelegate != null)
		{
			myYesDelegate();
		}
	}
}
