/*
 * Refreshes the menu's title, fame progress bar, level index and percentage labels from the shared
 * title data. It does this on every enable and whenever the shared title-level event fires. It
 * subscribes in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class CSMenuTitleLevel : MonoBehaviour {
	public Transform TrMenuTitle;
	public Transform TrNinjaLevelProgress;
	public SpriteText STNinjaLevelProgress ;
	public SpriteText STNinjaLevelPercent ;
	
	
	// Use this for initialization
	void Start () {
		PublicHolder.Instance.GlobalData.OnTitleLevelChange += TitleLevelChange;
	}
	
	private void TitleLevelChange()
	{
		TrMenuTitle.GetComponent<CSTitleControl>().ShowTitle(PublicHolder.Instance.GlobalData.Title.Title,PublicHolder.Instance.GlobalData.bSpecialTitle,true);
		TrNinjaLevelProgress.GetComponent<CSProgress>().ShowProgress( 
		                                                              PublicHolder.Instance.GlobalData.Title.LevelFameLeft,
		                                                              PublicHolder.Instance.GlobalData.Title.FameGapBetween2Level);
		STNinjaLevelProgress.Text = PublicHolder.Instance.GlobalData.Title.CurrentLevelIndex.ToString() + " 阶";
		// The percentage is fame left times 100 divided by the level gap, shown with no decimals.
		// For example, 30 and 120 give 25%.
		STNinjaLevelPercent.Text =  (PublicHolder.Instance.GlobalData.Title.LevelFameLeft*100/
			PublicHolder.Instance.GlobalData.Title.FameGapBetween2Level).ToString("n0") + "%";
	}
	
	private void OnEnable()
	{
		TitleLevelChange();
	}
	
	void OnDestroy()
	{
		PublicHolder.Instance.GlobalData.OnTitleLevelChange -= TitleLevelChange;
	}
	
	
}
