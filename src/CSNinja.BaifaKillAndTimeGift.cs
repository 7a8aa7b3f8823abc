/*
 * Clears nearby enemies for the Baifa god skill and runs the time-limited gift flow. The kill
 * routine scans both enemy lists and the friend ninja, turning anything close ahead of the ninja
 * into energy before removing it. The gift flow is a chain of one-shot callbacks:
 * ClickTimeLimitGift checks isShowGiftBox and isSyncTimeGift, ShowTimeGift makes sure the server
 * connection is alive, OnShowTimeGift requests the shop package, and OnInitialTimerGift rebuilds
 * AllTimerGift from the returned table before ShowTimeGiftBtn spawns the button. Each callback
 * unsubscribes itself on entry and hides the wait circle shown before its request.
 */
using UnityEngine;
using System;
using DataFormat;

public partial class CSNinja : MonoBehaviour
{
    public void BaifaGodSkillKillEnemy()
    {
        // Walking the list from the end means an entry dropped from it during the loop cannot
        // shift the entries still to be visited.
        for (int i = PublicHolder.Instance.GlobalData.AllSmallEnemys.Count - 1; i >= 0; i--)
        {
            if (PublicHolder.Instance.GlobalData.AllSmallEnemys[i] != null && PublicHolder.Instance.GlobalData.AllSmallEnemys[i].activeSelf)
            {
                // Anything left of myTrans.x + 50 is hit, including enemies already behind the
                // ninja; with the ninja at x = 100, an enemy at 149 is caught and one at 150 is
                // not.
                if (PublicHolder.Instance.GlobalData.AllSmallEnemys[i].transform.position.x < myTrans.position.x + 50)
                {
                    EnemyTurnToEnergy(PublicHolder.Instance.GlobalData.AllSmallEnemys[i].transform.position, 3, false, false);
                    PublicHolder.Instance.GlobalData.AllSmallEnemys[i].SendMessage("DestroySelf");
                }
            }
        }
        for (int i = PublicHolder.Instance.GlobalData.AllEnemys.Count - 1; i >= 0; i--)
        {
            if (PublicHolder.Instance.GlobalData.AllEnemys[i] != null && PublicHolder.Instance.GlobalData.AllEnemys[i].activeSelf)
            {
                if (PublicHolder.Instance.GlobalData.AllEnemys[i].transform.position.x < myTrans.position.x + 50)
                {
                    // The third argument is true here and false in the small-enemy loop; otherwise
                    // the two passes are the same.
                    EnemyTurnToEnergy(PublicHolder.Instance.GlobalData.AllEnemys[i].transform.position, 3, true, false);
                    PublicHolder.Instance.GlobalData.AllEnemys[i].SendMessage("DestroySelf");
                }
            }
        }
        //friend
        if (this.TrFriendNinja.GetComponent<CSNinjaCustomer>().isShowOnScreen)
        {
            if (this.TrFriendNinja.position.x < myTrans.position.x + 50 && this.TrFriendNinja.gameObject.activeSelf)
            {
                // A friend ninja caught in range is dismissed and leaves a coin placed 30 units
                // nearer the camera on z and parented to the main camera so it moves with the
                // view; CustomerExp runs 0.08 s later.
                this.Invoke("CustomerExp", 0.08f);
                this.TrFriendNinja.gameObject.SendMessage("DismissOnScreen");
                GameObject obj = (GameObject)Instantiate(this.ObjFriendCoin, this.TrFriendNinja.transform.position + new Vector3(0, 0, -30), Quaternion.identity);
                obj.transform.parent = Camera.mainCamera.transform;
            }
        }
    }

    #region Synchronize Time Limit Gift Init Method
    public void ClickTimeLimitGift()
    {
        if (!PublicHolder.Instance.GlobalData.isShowGiftBox)
        {
            // With the gift box off, no server request is sent; a button is made only if none
            // exists yet.
            if (this.theObjLimitBtn == null) this.ShowTimeGiftBtn();
            return;
        }

        if (!this.isSyncTimeGift)
        {
            return;
        }
        
        // The flag is cleared before the request, so repeated clicks return at the check above
        // until it is set true again.
        this.isSyncTimeGift = false;
        if (PublicHolder.Instance.GlobalData.AllTimerGift == null)
        {
            PublicHolder.Instance.GlobalData.AllTimerGift = new CSTimerLimitGift_Data();

            this.ShowTimeGift();
        }
        else
        {
            this.ShowTimeGift();
        }
    }

    private void ShowTimeGift()
    {
        // When the heartbeat fails, the request waits for the next network status change; removing
        // the handler before adding it keeps repeated calls from subscribing it twice.
        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= this.OnShowTimeGift;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += this.OnShowTimeGift;

            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else 
        {
            this.OnShowTimeGift(true);
        }
    }

    private void OnShowTimeGift(bool isSuccess)
    {
        // The handler removes itself so later status changes do not restart the gift request.
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= this.OnShowTimeGift;

        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_GetShopPackage_Event -= this.OnInitialTimerGift;
            PublicHolder.Instance.NetworkCallback.Callback_GetShopPackage_Event += this.OnInitialTimerGift;

            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.client.GetShopPackage(PublicHolder.Instance.GlobalData.myId, true);
        }
    }

    private void OnInitialTimerGift(bool isSuccess, Table tab)
    {
        PublicHolder.Instance.NetworkCallback.Callback_GetShopPackage_Event -= this.OnInitialTimerGift;

        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        // A failed or empty response leaves the existing gift data untouched and only logs.
        if (isSuccess && tab != null && tab.Value != null)
        {
            PublicHolder.Instance.GlobalData.AllTimerGift.ClearGiftData();
            for (int i = 0; i < tab.Value.Count; i++)
            {
                // get gift id
                int giftID = 0;
                // Rows whose first column is not an integer are skipped; every other field that
                // fails to parse stays 0. Each kept row is read up to column 14, so it needs at
                // least 15 columns.
                if (!int.TryParse(tab.Value[i][0], out giftID))
                {
                    continue;
                }

                // get amount
                int amount;
                int.TryParse(tab.Value[i][1], out amount);

                // get goldCount
                int goldCount;
                int.TryParse(tab.Value[i][2], out goldCount);

                // get endTime
                int bound; int seconds; int hours; int months;
                int.TryParse(tab.Value[i][3], out bound);
                int.TryParse(tab.Value[i][4], out seconds);
                int.TryParse(tab.Value[i][5], out hours);
                int.TryParse(tab.Value[i][6], out months);

                int itemTypeI; int itemCountI;
                int.TryParse(tab.Value[i][7], out itemTypeI);
                int.TryParse(tab.Value[i][8], out itemCountI);

                int itemTypeR; int itemCountR;
                int.TryParse(tab.Value[i][9], out itemTypeR);
                int.TryParse(tab.Value[i][10], out itemCountR);

                int destType; int destQlty;
                int.TryParse(tab.Value[i][11], out destType);
                int.TryParse(tab.Value[i][12], out destQlty);

                int extraValue1; int extraValue2;
                int.TryParse(tab.Value[i][13], out extraValue1);
                int.TryParse(tab.Value[i][14], out extraValue2);

                // ready
                if (goldCount > 0)
                {
                    // A row is stored only when it costs gold and at least one reward pair is
                    // fully positive; gold 60 with itemTypeI 2, itemCountI 0, itemTypeR 3,
                    // itemCountR 5 passes through the second pair.
                    if ((itemTypeI > 0 && itemCountI > 0) || 
                        (itemTypeR > 0 && itemCountR > 0) || 
                        (destType > 0 && destQlty > 0) ||
                        (destType > 0 && destQlty > 0))
                    {
                        PublicHolder.Instance.GlobalData.AllTimerGift.Add_TimerGift(giftID, amount, goldCount,
                            bound, seconds, hours, months, 
                            itemTypeI, itemCountI,
                            itemTypeR, itemCountR,
                            destType, destQlty,
                            extraValue1, extraValue2);
                    }
                }
            }

            this.ShowTimeGiftBtn();
        }
        else
        {
            PublicHolder.Instance.GlobalData.Logger(" something wrong when require time limit gift ", false);
        }
    }

    private void ShowTimeGiftBtn()
    {
        // && binds before ||, so the button is rebuilt when the gift box is off, or when gift data
        // exists and its end time is still later than the local clock. Any existing button is
        // destroyed first so only one instance remains.
        if (!PublicHolder.Instance.GlobalData.isShowGiftBox ||
            PublicHolder.Instance.GlobalData.AllTimerGift != null && PublicHolder.Instance.GlobalData.AllTimerGift.GetEndTimeGiftTime() > System.DateTime.Now)
        {
            if (theObjLimitBtn != null)
            {
                Destroy(this.theObjLimitBtn);
            }

            this.theObjLimitBtn = (GameObject)Instantiate(this.ObjLimitBtn);
        }
    }
    #endregion
}
