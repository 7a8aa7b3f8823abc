/*
 * Shows the ninja school panel with two tabs, title missions and tutorials, on the main camera.
 * Start switches the game mode to Tutorial and saves the previous one; OnDestroy restores it and
 * then starts the time-limited gift flow on CSNinja. The two halves slide in whenever the panel is
 * enabled, and slide out either to deactivate the panel for later reuse or to destroy it.
 */
using UnityEngine;

public class CSNinjaSchool : MonoBehaviour
{
    public Vector3 vPosOnCamera;
    public Transform TrSchoolLeft;
    public Transform TrSchoolRight;

    public CCScrollList SLTitleMission;
    public CCScrollList SLTutorial;
    public Transform[] BtnEnables;
    public Transform[] BtnDisables;
    public SpriteText[] STBtnStates;
    public CCTipsHint STNoFinishTitleMission;
    public CCTipsHint STNoFinishTutorial;

    bool isShowTitleMission = false;

    private GameMode PreGameMode;

    void Start()
    {
        this.transform.parent = Camera.mainCamera.transform;
        this.transform.localPosition = vPosOnCamera;

        PublicHolder.Instance.GlobalData.Tutorial.InitTutorialSystem();

        // The title mission tab opens first only when some title mission exists; otherwise
        // tutorials open.
        if (PublicHolder.Instance.GlobalData.Tutorial.CheckAnyTitleMission())
        {
            isShowTitleMission = true;
        }
            
        PreGameMode = PublicHolder.Instance.GlobalData.theGameMode;
        PublicHolder.Instance.GlobalData.theGameMode = GameMode.Tutorial;
    }

    private void OnEnable()
    {
        // The 0.1 s delay lands after Start on the first enable, so the tab choice is already
        // made; it also reruns each time a hidden panel is enabled again.
        this.Invoke("ShowSchool", 0.1f);
    }

    public void ShowSchool()
    {
        iTween.MoveTo(this.TrSchoolLeft.gameObject, iTween.Hash("x", 0, "time", 0.5f, "delay", 0.2f, "islocal", true));
        iTween.MoveTo(this.TrSchoolRight.gameObject, iTween.Hash("x", 0, "time", 0.5f, "delay", 0.2f, "islocal", true));

        if (isShowTitleMission)
        {
            this.ShowTitleMission();
        }
        else
        {
            this.ShowTutorial();
        }
        
    }

    void ShowBtns(int idx)
    {
        // Tab 0 is title missions and tab 1 tutorials; anything above 1 falls back to 0.
        if (idx > 1)
        {
            idx = 0;
        }
        
        this.STNoFinishTitleMission.HintBadgeNum = PublicHolder.Instance.GlobalData.Tutorial.NotFinishTitleMissionCount();
        this.STNoFinishTutorial.HintBadgeNum = PublicHolder.Instance.GlobalData.Tutorial.NotFinishTutorialCount();
        
        // BtnDisables and STBtnStates are indexed in step with BtnEnables and need at least as
        // many entries. The chosen tab shows its enabled button with black text; the others show
        // the disabled button with grey text.
        for (int i = 0; i < this.BtnEnables.Length; i++)
        {
            this.BtnEnables[i].localScale = Vector3.one * (i == idx ? 1 : 0);
            this.BtnDisables[i].localScale = Vector3.one * ((i != idx) ? 1 : 0);
            
            if (i == idx)
            {
                this.STBtnStates[i].FontColor = Color.black;
            }
            else
            {
                this.STBtnStates[i].FontColor = new Color(0.72f, 0.72f, 0.72f, 1f);
            }
        }
    }

    void ClickShowTitleMission()
    {
        this.ShowTitleMission();
    }

    void ShowTitleMission()
    {
        this.isShowTitleMission = true;
        
        this.ShowBtns(0);
        this.SLTitleMission.gameObject.SetActive(true);
        this.SLTutorial.gameObject.SetActive(false);
        
        this.SLTitleMission.SetDataSource<CSGlobalData.TutorialProperty>(PublicHolder.Instance.GlobalData.Tutorial.ListOfTitleMission);
    }

    void ShowTutorial()
    {
        this.isShowTitleMission = false;

        this.ShowBtns(1);
        this.SLTitleMission.gameObject.SetActive(false);
        this.SLTutorial.gameObject.SetActive(true);

        this.SLTutorial.SetDataSource<CSGlobalData.TutorialProperty>(PublicHolder.Instance.GlobalData.Tutorial.ListOfUnlockedTutorials);
    }

    void ClickSchoolBackToMenu()
    {
        CSBtnManager.singleBtnManager.ClickSchoolBackToMenu();
    }

    public void HideSchoolForAMoment()
    {
        iTween.MoveTo(this.TrSchoolLeft.gameObject, iTween.Hash("x", -300, "time", 0.5f, "islocal", true));
        // Both halves tween for the same 0.5 s, so the right half's completion callback runs when
        // both are off screen.
        iTween.MoveTo(this.TrSchoolRight.gameObject, iTween.Hash("x", 300, "time", 0.5f, "islocal", true, "oncomplete", "DeactiveNinjaSchool", "oncompletetarget", this.gameObject));
    }

    void DeactiveNinjaSchool()
    {
        this.gameObject.SetActive(false);
    }

    public void HideSchoolAndDestroy()
    {
        iTween.MoveTo(this.TrSchoolLeft.gameObject, iTween.Hash("x", -300, "time", 0.5f, "islocal", true));
        iTween.MoveTo(this.TrSchoolRight.gameObject, iTween.Hash("x", 300, "time", 0.5f, "islocal", true, "oncomplete", "DestroySelf", "oncompletetarget", this.gameObject));
    }
    
    void DestroySelf()
    {
        // Badge counts in the menu are refreshed before the panel goes away.
        CSBtnManager.singleBtnManager.RefreshNoFinishTitleMissionAndTutorial();
        
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        PublicHolder.Instance.GlobalData.theGameMode = PreGameMode;

        CSNinja.singleNinja.ClickTimeLimitGift();
    }
}
