/*
 * A popup previewing the next title: it instantiates that title's ability prefab into the
 * container, parents itself to the camera and fills in the next title's text, badge and unlock
 * description.
 */
using UnityEngine;



public class CSNextTitleDescribe : MonoBehaviour
{
    public Vector3 vPosOnCamera;
    public SpriteText STNextTitleDesAndLeve;
    public Transform TrNextTitle;
    public SpriteText STNextTitleAbility;
    public SpriteText STNextUnlockDes;
    public GameObject[] nextTitleAbility;
    public Transform TrNextTitleAbilityContainer;
    void Start()
    {
        // Example: current title 2 shows prefab 3; an index past the array falls back to the last
        // prefab, so the top title reuses it.
        int _num = 1 + (int)PublicHolder.Instance.GlobalData.Title.Title;
        if (_num >= nextTitleAbility.Length)
            _num = nextTitleAbility.Length - 1;
        
        GameObject _ta = (GameObject)Instantiate(nextTitleAbility[_num]);
        _ta.transform.parent = TrNextTitleAbilityContainer;
        _ta.transform.localPosition = Vector3.zero;

        this.transform.parent = Camera.mainCamera.transform;
        this.transform.localPosition = vPosOnCamera;
        ShowNextTitle();
    }

    private void ShowNextTitle()
    {
        STNextTitleDesAndLeve.Text = PublicHolder.Instance.GlobalData.Title.GetNextTitleDesAndLevel();
        TrNextTitle.GetComponent<CSTitleControl>().ShowTitle(PublicHolder.Instance.GlobalData.Title.NextTitle, PublicHolder.Instance.GlobalData.bSpecialTitle, false);        
        STNextUnlockDes.Text = PublicHolder.Instance.GlobalData.Title.GetNextUnlockDes();
    }

    void ClickCloseNextTitle()
    {
        Destroy(this.gameObject);
    }
}
