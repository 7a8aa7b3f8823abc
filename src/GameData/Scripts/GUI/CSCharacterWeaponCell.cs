/*
 * List cell that draws one weapon from its data object: picture, name, skill logo and text,
 * property, level, stars, owner head and an in-use marker. RefeshItemContent calls UpdateView. A
 * full redraw runs only when the data object changes; an unchanged object refreshes only the
 * in-use marker and the owner head, which depend on shared state. A tap forwards the weapon to
 * CSBtnManager.ShowWeaponInfo.
 */
using UnityEngine;

public class CSCharacterWeaponCell : CCListItem
{
	public CSReuseablePicture PSWeapon;
	public CSReuseablePicture PSWeaponName;
	public PackedSprite PSWeaponLogo;
	public PackedSprite PSWeaponProperty;
	public SpriteText STWeaponSkill;
	public UIButton Btn_Click;
	public PackedSprite PSWeaponInUse;
	public SpriteText STWeaponLv;
	public string sAoyi;
	public Transform TrStars;
	public CSReuseablePicture PSHead;
	
	public override void RefeshItemContent ()
	{
		UpdateView();
	}
	/// <summary>
	/// Last data object fully drawn. It is compared by reference, so a different object with equal
	/// values still triggers a full redraw.
	/// </summary>
	protected BanWeaponTemp mLastData=null;
	public void UpdateView()
	{
		BanWeaponTemp data=this.mDataHold as BanWeaponTemp;
		BanWeapon banWeapon=null;
		// Null data leaves the cell unchanged. The same object refreshes only the marker and head,
		// because the current weapon and owners can change while the data object stays the same.
		if (data == null || (object)data == (object)mLastData) {
			if(data!=null)
			{
				banWeapon=data.ToBanWeapon();

				if(PublicHolder.Instance.GlobalData.iCurrentWeaponInstID==banWeapon.weaponInstID)
				{
					PSWeaponInUse.DoAnim(1);
				}
				else
				{
					PSWeaponInUse.DoAnim(0);
				}
				if(PublicHolder.Instance.GlobalData.IsNinjaIndexCorrect(banWeapon.owner))
				{
					PSHead.transform.localScale=Vector3.one;
					PSHead.DoAnim(PublicHolder.Instance.GlobalData.NinjaList[(int)banWeapon.owner].Suffix);
				}
				else
				{
					PSHead.transform.localScale=Vector3.zero;
				}
			}
			return ;
		}
		
		mLastData = data;
		banWeapon=data.ToBanWeapon();
		// The tap handler reads Weapon when the tap happens, so a reused cell acts on whatever
		// data it holds at that moment.
		Btn_Click.SetInputDelegate(ClickChangeWeapon);

		if(PublicHolder.Instance.GlobalData.IsNinjaIndexCorrect(banWeapon.owner))
		{
			PSHead.transform.localScale=Vector3.one;
			PSHead.DoAnim(PublicHolder.Instance.GlobalData.NinjaList[(int)banWeapon.owner].Suffix);
		}
		else
		{
			PSHead.transform.localScale=Vector3.zero;
		}
		PSWeapon.DoAnim(banWeapon.weaponPictureID);
		PSWeaponName.DoAnim(banWeapon.namePictureID);
		PSWeaponLogo.DoAnim(banWeapon.skillType-1);
		if(banWeapon.property==PropertyName.None)
		{
			PSWeaponProperty.transform.localScale=Vector3.zero;
		}
		else
		{
			PSWeaponProperty.transform.localScale=Vector3.one;
			PSWeaponProperty.DoAnim((int)banWeapon.property);
		}
		STWeaponSkill.Text="[ "+sAoyi+"-"+banWeapon.skillName+"]";
		if(PublicHolder.Instance.GlobalData.iCurrentWeaponInstID==banWeapon.weaponInstID)
		{
			PSWeaponInUse.DoAnim(1);
		} 
		else 
		{
			PSWeaponInUse.DoAnim(0);
		}
		// The level comes from the Weapon property, which returns the same object as data.
		STWeaponLv.Text=Weapon.curLevel.ToString();
		TrStars.GetComponent<CSWeaponStars>().ShowWeaponStars(banWeapon.star);
	}
	public BanWeaponTemp Weapon { get { return (this.mDataHold as BanWeaponTemp); } }
	
	/// <summary>
	/// Only a tap acts. Cancelled drags are filtered out first, and other events are ignored.
	/// </summary>
	private void ClickChangeWeapon(ref POINTER_INFO ptr)
	{
			if (ptr.evt != POINTER_INFO.INPUT_EVENT.DRAG_CANCEL) 
			{
				switch (ptr.evt)
				{
				case POINTER_INFO.INPUT_EVENT.TAP:
				  if(Weapon!=null)
				  {
					CSBtnManager.singleBtnManager.ShowWeaponInfo(Weapon.ToBanWeapon());
				   }
					break;
				default:
					break;
				}
			}
	}
}
