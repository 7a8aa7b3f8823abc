/*
 * Builds and runs the weapon-evolution screen. BanWeaponTemp holds one owned weapon or material,
 * with id, level and exp kept XOR-masked by a shared key, and ToBanWeapon turns it into a display
 * BanWeapon from table lookups. BanWeaponEvolute rebuilds its weapon list from the controller's
 * temps and gives each weapon a readiness code from GetWeaponInfo. It sorts the list, feeds the
 * scroll view and shows the selected weapon beside its evolution target. Evolving runs a timed
 * animation, spends coins, rewrites the temp's id to the target and rebuilds the list. During the
 * animation, b_InAnim blocks taps and buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// One inventory entry, built from server weapon data, item data or plain values; all game data is
/// looked up later by id.
/// </summary>
[System.Serializable]
public class BanWeaponTemp
{
	public ulong instID;
	
	/// <summary>
	/// Stored unmasked. For material ids it is bypassed entirely by the owner property.
	/// </summary>
	int mOwner;
	
	/// <summary>
	/// Each start as 0 XOR key, so the getters return 0 until set: for any key k, (0^k)^k = 0.
	/// </summary>
	int mID = 0 ^ PublicHolder.Instance.GlobalData.myintSecretor;
	int mCurLevel = 0 ^ PublicHolder.Instance.GlobalData.myintSecretor;
	int mCurExp = 0 ^ PublicHolder.Instance.GlobalData.myintSecretor;

	/// <summary>
	/// id is assigned first on purpose, because the owner setter branches on IsMaterial(id).
	/// </summary>
	public BanWeaponTemp (GameProto.PlayerWeaponData data)
	{
		id = (int)data.weaponId;
		curLevel = (int)data.weaponLv;
		curExp = (int)data.weaponExp;
		owner = (int)data.equipRole;
		instID = data.weaponInstId;
	}
	
	/// <summary>
	/// Only id is set here; level and exp keep their masked zero.
	/// </summary>
	public BanWeaponTemp (int itemID, int itemCount)
	{
		id = itemID;
	}
	
	public BanWeaponTemp (GameProto.dtGameItemData data)
	{
		id = (int)data.itemId;
		curLevel = (int)data.itemLv;
	}
	
	/// <summary>
	/// owner is written after id so that the material check sees the new id.
	/// </summary>
	public BanWeaponTemp (int weaponID, int weaponLevel, ulong instID)
	{
		this.id = weaponID;
		this.curLevel = weaponLevel;
		this.curExp = 0;
		this.owner = 127;
		this.instID = instID;
	}
	
	/// <summary>
	/// The backing field holds value^key and the getter XORs again to recover it, so the fields
	/// must only be written through these properties.
	/// </summary>
	public int id {
		get {
			return mID ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
		set {
			mID = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
	}
	public int curLevel
	{
		get {
			return mCurLevel ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
		set {
			mCurLevel = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
	}
	public int curExp
	{
		get {
			return mCurExp ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
		set {
			mCurExp = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
	}
	
	/// <summary>
	/// For material ids this reads and writes the treasure amount in GlobalData instead of mOwner,
	/// so the "owner" of a material is its stock count.
	/// </summary>
	public int owner
	{
		get {
			if (BanTools.IsMaterial(id))
			{
				return PublicHolder.Instance.GlobalData.Treasure.TreasureAmount((TreasureName)id);
			}			
			return mOwner;
		}
		set{
			if (BanTools.IsMaterial(id))
			{
				PublicHolder.Instance.GlobalData.Treasure.Reset((TreasureName)id, value.ToString());
			}			
			else{
				mOwner = value;
			}
		}
	}
	
	/// <summary>
	/// Non-materials use their item row's picture. Materials share the default template's picture.
	/// </summary>
	public string weaponPictureID
	{
		get {
			if (!BanTools.IsMaterial(id))
			{
				MobileClient.Item item = BanDataManager.Instance.GetItem(id);
				return item.PictrueID;
			}
			
			return PublicHolder.Instance.GlobalData.weaponTemp_Default.weaponPictureID;
		}
	}
	
	/// <summary>
	/// Two paths. Materials take only exp, property, picture and description. Weapons gather the
	/// weapon, item, level-exp and skill rows. Each missing row is logged and its fields stay at
	/// BanWeapon defaults.
	/// </summary>
	public BanWeapon ToBanWeapon()
	{		
		if (BanTools.IsMaterial(id))
		{
			MobileClient.StrengthenMaterial material = BanDataManager.Instance.GetMaterial(id);
			MobileClient.Item item = BanDataManager.Instance.GetItem(id);
			BanWeapon banWeaponMaterial = new BanWeapon();
			if (material != null)
			{
				banWeaponMaterial.eatExp = (int)material.Exp;
				banWeaponMaterial.SetProperty(material.Property);
			}
			else
			{
				PublicHolder.Instance.GlobalData.Logger(" material a material is null ", true);
			}
			if (item != null)
			{
				banWeaponMaterial.weaponPictureID = item.PictrueID;
				banWeaponMaterial.weaponInfo = item.Description;
			}
			else
			{
				PublicHolder.Instance.GlobalData.Logger(" material a item is null ", true);
			}
			
			// Materials have no instance, so instID is 0 whatever this temp holds.
			banWeaponMaterial.weaponID = id;
			banWeaponMaterial.weaponInstID = 0;
			banWeaponMaterial.owner = owner;
			banWeaponMaterial.banWeaponTemp = this;			
			
			return banWeaponMaterial;
		}
		
		
		BanWeapon banWeapon = new BanWeapon();
		MobileClient.Weapon weapon = BanDataManager.Instance.GetWeapon(id);
		MobileClient.Item item1 = BanDataManager.Instance.GetItem(id);
		MobileClient.WeaponExp weaponExp = BanDataManager.Instance.GetWeaponExp(curLevel);
		// The skill row is reachable only through the weapon row, so a missing weapon also leaves
		// the skill null.
		MobileClient.Skill skill = weapon != null ? BanDataManager.Instance.GetSkill((int)weapon.SkillID) : null;
		
		if (weapon != null)
		{
			banWeapon.SetProperty(weapon.Property);
			banWeapon.star = weapon.Star;
			banWeapon.maxLevel = weapon.MaxLevel;
			banWeapon.targetWeaponID = (int)weapon.TargetWeaponID;
			banWeapon.weaponInfo = weapon.Description;
			banWeapon.materialID = (int)weapon.AdvancedUse_WeaponID;
			banWeapon.materialCount = weapon.AdvancedUse_WeaponCount;
			banWeapon.evolutionCoin = (int)weapon.AdvancedUse_renbi;
		}
		else
		{
			PublicHolder.Instance.GlobalData.Logger(" a weapon is null ", true);
		}
		if (item1 != null)
		{
			banWeapon.name = string.Empty + item1.Name;
			banWeapon.weaponPictureID = item1.PictrueID;
			banWeapon.namePictureID = item1.NamePictrue;
		}
		else
		{
			PublicHolder.Instance.GlobalData.Logger(" a item is null ", true);
		}
		if (skill != null)
		{
			banWeapon.skillName = skill.SkillName;
			banWeapon.lastTime = skill.SkillTime;
			banWeapon.count = skill.Count;
			banWeapon.skillInfo = skill.Description;
			banWeapon.skillType = skill.Type;
			banWeapon.skillBaseEnergy = (int)skill.MinSkillUsed;
			banWeapon.countInfo = skill.CountDescription;
			banWeapon.SkillLevel = skill.SkillLevel;
		}
		else
		{
			PublicHolder.Instance.GlobalData.Logger(" a skill is null ", true);
		}
		
		banWeapon.weaponID = id;
		banWeapon.weaponInstID = instID;
		
		banWeapon.curLevel = curLevel;
		
		// Score bonus and crit rate are looked up from level and star, so star must be set above
		// first.
		banWeapon.scoreAdd = BanDataManager.Instance.GetScoreAdd(banWeapon.curLevel, banWeapon.star);
		banWeapon.critOdds = BanDataManager.Instance.GetCritRate(banWeapon.curLevel, banWeapon.star);
		

		banWeapon.curExp = curExp;
		
		
		if (weaponExp != null && weapon != null)
		{
			// Total exp worth of this weapon when used as feed. For example, ExpSUM 300,
			// InitialExp 50 and curExp 20 give eatExp 370.
			banWeapon.eatExp = (int)(weaponExp.ExpSUM + weapon.InitialExp) + banWeapon.curExp;
			banWeapon.upgradeExp = (int)weaponExp.Exp;			
		}
		else
		{
			if (weaponExp == null)
			{
				PublicHolder.Instance.GlobalData.Logger(" a weapon exp is null ", true);
			}
			if (weapon == null)
			{
				PublicHolder.Instance.GlobalData.Logger(" a weapon is null ", true);
			}
		}
		
		banWeapon.owner = owner;
		// The back-reference lets the screen find and mutate the source temp, for example to
		// change its id on evolution.
		banWeapon.banWeaponTemp = this;
		return banWeapon;
	}
}


/// <summary>
/// Screen controller, parented to the main camera. list_Weapon holds only weapons that have an
/// evolution target, and list_Material is scratch space refilled by GetWeaponInfo and SelectWeapon.
/// </summary>
public class BanWeaponEvolute : MonoBehaviour
{
	public BanResourceTexture textureWeaponName;
	public BanResourceTexture textureWeaponNameTo;
	public CCNumericSprite numberCurLevel;
	public CCNumericSprite numberCurLevelTo;
	public CCNumericSprite numberMaxLevel;
	public CCNumericSprite numberMaxLevelTo;
	public SpriteText textLastTime;
	public SpriteText textLastTimeTo;
	public SpriteText textCount;
	public SpriteText textCountTo;
	public SpriteText textCountInfo;
	public SpriteText textCountToInfo;
	public SpriteText textExtraSkill;
	public SpriteText textExtraSkillTo;
	public SpriteText textScoreAdd;
	public SpriteText textScoreAddTo;
	public SpriteText textCritOdds;
	public SpriteText textCritOddsTo;
	public CCTipsHint STWeaponFreeLottery;
	
	/// <summary>
	/// Set in Awake; the scroll view reaches this screen through it.
	/// </summary>
	public static BanWeaponEvolute Instance;
	public List<BanWeapon> list_Weapon = new List<BanWeapon>();
	public int materialMaxCount = 5;
	private BanWeapon selectedBanWeapon;
	
	public GameObject prefab_BigIcon;
	public GameObject[] go_BtnMaterials;
	public GameObject go_fromWeapon;
	public GameObject go_ToWeapon;
	
	public BanWeaponIcon fromWeaponIcon;
	public BanWeaponIcon toWeaponIcon;
	public CCNumericSprite number_NeedCoin;
	
	public BanWeaponTemp selectedWeaponTemp;
	public BanWeaponEvoluteScroll banWeaponEvoluteScroll;
	
	public GameObject go_BtnEvolute;
	public GameObject go_BtnDiable;
	public SpriteText text_DisableReason;
	private bool b_Inited = false;
	private bool isCanEvolute = false;
	
	public Vector3 localOffset = new Vector3(0f,0f,220f);
	
	public BanWeaponEvolute()
	{
		
	}
	
	
	/// <summary>
	/// Returns 2 when below max level, 0 when enough free materials exist, and 3 otherwise. As a
	/// side effect it refills list_Material with the picked materials. For example, with
	/// materialCount 3 and two free matches, the loop breaks after 2 and 2 &lt; 3 gives 3.
	/// </summary>
	public int GetWeaponInfo(BanWeapon banWeapon)
	{
		if (banWeapon.curLevel < banWeapon.maxLevel)
		{
			return 2;
		}
		
		list_Material.Clear ();
		for (int i = 0; i < banWeapon.materialCount; i++)
		{
			BanWeapon material = GetUseableMaterial(banWeapon.materialID,banWeapon);
			
			if (material!=null)
			{
				list_Material.Add(material);
			}
			else
			{
				break;
			}
		}
		
		// A max-level weapon needing 0 materials returns 0 immediately.
		if (list_Material.Count >= banWeapon.materialCount)
		{
			return 0;
		}
		
		return 3;
	}
	
	/// <summary>
	/// Scans from the end and skips the weapon itself, any owned weapon and anything already in
	/// list_Material. Repeated calls therefore return distinct weapons.
	/// </summary>
	public BanWeapon GetUseableMaterial(int weaponID, BanWeapon curBanWeapon)
	{
		for (int i = list_Weapon.Count-1; i>= 0;  i--)
		{
			BanWeapon weapon = list_Weapon[i];
			
			if (weapon==curBanWeapon)
				continue;
			
			
			if (BanTools.HasOwner(weapon.owner) || list_Material.Contains(weapon))
				continue;
			
			if (weapon.weaponID == weaponID)
				return weapon;
		}
		
		return null;
	}
	
	/// <summary>
	/// Matches by temp reference, so a selection survives rebuilding the list.
	/// </summary>
	public BanWeapon GetSelectedWeapon()
	{
		if (selectedWeaponTemp != null)
		{
			foreach (BanWeapon weapon in list_Weapon)
			{
				if (weapon.banWeaponTemp == selectedWeaponTemp)
				{
					return weapon;
				}
			}
		}
		
		// Falls back to the first entry, which needs list_Weapon to be non-empty.
		return list_Weapon[0];
	}
	
	private void Awake()
	{
		Instance = this;
	}
	
	private void Start()
	{
		transform.parent = Camera.main.transform;
		transform.localPosition = localOffset;
		
		// The scroll is detached so that it does not follow this panel. OnDestroy and MySetActive
		// therefore handle it separately.
		banWeaponEvoluteScroll.transform.parent = null;
	}
	
	/// <summary>
	/// Runs once. go_BtnMaterials must have at least materialMaxCount entries.
	/// </summary>
	private void Init(){
		if (b_Inited)
			return;
		b_Inited = true;
		list_WeaponIcon = new List<BanWeaponIcon>();
		for (int i=0; i<materialMaxCount; i++)
		{
			GameObject temp = BanTools.CreateObject(prefab_BigIcon, go_BtnMaterials[i].transform.position + Vector3.back *5f);
			temp.transform.parent = go_BtnMaterials[i].transform.parent;
			BanWeaponIcon aBanWeaponIcon = temp.GetComponent<BanWeaponIcon>();
			list_WeaponIcon.Add(aBanWeaponIcon);
			aBanWeaponIcon.gameObject.SetActive(false);
		}
		
		GameObject fromTemp = BanTools.CreateObject(prefab_BigIcon, go_fromWeapon.transform.position + Vector3.back * 5f);
		fromTemp.transform.parent = go_fromWeapon.transform;
		fromTemp.transform.localScale *= bigIconScale;
		fromWeaponIcon = fromTemp.GetComponent<BanWeaponIcon>();
		
		fromTemp = BanTools.CreateObject(prefab_BigIcon, go_ToWeapon.transform.position+ Vector3.back * 5f);
		fromTemp.transform.parent = go_ToWeapon.transform;
		fromTemp.transform.localScale *= bigIconScale;
		toWeaponIcon = fromTemp.GetComponent<BanWeaponIcon>();
	}
	
	public float bigIconScale = 1.2f;
	public List<BanWeaponIcon> list_WeaponIcon = new List<BanWeaponIcon>();
	public List<BanWeapon> list_Material = new List<BanWeapon>();
	/// <summary>
	/// Calls LaterStartWeapon by name after 0.01 s, so renaming that method breaks this call
	/// silently.
	/// </summary>
	public void StartWeapon()
	{
		Invoke("LaterStartWeapon", 0.01f);		
	}
	
	private void LaterStartWeapon()
	{
		Init();
		
		
		
		// Icons from the previous build are destroyed before the list is cleared, or they would be
		// lost.
		for (int i=0;i < list_Weapon.Count; i++)
		{
			if (list_Weapon[i].banWeaponIcon!= null)
			{
				Destroy(list_Weapon[i].banWeaponIcon.gameObject);
			}
		}
		
		list_Weapon.Clear();
		
		
		foreach (BanWeaponTemp bwt in BanUIController.Instance.list_BanWeaponTemp)
		{
			BanWeapon banWeapon = bwt.ToBanWeapon();
			// Weapons with no target cannot evolve and are left out of the screen.
			if (banWeapon.targetWeaponID != 0)
			{
				list_Weapon.Add(banWeapon);
			}
		}
		selectedBanWeapon = null;
		
		for (int i=0; i<list_Weapon.Count; i++)
		{
			BanWeapon weapon = list_Weapon[i];
			weapon.evoluteInfo = GetWeaponInfo(weapon);
			// Ready weapons are recoded from 0 to 5; SortWeapon keys on 5 and the icons receive
			// evoluteInfo.
			if (weapon.evoluteInfo == 0)
			{
				weapon.evoluteInfo = 5;
			}
		}
		
		SortWeapon();
		
		// index records the sorted position; GetWeaponUseIndex uses it to map scroll taps back to
		// weapons.
		for (int i = 0; i < list_Weapon.Count; i++)
		{
			BanWeapon banWeapon = list_Weapon[i];	
			banWeapon.index = i;
		}
		
		banWeaponEvoluteScroll.Read();
		
		SelectWeapon(GetSelectedWeapon ());
	}
	
	//排序
	private void SortWeapon()
	{
		// Exchange sort that compares each slot with every later one, re-reading both after each
		// swap. Ready weapons (5) come first. Within the same readiness, owned weapons come before
		// unowned, owned ones go by higher level, and unowned ones go by higher star, then higher
		// level.
		for (int ground = 0; ground < list_Weapon.Count; ground++)
		{
			for (int index = ground + 1; index < list_Weapon.Count; index++)
			{
				BanWeapon onelft = list_Weapon[ground];
				BanWeapon oneright = list_Weapon[index];
				
				// 1 means the left one is ready and the right is not, so they stay; -1 means the
				// reverse and they swap; 0 means a tie to break below.
				int info;
				if (onelft.evoluteInfo == 5)
				{
					if (oneright.evoluteInfo == 5)
					{
						info = 0;
					}
					else
					{
						info = 1;
					}
				}
				else
				{
					if (oneright.evoluteInfo == 5)
					{
						info = -1;
					}
					else
					{
						info = 0;
					}
				}

				if (info == 0)
				{
					if (!BanTools.HasOwner(onelft.owner))
					{
						if (!BanTools.HasOwner(oneright.owner))
						{
							if (oneright.star > onelft.star)
							{
								SwapWeapon(ground,index);
							}
							else if (oneright.star == onelft.star)
							{
								if (oneright.curLevel > onelft.curLevel)
								{
									SwapWeapon(ground,index);
								}
							}
						}
						else
						{
							// Left unowned and right owned: the swap moves the owned one forward.
							SwapWeapon(ground, index);
						}
					}
					else
					{
						if (!BanTools.HasOwner(oneright.owner))
						{
						}
						else
						{
							if (oneright.curLevel > onelft.curLevel)
							{
								SwapWeapon(ground, index);
							}
						}
					}
				}
				else if (info == 1)
				{
					continue;
				}
				else if (info == -1)
				{
					SwapWeapon(ground, index);
				}
			}
		}
	}
	
	private void SwapWeapon(int index1, int index2)
	{
		BanWeapon banWeapon = list_Weapon[index1];
		list_Weapon[index1] = list_Weapon[index2];
		list_Weapon[index2] = banWeapon;
	}
	
	/// <summary>
	/// Selecting the current weapon again does nothing. Otherwise the old one is deselected before
	/// the panels are filled.
	/// </summary>
	public void SelectWeapon(BanWeapon banWeapon)
	{
		if (selectedBanWeapon!=null)
		{
			if (banWeapon == selectedBanWeapon)
			{
				return;
			}
			else
			{
				selectedBanWeapon.SelectWeapon(false);
			}
		}
		
		selectedBanWeapon = banWeapon;
		banWeapon.SelectWeapon(true);
		
		textureWeaponName.Load(banWeapon.namePictureID);
		// The target's item row must exist; this line reads it without a null check.
		textureWeaponNameTo.Load(BanDataManager.Instance.GetItem(banWeapon.targetWeaponID).NamePictrue);
		
		numberCurLevel.Text = string.Empty + banWeapon.curLevel;
		numberMaxLevel.Text = string.Empty + banWeapon.maxLevel;
		
		textLastTime.Text = string.Empty + banWeapon.lastTime;
		
		if (banWeapon.count <= 0)
		{
			textCount.gameObject.SetActive(false);
			textCountInfo.gameObject.SetActive(false);
		}
		else
		{
			textCount.gameObject.SetActive(true);
			textCountInfo.gameObject.SetActive(true);
			// Only values between 0 and 1 reach here and are shown with two decimals plus "s"; for
			// example 0.5 shows "0.50s".
			if (banWeapon.count < 1)
			{
				textCount.Text = string.Empty + banWeapon.count.ToString("n2") + "s";
			}
			else
			{
				textCount.Text = string.Empty + banWeapon.count;
			}
			textCountInfo.Text = banWeapon.countInfo + ':';
		}
		
		MobileClient.Weapon weaponEvolute = BanDataManager.Instance.GetWeapon(banWeapon.targetWeaponID);
		MobileClient.Skill skillEvolute = BanDataManager.Instance.GetSkill((int)weaponEvolute.SkillID);
		
		textLastTimeTo.Text = skillEvolute.SkillTime.ToString();
		
		if (skillEvolute.Count <= 0)
		{
			textCountTo.gameObject.SetActive(false);
			textCountToInfo.gameObject.SetActive(false);
		}
		else
		{
			textCountTo.gameObject.SetActive(true);
			textCountToInfo.gameObject.SetActive(true);
			textCountTo.Text = skillEvolute.Count.ToString();
			textCountToInfo.Text = skillEvolute.CountDescription + ':';
		}
		
		numberCurLevelTo.Text = string.Empty + banWeapon.curLevel;
		numberMaxLevelTo.Text = string.Empty + weaponEvolute.MaxLevel;
		
		textScoreAdd.Text = BanDataManager.Instance.GetScoreAdd(banWeapon.curLevel, banWeapon.star) + "%";
		// The "To" figures keep the current level and use the target's star, showing the gain from
		// evolving at this level.
		textScoreAddTo.Text = BanDataManager.Instance.GetScoreAdd(banWeapon.curLevel, weaponEvolute.Star) + "%";
		textCritOdds.Text = BanDataManager.Instance.GetCritRate(banWeapon.curLevel, banWeapon.star) + "%";
		textCritOddsTo.Text = BanDataManager.Instance.GetCritRate(banWeapon.curLevel, weaponEvolute.Star) + "%";	
		
		list_Material.Clear();
		// The pass count is the size of that global list. It gathers every free matching material
		// and is not capped at materialCount.
		for (int i = 0; i<PublicHolder.Instance.GlobalData.list_BanWeaponWithoutMaterial.Count; i++)
		{
			BanWeapon material = GetUseableMaterial(banWeapon.materialID, selectedBanWeapon);
			
			if (material!=null)
			{
				list_Material.Add(material);
			}
		}

		// Ascending by level, then exp, so the least-levelled materials fill the slots first.
		list_Material.Sort(new BanWeaponSortByLevel());
		
		// Only the first materialCount slots are shown. Owned materials fill them first, then
		// placeholders built from materialID.
		for (int i =0; i < materialMaxCount; i ++)
		{
			if (i < banWeapon.materialCount)
			{
				list_WeaponIcon[i].gameObject.SetActive(true);
				if (i < list_Material.Count)
				{
					list_WeaponIcon[i].Read(list_Material[i], false, true, 0, false, 0, false);
				}
				else
				{
					list_WeaponIcon[i].Read(banWeapon.materialID, 1);
				}
			}
			else
			{
				list_WeaponIcon[i].gameObject.SetActive(false);
			}
		}
		
		
		fromWeaponIcon.Read(banWeapon.weaponID, 0);
		fromWeaponIcon.go_CurSelect.SetActive(true);
		toWeaponIcon.Read(banWeapon.targetWeaponID, 0);
		number_NeedCoin.Text = string.Empty + banWeapon.evolutionCoin;
		
		// GetWeaponInfo clears and refills list_Material, so afterwards it holds that pick and not
		// the sorted display list.
		int current = GetWeaponInfo(selectedBanWeapon);
		if (current == 0)
		{
			go_BtnEvolute.SetActive(true);
			go_BtnDiable.SetActive(false);
		}
		else if (current == 2)
		{
			go_BtnEvolute.SetActive(false);
			go_BtnDiable.SetActive(true);
			text_DisableReason.Text = BanStringController.Instance.GetString(14);
		}
		else if (current == 3)
		{
			go_BtnEvolute.SetActive(false);
			go_BtnDiable.SetActive(true);
			text_DisableReason.Text = BanStringController.Instance.GetString(15);
		}
		else
		{
			Debug.LogWarning("can not handle this info:" + current);	
		}
	}
	
	
	private BanWeapon GetWeaponUseIndex(int index)
	{
		foreach (BanWeapon banWeapon in list_Weapon)
		{
			if (banWeapon.index == index)
			{
				return banWeapon;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Taps during the evolve animation are ignored.
	/// </summary>
	public void OnTap(int index)
	{
		if (b_InAnim)
			return;
		BanWeapon banWeapon = GetWeaponUseIndex(index);
		SelectWeapon(banWeapon);
	}
	
	public void OnHold(int index)
	{
		Debug.Log("BanWeaponEvolute hold:" + index);
	}
	
	public void BtnEvolute()
	{
		// Coins are refreshed from the bank before the animation check, so the comparison below
		// uses the current balance.
		BanUIController.Instance.i_Coin = PublicHolder.Instance.GlobalData.Bank.Coins;
		if (b_InAnim)
			return;
		int evolutionState = GetWeaponInfo(selectedBanWeapon);
		if (evolutionState == 0)
		{
			// Online play sends a request through the controller. Offline play evolves locally at
			// once.
			if ((ulong)selectedBanWeapon.evolutionCoin <= BanUIController.Instance.i_Coin)
			{
				if (BanUIController.Instance.b_UseInternet)
				{
					RequestEvolute();
				}
				else
				{
					DoEvolute();
				}
			}
			else
			{
				BanUIController.Instance.ComeDialogView(BanStringController.Instance.GetString(8), DialogBuyCoin, DialogOK);
			}
		}
		else if (evolutionState == 2)
		{
			BanUIController.Instance.ComeDialogView(BanStringController.Instance.GetString(9), DialogOK);
		}
		else if (evolutionState == 3) //材料 的 数量 不够
		{
			// Offers the lottery screen (BtnCat) as a way to get materials.
			BanUIController.Instance.ComeDialogView(BanStringController.Instance.GetString(10), DialogBtnCat,DialogOK);
		}
		else
		{
			Debug.LogWarning("can not handle this info:" + evolutionState);	
		}
		
	}
	
	private void RequestEvolute()
	{
		BanUIController.Instance.WeaponEvoluteRequest();
	}
		
	public void DoEvolute()
	{
		StartCoroutine(DoEvoluteIE());
	}
	
	IEnumerator DoEvoluteIE()
	{
		DoAnim();
		
		// Waits 0.3 s past the whole animation, so b_InAnim has already turned false before the
		// data changes.
		yield return new WaitForSeconds(f_TotalFXTime+0.3f);
		
		// The balance was checked against the cost in BtnEvolute, so this ulong subtraction stays
		// non-negative unless coins changed in the meantime.
		BanUIController.Instance.i_Coin -= (ulong)selectedBanWeapon.evolutionCoin;
		BanUIController.Instance.UpdateCoin();
		
		list_Material.Clear();
		
		// Evolution is applied by rewriting the temp's id; level and exp stay as they are.
		selectedBanWeapon.banWeaponTemp.id = selectedBanWeapon.targetWeaponID;
		
		// A fresh conversion tells whether the new weapon can evolve again. ConfirmOK reads
		// isCanEvolute to leave the screen when it cannot.
		if (selectedBanWeapon.banWeaponTemp.ToBanWeapon().targetWeaponID == 0)
		{
			isCanEvolute = false;
		}
		else
		{
			isCanEvolute = true;
		}
		if (isCanEvolute)
		{
			StartWeapon();
		}
		CSAudioControl.singleAudio.PlayGiftEpic();
	}
	
	public void BtnCat()
	{
		if (b_InAnim)
			return;
		BanUIController.Instance.ComeLotteryView(selectedBanWeapon.banWeaponTemp);
		MySetActive(false);
	}
	
	public void BtnBack()
	{
		if (b_InAnim)
			return;
		MySetActive(false);
		BanUIController.Instance.ComeWeaponSystem(selectedBanWeapon.banWeaponTemp);
	}
	
	private void DialogOK()
	{
		int weaponStar = BanDataManager.Instance.GetWeapon(selectedBanWeapon.weaponID).Star;
		// Weapons of star 9 or more also leave for the weapon system before the dialog closes.
		if (weaponStar >= 9)
		{
			BtnBack();
		}
		PublicHolder.Instance.GlobalData.Logger(" click dialog ok weapon id is "  +  selectedBanWeapon.weaponID.ToString() +" star is " + weaponStar.ToString(),false);
		BanUIController.Instance.DestroyDialogView();
	}
	
	private void DialogBuyCoin()
	{
		if (BanUIController.Instance.b_UseInternet)
		{
			CSBtnManager.singleBtnManager.ShowPurchaseView(EPurchaseTyp.EPT_MONEY);		
		}
		else
		{
			// Offline mode grants 1000 coins directly.
			BanUIController.Instance.i_Coin += 1000;
		}
		BanUIController.Instance.DestroyDialogView();
	}
	
	private void DialogBtnCat()
	{
		BanUIController.Instance.DestroyDialogView();
		BtnCat();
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
	/// Real materials open their own info. Placeholders open info by id, unless the id is -1.
	/// </summary>
	private void BtnFunc(int index)
	{
		if (list_WeaponIcon[index].gameObject.activeSelf)
		{
			if (list_WeaponIcon[index].referWeapon != null)
			{
				BanUIController.Instance.ComeWeaponInfoView(list_WeaponIcon[index].referWeapon);
			}
			else if (list_WeaponIcon[index].tempWeaponID != -1)
			{
				BanUIController.Instance.ComeWeaponInfoView(list_WeaponIcon[index].tempWeaponID);
			}
		}
	}
	
	/// <summary>
	/// Callback of the evolution FX view.
	/// </summary>
	private void ConfirmOK()
	{
		if (!isCanEvolute)
		{
			BtnBack();	
		}
		BanUIController.Instance.DestroyEvoluteFXView();		
	}
	
	[HideInInspector]
	public float f_LastAnimTime = float.MinValue;
	/// <summary>
	/// True while Time.time is under f_LastAnimTime + f_TotalFXTime. f_LastAnimTime starts at
	/// float.MinValue, so this is false until DoAnim runs. For example, a 1.0 s total started at
	/// t=10 blocks input until t=11.
	/// </summary>
	public bool b_InAnim
	{
		get
		{
			return Time.time < f_LastAnimTime + f_TotalFXTime;
		}
	}
	
	public float f_MainDelayTime;
	public float f_FlyTime = 0.5f;
	public float f_ScaleTime = 0.3f;
	
	public float f_TotalFXTime{
		get{
			return f_MainDelayTime + f_FlyTime + f_ScaleTime;
		}
	}
	
	public void DoAnim()
	{
		f_LastAnimTime = Time.time;
		StartCoroutine(DoAnimIE());
	}
	
	/// <summary>
	/// After the main delay, each shown material icon gets a copy parented to the camera. The copy
	/// flies to the source weapon's slot, then shrinks to zero and is destroyed. The original icon
	/// is hidden, and the FX view opens once the flight and scaling have finished.
	/// </summary>
	IEnumerator DoAnimIE()
	{
		yield return new WaitForSeconds(f_MainDelayTime);
		foreach(BanWeaponIcon icon in list_WeaponIcon)
		{
			if (icon.gameObject.activeSelf)
			{
				GameObject temp = BanTools.CreateObject(prefab_BigIcon, icon.transform.position);
				BanWeaponIcon aBanWeaponIcon = temp.GetComponent<BanWeaponIcon>();
				aBanWeaponIcon.Read(icon.referWeapon, false, true, 0, false, 0, false);
				
				temp.transform.parent = Camera.main.transform;
				
				// The target adds the slot's local position to this panel's, moved 10 units along
				// Vector3.back.
				MiniItween.MoveTo(temp, go_fromWeapon.transform.localPosition+transform.localPosition+ Vector3.back * 10f, f_FlyTime
				,MiniItween.EasingType.EaseInOutQuint);
				MiniItween.ScaleTo(temp, Vector3.zero, f_ScaleTime).f_DelayTime = f_FlyTime;
				
				// The copy is destroyed exactly when the move and the delayed scale end.
				Destroy(temp, f_FlyTime + f_ScaleTime);
				
				icon.gameObject.SetActive(false);
			}
		}
		
		yield return new WaitForSeconds(f_ScaleTime +f_FlyTime);
		
		BanUIController.Instance.ComeEvoluteFXView(selectedBanWeapon, ConfirmOK);
	}
	
	public void MySetActive(bool b)
	{
		gameObject.SetActive(b);
		banWeaponEvoluteScroll.gameObject.SetActive(b);
	}
	
	private void OnEnable()
	{
		// The badge is refreshed each time the screen is shown.
		STWeaponFreeLottery.HintBadgeNum = PublicHolder.Instance.GlobalData.GetTotalKeyNum();
		
		banWeaponEvoluteScroll.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// The scroll is no longer a child, so it is destroyed explicitly here.
	/// </summary>
	private void OnDestroy(){
		if (banWeaponEvoluteScroll != null)
			Destroy(banWeaponEvoluteScroll.gameObject);
	}
	/// <summary>
	/// Orders ascending by level, breaking ties by ascending exp.
	/// </summary>
	public class BanWeaponSortByLevel : IComparer<BanWeapon>
	{
		public int Compare(BanWeapon _left, BanWeapon _right)
		{
			if (_left.curLevel != _right.curLevel)
			{
				return _left.curLevel.CompareTo(_right.curLevel);
			}
			
			return _left.curExp.CompareTo(_right.curExp); 
		}
	}
}
