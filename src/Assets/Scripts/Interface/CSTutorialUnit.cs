/*
 * Shows one tutorial entry in a list and starts that tutorial when it is tapped. Each content
 * refresh rebuilds the view from the TutorialProperty held in mDataHold. The view shows the name
 * and index, then either the unfinished panel with its fame and jade bonuses or the finished hint,
 * with PSState on frame 0 or 1. A tap checks the stored index against the level data's tutorial
 * count, hands the matching tutorial to CSNinja, resets its tutorial flags and try count, then
 * presses play.
 */
using UnityEngine;

public class CSTutorialUnit : CCListItem {
	public UIButton btnStartTutorial;
	public PackedSprite PSState;
	public SpriteText STTutorialName;
	public SpriteText STBonusOfFame;
	public SpriteText STBonusOfJade;
    public Transform TrNotFinish;
    public Transform TrFinishHint;
	public int iTutorialIndex;

	public override void RefeshItemContent ()
	{
		UpdateView ();
	}
	
	public void UpdateView ()
	{
        CSGlobalData.TutorialProperty tutorialProperty = mDataHold as CSGlobalData.TutorialProperty;
        // Items bound to another data type, or to nothing, leave the view as it was.
        if (tutorialProperty == null)
        {
            return;
        }
        btnStartTutorial.SetInputDelegate(new EZInputDelegate(StartTutorial));
        STTutorialName.Text = tutorialProperty.Name;
        iTutorialIndex = tutorialProperty.Index;
        if (tutorialProperty.State == TutorialState.NotPassed)
        {
            TrNotFinish.localScale = Vector3.one;
            TrFinishHint.localScale = Vector3.zero;
            STBonusOfFame.Text = "+" + tutorialProperty.BonusOfFame;
            STBonusOfJade.Text = "+" + tutorialProperty.BonusOfJade;
            PSState.DoAnim(0);
        }
        else
        {
            TrNotFinish.localScale = Vector3.zero;
            TrFinishHint.localScale = Vector3.one;
            PSState.DoAnim(1);
        }
    }

	void StartTutorial(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			if(iTutorialIndex < 0 || iTutorialIndex >= CSLevelData.Instance.TutorialGameCount)
			{
                return;
			}
			CSNinja.singleNinja.SelectedTP = PublicHolder.Instance.GlobalData.Tutorial.ListOfTutorials[iTutorialIndex];
			CSNinja.isTutorialNotControl = true;

			CSNinja.isFreeMove = false;
			
			CSNinja.iTryTutorialNum = 0;
			CSNinja.singleNinja.csBtnManager.ClickPlayBtn();
		}
	}
}
