/*
 * Shows one treasure reward: it picks the picture frame by treasure id and writes the description
 * followed by "x" and the count.
 */
using UnityEngine;

public class CSRewardTreasure : MonoBehaviour
{

    public CSReuseablePicture PSTreasure;
    public SpriteText STTreasureNum;

    public void ShowTreasure(int _index, int _num)
    {
        PSTreasure.DoAnim(_index);
        STTreasureNum.Text = PublicHolder.Instance.GlobalData.GetDesByRewardName((TreasureName)_index) + string.Format("x{0}", _num);
    }
}
