/*
 * Fills one continue-screen entry with a player's head, weapon and name. Network players come from
 * ListOfContinueNinja and show an invite button; friends come from the friend list and show a
 * mark. ClickAddNetFriend sends an add-friend request and subscribes OnAddFriendWithID, which
 * unsubscribes, hides the wait circle and shows a message chosen by the numeric result. The entry
 * destroys itself when disabled.
 */
using UnityEngine;

public class CSContinueInfo : MonoBehaviour
{
    public Transform TrBtnIniviteFriend;

    public CSReuseablePicture PSHead;

    public CSReuseablePicture PSWeapon;

    public SpriteText STContinueName;

    public Transform TrFriendMark;

    /// <summary>
    /// Index of the shown network player; it is set only in the network branch and read by the
    /// request and its callback.
    /// </summary>
    private int iFriendIndex = 0;

    public void ShowFriendInfo(bool isNetFriend, int _idx)
    {
        TrBtnIniviteFriend.gameObject.SetActive(isNetFriend);
        TrFriendMark.gameObject.SetActive(!isNetFriend);
        if (isNetFriend)
        {
            // An out-of-range or null entry leaves head, weapon, name and index as they were.
            if (_idx < 0 || _idx >= PublicHolder.Instance.GlobalData.ListOfContinueNinja.Count)
            {
                return;
            }
            CSGlobalData.ContinueNinjaProperty ninja_get = PublicHolder.Instance.GlobalData.ListOfContinueNinja[_idx];
            if (ninja_get == null)
            {
                return;
            }
            iFriendIndex = _idx;
            PSHead.DoAnim(ninja_get.Suffix, false);
            PSWeapon.DoAnim(ninja_get.weaponID);
            // Names longer than 8 characters show their first 8 plus an ellipsis; a 10-character
            // name loses its last 2.
            if (ninja_get.Name.Length > 8)
            {
                STContinueName.Text = ninja_get.Name.Substring(0, 8) + "...";
            }
            else
            {
                STContinueName.Text = ninja_get.Name;
            }
        }
        else
        {
            if (_idx < 0 || _idx >= PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend.Count)
            {
                return;
            }
            CSGlobalData.FriendProperty friend = PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[_idx];
            if (friend == null)
            {
                return;
            }
            PSHead.DoAnim(friend.Suffix, false);
            PSWeapon.DoAnim(friend.weaponPic, false);
            if (friend.nickname.Length > 8)
            {
                STContinueName.Text = friend.nickname.Substring(0, 8) + "...";
            }
            else
            {
                STContinueName.Text = friend.nickname;
            }
        }
    }
    private void ClickAddNetFriend()
    {
        // The button shrinks before validation, so it hides even when the index is invalid.
        iTween.ScaleTo(TrBtnIniviteFriend.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.spring));
        if (iFriendIndex < 0 || iFriendIndex >= PublicHolder.Instance.GlobalData.ListOfContinueNinja.Count)
        {
            return;
        }
        CSGlobalData.ContinueNinjaProperty ninja_get = PublicHolder.Instance.GlobalData.ListOfContinueNinja[iFriendIndex];
        if (ninja_get == null)
        {
            return;
        }
        // Removing before adding keeps a single subscription when the button is pressed
        // repeatedly.
        PublicHolder.Instance.NetworkCallback.Callback_AddFriendWithID_Event -= OnAddFriendWithID;
        PublicHolder.Instance.NetworkCallback.Callback_AddFriendWithID_Event += OnAddFriendWithID;
        // The wait circle shown here is hidden in OnAddFriendWithID.
        CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
        PublicHolder.Instance.GlobalData.client.AddFriendWithID(PublicHolder.Instance.GlobalData.myId, ninja_get.Id, true);
        print(" my id is " + PublicHolder.Instance.GlobalData.myId + " friend id is " + ninja_get.Id );
    }

    void OnAddFriendWithID(bool isSuccess, DataFormat.Table tab)
    {
        // The first cell of the result table holds the result code parsed below.
        print(" add friend success" + (tab != null ? tab.Value[0][0] : string.Empty));
        // Unsubscribing first limits the handler to one run per request.
        PublicHolder.Instance.NetworkCallback.Callback_AddFriendWithID_Event -= OnAddFriendWithID;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;

        CSGlobalData.ContinueNinjaProperty ninja_get = PublicHolder.Instance.GlobalData.ListOfContinueNinja[iFriendIndex];
        if (isSuccess && tab != null)
        {
            int result = 0;
            if (!int.TryParse(tab.Value[0][0], out result))
            {
                print("Add friend error " + tab.Value[0][0]);
            }
            else
            {
                // Codes 0 and -2 show the success text wrapped around the player's name for 2
                // seconds. Codes -6, -1, -3 and -5 each pick their own word entry, and any other
                // code picks a generic one, shown for 3 seconds.
                if (result == 0 || result == -2)
                {
                    CSReceiveRewardDialog.Instance.ShowReceivedWord( PublicHolder.Instance.WordsInNinja.StrWordsInContinueInfo[0] + ninja_get.Name +  PublicHolder.Instance.WordsInNinja.StrWordsInContinueInfo[1], 2f);
                }
                else
                {
                    string _word = string.Empty;
                    switch (result)
                    {
                        case -6:
                            _word =  PublicHolder.Instance.WordsInNinja.StrWordsInContinueInfo[2];
                            break;
                        case -1:
                            _word =  PublicHolder.Instance.WordsInNinja.StrWordsInContinueInfo[3];
                            break;
                        case -3:
                            _word =  PublicHolder.Instance.WordsInNinja.StrWordsInContinueInfo[4];
                            break;
                        case -5:
                            _word =  PublicHolder.Instance.WordsInNinja.StrWordsInContinueInfo[5];
                            break;
                        default:
                            _word =  PublicHolder.Instance.WordsInNinja.StrWordsInContinueInfo[6];
                            break;
                    }
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(_word, 3f);

                }
            }


        }
    }

    void OnDisable()
    {
        // Disabling the entry destroys it rather than keeping it for reuse.
        Destroy(gameObject);
    }
}
