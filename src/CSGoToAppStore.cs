/*
 * Runs a rate-the-app prompt that stays fixed in front of the main camera. "Later" just destroys
 * it. "Go" locks the buttons for three seconds and makes sure the client is connected,
 * reconnecting first if the heartbeat fails. It then asks the server to record the share, and on
 * result code 0 it applies the returned bank values, stores a PlayerPrefs flag, opens the rating
 * and closes the prompt. Every event handler unsubscribes itself, and OnDestroy removes them all.
 */
using UnityEngine;
using ClientProvider;
using DataFormat;

public class CSGoToAppStore : MonoBehaviour
{
    public Vector3 vPosOnCamera;

    /// <summary>
    /// Parenting to the camera keeps the prompt at vPosOnCamera however the camera moves.
    /// </summary>
    void Start()
    {
        transform.parent = Camera.mainCamera.transform;
        transform.localPosition = vPosOnCamera;
    }

    void ClickLaterRate()
    {
        if (CSBtnManager.singleBtnManager.isBtnNotWork)
        {
            return;
        }

        Destroy(gameObject);
    }
    
    void ClickGoToRate()
    {
        if (CSBtnManager.singleBtnManager.isBtnNotWork)
        {
            return;
        }

        CSBtnManager.singleBtnManager.DisableBtn(3f);

        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            // Removing the handler before adding it keeps a repeated click from registering
            // OnClickGoToRate twice.
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickGoToRate;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnClickGoToRate;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            OnClickGoToRate(true);
        }
    }
    
    void OnClickGoToRate(bool isSuccess)
    {
        print(" on click go to rate" + isSuccess);
        // The handler detaches on its first call, so it handles one network status change per
        // click.
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickGoToRate;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_Share2AppStoreAndReward_Event -= OnShare2AppStoreAndReward;
            PublicHolder.Instance.NetworkCallback.Callback_Share2AppStoreAndReward_Event += OnShare2AppStoreAndReward;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.client.Share2AppStoreAndReward(PublicHolder.Instance.GlobalData.myId, true);            
        }
    }
    
    void OnShare2AppStoreAndReward(bool isSuccess, Table tab)
    {
        print("OnShare2AppStoreAndReward" + isSuccess + tab);
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_Share2AppStoreAndReward_Event -= OnShare2AppStoreAndReward;
        if (isSuccess && tab != null)
        {
            var code = 0;
            // The first cell of the first row is the result code, and a value that does not parse
            // counts as code 0.
            if (!int.TryParse(tab.Value[0][0], out code))
                code = 0;

            switch (code)
            {
                case 0:
                    // Only code 0 sets the flag and opens the rating; any other code shows a
                    // message and closes the prompt without a reward.
                    PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][2], tab.Value[0][1], true);
                    PlayerPrefs.SetString("IsRatingAppStore", "1");
                    PublicHolder.rateApp();
                    Destroy(gameObject);
                    break;
                default:
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInFriendWindow[4], 2.0f);
                    Destroy(gameObject);
                    break;
            }
        }
        // This runs on every reply, failures included, so the buttons unlock even when no reward
        // arrives.
        CSBtnManager.singleBtnManager.isBtnNotWork = false;
    }

    /// <summary>
    /// Detaches both handlers so that late network callbacks cannot reach the destroyed object.
    /// </summary>
    void OnDestroy()
    {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickGoToRate;
        PublicHolder.Instance.NetworkCallback.Callback_Share2AppStoreAndReward_Event -= OnShare2AppStoreAndReward;
    }
}
