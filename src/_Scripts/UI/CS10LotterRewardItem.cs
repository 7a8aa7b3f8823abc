/*
 * Shows one lottery reward. It looks up the item record for the id in the item table and shows
 * either the sword panel or the tool panel, depending on whether the id passes the global
 * weapon-id check. It then plays the record's picture on that panel and writes the amount as "x"
 * followed by the number.
 */
using UnityEngine;
using ClientProvider;

public class CS10LotterRewardItem : MonoBehaviour
{

    public Transform TrSwordlReward = null;
    public Transform TrToolReward = null;
    public CSReuseablePicture PSSword = null;
    public CSReuseablePicture PSTool = null;
    public SpriteText STNum;
    public CS10LotterRewardItem()
    { }
    public void ShowLotterItem(uint _id, uint _amount)
    {
        MobileClient.TableManager manger = MobileClient.SystemEnv.GetInstance().GetManager<MobileClient.TableManager>();
        MobileClient.ItemTable itemtable = manger.GetTable<MobileClient.ItemTable>();
        MobileClient.Item item = itemtable.GetRecordByKey(_id);
        if (PublicHolder.Instance.GlobalData.IsWeaponIDCorrect((int)_id))
        {
            ShowBase(true);
            PSSword.DoAnim(item.PictrueID);
        }
        else
        {
            ShowBase(false);
            PSTool.DoAnim(item.PictrueID);
        }
        STNum.Text = "x" + _amount.ToString();
    }

    /// <summary>
    /// Exactly one of the two reward panels ends up active, so a reused item never shows both.
    /// </summary>
    private void ShowBase(bool isSword)
    {
        TrSwordlReward.gameObject.SetActive(isSword);
        TrToolReward.gameObject.SetActive(!isSword);
    }

    
}
