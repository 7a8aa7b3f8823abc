/*
 * List row for one title mission, filled from the TutorialProperty held in mDataHold. UpdateView
 * runs on every refresh: it binds the start button, shows the locked or not-finished marker by the
 * mission's state, and sets the name and jade bonus text. When the button is tapped,
 * StartTitleMission selects that mission and starts play.
 */
using UnityEngine ;
using ClientProvider;

public class CSTitleMission : CCListItem {
    public UIButton Btn_startTitleMission ;
    
    public PackedSprite PSTitleName ;
    public SpriteText STTitleMissionName ;
    public SpriteText STBonusOfJade ;
    
    public Transform TrNotFinish ;
    public Transform TrLocked ;
    
    private int iTitleMissionIndex = 0 ;
    
    public override void RefeshItemContent ()
    {
        UpdateView();
    }

    public void UpdateView()
    {
        CSGlobalData.TutorialProperty tMission = this.mDataHold as CSGlobalData.TutorialProperty;
        // Without a TutorialProperty the row is left as it was, including its button delegate and
        // stored index.
        if (tMission == null)
        {
            return ;
        }
        
        Btn_startTitleMission .SetInputDelegate(StartTitleMission);
        
        iTitleMissionIndex = tMission.Index ;
        PSTitleName .DoAnim(iTitleMissionIndex);
        if (tMission.State == TutorialState.Locked)
        {
            TrLocked .localScale = Vector3.one ;
            TrNotFinish .localScale = Vector3.zero ;
        }
        if (tMission.State == TutorialState.NotPassed)
        {
            TrNotFinish .localScale = Vector3.one;
            TrLocked .localScale = Vector3.zero ;
            
            // The bonus grows with the index: index 0 shows "+2" and index 3 shows "+5".
            STBonusOfJade .Text = "+"+(iTitleMissionIndex+2);
            STTitleMissionName .Text = tMission.Name ;
        }
        else if (tMission.State == TutorialState.Passed)
        {
            TrNotFinish .localScale = Vector3.zero ;
            TrLocked .localScale = Vector3.zero ;
        }
        
        if (tMission.State != TutorialState.NotPassed)
        {
            // Only indices 0 to 3 map to a TitleName; any other index leaves the name text as it
            // was.
            switch (iTitleMissionIndex) {
                case 0 :
                    STTitleMissionName .Text = PublicHolder.Instance.GlobalData.Title.GetFinishTitleMissionDes(TitleName.XiaRen,tMission.State);
                break;
                case 1 :
                    STTitleMissionName .Text = PublicHolder.Instance.GlobalData.Title.GetFinishTitleMissionDes(TitleName.ZhongRen,tMission.State);
                break;
                case 2 :
                    STTitleMissionName .Text = PublicHolder.Instance.GlobalData.Title.GetFinishTitleMissionDes(TitleName.ShangRen,tMission.State);
                break;
                case 3 :
                    STTitleMissionName .Text = PublicHolder.Instance.GlobalData.Title.GetFinishTitleMissionDes(TitleName.KuangRen,tMission.State);
                break;
                default:
                break;
            }
        }
    }

    private void StartTitleMission(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // The index is checked against TutorialGameCount before it is used to read
            // ListOfTitleMission.
            if (iTitleMissionIndex<0||iTitleMissionIndex>=CSLevelData.Instance.TutorialGameCount)
            {
                return ;   
            }
            
            CSNinja.singleNinja.SelectedTP = PublicHolder.Instance.GlobalData.Tutorial.ListOfTitleMission[iTitleMissionIndex];
            // These static flags and the try counter are set before ClickPlayBtn, so the new run
            // starts from them.
            CSNinja.isTutorialNotControl = true ;
            CSNinja.isFreeMove = false ;
            CSNinja.iTryTutorialNum = 0 ;
            
            CSNinja.singleNinja.csBtnManager.ClickPlayBtn () ;
        }
    }
}
