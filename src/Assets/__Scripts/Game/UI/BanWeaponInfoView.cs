/*
 * Shows a detail popup for one weapon, owned or not, with its description, icon, star badge, name
 * picture and full evolution chain. While the popup exists, Start puts its own camera in UI camera
 * slot 0 and the static _Instance marks it active. OnDestroy restores the ray camera and clears
 * _Instance. Any left click destroys it through BanUIController.
 */
using UnityEngine;
using System.Collections.Generic;


public class BanWeaponInfoView : MonoBehaviour {

    public SpriteText text_Info;
    public SpriteText text_OwnOrNot;
    public SpriteText text_HowToGet;

    public SpriteText text_Evolute_Path;

    public Camera uiCamera;

    public BanWeaponIcon weaponIcon;


    /// <summary>
    /// 显示的星星额外个数
    /// </summary>
    public CCNumericSprite number_Add;

    public BanResourceTexture texture_WeaponName;

    public static BanWeaponInfoView _Instance = null;
    public static bool InUse() {
        return _Instance != null;
    }

    void Start() {
        _Instance = this;
        UIManager.instance.ReplaceCamera(0, uiCamera);
    }

    // Update is called once per frame
    void Update() {
        // The view closes on the frame of the press, with no check on where the click lands.
        if (Input.GetMouseButtonDown(0)) {
            BanUIController.Instance.DestroyWeaponInfoView();
        }
    }

    void OnDestroy() {
        _Instance = null;
        UIManager.instance.ReplaceCamera(0, UIManager.instance.rayCamera);
    }

    /// <summary>
    /// 没有的武器的时候
    /// </summary>
    /// <param name="weaponID"></param>
    public void Read(int weaponID) {
        text_Info.Text = BanDataManager.Instance.GetItem(weaponID).Description;
        // Info 0 shows the plain star row with no warning text.
        weaponIcon.Read(weaponID, 0);
        ReadAdd(weaponID);

        text_OwnOrNot.Text = BanStringController.Instance.GetString(12);
        text_HowToGet.Text = BanStringController.Instance.GetString(11);

        text_Evolute_Path.Text += GetWeaponEvolutePath(weaponID);

        var item = BanDataManager.Instance.GetItem(weaponID);
        texture_WeaponName.Load(item.NamePictrue);
    }

    /// <summary>
    /// 拥有的武器的时候
    /// </summary>
    /// <param name="weapon"></param>
    public void Read(BanWeapon weapon) {
        text_Info.Text = weapon.weaponInfo;
        // selected is true but mainIcon is false, so the popup icon does not take over the
        // weapon's banWeaponIcon link held by the list cell.
        weaponIcon.Read(weapon, false, true, 0, false, 0, false);
        ReadAdd(weapon.weaponID);

        text_OwnOrNot.Text = BanStringController.Instance.GetString(13);
        text_HowToGet.gameObject.SetActive(false);

        text_Evolute_Path.Text += GetWeaponEvolutePath(weapon.weaponID);

        texture_WeaponName.Load(weapon.namePictureID);
    }

  

    /// <summary>
    /// Drives only this view's +n badge from the table star count, with the same thresholds as
    /// BanWeaponIcon.SetStar: 6 stars gives "+2", 8 gives "+1", and 7 or anything up to 4 hides it.
    /// </summary>
    public void ReadAdd(int weaponID) {
        var star = BanDataManager.Instance.GetWeapon(weaponID).Star;

        if (star <= 4) {
            number_Add.gameObject.SetActive(false);
        }
        else if (star <= 6) {
            number_Add.gameObject.SetActive(true);
            number_Add.Text = "+" + (star - 4);
            star = 4;
        }
        else if (star == 7) {
            number_Add.gameObject.SetActive(false);
            star = 5;
        }
        else if (star <= 9) {

            number_Add.gameObject.SetActive(true);
            number_Add.Text = "+" + (star - 7);
            star = 5;
        }
        else {
            Debug.Log("can not come here");
        }
    }

    /// <summary>
    /// 获取该武器的进化路径
    /// </summary>
    /// <param name="weaponID"></param>
    /// <returns></returns>
    public string GetWeaponEvolutePath(int weaponID) {
        // Walks back through GetPrivousWeapon until it returns 0, prepending each ID, then forward
        // through TargetWeaponID until 0, appending each. Consecutive entries with the same item
        // name collapse into one, and the trailing "->" is cut off. Example: a chain A, B, C named
        // "Blade", "Blade", "Edge" gives "Blade->Edge".
        string info = string.Empty;
        var next = weaponID;

        var privous = weaponID;

        var allWeaponPath = new List<int>();
        allWeaponPath.Add(weaponID);
        while (true) {
            privous = BanDataManager.Instance.GetPrivousWeapon(privous);
            if (privous != 0)
                allWeaponPath.Insert(0, privous);
            else
                break;
        }

        while (true) {
            next = (int)BanDataManager.Instance.GetWeapon(next).TargetWeaponID;
            if (next != 0) {
                allWeaponPath.Add(next);
            }
            else {
                break;
            }
        }

        string info2 = string.Empty;

        string name = string.Empty;

        for (int i = 0; i < allWeaponPath.Count; i++) {
            int thisWeapon = allWeaponPath[i];
            var n = BanDataManager.Instance.GetItem(thisWeapon).Name;
            if (name != n) {
                info2 += BanDataManager.Instance.GetItem(thisWeapon).Name + "->";
            }
            name = n;
        }


        return info2.Substring(0, info2.Length - 2);
    }
}
