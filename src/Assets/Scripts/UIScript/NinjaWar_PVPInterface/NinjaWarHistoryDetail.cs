/*
 * Scroll-list row for one ninja war history entry; RefeshItemContent redraws it from the record in
 * mDataHold, setting the opponent's title, head picture and nickname, the score, the currency icon
 * and the coin, cup and fish gains.
 */
using UnityEngine;

public class NinjaWarHistoryDetail : CCListItem
{
    public Transform TrCoTitle;
    public CSReuseablePicture PSHead;
    TitleName coTitle;
    NinjaName coHead;
    public SpriteText coName;
    public CCNumericSprite MyScore;
    public PackedSprite WinCoinJade;
    public SpriteText coin;
    public SpriteText cup;
    public SpriteText fish;

    void Start()
    {
    }
    void Update()
    {
    }
    public override void RefeshItemContent()
    {
        UpdateView();
    }
    public void UpdateView()
    {
        CSGlobalData.NinjaWarHistoryDetail _data = mDataHold as CSGlobalData.NinjaWarHistoryDetail;
        // Rows whose held data is missing or not a NinjaWarHistoryDetail record are left
        // unchanged.
        if (_data == null)
        {
            return;
        }
        coTitle = (TitleName)_data.title;
        coHead = (NinjaName)_data.ninjaIndex;
        TrCoTitle.GetComponent<CSTitleControl>().ShowTitle(coTitle, 0, true);
        PSHead.DoAnim(_data.Suffix, false);
        // NickName arrives as UTF-8 bytes and is decoded for display.
        coName.Text = System.Text.Encoding.UTF8.GetString(_data.NickName);
        MyScore.Text = _data.myScore.ToString();
        // costMode 1 shows frame 0 and 2 shows frame 1; any other value keeps the sprite's current
        // frame.
        if (_data.costMode == 1)
        {
            WinCoinJade.DoAnim(0);
        }
        else if (_data.costMode == 2)
        {
            WinCoinJade.DoAnim(1);
        }
        coin.Text = "+" + _data.Reword.ToString();
        cup.Text = "+" + _data.cupCount.ToString();
        fish.Text = "+" + _data.pvpScore.ToString();
    }
    public void WinResult(GameProto.PvpCompleteData _myData, GameProto.PvpCompleteData _coData, int _errorCode, byte[] _coNickname)
    {
        
    }
    public void LoseResult(GameProto.PvpCompleteData _myData, GameProto.PvpCompleteData _coData, int _errorCode, byte[] _coNickname)
    {
        

    }
}
