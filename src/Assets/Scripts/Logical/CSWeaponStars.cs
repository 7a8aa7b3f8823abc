/*
 * Turns a weapon grade into a row of centred star icons plus an optional +1 or +2 suffix.
 */
using UnityEngine;
using DataFormat;
using GameProto;

public class CSWeaponStars : MonoBehaviour {
	public Transform[] TrWeaponStars;
	public CCNumericSprite STLevel;
	
	public void ShowWeaponStars(int _num)
	{
		
		// The grade is clamped to 1–9. Grades 1–4 show that many stars, 5 and 6 show four stars
		// with +1 or +2, 7 shows five stars, and 8 and 9 show five stars with +1 or +2.
		_num = Mathf.Clamp(_num, 1 , 9);
		int starNum = 1;
		string addStarNum = string.Empty;
		
		switch(_num)
		{
		case 1:
			starNum = 1;
			addStarNum = string.Empty;
			break;
		case 2:
			starNum = 2;
			addStarNum = string.Empty;
			break;
		case 3:
			starNum = 3;
			addStarNum = string.Empty;
			break;
		case 4:
			starNum = 4;
			addStarNum = string.Empty;
			break;
		case 5:
			starNum = 4;
			addStarNum = "+1";
			break;
		case 6:
			starNum = 4;
			addStarNum = "+2";
			break;
		case 7:
			starNum = 5;
			addStarNum = string.Empty;
			break;
		case 8:
			starNum = 5;
			addStarNum = "+1";
			break;
		case 9:
			starNum = 5;
			addStarNum = "+2";
			break;
		}

		if(STLevel != null)
		{
			STLevel.Text = addStarNum;
		}
		starNum = Mathf.Clamp(starNum, 1, 5);

		for(int i = 0; i < TrWeaponStars.Length; i++)
		{
			if(i >= starNum)
			{
				TrWeaponStars[i].localScale = Vector3.zero;
			}
			else
			{
				// Centres the visible stars 8 units apart, so three stars sit at -8, 0 and 8; star
				// transforms past starNum are hidden by zero scale.
				TrWeaponStars[i].localPosition = new Vector3(8 * i - (starNum - 1) * 4, 0, 0);
				TrWeaponStars[i].localScale = Vector3.one;
			}
		}
	}


}
