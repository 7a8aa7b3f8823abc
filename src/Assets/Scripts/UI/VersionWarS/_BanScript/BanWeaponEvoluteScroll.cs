/*
 * Scroll list for the evolution screen that forwards taps and holds to BanWeaponEvolute.Instance,
 * and draws its list_Weapon into cells with each weapon's readiness code and owner.
 */
using UnityEngine;
using System.Collections.Generic;

public class BanWeaponEvoluteScroll : ScrollSystem
{
	public override void OnTap(int index)
	{
		BanWeaponEvolute.Instance.OnTap(index);
	}
	public override void OnHold(int index)
	{
		BanWeaponEvolute.Instance.OnHold(index);
	}
	
	public override void OnReadIcon (BanWeaponIcon icon, BanWeapon weapon)
	{
		icon.Read(weapon, false, false, weapon.evoluteInfo, true, weapon.owner, false);
		icon.transform.localScale = prefab_Cube.transform.localScale;
	}
	
	/// <summary>
	/// Resets the list, then fills cells only when b_ReuseCell is set. It covers up to i_MaxCount
	/// entries and creates a cell from prefab_Cube wherever none exists yet.
	/// </summary>
	public void Read()
	{
		scrollList.OnInit();
		scrollList.AllReset();
		List<BanWeapon> list = BanWeaponEvolute.Instance.list_Weapon;
		if (BanUIController.Instance.b_ReuseCell)
		{
			scrollList.SetData(list);
			for (int i = 0; i < scrollList.i_MaxCount && i<list.Count; i++)
			{
				BanWeaponIcon weaponIcon = scrollList.GetWeaponIcon(i);
				if (weaponIcon == null)
				{
					GameObject temp = Instantiate(prefab_Cube) as GameObject;
					temp.transform.position = scrollList.GetPos(i);
					weaponIcon = temp.GetComponent<BanWeaponIcon>();
					scrollList.AddScrollItem(weaponIcon);
				}
				
				BanWeapon weapon = list[i];
				OnReadIcon(weaponIcon, weapon);
			}
			// Runs after all cells are filled, so the scroll bounds match the data.
			scrollList.CalculateMaxOffset2();				
		}
	}
}
