/*
 * Fills one pay entry's count and money labels with the given strings.
 */
using UnityEngine;

public class CSMessagePayUnit : MonoBehaviour {
	
	public SpriteText STNum;
	
	public SpriteText STMoney;
	
	public void ShowMessagePayUnit(string _num, string _money)
	{
		STNum.Text = _num;
		STMoney.Text = _money;
	}
}
