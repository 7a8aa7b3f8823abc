/*
 * A partial MonoBehaviour for the ninja's menu and result screens. It restores the result board
 * after the share page closes, creates the level-up and title popups once, and fades a black
 * overlay with iTween. It also runs the guest account rebinding flow, counts per-run statistics,
 * repeats a bank sync on a widening timer, and swaps the player and friend ninja's textures,
 * skirts, wing and weapon effect. The rebinding flow is a chain of one-shot handlers: the login
 * progress callback, then a connection check, then an account check, then the matching popup. Each
 * handler removes itself before acting.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;

public partial class CSNinja : MonoBehaviour
{
    #region  分享成绩页面回调
    void OnCloseShareBtn()
    {
        // Puts the result board back in its normal state. It re-shows the daily mission object,
        // sets the global grey factor to 1 and restores the board's position and scale.
        if (csBtnManager.theDailyMission != null)
        {
            csBtnManager.theDailyMission.SetActive(true);
        }
        Shader.SetGlobalFloat("_NotColor_GreyFactor", 1.0f);
        TrFinalBoardLeft.localPosition = new Vector3(-80f, 30f, 0f);
        TrScoreDetail.localScale = Vector3.one;
        // Running scale tweens are stopped first so the new 0.3 s spring tween to scale 1 is the
        // only one driving each button.
        iTween.Stop(TrfinalBoardBtn.gameObject);
        iTween.Stop(TrShareBtn.gameObject);
        iTween.ScaleTo(TrfinalBoardBtn.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.spring));
        iTween.ScaleTo(TrShareBtn.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.spring));
        if (theContineInfo != null)
        {
            theContineInfo.transform.localScale = Vector3.one;
        }
    }
    #endregion

    //初始化升级框
    public void InitLevelUp()
    {
        // The popup is created only once; later calls while the instance still exists do nothing.
        if (theLevelUp == null)
        {
            theLevelUp = (GameObject)Instantiate(ObjLevelUp);
        }
    }

    //初始化称谓框
    public void InitTitleUp(float _timeDelay = 0)
    {
        // A delay of exactly 0 creates the window at once. Any other value, negative included,
        // goes through Invoke, which finds the method by its name string.
        if (_timeDelay != 0)
        {
            Invoke("InitNewTitleWindow", _timeDelay);
        }
        else
        {
            InitNewTitleWindow();
        }
    }

    void InitNewTitleWindow()
    {
        if (theTitleUp == null)
        {
            theTitleUp = (GameObject)Instantiate(ObjTitleUp);
        }
    }

    public void HideBlack(float _time)
    {
        // Does nothing if the overlay is already inactive. The fade ignores time scale, so it
        // still runs while the game is paused. When it finishes, iTween calls BlackATo0 by name on
        // this object.
        if (theBlack.activeInHierarchy)
        {
            iTween.Stop(theBlack, "ColorTo");
            iTween.ColorTo(theBlack, iTween.Hash(
                    "a", 0,
                    "time", _time,
                    "ignoretimescale", true,
                    "oncomplete", "BlackATo0",
                    "oncompletetarget", gameObject));
        }
    }

    public void ShowBlack(float _time, float _apha)
    {
        // An overlay that is already active is left as it is, so a second call cannot change its
        // alpha.
        if (!theBlack.activeInHierarchy)
        {
            theBlack.SetActive(true);
            iTween.Stop(theBlack, "ColorTo");
            iTween.ColorTo(theBlack, iTween.Hash(
                    "a", _apha,
                    "time", _time,
                    "ignoretimescale", true));
        }
    }

    //游客换绑易信账户
    public void OnGuestToYixinLogin()
    {
        PublicHolder.Instance.GlobalData.Logger("AJMD   pos3", false);
        // Only runs when mySnType is 0 and the button manager is not blocking input. Buttons are
        // then locked for 2 seconds so a double tap cannot start two logins.
        if (PublicHolder.Instance.GlobalData.mySnType != 0 || (csBtnManager != null && csBtnManager.isBtnNotWork))
        {
            return;
        }

        if (csBtnManager != null)
        {
            csBtnManager.DisableBtn(2f);
        }
        // The handler is removed before it is added, so repeated calls leave exactly one
        // subscription and the callback fires once.
        PublishChannelHandler.Singleton.EventOnLoginProgressCallBack -= new OnLoginProgressCallBack(Singleton_EventOnLoginProgressCallBack);
        PublishChannelHandler.Singleton.EventOnLoginProgressCallBack += new OnLoginProgressCallBack(Singleton_EventOnLoginProgressCallBack);
        PublishChannelHandler.Singleton.GoLoginProgress();
        PublicHolder.Instance.GlobalData.Logger(" R        after  GoLoginProgress()", true);
    }

    public void DoYixinLogin()
    {
        Instantiate(ObjWaitChange);
        // During play, the state is first switched to the menu and the overlay fades to 0.8 alpha
        // in 0.2 s; the reload then starts from the tween's completion callback. Outside play,
        // time scale is restored and the reload is scheduled 0.2 s later. Any pending schedule is
        // cancelled first so only one reload runs.
        if (PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming)
        {
            PublicHolder.Instance.GlobalData.theGameState = GameState.GameMenu;
            theBlack.SetActive(true);
            iTween.Stop(theBlack);
            iTween.ColorTo(theBlack, iTween.Hash(
                    "a", 0.8f,
                    "time", 0.2f,
                    "ignoretimescale", true,
                    "oncomplete", "StartYixinLogin",
                    "oncompletetarget", gameObject));
        }
        else
        {
            Time.timeScale = 1f;
            CancelInvoke("StartYixinLogin");
            Invoke("StartYixinLogin", 0.2f);
        }
    }

    void StartYixinLogin()
    {
        // Tears down the network client, the ban UI, the character object, the global data object
        // and the publish channel object, then loads the "Loading" scene. DestroyImmediate removes
        // them at once rather than at the end of the frame.
        Time.timeScale = 1f;
        if (PublicHolder.Instance.GlobalData.client != null)
        {
            PublicHolder.Instance.GlobalData.client.Disable();
            PublicHolder.Instance.GlobalData.client = null;
        }

        if (BanUIController.Instance != null)
        {
            DestroyImmediate(BanUIController.Instance.gameObject);
            BanUIController.Instance = null;
        }
        if (GameObject.Find("BtnManager").transform.GetComponent<CSBtnManager>().theObjCharacter != null)
        {
            DestroyImmediate(GameObject.Find("BtnManager").transform.GetComponent<CSBtnManager>().theObjCharacter);
        }
        DestroyImmediate(PublicHolder.Instance.GlobalData.gameObject);
        DestroyImmediate(GameObject.Find("PublishChannelHandler"));

        Application.LoadLevel("Loading");
    }

    void OnCheckSnAccount(bool isSuccess, DataFormat.Table tab)
    {
        PublicHolder.Instance.GlobalData.Logger("AJMD   POS8", false);
        PublicHolder.Instance.GlobalData.Logger("AJMD        on check sn account 1" + isSuccess.ToString() + " tab is " + (tab != null ? tab.ToString() : "null"), false);
        // The handler removes itself, so one account check gives exactly one result.
        PublicHolder.Instance.NetworkCallback.Callback_CheckAccount_Event -= new CSNetWorkCallBack.CallbackDelegate(OnCheckSnAccount);
        
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        // The result is only used when the call succeeded and returned at least one row. A first
        // cell of "0" opens the ObjChangeToYixin popup; any other value opens the transfer popup.
        // The quick loading object is destroyed in both branches, while failure only logs.
        if (isSuccess && tab != null && tab.Value.Count > 0)
        {
            if (tab.Value[0][0].Equals("0"))
            {
                PublicHolder.Instance.GlobalData.Logger("AJMD  POS9   tab.Value[0][0].Equals(0)", false);
                if (theQuickLoading != null)
                {
                    Destroy(theQuickLoading);
                }
                Instantiate(ObjChangeToYixin);
            }
            else
            {
                PublicHolder.Instance.GlobalData.Logger("AJMD  10   ab.Value[0][0].Not  Equals(0)", false);
                if (theQuickLoading != null)
                {
                    Destroy(theQuickLoading);
                }
                Instantiate(ObjTransferGuestToYixin);
            }
        }
        else
        {
            PublicHolder.Instance.GlobalData.Logger("fail to check sn account", false);
        }
    }

    void CheckSNAccount()
    {
        PublicHolder.Instance.GlobalData.Logger("AJMD  pos6 ", false);
        PublicHolder.Instance.GlobalData.Logger(" check SN Account", false);
        // If the heartbeat fails, BeforeCheckSNAccount is subscribed to the connection status
        // event and the server is re-enabled, with a wait circle shown. Otherwise it is called
        // directly with success true.
        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(BeforeCheckSNAccount);
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += new ClientProvider.ClientAssistant.OnConnectStatusChanged(BeforeCheckSNAccount);
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            BeforeCheckSNAccount(true);
        }
    }

    void BeforeCheckSNAccount(bool isSuccess)
    {
        PublicHolder.Instance.GlobalData.Logger("AJMD  pos7 ", false);
        PublicHolder.Instance.GlobalData.Logger("AJMD   on check SN Account " + isSuccess.ToString(), false);

        // Unsubscribed at once so a later connection change cannot start another account check.
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= new ClientProvider.ClientAssistant.OnConnectStatusChanged(BeforeCheckSNAccount);
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;

        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_CheckAccount_Event -= new CSNetWorkCallBack.CallbackDelegate(OnCheckSnAccount);
            PublicHolder.Instance.NetworkCallback.Callback_CheckAccount_Event += new CSNetWorkCallBack.CallbackDelegate(OnCheckSnAccount);

            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            string s = PublishChannelHandler.Singleton.PlayerInfo.ID;
            // The request is only sent for mySnType 0. Here it passes type 1 and the channel
            // player ID, and its answer comes back through OnCheckSnAccount.
            if (PublicHolder.Instance.GlobalData.mySnType == 0)
            {
                PublicHolder.Instance.GlobalData.client.CheckAccount(1, s, true);
            }
        }
    }

    void Singleton_EventOnLoginProgressCallBack(CCChannelLoginStatus loginStatus, string descrp)
    {
        PublicHolder.Instance.GlobalData.Logger("AJMD   pos 4", false);
        PublicHolder.Instance.GlobalData.Logger(" on login progress call back" + loginStatus.ToString() + descrp, false);
        // One-shot: the handler removes itself before reading the status, matching the
        // remove-then-add in OnGuestToYixinLogin.
        PublishChannelHandler.Singleton.EventOnLoginProgressCallBack -= new OnLoginProgressCallBack(Singleton_EventOnLoginProgressCallBack);
        switch (loginStatus)
        {
            case CCChannelLoginStatus.Status_OK:
                {
                    PublicHolder.Instance.GlobalData.Logger("AJMD pos5", false);
                    // The account check runs 0.1 s after a successful login. Any earlier pending
                    // call is cancelled so only one check is made.
                    CancelInvoke("CheckSNAccount");
                    Invoke("CheckSNAccount", 0.1f);
                    break;
                }
            case CCChannelLoginStatus.Status_ValidateFailFromGAS:
                {
                    break;
                }
            case CCChannelLoginStatus.Status_NetworkError:
                {
                    break;
                }
            case CCChannelLoginStatus.Status_DateTimeWrong:
                {
                    // Shows entry 19 of the word table for 2 seconds; the other failure statuses
                    // are ignored silently.
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNinja[19], 2f);
                    break;
                }
            case CCChannelLoginStatus.Status_AuthUserCancel:
            case CCChannelLoginStatus.Status_AuthUserDenied:
                {
                    break;
                }
            case CCChannelLoginStatus.Status_Failed:
                {
                    break;
                }
            case CCChannelLoginStatus.Status_AppNotSupported:
            case CCChannelLoginStatus.Status_AppNotInstalled:
                {
                    // When the app is missing or unsupported, the quick loading object is created
                    // if it does not already exist; OnCheckSnAccount later destroys it.
                    if (theQuickLoading == null)
                    {
                        theQuickLoading = (GameObject)Instantiate(ObjQuickLooking);
                    }
                    break;
                }
            case CCChannelLoginStatus.Status_WebAuthCancel:
                {
                    break;
                }
        }
    }

    public void AddEnemyAmount(EnemyType _type)
    {
        // The enum value is used directly as the array index, so every EnemyType must fall within
        // enemyAmount's length. The three DictionarySkillTime counters below follow the same rule.
        enemyAmount[(int)_type]++;
    }

    void AddSkillAmount(DictionarySkillTime _item)
    {
        itemAmount[(int)_item]++;
    }

    void AddBuyAmount(DictionarySkillTime _item)
    {
        buyAmount[(int)_item]++;
    }

    void AddGetAmount(DictionarySkillTime _item)
    {
        getAmount[(int)_item]++;
    }

    public void AddSkillTime(DictionarySkillTime _item, float _time)
    {
        itemTime[(int)_item] += _time;
    }

    void ResetSkillAmount()
    {
        // Clears all per-run item and stats arrays and the magnet flag. ControlID is reset to -1
        // rather than 0.
        isGetMagnet = false;

        for (int i = 0; i < itemAmount.Length; i++)
        {
            itemAmount[i] = 0;
        }
        for (int i = 0; i < itemTime.Length; i++)
        {
            itemTime[i] = 0;
        }
        for (int j = 0; j < ControlID.Length; j++)
        {
            ControlID[j] = -1;
        }
        for (int j = 0; j < RunDistance.Length; j++)
        {
            RunDistance[j] = 0;
        }
        for (int j = 0; j < DeathKind.Length; j++)
        {
            DeathKind[j] = 0;
        }
        for (int i = 0; i < buyAmount.Length; i++)
        {
            buyAmount[i] = 0;
        }
        for (int i = 0; i < getAmount.Length; i++)
        {
            getAmount[i] = 0;
        }
    }

    void ResetEnemyAmount()
    {
        for (int i = 0; i < enemyAmount.Length; i++)
        {
            enemyAmount[i] = 0;
        }
    }

    //时时告知服务器用户的银行数据
    public void SyncBankInfo()
    {
        // Restarts the sync schedule from its first step, cancelling any sync still pending.
        iSyncBankIndex = 0;
        StartSynceBankInfo();
    }
    void StartSynceBankInfo()
    {
        // The delay grows with each step: 5, 30, 60 and then 150 seconds. Traced from
        // SyncBankInfo, syncs run at 5 s, 35 s, 95 s and 245 s. The fifth pass reaches the default
        // case and schedules nothing, so syncing stops until SyncBankInfo is called again.
        switch (iSyncBankIndex)
        {
            case 0:
                {
                    CancelRealSyncBankInfo();
                    Invoke("RealSyncBankInfo", 5.0f);
                }
                break;
            case 1:
                {
                    CancelRealSyncBankInfo();
                    Invoke("RealSyncBankInfo", 30f);
                }
                break;
            case 2:
                {
                    CancelRealSyncBankInfo();
                    Invoke("RealSyncBankInfo", 60f);
                }
                break;
            case 3:
                {
                    CancelRealSyncBankInfo();
                    Invoke("RealSyncBankInfo", 150f);
                }
                break;
            default:
                break;
        }

        // Incremented after scheduling, so the next RealSyncBankInfo call picks the following
        // delay.
        iSyncBankIndex++;
    }

    void RealSyncBankInfo()
    {
        // Pulls the bank data from the server, then schedules the next step of the schedule.
        PublicHolder.Instance.GlobalData.SyncBankInfoFromServer();
        StartSynceBankInfo();
    }

    public void CancelRealSyncBankInfo()
    {
        CancelInvoke("RealSyncBankInfo");
    }

    void OnApplicationQuit()
    {
        // The logout record is sent only when both the global data and the client still exist.
        if (PublicHolder.Instance.GlobalData != null && PublicHolder.Instance.GlobalData.client != null)
        {
            PublicHolder.Instance.GlobalData.client.SetLogLogout(PublicHolder.Instance.GlobalData.myId, 0, 0, 0, false);
        }
    }

    public int GetSceneIndex()
    {
        // Recovers a number from the background object's name. It strips the "(Clone)" suffix,
        // drops the first two characters and parses the rest. For example, "xx12(Clone)" becomes
        // "xx12", then "12", then 12; anything that does not parse gives 0.
        string s = theGameBG.name;
        if (s.Contains("(Clone)"))
        {
            s = s.Replace("(Clone)", string.Empty);
        }
        s = s.Substring(2);

        int index = 0;
        if (!int.TryParse(s, out index))
        {
            index = 0;
        }
        return index;
    }

    void ChangeFriendNinjaOutLook(string _ninja, int _skinIndex)
    {
        //显示好友忍者专服的时候要显示布法的头
        bool isShowBaifaHead = false;
        // For ninja6 with a non-zero skin, the base texture of skin 0 is loaded ("ninja6_0") and a
        // separate head sprite is added on top.
        if (_ninja.Equals("ninja6") && _skinIndex != 0)
        {
            isShowBaifaHead = true;
            _skinIndex = 0;
        }
        if (picFriendNinja != null)
        {
            // The previous loaded asset is unloaded before the new one is loaded. If the load
            // returns null, the method exits and the current friend appearance stays unchanged.
            Resources.UnloadAsset(picFriendNinja);
        }
        _ninja = _ninja + "_" + _skinIndex;
        picFriendNinja = Resources.Load(_ninja, typeof(Texture2D));
        if (picFriendNinja == null)
        {
            return;
        }

        if (!renderer.enabled)
        {
            renderer.enabled = true;
        }
        if (theFriendNinja != null)
        {
            Destroy(theFriendNinja);
        }

        if (theFriendNinjaHead != null)
        {
            Destroy(theFriendNinjaHead);
        }

        //显示好友忍者专服的时候要显示布法的头
        if (isShowBaifaHead)
        {
            // Uses head sprite 6, parented to the "head" bone with a fixed offset of (16, 28).
            if (PSAllHeadUpDress[6] != null)
            {
                theFriendNinjaHead = Instantiate(PSAllHeadUpDress[6]) as PackedSprite;
            }
            theFriendNinjaHead.transform.parent = Anim_FriendNinja.GetBoneTransform("head");
            theFriendNinjaHead.transform.localPosition = new Vector3(16f, 28f, 0f);
            theFriendNinjaHead.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }

        // The texture is copied, and the copy is what the material uses and what is destroyed on
        // the next change. The friend animation's selected material is then swapped for the
        // changed one.
        theFriendNinja = (Texture2D)Instantiate(picFriendNinja);
        MatFriendNinjaChange.mainTexture = theFriendNinja;
        Anim_FriendNinja.SwapMaterial(MatNinjaSelected, MatFriendNinjaChange);
    }

    //展示白发飞行状态
    public bool ShowBaifaWing(int _index, int _skinIndex)
    {
        //专服羽翼
        if (_index == 6 && _skinIndex >= 1)
        {
            NinjaAnim.animation.Stop();
            NinjaAnim.animation.Play("white-fly");
            NinjaWing.transform.parent = NinjaAnim.GetBoneTransform("body");
            NinjaWing.transform.localPosition = new Vector3(-3f, 6f, -1f);
            NinjaWing.gameObject.SetActive(true);
            NinjaWing.transform.localEulerAngles = Vector3.zero;
            NinjaWing.animation.Play("Flight");
            NinjaWing.transform.localScale = Vector3.one * 1.5f;
            return true;
        }
        else
        {
            NinjaWing.gameObject.SetActive(false);
            NinjaWing.transform.parent = Camera.mainCamera.transform.parent;
            NinjaWing.transform.localEulerAngles = Vector3.zero;
            return false;
        }
    }

    public void ChangeNinjaOutLook(int _pos, bool isNinjaInUse, byte skinIndex, bool isNotBandageBaifa = false)
    {
        // Positions outside 0 to NinjaKind-1 are ignored before the trail texture array is
        // indexed.
        if (_pos < 0 || _pos >= PublicHolder.Instance.GlobalData.NinjaKind)
        {
            return;
        }
        theSelectedTrailRender.renderer.material.mainTexture = picTrailRender[_pos];

        if (the5StarBladeEffect != null)
        {
            Destroy(the5StarBladeEffect);
        }
        // The weapon comes from the ninja in use or from NinjaList at the given position. Both
        // paths show its sprite and its star effect.
        if (isNinjaInUse)
        {
            PSWeapon.DoAnim(PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.weaponPictureID, false);
            Show5StarWeaponEffect(PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.star,
                PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.skillType);
        }
        else
        {
            PSWeapon.DoAnim(PublicHolder.Instance.GlobalData.NinjaList[_pos].Weapon.weaponPictureID, false);
            Show5StarWeaponEffect(PublicHolder.Instance.GlobalData.NinjaList[_pos].Weapon.star,
                PublicHolder.Instance.GlobalData.NinjaList[_pos].Weapon.skillType);
        }
        PublicHolder.Instance.GlobalData.Logger(" change ninja out look and weapon picture id is " + PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.weaponPictureID + " bool is  " + isNinjaInUse, false);

        ShowNinjaHead(_pos, skinIndex);
        // Passing isNotBandageBaifa loads the "ninjabandage6_0" texture instead of the ninja's own
        // skin.
        if (isNotBandageBaifa)
        {
            ChangeNinjaDress("ninjabandage6", 0);
        }
        else
        {
            ChangeNinjaDress("ninja" + _pos, skinIndex);
        }
        ChangeXiaoHeiFireScoll(_pos, skinIndex);
    }

    public void Show5StarWeaponEffect(int _star, int _skillType)
    {
        // Any old effect is always removed, so a weapon below 7 stars ends up with no effect.
        if (the5StarBladeEffect != null)
        {
            Destroy(the5StarBladeEffect);
        }
        if (_star >= 7)
        {
            // skillType is 1-based: 1 selects Obj5StarBladeEffect[0], and values outside 1 to the
            // array length add nothing.
            if (_skillType <= 0 || _skillType > Obj5StarBladeEffect.Length)
            {
                return;
            }
            the5StarBladeEffect = (GameObject)Instantiate(Obj5StarBladeEffect[_skillType - 1]);
            the5StarBladeEffect.transform.parent = PSWeapon.transform;
            the5StarBladeEffect.transform.localPosition = Vector3.zero;
        }
    }

    void ChangeNinjaDress(string _ninja, byte _skinIndex)
    {
        PublicHolder.Instance.GlobalData.Logger(" change ninja dress" + _ninja + "is up dress " + _skinIndex, false);
        // Skin is forced to 0 for "ninja6", so ("ninja6", 2) loads "ninja6_0". "ninjabandage6"
        // does not match, so it keeps its given skin index.
        if (_ninja.Equals("ninja6"))
        {
            _skinIndex = 0;
        }
        _ninja = _ninja + "_" + _skinIndex;
        if (picNinja != null)
        {
            Resources.UnloadAsset(picNinja);
        }
        // If the texture cannot be found the method returns and the current material is kept.
        // Otherwise it copies the texture and swaps it into the ninja's material, like the friend
        // version.
        picNinja = Resources.Load(_ninja, typeof(Texture2D));
        if (picNinja == null)
        {
            return;
        }

        if (!renderer.enabled)
        {
            renderer.enabled = true;
        }

        if (theNinja != null)
        {
            Destroy(theNinja);
        }
        theNinja = (Texture2D)Instantiate(picNinja);
        MatNinjaChange.mainTexture = theNinja;
        NinjaAnim.SwapMaterial(MatNinjaSelected, MatNinjaChange);
    }

    //布法去除白发飞行状态
    public void BandageDisappear()
    {
        // Restores the in-use ninja's normal look and then ends any running attack object.
        ChangeNinjaOutLook((int)(PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName),
            true, PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex);
        if (TheBaiFaAttack != null)
        {
            TheBaiFaAttack.GetComponent<CSBaiFaAttack>().BaiFaAttackEnd();
        }
    }

    public void BandageDisappearOnMenu()
    {
        // Unlike BandageDisappear, this only destroys the attack object and leaves the ninja's
        // look as it is.
        if (TheBaiFaAttack != null)
        {
            TheBaiFaAttack.GetComponent<CSBaiFaAttack>().DestroyAll();
        }
    }

    void AddSkirtToCustomer(NinjaName _ninja, byte _skinIndex)
    {
        PublicHolder.Instance.GlobalData.Logger(" add skirt to customer " + _ninja.ToString() + " skin index is " + _skinIndex, false);
        // The old skirt is always destroyed first, so a ninja without a skirt is left with none.
        if (theSkirt_customer != null)
        {
            Destroy(theSkirt_customer);
        }
        // Baifa and Yuxue always get a skirt; XiaoShimei gets one only for skin 1 and above.
        if (_ninja == NinjaName.Baifa || _ninja == NinjaName.Yuxue
            || (_ninja == NinjaName.XiaoShimei && (_skinIndex >= 1)))
        {
            if (_ninja == NinjaName.Baifa)
            {
                theSkirt_customer = (GameObject)Instantiate(ObjSkirt);
            }
            else if (_ninja == NinjaName.Yuxue)
            {
                theSkirt_customer = (GameObject)Instantiate(ObjYuXueSkirt);
            }
            else
            {
                theSkirt_customer = (GameObject)Instantiate(ObjXiaoShiMeiSkirt);
            }
            theSkirt_customer.transform.parent = Anim_FriendNinja.GetBoneTransform("skirt");
            // XiaoShimei's skirt is placed further back and rotated 330 degrees; the others sit at
            // (-30, 1.8, -1) with no rotation. Both use scale 3.3.
            if (_ninja == NinjaName.XiaoShimei)
            {
                theSkirt_customer.transform.localPosition = new Vector3(-40f, 18.5f, 1);
                theSkirt_customer.transform.localEulerAngles = new Vector3(0, 0, 330);
                theSkirt_customer.transform.localScale = Vector3.one * 3.3f;
            }
            else
            {
                theSkirt_customer.transform.localPosition = new Vector3(-30f, 1.8f, -1);
                theSkirt_customer.transform.localEulerAngles = new Vector3(0, 0, 0);
                theSkirt_customer.transform.localScale = Vector3.one * 3.3f;
            }
        }
    }

    void AddSkirtToNinja(NinjaName _ninja, byte _skinIndex)
    {
        // Same rules and placements as AddSkirtToCustomer, but attached to the player ninja's
        // "skirt" bone.
        if (theSkirt != null)
        {
            Destroy(theSkirt);
        }

        if (_ninja == NinjaName.Baifa || _ninja == NinjaName.Yuxue
            || (_ninja == NinjaName.XiaoShimei && (_skinIndex >= 1)))
        {
            PublicHolder.Instance.GlobalData.Logger(" add skirt to ninja" + _ninja, false);
            if (_ninja == NinjaName.Baifa)
            {
                theSkirt = (GameObject)Instantiate(ObjSkirt);
            }
            else if (_ninja == NinjaName.Yuxue)
            {
                theSkirt = (GameObject)Instantiate(ObjYuXueSkirt);
            }
            else
            {
                theSkirt = (GameObject)Instantiate(ObjXiaoShiMeiSkirt);
            }
            theSkirt.transform.parent = NinjaAnim.GetBoneTransform("skirt");
            if (_ninja == NinjaName.XiaoShimei)
            {
                theSkirt.transform.localPosition = new Vector3(-40f, 18.5f, 1);
                theSkirt.transform.localEulerAngles = new Vector3(0, 0, 330);
                theSkirt.transform.localScale = Vector3.one * 3.3f;
            }
            else
            {
                theSkirt.transform.localPosition = new Vector3(-30f, 1.8f, -1);
                theSkirt.transform.localEulerAngles = new Vector3(0, 0, 0);
                theSkirt.transform.localScale = Vector3.one * 3.3f;
            }
        }
    }

    public void initBaifaGodSkill(float _BaifaGodSkillTime, bool isWeaponTrigger = false)
    {
        // Saves the current move rate in flPreMoveRate, stores the skill duration and raises the
        // start flags. It also blocks ninja actions and clears the rotation.
        flPreMoveRate = PublicHolder.Instance.GlobalData.flmoveRate;
        flBaifaGodSkillTime = _BaifaGodSkillTime;
        isBaifaGodSkill = true;
        isWaitBaifaGodSkill = true;
        isDisableNinjaAction = true;
        myTrans.localEulerAngles = Vector3.zero;
        isBaifaGodWeaponTrigger = isWeaponTrigger;
        //白发武器加成
        if (isWeaponTrigger || isFiveYuanJian)
        {
            isFiveYuanJian = false;
            csSkillUp.StartEmptySoulBlock(true, _BaifaGodSkillTime);
        }
    }

    public void WaitBaifaGodSkillEnd()
    {
        isBeforeBaifaGodSkill = true;
        isBaifaGodSkillAcc = true;
        // Sets speed to 20 and plays the flying pose. The wing is attached to the body at scale 2,
        // larger than the 1.5 used in ShowBaifaWing, and plays its take-off animation.
        speed = 20f;
        NinjaAnim.animation.Play("white-fly");
        NinjaWing.transform.parent = NinjaAnim.GetBoneTransform("body");
        NinjaWing.transform.localPosition = new Vector3(-3f, 6f, -1f);
        NinjaWing.gameObject.SetActive(true);
        NinjaWing.transform.localScale = Vector3.one * 2f;
        NinjaWing.transform.localEulerAngles = Vector3.zero;
        NinjaWing.animation.Play("Take off");

        if (TheFeatherBrust != null)
        {
            Destroy(TheFeatherBrust);
        }
        // Replaces any earlier feather burst; the new one is attached to the ninja and destroyed
        // after 2 seconds.
        TheFeatherBrust = (GameObject)Instantiate(ObjFeatherBrust);
        TheFeatherBrust.transform.parent = myTrans;
        TheFeatherBrust.transform.localPosition = new Vector3(-3f, 0f, 0);
        Destroy(TheFeatherBrust, 2.0f);
        //给粒子系统赋值
        if (ParLine == null)
        {
            GameObject NewParLine = (GameObject)Instantiate(ObjParLine);
            ParLine = NewParLine.GetComponent<ParticleSystem>();
        }
    }

    public void ResetBaifaGodSkill()
    {
        // Clears every phase flag of the skill, including the weapon trigger. It also parks the
        // wing hidden under the camera's parent and destroys any remaining feather effects.
        isBaifaGodSkill = false;
        isEnterBaifaGodSkill = false;
        isWaitBaifaGodSkill = false;
        isBeforeBaifaGodSkill = false;
        isinBaifaGodSkill = false;
        isEndBaifaGodSkill = false;
        isAfterBaifaGodSkill = false;
        isBaifaGodSkillAcc = false;
        isBaifaGodSkillAccBack = false;
        isBaifaGodSkillAccEnd = false;
        isBaifaGodWeaponTrigger = false;
        NinjaWing.gameObject.SetActive(false);
        NinjaWing.transform.parent = Camera.mainCamera.transform.parent;
        NinjaWing.transform.localEulerAngles = Vector3.zero;
        if (TheFeatherBrust != null)
        {
            Destroy(TheFeatherBrust);
        }
        if (TheFeatherFly != null)
        {
            Destroy(TheFeatherFly);
        }
        if (TheFeatherEnd != null)
        {
            Destroy(TheFeatherEnd);
        }
    }
}
