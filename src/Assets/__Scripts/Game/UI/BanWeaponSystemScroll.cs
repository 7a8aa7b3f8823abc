/*
 * Connects the weapon list to the ScrollSystem base. Read builds icon cells from
 * BanWeaponSystem.Instance.list_Weapon, and taps and holds are passed back by index. In reuse mode
 * at most i_MaxCount cells are created and SetData gets the full list; otherwise one cell is made
 * per weapon. Input is ignored while the new-weapon guide runs, and TrBlack is shown then.
 */
using UnityEngine;
using System.Collections.Generic;

public class BanWeaponSystemScroll : ScrollSystem {

    public Transform TrBlack;

	public override void OnTap(int index) {
        if (PublicHolder.Instance.GlobalData.isNewWeaponGuide) {
            return;
        }
        BanWeaponSystem.Instance.OnTap(index);
    }

	public override void OnHold(int index) {
        if (PublicHolder.Instance.GlobalData.isNewWeaponGuide) {
            return;
        }
        BanWeaponSystem.Instance.OnHold(index);
    }
	
	public override void OnReadIcon(BanWeaponIcon icon, BanWeapon weapon) {
        // mainIcon is true, so each weapon links back to its cell, and the owner index selects the
        // head picture.
        icon.Read(weapon, false, false, 0, true, weapon.owner, false);
        icon.transform.localScale = prefab_Cube.transform.localScale;
	}

    public void Read(){
		scrollList.OnInit();
		scrollList.AllReset();

        
		List<BanWeapon> banWeapons = BanWeaponSystem.Instance.list_Weapon;
		PublicHolder.Instance.GlobalData.Logger(" read ban weapon and count is " + banWeapons.Count, false);
		if (BanUIController.Instance.b_ReuseCell) {  //复用化
			scrollList.SetData(banWeapons);
			
			for (int i = 0; i < scrollList.i_MaxCount && i < banWeapons.Count; i++) {
				BanWeaponIcon icon = scrollList.GetWeaponIcon(i);
				if (icon == null) {
					// Missing cells are instantiated at their list position; existing cells are
					// reused as they are.
					GameObject obj = Instantiate(prefab_Cube) as GameObject;
					obj.transform.position = scrollList.GetPos(i);
					icon = obj.GetComponent<BanWeaponIcon>();
					scrollList.AddScrollItem(icon);
				}
				BanWeapon weapon = banWeapons[i];
				OnReadIcon(icon, weapon);
			}
            scrollList.CalculateMaxOffset2();
		}
		else {
			for (int i = 0; i < banWeapons.Count; i++) {
				BanWeapon weapon = banWeapons[i];
                    
                GameObject obj = Instantiate(prefab_Cube) as GameObject;
                obj.transform.position = scrollList.GetPos(i);
                BanWeaponIcon icon = obj.GetComponent<BanWeaponIcon>();
                

                icon.Read(weapon, false, false, 0, true, weapon.owner, false);
     
                scrollList.AddScrollItem(icon);
			}
            scrollList.CalculateMaxOffset2();
        }

        if (PublicHolder.Instance.GlobalData.isNewWeaponGuide) {
            TrBlack.gameObject.SetActive(true);
        }
	}
}
