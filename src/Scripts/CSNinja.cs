/*
 * Runs the player ninja's social screens, in-run rival appearances, treasure purchases and skill
 * effects. The friend, rank and domain handlers pose the shared TrFriendNinja inside a freshly
 * instantiated friend window, and CloseFriendWindow moves it back out before destroying that
 * window. ShowFriendNinja re-schedules itself through Invoke, walking iFriendIndex down
 * ListAllCharacter to bring rivals on screen during a Normal run. A purchase runs HandleOpenItem,
 * then OnHandleOpenItem after a heartbeat or network status change, then OnBuySkillBalls and
 * CheckOpenItems, ending in UpdateOpenItemView. The skill methods replace earlier effect objects
 * held in fields, and all but CheckWaterBlade clear the one-shot isFiveYuanJian flag when they
 * read it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameProto;

public partial class CSNinja : MonoBehaviour
{
    /// <summary>
    /// Opens the detail window for entry _idx of the friends list, or of the competition list when
    /// isRankList is true, after posing TrFriendNinja with that entry's ninja, skin and weapon.
    /// </summary>
    public void ClickFriendBtn(int _idx, bool isRankList = false)
    {
        // Bad indices return at once. In rank mode the call also returns when either the friend or
        // the competition collection is empty, so _idx 0 with no friends returns even if
        // competitions exist.
        if ((!isRankList && (_idx < 0 || _idx >= PublicHolder.Instance.GlobalData.AllFriends.Count)) || (isRankList && ((_idx < 0 || _idx >= PublicHolder.Instance.GlobalData.AllCompetitions.Count) || (PublicHolder.Instance.GlobalData.AllFriends.Count == 0) || (PublicHolder.Instance.GlobalData.AllCompetitions.Count == 0))))
        {
            return;
        }

        // No window opens while isBonus is set.
        if (isBonus)
        {
            return;
        }

        {
            CSGlobalData.CharacterDetails charDetail = null;

            // CloseFriendWindow hides the ninja, so it is switched back on before its look and
            // animation are set.
            if (!TrFriendNinja.gameObject.activeSelf)
            {
                TrFriendNinja.gameObject.SetActive(true);
            }

            // Both branches below fill these three values, and the shared code after them uses
            // them to dress the ninja.
            int friendIndex;
            string weaponPic;
            byte skinIndex;

            if (!isRankList)
            {
                if (PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[_idx] == null)
                {
                    return;
                }
                CSGlobalData.FriendProperty fp = PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[_idx];
                charDetail = fp.CharDetails;

                // When the entry is the player, the ninja in use replaces the stored one.
                // RefreshMyCharacterDetail then rebuilds this entry's detail lists in place from
                // local data.
                if (fp.id == PublicHolder.Instance.GlobalData.myId)
                {
                    friendIndex = (int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName;

                    RefreshMyCharacterDetail(ref charDetail); 
                }
                else
                {
                    friendIndex = (int)fp.ninja;
                    // Finds the detail row for the entry's current ninja and copies the entry's
                    // level, skin, weapon and weapon level into it. If no row matches, the detail
                    // lists stay as they are.
                    CSGlobalData.FriendDetail the1DetailFriend = charDetail.ListFriendDetail.Find(delegate (CSGlobalData.FriendDetail obj) { return obj.NinjaIndex == (uint)fp.ninja; });
                    if (the1DetailFriend != null)
                    {
                        the1DetailFriend.NinjaIndex = (uint)fp.ninja;
                        the1DetailFriend.NinjaLv = fp.NinjaLevel;
                        the1DetailFriend.SkinIndex = fp.SkinIndex;
                        the1DetailFriend.WeaponId = (uint)fp.weaponID;
                        the1DetailFriend.WeaponLv = (uint)fp.SwordLevel;
                        // The star count is looked up from the weapon id rather than read from the
                        // entry.
                        the1DetailFriend.WeaponStar = PublicHolder.Instance.GlobalData.GetWeaponStarByID(fp.weaponID);
                    }
                }
                skinIndex = fp.SkinIndex;
                weaponPic = fp.weaponPic;

                // XiaoShimei plays "run-girl", Baifa plays "run-white" and every other ninja plays
                // "run". ClickDomainInfo and the rank branch use the same mapping.
                if (fp.ninja == NinjaName.XiaoShimei)
                {
                    Anim_FriendNinja.animation.Play("run-girl");
                }
                else if (fp.ninja == NinjaName.Baifa)
                {
                    Anim_FriendNinja.animation.Play("run-white");
                }
                else
                {
                    Anim_FriendNinja.animation.Play("run");
                }
            }
            else
            {
                // Mirrors the friend branch, but reads a CompetitionProperty from the competition
                // list.
                if (PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition[_idx] == null)
                {
                    return;
                }
                CSGlobalData.CompetitionProperty cp = PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition[_idx];
                charDetail = cp.CharDetails;

                if (cp.id == PublicHolder.Instance.GlobalData.myId)
                {
                    friendIndex = (int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName;

                    RefreshMyCharacterDetail(ref charDetail); 
                }
                else
                {
                    friendIndex = (int)cp.ninja;
                    CSGlobalData.FriendDetail the1DetailFriend = charDetail.ListFriendDetail.Find(delegate (CSGlobalData.FriendDetail obj) { return obj.NinjaIndex == (uint)cp.ninja; });
                    if (the1DetailFriend != null)
                    {
                        the1DetailFriend.NinjaIndex = (uint)cp.ninja;
                        the1DetailFriend.NinjaLv = cp.NinjaLevel;
                        the1DetailFriend.SkinIndex = cp.SkinIndex;
                        the1DetailFriend.WeaponId = (uint)cp.weaponID;
                        the1DetailFriend.WeaponLv = (uint)cp.SwordLevel;
                        the1DetailFriend.WeaponStar = PublicHolder.Instance.GlobalData.GetWeaponStarByID(cp.weaponID);
                    }
                }
                skinIndex = cp.SkinIndex;
                weaponPic = cp.weaponPic;

                if (cp.ninja == NinjaName.XiaoShimei)
                {
                    Anim_FriendNinja.animation.Play("run-girl");
                }
                else if (cp.ninja == NinjaName.Baifa)
                {
                    Anim_FriendNinja.animation.Play("run-white");
                }
                else
                {
                    Anim_FriendNinja.animation.Play("run");
                }
            }

            // A null detail object only logs a message, and no window opens.
            if (charDetail != null)
            {
                CSNinjaCustomer friendCustomer = TrFriendNinja.GetComponent<CSNinjaCustomer>();

                // Clears the name label, which ShowFriendNinja fills during a run.
                friendCustomer.STName.Text = string.Empty;
                friendCustomer.PSWeapon.DoAnim(weaponPic, false);
                ChangeFriendNinjaOutLook("ninja" + friendIndex.ToString(), skinIndex);
                // ifriend keeps the index that was handed to the window.
                ifriend = _idx;
                AddSkirtToCustomer((NinjaName)friendIndex, skinIndex);


                // Turns the dimmer on and fades it to alpha 0.5 over 0.2 s. CloseFriendWindow
                // fades it back to 0.
                theBlack.active = true;
                iTween.ColorTo(theBlack, iTween.Hash("a", 0.5f, "time", 0.2f));

                // Each call creates a new window. Its reference is kept so CloseFriendWindow can
                // destroy it.
                TheNewFriendWindow = GameObject.Instantiate(ObjNewFriendWindow) as GameObject;
                TheNewFriendWindow.GetComponent<CSFriendWindow>().ShowFriendWindow(ifriend, isRankList);
                TheNewFriendWindow.GetComponent<CSFriendWindow>().SetScrollList(charDetail.ListFriendDetail);
                TheNewFriendWindow.GetComponent<CSFriendWindow>().SetDragonInfo(charDetail.ListDragon);

                TheNewFriendWindow.GetComponent<CSFriendWindow>().SetPvPWin((int)charDetail.PvpWin);

                // Parenting the ninja to the window makes it move and draw with the window. The
                // local pose (-80, -17, -5) with no rotation sets its place in the window.
                TrFriendNinja.transform.parent = TheNewFriendWindow.transform;
                TrFriendNinja.localPosition = new Vector3(-80, -17, -5);
                TrFriendNinja.localEulerAngles = Vector3.zero;
            }
            else
            {
                PublicHolder.Instance.GlobalData.Logger(" click friend btn exception .");
            }
        }
    }

    /// <summary>
    /// Rebuilds both lists from local data. Because the lists are cleared and refilled in place,
    /// the entry that owns _CharDetails also sees the new contents. A ninja row is added for each
    /// unlocked index i below NinjaKind, carrying its level, skin, weapon id, weapon level and
    /// weapon star.
    /// </summary>
    void RefreshMyCharacterDetail(ref CSGlobalData.CharacterDetails _CharDetails)
    {
        _CharDetails.ListFriendDetail.Clear();
        for (int i = 0; i < PublicHolder.Instance.GlobalData.NinjaKind; i++)
        {
            int starIndex = 0;
            if (!PublicHolder.Instance.GlobalData.NinjaList[i].IsLocked)
            {
                CSGlobalData.NinjaProperty ninja = PublicHolder.Instance.GlobalData.NinjaList[i];
                starIndex = PublicHolder.Instance.GlobalData.GetWeaponStarByID(ninja.Weapon.weaponID);
                _CharDetails.ListFriendDetail.Add(new CSGlobalData.FriendDetail((uint)i, (uint)ninja.Level, ninja.SkinIndex, (uint)ninja.Weapon.weaponID, (uint)ninja.Weapon.curLevel, starIndex));
            }
        }

        _CharDetails.ListDragon.Clear();

        // Dragon slot 0 is skipped and indices are shifted down by one. With DragonKind 4,
        // DragonList[1..3] are checked and any unlocked ones are stored as DragonIndex 0..2.
        for (int i = 0; i < PublicHolder.Instance.GlobalData.DragonKind - 1; i++)
        {
            if (!PublicHolder.Instance.GlobalData.DragonList[i + 1].IsLocked)
            {
                ViewDragonInfoData curDrInfoData = new ViewDragonInfoData();
                curDrInfoData.DragonIndex = (uint)i;
                curDrInfoData.DragonLevel = PublicHolder.Instance.GlobalData.DragonList[i + 1].Level;
                _CharDetails.ListDragon.Add(curDrInfoData);
            }
        }
    }

    /// <summary>
    /// Clicks the domain info. 排行榜 按单个好友界面
    /// </summary>
    /// <param name="_Domain">_Domain.</param>
    public void ClickDomainInfo(CSGlobalData.DomainProperty _Domain)
    {
        // A null domain does nothing. Unlike ClickFriendBtn, this path has no bonus check and no
        // null check on the detail object.
        if (_Domain != null)
        {
            CSGlobalData.CharacterDetails charDetail = _Domain.CharDetails;

            if (!TrFriendNinja.gameObject.activeSelf)
            {
                TrFriendNinja.gameObject.SetActive(true);
            }

            // For the player's own domain, _Domain.Ninja itself is overwritten with the ninja in
            // use, and the detail lists are rebuilt from local data.
            if (_Domain.ID == PublicHolder.Instance.GlobalData.myId)
            {
                _Domain.Ninja = PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName;

                RefreshMyCharacterDetail(ref charDetail);
            }

            if (_Domain.Ninja == NinjaName.XiaoShimei)
            {
                Anim_FriendNinja.animation.Play("run-girl");
            }
            else if (_Domain.Ninja == NinjaName.Baifa)
            {
                Anim_FriendNinja.animation.Play("run-white");
            }
            else
            {
                Anim_FriendNinja.animation.Play("run");
            }


            // Looks come straight from the domain's Ninja and SkinIndex, with no friend-list
            // lookup.
            AddSkirtToCustomer(_Domain.Ninja, _Domain.SkinIndex);
            ChangeFriendNinjaOutLook("ninja" + ((int)_Domain.Ninja).ToString(), _Domain.SkinIndex);

            theBlack.active = true;
            iTween.ColorTo(theBlack, iTween.Hash("a", 0.5f, "time", 0.2f));

            TheNewFriendWindow = GameObject.Instantiate(ObjNewFriendWindow) as GameObject;
            // The domain view fills the window through ShowDomainInfo instead of ShowFriendWindow.
            TheNewFriendWindow.GetComponent<CSFriendWindow>().ShowDomainInfo(_Domain);
            TheNewFriendWindow.GetComponent<CSFriendWindow>().SetScrollList(charDetail.ListFriendDetail);
            TheNewFriendWindow.GetComponent<CSFriendWindow>().SetDragonInfo(charDetail.ListDragon);

            TheNewFriendWindow.GetComponent<CSFriendWindow>().SetPvPWin((int)charDetail.PvpWin);

            TrFriendNinja.transform.parent = TheNewFriendWindow.transform;
            // The weapon animation is set here, after reparenting. ClickFriendBtn sets it before.
            TrFriendNinja.GetComponent<CSNinjaCustomer>().PSWeapon.DoAnim(_Domain.weaponPic,false);
            TrFriendNinja.localPosition = new Vector3(-80, -17, -5);
            TrFriendNinja.localEulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// Rejects bad or null entries, asks the server to give energy from the player to that friend,
    /// and sets the next allowed time locally to server time plus 90 minutes without waiting for a
    /// reply.
    /// </summary>
    public void ClickSendEnergy(int _idx)
    {
        if (_idx < 0 || _idx >= PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend.Count || PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[_idx] == null)
        {
            return;
        }

        uint tempFriendID = PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[_idx].id;

        PublicHolder.Instance.GlobalData.client.GiveEnergy(PublicHolder.Instance.GlobalData.myId, tempFriendID,false);
        PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[_idx].nextGiveEnergy = PublicHolder.Instance.GlobalData.ServerTime.AddMinutes(90);
    }

    /// <summary>
    /// Reparents the ninja to the camera's parent before any window is destroyed. Destroying a
    /// window also destroys its children, so the shared ninja would be lost without this step.
    /// </summary>
    public void CloseFriendWindow()
    {
        TrFriendNinja.transform.parent = Camera.mainCamera.transform.parent;
        // Moves the ninja to local y 200 and keeps its x and z.
        TrFriendNinja.localPosition = new Vector3(TrFriendNinja.localPosition.x, 200, TrFriendNinja.localPosition.z);

        if (theFriendWindow != null)
        {
            Destroy(theFriendWindow);
        }

        if (TheNewFriendWindow != null)
        {
            Destroy(TheNewFriendWindow);
        }

        // Fades the dimmer to alpha 0 over 0.3 s, then iTween calls BlackATo0 on this object.
        iTween.ColorTo(theBlack, iTween.Hash("a", 0, "time", 0.3f, "oncomplete", "BlackATo0", "oncompletetarget", gameObject));

        TrFriendNinja.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs a self-rescheduling check, in Normal mode only. While the background changes it retries
    /// every 0.2 s. When the run score beats the current character's weekly best, that character is
    /// shown on screen and the index moves down.
    /// </summary>
    void ShowFriendNinja()
    {
        if (PublicHolder.Instance.GlobalData.theGameMode != GameMode.Normal)
        {
            return;
        }

        if (isChangingBG)
        {
            Invoke("ShowFriendNinja", 0.2f);
            return;
        }

        // An index outside the list ends the chain, since nothing is re-invoked.
        if (iFriendIndex < 0 || iFriendIndex > PublicHolder.Instance.GlobalData.ListAllCharacter.Count - 1)
            return;

        // Skips the player's own entry by stepping down once. If that leaves -1, the chain stops.
        if (PublicHolder.Instance.GlobalData.ListAllCharacter[iFriendIndex].id == PublicHolder.Instance.GlobalData.myId)
        {
            iFriendIndex--;

            if (iFriendIndex < 0)
            {
                return;
            }
        }

        try
        {
            // Score_Total is cast to int and must be strictly greater. A score of 1500.9 against a
            // weekly best of 1500 becomes 1500 and does not trigger. A null entry falls to the 0.2
            // s re-poll.
            if (PublicHolder.Instance.GlobalData.ListAllCharacter[iFriendIndex] != null && (int)Score_Total > PublicHolder.Instance.GlobalData.ListAllCharacter[iFriendIndex].thisWeekHighScore)
            {
                // The character is only placed when the customer is not already shown and the
                // ninja's world y is above 100. Otherwise the check repeats every 0.2 s.
                if (!TrFriendNinja.GetComponent<CSNinjaCustomer>().isShowOnScreen)
                {
                    if (TrFriendNinja.position.y > 100f)
                    {
                        if (!TrFriendNinja.gameObject.activeSelf)
                        {
                            TrFriendNinja.gameObject.SetActive(true);
                        }

                        TrFriendNinja.collider.enabled = true;

                        CSNinjaCustomer friendCustomer = TrFriendNinja.GetComponent<CSNinjaCustomer>();

                        int friendIndex = (int)PublicHolder.Instance.GlobalData.ListAllCharacter[iFriendIndex].ninja;
                        string name = PublicHolder.Instance.GlobalData.ListAllCharacter[iFriendIndex].nickname;

                        friendCustomer.PSWeapon.DoAnim(PublicHolder.Instance.GlobalData.ListAllCharacter[iFriendIndex].weaponPic, false);

                        ChangeFriendNinjaOutLook("ninja" + friendIndex.ToString(), PublicHolder.Instance.GlobalData.ListAllCharacter[iFriendIndex].SkinIndex);
                        AddSkirtToCustomer((NinjaName)friendIndex, PublicHolder.Instance.GlobalData.ListAllCharacter[iFriendIndex].SkinIndex);

                        friendCustomer.STName.Text = name;
                        friendCustomer.ShowOnScreen(iFriendIndex);
                        friendCustomer.isShowOnScreen = true;
                        // After a character is shown, the next-lower entry is checked 5 s later.
                        // When none remain, the chain ends.
                        iFriendIndex--;

                        if (iFriendIndex >= 0)
                        {
                            // 5s后再检查是否出现好友
                            Invoke("ShowFriendNinja", 5);
                        }
                    }
                    else
                    {
                        Invoke("ShowFriendNinja", 0.2f);
                    }
                }
                else
                {
                    Invoke("ShowFriendNinja", 0.2f);
                }
            }
            else
            {
                Invoke("ShowFriendNinja", 0.2f);
            }
        }
        catch (Exception e)
        {
            // An exception is logged and ends the chain, because no further Invoke is scheduled.
            PublicHolder.Instance.GlobalData.Logger(" exception show friend ninja" + e.Message);
        }
    }

    /// <summary>
    /// Splits on ',' or ';' into exactly five ints. Text after the last separator is never added.
    /// "3,4;;7" parses as 3, 4 and 0 (from the empty token), drops the 7, and pads to [3,4,0,0,0].
    /// </summary>
    void StringTurnToIntList(string strToTurn, List<int> listToTurn)
    {
        listToTurn.Clear();

        string tempstring = string.Empty;

        for (int i = 0; i < strToTurn.Length; i++)
        {
            if (strToTurn[i].ToString() == "," || strToTurn[i].ToString() == ";")
            {
                int idx = 0;
                // TryParse leaves idx at 0 for empty or non-numeric tokens.
                int.TryParse(tempstring, out idx);
                listToTurn.Add(idx);

                tempstring = string.Empty;
            }
            else
            {
                tempstring += strToTurn[i].ToString();
            }
        }

        // Short results are padded with zeros up to five entries.
        if (listToTurn.Count < 5)
        {
            int cur = listToTurn.Count;
            for (int i = cur; i < 5; i++)
            {
                listToTurn.Add(0);
            }
        }

        if (listToTurn.Count > 5)
        {
            int cur = listToTurn.Count;
            // Removes from the end backwards, so the indices still to be removed stay valid. Only
            // the first five values are kept.
            for (int i = cur - 1; i >= 5; i--)
            {
                listToTurn.RemoveAt(i);
            }
        }
    }

    #region 打开宝藏

    /// <summary>
    /// Clicks the open item 0.
    /// </summary>
    void ClickOpenItem0()
    {
        // Each of the six button handlers passes its fixed slot number to HandleOpenItem.
        HandleOpenItem(0);
    }

    /// <summary>
    /// Clicks the open item 1.
    /// </summary>
    void ClickOpenItem1()
    {
        HandleOpenItem(1);
    }

    /// <summary>
    /// Clicks the open item 2.
    /// </summary>
    void ClickOpenItem2()
    {
        HandleOpenItem(2);
    }

    /// <summary>
    /// Clicks the open item 3.
    /// </summary>
    void ClickOpenItem3()
    {
        HandleOpenItem(3);
    }

    /// <summary>
    /// Clicks the open item 4.
    /// </summary>
    void ClickOpenItem4()
    {
        HandleOpenItem(4);
    }

    /// <summary>
    /// Clicks the open item 5.
    /// </summary>
    void ClickOpenItem5()
    {
        HandleOpenItem(5);
    }

    /// <summary>
    /// 开水晶，相应宝箱个数减少
    /// </summary>
    /// <param name="_idx"></param>
    void HandleOpenItem(int _idx)
    {
        // isBtnNotWork blocks a second purchase while one is in progress. The slot is saved in
        // iOpenIdx for the later server callback.
        if (csBtnManager.isBtnNotWork)
        {
            return;
        }

        csBtnManager.DisableBtn(5);

        iOpenIdx = _idx;

        uint coin = ListOpenCost[_idx];

        // At title ShangRen or above the price is multiplied by 0.8 and truncated. A cost of 125
        // becomes 100, and 99 becomes 79.
        if ((int)PublicHolder.Instance.GlobalData.Title.Title >= (int)TitleName.ShangRen)
        {
            coin = (uint)((float)coin * 0.8f);
        }

        // If coins are short, the buy-coin prompt opens and the buttons are unblocked. No request
        // is sent.
        if (PublicHolder.Instance.GlobalData.Bank.Coins < coin)
        {
            csBtnManager.ShowBuyCoin(1);
            csBtnManager.isBtnNotWork = false;
            return;
        }

        // If the heartbeat fails, the purchase waits for NetStatusChangedEvent. Removing the
        // handler before adding it keeps at most one subscription.
        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnHandleOpenItem;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnHandleOpenItem;


            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            OnHandleOpenItem(true);
        }
    }

    /// <summary>
    /// Hides the wait circle and unsubscribes itself, so one status change is handled only once. On
    /// success it sends BuySkillBalls for the saved slot, with the same remove-then-add
    /// subscription for the reply.
    /// </summary>
    void OnHandleOpenItem(bool isSuccess)
    {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnHandleOpenItem;

        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_BuySkillBalls_Event -= OnBuySkillBalls;
            PublicHolder.Instance.NetworkCallback.Callback_BuySkillBalls_Event += OnBuySkillBalls;

            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.client.BuySkillBalls(PublicHolder.Instance.GlobalData.myId, (byte)iOpenIdx, 1, true);
        }
    }

    /// <summary>
    /// Reads row 0 of the reply table. A failed call, a null or empty table, or an unparsable first
    /// cell gives code -3, which falls to default. In that case only the flags and wait circle are
    /// reset.
    /// </summary>
    void OnBuySkillBalls(bool isSuccess, DataFormat.Table tab)
    {
        csBtnManager.isBtnNotWork = false;

        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_BuySkillBalls_Event -= OnBuySkillBalls;

        int errorcode = -3;
        if (isSuccess && tab != null && tab.Value.Count > 0)
        {
            if (!int.TryParse(tab.Value[0][0], out errorcode))
            {
                errorcode = -3;
            }
        }

        switch (errorcode)
        {
            // On success, column 3 holds the new coin balance, column 1 the treasure id, column 2
            // the value passed to Treasure.Reset, and column 4 the cost shown in the notice.
            case 0:
                CSAudioControl.singleAudio.PlayAu_UseCoinJade();
                PublicHolder.Instance.GlobalData.Bank.ResetCoin(tab.Value[0][3],true);

                int treasurestate = -1;
                if (!int.TryParse(tab.Value[0][1], out treasurestate))
                {
                    treasurestate = -1;
                }

                // Only ids defined in TreasureName update the treasure counts and the view. For
                // other ids the coin update still applies.
                if (Enum.IsDefined(typeof(TreasureName), (TreasureName)treasurestate))
                {
                    int tempcost = 0;
                    if (!int.TryParse(tab.Value[0][4], out tempcost))
                    {
                        tempcost = 0;
                    }

                    PublicHolder.Instance.GlobalData.Treasure.Reset((TreasureName)treasurestate, tab.Value[0][2]);

                    CheckOpenItems((TreasureName)treasurestate,tempcost);
                }
                break;
            // For code -1, column 1 carries the coin balance, which is applied before the notice
            // is shown.
            case -1:
                PublicHolder.Instance.GlobalData.Bank.ResetCoin(tab.Value[0][1],true);
                CSReceiveRewardDialog.Instance.ShowReceivedWord("忍币不足！");
                break;
            default:
                break;
        }

        csBtnManager.isBtnNotWork = false;
    }

    /// <summary>
    /// 开启之后弹出提示
    /// </summary>
    /// <param name="_treasure"></param>
    void CheckOpenItems(TreasureName _treasure,int cost)
    {
        // Builds each notice as StrWordsInNinja[1] + cost + a word picked by treasure, indices 2
        // to 7. Scroll with a cost of 30 shows [1] + "30" + [3]. Other treasures show no notice,
        // but the view is still refreshed.
        switch (_treasure)
        {
            case TreasureName.OpenRush:
                CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinja[1] + cost + PublicHolder.Instance.WordsInNinja.StrWordsInNinja[2]);
                break;
            case TreasureName.Scroll:
                CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinja[1] + cost + PublicHolder.Instance.WordsInNinja.StrWordsInNinja[3]);
                break;
            case TreasureName.Thunder:
                CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinja[1] + cost + PublicHolder.Instance.WordsInNinja.StrWordsInNinja[4]);
                break;
            case TreasureName.Fire:
                CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinja[1] + cost + PublicHolder.Instance.WordsInNinja.StrWordsInNinja[5]);
                break;
            case TreasureName.Wind:
                CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinja[1] + cost + PublicHolder.Instance.WordsInNinja.StrWordsInNinja[6]);
                break;
            case TreasureName.Water:
                CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinja[1] + cost + PublicHolder.Instance.WordsInNinja.StrWordsInNinja[7]);
                break;
            default:
                break;
        }

        UpdateOpenItemView();
    }

    /// <summary>
    /// 刷新宝箱状态
    /// </summary>
    public void UpdateOpenItemView()
    {
        // Loops over CCOpenItems.Length, so every parallel array indexed here must be at least
        // that long. The discounted label shows the untruncated product, so 99 displays as 79.2.
        for (int i = 0; i < CCOpenItems.Length; i++)
        {
            if ((int)PublicHolder.Instance.GlobalData.Title.Title < (int)TitleName.ShangRen)
            {
                STOpenItemPrice[i].Text = ListOpenCost[i].ToString();
            }
            else
            {
                STOpenItemPrice[i].Text = ((float)ListOpenCost[i] * 0.8f).ToString();
            }             

            // When a slot holds treasure, the open state and hint are shown, the buy button is
            // hidden and the badge shows the count. With none, this reverses and the badge is 0.
            // Showing and hiding is done by scaling to one or zero, not by deactivating objects.
            if (PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(ListTreasureName[i]) > 0)
            {
                TrOpenState[i].transform.localScale = Vector3.one;
                TrOpenBtns[i].transform.localScale = Vector3.zero;

                TrSelectHint[i].localScale = Vector3.one;

                CCOpenItems[i].HintBadgeNum = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(ListTreasureName[i]);
            }
            else
            {
                TrOpenState[i].transform.localScale = Vector3.zero;
                TrOpenBtns[i].transform.localScale = Vector3.one;

                TrSelectHint[i].localScale = Vector3.zero;

                CCOpenItems[i].HintBadgeNum = 0;
            }
        }
    }

    #endregion

    #region 镇元

    /// <summary>
    /// Reuses the existing ZhenYuan object, or creates one that follows the ninja, then starts it
    /// for time seconds with the weapon flag off.
    /// </summary>
    void StartUnattackWarning(float time)
    {
        if (theZhenYuan == null)
        {
            theZhenYuan = Instantiate(ZhenYuan, myTrans.position, Quaternion.identity) as GameObject;
            theZhenYuan.transform.GetComponent<CSFollowPos>().Target = myTrans;
        }

        theZhenYuan.GetComponent<CSBlade_WuMingDao>().InitZhenYuan(time, false);
    }

    /// <summary>
    /// Takes its duration from the ninja's weapon skill time. An existing protect shield is first
    /// burst through ZhenYuanExp and destroyed. Any old ZhenYuan is always replaced by a fresh one.
    /// </summary>
    void CheckZhenYuanLv(bool _isWeaponTrigger)
    {
        float zhenYuanTime = PublicHolder.Instance.GlobalData.ninjaInUse.GetWeaponSkillTime();

        //如果原先有防御盾
        if (theProShield != null)
        {
            ZhenYuanExp();
            Destroy(theProShield);
        }

        //如果原来有镇元
        if (theZhenYuan != null)
        {
            Destroy(theZhenYuan);
        }
        
        theZhenYuan = Instantiate(ZhenYuan, myTrans.position, Quaternion.identity) as GameObject;
        theZhenYuan.transform.GetComponent<CSFollowPos>().Target = myTrans;

        theZhenYuan.GetComponent<CSBlade_WuMingDao>().InitZhenYuan(zhenYuanTime, _isWeaponTrigger);

        //减少修行时间
        if (PublicHolder.Instance.GlobalData.isPauseCollectSkill && !csSkillUp.isSkillReduce)
        {
            // The block only runs when isPauseCollectSkill is set and csSkillUp is not already
            // reducing. It passes this effect's duration, and the other skill methods follow the
            // same pattern.
            csSkillUp.StartEmptySoulBlock(true, zhenYuanTime);
        }

        CSAudioControl.singleAudio.PlayAu_ZhenYuan();
    }

    /// <summary>
    /// 镇元
    /// </summary>
    public void ZhenYuanExp()
    {
        // Spawns the protectExp effect at the ninja and gives it the ninja transform to track.
        GameObject go = (GameObject)Instantiate(protectExp, myTrans.position, Quaternion.identity);
        go.GetComponent<CSClearScreen>().TrNinja = myTrans;
    }

    #endregion

    #region 冰元素
    /// <summary>
    /// 展现冰元素
    /// </summary>
    void CheckIceSword(bool isWeaponTrigger = false)
    {
        // A weapon-triggered sword lasts the weapon's lastTime; otherwise it lasts the water skill
        // time. Any earlier sword is destroyed and a new one follows this transform.
        float _time = 0;

        if (isWeaponTrigger)
        {
            BanWeapon weapon = PublicHolder.Instance.GlobalData.ninjaInUse.Weapon;
            _time = weapon.lastTime;
        }
        else
        {
            _time = PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillTime(SkillName.Water);
        }

        //如果原来有冰剑
        if (theIceSword != null)
        {
            Destroy(theIceSword);
        }

        theIceSword = Instantiate(ObjIceSword) as GameObject;
        theIceSword.transform.position = transform.position;
        theIceSword.GetComponent<CSFollowPos>().Target = transform;

        // isFiveYuanJian is passed in and then cleared, so it affects only this one sword.
        theIceSword.GetComponent<CSIceSword>().InitIceBlae(isWeaponTrigger, _time,isFiveYuanJian);

        isFiveYuanJian = false;

        //减少修行时间
        if (PublicHolder.Instance.GlobalData.isPauseCollectSkill && !csSkillUp.isSkillReduce)
        {
            csSkillUp.StartEmptySoulBlock(true, _time);
        }
    }

    #endregion

    #region 冰之刃
    /// <summary>
    /// 展现冰之刃
    /// </summary>
    void CheckWaterBlade(bool isWeaponTrigger, float _time)
    {
        if (TheWaterBlade == null)
        {
            TheWaterBlade = Instantiate(ObjWaterBlade) as GameObject;
        }

        // A skill-triggered blade sets its ring count from _time: under 12 gives 3 rings, under 17
        // gives 4, otherwise 5. A time of 15 gives 4. A weapon-triggered blade ignores _time and
        // uses the weapon's count, and an existing blade object is reused.
        int waterR = 3;

        if (!isWeaponTrigger)
        {
            if (_time < 12f)
            {
                waterR = 3;
            }
            else if (_time < 17f)
            {
                waterR = 4;
            }
            else
            {
                waterR = 5;
            }
        }

        TheWaterBlade.GetComponent<IceRing>().TrNinja = myTrans;

        if (isWeaponTrigger)
        {
            TheWaterBlade.GetComponent<IceRing>().ShowIceRings((int)PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.count);
        }
        else
        {
            TheWaterBlade.GetComponent<IceRing>().ShowIceRings(waterR);
        }

        TheWaterBlade.GetComponent<CSFollowPos>().Target = myTrans;

        // Sets the ninja collider radius to 10. CheckProtectShieldLv sets it to 110.
        NinjaColider.radius = 10;

        isHaveWaterBlade = true;

        //减少修行时间
        if (PublicHolder.Instance.GlobalData.isPauseCollectSkill && !csSkillUp.isSkillReduce)
        {
            if (isWeaponTrigger)
            {
                csSkillUp.StartEmptySoulBlock(true, PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.lastTime);
            }
            else
            {
                // A skill-triggered blade reduces collection by 4 s per ring, so 4 rings pass 16.
                csSkillUp.StartEmptySoulBlock(true, waterR * 4);
            }
        }
    }

    #endregion

    #region 火焰
    /// <summary>
    /// Maps a duration to a fire count: under 9 gives 2, under 13 gives 3, under 16 gives 4,
    /// otherwise 5. 12.5 gives 3. NaN fails every comparison and gives 5.
    /// </summary>
    public int GetFireNum(float _fireTime)
    {
        int FireCount = 0;

        if (_fireTime < 9f)
        {
            FireCount = 2;
        }
        else if (_fireTime >= 9f && _fireTime < 13f)
        {
            FireCount = 3;
        }
        else if (_fireTime >= 13f && _fireTime < 16f)
        {
            FireCount = 4;
        }
        else
        {
            FireCount = 5;
        }
        return FireCount;
    }

    /// <summary>
    /// A skill-triggered fire gets its time from the fire skill, or 50 for the phoenix case, which
    /// gives 5 fires. A weapon-triggered fire uses the weapon skill time and the weapon count.
    /// </summary>
    public void CheckFire(bool isWeaponTrigger = false, bool isPhenix = false)
    {
        try
        {
            int fireCount = 0;
            float fireTime = 8f;

            if (!isWeaponTrigger)
            {
                if (!isPhenix)
                {
                    fireTime = PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillTime(SkillName.Fire);
                }
                else
                {
                    //凤凰涅槃不会小于50
                    fireTime = 50f;
                }
                fireCount = GetFireNum(fireTime);
            }
            else//被动
            {
                fireTime = PublicHolder.Instance.GlobalData.ninjaInUse.GetWeaponSkillTime();
                fireCount = (int)PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.count;
            }

            // isFiveYuanJian forces the time to 10 s and is consumed, but the count is left
            // unchanged.
            if (isFiveYuanJian)
            {
                fireTime = 10f;
                isFiveYuanJian = false;
            }

            // Keeps the count between 2 and 5, so a weapon count of 7 gives 5 and 0 gives 2.
            fireCount = Mathf.Clamp(fireCount, 2, 5);

            if (FireBuff != null)
            {
                Destroy(FireBuff);
            }

            CSAudioControl.singleAudio.PlayAu_FireGet();

            // Sigui gets the blue fire prefab, and every other ninja gets the default one. Any
            // previous buff has already been destroyed.
            if(PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName != NinjaName.Sigui)
            {
                FireBuff = Instantiate(PreFireBuff, transform.position, Quaternion.identity) as GameObject;
            }
            else
            {
                FireBuff = Instantiate(PreFireBuff_Blue, transform.position, Quaternion.identity) as GameObject;
            }

            CSSkillFireBuff FBuff = FireBuff.GetComponent<CSSkillFireBuff>();

            FireBuff.GetComponent<CSFollowPos>().Target = myTrans;
            FBuff.InitFireCount = fireCount;
            FBuff.SkillTime = fireTime;

            FBuff.TrNinja = myTrans;
            FBuff.isWeaponTrigger = isWeaponTrigger;

            if (PublicHolder.Instance.GlobalData.isPauseCollectSkill && !csSkillUp.isSkillReduce)
            {
                csSkillUp.StartEmptySoulBlock(true, fireTime);
            }
        }
        catch (Exception e)
        {
            // Any exception here is only logged, and no buff state is rolled back.
            PublicHolder.Instance.GlobalData.Logger(" check fire  exception " + e.Message);
        }
    }
    #endregion

    #region 防御盾

    /// <summary>
    /// Removes any ZhenYuan and any older shield without the burst effect that CheckZhenYuanLv
    /// plays. isFiveYuanJian forces a 6 s shield. The default time of 0 is passed as given.
    /// </summary>
    public void CheckProtectShieldLv(DictionarySkillTime _skillType, float time = 0)
    {
        if (theZhenYuan != null)
        {
            Destroy(theZhenYuan);
        }

        if (theProShield != null)
        {
            Destroy(theProShield);
        }

        if (isFiveYuanJian)
        {
            isFiveYuanJian = false;
            time = 6f;
        }

        theProShield = Instantiate(protectShield, myTrans.position, Quaternion.identity) as GameObject;
        CSAudioControl.singleAudio.PlayAu_ThuGet();

        // The shield flies in from an off-screen point shifted right by a random 60 to 199 units,
        // because the integer overload of Random.Range excludes its maximum. It lands at the
        // ninja's position.
        theProShield.GetComponent<CSProShield>().V3StartPos = csBtnManager.TrNinjaPos_NoSeen.position + new Vector3(UnityEngine.Random.Range(60, 200), 0, 0);
        theProShield.GetComponent<CSProShield>().V3EndPos = myTrans.position;
        theProShield.GetComponent<CSProShield>().InitProShield(_skillType, time);

        theProShield.transform.GetComponent<CSFollowPos>().Target = myTrans;

        // Camera following and ninja movement stop here. When the 0.25 s, 10-unit vertical shake
        // ends, NinjaMoveAfterShakeCamera is called on this object.
        csCamera.enabled = false;

        flmoveFactor = 0;

        iTween.ShakePosition(Camera.mainCamera.gameObject,
         iTween.Hash("y", 10, "time", 0.25f, "oncomplete", "NinjaMoveAfterShakeCamera", "oncompletetarget", gameObject));

        NinjaColider.radius = 110;


        //减少修行时间
        if (PublicHolder.Instance.GlobalData.isPauseCollectSkill && !csSkillUp.isSkillReduce)
        {
            csSkillUp.StartEmptySoulBlock(true, time);
        }
    }
    #endregion
}
