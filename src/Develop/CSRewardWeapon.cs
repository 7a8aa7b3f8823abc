/*
 * Shows one weapon reward: it picks the picture frame by id, writes "Lv." plus the level, and
 * lights a number of star objects derived from the weapon's Star value.
 */
using UnityEngine;
using MobileClient;

public class CSRewardWeapon : MonoBehaviour
{

    public SpriteText STWeaponLv;
    public Transform[] TrStars;
    public CSReuseablePicture PSWeapon;

    public void ShowWeapon(int _idx, int _level)
    {
        PSWeapon.DoAnim(_idx);
        STWeaponLv.Text = "Lv." + _level;
        int star = 1;
        Weapon wp = BanDataManager.Instance.GetWeapon(_idx);
        if (wp != null)
        {
            star = wp.Star;
        }
        // A missing weapon counts as 1 star. A Star of 7 or more shows 5 and a Star of 5 or 6
        // shows 4, then the result is clamped to 1..5; for example, Star 6 lights the first four
        // TrStars.
        if (star >= 7)
        {
            star = 5;
        }
        else if (star >= 5)
        {
            star = 4;
        }
        star = Mathf.Clamp(star, 1, 5);
        for (int i = 0; i < TrStars.Length; i++)
        {
            TrStars[i].gameObject.SetActive(i < star);
        }
    }
}
