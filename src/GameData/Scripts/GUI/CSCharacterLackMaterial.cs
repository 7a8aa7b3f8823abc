/*
 * Lists the treasures needed to unlock a skin, showing each one's picture, name, owned amount and
 * required amount. The owned amount is black with hint frame 1 when enough is held, and red with
 * frame 0 when not. Buttons open the lottery or destroy the dialog, and being disabled destroys it
 * too.
 */
using UnityEngine;

public class CSCharacterLackMaterial : MonoBehaviour
{
	public CSReuseablePicture[] PSTreasures;
	public CSReuseablePicture[] PSTreasureName;
	public SpriteText[] STTreasureNum;
	public PackedSprite[] PSLackHint;
	public void ShowTreasure(int _skinIndex)
	{
		System.Collections.Generic.List<CSGlobalData.NinjaUnlockSkinTreasure> list=PublicHolder.Instance.GlobalData.ninjaHandler.GetUnlockSkinTreasue(_skinIndex);
		for (int i=0;i<(list.Count);i++) {
			PSTreasures[i].DoAnim(((int)list[i].Treasure).ToString());
			PSTreasureName[i].DoAnim(((int)list[i].Treasure).ToString());
			if(PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(list[i].Treasure)>=list[i].TreasureNum)
			{
				STTreasureNum[i].FontColor=Color.black;
				PSLackHint[i].DoAnim(1);
			}
			else
			{
				STTreasureNum[i].FontColor=Color.red;
				PSLackHint[i].DoAnim(0);
			}

			STTreasureNum[i].Text=PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(list[i].Treasure).ToString();
			// STTreasureNum holds the owned amount at index i and the "/required" text at i+2, so
			// it needs at least list.Count+2 entries. For example, two treasures use slots 0 to 3.
			STTreasureNum[i+2].Text="/"+list[i].TreasureNum.ToString();
		}
	}

	void ClickGotoLottery()
	{
		if(CSBtnManager.singleBtnManager.isBtnNotWork)
		{
			return;
		}
		CSBtnManager.singleBtnManager.DisableBtn(0.5f);
		CSBtnManager.singleBtnManager.showLotteryInterface(false);
	}
	void ClickCloseDialog()
	{
		Destroy(gameObject);
	}

	void OnDisable()
	{
		Destroy(this.gameObject);
	}
}
