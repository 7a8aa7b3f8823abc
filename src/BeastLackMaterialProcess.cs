/*
 * Fills a material-shortage panel for one dragon. UpdateData looks up the dragon's usage record in
 * the DragonUsedTable by its current level. It then shows the owned and required amounts of meat
 * and milk, or of feather in the Phenix case. Each amount is white when there is enough and red
 * when short, and one of two mark icons per row is switched on to match. The panel destroys itself
 * when closed or disabled, and its lottery button hands off to the shared button manager.
 */
using UnityEngine;

public class BeastLackMaterialProcess : MonoBehaviour 
{
	/// <summary>
	/// Rows for meat (item1), milk (item2) and feather (item3); UpdateData shows either the first
	/// two or only the third.
	/// </summary>
	public GameObject item1;
	public GameObject item2;
	public GameObject item3;
	
	/// <summary>
	/// Per row, curNum shows the owned amount and fixedNum the required amount with a leading
	/// slash, e.g. "30" and "/50".
	/// </summary>
	public SpriteText curNum1;
	public SpriteText fixedNum1;
	public SpriteText curNum2;
	public SpriteText fixedNum2;
	public SpriteText curNum3;
	public SpriteText fixedNum3;
	
	/// <summary>
	/// Per row, icon _1 is active only when the owned amount is below the requirement and icon _2
	/// otherwise, so exactly one of each pair shows.
	/// </summary>
	public GameObject itemMarkIcon1_1;
	public GameObject itemMarkIcon1_2;
	public GameObject itemMarkIcon2_1;
	public GameObject itemMarkIcon2_2;
	public GameObject itemMarkIcon3_1;
	public GameObject itemMarkIcon3_2;
	
	/// <summary>
	/// nPos is shifted by one before the cast to DragonName. Each case reads a fixed DragonList
	/// slot (1 to 5) and the table column with the matching suffix, such as Gigot_1 or Milk_5. A
	/// value that hits no case changes nothing on screen.
	/// </summary>
	public void UpdateData(int nPos)
	{
		//nPos start from 0;
		
		MobileClient.TableManager tableMgr = MobileClient.SystemEnv.GetInstance().GetManager<MobileClient.TableManager>();
        if (tableMgr == null)
        {
            PublicHolder.Instance.GlobalData.Logger("tableMgr == null" , true);
        }

        MobileClient.DragonUsedTable usedtable = tableMgr.GetTable<MobileClient.DragonUsedTable>();
        if (usedtable == null)
        {
            PublicHolder.Instance.GlobalData.Logger("DragonUsedTable == null" , true);
        }
		
		DragonName curDragon = (DragonName)(nPos+1);
		
		switch(curDragon)
		{
		case DragonName.BlackDragon:
			// The usage record is keyed by the dragon's current level. When no row exists for that
			// level, the method logs and returns, leaving every row as the last call left it.
			MobileClient.DragonUsed useItemBlack = usedtable.GetRecordByKey(PublicHolder.Instance.GlobalData.DragonList[1].Level);
        	if(useItemBlack == null)
        	{
            	PublicHolder.Instance.GlobalData.Logger("useitem == null", true);
             	return;
        	}
			
			item1.SetActive(true);
			item2.SetActive(true);
			item3.SetActive(false);
			
			// Owned equal to required counts as enough. With 50 meat and Gigot_1 = 50, the number
			// is white and icon 1_2 shows; 30 meat gives a red "30" over "/50" and icon 1_1.
			int meatAmount = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Meat);
			curNum1.Text = string.Format("{0}", meatAmount);
			fixedNum1.Text = string.Format("/{0}", useItemBlack.Gigot_1); 
			if(meatAmount >= useItemBlack.Gigot_1)
			{
				curNum1.FontColor = Color.white;
			}
			else
			{
				curNum1.FontColor = Color.red;
			}
			
			// The flag is reassigned for the milk row below, so afterwards it holds the milk
			// result.
			bool isBeastLackMeat = meatAmount <  useItemBlack.Gigot_1;
			itemMarkIcon1_1.SetActive(isBeastLackMeat);
			itemMarkIcon1_2.SetActive(!isBeastLackMeat);
			
			
			int milk = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Milk);
			curNum2.Text = string.Format("{0}", milk);
			fixedNum2.Text = string.Format("/{0}", useItemBlack.Milk_1); 			
			if(milk >= useItemBlack.Milk_1)
			{
				curNum2.FontColor = Color.white;
			}
			else
			{
				curNum2.FontColor = Color.red;
			}
			
			isBeastLackMeat = milk <  useItemBlack.Milk_1;
			itemMarkIcon2_1.SetActive(isBeastLackMeat);
			itemMarkIcon2_2.SetActive(!isBeastLackMeat);
			
			break;
			
		case DragonName.GreenDragon:
			// Same flow as the previous case, reading DragonList[2] and the _2 columns.
			MobileClient.DragonUsed useItemGreen = usedtable.GetRecordByKey(PublicHolder.Instance.GlobalData.DragonList[2].Level);
        	if(useItemGreen == null)
        	{
            	PublicHolder.Instance.GlobalData.Logger("useitem == null", true);
             	return;
        	}
			
			item1.SetActive(true);
			item2.SetActive(true);
			item3.SetActive(false);	
			
			int meatAmount2 = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Meat);
			curNum1.Text = string.Format("{0}", meatAmount2);
			fixedNum1.Text = string.Format("/{0}", useItemGreen.Gigot_2); 
			if(meatAmount2 >= useItemGreen.Gigot_2)
			{
				curNum1.FontColor = Color.white;
			}
			else
			{
				curNum1.FontColor = Color.red;
			}
			
			bool isBeastLackMeat2 = meatAmount2 <  useItemGreen.Gigot_2;
			itemMarkIcon1_1.SetActive(isBeastLackMeat2);
			itemMarkIcon1_2.SetActive(!isBeastLackMeat2);
			
			int milk2 = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Milk);
			curNum2.Text = string.Format("{0}", milk2);
			fixedNum2.Text = string.Format("/{0}", useItemGreen.Milk_2); 			
			if(milk2 >= useItemGreen.Milk_2)
			{
				curNum2.FontColor = Color.white;
			}
			else
			{
				curNum2.FontColor = Color.red;
			}
		
			isBeastLackMeat2 = milk2 <  useItemGreen.Milk_2;
			itemMarkIcon2_1.SetActive(isBeastLackMeat2);
			itemMarkIcon2_2.SetActive(!isBeastLackMeat2);
			
			break;
		
		case DragonName.CuteDragon:
			// Same flow again, with DragonList[3] and the _3 columns.
			MobileClient.DragonUsed useItemCute = usedtable.GetRecordByKey(PublicHolder.Instance.GlobalData.DragonList[3].Level);
        	if(useItemCute == null)
        	{
            	PublicHolder.Instance.GlobalData.Logger("useitem == null", true);
             	return;
        	}
			
			item1.SetActive(true);
			item2.SetActive(true);
			item3.SetActive(false);	
			
			int meatAmount3 = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Meat);
			curNum1.Text = string.Format("{0}", meatAmount3);
			fixedNum1.Text = string.Format("/{0}", useItemCute.Gigot_3); 
			if(meatAmount3 >= useItemCute.Gigot_3)
			{
				curNum1.FontColor = Color.white;
			}
			else
			{
				curNum1.FontColor = Color.red;
			}
			
			bool isBeastLackMeat3 = meatAmount3 <  useItemCute.Gigot_3;
			itemMarkIcon1_1.SetActive(isBeastLackMeat3);
			itemMarkIcon1_2.SetActive(!isBeastLackMeat3);
			
			int milk3 = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Milk);
			curNum2.Text = string.Format("{0}", milk3);
			fixedNum2.Text = string.Format("/{0}", useItemCute.Milk_3); 			
			if(milk3 >= useItemCute.Milk_3)
			{
				curNum2.FontColor = Color.white;
			}
			else
			{
				curNum2.FontColor = Color.red;
			}
		
			isBeastLackMeat3 = milk3 <  useItemCute.Milk_3;
			itemMarkIcon2_1.SetActive(isBeastLackMeat3);
			itemMarkIcon2_2.SetActive(!isBeastLackMeat3);
			
			break;
			
		// Only feather is checked here, so the meat and milk rows are hidden and row 3 is filled
		// from Feather_4.
		case DragonName.Phenix:
			MobileClient.DragonUsed useItemPhenix = usedtable.GetRecordByKey(PublicHolder.Instance.GlobalData.DragonList[4].Level);
        	if(useItemPhenix == null)
        	{
            	PublicHolder.Instance.GlobalData.Logger("useitem == null", true);
             	return;
        	}
			
			item1.SetActive(false);
			item2.SetActive(false);
			item3.SetActive(true);	
			
			int featherAmount = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Feather);
			curNum3.Text = string.Format("{0}", featherAmount);
			fixedNum3.Text = string.Format("/{0}", useItemPhenix.Feather_4); 
			if(featherAmount >= useItemPhenix.Feather_4)
			{
				curNum3.FontColor = Color.white;
			}
			else
			{
				curNum3.FontColor = Color.red;
			}
			
			bool isBeastLackFeather = featherAmount <  useItemPhenix.Feather_4;
			itemMarkIcon3_1.SetActive(isBeastLackFeather);
			itemMarkIcon3_2.SetActive(!isBeastLackFeather);
			
			break;
			
		case DragonName.Satan:
			// Meat and milk again, from DragonList[5] and the _5 columns.
			MobileClient.DragonUsed useItemSatan = usedtable.GetRecordByKey(PublicHolder.Instance.GlobalData.DragonList[5].Level);
        	if(useItemSatan == null)
        	{
            	PublicHolder.Instance.GlobalData.Logger("useitem == null", true);
             	return;
        	}
			
			item1.SetActive(true);
			item2.SetActive(true);
			item3.SetActive(false);	
			
			int meatAmount5 = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Meat);
			curNum1.Text = string.Format("{0}", meatAmount5);
			fixedNum1.Text = string.Format("/{0}", useItemSatan.Gigot_5); 
			if(meatAmount5 >= useItemSatan.Gigot_5)
			{
				curNum1.FontColor = Color.white;
			}
			else
			{
				curNum1.FontColor = Color.red;
			}
			
			bool isBeastLackMeat5 = meatAmount5 <  useItemSatan.Gigot_5;
			itemMarkIcon1_1.SetActive(isBeastLackMeat5);
			itemMarkIcon1_2.SetActive(!isBeastLackMeat5);
			
			int milk5 = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Milk);
			curNum2.Text = string.Format("{0}", milk5);
			fixedNum2.Text = string.Format("/{0}", useItemSatan.Milk_5); 			
			if(milk5 >= useItemSatan.Milk_5)
			{
				curNum2.FontColor = Color.white;
			}
			else
			{
				curNum2.FontColor = Color.red;
			}
		
			isBeastLackMeat5 = milk5 <  useItemSatan.Milk_5;
			itemMarkIcon2_1.SetActive(isBeastLackMeat5);
			itemMarkIcon2_2.SetActive(!isBeastLackMeat5);
			
			break;
		}//end switch
	}
	
	/// <summary>
	/// Destroys the whole panel object, so a later UpdateData needs a fresh instance.
	/// </summary>
	void OnClickShutdown()
	{
		Destroy(gameObject);
	}
	
	void OnGotoLotteryClick()
	{
		// Taps are ignored while the shared button manager is locked. This tap locks it for half a
		// second before opening the lottery interface, so repeated taps in that window do nothing.
		if(CSBtnManager.singleBtnManager.isBtnNotWork)
			return;
		
		CSBtnManager.singleBtnManager.DisableBtn(0.5f);
		CSBtnManager.singleBtnManager.showLotteryInterface(false);
	}
	
	void OnDisable()
	{
		// Any deactivation, including a parent's, destroys the panel, so it is never kept for
		// reuse.
		Destroy(gameObject);
	}
}
