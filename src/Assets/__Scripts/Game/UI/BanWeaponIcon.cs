/*
 * Fills one weapon or material cell from either a live BanWeapon or a bare weapon ID. It drives
 * the picture, the level label, the star row with its +n badge, the exp and info texts, the owner
 * head, the property badge and the select and shield overlays. Read(BanWeapon) branches on
 * BanTools.IsMaterial into ReadMaterial, or into ReadBase plus shared steps; Read(int) loads table
 * data only and hides the per-instance parts. referWeapon and the weapon's banWeaponIcon form a
 * two-way link, and a mainIcon read drops the old weapon's link before taking the new one.
 */
using UnityEngine;

public class BanWeaponIcon : MonoBehaviour {

    #region const

    /// <summary>
    /// Weapon pictures use twice the material Z scale (0.37355 against 0.186773), so they are twice
    /// as long along local Z as the square material pictures. They also tilt 60 degrees on X
    /// instead of 90.
    /// </summary>
    public const float f_Weapon_Scale_X = 0.186773f;
    public const float f_Weapon_Scale_Z = 0.37355f;

    public const float f_Material_Scale_X = 0.186773f;
    public const float f_Material_Scale_Z = 0.186773f;

    public const float f_Weapon_Rotate_X = 60f;
    public const float f_Material_Rotate_X = 90f;

    #endregion
    /// <summary>
    /// 当前被选中武器的边框
    /// </summary>
    public UnityEngine.GameObject go_CurSelect;
    public SpriteText text_Level;
    //放武器图片的texture
    public BanResourceTexture texture_Weapon;
    public PackedSprite[] spriteStars;
    /// <summary>
    /// 1、显示添加星星数量
    /// 2、用来显示其他信息
    /// </summary>
    public SpriteText text_Exp;

    /// <summary>
    /// 武器被选中的时候的标志
    /// 比如一个武器如果进化武器必须选的时候
    /// 先升级武器，然后这个武器就被锁住，并设置锁的标志
    /// </summary>
    public UnityEngine.GameObject go_Selected;
    /// <summary>
    /// Shield overlay, shown only when flagState is 3.
    /// </summary>
    public UnityEngine.GameObject go_Shiled;

    /// <summary>
    /// 直接替我执行指令
    /// </summary>
    public BanWeapon referWeapon;

    /// <summary>
    /// Badge for stars beyond the visible row, such as "+2" on a six-star weapon.
    /// </summary>
    public CCNumericSprite number_Add;

    /// <summary>
    /// 显示owner之类的东西
    /// </summary>
    public SpriteText text_Info;

    /// <summary>
    /// 等级图标背景
    /// </summary>
    public UnityEngine.GameObject go_LevelBG;
    /// <summary>
    /// 武器的主人图画
    /// </summary>
    public CSReuseablePicture sprite_RoleHead;

    /// <summary>
    /// 武器的属性图
    /// </summary>
    public PackedSprite sprite_Property;

    //材料数量不足，用红色提醒。颜色是 pink
    public Color color_MaterialNotEnough;
    //材料强化武器需要多少个的图片  显示颜色 黄
    public Color color_MaterialCount;

    /// <summary>
    /// 用于武器采集界面，当读武器图片出现异常，读去冥次记录之前读取的武器编号
    /// </summary>
    [HideInInspector]
    public int tempWeaponID = -1;



    //生成武器图标
    public void Read(BanWeapon banWeapon, bool showExp, bool selected, int info, bool mainIcon, int role, bool showProperty, bool single = false){
        // Cleared because this path reads a live weapon, not a bare ID.
        tempWeaponID = -1;
        if (BanTools.IsMaterial(banWeapon.weaponID)) {
            ReadMaterial(banWeapon, showExp, selected, info, mainIcon, role, showProperty, single);
        }
        else {

            // ReadBase hides go_CurSelect; the flagState switch below sets the final select and
            // shield state.
            ReadBase(banWeapon, mainIcon);
            
            if (showExp){
                // Exp is written before InfoAndStar runs, so info codes 2, 3 and 5 replace this
                // text.
                SetExp(showExp, BanWeaponUpgrade.Instance.CalculateWeaponEatExp(banWeapon));
            }else{
                SetExp(false);
            }

            InfoAndStar(banWeapon.star, info);

            // Only main list icons register themselves on the weapon, so preview icons never
            // replace the back link that LaterStartWeapon follows to destroy cells.
            if (mainIcon)
                banWeapon.banWeaponIcon = this;



            if (sprite_RoleHead != null){
                if (BanTools.HasOwner(role)){
                    sprite_RoleHead.gameObject.SetActive(true) ;
                    // The role index selects the NinjaList entry whose Suffix names the head
                    // animation.
                    sprite_RoleHead.DoAnim(PublicHolder.Instance.GlobalData.NinjaList[role].Suffix, false) ;
                }else{
                    sprite_RoleHead.gameObject.SetActive(false);
                }
            }

            if (sprite_Property != null){
                if (showProperty){
                    // A negative protertyIndex means no property badge, even when showProperty is
                    // true.
                    if (banWeapon.protertyIndex >= 0) {
                        sprite_Property.gameObject.SetActive(true);
                        sprite_Property.defaultAnim = banWeapon.protertyIndex;
                        sprite_Property.PlayAnim(banWeapon.protertyIndex);
                    } else {
                        sprite_Property.gameObject.SetActive(false);
                    }
                    
                }else{
                    sprite_Property.gameObject.SetActive(false);
                }
            }

            // flagState 1 and 2 both show the select frame, 3 shows the shield and 0 hides both;
            // any other value leaves both overlays as they were.
            switch (banWeapon.flagState){
                case 0:
                    ShowCurSelectAndShield(false, false);
                    break;
                case 1:
                    ShowCurSelectAndShield(true, false);
                    break;
                case 2:
                    ShowCurSelectAndShield(true, false);
                    break;
                case 3:
                    ShowCurSelectAndShield(false, true);
                    break;
            }
        }
    }

    /// <summary>
    /// 读和它相关的图片资料
    /// </summary>
    /// <param name="weaponID"></param>
    public void Read(int weaponID, int info = 0){//info 是否红色显示
        tempWeaponID = weaponID;
        // referWeapon is dropped without clearing the old weapon's banWeaponIcon, so a later
        // mainIcon read will not unlink that weapon.
        referWeapon = null;

        MobileClient.Weapon weapon = BanDataManager.Instance.GetWeapon(weaponID);
        MobileClient.Item item = BanDataManager.Instance.GetItem(weaponID);

        // Scale and rotation are not set here, so the picture keeps the transform of whichever
        // read last used this icon.
        texture_Weapon.Load(item.PictrueID);
        InfoAndStar(weapon.Star, info);

        // Level, select frame, head and property belong to an owned instance, so a table-only read
        // hides them; go_Shiled and text_Exp stay as they were unless the info code changes
        // text_Exp.
        go_CurSelect.SetActive(false);
        go_LevelBG.SetActive(false);
        text_Level.gameObject.SetActive(false);
        if (sprite_RoleHead != null) {
            sprite_RoleHead.gameObject.SetActive(false);
        }

        if (sprite_Property != null) {
            sprite_Property.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 根据合成重新武器材料个数的时候
    /// 用来处理问号的问题
    /// </summary>
    private void InfoAndStar(int star, int info) {//info表述武器的信息并且动态表现
        // Info codes: 0 shows plain stars. 1 shows no stars and puts string 2 on text_Info in the
        // not-enough colour. 2 and 3 show stars plus red string 3 or 2 on text_Exp. 4 shows no
        // stars, hides text_Exp and leaves text_Info alone. 5 shows stars plus green string 16.
        // Any other code changes nothing, not even the stars.
        if (info == 0) {
            SetStar(star);
            text_Info.gameObject.SetActive(false);
        }
        else if (info == 1) {
            SetStar(0);
            text_Info.gameObject.SetActive(true);
            text_Info.FontColor = color_MaterialNotEnough;
            text_Info.Text = BanStringController.Instance.GetString(2);
        }
        else if (info == 2) {
            SetStar(star);
            text_Info.gameObject.SetActive(false);
            text_Exp.gameObject.SetActive(true);
            text_Exp.FontColor = Color.red;
            text_Exp.Text = BanStringController.Instance.GetString(3);
        }
        else if (info == 3) {
            SetStar(star);
            text_Info.gameObject.SetActive(false);
            text_Exp.gameObject.SetActive(true);
            text_Exp.FontColor = Color.red;
            text_Exp.Text = BanStringController.Instance.GetString(2);
        }
        else if (info == 4) {
            SetStar(0);
            text_Exp.gameObject.SetActive(false);
        }
        else if (info == 5) {
            SetStar(star);
            text_Info.gameObject.SetActive(false);

            text_Exp.gameObject.SetActive(true);
            text_Exp.FontColor = Color.green;
            text_Exp.Text = BanStringController.Instance.GetString(16);
        }
    }

    /// <summary>
    /// The selected flag only survives when flagState is outside 0 to 3, because the switch at the
    /// end overwrites go_CurSelect.
    /// </summary>
    private void ReadMaterial(BanWeapon banWeapon, bool showExp, bool selected, int info, bool mainIcon, int role, bool showProperty, bool single){
        text_Level.gameObject.SetActive(false);
        go_LevelBG.SetActive(false);

        texture_Weapon.Load(banWeapon.weaponPictureID + "");
        texture_Weapon.transform.localScale = new Vector3(f_Material_Scale_X, 1f, f_Material_Scale_Z);
        texture_Weapon.transform.localEulerAngles = new Vector3(f_Material_Rotate_X, -90, f_Material_Rotate_X);


        if (go_CurSelect != null)
            go_CurSelect.SetActive(selected);

        // Unlinks the weapon this icon showed before, so that weapon stops pointing at a cell that
        // now draws something else.
        if (mainIcon && referWeapon != null)
            referWeapon.banWeaponIcon = null;

        referWeapon = banWeapon;
        if (showExp) {
            SetExp(showExp, BanWeaponUpgrade.Instance.CalculateWeaponEatExp(banWeapon));
        }
        else {
            SetExp(false);
        }

        // Passing star 0 hides the whole star row for materials, whatever the info code.
        InfoAndStar(0, info);
        // Unless single is set, the text_Info written by InfoAndStar is replaced here, so for
        // materials the info code mainly affects the stars and text_Exp.
        if (single) {
            text_Info.gameObject.SetActive(false);
        }
        else {
            text_Info.gameObject.SetActive(true);
            // Here owner holds the material count: with 3 the label reads "x3" in
            // color_MaterialCount, and with 0 it reads "x0" in color_MaterialNotEnough.
            if (banWeapon.owner <= 0) {
                text_Info.FontColor = color_MaterialNotEnough;
            }
            else {
                text_Info.FontColor = color_MaterialCount;
            }

            text_Info.Text = "x" + banWeapon.owner;
        }

        

        if (mainIcon) {
            banWeapon.banWeaponIcon = this;
        }

        if (sprite_RoleHead != null) {
            sprite_RoleHead.gameObject.SetActive(false);
        }

        if (sprite_Property != null) {
            if (showProperty) {
                if (banWeapon.protertyIndex >= 0) {
                    sprite_Property.gameObject.SetActive(true);
                    sprite_Property.defaultAnim = banWeapon.protertyIndex;
                    sprite_Property.PlayAnim(banWeapon.protertyIndex);
                } else {
                    sprite_Property.gameObject.SetActive(false);
                }

                
            } else {
                sprite_Property.gameObject.SetActive(false);
            }
        }

        switch (banWeapon.flagState) {
            case 0:
                ShowCurSelectAndShield(false, false);
                break;
            case 1:
                ShowCurSelectAndShield(true, false);
                break;
            case 2:
                ShowCurSelectAndShield(true, false);
                break;
            case 3:
                ShowCurSelectAndShield(false, true);
                break;
        }
    }

    /// <summary>
    /// Shared by live weapon reads. It shows "Lv." plus curLevel (level 12 gives "Lv.12"), loads
    /// the picture with the weapon scale and tilt, and rebinds referWeapon.
    /// </summary>
    private void ReadBase(BanWeapon banWeapon, bool mainIcon = false) {
        text_Level.gameObject.SetActive(true);
        text_Level.Text = "Lv." + banWeapon.curLevel;
        go_LevelBG.SetActive(true);

        texture_Weapon.Load(banWeapon.weaponPictureID + "");
        texture_Weapon.transform.localScale = new Vector3(f_Weapon_Scale_X, 1f, f_Weapon_Scale_Z);
        texture_Weapon.transform.localEulerAngles = new Vector3(f_Weapon_Rotate_X, -90, f_Material_Rotate_X);
        if (go_CurSelect != null)
            go_CurSelect.SetActive(false);

        if (mainIcon && referWeapon != null)
            referWeapon.banWeaponIcon = null;

        referWeapon = banWeapon;
    }

    /// <param name="count">1-7,7表示红色六星</param>
    private void SetStar(int count) {
        // Maps the star count to lit sprites and a badge. 1 to 4 light that many stars; 5 and 6
        // light 4 with "+1" and "+2"; 7 lights 5 with no badge; 8 and 9 light 5 with "+1" and
        // "+2". Zero or a negative count lights none.
        int actualCount = count;
        if (count <= 4) {
            number_Add.gameObject.SetActive(false);
        }
        else if (count <= 6) {
            number_Add.gameObject.SetActive(true);
            number_Add.Text = "+" + (count - 4);
            actualCount = 4;
        }
        else if (count == 7) {
            number_Add.gameObject.SetActive(false);
            actualCount = 5;
        }
        else if (count <= 9) {

            number_Add.gameObject.SetActive(true);
            number_Add.Text = "+" + (count - 7);
            actualCount = 5;
        }
        else {
            // Above 9 the badge keeps its previous state and actualCount stays equal to count, so
            // every star sprite below index count is lit.
            Debug.Log("can not come here");
        }


        // Only the renderer is toggled; each star's GameObject stays active.
        for (int i = 0; i < spriteStars.Length; i++) {
            if (i < actualCount) {
                spriteStars[i].renderer.enabled = true;
            }
            else {
                spriteStars[i].renderer.enabled = false;
            }
        }
    }
    private void SetExp(bool showExp, int exp = 0) {
        if (text_Exp != null) {
            if (showExp) {
                text_Exp.gameObject.SetActive(true);
                // The suffix comes from string 1, so 120 exp shows as "120" followed by that
                // string.
                text_Exp.Text = exp + BanStringController.Instance.GetString(1);
            }
            else {
                text_Exp.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Null overlays are skipped silently, so a prefab may lack the shield or the select frame.
    /// </summary>
    public void ShowCurSelectAndShield(bool _isCurSelect, bool _isShield){
        if (go_CurSelect != null)
            go_CurSelect.SetActive(_isCurSelect);
        if (go_Shiled != null)
            go_Shiled.SetActive(_isShield);
    }
}
