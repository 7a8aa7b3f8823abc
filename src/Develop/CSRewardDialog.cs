/*
 * Shows a reward dialog fixed to the main camera. ShowRewardFromTab reads the first row of a Table
 * in groups of four fields and applies each weapon, currency, fame or other treasure change to the
 * shared GlobalData. It collects the distinct reward ids into DicReward, and ShowReward then
 * builds at most four reward widgets under the TrRewards slots and lays them out by count. When no
 * reward is collected, only the content text is shown, or the dialog is destroyed if that text is
 * empty. Fame and title are applied only in CloseDialog, and only if a Fame reward was shown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DataFormat;
using MobileClient;

public class CSRewardDialog : MonoBehaviour
{

    public Vector3 vPosOnCamera;
    public Transform[] TrRewards;
    private bool isFameAdd;
    private string sFame;
    private string sTitle;
    public SpriteText STTitle;
    public SpriteText STContent;
    public SpriteText STLongContent;
    public GameObject ObjRewardWeapon;
    public GameObject ObjRewardTreasure;
    /// <summary>
    /// Maps a reward id to its count (treasure) or level (weapon); a repeated id keeps its first
    /// value.
    /// </summary>
    private Dictionary<int, int> DicReward = new Dictionary<int, int>();

    void Start()
    {
        // Parenting to the camera keeps the dialog at vPosOnCamera relative to the view wherever
        // the camera moves.
        transform.parent = Camera.main.transform;
        transform.localPosition = vPosOnCamera;
    }

    public void ShowRewardFromTab(Table tab, string _content)
    {
		DicReward.Clear();
        // Defaults for fame and title come from fields 3 and 4, which are also the last two fields
        // of the first group; a Fame group below overrides them.
        sFame = tab.Value[0][3];
        sTitle = tab.Value[0][4];
        int index = 0;
        int num = 0;

        // Fields from 1 on form groups of four: id, count, then two values whose meaning depends
        // on the id. Example: FieldCount 9 gives groups starting at 1 and 5; with FieldCount 8 the
        // group at 5 is skipped by the check below, because 5 + 3 is not below 8.
        for (int i = 1; i < tab.FieldCount; i += 4)
        {
            if (int.TryParse(tab.Value[0][i], out index))
            {
                if (i + 3 >= tab.FieldCount)
                {
                    continue;
                }
                // Weapon ids are tested first, so an id that is valid both as a weapon and as a
                // TreasureName is handled as a weapon. An unparsable time at offset 2 drops the
                // whole group, while an unparsable level at offset 3 falls back to 1.
                if (PublicHolder.Instance.GlobalData.IsWeaponIDCorrect(index))
                {
                    UInt64 getTime = 0;
                    if (!UInt64.TryParse(tab.Value[0][i + 2], out getTime))
                    {
                        continue;
                    }
                    int lv = 1;
                    if (!int.TryParse(tab.Value[0][i + 3], out lv))
                    {
                        lv = 1;
                    }
                    PublicHolder.Instance.GlobalData.list_BanWeaponTemp.Add(new BanWeaponTemp(index, lv, getTime));
					AddRewardToDic(index, lv);
					
                }
                else if (Enum.IsDefined(typeof(TreasureName), (TreasureName)index))
                {

                    // The count only decides whether the reward is displayed; the bank or treasure
                    // update below still runs when the count is missing or zero.
                    if (int.TryParse(tab.Value[0][i + 1], out num) && num > 0)
                    {	
						AddRewardToDic(index, num);
                    }
                    if (index == (int)TreasureName.Coin)
                    {
                        PublicHolder.Instance.GlobalData.Bank.ResetCoin(tab.Value[0][i + 3], true);
                    }
                    else if (index == (int)TreasureName.Jade)
                    {
                        PublicHolder.Instance.GlobalData.Bank.ResetJade(tab.Value[0][i + 3], true);
                    }
                    else if (index == (int)TreasureName.Fame)
                    {
                        // Fame groups hold fame at offset 3 and title at offset 2, the reverse of
                        // the default fields read above.
                        sFame = tab.Value[0][i + 3];
                        sTitle = tab.Value[0][i + 2];
                    }
                    else
                    {
						PublicHolder.Instance.GlobalData.Treasure.Reset(tab.Value[0][i], tab.Value[0][i + 3]);
                    }
                }
            }
        }
        if (DicReward.Count > 0)
        {
            ShowReward(DicReward, sFame, sTitle, _content);
        }
		else
		{
			ShowContentInMiddle(_content);
		}
    }

	/// <summary>
	/// Only the first entry for an id is kept; the data updates for later duplicates have already
	/// run.
	/// </summary>
	private void AddRewardToDic(int _type, int _num)
	{
		if (!DicReward.ContainsKey(_type))
		{
			DicReward.Add(_type, _num);
		}
	}
	
    public void ShowReward(Dictionary<int, int> _dic, string _sfame, string _stitle, string _content)
    {
        int count = _dic.Count;
        // The layout below has only four slots. With six rewards, count becomes 4 and the loop
        // stops after placing the fourth widget.
        count = Mathf.Clamp(count, 0, 4);

        sFame = _sfame;
        sTitle = _stitle;

        if (count > 0)
        {
            ShowCount(count);
            int index = 0;
            foreach (KeyValuePair<int, int> item in _dic)
            {
                // isFameAdd gates the fame and title update in CloseDialog, and it is set only for
                // entries the loop reaches.
                if (item.Key == (int)TreasureName.Fame)
                {
                    isFameAdd = true;
                }
                GameObject tmp = null;
                if (PublicHolder.Instance.GlobalData.IsWeaponIDCorrect(item.Key))
                {
                    tmp = Instantiate(ObjRewardWeapon) as GameObject;
                    tmp.GetComponent<CSRewardWeapon>().ShowWeapon(item.Key, item.Value);

                }
                else
                {
                    tmp = Instantiate(ObjRewardTreasure) as GameObject;
                    tmp.GetComponent<CSRewardTreasure>().ShowTreasure(item.Key, item.Value);

                }
                if (tmp != null)
                {
                    tmp.transform.parent = TrRewards[index];
                    tmp.transform.localPosition = Vector3.zero;
                    index++;
                    if (index > 3)
                    {
                        break;
                    }
                }
            }
            // For one to three rewards the slots stack vertically at x -5, about 20 units apart;
            // four rewards use a two-by-two grid at x -50 and 38 and y 10 and -15.
            switch (count)
            {
                case 1:
                    TrRewards[0].localPosition = new Vector3(-5, -5, 0);
                    break;
                case 2:
                    TrRewards[0].localPosition = new Vector3(-5, 7, 0);
                    TrRewards[1].localPosition = new Vector3(-5, -15, 0);
                    break;
                case 3:
                    TrRewards[0].localPosition = new Vector3(-5, 18, 0);
                    TrRewards[1].localPosition = new Vector3(-5, -2, 0);
                    TrRewards[2].localPosition = new Vector3(-5, -22, 0);
                    break;
                case 4:
                    TrRewards[0].localPosition = new Vector3(-50, 10, 0);
                    TrRewards[1].localPosition = new Vector3(-50, -15, 0);
                    TrRewards[2].localPosition = new Vector3(38, 10, 0);
                    TrRewards[3].localPosition = new Vector3(38, -15, 0);
                    break;
            }
        }
        else
        {
            ShowContentInMiddle(_content);
        }
    }
    private void ShowContentInMiddle(string _content)
	{
        // Non-empty text goes into the long-content label, moved to the middle; null or empty text
        // leaves nothing to show, so the dialog object is destroyed.
        if (!string.IsNullOrEmpty(_content))
        {
            STLongContent.transform.localPosition = new Vector3(0, -5, -5);
            STLongContent.Text = _content;
            return;
        }
        else
        {
            Destroy(gameObject);
        }
	}
    public void ShowTitleContent(string _title, string _content)
    {
        if (STTitle != null)
        {
            STTitle.Text = _title;
        }
        if (STContent != null)
        {
            STContent.Text = _content;
        }
    }
    /// <summary>
    /// Activates the first _count entries of TrRewards and deactivates all the others.
    /// </summary>
    private void ShowCount(int _count)
    {
        for (int i = 0; i < TrRewards.Length; i++)
        {
            if (i < _count)
            {
                TrRewards[i].gameObject.SetActive(true);
            }
            else
            {
                TrRewards[i].gameObject.SetActive(false);
            }
        }
    }
    // 关闭对话框
    private void CloseDialog()
    {
        // Fame and title are applied together, only when both strings are non-empty, and
        // InitLevelUp runs only if ResetTitleAndFame returns true. The bank refresh, the menu logo
        // check and the destroy run either way.
        if (isFameAdd)
        {
            if (!string.IsNullOrEmpty(sFame) && !string.IsNullOrEmpty(sTitle))
            {
                if (PublicHolder.Instance.GlobalData.Title.ResetTitleAndFame(sFame, sTitle))
                {
                    CSNinja.singleNinja.InitLevelUp();
                }
            }
        }
		PublicHolder.Instance.GlobalData.Bank.OnChange();
		CSBtnManager.singleBtnManager.CheckMenuNewLogoState();
        Destroy(gameObject);
    }
}
