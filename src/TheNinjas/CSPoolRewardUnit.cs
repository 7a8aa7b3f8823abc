/*
 * Fills one reward row: fame, raised by 20% and truncated at title ShangRen or above, an optional
 * coin amount, and a pool logo.
 */
using UnityEngine;

public class CSPoolRewardUnit : MonoBehaviour 
{
	public Transform TrFame;
	public Transform TrCoin;
	
	public SpriteText STFame;
	public SpriteText STCoin;
	
	public Transform TrLogo;
	public CSReuseablePicture PoolLogo;

	public void ShowPoolRewardUnit(int _fame, int _coin, int _index, int _currentPool)
	{
		if(PublicHolder.Instance.GlobalData.Title.Title >= TitleName.ShangRen)
		{
			_fame = (int)(_fame * 1.2f);
		}
		
		if(_coin > 0)
		{
			STFame.Text = "+" + _fame.ToString();
			STCoin.Text = "+" + _coin.ToString();
		}
		else
		{
			TrCoin.localScale = Vector3.zero;
			STFame.Text = "+" + _fame.ToString();
			TrFame.localPosition = new Vector3(-10, 0, -1);
		}
		
		// The logo frame is _currentPool minus _index. For example, pool 3 at row 1 shows frame 2,
		// and rows past the pool show no logo.
		_currentPool -= _index;
		if(_currentPool >= 0)
		{
			TrLogo.gameObject.SetActive(true);
			PoolLogo.DoAnim(_currentPool);
		}
	}
}
