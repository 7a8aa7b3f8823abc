/*
 * Scroll list for the upgrade screen. It forwards taps and holds to BanWeaponUpgrade.Instance
 * except while the upgrade effect plays, and Read fills its cells from that screen's sorted
 * list_Weapon.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BanWeaponUpgradeScroll : ScrollSystem 
{
	//新手引导材料
	public Transform TrBlack;
	
	public override void OnTap (int index)
	{
		if(BanWeaponUpgrade.Instance.b_InAnim) return;
		BanWeaponUpgrade.Instance.OnTap(index);
	}
	
	public override void OnHold (int index)
	{
		if(BanWeaponUpgrade.Instance.b_InAnim) return;
		BanWeaponUpgrade.Instance.OnHold(index);
	}
	
	public override void OnReadIcon (BanWeaponIcon icon, BanWeapon weapon)
	{
		// Draws the icon with the weapon's owner value and matches the icon's scale to
		// prefab_Cube's.
		icon.Read(weapon,true,false,0,true,weapon.owner,true,false);
		icon.transform.localScale = prefab_Cube.transform.localScale;
	}
	
	public void Read()
	{
		scrollList.OnInit();
		scrollList.AllReset();
		List<BanWeapon> weaponList = BanWeaponUpgrade.Instance.list_Weapon;
		// Cells are created or refilled only in cell-reuse mode, capped by both i_MaxCount and the
		// weapon count.
		if(BanUIController.Instance.b_ReuseCell)
		{
			scrollList.SetData(weaponList);
			for(int i=0;i<scrollList.i_MaxCount;i++)
			{
				if(i>=weaponList.Count) break;
				
				BanWeaponIcon aIcon = scrollList.GetWeaponIcon(i);
				if(aIcon==null)
				{
					GameObject go = Instantiate(prefab_Cube) as GameObject;
					go.transform.position = scrollList.GetPos(i);
					aIcon = go.GetComponent<BanWeaponIcon>();
					scrollList.AddScrollItem(aIcon);
				}
				
				BanWeapon aWeapon = weaponList[i];
				OnReadIcon(aIcon,aWeapon);
			}
			scrollList.CalculateMaxOffset2();
		}
		//新手引导2/2
		if(PublicHolder.Instance.GlobalData.isNewWeaponGuide)
		{
			// The guide highlights the first scroll item only at step 5.
			if(CSNinja.singleNinja.theNewWeaponGuide.GetComponent<CSWeaponGuide>().step!=5)
				return;
			if(TrBlack!=null)
			{
				TrBlack.gameObject.SetActive(true);
			}
			CSNinja.singleNinja.ShowNewWeaponGuide(scrollList.list_ScrollItem[0].transform,5);
		}
	}
}
