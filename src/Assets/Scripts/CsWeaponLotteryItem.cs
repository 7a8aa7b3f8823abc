/*
 * Fills one result cell: showWeaponItemDetail shows a weapon with name, picture, level and up to
 * five stars, and showHammerItemDetail shows an item with picture and count; each plays the
 * animation of its transform.
 */
using UnityEngine;
using MobileClient;

public class CSWeaponLotteryItem : MonoBehaviour {

    public Transform[] Stars;                       // 星级的表示

    public CSReuseablePicture ItemName;             // 道具名字

    public BanResourceTexture ItemPic;              // 道具的图片

    public SpriteText ItemLv;                       // 道具的等级
    public Transform TrWeapon;

    //hammer
    public Transform TrHammer;
    public Transform Weapon;
    public Transform Hammer;

    public float ratio;

    //hammer
    public CSReuseablePicture HammerName;           // 道具名字
    public CSReuseablePicture HammerPic;
    public CCNumericSprite HammerCount;                // 道具数量
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void showWeaponItemDetail(string _itemId, string _itemName, int _itemLv, int _itemStar,int _showmode, int _weaponLv)
    {
        // Show mode 1 scales the cell by ratio; other modes keep its scale.
        if (_showmode == 1)
        {
            TrWeapon.localScale = new Vector3(ratio, ratio, ratio);
        }

        
        Weapon.localScale = new Vector3(0.65f, 0.65f, 1);
        Weapon.animation.Play();
        ItemName.DoAnim(_itemName);
        // _itemName must be numeric, since int.Parse throws otherwise; values above 201 load the
        // picture and the rest hide it.
        if (int.Parse(_itemName) > 201)
        {
            ItemPic.Load(_itemId);
        }
        else
        {
            ItemPic.gameObject.SetActive(false);
        }
        ItemLv.Text = "Lv"+_weaponLv.ToString();
        
        Debug.Log(_itemName);
        // Stars use indices 0 to 4: a star level of 3 shows stars 0 to 2 and hides 3 and 4.
        for (int i = 0; i <= 4; i++)
        {
            if (i < _itemStar)
            {
                Stars[i].localScale = new Vector3(1, 1, 1);
            }
            else
            {
                Stars[i].localScale = new Vector3(0, 0, 0);
            }
        }
        
    }

    public void showHammerItemDetail(string _itemId, string _itemName, int _itemCount, int _showmode)
    {
        if (_showmode == 1)
        {
            TrHammer.localScale = new Vector3(ratio, ratio, ratio);
        }
         
        
        Hammer.localScale = new Vector3(1, 1, 1);
        Hammer.animation.Play();
        // Here the same test decides whether the name picture is shown.
        if (int.Parse(_itemName) > 201)
        {
            HammerName.DoAnim(_itemName);
        }
        else
        {
            HammerName.gameObject.SetActive(false);

        }
        HammerPic.DoAnim(_itemId);
        HammerCount.Text = "X" + _itemCount;


    }
}
