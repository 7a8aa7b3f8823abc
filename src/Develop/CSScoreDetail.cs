/*
 * Fills a score breakdown panel attached to the main camera. Start shows the fame progress inside
 * the current level and the current level index from GlobalData.Title. ShowDetailScore writes each
 * passed-in part as text; the total is supplied by the caller and is not summed here.
 * ClickCloseScoreDetail destroys the panel.
 */
using UnityEngine;

public class CSScoreDetail : MonoBehaviour
{

    public Vector3 vPosOnCamera;
    public SpriteText STBaseScore;
    //ninja
    public Transform TrNinjaLevel;
    public SpriteText STNinjaLve;
    public SpriteText STAddLevel;
    public SpriteText STAddCharacter;
    public SpriteText STAddWeapon;
    public SpriteText STAddOther;
    public CCNumericSprite STTotal;

    void Start()
    {
        transform.parent = Camera.main.transform;
        transform.localPosition = vPosOnCamera;

        TrNinjaLevel.GetComponent<CSProgress>().ShowProgress(PublicHolder.Instance.GlobalData.Title.LevelFameLeft, PublicHolder.Instance.GlobalData.Title.FameGapBetween2Level, false, 0);
        STNinjaLve.Text = PublicHolder.Instance.GlobalData.Title.CurrentLevelIndex.ToString();

    }
    public void ShowDetailScore(int _base, int _level, int _character, int _weapon, int _other, int _total)
    {
        STBaseScore.Text = _base.ToString();

        STAddLevel.Text = _level.ToString();
        STAddCharacter.Text = _character.ToString();
        STAddWeapon.Text = _weapon.ToString();
        STAddOther.Text = _other.ToString();
        STTotal.Text = _total.ToString();
    }
    private void ClickCloseScoreDetail()
    {
        Destroy(gameObject);
    }
}
