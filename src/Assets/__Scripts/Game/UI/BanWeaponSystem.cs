/*
 * Runs the weapon management screen. It builds a sorted list of the player's non-material weapons,
 * hands it to a detached BanWeaponSystemScroll, and fills a detail panel for the selected weapon.
 * StartWeapon defers the rebuild through Invoke; the rebuild destroys old cells through each
 * weapon's banWeaponIcon link, sorts with BanWeaponCompare, stamps each weapon's index, reads the
 * scroll and reselects. The upgrade, evolve and lottery buttons hide both objects and pass the
 * selected weapon's temp record to BanUIController, while BtnBack tears everything down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BanWeaponSystem : MonoBehaviour {

	public GameObject[] stars;

	public PackedSprite spriteSkillIcon;
	public CCTipsHint STWeaponFreeLottery;

	public SpriteText textSkillName;
	public SpriteText textSkillInfo;

	public BanResourceTexture textureWeaponName;
	public BanResourceTexture textureWeapon;

	public PackedSprite[] textureWeaponProperty;
	public PackedSprite[] textureWeaponStar;

	public SpriteText weaponInfo;

	public Transform trans_RightBorder;

	public CCNumericSprite numberCurLevel;
	public CCNumericSprite numberMaxLevel;

	public SpriteText textScoreAdd;
	public SpriteText textCritOdds;
	public SpriteText textLastTime;
    
	public SpriteText textSkillCountInfo;
	public SpriteText textSkillCount;

    public SpriteText textExtraSkill;

	public static BanWeaponSystem Instance;

	private BanWeapon selectedBanWeapon;
	/// <summary>
	/// Selection survives list rebuilds because matching is done on the temp record, not on the
	/// BanWeapon objects that LaterStartWeapon recreates.
	/// </summary>
	public BanWeaponTemp selectedWeaponTemp;

	public List<BanWeapon> list_Weapon = new List<BanWeapon>();

	/// <summary>
	/// Returns the weapon whose banWeaponTemp is the same reference as selectedWeaponTemp, or else
	/// the first in the list, so the list must hold at least one weapon when this runs.
	/// </summary>
	public BanWeapon GetSelectedWeapon(){
		if (selectedWeaponTemp != null) {
			foreach (BanWeapon weapon in list_Weapon) {
				if (weapon.banWeaponTemp == selectedWeaponTemp) {
					return weapon;
				}
			}
		}
		return list_Weapon[0];
	}

	void Awake(){
		Instance = this;
	}

	public Vector3 localOffset = new Vector3(0f, 0f, 220f);//UI相对于摄像机的Z偏移量

	void Start(){
		transform.parent = Camera.main.transform;  //挂在MainCamera下这样会适配iPad
		transform.localPosition = localOffset;

		// The scroll is detached to the scene root, so it no longer follows this panel and must be
		// shown, hidden and destroyed separately, as MySetActive, OnEnable and OnDestroy do.
		banWeaponSystemScroll.transform.parent = null;
		
	}
	public void StartWeapon(){//开启武器UI
        

		// Invoke looks the method up by its name string, so renaming LaterStartWeapon breaks this
		// call.
		Invoke("LaterStartWeapon", 0.01f);
	}

	public BanWeaponSystemScroll banWeaponSystemScroll;

	void LaterStartWeapon(){
		// Cells are found through banWeaponIcon, which only mainIcon reads set, so they must be
		// destroyed before list_Weapon is cleared and those links are lost.
		for (int i = 0; i < list_Weapon.Count; i++) {
			if (list_Weapon[i].banWeaponIcon != null) {
				Destroy(list_Weapon[i].banWeaponIcon.gameObject);
			}
		}

		list_Weapon.Clear();
		foreach (BanWeaponTemp temp in BanUIController.Instance.list_BanWeaponTemp) {
			if (!BanTools.IsMaterial(temp.id)){
				list_Weapon.Add(temp.ToBanWeapon());
            
			}

        }
        


        list_Weapon.Sort(new BanWeaponCompare());
        for (int i = 0; i < list_Weapon.Count; i++) {
            // index must equal the list position, because OnTap looks the weapon up with
            // list_Weapon[index].
            list_Weapon[i].index = i;
        }
        
		banWeaponSystemScroll.Read();//对武器List进行读取
		// Reselects by temp record, so the previous selection carries over a rebuild.
		SelectWeapon(GetSelectedWeapon());


      
    }

	/// <summary>
	/// Pairwise swap sort: owned weapons move ahead of unowned ones. Among unowned weapons, higher
	/// star wins, then higher curLevel; among owned ones, higher curLevel wins. Example: an unowned
	/// 5-star ahead of an owned 3-star is swapped, so the owned one leads.
	/// </summary>
	private void SortWeapon(){
		for (int i = 0; i < list_Weapon.Count; i++) {
			for (int j = i + 1; j < list_Weapon.Count; j++) {
				BanWeapon before = list_Weapon[i];
				BanWeapon after = list_Weapon[j];
				
				if (!BanTools.HasOwner(before.owner)) {   //没有所属
					if (!BanTools.HasOwner(after.owner)) {
						if (after.star > before.star) {
							SwapWeapon(i, j);
						}
						else if (after.star == before.star) {
							if (after.curLevel > before.curLevel) {
								SwapWeapon(i, j);
							}
						}
					}
					else {
						SwapWeapon(i, j);
					}
				}
				else {  //有所属
					if (!BanTools.HasOwner(after.owner)) {
						continue;
					}
					else {
						if (after.curLevel > before.curLevel) {
							SwapWeapon(i, j);
						}
					}
				}
			}
		}

	}
	private void SwapWeapon(int index1, int index2){
		BanWeapon banWeapon = list_Weapon[index1];
		list_Weapon[index1] = list_Weapon[index2];
		list_Weapon[index2] = banWeapon;
	}

	//选中一样武器
	public void SelectWeapon(BanWeapon banWeapon){
		// Reselecting the current weapon returns at once; otherwise the previous weapon is
		// unmarked before the new one is marked.
		if (selectedBanWeapon != null) {
			if (banWeapon == selectedBanWeapon) {    //选中的武器和上次武器是一样的
				return;
			}

			selectedBanWeapon.SelectWeapon(false);
		}

		selectedBanWeapon = banWeapon;
		banWeapon.SelectWeapon(true);

		textureWeaponName.Load(banWeapon.namePictureID);
		textureWeapon.Load(banWeapon.weaponPictureID);

		foreach (PackedSprite packSprite in textureWeaponProperty) {
			packSprite.gameObject.SetActive(false);
		}
		if (banWeapon.protertyIndex >= 0)
			textureWeaponProperty[banWeapon.protertyIndex].gameObject.SetActive(true);

		weaponInfo.Text = "" + banWeapon.weaponInfo;

		numberCurLevel.Text = "" + banWeapon.curLevel;
		numberMaxLevel.Text = "" + banWeapon.maxLevel;
		textScoreAdd.Text = "" + banWeapon.scoreAdd + "%";
		textCritOdds.Text = "" + banWeapon.critOdds + "%";
		textLastTime.Text = "" + banWeapon.lastTime + "s";
		textSkillName.Text = "" + banWeapon.skillName + "( Lv." + banWeapon.SkillLevel.ToString() + " )";
		textSkillInfo.Text = "" + banWeapon.skillInfo;
		

		// skillType counts from 1 while animations count from 0, so skill type 3 plays animation
		// 2.
		sprite_SkillIcon.defaultAnim = banWeapon.skillType - 1;
		sprite_SkillIcon.PlayAnim(sprite_SkillIcon.defaultAnim);



		if (banWeapon.count <= 0) {
			textSkillCount.gameObject.SetActive(false);
			textSkillCountInfo.gameObject.SetActive(false);
		}
		else {
			textSkillCount.gameObject.SetActive(true);
			textSkillCountInfo.gameObject.SetActive(true);
			textSkillCountInfo.Text = banWeapon.countInfo + ":";
			// Values of 1 or more print with group separators and no decimals, such as 1234 as
			// "1,234" in an English culture. Values between 0 and 1 print with two decimals and an
			// "s", such as 0.5 as "0.50s".
			if (banWeapon.count >= 1)
				textSkillCount.Text = "" + banWeapon.count.ToString("n0");
			else
                textSkillCount.Text = "" + banWeapon.count.ToString("n2") + "s";
		}

		// Sets the star row only, without a +n badge: 0 to 4 light that many stars, 5 and 6 light
		// 4, and 7 and above light 5.
		int actualCount = banWeapon.star;
		if (actualCount <= 4) {  //第1-4个显示一共的星星，第5个显示为0
            //0  -  4
		}
		else if (actualCount <= 6) {
			actualCount = 4;
        }
		else if (actualCount <= 9) {
			actualCount = 5;
        }
        else{
			actualCount = 5;
		}

		for (int i = 0; i < textureWeaponStar.Length; i++) {
			if (i < actualCount) {
				textureWeaponStar[i].renderer.enabled = true;
			}
			else {
				textureWeaponStar[i].renderer.enabled = false;
			}
		}

		#region
		bool b_UpgraderIsBrown;
		// Upgrade is enabled while curLevel is below maxLevel; evolve is enabled when
		// targetWeaponID is nonzero.
		if (selectedBanWeapon.curLevel >= selectedBanWeapon.maxLevel) {
			b_UpgraderIsBrown = false;
		}
		else {
			b_UpgraderIsBrown = true;
		}

        bool evoluteisenable;
        if (selectedBanWeapon.targetWeaponID != 0) {
			evoluteisenable = true;
		}
        else {
			evoluteisenable = false;
		}
        

        if (b_UpgraderIsBrown) {
			go_BtnUpgrade.SetActive(true);
			go_BtnUpgradeDisable.SetActive(false);
		}else {
			go_BtnUpgrade.SetActive(false);
            go_BtnUpgradeDisable.SetActive(true);
		}

		if (evoluteisenable) {
			go_BtnEvolute.SetActive(true);
            go_BtnEvoluteDisable.SetActive(false);
		}else {
			go_BtnEvolute.SetActive(false);
            go_BtnEvoluteDisable.SetActive(true);
		}

		#endregion
	}

    /// <summary>
    /// For each non-empty string, appends "n:" plus the text and a newline and only then advances
    /// the shared counter, so blank skills leave no gap in the numbering.
    /// </summary>
    private void AddExtraSkill(ref int tempCount, string addedString) {
        if(!string.IsNullOrEmpty(addedString)) {
            tempCount++;
            textExtraSkill.Text += tempCount + ":";
            textExtraSkill.Text += addedString;
            textExtraSkill.Text += "\n";
        }

    }
	public void OnTap(int index){
		SelectWeapon(list_Weapon[index]);
	}
	public void OnHold(int index){
        Debug.Log("BanWeaponSystem hold:" + index);
	}
    public GameObject go_BtnEvoluteDisable;
	public GameObject go_BtnEvolute;
    public SpriteText text_EvoluteDisable;

    public GameObject go_BtnUpgradeDisable;
	public GameObject go_BtnUpgrade;

	public PackedSprite sprite_SkillIcon;
	public Transform TrBtnBack;

	public void BtnUpgrade() {
		// On press the button snaps to 90% scale and tweens back to full size over 0.1 seconds.
		go_BtnUpgrade.transform.localScale = Vector3.one * 0.9f;
		MiniItween.ScaleTo(go_BtnUpgrade, Vector3.one, 0.1f, MiniItween.EasingType.EaseOutCubic);
		StopCoroutine("BtnUpgradeIE");
		StartCoroutine(BtnUpgradeIE());
	}
	IEnumerator BtnUpgradeIE() {
		// The 0.1 second wait equals the tween length, letting the bounce finish before the panel
		// hides.
		yield return new WaitForSeconds(0.1f);
        // Online, upgrading waits for material data: until IsMaterialReaded is true, a tap only
        // logs and the panel stays.
        if (BanUIController.Instance.b_UseInternet) {
            if (BanUIController.Instance.IsMaterialReaded()) {
                MySetActive(false);
                BanUIController.Instance.ComeWeaponUpgrade(selectedBanWeapon.banWeaponTemp);
            }
            else {
                Debug.Log("have not recieve material");
            }
        }else{
            MySetActive(false);
            BanUIController.Instance.ComeWeaponUpgrade(selectedBanWeapon.banWeaponTemp);
        }
    }

    public void BtnEvolute() {
        go_BtnEvolute.transform.localScale = Vector3.one * 0.9f;
		MiniItween.ScaleTo(go_BtnEvolute, Vector3.one, 0.1f, MiniItween.EasingType.EaseOutCubic);
        StopCoroutine("BtnEvoluteIE");
        StartCoroutine(BtnEvoluteIE());
	}
	IEnumerator BtnEvoluteIE() {
        yield return new WaitForSeconds(0.1f);
       
		MySetActive(false);
		BanUIController.Instance.ComeWeaponEvolute(selectedBanWeapon.banWeaponTemp);
	}

	/// <summary>
	/// The lottery button acts at once, with no press animation or delay.
	/// </summary>
	public void BtnCat() {
		BanUIController.Instance.ComeLotteryView(selectedBanWeapon.banWeaponTemp);
		MySetActive(false);
	}

	public void BtnBack() {

        // During the new-weapon guide, leaving shows the guide entry at index 1 of
        // AllNewWeaponGuides.
        if(PublicHolder.Instance.GlobalData.isNewWeaponGuide) {
            CSNinja.singleNinja.ShowNewWeaponGuide(CSNinja.singleNinja.AllNewWeaponGuides[1], 8);
        }

		CSBtnManager.singleBtnManager.ChangeAllMenuItemsState(true);

		Destroy(gameObject);
		BanUIController.Instance.DestroyWeaponUpgrade();
		BanUIController.Instance.DestroyWeaponEvolute();
        // Textures gathered in the static BanResourceTexture.list are unloaded and the list is
        // cleared, so the next visit loads them again.
        if(BanResourceTexture.list.Count >0) {
            foreach(Texture2D temp in BanResourceTexture.list) {
                Resources.UnloadAsset(temp);
            }
            BanResourceTexture.list.Clear();
        }
	}

	public void MySetActive(bool b){
		gameObject.SetActive(b);
		banWeaponSystemScroll.gameObject.SetActive(b);
	}
   
    void OnEnable(){
		banWeaponSystemScroll.gameObject.SetActive(true);
        // Refreshes the free-lottery badge with the total key count each time the panel is shown
        // again.
        STWeaponFreeLottery.HintBadgeNum = PublicHolder.Instance.GlobalData.GetTotalKeyNum();
    }

	void OnDestroy(){
		// The scroll was detached in Start, so it is not destroyed with this object and has to be
		// destroyed here.
		if (banWeaponSystemScroll != null) {
			Destroy(banWeaponSystemScroll.gameObject);
		}
        CSNinja.singleNinja.ClickTimeLimitGift();
    }

	/// <summary>
	/// Weapons whose owner is a valid ninja index come first, ordered by owner ascending; two owned
	/// weapons with the same owner compare equal. The rest sort by star, then weaponID, then
	/// curLevel, all descending: a 6-star comes before a 5-star, and of two copies of one ID the
	/// higher level comes first.
	/// </summary>
	public class BanWeaponCompare : IComparer<BanWeapon> {
		public int Compare(BanWeapon _left, BanWeapon _right){
            if (PublicHolder.Instance.GlobalData.IsNinjaIndexCorrect(_left.owner) && PublicHolder.Instance.GlobalData.IsNinjaIndexCorrect(_right.owner)) {
                return _left.owner.CompareTo(_right.owner);
            }
            else if (PublicHolder.Instance.GlobalData.IsNinjaIndexCorrect(_left.owner)) {
                return -1;
            }
            else if (PublicHolder.Instance.GlobalData.IsNinjaIndexCorrect(_right.owner)) {
                return 1;
            }

            if (_left.star == _right.star){
				if (_left.weaponID == _right.weaponID) {
					return -_left.curLevel.CompareTo(_right.curLevel);
				}
				return -_left.weaponID.CompareTo( _right.weaponID);
            }
            else{
				return -_left.star.CompareTo(_right.star);
            }

		}
	}
}
