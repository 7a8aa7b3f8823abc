/*
 * Shows a PvP title by playing one of the sprite's texture animations, then recalculates the
 * sprite's size after a short delay; ShowStar shows up to three star transforms centred in a row.
 */
using UnityEngine;

public class CSPvPTitleControl : MonoBehaviour {

	public PackedSprite	PSTitle;
	public Transform[] TrStars;

	public void ShowTitle(int iTitle, bool isPlayAnim = false, Transform TrAnim = null)
	{
		// Indexes past the end are clamped to the last animation; for example, with 4 animations,
		// iTitle 7 plays index 3.
		if (iTitle >= PSTitle.textureAnimations.Length) {
			PSTitle.DoAnim (PSTitle.textureAnimations.Length - 1);
		}
		else  {
			PSTitle.DoAnim (iTitle);
		}

		Invoke ("RecalculateSize", 0.1f);
	}

	void RecalculateSize()
	{
		transform.GetComponent<PackedSprite> ().CalcSize ();
	}

	void ShowStar(int iStar)
	{
		for (int i = 0; i < TrStars.Length; i++) 
		{
			if(i < iStar)
			{
				TrStars[i].localScale = Vector3.one;
			}
			else
			{
				TrStars[i].localScale = Vector3.zero;
			}
			
			if (iStar == 1) 
			{
				TrStars[i].localPosition = new Vector3(0, TrStars[i].localPosition.y, TrStars[i].localPosition.z);
			}
			else if (iStar == 2) 
			{
				// Stars are spaced 12 units apart around zero: 2 stars sit at -6 and 6, and 3
				// stars sit at -12, 0 and 12.
				TrStars[i].localPosition = new Vector3((i - 1) * 12 + 6, TrStars[i].localPosition.y, TrStars[i].localPosition.z);
			}
			else if (iStar == 3) 
			{
				TrStars[i].localPosition = new Vector3((i - 1) * 12, TrStars[i].localPosition.y, TrStars[i].localPosition.z);
			}
		}
	}
}
