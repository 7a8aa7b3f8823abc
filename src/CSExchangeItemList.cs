/*
 * Fills one exchange-list entry from an item. It loads the picture, the name, the fish price and
 * the description from the FishConversion table. For weapons (type 6), it reads the star count
 * from the Weapon table and turns it into stars shown plus a "+N" level.
 */
using UnityEngine;
using MobileClient;

public class CSExchangeItemList : MonoBehaviour {
	public SpriteText itemDescription;
	public CCNumericSprite exchangePirce,WeaponPlus;
	public CSReuseablePicture ItemPic,ItemName;
	FishConversion weaponItem;
	Weapon weaponTableItem;
	
	public Transform[] TrPSStars;
	
	int WeaponRank,WeaponLv;				//武器星级	
	
	void Start () {
	}
	
	void Update () {
	}
	
	public void SetExchangeItemTextures(MobileClient.Item _item){
		TableManager tm = SystemEnv.GetInstance().GetManager<TableManager>();
						
        FishConversionTable fishConversionTable = tm.GetTable<FishConversionTable>();
        WeaponTable WeaponTable = tm.GetTable<WeaponTable>();
		
		ItemPic.DoAnim(_item.PictrueID);
		
		ItemName.DoAnim(_item.NamePictrue);
		
		weaponItem = fishConversionTable.GetRecordByKey(_item.ItemID);
		exchangePirce.Text = ((int)weaponItem.NeedFish).ToString();
		itemDescription.Text = weaponItem.Description;
		
		// 先计算下武器升级的信息
		
		if(_item.Type == 6){	// 如果是武器
			weaponTableItem = WeaponTable.GetRecordByKey(_item.ItemID);
			WeaponRank = weaponTableItem.Star;
			
			// Stars 5–9 are shown as 4 or 5 stars with a plus level. For example, Star 8 becomes 5
			// stars and "+1", and Star 7 becomes 5 stars with the plus hidden. Values below 5 keep
			// their star count.
			switch (WeaponRank){
				case 5:
					WeaponRank = 4;
					WeaponLv = 1;
					break;
				case 6:
					WeaponRank = 4;
					WeaponLv = 2;
					break;
				case 7:
					WeaponRank = 5;
					WeaponLv = 0;
					break;
				case 8:
					WeaponRank = 5;
					WeaponLv = 1;
					break;
				case 9:
					WeaponRank = 5;
					WeaponLv = 2;
					break;
				default:
					break;
			}
					
			if(WeaponLv > 0){		// 如果 还有加
				if(WeaponPlus != null){
					WeaponPlus.transform.localScale = new Vector3(1,1,1);
					WeaponPlus.Text = "+"+WeaponLv;
				}
			} else{
				if(WeaponPlus != null){	
					WeaponPlus.transform.localScale = new Vector3(0,0,0);
				}
			}
			
			// Five star slots; the first WeaponRank are scaled to full size and the rest to zero.
			// Null slots are skipped.
			for(int i=0;i<=4;i++){
				if(TrPSStars[i] != null){
					if(i<WeaponRank){
						TrPSStars[i].localScale = new Vector3(1,1,1);
					} else{
						TrPSStars[i].localScale = new Vector3(0,0,0);
					}
				}
			}
		}
		
		transform.localScale = new Vector3(1,1,1);
	}
}
