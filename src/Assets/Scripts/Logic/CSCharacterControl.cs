/*
 * Runs the character screen, where the player scrolls a vertical list of ninjas, inspects one,
 * unlocks or selects it, upgrades its level, and previews, unlocks or equips its skins. Update
 * turns mouse drags into list scrolling, a fling, and a snap that centres one item;
 * CheckCharacterPos then passes the centred ninja to ShowCharacter, which draws either the
 * character tab or the skin ("up dress") tab. Server actions follow one pattern: check the
 * heartbeat, reconnect if it fails, then send the request and handle the reply in a callback that
 * unsubscribes itself. Level upgrades are applied locally and counted in mNinjaOperation, then
 * sent together through OperateNinja2 before a tab switch, a purchase prompt or closing. Closing
 * tells the server the chosen ninja if it changed, copies the player's ninja data into the
 * competition and friend lists, and destroys the object; OnDestroy then removes every network
 * handler.
 */
using System;
using System.Collections.Generic;
using DataFormat;
using UnityEngine;

public class CSCharacterControl : MonoBehaviour
{
    /// <summary>
    /// Which currency prompt ShowBuyMoneyDialog opens: -1 means none, 0 is set when jade is short
    /// and 1 when coins are short. It is set before SyncNinjaInfo and reset to -1 after the dialog
    /// or after a failed sync.
    /// </summary>
    private int iLackMoneyHint = ((-1));
    public Vector3 vPosOnCamera;
    public GameObject[] ObjItems;
    /// <summary>
    /// ListSelectItems and ListIntItems are parallel lists rebuilt by ChaneViewState: entry i of
    /// ListSelectItems is the scene object ObjItems[ListIntItems[i]], so one list index yields both
    /// the visual item and the ninja id.
    /// </summary>
    public List<GameObject> ListSelectItems;
    public List<int> ListIntItems;
    public List<int> ListUpDressItems;
    public Transform TrShowPos;
    public int intShowDis;
    public int intYoffset;
    public Transform TrItemsContainer;
    Ray ray;
    public Vector3 preContainerPos;
    public float preMousePos;
    public float curMousePos;
    bool isTouchArea = false;
    public float speed;
    public float flStopDis;
    public bool isSpeedDown;
    public bool isSpeedUp;
    /// <summary>
    /// IDownValue and IUpValue bound the container's local y while scrolling. ChaneViewState sets
    /// IUpValue from the item count, and CheckListPos and the drag code clamp to this range.
    /// </summary>
    public int IDownValue;
    public int IUpValue;
    public int IitemSpace;
    public bool isTreasureMove;
    public int mListPos;
    /// <summary>
    /// The setter maps any out-of-range index to 0 rather than clamping it. With three ninjas in
    /// ListIntItems, setting 5 or -1 stores 0, so the first item is selected.
    /// </summary>
    public int iListPos { get { return mListPos; } set { if ((value < 0) || (value >= ListIntItems.Count)) mListPos = 0; else mListPos = value; } }
    public int factor;
    /// <summary>
    /// Extra scale added to an item at the show position. CheckListPos grows items up to 1 +
    /// flEnlargeFactor, and the selection code treats 1 + flEnlargeFactor * 0.5 as "centred".
    /// </summary>
    public float flEnlargeFactor;
    public CSReuseablePicture PS_CharacterName;
    public CSReuseablePicture PS_Character;
    public Transform TrCharSelected;
    public Transform TrNewLogo;
    public UnityEngine.Object ObjUpEffect_Ninja;
    public Transform[] TrCharLockLogo;
    public Transform[] TrCharUseLogo;
    public CSReuseablePicture[] PSWepInMuNinja;
    public CSReuseablePicture[] PSNinjaHead;
    public SpriteText STCharSkill;
    public CCNumericSprite STCharLvOut;
    public PackedSprite PSCharState;
    public Transform TrCharUpgrade;
    public Transform TrCharNextLv;
    public Transform TrCharBuyBtn;
    public Transform TrCharBought;
    public SpriteText STCharIsSelected;
    public Transform TrCharByMoney;
    public PackedSprite PSCharMoneyLogo;
    public CCNumericSprite STCharCost;
    public Transform TrCharByPiece;
    public SpriteText STNinjaNextLvDes;
    public SpriteText STNinjaNextLvHint;
    public SpriteText STNinjaNextSkillTime;
    public SpriteText[] STNinjaUpgrade;
    public SpriteText[] STNinjaUpgrade_Next;
    public SpriteText[] STSkillTime;
    public Transform[] TrSkillProgress;
    public SpriteText STMaxLv;
    public PackedSprite PSNinjaLvState;
    public Transform TrNinjaMaxHide;
    public Transform TrNinjaUpBtn;
    GameObject TrNinjaUpgardeSuccess;
    public Transform TrOnlyCoin;
    public CCNumericSprite STNinjaLvCost;
    public Transform TrCoinJade;
    public CCNumericSprite STNinjaUpCoin;
    public CCNumericSprite STNinjaUpJade;
    public SpriteText STMaxLevel;
    public Transform[] TrNinjaStars;
    public Transform PSSpeicalSkill;
    public Transform TrNinjaProperty;

    /// <summary>
    /// One pending-upgrade counter per ninja index, ten entries, passed in that order as the ten
    /// arguments of OperateNinja2. A non-zero entry means local upgrades have not yet been sent to
    /// the server.
    /// </summary>
    private byte[] mNinjaOperation;
    public GameObject ObjQuickLooking;
    GameObject theQuickLoading;
    public SpriteText STUnlockArchimedes;
    public PackedSprite PSWeaponLogo;
    public CSReuseablePicture PSWeaponInUse;
    public GameObject ObjCharacterWeapon;
    GameObject theCharacterWeapon;
    public Transform TrWeaponInUse;
    public Transform[] TrBtnEn;
    public Transform[] TrBtnDis;
    public Transform[] TrItems;
    public SpriteText[] STDescribe;
    public PackedSprite PSNinjaProperty;
    public Transform TrAcceptUpgradeNinjaFeedBack;
    public SpriteText STCoinFeedBack;
    public SpriteText STJadeFeedBack;
    public GameObject ObjLackMaterial;
    /// <summary>
    /// State of the previewed skin. ShowSkinState uses each value's ordinal as the index into
    /// TrSkinStates, so Lock turns on TrSkinStates[0] and EquipAlready turns on TrSkinStates[4];
    /// the order of these members must match that array.
    /// </summary>
    public enum SkinState
    {
        Lock,
        WaitForUnlock,
        LessLvToEquip,
        WaitEquip,
        EquipAlready,
    }
    /// <summary>
    /// Currency strings from the upgrade-benefit reply, held until the player accepts the benefit
    /// panel; only then are they applied to the bank.
    /// </summary>
    string sCoin;
    string sJade;
    /// <summary>
    /// Ninja id in use when ShowSelf opened the screen. CheckIfSameNinjaOut compares it with the
    /// ninja in use on close to decide whether the server must be told about a new selection.
    /// </summary>
    byte preCharacter;
    /// <summary>
    /// Ninja ids for the character tab and the skin tab, filled by ShowSelf before the first view
    /// is built.
    /// </summary>
    List<int> iCharacterNormal;
    List<int> iCharacterUpDress;
    /// <summary>
    /// Set by ShowBtn so that the next ShowCharacterView or ShowUpDressView redraws even if the
    /// handler already points at the requested ninja.
    /// </summary>
    bool isChangeView = false;
    /// <summary>
    /// Marks that the skin tab was requested. OnOperateNinja uses it to open that tab after a
    /// forced sync, and ChaneViewState uses it to clear the "new" logo.
    /// </summary>
    bool isClickUpDressView = false;
    /// <summary>
    /// The ninja id and skin index now on screen; the skin unlock, skin equip and detail requests
    /// use these values.
    /// </summary>
    int iCurrentNinjaShow;
    int iCurrentNinjaSkin;
    public CSReuseablePicture[] PSCharacters;
    public Transform[] TrFree;
    public Transform[] TrSelect;
    public Transform[] TrCurrentSelect;
    public PackedSprite[] PSPropertys;
    public CSReuseablePicture[] PSTreasures;
    public SpriteText[] STTreasureNum;
    public Transform[] TrSkinStates;
    public Transform TrTreasures;
    public SpriteText STUnlockLv;
    public Transform TrBlackBtn;
    public Transform TrNinjaSkinBtn;
    public CCNumericSprite STNinjaLvInUpDress;
    public GameObject ObjCharacterDetail;
    public CCTipsHint STDetailNum;
    /// <summary>
    /// Last state passed to ShowSkinState; ClickNinjaSkin chooses its action from it.
    /// </summary>
    SkinState theSkinState;
    /// <summary>
    /// Skin whose unlock treasures were last drawn, so OnEnable can redraw them with fresh amounts.
    /// </summary>
    int iLastSkinIndex;
    GameObject upEffect;
    // Use this for initialization
    void Start()
    {
        // Ten counters, one per OperateNinja2 argument. The upgrade-benefit request is only made
        // when the benefit has not been accepted and the new-weapon guide is not running. If the
        // heartbeat fails, the request waits for the network status event.
        mNinjaOperation = new byte[10];
        iLackMoneyHint = -1;
        if (!PublicHolder.Instance.GlobalData.isAcceptedUpgradeNinjaFeedBack && !PublicHolder.Instance.GlobalData.isNewWeaponGuide)
        {
            if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
            {
                // Removing the handler before adding it keeps a single subscription even if Start
                // runs this path again, since removing a handler that is not attached does
                // nothing.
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
        if (PublicHolder.Instance.GlobalData.isNewWeaponGuide)
        {
            CSNinja.singleNinja.ShowNewWeaponGuide(TrWeaponInUse, 1);
        }
    }

    /// <summary>
    /// Network-status callback for the benefit request. It unsubscribes first so that it fires only
    /// once, then sends TakeUpgradeBenifit only if the connection is up. On failure the wait circle
    /// is hidden and nothing is retried.
    /// </summary>
    private void BeforeTakeUpgradeBenefit(bool isSuccess)
    {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= BeforeTakeUpgradeBenefit;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_TakeUpgradeBenifit_Event -= OnTakeUpgradeBenefit;
            PublicHolder.Instance.NetworkCallback.Callback_TakeUpgradeBenifit_Event += OnTakeUpgradeBenefit;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.client.TakeUpgradeBenifit(PublicHolder.Instance.GlobalData.myId, 1, true);
        }
    }

    /// <summary>
    /// Reply handler for the benefit request. Column 1 parses into tempAdd2 and column 2 into
    /// tempAdd1, and a failed parse counts as 0. If either is positive, the panel shows tempAdd1 in
    /// the coin label and tempAdd2 in the jade label, and columns 3 and 4 are kept until
    /// ClickAcceptUpgradeBenefit applies them. If both are 0, the bank is reset at once. In both
    /// cases the benefit is marked accepted.
    /// </summary>
    void OnTakeUpgradeBenefit(bool isSuccess, DataFormat.Table tab)
    {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_TakeUpgradeBenifit_Event -= OnTakeUpgradeBenefit;
        if (isSuccess && (tab != null))
        {
            uint tempAdd1;
            uint tempAdd2;
            if (!uint.TryParse(tab.Value[0][1], out tempAdd2))
            {
                tempAdd2 = 0;
            }
            if (!uint.TryParse(tab.Value[0][2], out tempAdd1))
            {
                tempAdd1 = 0;
            }
            if ((tempAdd1 > 0) || (tempAdd2 > 0))
            {
                TrAcceptUpgradeNinjaFeedBack.gameObject.SetActive(true);
                STCoinFeedBack.Text = tempAdd1.ToString();
                STJadeFeedBack.Text = tempAdd2.ToString();
                sJade = tab.Value[0][3];
                sCoin = tab.Value[0][4];
            }
            else
                PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][4], tab.Value[0][3], true);
            PublicHolder.Instance.GlobalData.isAcceptedUpgradeNinjaFeedBack = true;
        }
    }

    /// <summary>
    /// Closes the benefit panel and applies the stored values. The argument order (sCoin, sJade)
    /// matches the other Bank.Reset calls here, which pass column 4 before column 3.
    /// </summary>
    void ClickAcceptUpgradeBenefit()
    {
        TrAcceptUpgradeNinjaFeedBack.gameObject.SetActive(false);
        PublicHolder.Instance.GlobalData.Bank.Reset(sCoin, sJade, true);
    }
    // Update is called once per frame
    void Update()
    {
        // A press that hits the "scrollArea" collider starts a drag. It cancels the delayed
        // selection checks and all motion flags, then records the press y in both preMousePos
        // (total drag) and curMousePos (per-frame delta).
        if (Input.GetMouseButtonDown(0))
        {
            ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity))
            {
                if (hit.collider.tag == "scrollArea")
                {
                    CancelInvoke("CheckCharacterPos");
                    CancelInvoke("CheckWeaponPos");
                    isSpeedUp = false;
                    isSpeedDown = false;
                    isTreasureMove = false;
                    preContainerPos = TrItemsContainer.transform.localPosition;
                    preMousePos = Input.mousePosition.y;
                    curMousePos = Input.mousePosition.y;
                    isTouchArea = true;
                }
            }
        }
        // While the button is held, the fling flags are cleared every frame, so a fling only runs
        // after release.
        if (Input.GetMouseButton(0))
        {
            isSpeedUp = false;
            isSpeedDown = false;
            if (isTouchArea)
            {
                CheckListPos();
                // The container moves 0.4 units per pixel of finger movement since the last frame.
                // A 50-pixel move shifts it by 20, and it is then clamped to [IDownValue,
                // IUpValue].
                float offset = (Input.mousePosition.y - curMousePos) * 0.4f;
                curMousePos = Input.mousePosition.y;
                TrItemsContainer.transform.localPosition = TrItemsContainer.transform.localPosition + new Vector3(0, offset, 0);
                if (TrItemsContainer.localPosition.y > IUpValue)
                {
                    TrItemsContainer.localPosition = new Vector3(TrItemsContainer.localPosition.x, IUpValue, TrItemsContainer.localPosition.z);
                }
                if (TrItemsContainer.localPosition.y < IDownValue)
                {
                    TrItemsContainer.localPosition = new Vector3(TrItemsContainer.localPosition.x, IDownValue, TrItemsContainer.localPosition.z);
                }
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (isTouchArea)
            {
                // Release speed is the last frame's pixel delta divided by that frame's time. A
                // 10-pixel move in a 0.02 s frame gives 500.
                speed = (Input.mousePosition.y - curMousePos) / Time.deltaTime;
                isSpeedUp = false;
                isSpeedDown = false;
                // A fling only starts if the whole drag since the press covered more than 30
                // pixels. A positive speed (finger moving up) sets isSpeedDown, which moves the
                // container up, and a negative speed sets isSpeedUp.
                if (Mathf.Abs(Input.mousePosition.y - preMousePos) > 30)
                {
                    if (speed >= 0)
                    {
                        isSpeedDown = true;
                    }
                    else
                    {
                        isSpeedUp = true;
                    }

                }
                // Fling distance is half the release speed, capped at 600. A speed of 500 gives
                // 250, and 2000 gives 600. The distance is computed even when no fling starts, but
                // then no branch uses it.
                flStopDis = Mathf.Abs(speed) * 0.5f;
                if (flStopDis > 600)
                    flStopDis = 600;
                isTouchArea = false;
                // The ninja is picked 0.1 s after release. CheckCharacterPos keeps rescheduling
                // itself until every motion flag is false.
                Invoke("CheckCharacterPos", 0.1f);
            }
        }
        if (isSpeedUp)
        {
            CheckListPos();
            // The fling value is eased toward 0 each frame and also used as the per-second speed.
            // Once it drops to 80 or below, the first enlarged item (scale.x > 1) becomes the snap
            // target.
            flStopDis = iTween.FloatUpdate(flStopDis, 0, 3);
            if (flStopDis > 80)
            {
                TrItemsContainer.localPosition -= new Vector3(0, flStopDis * Time.deltaTime, 0);
            }
            else
            {
                for (int i = 0; i < ListSelectItems.Count; i++)
                {
                    if (ListSelectItems[i].transform.localScale.x > 1)
                    {
                        iListPos = i;
                        isTreasureMove = true;
                        break;
                    }
                }
                isSpeedUp = false;
            }
        }
        if (isSpeedDown)
        {
            CheckListPos();
            flStopDis = iTween.FloatUpdate(flStopDis, 0, 3);
            if (flStopDis > 80)
            {
                TrItemsContainer.localPosition += new Vector3(0, flStopDis * Time.deltaTime, 0);
            }
            else
            {
                // The downward fling scans from the last item toward the start, so the enlarged
                // item nearest the end becomes the target. The loop stops before index 0.
                for (int i = ListSelectItems.Count - 1; i > 0; i--)
                {
                    if (ListSelectItems[i].transform.localScale.x > 1)
                    {
                        iListPos = i;
                        isTreasureMove = true;
                        break;
                    }
                }
                isSpeedDown = false;
            }
        }
        // Snap: each frame the container moves toward the target by the world distance between the
        // target and TrShowPos, times deltaTime times factor. The step shrinks as the target gets
        // closer, and the snap ends within 5 units vertically or when the index is no longer
        // valid.
        if (isTreasureMove)
        {
            if (IsListPosValue())
            {
                if (ListSelectItems[iListPos].transform.position.y - TrShowPos.position.y > 5f)
                {
                    TrItemsContainer.localPosition -= new Vector3(0, (ListSelectItems[iListPos].transform.position - TrShowPos.position).magnitude * Time.deltaTime * factor, 0);
                }
                else if (ListSelectItems[iListPos].transform.position.y - TrShowPos.position.y < -5f)
                {
                    TrItemsContainer.localPosition += new Vector3(0, (ListSelectItems[iListPos].transform.position - TrShowPos.position).magnitude * Time.deltaTime * factor, 0);
                }
                else
                {
                    isTreasureMove = false;
                }
            }
            else
            {
                isTreasureMove = false;
            }
            CheckListPos();
        }
    }

    /// <summary>
    /// Checks the index against ListSelectItems; the iListPos setter checks against ListIntItems.
    /// Both lists have the same length after ChaneViewState.
    /// </summary>
    bool IsListPosValue()
    {
        return (iListPos < ListSelectItems.Count) && (iListPos >= 0);
    }

    /// <summary>
    /// Recomputes each item's scale and sideways offset from its vertical world distance d to
    /// TrShowPos, but only while the container is inside its bounds. Items within intShowDis grow
    /// linearly toward the show point. With intShowDis 100, d 25, flEnlargeFactor 0.5 and
    /// intYoffset 20, the scale is 1 + 0.75 * 0.5 = 1.375 and x is 15. Items farther away are reset
    /// to scale 1 and x 0.
    /// </summary>
    void CheckListPos()
    {
        if (TrItemsContainer.localPosition.y <= IUpValue)
        {
            if (TrItemsContainer.localPosition.y >= IDownValue)
            {
                for (int i = 0; i < ListSelectItems.Count; i++)
                {
                    if (Mathf.Abs(ListSelectItems[i].transform.position.y - TrShowPos.position.y) > intShowDis)
                    {
                        ListSelectItems[i].transform.localScale = Vector3.one;
                        ListSelectItems[i].transform.localPosition = new Vector3(0, ListSelectItems[i].transform.localPosition.y, ListSelectItems[i].transform.localPosition.z);
                    }
                    else
                    {
                        // intShowDis minus the float distance is a float, so this division is not
                        // integer division.
                        ListSelectItems[i].transform.localScale = Vector3.one * (1 + (intShowDis - Mathf.Abs(ListSelectItems[i].transform.position.y - TrShowPos.position.y)) / intShowDis * flEnlargeFactor);
                        ListSelectItems[i].transform.localPosition = new Vector3((intShowDis - Mathf.Abs(ListSelectItems[i].transform.position.y - TrShowPos.position.y)) / intShowDis * intYoffset, ListSelectItems[i].transform.localPosition.y, ListSelectItems[i].transform.localPosition.z);
                    }
                }
            }
        }
        // When the container hits a bound it is clamped, and the fling heading that way is
        // stopped: the upper bound ends isSpeedDown and the lower bound ends isSpeedUp.
        if (TrItemsContainer.localPosition.y > IUpValue)
        {
            isSpeedDown = false;
            TrItemsContainer.localPosition = new Vector3(TrItemsContainer.localPosition.x, IUpValue, TrItemsContainer.localPosition.z);
        }
        if (TrItemsContainer.localPosition.y < IDownValue)
        {
            isSpeedUp = false;
            TrItemsContainer.localPosition = new Vector3(TrItemsContainer.localPosition.x, IDownValue, TrItemsContainer.localPosition.z);
        }
    }

    /// <summary>
    /// Waits in 0.1 s steps until the list stops, then picks the first item scaled to at least 1 +
    /// flEnlargeFactor * 0.5, that is, within half of intShowDis of the show point. If none
    /// qualifies, it takes the first item when the container is below its mid range and the last
    /// item otherwise. It then starts a snap and shows that ninja.
    /// </summary>
    void CheckCharacterPos()
    {
        if (isTreasureMove || isSpeedUp || isSpeedDown)
        {
            Invoke("CheckCharacterPos", 0.1f);
            return;
        }
        bool isTreasureChosen = false;
        for (int i = 0; i < ListSelectItems.Count; i++)
        {
            if (ListSelectItems[i].transform.localScale.x >= (1 + flEnlargeFactor * 0.5f))
            {
                isTreasureChosen = true;
                iListPos = i;
                isTreasureMove = true;
                break;
            }
        }
        if (!isTreasureChosen)
        {
            if (TrItemsContainer.localPosition.y < (IDownValue + IUpValue) * 0.5f)
            {
                iListPos = 0;
            }
            else
            {
                iListPos = ListSelectItems.Count - 1;
            }
            isTreasureMove = true;
        }
        ShowCharacter(ListIntItems[iListPos]);
    }
    void CheckNinjaUnlockState(int iNinja)
    {
        PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja((NinjaName)iNinja);
        if (PublicHolder.Instance.GlobalData.ninjaHandler.HavePiece > 0)
        {
            ObjItems[iNinja].transform.localScale = Vector3.one;
            ListIntItems.Add(iNinja);
        }
        else
        {
            ObjItems[iNinja].transform.localScale = Vector3.zero;
        }
    }
    /// <summary>
    /// Returns the list index of a ninja id in ListIntItems. If the id is not in the current view
    /// it returns 0, so the first item is targeted.
    /// </summary>
    int FindTreasurePos(int iValue)
    {
        for (int i = 0; i < ListIntItems.Count; i++)
        {
            if (ListIntItems[i] == iValue)
            {
                return i;
            }
        }
        return 0;
    }
    /// <summary>
    /// Entry point that opens the screen. It parents the panel to the main camera at vPosOnCamera,
    /// shows the detail badge (PlayerPrefs "IsFirstClickDetail", default 1), hides TrLeftUp until
    /// OnDestroy restores it, records preCharacter, and builds the character tab.
    /// </summary>
    public void ShowSelf()
    {
        STDetailNum.HintBadgeNum = PlayerPrefs.GetInt("IsFirstClickDetail", 1);
        transform.parent = Camera.mainCamera.transform;
        transform.localPosition = vPosOnCamera;
        CSNinja.singleNinja.csCamera.TrLeftUp.localScale = Vector3.zero;
        preCharacter = ((byte)(int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName);
        iCharacterNormal = new List<int>() { 0, 1, 2, 3, 4, 5, 6 };
        iCharacterUpDress = new List<int>() { 0, 3, 6 };
        CheckNinjaLockState(true);
        ClickCharacterView();
        // The "new" logo on the skin tab stays visible until ChaneViewState stores "1" under
        // "isUpDress" the first time the skin tab is opened.
        if (PlayerPrefs.GetString("isUpDress", "0") == "0")
        {
            TrNewLogo.localScale = Vector3.one;
        }
        else
        {
            TrNewLogo.localScale = Vector3.zero;
        }
    }
    /// <summary>
    /// Rebuilds the scroll list for one tab. It copies the ids, maps each to its ObjItems entry,
    /// sets IUpValue = IDownValue + 60 per item (with IDownValue -100 and 7 items, IUpValue is
    /// 320), and targets the ninja in use, or index 0 if that ninja is not in this tab. It then
    /// lays the items out IitemSpace apart and hides every ObjItems entry not in the tab.
    /// </summary>
    void ChaneViewState(List<int> _items)
    {
        if ((isClickUpDressView) && (PlayerPrefs.GetString("isUpDress", "0") == "0"))
        {
            iTween.ScaleTo(TrNewLogo.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.spring));
            PlayerPrefs.SetString("isUpDress", "1");
            CSBtnManager.singleBtnManager.TrMenuNewLogo[0].localScale = Vector3.zero;
        }
        ListSelectItems.Clear();
        ListIntItems.Clear();
        for (int i = 0; i < _items.Count; i++)
            ListIntItems.Add(_items[i]);
        for (int i = 0; i < ListIntItems.Count; i++)
            ListSelectItems.Add(ObjItems[ListIntItems[i]]);
        isSpeedUp = false;
        isSpeedDown = false;
        IUpValue = IDownValue + 60 * ListIntItems.Count;
        iListPos = FindTreasurePos(((int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName));
        print(" change view state" + iListPos);
        // Both ninjaInUse and ninjaHandler are pointed at the ninja in use before ShowCharacter,
        // which reads ninjaHandler.
        PublicHolder.Instance.GlobalData.ninjaInUse.HandleNinja(PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName);
        PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja(PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName);
        // isRequireChange is true here so the view redraws even when the handler already points at
        // this ninja.
        ShowCharacter(ListIntItems[iListPos], true);
        isTreasureMove = true;
        for (int i = 0; i < ListSelectItems.Count; i++)
        {
            ListSelectItems[i].transform.localScale = Vector3.one;
            ListSelectItems[i].transform.localPosition = new Vector3(0, 0 - i * IitemSpace, 0);
        }
        for (int i = 0; i < ObjItems.Length; i++)
        {
            if (!ListIntItems.Contains(i))
            {
                ObjItems[i].transform.localScale = Vector3.zero;
            }
        }
        // Sets only the sideways offset, leaving scale at 1. CheckListPos recomputes both while
        // the list moves.
        for (int i = 0; i < ListSelectItems.Count; i++)
        {
            if (Mathf.Abs(ListSelectItems[i].transform.position.y - TrShowPos.position.y) > intShowDis)
            {
                ListSelectItems[i].transform.localPosition = new Vector3(0, ListSelectItems[i].transform.localPosition.y, ListSelectItems[i].transform.localPosition.z);
            }
            else
            {
                ListSelectItems[i].transform.localPosition = new Vector3(Mathf.Abs(intShowDis - Mathf.Abs(ListSelectItems[i].transform.position.y - TrShowPos.position.y)) / intShowDis * intYoffset, ListSelectItems[i].transform.localPosition.y, ListSelectItems[i].transform.localPosition.z);
            }
        }
    }
    /// <summary>
    /// Activates tab _idx: enabled button, black label and its item panel, while the other tabs get
    /// the disabled button and grey label. It also sets isChangeView so the next show call redraws.
    /// TrBtnEn, TrBtnDis, STDescribe and TrItems must all be as long as TrBtnEn.
    /// </summary>
    void ShowBtn(int _idx)
    {
        isChangeView = true;
        PublicHolder.Instance.GlobalData.Logger(" show btn " + _idx.ToString(), false);
        for (int i = 0; i < TrBtnEn.Length; i++)
        {
            TrBtnEn[i].localScale = Vector3.one * (i == _idx ? 1 : 0);
            TrBtnDis[i].localScale = Vector3.one * (i == _idx ? 0 : 1);
            if (i == _idx)
            {
                STDescribe[i].FontColor = Color.black;
            }
            else
            {
                STDescribe[i].FontColor = new Color(0.72f, 0.72f, 0.72f, 1f);
            }
            TrItems[i].gameObject.SetActive(i == _idx);
        }
    }
    /// <summary>
    /// Ignored while a snap is in progress; otherwise switches to the character tab.
    /// </summary>
    void ClickCharacterView()
    {
        if (isTreasureMove)
            return;
        isClickUpDressView = false;
        ShowBtn(0);
        ChaneViewState(iCharacterNormal);
    }
    /// <summary>
    /// If local upgrades are still pending, the tab switch is deferred: buttons are disabled for 5
    /// s and the upgrades are sent. OnOperateNinja then opens this tab because isClickUpDressView
    /// is already set.
    /// </summary>
    void ClickUpDressView()
    {
        if (isTreasureMove)
            return;
        isClickUpDressView = true;
        if (IsNinjaOperated())
        {
            if (CSBtnManager.singleBtnManager.isBtnNotWork)
                return;
            CSBtnManager.singleBtnManager.DisableBtn(5f);
            SyncNinjaInfoFromServer(false, null);
        }
        else
        {
            ShowBtn(1);
            ChaneViewState(iCharacterUpDress);
        }
    }
    /// <summary>
    /// Acts on the state set by the last ShowSkinState. Lock opens the missing-material popup in
    /// front of the panel (z -40), WaitForUnlock requests the unlock, WaitEquip requests equipping,
    /// and LessLvToEquip and EquipAlready do nothing.
    /// </summary>
    void ClickNinjaSkin()
    {
        PublicHolder.Instance.GlobalData.Logger(" click ninja skin " + theSkinState.ToString(), false);
        switch (theSkinState)
        {
            case SkinState.Lock:
                {
                    PublicHolder.Instance.GlobalData.Logger(" less treasure unlock ninja skin", false);
                    GameObject _lackMaterial = (GameObject)Instantiate(ObjLackMaterial);
                    _lackMaterial.transform.parent = transform;
                    _lackMaterial.transform.localPosition = new Vector3(0, 0, -40);
                    _lackMaterial.GetComponent<CSCharacterLackMaterial>().ShowTreasure(iCurrentNinjaSkin);
                }
                break;
            case SkinState.WaitForUnlock:
                UnlockNinjaSkin();
                break;
            case SkinState.WaitEquip:
                PutOnNinjaSkin();
                break;
        }
    }
    /// <summary>
    /// Same reconnect-then-send pattern as the other server actions, for unlocking the previewed
    /// skin.
    /// </summary>
    void UnlockNinjaSkin()
    {
        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= UnlockNinjaSkinBool;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += UnlockNinjaSkinBool;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            UnlockNinjaSkinBool(true);
        }
    }
    /// <summary>
    /// Sends UnlockNinjaSkin for iCurrentNinjaShow and iCurrentNinjaSkin, both cast to byte, only
    /// when the connection is confirmed.
    /// </summary>
    void UnlockNinjaSkinBool(bool isSuccess)
    {
        PublicHolder.Instance.GlobalData.Logger(" unlock ninja skin bool " + isSuccess.ToString(), false);
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= UnlockNinjaSkinBool;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_UnlockNinjaSkin_Event -= OnUnlockNinjaSkin;
            PublicHolder.Instance.NetworkCallback.Callback_UnlockNinjaSkin_Event += OnUnlockNinjaSkin;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.Logger(" unlockninja skin ninja" + iCurrentNinjaShow.ToString() + "skin is " + iCurrentNinjaSkin.ToString(), false);
            PublicHolder.Instance.GlobalData.client.UnlockNinjaSkin(PublicHolder.Instance.GlobalData.myId, (byte)iCurrentNinjaShow, (byte)iCurrentNinjaSkin, true);
        }
    }
    /// <summary>
    /// Reply for a skin unlock. The result code in column 0 becomes -100 if it does not parse,
    /// which shows the default message (text 3). Code 0 adds the skin to the ninja and redraws the
    /// preview. When the reply has at least five fields, columns 1 and 3 are treasure ids whose new
    /// amounts are in columns 2 and 4. Codes -1, -2 and -3 show texts 0, 1 and 2.
    /// </summary>
    void OnUnlockNinjaSkin(bool isSuccess, Table tab)
    {
        PublicHolder.Instance.GlobalData.Logger(" OnUnlockNinjaSkin " + isSuccess.ToString() + "tab is " + tab, false);
        PublicHolder.Instance.NetworkCallback.Callback_UnlockNinjaSkin_Event -= OnUnlockNinjaSkin;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        string _msg = string.Empty;
        if (isSuccess)
        {
            int tempRe;
            if (!int.TryParse(tab.Value[0][0], out tempRe))
            {
                tempRe = -100;
            }
            switch (tempRe)
            {
                case 0:
                    PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja(((NinjaName)iCurrentNinjaShow));
                    PublicHolder.Instance.GlobalData.ninjaHandler.AddSkinToNina((byte)iCurrentNinjaSkin);
                    if (tab.FieldCount >= 5)
                    {
                        int _treasureIndex = 0;
                        if (int.TryParse(tab.Value[0][1], out _treasureIndex))
                            PublicHolder.Instance.GlobalData.Treasure.Reset((TreasureName)_treasureIndex, tab.Value[0][2]);
                        if (int.TryParse(tab.Value[0][3], out _treasureIndex))
                            PublicHolder.Instance.GlobalData.Treasure.Reset((TreasureName)_treasureIndex, tab.Value[0][4]);
                    }
                    ShowUpDressWithSkinIndex(iCurrentNinjaShow, (byte)iCurrentNinjaSkin);
                    // Runs after the skin is added, so the purchase hint is computed from the
                    // updated skin data.
                    CSBtnManager.singleBtnManager.InitPurchaseHint(10);
                    break;
                case -1:
                    _msg = PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[0];
                    break;
                case -2:
                    _msg = PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[1];
                    break;
                case -3:
                    _msg = PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[2];
                    break;
                default:
                    _msg = PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[3];
                    break;
            }

        }
        if (!string.IsNullOrEmpty(_msg))
        {
            CSReceiveRewardDialog.Instance.ShowReceivedWord(_msg, 2f);
        }
    }

    /// <summary>
    /// Same reconnect-then-send pattern, for equipping the previewed skin.
    /// </summary>
    void PutOnNinjaSkin()
    {
        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= PutOnNinjaSkinBool;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += PutOnNinjaSkinBool;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            PutOnNinjaSkinBool(true);
        }
    }

    /// <summary>
    /// Sends PutOnNinjaSkin for the shown ninja and skin only when the connection is confirmed.
    /// </summary>
    void PutOnNinjaSkinBool(bool isSuccess)
    {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= PutOnNinjaSkinBool;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_PutOnNinjaSkin_Event -= OnPutOnNinjaSkin;
            PublicHolder.Instance.NetworkCallback.Callback_PutOnNinjaSkin_Event += OnPutOnNinjaSkin;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.Logger(" put on skin ninja" + iCurrentNinjaShow.ToString() + "skin is " + iCurrentNinjaSkin.ToString(), false);
            PublicHolder.Instance.GlobalData.client.PutOnNinjaSkin(PublicHolder.Instance.GlobalData.myId, (byte)iCurrentNinjaShow, (byte)iCurrentNinjaSkin, true);
        }
    }

    /// <summary>
    /// Reply for equipping a skin. Code 0 stores the skin index on the ninja, redraws the preview
    /// (now EquipAlready) and updates the head sprite in the list. Codes -1 and -2 show texts 0 and
    /// 4. Code -3 first copies a ninja level from columns 1 and 2 when the reply has more than two
    /// fields, then shows text 19. An unparsable or other code shows nothing.
    /// </summary>
    void OnPutOnNinjaSkin(bool isSuccess, Table tab)
    {
        PublicHolder.Instance.GlobalData.Logger(" on put on ninja skin " + isSuccess.ToString() + tab, false);
        PublicHolder.Instance.NetworkCallback.Callback_PutOnNinjaSkin_Event -= OnPutOnNinjaSkin;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess && (tab != null))
        {
            string _msg = string.Empty;
            int tempRe;
            if (tab != null)
            {

                if (int.TryParse(tab.Value[0][0], out tempRe))
                {
                    switch (tempRe)
                    {
                        case 0:
                            PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja(((NinjaName)iCurrentNinjaShow));
                            PublicHolder.Instance.GlobalData.ninjaHandler.SkinIndex = (byte)iCurrentNinjaSkin;
                            ShowUpDressWithSkinIndex(iCurrentNinjaShow, (byte)iCurrentNinjaSkin);
                            PSNinjaHead[iCurrentNinjaShow].DoAnim(PublicHolder.Instance.GlobalData.ninjaHandler.Suffix);
                            break;
                        case -1:
                            _msg = PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[0];
                            break;
                        case -2:
                            _msg = PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[4];
                            break;
                        case -3:

                            if (tab.FieldCount > 2)
                            {
                                int temp = -1;
                                int.TryParse(tab.Value[0][1], out temp);
                                if (PublicHolder.Instance.GlobalData.IsNinjaIndexCorrect(temp))
                                {
                                    int level = 1;
                                    int.TryParse(tab.Value[0][2], out level);
                                    PublicHolder.Instance.GlobalData.NinjaList[temp].Level = level;
                                }
                            }
                            _msg = PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[19];
                            break;
                    }
                }
                if (!string.IsNullOrEmpty(_msg))
                {
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(_msg, 2f);
                }
            }
        }
    }

    /// <summary>
    /// The eight click handlers target ninja ids 0 to 7. On the skin tab {0, 3, 6}, ClickCharacter4
    /// targets ninja 3 at list index 1, and ids not in the tab fall back to index 0.
    /// </summary>
    void ClickCharacter1()
    {
        TreasureToShowPos(FindTreasurePos(0));
    }
    void ClickCharacter2()
    {
        TreasureToShowPos(FindTreasurePos(1));
    }
    void ClickCharacter3()
    {
        TreasureToShowPos(FindTreasurePos(2));
    }
    void ClickCharacter4()
    {
        TreasureToShowPos(FindTreasurePos(3));
    }
    void ClickCharacter5()
    {
        TreasureToShowPos(FindTreasurePos(4));
    }
    void ClickCharacter6()
    {
        TreasureToShowPos(FindTreasurePos(5));
    }
    void ClickCharacter7()
    {
        TreasureToShowPos(FindTreasurePos(6));
    }
    void ClickCharacter8()
    {
        TreasureToShowPos(FindTreasurePos(7));
    }
    void ClickShowCoins()
    {
        CSBtnManager.singleBtnManager.ClickShowCoins();
    }
    void ClickShowJade()
    {
        CSBtnManager.singleBtnManager.ClickShowJade();
    }
    /// <summary>
    /// Starts a snap to list index pos. An out-of-range pos becomes 0 through the iListPos setter.
    /// </summary>
    void TreasureToShowPos(int pos)
    {
        isTreasureMove = true;
        iListPos = pos;
    }
    /// <summary>
    /// Waits in 0.1 s steps for the list to stop, then uses the centred item, or the current
    /// iListPos if none is centred. A locked ninja unlocked by pieces shows "have/needed" (for
    /// example "3/10") instead of changing. Other ninjas go to ChangeCharacter.
    /// </summary>
    void ClickChooseNinja()
    {
        if (isTreasureMove || isSpeedUp || isSpeedDown)
        {
            Invoke("ClickChooseNinja", 0.1f);
            return;
        }
        for (int i = 0; i < ListSelectItems.Count; i++)
        {
            if (ListSelectItems[i].transform.localScale.x >= (1 + flEnlargeFactor * 0.5f))
            {
                iListPos = i;
                break;
            }
        }
        PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja(((NinjaName)ListIntItems[iListPos]));
        if (PublicHolder.Instance.GlobalData.ninjaHandler.IsLocked)
        {
            if (PublicHolder.Instance.GlobalData.ninjaHandler.TypeOfUnlock == UnlockType.ByPiece)
            {
                int tempHintStatus = 0;
                string _hint = PublicHolder.Instance.GlobalData.ninjaHandler.HavePiece + "/" + PublicHolder.Instance.GlobalData.ninjaHandler.UnlockCost;
                CSBtnManager.singleBtnManager.ShowNotEnoughLv(_hint, true, tempHintStatus, false);
            }
            else
            {
                ChangeCharacter();
            }
        }
        else
        {
            ChangeCharacter();
        }
    }
    /// <summary>
    /// Chooses the view from the active tab: the character panel if TrItems[0] is active in the
    /// hierarchy, otherwise the skin panel.
    /// </summary>
    public void ShowCharacter(int pos, bool isRequireChange = false)
    {
        if (TrItems[0].gameObject.activeInHierarchy)
        {
            ShowCharacterView(pos, isRequireChange);
        }
        else
        {
            ShowUpDressView(pos, isRequireChange);
        }
    }
    /// <summary>
    /// Skipped when the handler already points at pos and neither a forced redraw nor a tab change
    /// is pending. Otherwise it draws the ninja with its equipped skin: art, name, 3D outlook,
    /// skill text, property and stars. Locked ninjas get purchase panels and unlocked ones get the
    /// selected or select controls. It ends by drawing the level panel.
    /// </summary>
    void ShowCharacterView(int pos, bool isRequireChange = false)
    {
        if (((int)PublicHolder.Instance.GlobalData.ninjaHandler.NinjaName == pos) && (!isRequireChange) && (!isChangeView))
        {
            return;
        }

        // The code treats ninjaHandler as a cursor: HandleNinja is called before reading any
        // ninja's data, and every later read in this method depends on it.
        PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja((NinjaName)pos);
        isChangeView = false;
        iCurrentNinjaShow = pos;
        iCurrentNinjaSkin = PublicHolder.Instance.GlobalData.ninjaHandler.SkinIndex;
        PS_Character.DoAnim(PublicHolder.Instance.GlobalData.ninjaHandler.Suffix);
        PS_CharacterName.DoAnim(PublicHolder.Instance.GlobalData.ninjaHandler.Suffix);
        if (PublicHolder.Instance.GlobalData.ninjaHandler.NinjaName == NinjaName.Baifa)
        {
            CSNinja.singleNinja.CheckBaifaOnMenu();
            CSNinja.singleNinja.ChangeNinjaOutLook(pos, false, PublicHolder.Instance.GlobalData.ninjaHandler.SkinIndex, true);
        }
        else
        {
            CSNinja.singleNinja.BandageDisappearOnMenu();
            CSNinja.singleNinja.ChangeNinjaOutLook(pos, false, PublicHolder.Instance.GlobalData.ninjaHandler.SkinIndex, false);
        }
        // PlayMenuCharacterAnim only runs when ShowBaifaWing returns false.
        if (!CSNinja.singleNinja.ShowBaifaWing(pos, PublicHolder.Instance.GlobalData.ninjaHandler.SkinIndex))
            CSBtnManager.singleBtnManager.PlayMenuCharacterAnim();
        string _skill = PublicHolder.Instance.GlobalData.ninjaHandler.GetSkillDescribeOnMenu(PublicHolder.Instance.GlobalData.ninjaHandler.SkinIndex, false, true);
        if (string.IsNullOrEmpty(_skill))
        {
            PSSpeicalSkill.renderer.enabled = false;
        }
        else
        {
            PSSpeicalSkill.renderer.enabled = true;
        }
        STCharSkill.Text = _skill;
        PSNinjaProperty.DoAnim((int)PublicHolder.Instance.GlobalData.ninjaHandler.Property);
        int _skillCount = PublicHolder.Instance.GlobalData.ninjaHandler.NinjaStar(PublicHolder.Instance.GlobalData.ninjaHandler.SkinIndex);
        for (int i = 0; i < TrNinjaStars.Length; i++)
        {
            TrNinjaStars[i].gameObject.SetActive(i < _skillCount);
        }
        if (PublicHolder.Instance.GlobalData.ninjaHandler.NinjaName == NinjaName.monkey)
        {
            CSNinja.singleNinja.ShowCloud();
        }
        else
        {
            CSNinja.singleNinja.HideCloud();
        }
        if (PublicHolder.Instance.GlobalData.ninjaHandler.IsLocked)
        {
            ShowSelectedWeapon(0, true);
            TrNinjaProperty.localScale = Vector3.zero;
            TrCharUpgrade.localScale = Vector3.zero;
            TrCharNextLv.localScale = Vector3.zero;
            TrCharBought.localScale = Vector3.zero;
            TrCharSelected.gameObject.SetActive(false);
            TrCharBuyBtn.localScale = Vector3.one;
            // Locked ninjas bought with coins or jade show the money panel with a coin (0) or jade
            // (1) logo and the cost. For AJMD under the special channel, when IsNeedToChangeYixin
            // is true, the piece panel is shown instead and the buy button's renderer is hidden.
            // Locked ninjas of other unlock types keep whatever panel state was set before.
            if ((PublicHolder.Instance.GlobalData.ninjaHandler.TypeOfUnlock == UnlockType.ByCoin) || (PublicHolder.Instance.GlobalData.ninjaHandler.TypeOfUnlock == UnlockType.ByJade))
            {
                bool isNeedOpenArchimedes = false;
                if (PublicHolder.Instance.GlobalData.ninjaHandler.NinjaName == NinjaName.AJMD)
                {
                    if ((PublishChannelHandler.Singleton.ChannelType == PublishChannelTypes.Channel_Yixin) && (PublicHolder.Instance.GlobalData.IsNeedToChangeYixin()))
                    {
                        isNeedOpenArchimedes = true;
                    }
                }
                if (isNeedOpenArchimedes)
                {
                    PSCharState.DoAnim(0);
                    TrCharByMoney.localScale = Vector3.zero;
                    TrCharByPiece.localScale = Vector3.one;
                    if (PublicHolder.Instance.GlobalData.mySnType == 0)
                    {
                        STUnlockArchimedes.Text = PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[5];
                    }
                    TrCharBuyBtn.renderer.enabled = false;
                }
                else
                {
                    PSCharState.DoAnim(1);
                    TrCharByMoney.localScale = Vector3.one;
                    TrCharByPiece.localScale = Vector3.zero;
                    TrCharBuyBtn.renderer.enabled = true;
                    if (PublicHolder.Instance.GlobalData.ninjaHandler.TypeOfUnlock == UnlockType.ByCoin)
                    {
                        PSCharMoneyLogo.DoAnim(0);
                    }
                    else if (PublicHolder.Instance.GlobalData.ninjaHandler.TypeOfUnlock == UnlockType.ByJade)
                    {
                        PSCharMoneyLogo.DoAnim(1);
                    }
                    STCharCost.Text = PublicHolder.Instance.GlobalData.ninjaHandler.UnlockCost.ToString();
                }
            }
            else if (PublicHolder.Instance.GlobalData.ninjaHandler.TypeOfUnlock == UnlockType.ByOther)
            {
                PSCharState.DoAnim(0);
                TrCharByMoney.localScale = Vector3.zero;
                TrCharByPiece.localScale = Vector3.one;
                if (PublicHolder.Instance.GlobalData.mySnType == 0)
                {
                    STUnlockArchimedes.Text = PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[6];
                }
                TrCharBuyBtn.renderer.enabled = false;
            }
        }
        else
        {
            ShowSelectedWeapon(PublicHolder.Instance.GlobalData.ninjaHandler.WeaponInstID);
            TrNinjaProperty.localScale = Vector3.one;
            TrCharBought.localScale = Vector3.one;
            TrCharByMoney.localScale = Vector3.zero;
            TrCharByPiece.localScale = Vector3.zero;
            // An unlocked ninja that is the one in use shows the selected marker and upgrade panel
            // and plays the selected sound. Any other unlocked ninja shows the select button
            // instead.
            if (((int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == pos))
            {
                TrCharSelected.gameObject.SetActive(true);
                TrCharUpgrade.localScale = Vector3.one;
                TrCharNextLv.localScale = Vector3.one;
                TrCharNextLv.localScale = Vector3.one;
                TrCharBuyBtn.localScale = Vector3.zero;
                TrCharUpgrade.localScale = Vector3.one;
                STCharIsSelected.Text = PublicHolder.Instance.WordsInNinja.StrChinese[0];
                PSCharState.DoAnim(0);
                CSAudioControl.singleAudio.PlayAU_Selected();
            }
            else
            {
                TrCharSelected.gameObject.SetActive(false);
                TrCharUpgrade.localScale = Vector3.zero;
                TrCharNextLv.localScale = Vector3.zero;
                TrCharNextLv.localScale = Vector3.zero;
                TrCharBuyBtn.localScale = Vector3.one;
                TrCharBuyBtn.renderer.enabled = true;
                TrCharUpgrade.localScale = Vector3.zero;
                STCharIsSelected.Text = PublicHolder.Instance.WordsInNinja.StrChinese[1];
                PSCharState.DoAnim(1);
            }
        }
        UpdateNinjaLvView(PublicHolder.Instance.GlobalData.ninjaHandler.NinjaName);
    }
    /// <summary>
    /// Same early exit as ShowCharacterView. It previews the next skin when one exists: with
    /// SkinCount 2, an equipped skin 0 previews skin 1, and an equipped skin 1 previews skin 1
    /// again.
    /// </summary>
    void ShowUpDressView(int pos, bool isRequireChange = false)
    {
        if (((int)PublicHolder.Instance.GlobalData.ninjaHandler.NinjaName == pos) && (!isRequireChange) && (!isChangeView))
        {
            return;
        }
        if (((int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == pos))
        {
            TrCharSelected.gameObject.SetActive(true);
            TrCharSelected.animation.Play();
        }
        else
        {
            TrCharSelected.gameObject.SetActive(false);
        }
        isChangeView = false;
        iCurrentNinjaShow = pos;
        PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja((NinjaName)pos);
        if (PublicHolder.Instance.GlobalData.ninjaHandler.SkinIndex < PublicHolder.Instance.GlobalData.SkinCount - 1)
            ShowUpDressWithSkinIndex(pos, (byte)(PublicHolder.Instance.GlobalData.ninjaHandler.SkinIndex + 1));
        else
            ShowUpDressWithSkinIndex(pos, PublicHolder.Instance.GlobalData.ninjaHandler.SkinIndex);
    }
    /// <summary>
    /// Animation key for a ninja and skin, formed as "pos_skin": ninja 3, skin 1 gives "3_1".
    /// </summary>
    string GetSkinSuffix(int _pos, byte _skinIndex)
    {
        return _pos + "_" + _skinIndex;
    }
    /// <summary>
    /// Shows the skill text for the previewed skin. The star row here uses the equipped SkinIndex,
    /// and ShowUpDressWithSkinIndex, its only caller here, redraws the stars for the previewed skin
    /// right after.
    /// </summary>
    void ShowNinjaShareInfo(int _pos, byte _skinIndex)
    {
        string _skill = PublicHolder.Instance.GlobalData.ninjaHandler.GetSkillDescribeOnMenu(_skinIndex, false, false);
        if (string.IsNullOrEmpty(_skill))
        {
            PSSpeicalSkill.renderer.enabled = false;
        }
        else
        {
            PSSpeicalSkill.renderer.enabled = true;
        }
        STCharSkill.Text = _skill;
        int _skillCount = PublicHolder.Instance.GlobalData.ninjaHandler.NinjaStar(PublicHolder.Instance.GlobalData.ninjaHandler.SkinIndex);
        for (int i = 0; i < TrNinjaStars.Length; i++)
        {
            TrNinjaStars[i].gameObject.SetActive(i < _skillCount);
        }
    }
    /// <summary>
    /// Opens the detail popup in front of the panel (z -50). Any skin above 0 uses the
    /// StrChinese_CharUp text and skin 0 uses StrChinese_CharDes. It then clears the badge and
    /// stores 0 under "IsFirstClickDetail" so the badge stays hidden next time.
    /// </summary>
    void ClickNinjaDetail()
    {
        GameObject _obj = (GameObject)Instantiate(ObjCharacterDetail);
        _obj.transform.parent = transform;
        _obj.transform.localPosition = new Vector3(0, 0, -50f);
        string _skill = string.Empty;
        // Both text arrays are indexed by ninja id, so each must have an entry for every ninja
        // that can be shown.
        if (iCurrentNinjaSkin > 0)
            _skill = PublicHolder.Instance.WordsInNinja.StrChinese_CharUp[iCurrentNinjaShow];
        else
            _skill = PublicHolder.Instance.WordsInNinja.StrChinese_CharDes[iCurrentNinjaShow];
        _obj.GetComponent<CSCharacterDetail>().ShowNinjaDetails(iCurrentNinjaShow, iCurrentNinjaSkin, _skill);
        STDetailNum.HintBadgeNum = 0;
        PlayerPrefs.SetInt("IsFirstClickDetail", 0);
    }
    /// <summary>
    /// Draws skin _skinIndex of ninja pos and sets it as iCurrentNinjaSkin. The equipped skin gets
    /// EquipAlready. An unlocked skin gets WaitEquip or LessLvToEquip, depending on whether the
    /// level allows equipping. A locked skin shows its treasures and gets WaitForUnlock or Lock,
    /// depending on whether enough treasure is held.
    /// </summary>
    void ShowUpDressWithSkinIndex(int pos, byte _skinIndex)
    {
        PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja((NinjaName)pos);
        string _suffix = GetSkinSuffix(pos, _skinIndex);
        iCurrentNinjaSkin = _skinIndex;
        STMaxLevel.Text = "[" + PublicHolder.Instance.GlobalData.ninjaHandler.GetNinjaMaxLevelByIndex(iCurrentNinjaSkin) + "级]";
        PS_CharacterName.DoAnim(_suffix);
        PS_Character.DoAnim(_suffix);
        STNinjaLvInUpDress.Text = PublicHolder.Instance.GlobalData.ninjaHandler.NinjaLevel.ToString();
        if (PublicHolder.Instance.GlobalData.ninjaHandler.NinjaName == NinjaName.Baifa)
        {
            CSNinja.singleNinja.CheckBaifaOnMenu();
            CSNinja.singleNinja.ChangeNinjaOutLook(pos, false, _skinIndex, true);
        }
        else
        {
            CSNinja.singleNinja.BandageDisappearOnMenu();
            CSNinja.singleNinja.ChangeNinjaOutLook(pos, false, _skinIndex, false);
        }
        if (!CSNinja.singleNinja.ShowBaifaWing(pos, _skinIndex))
            CSBtnManager.singleBtnManager.PlayMenuCharacterAnim();
        ShowNinjaShareInfo(pos, _skinIndex);
        if (PublicHolder.Instance.GlobalData.ninjaHandler.NinjaName == NinjaName.monkey)
        {
            CSNinja.singleNinja.ShowCloud();
        }
        else
        {
            CSNinja.singleNinja.HideCloud();
        }
        // PSCharacters, TrFree, TrSelect, TrCurrentSelect and PSPropertys are indexed up to
        // SkinCount - 1. TrSelect marks the previewed skin and TrCurrentSelect marks the equipped
        // one.
        for (int i = 0; i < PublicHolder.Instance.GlobalData.SkinCount; i++)
        {
            PSCharacters[i].DoAnim(GetSkinSuffix(pos, (byte)i));
            TrFree[i].gameObject.SetActive(!(i == _skinIndex));
            TrSelect[i].gameObject.SetActive(i == _skinIndex);
            TrCurrentSelect[i].gameObject.SetActive(i == PublicHolder.Instance.GlobalData.ninjaHandler.SkinIndex);
            PSPropertys[i].DoAnim((int)PublicHolder.Instance.GlobalData.ninjaHandler.Property);
        }
        int _star = PublicHolder.Instance.GlobalData.ninjaHandler.NinjaStar(_skinIndex);
        for (int _skillIndex = 0; _skillIndex < TrNinjaStars.Length; _skillIndex++)
        {
            TrNinjaStars[_skillIndex].gameObject.SetActive(_skillIndex < _star);
        }
        if (PublicHolder.Instance.GlobalData.ninjaHandler.SkinIndex == _skinIndex)
        {
            TrTreasures.gameObject.SetActive(false);
            ShowSkinState(SkinState.EquipAlready);
        }
        else
        {
            STUnlockLv.Text = PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[6] + PublicHolder.Instance.GlobalData.ninjaHandler.PutOnSkinLevel(_skinIndex) + PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[7];
            if (PublicHolder.Instance.GlobalData.ninjaHandler.IsSkinUnlock(_skinIndex))
            {
                TrTreasures.gameObject.SetActive(false);
                if (PublicHolder.Instance.GlobalData.ninjaHandler.IsSkinLevelEnoughToPutOn(_skinIndex))
                {
                    ShowSkinState(SkinState.WaitEquip);
                }
                else
                {
                    ShowSkinState(SkinState.LessLvToEquip);
                }
            }
            else
            {
                // TrTreasures is activated before ShowTreasure, which does nothing while that
                // object is inactive in the hierarchy.
                TrTreasures.gameObject.SetActive(true);
                ShowTreasure(_skinIndex);
                if (PublicHolder.Instance.GlobalData.ninjaHandler.IsSkinTreasureEnough(_skinIndex))
                {
                    ShowSkinState(SkinState.WaitForUnlock);
                }
                else
                {
                    ShowSkinState(SkinState.Lock);
                }
            }
        }
    }
    /// <summary>
    /// Draws each unlock treasure: icon, held amount (black when it covers the need, red otherwise)
    /// and "/needed". Holding 3 of 5 shows a red "3" and "/5". Held amounts use STTreasureNum[i]
    /// and required amounts use STTreasureNum[i + 2], so the layout fits two treasures.
    /// </summary>
    void ShowTreasure(int _skinIndex)
    {
        if (TrTreasures.gameObject.activeInHierarchy)
        {
            iLastSkinIndex = _skinIndex;
            List<CSGlobalData.NinjaUnlockSkinTreasure> _unlockTreasures = PublicHolder.Instance.GlobalData.ninjaHandler.GetUnlockSkinTreasue(_skinIndex);
            for (int i = 0; i < _unlockTreasures.Count; i++)
            {
                PSTreasures[i].DoAnim(((int)_unlockTreasures[i].Treasure).ToString());
                if (PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(_unlockTreasures[i].Treasure)>=_unlockTreasures[i].TreasureNum)
                {
                    STTreasureNum[i].FontColor=Color.black;
                }else
                {
                    STTreasureNum[i].FontColor=Color.red;
                }
                STTreasureNum[i].Text = PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(_unlockTreasures[i].Treasure).ToString();
                STTreasureNum[i + 2].Text = "/" + _unlockTreasures[i].TreasureNum.ToString();
            }
        }
    }
    /// <summary>
    /// Stores the state and updates the buttons. EquipAlready and LessLvToEquip show the black
    /// button and hide the skin button's renderer. The unlock-level text is shown for Lock,
    /// LessLvToEquip and WaitForUnlock. Only the TrSkinStates entry matching the state's ordinal is
    /// active.
    /// </summary>
    void ShowSkinState(SkinState _state)
    {
        theSkinState = _state;
        switch (_state)
        {
            case SkinState.EquipAlready:
            case SkinState.LessLvToEquip:
                TrBlackBtn.gameObject.SetActive(true);
                TrNinjaSkinBtn.gameObject.renderer.enabled = false;
                break;
            default:
                TrBlackBtn.gameObject.SetActive(false);
                TrNinjaSkinBtn.gameObject.renderer.enabled = true;
                break;
        }
        if ((_state == SkinState.Lock) || (_state == SkinState.LessLvToEquip) || (_state == SkinState.WaitForUnlock))
        {
            STUnlockLv.renderer.enabled = true;
        }
        else
        {
            STUnlockLv.renderer.enabled = false;
        }
        for (int i = 0; i < TrSkinStates.Length; i++)
        {
            TrSkinStates[i].gameObject.SetActive(i == (int)_state);
        }
    }
    /// <summary>
    /// Skin tab buttons that preview skin 0 or skin 1 of the ninja on screen, whether or not it is
    /// equipped.
    /// </summary>
    void ClickUpDressSkin0()
    {
        ShowUpDressWithSkinIndex(iCurrentNinjaShow, 0);
    }
    void ClickUpDressSkin1()
    {
        ShowUpDressWithSkinIndex(iCurrentNinjaShow, 1);
    }
    /// <summary>
    /// Hides the weapon slot, or pops it in with a 0.5 s spring scale and shows the weapon's skill
    /// logo (frame skillType - 1) and picture. If no weapon matches the instance id, it shows logo
    /// frame 0 and the default weapon picture.
    /// </summary>
    void ShowSelectedWeapon(ulong _instID, bool isHide = false)
    {
        if (isHide)
        {
            TrWeaponInUse.localScale = Vector3.zero;
            TrWeaponInUse.gameObject.SetActive(false);
        }
        else
        {
            TrWeaponInUse.gameObject.SetActive(true);
            // Stops any running tween on the slot so this scale-in does not overlap an earlier
            // one.
            iTween.Stop(TrWeaponInUse.gameObject);
            iTween.ScaleTo(TrWeaponInUse.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.spring));
            BanWeaponTemp weaponTemp = PublicHolder.Instance.GlobalData.GetBanWeaponTempByInstID(_instID);
            if (weaponTemp != null)
            {
                PSWeaponLogo.DoAnim(weaponTemp.ToBanWeapon().skillType - 1);
                PSWeaponInUse.DoAnim(weaponTemp.ToBanWeapon().weaponPictureID);
            }
            else
            {
                PSWeaponLogo.DoAnim(0);
                PSWeaponInUse.DoAnim(PublicHolder.Instance.GlobalData.weaponTemp_Default.weaponPictureID);
            }
        }
    }

    /// <summary>
    /// Result of the external login started by ChangeCharacter for AJMD. Success requests the
    /// unlock and failure shows text 8 for 3 s.
    /// </summary>
    public void OnYixinAuthBack(bool isSuccess)
    {
        if (isSuccess)
        {
            UnlockArchimedes();
        }else
        {
            CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[8], 3f);
        }
    }
    /// <summary>
    /// Same reconnect-then-send pattern, for the AJMD unlock request.
    /// </summary>
    void UnlockArchimedes()
    {
        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnUnlockArchimedes;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnUnlockArchimedes;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            OnUnlockArchimedes(true);
        }
    }
    void OnUnlockArchimedes(bool isSuccess)
    {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnUnlockArchimedes;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess)
        {
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.NetworkCallback.Callback_UnlockArchimedes_Event -= OnUnlockArchimedesBack;
            PublicHolder.Instance.NetworkCallback.Callback_UnlockArchimedes_Event += OnUnlockArchimedesBack;
            // Sends the player id and mySnType with the fixed string "0".
            PublicHolder.Instance.GlobalData.client.UnlockArchimedes(PublicHolder.Instance.GlobalData.myId, PublicHolder.Instance.GlobalData.mySnType, "0", true);
        }
    }

    /// <summary>
    /// Reply for the AJMD unlock. A column 0 that does not parse becomes -2. Code 0 unlocks
    /// NinjaList[1], points the handler at AJMD and calls ChangeCharacter, which equips it because
    /// it is now unlocked. Codes -1 and -2 show texts 9 and 10, and other codes show text 11.
    /// </summary>
    void OnUnlockArchimedesBack(bool isSuccess, DataFormat.Table tab)
    {
        PublicHolder.Instance.NetworkCallback.Callback_UnlockArchimedes_Event -= OnUnlockArchimedesBack;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess && (tab != null))
        {
            int tempRe;
            if (!int.TryParse(tab.Value[0][0], out tempRe))
            {
                tempRe = -2;
            }
            switch (tempRe)
            {
                case 0:
                    PublicHolder.Instance.GlobalData.NinjaList[1].Unlock();
                    PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja((NinjaName.AJMD));
                    ChangeCharacter();
                    break;
                case -1:
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[9], 3f);
                    break;
                case -2:
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[10], 3f);
                    break;
                default:
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[11], 3f);
                    break;
            }
        }
    }
    /// <summary>
    /// Does nothing while buttons are disabled. For a locked ninja, AJMD under the special channel
    /// starts the external login. If UnlockNinja() returns true, the server unlock request is sent.
    /// Otherwise iLackMoneyHint is set for jade (0) or coins (1) and SyncNinjaInfo sends pending
    /// upgrades before the purchase prompt. An unlocked ninja is equipped locally only; the server
    /// learns of it on close.
    /// </summary>
    public void ChangeCharacter()
    {
        if (CSBtnManager.singleBtnManager.isBtnNotWork)
            return;
        if (PublicHolder.Instance.GlobalData.ninjaHandler.IsLocked)
        {
            if ((PublicHolder.Instance.GlobalData.ninjaHandler.NinjaName == NinjaName.AJMD) && (PublishChannelHandler.Singleton.ChannelType == PublishChannelTypes.Channel_Yixin) && (PublicHolder.Instance.GlobalData.IsNeedToChangeYixin()))
            {
                CSNinja.singleNinja.OnGuestToYixinLogin();
                return;
            }
            if (PublicHolder.Instance.GlobalData.ninjaHandler.UnlockNinja())
            {
                BeforeUnLockNinja();
                return;
            }
            if (PublicHolder.Instance.GlobalData.ninjaHandler.TypeOfUnlock == UnlockType.ByJade)
            {
                iLackMoneyHint = 0;
                SyncNinjaInfo();
            }
            else
            if (PublicHolder.Instance.GlobalData.ninjaHandler.TypeOfUnlock == UnlockType.ByCoin)
            {
                iLackMoneyHint = 1;
                SyncNinjaInfo();
            }
        }
        else
        {
            PublicHolder.Instance.GlobalData.ninjaInUse.ChangeNinja(PublicHolder.Instance.GlobalData.ninjaHandler.NinjaName);
            CSNinja.singleNinja.iPreContinueNinja = (int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName;
            TrCharUpgrade.localScale = Vector3.one;
            TrCharBuyBtn.localScale = Vector3.zero;
            // The next-level panel starts flattened on y and springs to full height over 0.3 s.
            TrCharNextLv.localScale = new Vector3(1, 0, 1);
            iTween.ScaleTo(TrCharNextLv.gameObject, iTween.Hash("y", 1, "time", 0.3f, "easetype", iTween.EaseType.spring));
            STCharIsSelected.Text = PublicHolder.Instance.WordsInNinja.StrChinese[0];
            PSCharState.DoAnim(0);
            TrCharSelected.gameObject.SetActive(true);
            TrCharSelected.animation.Play();
            CSAudioControl.singleAudio.PlayAU_Selected();
            ShowSelectedNinja();
        }
    }

    /// <summary>
    /// Same reconnect pattern, but pending outgoing packets are cleared before reconnecting.
    /// </summary>
    void BeforeUnLockNinja()
    {
        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnBeforeUnlockNinja;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnBeforeUnlockNinja;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.client.ClearAllSendPackages();
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            OnBeforeUnlockNinja(true);
        }
    }
    void OnBeforeUnlockNinja(bool isSuccess)
    {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnBeforeUnlockNinja;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        if (isSuccess)
        {
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.NetworkCallback.Callback_UnlockNinja_Event -= OnUnlockNinja;
            PublicHolder.Instance.NetworkCallback.Callback_UnlockNinja_Event += OnUnlockNinja;
            // Requests the unlock of the ninja the handler points at, by its id cast to byte.
            PublicHolder.Instance.GlobalData.client.UnlockNinja(PublicHolder.Instance.GlobalData.myId, (byte)((int)PublicHolder.Instance.GlobalData.ninjaHandler.NinjaName), true);
        }
    }
    /// <summary>
    /// Reply for a ninja unlock. Columns 2 and 1 reset the bank for every result code. Code 0
    /// unlocks the ninja, equips it and builds its weapon from columns 3 to 7, using defaults when
    /// a value does not parse: instance 0, level 0, weapon id 127, exp rank 1, exp 0. Code -1 shows
    /// text 12, and other codes, including an unparsable one (-2), show text 13.
    /// </summary>
    void OnUnlockNinja(bool isSuccess, DataFormat.Table tab)
    {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_UnlockNinja_Event -= OnUnlockNinja;
        if (isSuccess && (tab != null) && (tab.Value.Count > 0))
        {
            int tempRe;
            if (!int.TryParse(tab.Value[0][0], out tempRe))
            {
                tempRe = -2;
            }
            PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][2], tab.Value[0][1], true);
            switch (tempRe)
            {
                case 0:
                    CSNinja.singleNinja.isSyncTimeGift = true;
                    PublicHolder.Instance.GlobalData.ninjaHandler.RealUnlockNinja();
                    TrCharBuyBtn.localScale = Vector3.zero;
                    PublicHolder.Instance.GlobalData.ninjaInUse.ChangeNinja(PublicHolder.Instance.GlobalData.ninjaHandler.NinjaName);
                    TrCharUpgrade.localScale = Vector3.one;
                    TrCharNextLv.localScale = new Vector3(1, 0, 1);
                    iTween.ScaleTo(TrCharNextLv.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.spring));
                    TrCharBought.localScale = Vector3.one;
                    TrCharByMoney.localScale = Vector3.zero;
                    PSCharState.DoAnim(0);
                    TrCharSelected.gameObject.SetActive(true);
                    TrCharSelected.animation.Play();
                    TrNinjaProperty.localScale = Vector3.one;
                    PSNinjaProperty.DoAnim((int)PublicHolder.Instance.GlobalData.ninjaHandler.Property);
                    CSAudioControl.singleAudio.PlayAU_Selected();
                    uint _weaponInstID;
                    if (!uint.TryParse(tab.Value[0][3], out _weaponInstID))
                    {
                        _weaponInstID = 0;
                    }
                    int _weaponLevel;
                    if (!int.TryParse(tab.Value[0][4], out _weaponLevel))
                    {
                        _weaponLevel = 0;
                    }
                    uint _weaponID;
                    if (!uint.TryParse(tab.Value[0][5], out _weaponID))
                    {
                        _weaponID = 127;
                    }
                    int _weaponExpRank;
                    if (!int.TryParse(tab.Value[0][6], out _weaponExpRank))
                    {
                        _weaponExpRank = 1;
                    }
                    int _weaponExp;
                    if (!int.TryParse(tab.Value[0][7], out _weaponExp))
                    {
                        _weaponExp = 0;
                    }
                    BanWeaponTemp _newWeaponTemp = new BanWeaponTemp((int)_weaponID, _weaponLevel, _weaponInstID);
                    _newWeaponTemp.curExp = _weaponExp;
                    // Owner is the ninja in use, which ChangeNinja set to the unlocked ninja a few
                    // lines above.
                    _newWeaponTemp.owner = (int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName;
                    PublicHolder.Instance.GlobalData.list_BanWeaponTemp.Add(_newWeaponTemp);
                    PublicHolder.Instance.GlobalData.ninjaInUse.WeaponInstID = _weaponInstID;
                    ShowSelectedNinja();
                    ShowSelectedWeapon(_weaponInstID);
                    break;
                case -1:
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[12], 2f);
                    break;
                default:
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[13], 2f);
                    break;
            }
        }
    }
    /// <summary>
    /// Redraws the list markers, the level panel, the name and the 3D outlook from ninjaInUse after
    /// a selection or unlock.
    /// </summary>
    void ShowSelectedNinja()
    {
        CheckNinjaLockState();
        UpdateNinjaLvView(PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName);
        PS_CharacterName.DoAnim(PublicHolder.Instance.GlobalData.ninjaInUse.Suffix);
        CSNinja.singleNinja.ChangeNinjaOutLook((int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName, true, PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex, false);
    }
    /// <summary>
    /// For each ninja index below NinjaKind: draws its weapon picture (or the default) and head,
    /// and sets its lock or in-use logo. PSWepInMuNinja, PSNinjaHead, TrCharLockLogo and
    /// TrCharUseLogo need NinjaKind entries. After the loop the handler points at the last ninja.
    /// </summary>
    public void CheckNinjaLockState(bool isDoAnim = false)
    {
        for (int i = 0; i < PublicHolder.Instance.GlobalData.NinjaKind; i++)
        {
            PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja((NinjaName)i);
            BanWeaponTemp weaponTemp = PublicHolder.Instance.GlobalData.GetBanWeaponTempByInstID(PublicHolder.Instance.GlobalData.ninjaHandler.WeaponInstID);
            if (weaponTemp != null)
            {
                PSWepInMuNinja[i].DoAnim(weaponTemp.ToBanWeapon().weaponPictureID);
            }
            else
            {
                PSWepInMuNinja[i].DoAnim(PublicHolder.Instance.GlobalData.weaponTemp_Default.weaponPictureID);
            }
            PSNinjaHead[i].DoAnim(PublicHolder.Instance.GlobalData.ninjaHandler.Suffix);
            if (PublicHolder.Instance.GlobalData.ninjaHandler.IsLocked)
            {
                if (PublicHolder.Instance.GlobalData.ninjaHandler.NinjaName == NinjaName.AJMD)
                {
                    // When mySnType is 1 or 2, a locked AJMD gets UnlockNinja() called. The lock
                    // logo is still set in this same pass.
                    if ((PublicHolder.Instance.GlobalData.mySnType == 1) || (PublicHolder.Instance.GlobalData.mySnType == 2))
                    {
                        PublicHolder.Instance.GlobalData.ninjaHandler.UnlockNinja();
                    }
                }
                TrCharLockLogo[i].transform.localScale = Vector3.one;
                TrCharUseLogo[i].transform.localScale = Vector3.zero;
            }
            else
            {
                TrCharLockLogo[i].transform.localScale = Vector3.zero;
                if (((int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == i))
                {
                    TrCharUseLogo[i].transform.localScale = Vector3.one;
                }
                else
                {
                    TrCharUseLogo[i].transform.localScale = Vector3.zero;
                }
            }
        }
    }
    /// <summary>
    /// Refreshes the weapon picture of _preninja, which also updates the equipped-weapon slot, and
    /// of _unNinja when its index is valid. It then plays the attack animation and the
    /// weapon-change sound.
    /// </summary>
    public void UpdateSwordInfo(int _preninja, ulong _swordInstId, int _unNinja, ulong _unSwordInstId)
    {
        ChangeNinjaSword(_preninja, true);
        if (PublicHolder.Instance.GlobalData.IsNinjaIndexCorrect(_unNinja))
        {
            ChangeNinjaSword(_unNinja);
        }
        PlayEquipWeaponAnim();
    }
    void PlayEquipWeaponAnim()
    {
        CSNinja.singleNinja.NinjaAnim.CrossFade("attack1");
        CSAudioControl.singleAudio.PlayAu_ChangeWeapon();
    }
    /// <summary>
    /// Points the handler at ninja _idx and draws its weapon picture in the list. With
    /// isChangeNinja it also updates the slot, skill logo, 3D weapon and five-star effect.
    /// </summary>
    void ChangeNinjaSword(int _idx, bool isChangeNinja = false)
    {
        PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja((NinjaName)_idx);
        BanWeaponTemp weaponTemp = PublicHolder.Instance.GlobalData.GetBanWeaponTempByInstID(PublicHolder.Instance.GlobalData.ninjaHandler.WeaponInstID);
        BanWeapon _weapon = weaponTemp.ToBanWeapon();
        if (null != _weapon)
        {
            PSWepInMuNinja[_idx].DoAnim(_weapon.weaponPictureID);
            if (isChangeNinja)
            {
                PSWeaponInUse.DoAnim(_weapon.weaponPictureID);
                PSWeaponLogo.DoAnim(_weapon.skillType - 1);
                CSNinja.singleNinja.PSWeapon.DoAnim(_weapon.weaponPictureID);
                CSNinja.singleNinja.Show5StarWeaponEffect(_weapon.star, _weapon.skillType);
            }
        }
    }

    /// <summary>
    /// Points the handler at iNinja and fills the level panel: level, maximum, score and coin
    /// bonuses, skill times with progress bars, next-level text and upgrade cost. ClickUpgradeNinja
    /// redraws it after each local upgrade.
    /// </summary>
    public void UpdateNinjaLvView(NinjaName iNinja)
    {
        PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja(iNinja);
        STCharLvOut.Text = PublicHolder.Instance.GlobalData.ninjaHandler.NinjaLevel.ToString();
        STMaxLevel.Text = "[" + PublicHolder.Instance.GlobalData.ninjaHandler.NinjaMaxLevel + "级]";
        STNinjaUpgrade[0].Text = "+" + PublicHolder.Instance.GlobalData.ninjaHandler.GetLevelScoreAdd();
        STNinjaUpgrade[1].Text = "+" + PublicHolder.Instance.GlobalData.ninjaHandler.GetLevelCoinAdd();
        STNinjaUpgrade[2].Text = "+" + PublicHolder.Instance.GlobalData.ninjaHandler.GetLevelScoreAdd() + "%";
        STNinjaUpgrade[3].Text = "+" + PublicHolder.Instance.GlobalData.ninjaHandler.GetLevelCoinAdd() + "%";
        STNinjaUpgrade_Next[0].Text = PublicHolder.Instance.GlobalData.ninjaHandler.GetNextLevelScoreAdd() + "%";
        STNinjaUpgrade_Next[1].Text = PublicHolder.Instance.GlobalData.ninjaHandler.GetNextLevelCoinAdd() + "%";
        for (int i = 0; i < STSkillTime.Length; i++)
        {
            // "n1" keeps one decimal with group separators, so 2.5 gives "+2.5". Skill index 4
            // gets "%" and every other index gets "s".
            string temp = "+" + PublicHolder.Instance.GlobalData.ninjaHandler.GetSkillTime((SkillName)i).ToString("n1");
            if (i != 4)
                temp += "s";
            else
                temp += "%";
            STSkillTime[i].Text = temp;
        }
        for (int i = 0; i < TrSkillProgress.Length; i++)
        {
            TrSkillProgress[i].GetComponent<CSSkillProgress>().ShowProgress(Mathf.Clamp(PublicHolder.Instance.GlobalData.ninjaHandler.GetSkillTimePercent((SkillName)i), 0.0f, 1.0f));
        }
        // Levels with remainder 5 after dividing by 6 show the next bonus with "%". Level 11 gives
        // 11 % 6 = 5, so it shows "%".
        if (PublicHolder.Instance.GlobalData.ninjaHandler.NinjaLevel % 6 == 5)
            STNinjaNextSkillTime.Text = "+" + PublicHolder.Instance.GlobalData.ninjaHandler.GetNextSkillTime().ToString("n1") + "%";
        else
            STNinjaNextSkillTime.Text = "+" + PublicHolder.Instance.GlobalData.ninjaHandler.GetNextSkillTime().ToString("n1") + "s";
        if (PublicHolder.Instance.GlobalData.ninjaHandler.IsMaxLevel == true)
        {
            STNinjaUpgrade[0].Text = "+" + PublicHolder.Instance.GlobalData.ninjaHandler.GetLevelScoreAdd() + "%";
            STNinjaUpgrade[1].Text = "+" + PublicHolder.Instance.GlobalData.ninjaHandler.GetLevelCoinAdd() + "%";
            TrNinjaUpBtn.localScale = Vector3.zero;
            TrNinjaMaxHide.localScale = Vector3.zero;
            PSNinjaLvState.DoAnim(1);
            STMaxLv.renderer.enabled = true;
            STNinjaNextLvHint.Text = PublicHolder.Instance.WordsInNinja.StrChinese[9];
        }
        else
        {
            PSNinjaLvState.DoAnim(0);
            TrNinjaMaxHide.localScale = Vector3.one;
            TrNinjaUpBtn.localScale = Vector3.one;
            STMaxLv.renderer.enabled = false;
            STNinjaNextLvHint.Text = PublicHolder.Instance.WordsInNinja.StrChinese[8];
            // The next-level description cycles every six levels. A remainder of 0 uses
            // StrChinese[7], and remainders 1 to 5 use StrChinese[2] to StrChinese[6]; level 8
            // gives 8 % 6 = 2, so StrChinese[3].
            if (PublicHolder.Instance.GlobalData.ninjaHandler.NinjaLevel % 6 == 0)
                STNinjaNextLvDes.Text = PublicHolder.Instance.WordsInNinja.StrChinese[7];
            else
                STNinjaNextLvDes.Text = PublicHolder.Instance.WordsInNinja.StrChinese[1 + PublicHolder.Instance.GlobalData.ninjaHandler.NinjaLevel % 6];
            CSGlobalData.NinjaUpgradeCost _levelCost = PublicHolder.Instance.GlobalData.ninjaHandler.GetNextLevelCost();
            // A jade cost of zero or less shows the coin-only panel; otherwise coin and jade are
            // shown together.
            if (_levelCost.Jade <= 0)
            {
                TrOnlyCoin.transform.localScale = Vector3.one;
                TrCoinJade.transform.localScale = Vector3.zero;
                STNinjaLvCost.Text = _levelCost.Coin.ToString();
            }
            else
            {
                TrOnlyCoin.transform.localScale = Vector3.zero;
                TrCoinJade.transform.localScale = Vector3.one;
                STNinjaUpCoin.Text = _levelCost.Coin.ToString();
                STNinjaUpJade.Text = _levelCost.Jade.ToString();
            }
        }
    }

    /// <summary>
    /// Upgrades the ninja in use locally and counts the upgrade in mNinjaOperation for the next
    /// OperateNinja2 sync. It shows a message, the effect after 0.5 s and the level-up animation,
    /// and restarts the menu animation after 1.2 s. If the upgrade fails, missing jade is checked
    /// before missing coins, and a sync plus the matching purchase prompt follows.
    /// </summary>
    public void ClickUpgradeNinja()
    {
        if ((PublicHolder.Instance.GlobalData.ninjaInUse.IsMaxLevel) || (PublicHolder.Instance.GlobalData.ninjaInUse.IsLocked) || (CSBtnManager.singleBtnManager.isBtnNotWork))
        {
            return;
        }
        if (PublicHolder.Instance.GlobalData.ninjaInUse.UpgradeNinja())
        {
            PublicHolder.Instance.GlobalData.isNeedReadSystemActivity = true;
            AddNinjaOperation(((int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName));
            CSAudioControl.singleAudio.PlayAu_UpgradeNinja();
            CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[14] + PublicHolder.Instance.WordsInNinja.StrCharacterName[(int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName] + PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[15] + PublicHolder.Instance.GlobalData.ninjaInUse.NinjaLevel + PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[16], 2f);
            // Cancels pending invokes so repeated clicks restart the effect and animation timers.
            CancelInvoke("PlayNinjaAtCharacter");
            CancelInvoke("ShowUpgradeNinjaEffect");
            Invoke("ShowUpgradeNinjaEffect", 0.5f);
            ReflashNinjaLvView();
            CSNinja.singleNinja.NinjaAnim.animation.Stop();
            CSNinja.singleNinja.NinjaAnim.animation.Play("lvlup");
            Invoke("PlayNinjaAtCharacter", 1.2f);
        }
        else
        {
            CSGlobalData.NinjaUpgradeCost _upgradeCost= PublicHolder.Instance.GlobalData.ninjaInUse.GetNextLevelCost();
            if (PublicHolder.Instance.GlobalData.Bank.Jades<_upgradeCost.Jade)
            {
                iLackMoneyHint = 0;
                SyncNinjaInfo();
                return;
            }
            if (PublicHolder.Instance.GlobalData.Bank.Coins<_upgradeCost.Coin)
            {
                iLackMoneyHint = 1;
                SyncNinjaInfo();
                return;
            }
        }

    }
    /// <summary>
    /// Counts a pending upgrade. _index must be below 10. In C#'s default unchecked context a byte
    /// counter goes from 255 back to 0.
    /// </summary>
    void AddNinjaOperation(int _index)
    {
        mNinjaOperation[_index]++;
    }

    void ClearNinjaOperation()
    {
        for (int i = 0; i < mNinjaOperation.Length; i++)
        {
            mNinjaOperation[i] = 0;
        }
    }

    /// <summary>
    /// True while any ninja has local upgrades not yet sent. ClickUpDressView, ClickCloseCharacter
    /// and SyncNinjaInfo sync first when it is true.
    /// </summary>
    public bool IsNinjaOperated()
    {
        for (int i = 0; i < mNinjaOperation.Length; i++)
        {
            if (mNinjaOperation[i] > 0)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Replaces any previous upgrade effect with a new one parented to the main camera at (-96, 0,
    /// 200). Exceptions are logged and do not propagate.
    /// </summary>
    void ShowUpgradeNinjaEffect()
    {
        try
        {
            if (upEffect != null)
            {
                Destroy(upEffect);
            }
            upEffect = (GameObject)Instantiate(ObjUpEffect_Ninja);
            upEffect.transform.parent = Camera.mainCamera.transform;
            upEffect.transform.localPosition = new Vector3(-96, 0, 200);
        }
        catch (Exception _err)
        {
            PublicHolder.Instance.GlobalData.Logger("On show upgrade ninja effect " + _err.Message, true);
        }
    }

    /// <summary>
    /// Delayed callback after the level-up animation. It plays the menu animation for the ninja in
    /// use unless ShowBaifaWing returns true.
    /// </summary>
    void PlayNinjaAtCharacter()
    {
        if (!CSNinja.singleNinja.ShowBaifaWing(((int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName), PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex))
            CSBtnManager.singleBtnManager.PlayMenuCharacterAnim();
    }

    private void ReflashNinjaLvView()
    {
        UpdateNinjaLvView(PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName);
    }
    /// <summary>
    /// Closing sends pending upgrades first. After a successful sync, OnOperateNinja reaches
    /// CheckIfSameNinjaOut(false) and continues the close.
    /// </summary>
    void ClickCloseCharacter()
    {
        if (IsNinjaOperated())
        {
            SyncNinjaInfo();
            return;
        }
        CheckIfSameNinjaOut();
    }
    /// <summary>
    /// Disables buttons for 5 s. If the ninja in use differs from preCharacter, the server is told
    /// through SelectNinja before closing; otherwise the screen closes at once. The sync path
    /// passes false to skip the heartbeat, since its reply has just arrived.
    /// </summary>
    void CheckIfSameNinjaOut(bool isHeartBeatRequired = true)
    {
        if (CSBtnManager.singleBtnManager.isBtnNotWork)
            return;
        CSBtnManager.singleBtnManager.DisableBtn(5f);
        CSGlobalData _global = PublicHolder.Instance.GlobalData;
        if (preCharacter != ((byte)((int)_global.ninjaInUse.NinjaName)))
        {
            if ((isHeartBeatRequired) && (!_global.client.HeartBeat()))
            {
                PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnCheckIfSameNinjaOut;
                PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnCheckIfSameNinjaOut;
                CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
                _global.EnableServer(false);
            }
            else
            {
                OnCheckIfSameNinjaOut(true);
            }
            return;
        }
        CloseAndExit();
    }

    /// <summary>
    /// Sends SelectNinja for the ninja in use once the connection is confirmed.
    /// </summary>
    void OnCheckIfSameNinjaOut(bool isSuccess)
    {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnCheckIfSameNinjaOut;
        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_SelectNinja_Event -= OnSelectNinja;
            PublicHolder.Instance.NetworkCallback.Callback_SelectNinja_Event += OnSelectNinja;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            CSGlobalData _global = PublicHolder.Instance.GlobalData;
            _global.client.SelectNinja(_global.myId, (byte)((int)_global.ninjaInUse.NinjaName), true);
        }
    }

    /// <summary>
    /// Re-enables buttons and, on success, applies the ninja id the server returns in column 1,
    /// then closes. On failure the screen stays open.
    /// </summary>
    void OnSelectNinja(bool isSuccess, Table tab)
    {
        PublicHolder.Instance.GlobalData.Logger(" on check if same ninja out " + isSuccess.ToString() + "tab is " + tab, false);
        CSBtnManager.singleBtnManager.isBtnNotWork = false;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_SelectNinja_Event -= OnSelectNinja;
        if (isSuccess && (tab != null) && (tab.Value.Count > 0))
        {
            byte tempBt;
            if (byte.TryParse(tab.Value[0][1], out tempBt))
            {
                PublicHolder.Instance.GlobalData.ninjaInUse.ChangeNinja((NinjaName)tempBt);
            }
            CloseAndExit();
        }
    }

    /// <summary>
    /// Copies the ninja in use, its weapon id, skin, level and weapon level into the player's own
    /// entry in the competition and friend lists, each found by id == myId and written at that
    /// entry's Idx. It then restores the menu items and destroys this object, which runs OnDestroy.
    /// </summary>
    void CloseAndExit()
    {
        CSBtnManager.singleBtnManager.isBtnNotWork = false;
        CSGlobalData.CompetitionProperty _comp = PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition.Find(
            delegate (CSGlobalData.CompetitionProperty obj)
            {
                if (obj == null)
                {
                    return (false);
                }
                else
                {
                    return (obj.id == PublicHolder.Instance.GlobalData.myId);
                }
            }
        );
        if (null != _comp)
        {
            PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition[_comp.Idx].ninja = PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName;
            PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition[_comp.Idx].weaponID = PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.weaponID;
            PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition[_comp.Idx].SkinIndex = PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex;
            PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition[_comp.Idx].NinjaLevel = PublicHolder.Instance.GlobalData.ninjaInUse.NinjaLevel;
            PublicHolder.Instance.GlobalData.AllCompetitions.ListAllCompetition[_comp.Idx].SwordLevel = PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.curLevel;
            PublicHolder.Instance.GlobalData.Logger(" close and exit and update competition property", false);
        }
        CSGlobalData.FriendProperty _friend = PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend.Find(
            delegate (CSGlobalData.FriendProperty obj)
            {
                if (obj == null)
                {
                    return (false);
                }
                else
                {
                    return (obj.id == PublicHolder.Instance.GlobalData.myId);
                }
            }
        );
        if (_friend != null)
        {
            PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[_friend.Idx].ninja = PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName;
            PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[_friend.Idx].weaponID = PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.weaponID;
            PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[_friend.Idx].SkinIndex = PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex;
            PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[_friend.Idx].NinjaLevel = PublicHolder.Instance.GlobalData.ninjaInUse.NinjaLevel;
            PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[_friend.Idx].SwordLevel = PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.curLevel;
            PublicHolder.Instance.GlobalData.Logger(" close and exit and update friend property", false);
        }
        CSBtnManager.singleBtnManager.ChangeAllMenuItemsState(true);
        Destroy(gameObject);
    }
    /// <summary>
    /// Sends pending upgrades when there are any, with buttons disabled for 5 s; the reply handler
    /// then shows the purchase prompt. With nothing pending, the prompt chosen by iLackMoneyHint is
    /// shown at once.
    /// </summary>
    void SyncNinjaInfo()
    {
        if (IsNinjaOperated())
        {
            if (CSBtnManager.singleBtnManager.isBtnNotWork)
                return;
            CSBtnManager.singleBtnManager.DisableBtn(5f);
            SyncNinjaInfoFromServer(false, null);
        }
        else
        {
            ShowBuyMoneyDialog();
        }
    }

    /// <summary>
    /// Set by SyncNinjaInfoFromServer. When the flag is true, OnOperateNinja runs mShowDialogAction
    /// instead of its own follow-up after a successful sync.
    /// </summary>
    bool mIsShowBuyDialogByOthers;
    Action mShowDialogAction;
    /// <summary>
    /// Public so another component can send pending upgrades and then run its own callback. The
    /// flag and callback are stored before the heartbeat check because OnOperateNinja reads them
    /// later.
    /// </summary>
    public void SyncNinjaInfoFromServer(bool isShowBuyDialogByOthers, Action mCallback)
    {
        mIsShowBuyDialogByOthers = isShowBuyDialogByOthers;
        mShowDialogAction = mCallback;
        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnSyncNinjaInfoFromServer;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnSyncNinjaInfoFromServer;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
        }
        else
        {
            OnSyncNinjaInfoFromServer(true);
        }
    }

    /// <summary>
    /// Sends all ten counters through OperateNinja2 once connected. If the connection fails, the
    /// pending prompt is dropped but the counters are kept for a later sync.
    /// </summary>
    void OnSyncNinjaInfoFromServer(bool isSuccess)
    {
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnSyncNinjaInfoFromServer;
        if (isSuccess)
        {
            PublicHolder.Instance.NetworkCallback.Callback_OperateNinja2_Event -= OnOperateNinja;
            PublicHolder.Instance.NetworkCallback.Callback_OperateNinja2_Event += OnOperateNinja;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.client.OperateNinja2(PublicHolder.Instance.GlobalData.myId, mNinjaOperation[0], mNinjaOperation[1], mNinjaOperation[2], mNinjaOperation[3], mNinjaOperation[4], mNinjaOperation[5], mNinjaOperation[6], mNinjaOperation[7], mNinjaOperation[8], mNinjaOperation[9], true);
        }else
        {
		    iLackMoneyHint = -1;
        }
    }

    /// <summary>
    /// Reply to the upgrade sync. The counters are cleared and the bank reset before the result is
    /// checked. Each ninja's level comes from column i + 4; with 7 ninjas that is columns 4 to 10.
    /// Code -1 shows text 17 and stops. Any other code, including an unparsable one (-3), goes on
    /// to one follow-up in this order: the external callback, the purchase prompt, the skin tab, or
    /// closing.
    /// </summary>
    void OnOperateNinja(bool isSuccess, Table tab)
    {
        CSBtnManager.singleBtnManager.isBtnNotWork = false;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_OperateNinja2_Event -= OnOperateNinja;
        if (isSuccess && (tab != null) && (tab.Value.Count > 0))
        {
            ClearNinjaOperation();
            CSGlobalData _global = PublicHolder.Instance.GlobalData;
            int tempRe;
            if (!int.TryParse(tab.Value[0][0], out tempRe))
            {
                tempRe = -3;
            }
            _global.Bank.Reset(tab.Value[0][2], tab.Value[0][1], true);
            for (int i = 0; i < _global.NinjaKind; i++)
            {
                int level = 0;
                if (int.TryParse(tab.Value[0][i + 4], out level))
                {
                    // Each level is cast to byte before Reset, so a value above 255 wraps.
                    _global.NinjaList[i].Reset((byte)level);
                }
            }
            if (tempRe == -1)
            {
                CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[17], 2f);
                iLackMoneyHint = -1;
                return;
            }
            CSNinja.singleNinja.isSyncTimeGift = true;

            if (mIsShowBuyDialogByOthers)
            {
                if (mShowDialogAction != null)
                {
                    try
                    {
                        mShowDialogAction();
                    }
                    catch (Exception ex)
                    {
                        PublicHolder.Instance.GlobalData.Logger("[OnOperateNinja]:" + ex.Message, true);
                    }
                }
            }
            else if (iLackMoneyHint >= 0)
            {
                ShowBuyMoneyDialog();
            }
            else if (isClickUpDressView)
            {
                ShowBtn(1);
                ChaneViewState(iCharacterUpDress);
            }
            else
            {
                CheckIfSameNinjaOut(false);
            }
        }else
        {
		    iLackMoneyHint = -1;
        }
        // Cleared on every path except the -1 return, so the skin-tab follow-up happens only once.
        isClickUpDressView = false;
    }

    /// <summary>
    /// Opens the jade (0) or coin (1) purchase dialog through ShowBuyCoin and re-enables buttons. A
    /// value of -1 opens nothing. The hint is always reset to -1.
    /// </summary>
    void ShowBuyMoneyDialog()
    {
        CSBtnManager.singleBtnManager.isBtnNotWork = false;
        switch (iLackMoneyHint)
        {
            case 0:
                CSBtnManager.singleBtnManager.ShowBuyCoin(0);
                break;
            case 1:
                CSBtnManager.singleBtnManager.ShowBuyCoin(1);
                break;
        }
        iLackMoneyHint = -1;
    }

    //Sword Changed
    void ClickChangeWeapon()
    {
        // Opens the weapon list for the ninja on screen if any weapon exists; the reference is
        // kept so ShowNewWeaponInfo can update that panel. Otherwise it shows text 18.
        if (PublicHolder.Instance.GlobalData.list_BanWeaponTemp.Count > 0)
        {
            theCharacterWeapon = (GameObject)Instantiate(ObjCharacterWeapon);
            theCharacterWeapon.GetComponent<CSCharacterWeapon>().ShowWeaponList((NinjaName)iCurrentNinjaShow);
        }
        else
        {
            CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInCharacterControl[18], 2f);
        }
    }
    /// <summary>
    /// Updates the open weapon panel, if there is one, with _weapon, and moves the new-weapon guide
    /// to that panel's header while the guide is running.
    /// </summary>
    public void ShowNewWeaponInfo(BanWeapon _weapon)
    {
        if (theCharacterWeapon != null)
        {
            if (PublicHolder.Instance.GlobalData.isNewWeaponGuide)
            {
                CSNinja.singleNinja.ShowNewWeaponGuide(theCharacterWeapon.GetComponent<CSCharacterWeapon>().TrHeader, 2);
            }
            theCharacterWeapon.GetComponent<CSCharacterWeapon>().ShowWeaponInfo(_weapon);
        }
    }

    /// <summary>
    /// Redraws the last treasure requirements with current amounts when the panel is re-enabled.
    /// ShowTreasure does nothing while TrTreasures is inactive.
    /// </summary>
    void OnEnable()
    {
        ShowTreasure(iLastSkinIndex);
    }
    /// <summary>
    /// Restores the main menu's corner UI, animation and ninja outlook, removes the upgrade effect,
    /// and unsubscribes every handler this screen can attach, so a late network reply does not
    /// reach the destroyed object.
    /// </summary>
    void OnDestroy()
    {
        CSNinja.singleNinja.csCamera.TrLeftUp.localScale = Vector3.one;
        CSNinja.singleNinja.BandageDisappearOnMenu();
        CSNinja.singleNinja.PlayAtMenuAnim();
        CSNinja.singleNinja.UpdateMenu1View();
        CSNinja.singleNinja.ShowBaifaWing(0, 0);
        if (upEffect != null)
        {
            Destroy(upEffect);
        }
        CSNinja.singleNinja.ChangeNinjaOutLook((int)PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName, true, PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex, false);
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= BeforeTakeUpgradeBenefit;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= UnlockNinjaSkinBool;
		PublicHolder.Instance.NetworkCallback.Callback_UnlockNinjaSkin_Event -= OnUnlockNinjaSkin;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= PutOnNinjaSkinBool;
		PublicHolder.Instance.NetworkCallback.Callback_PutOnNinjaSkin_Event -= OnPutOnNinjaSkin;
		PublicHolder.Instance.NetworkCallback.Callback_TakeUpgradeBenifit_Event -= OnTakeUpgradeBenefit;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnSyncNinjaInfoFromServer;
		PublicHolder.Instance.NetworkCallback.Callback_OperateNinja2_Event -= OnOperateNinja;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnCheckIfSameNinjaOut;
		PublicHolder.Instance.NetworkCallback.Callback_SelectNinja_Event -= OnSelectNinja;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnUnlockArchimedes;
		PublicHolder.Instance.NetworkCallback.Callback_UnlockArchimedes_Event -= OnUnlockArchimedesBack;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnBeforeUnlockNinja;
		PublicHolder.Instance.NetworkCallback.Callback_UnlockNinja_Event -= OnUnlockNinja;
    }
}
