/*
 * Drives the weapon upgrade screen. The player picks a target weapon, up to materialMaxCount
 * materials feed it converted experience, and the screen previews the resulting level and stats.
 * LaterStartWeapon builds and sorts list_Weapon, and the scroll shows it. Taps come back through
 * OnTap or the slot buttons into SelectMaterial, which keeps list_Material, the slot icons and the
 * shields in step. UpdateMaterialExp stores the preview in tempToLevel and tempToCurExp.
 * BtnUpgrade checks the rules and upgrades either locally or after a server ack. DoUpgradeIE then
 * writes that preview into selectedWeaponTemp and rebuilds the lists, while b_InAnim blocks input
 * until the effects finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BanWeaponUpgrade : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the most recently woken instance; the scroll and other callers reach this
	/// screen through it.
	/// </summary>
	public static BanWeaponUpgrade Instance;
	
	public PackedSprite spriteSkillIcon;
	public SpriteText textSkillName;
	public BanResourceTexture textureWeaponName;
	public CCNumericSprite numberAdd;
	public BanResourceTexture textureWeapon;
	public PackedSprite[] textureWeaponProperty;
	public PackedSprite[] textureWeaponStar;
	public UnityEngine.GameObject[] stars;
	public CCNumericSprite numberCurLevel;
	public CCNumericSprite numberCurLevelTo;
	public CCNumericSprite numberMaxLevel;
	public CCNumericSprite numberMaxLevelTo;
	public SpriteText textScoreAdd;
	public SpriteText textScoreAddTo;
	public SpriteText textCritOdds;
	public SpriteText textCritOddsTo;
	
	BanWeapon selectedBanWeapon;
	/// <summary>
	/// Caps list_Material, and Start creates exactly this many slot icons. go_BtnMaterials needs at
	/// least this many entries.
	/// </summary>
	public int materialMaxCount = 5;
	public List<BanWeaponIcon> list_WeaponIcon = new List<BanWeaponIcon>();
	public List<BanWeapon> list_Material = new List<BanWeapon>();
	public List<BanWeapon> list_Weapon = new List<BanWeapon>();
	
	public BanProcess expProcess;
	public SpriteText textCurLeftExp,textAllLeftExp,textGainLeftExp;
	
	public UnityEngine.GameObject prefab_BigIcon;
	/// <summary>
	/// Position relative to the main camera, applied in Start after reparenting.
	/// </summary>
	public Vector3 localOffset = new Vector3(0,0,220);
	public UnityEngine.GameObject[] go_BtnMaterials;
	
	public BanAlert banAlert;
	
	public BanWeaponTemp selectedWeaponTemp;
	public BanWeaponUpgradeScroll banWeaponUpgradeScroll;
	
	/// <summary>
	/// Any chosen material with a star count at or above this triggers a confirmation dialog before
	/// upgrading.
	/// </summary>
	public const int I_WarningStarCount = 4;
	/// <summary>
	/// Experience multipliers by kind of feeder. A material whose property matches the target gives
	/// 1.5x, and a non-matching material gives 1x. A plain weapon gives 0.9x when matching and 0.6x
	/// otherwise.
	/// </summary>
	public const float F_SamePropertyMaterialTransRate = 1.5f;
	public const float F_DifferentPropertyMaterialTransRate = 1;
	public const float F_SamePropertyTransRate = 0.9f;
	public const float F_DifferentPropertyTransRate = 0.6f;
	/// <summary>
	/// Coin cost per chosen material; for example, three materials cost 300.
	/// </summary>
	public const int I_PerMaterialNeedCoin = 100;
	
	
	public CCNumericSprite number_NeedCoin;
	
	public PackedSprite sprite_SkillIcon;
	public UnityEngine.GameObject go_BtnUpgrade;
	public UnityEngine.GameObject go_BtnAlreadyMax;
	
	public CCTipsHint STWeaponFreeLottery;
	
	//新手引导材料
	public Transform TrBtnUpgrade;
	//新手引导返回
	public Transform TrBtnBack;
	
	/// <summary>
	/// Returns the experience the given feeder would give the currently selected weapon, floored
	/// after applying the rate. For example, eatExp 100 gives 150 for a matching material and 60
	/// for a non-matching weapon. It returns 0 while no weapon is selected, so selectedBanWeapon
	/// must be set before sorting.
	/// </summary>
	public int CalculateWeaponEatExp(BanWeapon aBanWeapon)
	{
		if(selectedBanWeapon!=null)
		{
			if(BanTools.IsMaterial(aBanWeapon.weaponID))
			{
				if(selectedBanWeapon.property==aBanWeapon.property) return Mathf.FloorToInt(aBanWeapon.eatExp*F_SamePropertyMaterialTransRate);
				return Mathf.FloorToInt(aBanWeapon.eatExp*F_DifferentPropertyMaterialTransRate);
			}
			else
			{
				if(selectedBanWeapon.property==aBanWeapon.property) return Mathf.FloorToInt(aBanWeapon.eatExp*F_SamePropertyTransRate);
				return Mathf.FloorToInt(aBanWeapon.eatExp*F_DifferentPropertyTransRate);
			}
		}
		Debug.Log("you must set selectedBanWeapon first");
		return 0;
	}
	
	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		// Keeps the screen at a fixed offset in front of the main camera.
		transform.parent = Camera.main.transform;
		transform.localPosition = localOffset;
		list_WeaponIcon = new List<BanWeaponIcon>();
		for(int i=0;i<materialMaxCount;i++)
		{
			// Creates one hidden icon per material slot at its button's position, nudged toward
			// the camera so it draws over the button.
			GameObject go = BanTools.CreateObject(prefab_BigIcon,go_BtnMaterials[i].transform.position + Vector3.back*5);
			go.transform.parent = go_BtnMaterials[i].transform.parent;
			BanWeaponIcon aIcon = go.GetComponent<BanWeaponIcon>();
			list_WeaponIcon.Add(aIcon);
			aIcon.gameObject.SetActive(false);
		}
		
		// Detaches the scroll from this object, so it no longer follows this object's activation
		// or destruction; MySetActive, OnEnable and OnDestroy handle it explicitly instead.
		banWeaponUpgradeScroll.transform.parent = null;
	}
	
	
	/// <summary>
	/// Rebuilds list_Weapon from the shared weapon templates. The target weapon itself is left out,
	/// so it can't be chosen as its own material.
	/// </summary>
	void GenerateWeaponData()
	{
		list_Weapon.Clear();
		// Materials are included only while their owner value is above zero. Other weapons are
		// included only when BanTools.HasOwner reports no owner and they are not the selected
		// template.
		foreach(BanWeaponTemp aBanWeaponTemp in BanUIController.Instance.list_BanWeaponTemp)
		{
			if(BanTools.IsMaterial(aBanWeaponTemp.id))
			{
				PublicHolder.Instance.GlobalData.Logger("R          is Material",true);
				if(aBanWeaponTemp.owner>0)
				{
					PublicHolder.Instance.GlobalData.Logger("R    owner "+aBanWeaponTemp.owner,true);
					list_Weapon.Add(aBanWeaponTemp.ToBanWeapon());
				}
				else continue;
			}
			else if(!BanTools.HasOwner(aBanWeaponTemp.owner)&&aBanWeaponTemp!=selectedWeaponTemp) 
			{
				list_Weapon.Add(aBanWeaponTemp.ToBanWeapon());
				PublicHolder.Instance.GlobalData.Logger("R         else ",true);
			}
		}
	}
	
	public void StartWeapon()
	{
		Invoke("LaterStartWeapon",0.01f);
	}
	
	/// <summary>
	/// Called through Invoke with a short delay. The order matters here: selectedBanWeapon must
	/// exist before SortWeapon, because the sort relies on CalculateWeaponEatExp.
	/// </summary>
	void LaterStartWeapon()
	{
		GenerateWeaponData();
		
		selectedBanWeapon = selectedWeaponTemp.ToBanWeapon();
		
		SortWeapon();
		
		// Indexes follow the sorted order, and GetWeaponUseIndex maps scroll taps back to weapons
		// through them.
		for(int i=0;i<list_Weapon.Count;i++)
		{
			list_Weapon[i].index = i;
		}
		
		banWeaponUpgradeScroll.Read();
		
		SelectWeapon(selectedBanWeapon);
	}
	
	/// <summary>
	/// An in-place exchange sort that puts all materials ahead of other weapons. Within each group,
	/// items run from highest to lowest converted experience. Because list[i] is reread for every
	/// j, each pass leaves the best remaining item at position i.
	/// </summary>
	void SortWeapon()
	{
		for(int i=0;i<list_Weapon.Count;i++)
		{
			for(int j=i+1;j<list_Weapon.Count;j++)
			{
				BanWeapon banWeapon1 = list_Weapon[i];
				BanWeapon banWeapon2 = list_Weapon[j];
				int i1 = CalculateWeaponEatExp(banWeapon1);
				int i2 = CalculateWeaponEatExp(banWeapon2);
				if(BanTools.IsMaterial(banWeapon1.weaponID))
				{
					if(BanTools.IsMaterial(banWeapon2.weaponID))
					{
						if(i2>i1) SwapWeapon(i,j);
					}
					else {}
				}
				else
				{
					if(BanTools.IsMaterial(banWeapon2.weaponID)) SwapWeapon(i,j);
					else
					{
						if(i2>i1) SwapWeapon(i,j);
					}
				}
			}
		}
	}
	
	void SwapWeapon(int index1, int index2)
	{
		BanWeapon banWeaponTemp = list_Weapon[index1];
		list_Weapon[index1] = list_Weapon[index2];
		list_Weapon[index2] = banWeaponTemp;
	}
	
	/// <summary>
	/// Redraws the panel for a weapon. The "To" fields start equal to the current values, and
	/// UpdateMaterialExp overwrites them once materials are chosen.
	/// </summary>
	public void SelectWeapon(BanWeapon banWeapon)
	{
		selectedBanWeapon = banWeapon;
		
		textureWeaponName.Load(banWeapon.namePictureID);
		textureWeapon.Load(banWeapon.weaponPictureID);
		
		
		foreach(PackedSprite aPro in textureWeaponProperty)
		{
			aPro.gameObject.SetActive(false);
		}
		
		// protertyIndex must be a valid index into textureWeaponProperty; only that property icon
		// stays visible.
		textureWeaponProperty[banWeapon.protertyIndex].gameObject.SetActive(true);
		
		
		numberCurLevel.Text = ""+banWeapon.curLevel;
		numberMaxLevel.Text = ""+banWeapon.maxLevel;
		numberCurLevelTo.Text = ""+banWeapon.curLevel;
		numberMaxLevelTo.Text = ""+banWeapon.maxLevel;
		
		textScoreAdd.Text = ""+banWeapon.scoreAdd+"%";
		textCritOdds.Text = ""+banWeapon.critOdds+"%";
		
		textScoreAddTo.Text = ""+banWeapon.scoreAdd+"%";
		textCritOddsTo.Text = ""+banWeapon.critOdds+"%";
		
		textSkillName.Text = ""+banWeapon.skillName;
		
		// Skill types start at 1 while animation indexes start at 0, so skill type 1 plays
		// animation 0.
		sprite_SkillIcon.defaultAnim = banWeapon.skillType - 1;
		
		sprite_SkillIcon.PlayAnim(sprite_SkillIcon.defaultAnim);
		
		// The panel shows at most five star sprites. Stars 1 to 4 show as is; 5 and 6 show four
		// stars plus "+1" or "+2"; 7 shows five stars; 8 and 9 show five stars plus "+1" or "+2".
		// For example, star 6 shows four sprites and "+2".
		int starTemp = banWeapon.star;
		if(starTemp<=4)
		{
			numberAdd.gameObject.SetActive(false);
		}
		else if(starTemp<=6)
		{
			numberAdd.gameObject.SetActive(true);
			numberAdd.Text = "+" + (starTemp - 4);
			starTemp = 4;
		}
		else if(starTemp == 7)
		{
			numberAdd.gameObject.SetActive(false);
			starTemp = 5;
		}
		else if(starTemp<=9)
		{
			numberAdd.gameObject.SetActive(true);
			numberAdd.Text = "+" + (starTemp - 7);
			starTemp = 5;
		}
		else 
		{
			Debug.Log("can not come here");
		}
		for(int i=0;i<textureWeaponStar.Length;i++)
		{
			if(i<starTemp) textureWeaponStar[i].renderer.enabled=true; 
			else textureWeaponStar[i].renderer.enabled=false;
		}
		
		UpdateLeftExp();
		
		// Once the weapon is at max level, the upgrade button gives way to the already-max marker.
		if(selectedBanWeapon.curLevel>=selectedBanWeapon.maxLevel)
		{
			go_BtnUpgrade.SetActive(false);
			go_BtnAlreadyMax.SetActive(true);
		}
		else
		{
			go_BtnUpgrade.SetActive(true);
			go_BtnAlreadyMax.SetActive(false);
		}
	}
	
	/// <summary>
	/// Returns true when at least two entries in list_Material carry this ID. The call comes before
	/// the removal, so true means a copy stays chosen after this one goes.
	/// </summary>
	bool CheckIfAnySameMaterialID(int _weaponID)
	{
		int temp=0;
		for(int i=0;i<list_Material.Count;i++)
		{
			if(list_Material[i].weaponID == _weaponID)
			{
				temp++;
			}
		}
		if(temp>=2)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Toggles a weapon in or out of the material set. Material stacks tapped in the scroll are
	/// always added again, one unit per tap. Removal happens when the call comes from a slot
	/// button, or when a plain weapon already in the set is tapped.
	/// </summary>
	public void SelectMaterial(BanWeapon banWeapon, bool isBtn = false)
	{
		if(b_InAnim)
		{
			Debug.Log("InAnim");
			return;
		}
		// During the new-weapon guide, only the one weapon ID named here is accepted, and only
		// until the guide records a material choice; the guide then moves to the upgrade button.
		if(PublicHolder.Instance.GlobalData.isNewWeaponGuide)
		{
			if(CSNinja.singleNinja.theNewWeaponGuide.GetComponent<CSWeaponGuide>().isMetrialChoose || banWeapon.weaponID != 201)
				return;
			CSNinja.singleNinja.ShowNewWeaponGuide(TrBtnUpgrade,6);
		}
		
		bool isUnSelect = true;
		if(!isBtn && BanTools.IsMaterial(banWeapon.weaponID))
		{
			isUnSelect = false;
		}
		PublicHolder.Instance.GlobalData.Logger("R           SelectMaterial ",true);
		if(isUnSelect&&list_Material.Contains(banWeapon))
		{
			
			if(BanTools.IsMaterial(banWeapon.weaponID)) 
			{
				// Gives the unit back to the stack; the highlight stays on while another copy of
				// the same stack is still chosen.
				banWeapon.MaterialCountChange(1);
				if(!CheckIfAnySameMaterialID(banWeapon.weaponID))
					banWeapon.SelectMaterial(false);
			}
			else 
			{
				banWeapon.SelectMaterial(false);
			}
			
			// Hides the slot showing this weapon. The loop leaves index at that slot, and the next
			// loop starts from it.
			int index;
			for(index=0;index<list_WeaponIcon.Count;index++)
			{
				BanWeaponIcon aBanWeaponIcon = list_WeaponIcon[index];
				if(aBanWeaponIcon.gameObject.activeSelf && aBanWeaponIcon.referWeapon == banWeapon)
				{
					aBanWeaponIcon.gameObject.SetActive(false);
					break;
				}
			}
			
			// Shifts each later occupied slot one place left, so the occupied slots stay
			// contiguous from slot 0.
			for(;index<list_WeaponIcon.Count-1;index++)
			{
				if(list_WeaponIcon[index+1].gameObject.activeSelf)
				{
					list_WeaponIcon[index].gameObject.SetActive(true);
					list_WeaponIcon[index].Read(list_WeaponIcon[index+1].referWeapon,true,true,0,false,0, true,true);
					list_WeaponIcon[index].ShowCurSelectAndShield(true,false);
				}
				else
				{
					list_WeaponIcon[index].gameObject.SetActive(false);
					break;
				}
			}
			// After the shift, the last slot is always empty.
			list_WeaponIcon[list_WeaponIcon.Count-1].gameObject.SetActive(false);
			
			// Taken before Remove, because a full set means every other weapon was shielded and
			// needs unshielding.
			bool aShieldOff = list_Material.Count>=materialMaxCount;
			
			list_Material.Remove(banWeapon);
			
			UpdateMaterialExp();
			
			if(aShieldOff)
			{
				foreach(BanWeapon aWeapon in list_Weapon)
				{
					if(!list_Material.Contains(aWeapon) && aWeapon!=selectedBanWeapon)
					{
						aWeapon.SelectShield(false);
					}
				}
			}
		}
		else if(list_Material.Count<materialMaxCount)
		{
			// Adds to the next free slot, which is the slot numbered list_Material.Count.
			banWeapon.SelectMaterial(true);
			if(BanTools.IsMaterial(banWeapon.weaponID))
			{
				// A stack with no units left is not added, though SelectMaterial(true) has already
				// been called on it.
				if(banWeapon.owner>0)
				{
					PublicHolder.Instance.GlobalData.Logger("R     --",true);
					banWeapon.MaterialCountChange(-1);
					// Each unit taken from a stack uses its own slot, so the same BanWeapon can
					// appear in list_Material several times.
					BanWeaponIcon aBanWeaponIcon = list_WeaponIcon[list_Material.Count];
					aBanWeaponIcon.gameObject.SetActive(true);
					aBanWeaponIcon.Read(banWeapon,true,true,0,false,0, true,true);
					list_Material.Add(banWeapon);
					
					UpdateMaterialExp();
					
					// With the set full, every other weapon except the target gets shielded, so it
					// can't be picked.
					if(list_Material.Count==materialMaxCount)
					{
						foreach(BanWeapon aWeapon in list_Weapon)
						{
							if(!list_Material.Contains(aWeapon) && aWeapon!=selectedBanWeapon)
							{
								aWeapon.SelectShield(true);
							}
						}
					}
				}
			}
			else
			{
				BanWeaponIcon aBanWeaponIcon = list_WeaponIcon[list_Material.Count];
				aBanWeaponIcon.gameObject.SetActive(true);
				aBanWeaponIcon.Read(banWeapon,true,true,0,false,0, true,true);
				list_Material.Add(banWeapon);
				
				UpdateMaterialExp();
				
				if(list_Material.Count==materialMaxCount)
				{
					foreach(BanWeapon aWeapon in list_Weapon)
					{
						if(!list_Material.Contains(aWeapon) && aWeapon!=selectedBanWeapon)
						{
							aWeapon.SelectShield(true);
						}
					}
				}
			}
			banAlert.DisableVisible(0.5f);
		}
		else
		{
			Debug.LogWarning("already max count");
		}
	}
	
	/// <summary>
	/// Sums the converted experience of every chosen material against the selected weapon, using
	/// the same rates as CalculateWeaponEatExp.
	/// </summary>
	int CalculateMaterialExp()
	{
		int exp = 0;
		foreach(BanWeapon aMaterial in list_Material)
		{
			if(BanTools.IsMaterial(aMaterial.weaponID))
			{
				if(aMaterial.property==selectedBanWeapon.property)
				{
					exp+=Mathf.FloorToInt(aMaterial.eatExp*F_SamePropertyMaterialTransRate);
				}
				else
				{
					exp+=Mathf.FloorToInt(aMaterial.eatExp*F_DifferentPropertyMaterialTransRate);
				}
			}
			else
			{
				if(aMaterial.property==selectedBanWeapon.property)
				{
					exp+=Mathf.FloorToInt(aMaterial.eatExp*F_SamePropertyTransRate);
				}
				else
				{
					exp+=Mathf.FloorToInt(aMaterial.eatExp*F_DifferentPropertyTransRate);
				}
			}
		}
		return exp;
	}
	
	/// <summary>
	/// Preview results of UpdateMaterialExp. CheckUpgrade reads tempToLevel, and DoUpgradeIE
	/// commits both values to the selected template.
	/// </summary>
	int tempToLevel;
	int tempToCurExp;
	/// <summary>
	/// Simulates feeding all chosen materials to the weapon. Whenever the pooled experience covers
	/// the current level's table cost, the loop subtracts that cost and raises the preview level.
	/// For example, with curExp 30, materials worth 100 and costs 50 then 80, it reaches two levels
	/// up with 0 left, unless it hits the cap first. Reaching maxLevel zeroes the leftover.
	/// </summary>
	void UpdateMaterialExp()
	{
		if(selectedBanWeapon.curLevel<selectedBanWeapon.maxLevel)
		{
			int curTotalExp = CalculateMaterialExp();
			
			textGainLeftExp.Text = ""+curTotalExp;
			// The bar shows raw progress against upgradeExp and can exceed a full bar when
			// materials cover several levels.
			expProcess.SetAmount((curTotalExp+selectedBanWeapon.curExp)/(float)selectedBanWeapon.upgradeExp);
			
			curTotalExp += selectedBanWeapon.curExp;
			
			tempToLevel = selectedBanWeapon.curLevel;
			int needExp = Mathf.FloorToInt(BanDataManager.Instance.GetWeaponExp(tempToLevel).Exp);
			while(true)
			{
				if(curTotalExp>=needExp)
				{
					tempToLevel++;
					if(tempToLevel>=selectedBanWeapon.maxLevel)
					{
						curTotalExp=0;
						break;
					}
					else
					{
						curTotalExp-=needExp;
						needExp = Mathf.FloorToInt(BanDataManager.Instance.GetWeaponExp(tempToLevel).Exp);
					}
				}
				else 
				{
					break;
				}
			}
			// This preview is skipped at max level, so the stored values then stay as they were.
			tempToCurExp = curTotalExp;
			numberCurLevelTo.Text = ""+tempToLevel;
			textScoreAddTo.Text = ""+ BanDataManager.Instance.GetScoreAdd(tempToLevel,selectedBanWeapon.star)+"%";
			textCritOddsTo.Text = ""+ BanDataManager.Instance.GetCritRate(tempToLevel,selectedBanWeapon.star)+"%";
		}
		
		UpdateCoin();
	}
	
	
	/// <summary>
	/// Empties the chosen set and hides all slot icons. The scale reset undoes the shrink that
	/// DiappearMaterial applies to those icons.
	/// </summary>
	void ClearMaterial()
	{
		list_Material.Clear();
		foreach(BanWeaponIcon aBanWeaponIcon in list_WeaponIcon)
		{
			aBanWeaponIcon.transform.localScale = Vector3.one*0.480191f;
			aBanWeaponIcon.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Cost is linear: 100 coins per chosen material, or 0 when none are chosen.
	/// </summary>
	void UpdateCoin()
	{
		number_NeedCoin.Text = ""+list_Material.Count*I_PerMaterialNeedCoin;
	}
	
	/// <summary>
	/// Called by SelectWeapon, so switching weapons always drops the chosen materials.
	/// </summary>
	void UpdateLeftExp()
	{
		ClearMaterial();
		textCurLeftExp.Text = ""+(selectedBanWeapon.upgradeExp-selectedBanWeapon.curExp);
		expProcess.SetAmount(selectedBanWeapon.curExp/(float)selectedBanWeapon.upgradeExp);
		int allLeftExp = 0;
		// Adds the table cost of every level from the current one up to just below max, then
		// subtracts what is already earned. For example, costs 50 and 80 with curExp 30 leave 100.
		for(int i=selectedBanWeapon.curLevel;i<selectedBanWeapon.maxLevel;i++)
		{
			allLeftExp+=Mathf.FloorToInt(BanDataManager.Instance.GetWeaponExp(i).Exp);
		}
		
		allLeftExp -= selectedBanWeapon.curExp;
		
		textAllLeftExp.Text = ""+ allLeftExp;
		
		UpdateCoin();
	}
	
	/// <summary>
	/// Linear search over list_Weapon; returns null when no weapon carries the index.
	/// </summary>
	BanWeapon GetWeaponUseIndex(int index)
	{
		foreach(BanWeapon aWeapon in list_Weapon)
		{
			if(aWeapon.index == index) return aWeapon;
		}
		return null;
	}
	
	/// <summary>
	/// The weapon comes from a scroll tap, so isBtn is false: tapping a chosen plain weapon removes
	/// it, while tapping a material adds another unit.
	/// </summary>
	public void OnTap(int index)
	{
		BanWeapon aWeapon = GetWeaponUseIndex(index);
		SelectMaterial(aWeapon,false);
	}
	
	public void OnHold(int index)
	{
		Debug.Log("BanWeaponUpgrade hold:"+index);
	}
	
	/// <summary>
	/// Refreshes the cached coin count from the bank before checking the cost.
	/// </summary>
	public void BtnUpgrade()
	{
		BanUIController.Instance.i_Coin = PublicHolder.Instance.GlobalData.Bank.Coins;
		
		if(CheckUpgrade())
		{
			ReadyUpgrade();
		}
	}
	
	void ReadyUpgrade()
	{
		if(BanUIController.Instance.b_UseInternet)
		{
			RequestUpgrade();
		}
		else
		{
			DoUpgrade();
		}
	}
	
	/// <summary>
	/// Runs the checks in order and stops at the first failure with a dialog: materials chosen,
	/// enough coins, then a star warning, then the preview level. Each failure returns false.
	/// </summary>
	bool CheckUpgrade()
	{
		if(b_InAnim) 
		{
			return false;
		}
		
		//1. have material
		//2. have enough coin
		//3. star greater than 4
		//4. upgrade max level
		
		int hasMaterial = 0;
		if(list_Material.Count > 0)
		{
			hasMaterial = 1;
		}
		
		if(hasMaterial == 0)
		{
			BanUIController.Instance.ComeDialogView(BanStringController.Instance.GetString(7),DialogOK);
			return false;
		}
		
		bool coinEnough = true;
		
		if(BanUIController.Instance.i_Coin < (ulong)(list_Material.Count * I_PerMaterialNeedCoin))
		{
			coinEnough = false;
		}
		
		if(!coinEnough)
		{
			BanUIController.Instance.ComeDialogView(BanStringController.Instance.GetString(8),DialogBuyCoin,DialogOK);
			return false;
		}
		
		bool copper = true;
		foreach(BanWeapon banWeapon in list_Material)
		{
			if(banWeapon.star>=I_WarningStarCount)
			{
				copper = false;
				break;
			}
		}
	
		if(!copper)
		{
			// The dialog's confirm callback calls ReadyUpgrade directly, so a confirmed star
			// warning skips the remaining checks.
			BanUIController.Instance.ComeDialogView(BanStringController.Instance.GetString(6),DialogComfirmStar,DialogOK);
			return false;
		}
		
		//advance level not allow
		if(tempToLevel<selectedBanWeapon.curLevel)
		{
			// Refuses when the stored preview level is below the weapon's current level.
			BanUIController.Instance.ComeDialogView(BanStringController.Instance.GetString(18),DialogOK);
			return false;
		}
		
		return true;
	}
	
	void DialogOK()
	{
		BanUIController.Instance.DestroyDialogView();
	}
	
	/// <summary>
	/// Online, it disables the UI camera and opens the purchase view. Offline, it simply grants
	/// 1000 coins to the cached count.
	/// </summary>
	void DialogBuyCoin()
	{
		if(BanUIController.Instance.b_UseInternet)
		{
			RedUICamera.SetCameraEnable(false);
			CSBtnManager.singleBtnManager.ShowPurchaseView(1);
		}
		else
		{
			BanUIController.Instance.i_Coin += 1000;
		}
		BanUIController.Instance.DestroyDialogView();
	}
	
	void DialogComfirmStar()
	{
		BanUIController.Instance.DestroyDialogView();
		ReadyUpgrade();
	}
	
	void RequestUpgrade()
	{
		BanUIController.Instance.WeaponUpgradeRequest();
	}
	
	/// <summary>
	/// Entry point for both the local path and the server ack path, where a non-null ack means the
	/// server confirmed the upgrade.
	/// </summary>
	public void DoUpgrade(GameProto.WeaponStrengthenAck ack = null)
	{
		PublicHolder.Instance.GlobalData.isNeedReadSystemActivity = true;
		if(PublicHolder.Instance.GlobalData.isNewWeaponGuide)
		{
			CSNinja.singleNinja.theNewWeaponGuide.GetComponent<CSWeaponGuide>().HideGuide();
		}
		StartCoroutine(DoUpgradeIE(ack));
	}
	
	/// <summary>
	/// Camera input stays off until the end of the effect time. Coins follow the bank after an ack,
	/// or are deducted locally otherwise.
	/// </summary>
	private IEnumerator DoUpgradeIE(GameProto.WeaponStrengthenAck ack = null)
	{
		RedUICamera.redUICamera.enabled = false;
		
		DoAnim();
		
		if(ack != null)
		{
			BanUIController.Instance.i_Coin = PublicHolder.Instance.GlobalData.Bank.Coins;
		}
		else
		{
			BanUIController.Instance.i_Coin -= (ulong)list_Material.Count*I_PerMaterialNeedCoin;
		}
		
		BanUIController.Instance.UpdateCoin();
		
		number_NeedCoin.Text = "0";
		
		// Consumed plain weapons leave the template list. A material template leaves only once its
		// owner value has reached zero.
		foreach(BanWeapon aBanWeapon in list_Material)
		{
			if(BanTools.IsMaterial(aBanWeapon.weaponID))
			{
				if(aBanWeapon.banWeaponTemp.owner==0)
				{
					BanUIController.Instance.list_BanWeaponTemp.Remove(aBanWeapon.banWeaponTemp);
				}
			}
			else
			{
				BanUIController.Instance.list_BanWeaponTemp.Remove(aBanWeapon.banWeaponTemp);
			}
		}
		
		// Commits the preview from the last UpdateMaterialExp, so that call must follow the latest
		// material change.
		selectedWeaponTemp.curLevel = tempToLevel;
		selectedWeaponTemp.curExp = tempToCurExp;
		
		// Rebuilds the list without the consumed weapons, repeating LaterStartWeapon's order while
		// the old selectedBanWeapon still drives the sort.
		GenerateWeaponData();
		
		SortWeapon();
		
		for(int i=0;i<list_Weapon.Count;i++)
		{
			list_Weapon[i].index = i;
		}
		
		banWeaponUpgradeScroll.Read();
		
		// The sound plays 0.33 s in, and the screen refreshes once the full f_TotalFXTime has
		// passed, matching b_InAnim.
		yield return new WaitForSeconds(0.33f);
		CSAudioControl.singleAudio.PlayAu_UpgradeWep();
		yield return new WaitForSeconds(f_TotalFXTime-0.33f);
		
		if(PublicHolder.Instance.GlobalData.isNewWeaponGuide)
		{
			CSNinja.singleNinja.ShowNewWeaponGuide(TrBtnBack,7);
		}
		
		// Rebuilt from the updated template so the new level and experience show.
		selectedBanWeapon = selectedWeaponTemp.ToBanWeapon();
		
		ClearMaterial();
		
		SelectWeapon(selectedBanWeapon);
		
		RedUICamera.redUICamera.enabled = true;
	}
	
	
	/// <summary>
	/// Also blocked while the effect plays.
	/// </summary>
	public void BtnCat()
	{
		if(b_InAnim) return;
		
		BanUIController.Instance.ComeLotteryView(selectedBanWeapon.banWeaponTemp);
		
		MySetActive(false);
	}
	
	public void BtnBack()
	{
		// This sync runs even while the effect blocks leaving.
		PublicHolder.Instance.GlobalData.SyncMaterial();
		if(b_InAnim) return;
		
		MySetActive(false);
		
		BanUIController.Instance.ComeWeaponSystem(selectedBanWeapon.banWeaponTemp);
	}
	
	
	public void BtnMaterial1()
	{
		BtnFunc(0);
	}
	
	public void BtnMaterial2()
	{
		BtnFunc(1);
	}
	
	public void BtnMaterial3()
	{
		BtnFunc(2);
	}
	
	public void BtnMaterial4()
	{
		BtnFunc(3);
	}
	
	public void BtnMaterial5()
	{
		BtnFunc(4);
	}
	
	/// <summary>
	/// Slot buttons remove the material shown in that slot; empty slots ignore the press.
	/// </summary>
	void BtnFunc(int index)
	{
		if(b_InAnim) return;
		if(list_WeaponIcon[index].gameObject.activeSelf)
		{
			SelectMaterial(list_WeaponIcon[index].referWeapon,true);
		}
	}
	

	//tween
	public bool b_InAnim
	{
		// True for f_TotalFXTime seconds after DoAnim. The default f_LastAnimTime of
		// float.MinValue keeps it false until the first upgrade.
		get
		{
			return Time.time<f_LastAnimTime+f_TotalFXTime;
		}
	}
	[HideInInspector]
	public float f_LastAnimTime = float.MinValue;
	public float f_ProcessAnimTime = 2f;
	public float f_MainDelayTime=0f;
	public float f_MaterialDelayTime = 0f;
	public float f_WeaponDelayTime = 0f;
	
	/// <summary>
	/// With the default delays, this equals f_ProcessAnimTime, which is 2 seconds.
	/// </summary>
	public float f_TotalFXTime
	{
		get
		{
			return f_MainDelayTime+f_ProcessAnimTime;
		}
	}
	
	public GameObject prefab_FX_Material;
	public GameObject prefab_FX_Weapon;
	
	/// <summary>
	/// Stamps the start time that b_InAnim measures from, then runs the bar, material and weapon
	/// effects side by side.
	/// </summary>
	public void DoAnim()
	{
		f_LastAnimTime = Time.time;
		StartCoroutine(DoAnimIE());
		StartCoroutine(DiappearMaterial());
		StartCoroutine(DisappearWeapon());
	}
	
	private IEnumerator DoAnimIE()
	{
		yield return new WaitForSeconds(f_MainDelayTime);
		
		int curLevel = selectedBanWeapon.curLevel;
		int targetLevel = tempToLevel;
		// Sets up one segment per level gained, plus one for the partial fill when the target
		// stays below max. For example, going from level 3 to 5 below max gives 3 segments of
		// about 0.67 s each out of 2 s.
		int count = targetLevel - curLevel+ (targetLevel<selectedBanWeapon.maxLevel?1:0);
		float perTime = f_ProcessAnimTime/count;
		float leftTime = perTime;
		
		// Recomputed here, so the chosen materials must still be intact when DoAnim starts.
		int totalExp = CalculateMaterialExp();
		
		int curExp = selectedBanWeapon.curExp;
		
		int allLeftExp = 0;
		for(int i=curLevel;i<selectedBanWeapon.maxLevel;i++)
		{
			allLeftExp+=Mathf.FloorToInt(BanDataManager.Instance.GetWeaponExp(i).Exp);
		}
		
		allLeftExp -= selectedBanWeapon.curExp;
		
		// Each pass fills at most the rest of the current level. addedExp is either the remainder
		// of the pool or what the level still needs.
		while(totalExp>0)
		{
			int needExp = Mathf.FloorToInt(BanDataManager.Instance.GetWeaponExp(curLevel).Exp);
			//sum exp--
			int totalExpFrom = totalExp;
			int totalExpTo = totalExp - (needExp-curExp);
			if(totalExpTo<0) totalExpTo = 0;
			int addedExp = totalExpFrom - totalExpTo;
			
			//cur process
			float expProcessFrom = curExp/(float)needExp;
			float expProcessTo = (curExp+addedExp)/(float)needExp;
			
			//curleft text
			int curLeftExpFrom = needExp-curExp;
			int curLeftExpTo = curLeftExpFrom - addedExp;
			
			//all left text
			int allLeftExpFrom = allLeftExp;
			int allLeftExpTo = allLeftExpFrom - addedExp;
			
			// Interpolates the bar and the three counters over one segment. Any overshoot past
			// zero carries into the next segment through leftTime += perTime.
			while(leftTime>=0)
			{
				leftTime-=Time.deltaTime;
				float process = (perTime-leftTime)/perTime;
				expProcess.SetAmount(BanTools.ProcessValue(expProcessFrom,expProcessTo,process));
				textGainLeftExp.Text = ""+Mathf.FloorToInt(BanTools.ProcessValue(totalExpFrom,totalExpTo,process));
				textCurLeftExp.Text = ""+Mathf.FloorToInt(BanTools.ProcessValue(curLeftExpFrom,curLeftExpTo,process));
				textAllLeftExp.Text = ""+Mathf.FloorToInt(BanTools.ProcessValue(allLeftExpFrom,allLeftExpTo,process));
				if(leftTime<=0)
				{
					// Only a completed fill advances the level and updates the current stats
					// shown.
					if(curExp+addedExp>=needExp)
					{
						curLevel+=1;
						curExp = 0;
						textScoreAdd.Text = ""+BanDataManager.Instance.GetScoreAdd(curLevel,selectedBanWeapon.star)+"%";
						textCritOdds.Text = ""+BanDataManager.Instance.GetCritRate(curLevel,selectedBanWeapon.star)+"%";
						numberCurLevel.Text = ""+curLevel;
					}
					leftTime+=perTime;
					
					allLeftExp = allLeftExpTo;
					
					// At max, the counters clear and the pool empties, which ends the outer loop.
					if(curLevel >= selectedBanWeapon.maxLevel) 
					{
						totalExp = 0;
						textGainLeftExp.Text = "0";
						textCurLeftExp.Text = ""+BanDataManager.Instance.GetWeaponExp(curLevel).Exp;
						textAllLeftExp.Text = "0";
						expProcess.SetAmount(0);
					}
					else
					{
						totalExp = totalExpTo;
					}
					break;
				}
				yield return null;
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Shrinks each occupied slot icon to zero over 0.2 s and spawns an effect there, destroyed
	/// after 3 seconds.
	/// </summary>
	private IEnumerator DiappearMaterial()
	{
		yield return new WaitForSeconds(f_MaterialDelayTime);
		foreach(BanWeaponIcon icon in list_WeaponIcon)
		{
			if(icon.gameObject.activeSelf==false) continue;
			MiniItween.ScaleTo(icon.gameObject,Vector3.zero,0.2f);
			GameObject go = BanTools.CreateObject(prefab_FX_Material,icon.transform.position+Vector3.back*10,prefab_FX_Weapon.transform.rotation);
			go.transform.parent = Camera.main.transform;
			Destroy(go,3);
		}
	}
	
	/// <summary>
	/// Spawns the weapon effect over the weapon picture, parented to the camera.
	/// </summary>
	private IEnumerator DisappearWeapon()
	{
		yield return new WaitForSeconds(f_WeaponDelayTime);
		GameObject go = BanTools.CreateObject(prefab_FX_Weapon,textureWeapon.transform.position+Vector3.back*10,prefab_FX_Weapon.transform.rotation);
		go.transform.parent = Camera.main.transform;
	}
	
	/// <summary>
	/// Use this instead of SetActive, since the detached scroll must be toggled alongside.
	/// </summary>
	public void MySetActive(bool b)
	{
		gameObject.SetActive(b);
		banWeaponUpgradeScroll.gameObject.SetActive(b);
	}
	
	/// <summary>
	/// Refreshes the lottery badge with the total key count each time the screen is shown.
	/// </summary>
	void OnEnable()
	{
		STWeaponFreeLottery.HintBadgeNum=PublicHolder.Instance.GlobalData.GetTotalKeyNum();
		
		banWeaponUpgradeScroll.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// The detached scroll would outlive this screen, so it is destroyed here.
	/// </summary>
	void OnDestroy()
	{
		if(banWeaponUpgradeScroll!=null)
			Destroy(banWeaponUpgradeScroll.gameObject);
	}
}
