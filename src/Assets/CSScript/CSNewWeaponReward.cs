/*
 * A popup that claims an upgrade benefit: the close button asks for type 2 and the finish button
 * for type 3. TakeUpgradeBenefit stores the type and checks the heartbeat; without one it
 * subscribes BeforeTakeUpgradeBenefit to the network status event and calls EnableServer(false).
 * BeforeTakeUpgradeBenefit sends the request on success, and OnTakeUpgradeBenefit applies the
 * reply according to the stored type and closes the popup.
 */
using UnityEngine;
using DataFormat;
using ClientProvider;

public class CSNewWeaponReward : MonoBehaviour
{
    /// <summary>
    /// Set before each request and read when the reply arrives to choose how the reply row is read.
    /// </summary>
    uint BenefitType;
    void ClickCloseBtn()
    {
        TakeUpgradeBenefit(2);
    }

    void BeforeTakeUpgradeBenefit(bool isSuccess)
    {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= BeforeTakeUpgradeBenefit;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;

        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_TakeUpgradeBenifit_Event -= OnTakeUpgradeBenefit;
            PublicHolder.Instance.NetworkCallback.Callback_TakeUpgradeBenifit_Event += OnTakeUpgradeBenefit;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.client.TakeUpgradeBenifit(PublicHolder.Instance.GlobalData.myId, (byte)BenefitType, true);
        }
    }

    /// <summary>
    /// Reply row for type 2: cell 0 result, 1 weapon instance id, 2 coins, 3 iron hammers; for type
    /// 3: cell 0 result, 1 jade, 2 iron hammers, 3 silver keys. A failed or null reply only hides
    /// the wait circle and leaves the popup open.
    /// </summary>
    void OnTakeUpgradeBenefit(bool isSuccess,Table tab)
    {
        PublicHolder.Instance.GlobalData.Logger(" on take upgrade benefit " + tab);

        PublicHolder.Instance.NetworkCallback.Callback_TakeUpgradeBenifit_Event -= OnTakeUpgradeBenefit;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;

        if (isSuccess && tab != null)
        {
            int _takeBack = -1;
            // An unparsable result becomes 0, which counts as not granted.
            int.TryParse(tab.Value[0][0], out _takeBack);

            switch (BenefitType)
            {
                case 2:
                    // The weapon is added under the returned instance id, which is also stored for
                    // the new-weapon guide before the guide starts; if the id does not parse,
                    // nothing is applied but the popup still closes.
                    if (_takeBack > 0)
                    {
                        ulong _instId;
                        if(ulong.TryParse(tab.Value[0][1],out _instId))
                        {
                            BanUIController.Instance.AddWeapon(_instId, 505, 1);
                            PublicHolder.Instance.GlobalData.uNewWeaponGuideInstID = _instId;
                            PublicHolder.Instance.GlobalData.Bank.ResetCoin(tab.Value[0][2], true);
                            PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Hammer_Iron, tab.Value[0][3]);
                            CSNinja.singleNinja.GenerateNewWeaponGuide();                            
                        }
                    }
                    else
                    {
                        PublicHolder.Instance.GlobalData.Logger(" exception on take upgrade benefit 2");
                    }
                    Destroy(this.gameObject);
                    break;
                case 3:
                    if (_takeBack > 0)
                    {
                        PublicHolder.Instance.GlobalData.Bank.ResetJade(tab.Value[0][1], true);
                        PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Hammer_Iron, tab.Value[0][2]);
                        PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Key_Silver, tab.Value[0][3]);
                    }
                    else
                    {
                        PublicHolder.Instance.GlobalData.Logger(" exception on take upgrade benefit 3");
                    }

                    // Cleared whether or not the benefit was granted.
                    PublicHolder.Instance.GlobalData.isNewWeaponFinish = false;
                    Destroy(this.gameObject);
                    break;
            }
        }
    }

    void ClickFinishBtn()
    {
        TakeUpgradeBenefit(3);
    }

    void TakeUpgradeBenefit(uint _type)
    {
        BenefitType = _type;

        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= BeforeTakeUpgradeBenefit;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += BeforeTakeUpgradeBenefit;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            BeforeTakeUpgradeBenefit(true);
        }
    }
}
