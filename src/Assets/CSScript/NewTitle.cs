/*
 * A celebration popup for a newly earned title. Start parents it to the camera at z 40 and, 0.01 s
 * later, ShowNewTitle instantiates the reward prefab and badge and staggers the reveal: applause
 * at 1 s, the part slides in at 1.5 s, share at 2 s and accept at 2.5 s. Closing commits the
 * upgrade and chooses what comes next; sharing shifts the layout and spawns a share panel, and
 * OnCloseShareBtn restores the layout.
 */
using UnityEngine;
using ClientProvider;
using DataFormat;

public class CSNewTitle : MonoBehaviour
{
    public Vector3 vPosOnCamera;
    public GameObject[] ObjTitleReward;
    public Transform TrTitleAbilityContainer;
    public Transform TrNewTitle;
    public Transform TrBtnAccept;
    public Transform TrPart;
    public SpriteText STUnlockHint;
    public Transform TrBtnShare;
    public Transform TrAllItems;

	
    private GameObject theNewTitleReward;
    void Start()
    {        
        this.transform.parent = Camera.mainCamera.transform;        
        this.transform.localPosition = new Vector3(vPosOnCamera.x, vPosOnCamera.y, 40);

        Invoke("ShowNewTitle", 0.01f);
		
        TrBtnShare.gameObject.SetActive(true);
    }

    void ShowNewTitle()
    {
        // The upgrade is committed only on close, so the new title here is the current title plus
        // one.
        int _num = 1 + (int)PublicHolder.Instance.GlobalData.Title.Title;
        theNewTitleReward = (GameObject)Instantiate(ObjTitleReward[_num], transform.position, Quaternion.identity);
        theNewTitleReward.transform.parent = TrTitleAbilityContainer;
        theNewTitleReward.transform.localPosition = Vector3.zero;
        TrNewTitle.GetComponent<CSTitleControl>().ShowTitle((TitleName)_num,PublicHolder.Instance.GlobalData.bSpecialTitle, false);    
		
        byte _levelAdd = PublicHolder.Instance.GlobalData.Title.GetLevelAdd();
        
        iTween.ScaleTo(TrBtnShare.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "delay", 2f, "easetype", iTween.EaseType.spring, "islocal", true));
        iTween.ScaleTo(TrBtnAccept.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "delay", 2.5f, "easetype", iTween.EaseType.spring, "islocal", true));
        iTween.MoveTo(TrPart.gameObject, iTween.Hash("y", 0, "time", 0.3f, "delay", 1.5f, "islocal", true));

        Invoke("PlayApplauseSound", 1f);
    }

    void PlayApplauseSound()
    {
        CSAudioControl.singleAudio.PlayAu_Applause();
    }	
	
	
    void ClickCloseNewTitle()
    {       
        // Order on close: commit TitleUpgrade, raise the title hint, then pick the next screen. A
        // title-up started from loading shows the new or old loading popup; a title still below
        // TargetTitle chains another title-up after 0.5 s, one popup per title; otherwise the
        // title menu opens if the final board is not showing. If a step throws, the error is
        // logged and the popup stays.
        try
        {
            PublicHolder.Instance.GlobalData.Title.TitleUpgrade();
            
            CSBtnManager.singleBtnManager.STNewTitleHint.HintBadgeNum = 1;
            PublicHolder.Instance.GlobalData.isShowNewTitleHint = true;

            PlayerPrefs.SetString("isShowNewTitleHint", "0");
			
            if(PublicHolder.Instance.GlobalData.isLoadingTitleUp){
                PublicHolder.Instance.GlobalData.isLoadingTitleUp = false;                
                if(PublicHolder.Instance.GlobalData.IsNewSystemLoading){
					CSNinja.singleNinja.NewLoadingPopUp();
				}else{
					CSNinja.singleNinja.ShowLoadingPopUp();
				}
                Destroy(this.gameObject);
            }else if ((int)PublicHolder.Instance.GlobalData.Title.Title < PublicHolder.Instance.GlobalData.TargetTitle) 
            {                	
                CSNinja.singleNinja.InitTitleUp(0.5f);
                Destroy(this.gameObject);
            }
            else
            {
                if(CSNinja.singleNinja.TrFinalBoard != null && ! CSNinja.singleNinja.TrFinalBoard.gameObject.activeInHierarchy)
                {
                    CSBtnManager.singleBtnManager.isBtnNotWork = false;
                    CSBtnManager.singleBtnManager.ClickOpenMenuTitle();
                }
                Destroy(this.gameObject);                
            }
        }
        catch(System.Exception e)
        {
            print(" click close new title fail ... " + e.Message);
        }
    }

    void ClickShareBtn()
    {
        PublicHolder.Instance.GlobalData.theYixinShareType = YixinShareWordType.GetNewTitle;
        CSAudioControl.singleAudio.PlayAu_Shutter();
        
        TrBtnShare.localScale = Vector3.zero;
        TrBtnAccept.localScale = Vector3.zero;

        // While sharing, both buttons are hidden, the items shift left by 45 and the part moves up
        // by 25; the share panel receives this transform as its parent.
        TrAllItems.localPosition = new Vector3(-45, 0, 0);        
        GameObject _objShare = (GameObject)Instantiate(CSNinja.singleNinja.ObjShareForFriend);
        _objShare.GetComponent<CSShareLogic>().TrParent = this.transform;
        
        TrPart.localPosition = new Vector3(0, 25, 0);
    }

    void OnCloseShareBtn()
    {
        TrAllItems.localPosition = Vector3.zero;        
        TrPart.localPosition = Vector3.zero;
        
        iTween.ScaleTo(TrBtnShare.gameObject, iTween.Hash("scale",Vector3.one , "time", 0.3f, "easetype",iTween.EaseType.spring));
        iTween.ScaleTo(TrBtnAccept.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.spring));
    }

	/// <summary>
	/// At title index 2 or higher, the time gift is flagged to sync; after a close this reads the
	/// already upgraded title.
	/// </summary>
	void OnDestroy(){
		if((int)(PublicHolder.Instance.GlobalData.Title.Title) >= 2){
			CSNinja.singleNinja.isSyncTimeGift = true;
		}
	}
}
