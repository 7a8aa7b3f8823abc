/*
 * Counts down to the next competition opening. Every 20th frame it rewrites the label using
 * localized unit words.
 */
using UnityEngine;
using ClientProvider;
using DataFormat;

public class CSRankBonusCD : MonoBehaviour {
		
	public SpriteText STCDTimeLeft;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Recomputing only every 20 frames keeps per-frame work low, and the label moves in
		// visible steps.
		if(Time.frameCount%20 == 0)
		{
			System.TimeSpan tspan = PublicHolder.Instance.GlobalData.NextOpenCompetitionTime - System.DateTime.Now;
			string tempStr = string.Empty;

			// Picks the two largest units; for example, 1 h 5 min becomes "1" + unit + "05" +
			// unit. Under one minute, only padded seconds are shown.
			if(tspan.TotalHours >= 1)
			{
				tempStr += 	tspan.Hours.ToString();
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
				print(" rank bonus cd read competition reward");
				
				CSNinja.singleNinja.ReadCompetitionReward();
				gameObject.SetActive(false);
			}
		
			STCDTimeLeft.Text = tempStr;
		}
	}
}
