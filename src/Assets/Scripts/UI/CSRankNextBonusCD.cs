/*
 * Counts down to the next competition bonus using the same 20-frame refresh and localized unit
 * words. When the time runs out, it asks CSNinja to rebuild the rank competition. A click opens
 * the reward-amount popup.
 */
using UnityEngine;
using ClientProvider;
using DataFormat;

public class CSRankNextBonusCD : MonoBehaviour {
		
	public SpriteText STTimeLeft;
	public GameObject ObjRankRewardNum;
	// Use this for initialization
	void Start ()
	{
				
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Time.frameCount%20 == 0)
		{
			System.TimeSpan tspan = PublicHolder.Instance.GlobalData.NextCompetitionBonusTime - System.DateTime.Now;
			string tempStr = string.Empty;
			
			// At one day or more, it shows days followed by hours; for example, 2 days 3 hours
			// shows "2" + day word + "3" + hour word.
			if(tspan.TotalDays >= 1)
			{
				tempStr += tspan.Days.ToString();
				tempStr += PublicHolder.Instance.WordsInNinja.StrWordsInRankBonus[5];

				if(tspan.TotalHours >= 1)
				{
					tempStr += tspan.Hours.ToString();
					tempStr += PublicHolder.Instance.WordsInNinja.StrWordsInRankBonus[2];
				}
			}
			else if(tspan.TotalHours >= 1)
			{
				tempStr += tspan.Hours.ToString();
				tempStr += PublicHolder.Instance.WordsInNinja.StrWordsInRankBonus[2];
				tempStr += tspan.Minutes.ToString().PadLeft(2,'0');
				tempStr += PublicHolder.Instance.WordsInNinja.StrWordsInRankBonus[3];
			}
			else if(tspan.TotalMinutes >= 1)
			{
				tempStr += tspan.Minutes.ToString();
				tempStr += PublicHolder.Instance.WordsInNinja.StrWordsInRankBonus[3];
				tempStr += tspan.Seconds.ToString().PadLeft(2,'0');
				tempStr += PublicHolder.Instance.WordsInNinja.StrWordsInRankBonus[4];
			}
			else if(tspan.TotalSeconds >= 0)
			{
				tempStr += tspan.Seconds.ToString().PadLeft(2,'0');
				tempStr += PublicHolder.Instance.WordsInNinja.StrWordsInRankBonus[4];
			}
			else
			{
				//请求当前竞技场和奖励数据 -- 周数
								
				CSNinja.singleNinja.hasInitRankList = false;
				CSNinja.singleNinja.UpdateRankCompetition();
				gameObject.SetActive(false);
			}
		
			STTimeLeft.Text = tempStr;
		}
	}
	
	void ClickShowRankRewardNum()
	{
		// The first click hides the hint background and stores IsRankNextCD = 1 in PlayerPrefs.
		// The singleton is null-checked before it is used.
		if(CSBtnManager.singleBtnManager != null && CSBtnManager.singleBtnManager.TrRankNextCDBg.gameObject.activeInHierarchy)
		{
			CSBtnManager.singleBtnManager.TrRankNextCDBg.gameObject.SetActive(false);
			PlayerPrefs.SetInt("IsRankNextCD",1);
		}		
		
		// Every click creates a new popup, and each popup closes itself.
		Instantiate(ObjRankRewardNum);
	}
}
