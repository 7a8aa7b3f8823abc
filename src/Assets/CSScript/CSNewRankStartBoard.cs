/*
 * A popup shown when a ranked pool starts: it parents itself to the camera, plays logo and name
 * animations indexed by the current pool type and shows the pool's description. Confirming closes
 * it, first opening the title menu during a level-unlock exam.
 */
using UnityEngine;


public class CSNewRankStartBoard : MonoBehaviour
{
    public Vector3 vPosOnCamera;
    public CSReuseablePicture PSPoolLogo;
    public PackedSprite PSPoolName;
    public SpriteText STDescribe;

    void Start()
    {
        this.transform.parent = Camera.mainCamera.transform;
        this.transform.localPosition = vPosOnCamera;

        int _type = (int)PublicHolder.Instance.GlobalData.thePoolType;
        
        PSPoolLogo.DoAnim(_type);
        PSPoolName.DoAnim(_type);

        STDescribe.Text = PublicHolder.Instance.GlobalData.GetPoolTypeDescribe();   
    }	

    void ClickSure()
    {
        if (PublicHolder.Instance.GlobalData.isLevelUnlockExam)
        {
            CSBtnManager.singleBtnManager.ClickOpenMenuTitle();
        }
        Destroy(this.gameObject);
    }
}
