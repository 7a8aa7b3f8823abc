/*
 * Drives the start of a run for this ninja component: PlayTheGame picks level data for the current
 * game mode, then InitialGameData resets scores, rebuilds the scene and background textures,
 * repositions the player and camera, and spends owned treasures on opening items. Timed Invoke
 * calls carry the run forward: ActiveGameUI after 0.3 seconds, ReStartGame after 0.6 seconds, and
 * a 0.5 second fade of theBlack. The rest covers in-run helpers. These include the opening-skill
 * buttons that TriggerOpenItems shows and OpenSkillTrigger consumes, the on-screen left/right
 * press buttons, trail toggling and the weapon logo animation. Most state lives in shared fields
 * of the partial class and in PublicHolder.Instance.GlobalData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public partial class CSNinja : MonoBehaviour
{
    /// <summary>
    /// Restores the in-game UI to full scale and snaps the treasure panel's parent back to x = 150,
    /// stopping any running tween on it first so the tween cannot move it again afterwards. It also
    /// resumes skill collection. The blade is reset to normal when the caller asks for it or when
    /// csSkillUp is in its reducing state.
    /// </summary>
    private void ShowSkillLogoAndScore(bool isSetBladeToNor)
    {
        TrGameUI.gameObject.SetActive(true);
        TrGameUI.GetComponent<CSOnEnable>().Show();
        TrGameUI.localScale = Vector3.one;
        TrGameUILeft.localScale = Vector3.one;
        iTween.Stop(PSTreasureInGame.transform.parent.gameObject);
        PSTreasureInGame.transform.parent.localPosition = new Vector3(150, PSTreasureInGame.transform.parent.localPosition.y,
            PSTreasureInGame.transform.parent.localPosition.z);

        PublicHolder.Instance.GlobalData.isPauseCollectSkill = false;

        if (isSetBladeToNor || csSkillUp.isSkillReduce)
        {
            csSkillUp.SetBladeToNor(true);
        }
    }

    /// <summary>
    /// Hides the left UI group by scaling it to zero rather than deactivating it. It resets the
    /// blade first if the skill is still reducing, so the hidden UI does not leave the blade in
    /// that state.
    /// </summary>
    private void HideSkillLogoLeft()
    {
        if (csSkillUp.isSkillReduce)
        {
            csSkillUp.SetBladeToNor(true);
        }

        TrGameUILeft.localScale = Vector3.zero;
    }

    private void StartIniting()
    {
        csEnemy.StartInitEnemy();
    }

    private void EndIniting()
    {
        csEnemy.EndInitEnemy();
    }

    /// <summary>
    /// Entry point for a new run. The trail is widened from 2 at its start to 25 at its end. Normal
    /// and Battle modes load a level string of the form "game@n,n,…". In testing mode that string
    /// is taken in sequence, otherwise at random. Tutorial mode uses the selected tutorial page's
    /// game instead.
    /// </summary>
    public void PlayTheGame()
    {
        theSelectedTrailRender.GetComponent<TrailRenderer>().startWidth = 2;
        theSelectedTrailRender.GetComponent<TrailRenderer>().endWidth = 25;

        var strRan = string.Empty;
        int iPos = 0;
        var iRanGame = 0;

        switch (PublicHolder.Instance.GlobalData.theGameMode)
        {
            case GameMode.Normal:
                csEnemy.StartInitUpgradeTool();

                if (!PublicHolder.Instance.GlobalData.isSpeedMode)
                {
                    if (isTesting)
                    {
                        // Testing mode walks the levels in order and wraps around: with
                        // NormalGameCount 3 the indexes go 0, 1, 2, 0, and so on. The counter
                        // survives between runs because it is a field.
                        if (iClassicMode >= CSLevelData.Instance.NormalGameCount)
                            iClassicMode = 0;
                        strRan = CSLevelData.Instance.GetNormalGame(iClassicMode);
                        iClassicMode++;
                    }
                    else
                    {
                        // Random.Range with int arguments excludes the maximum, so the index is 0
                        // to NormalGameCount - 1.
                        iRanGame = Random.Range(0, CSLevelData.Instance.NormalGameCount);
                        strRan = CSLevelData.Instance.GetNormalGame(iRanGame);
                    }
                }
                else
                {
                    if (isTesting)
                    {
                        if (iSpeedMode >= CSLevelData.Instance.SpeedGameCount)
                            iSpeedMode = 0;
                        strRan = CSLevelData.Instance.GetSpeedGame(iSpeedMode);
                        iSpeedMode++;
                    }
                    else
                    {
                        iRanGame = Random.Range(0, CSLevelData.Instance.SpeedGameCount);
                        strRan = CSLevelData.Instance.GetSpeedGame(iRanGame);
                    }
                }

                // Splits at the first '@'. For "abc@1,2,3", SetGame receives "abc" and
                // ChangeStringToInt receives "1,2,3". A string without '@' makes IndexOf return
                // -1, and Substring(0, -1) then throws ArgumentOutOfRangeException.
                iPos = strRan.IndexOf('@');
                csEnemy.SetGame(strRan.Substring(0, iPos));
                strRan = strRan.Substring(iPos + 1, strRan.Length - iPos - 1);
                ChangeStringToInt(strRan, new char[] { ',' });
                break;
            case GameMode.Tutorial:
                // The tutorial hint object is created once and then reused on later tutorial runs.
                if (csTutorialHint == null)
                {
                    var instance = (GameObject)Instantiate(ObjTutorial);
                    csTutorialHint = instance.GetComponent<CSTutorialHint>();
                }

                // While a tutorial is running and its page name lacks the marker string, a
                // non-zero operation mode is forced to 0. isChangeOperationModeWhenTutorial
                // records that the player's setting was overridden.
                if (PublicHolder.Instance.GlobalData.iOperationMode != 0 &&
                    PublicHolder.Instance.GlobalData.Tutorial.CheckIfTutorial() &&
                    !PublicHolder.Instance.GlobalData.isTitleExam && !SelectedTP.Name.Contains("考试"))
                {
                    isChangeOperationModeWhenTutorial = true;
                    PublicHolder.Instance.GlobalData.iOperationMode = 0;
                }

                csEnemy.SetGame(SelectedTP.Game);
                break;
            case GameMode.Battle:
                if (!PublicHolder.Instance.GlobalData.isSpeedMode)
                {
                    if (isTesting)
                    {
                        if (iClassicMode >= CSLevelData.Instance.NormalGameCount)
                            iClassicMode = 0;
                        strRan = CSLevelData.Instance.GetNormalGame(iClassicMode);
                        iClassicMode++;
                    }
                    else
                    {
                        iRanGame = Random.Range(0, CSLevelData.Instance.NormalGameCount);
                        strRan = CSLevelData.Instance.GetNormalGame(iRanGame);
                    }
                }
                else
                {
                    if (isTesting)
                    {
                        if (iSpeedMode >= CSLevelData.Instance.SpeedGameCount)
                            iSpeedMode = 0;
                        strRan = CSLevelData.Instance.GetSpeedGame(iSpeedMode);
                        iSpeedMode++;
                    }
                    else
                    {
                        iRanGame = Random.Range(0, CSLevelData.Instance.SpeedGameCount);
                        strRan = CSLevelData.Instance.GetSpeedGame(iRanGame);
                    }
                }

                // Same "game@n,n" parsing as Normal mode, with the same requirement that '@' is
                // present.
                iPos = strRan.IndexOf('@');
                csEnemy.SetGame(strRan.Substring(0, iPos));
                strRan = strRan.Substring(iPos + 1, strRan.Length - iPos - 1);
                ChangeStringToInt(strRan, new char[] { ',' });
                break;
        }

        // InitialGameData must run after the level is set, because it schedules ActiveGameUI and
        // triggers opening items for the new run.
        InitialGameData();

        // On the first run only, theBlack is made fully opaque before the fade below starts.
        if (!isInitFriendNinja)
        {
            theBlack.renderer.material.color = new Color(0, 0, 0, 1);
            isInitFriendNinja = true;
            Invoke("DarkenTheBlack", 0.01f);
        }

        TrMenuBat.gameObject.SetActive(false);
        // ReStartGame fires at 0.6 seconds, after the 0.5 second fade of theBlack to alpha 0 has
        // finished. DisableTheBlack is then called on this object.
        Invoke("ReStartGame", 0.6f);
        iTween.ColorTo(theBlack, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "DisableTheBlack",
            "oncompletetarget", gameObject));
        PublicHolder.Instance.GlobalData.GetAllCharacterList();
    }

    private void DarkenTheBlack()
    {
        // Activates the friend ninja object and deactivates it again within the same call.
        TrFriendNinja.gameObject.SetActive(true);
        TrFriendNinja.gameObject.SetActive(false);
    }

    /// <summary>
    /// Marks that a scroll is held. isHaveFireRoll records its kind, and the toilet-paper sprite
    /// animates frame 1 for the fire kind and frame 0 for the plain kind.
    /// </summary>
    private void GenerateScroll(bool _isfireRoll)
    {
        isHaveRoll = true;
        isHaveFireRoll = _isfireRoll;
        PSToiletPaper.transform.localScale = Vector3.one;
        PSToiletPaper.DoAnim(_isfireRoll ? 1 : 0);
    }

    /// <summary>
    /// The sprite is shown with the fire animation only for index 0 with skin 1 or higher. Every
    /// other combination hides it by scaling to zero.
    /// </summary>
    private void ChangeXiaoHeiFireScoll(int index, int _skin)
    {
        if (index == 0)
        {
            if (_skin >= 1)
            {
                PSToiletPaper.transform.localScale = Vector3.one;
                PSToiletPaper.DoAnim(1);
            }
            else
            {
                PSToiletPaper.transform.localScale = Vector3.zero;
            }
        }
        else
        {
            PSToiletPaper.transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Spends one owned treasure per slot at run start and shows a button for each skill it
    /// unlocks. ListOpenBtns is rebuilt from empty each call.
    /// </summary>
    private void TriggerOpenItems()
    {
        ListOpenBtns.Clear();
        // Slot i indexes ListTreasureName, so that list needs at least TrOpenState.Length entries.
        for (int i = 0; i < TrOpenState.Length; ++i)
        {
            // For XiaoHei, slot 1 always grants a scroll at SecondSkill or above, whether or not
            // the treasure is owned. Owning it consumes one and counts as bought; otherwise the
            // scroll counts as obtained. continue skips the generic handling below so the treasure
            // is not consumed twice.
            if (i == 1 && PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.XiaoHei)
            {
                NinjaSkillType index = PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(
                    PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex);
                if (index >= NinjaSkillType.ThirdSkill)
                {
                    if (PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(ListTreasureName[i]) > 0)
                    {
                        AddBuyAmount(DictionarySkillTime.Scroll);
                        PublicHolder.Instance.GlobalData.Treasure.UseTreasure(ListTreasureName[i], 1);
                    }
                    else
                    {
                        AddGetAmount(DictionarySkillTime.Scroll);
                    }

                    // ThirdSkill and above give the fire scroll, while SecondSkill gives the plain
                    // one.
                    GenerateScroll(true);
                    continue;
                }

                if (index == NinjaSkillType.SecondSkill)
                {
                    if (PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(ListTreasureName[i]) > 0)
                    {
                        AddBuyAmount(DictionarySkillTime.Scroll);
                        PublicHolder.Instance.GlobalData.Treasure.UseTreasure(ListTreasureName[i], 1);
                    }
                    else
                    {
                        AddGetAmount(DictionarySkillTime.Scroll);
                    }

                    GenerateScroll(false);
                    continue;
                }
            }

            if (PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(ListTreasureName[i]) > 0)
            {
                PublicHolder.Instance.GlobalData.Treasure.UseTreasure(ListTreasureName[i], 1);
                // Slot-to-button mapping: slot 2 goes to button 2, slot 3 to button 1, slot 4 to
                // button 0 and slot 5 to button 3. The button index must match the iSkill case in
                // OpenSkillTrigger that fires it (0 boost, 1 fire, 2 thunder, 3 water). Slot 0
                // starts the rush directly and slot 1 gives a scroll, so neither adds a button.
                switch (i)
                {
                    case 0:
                        AddSkillAmount(DictionarySkillTime.OpenRush);
                        AddBuyAmount(DictionarySkillTime.OpenRush);
                        isOpenRush = true;
                        break;
                    case 1:
                        AddBuyAmount(DictionarySkillTime.Scroll);
                        GenerateScroll(false);
                        PSToiletPaper.transform.localScale = Vector3.one;
                        break;
                    case 2:
                        AddBuyAmount(DictionarySkillTime.Thunder);
                        ObjOpenBtns[2].transform.localScale = Vector3.one;
                        ListOpenBtns.Add(ObjOpenBtns[2]);
                        break;
                    case 3:
                        AddBuyAmount(DictionarySkillTime.Fire);
                        ObjOpenBtns[1].transform.localScale = Vector3.one;
                        ListOpenBtns.Add(ObjOpenBtns[1]);
                        break;
                    case 4:
                        AddBuyAmount(DictionarySkillTime.Boost);
                        ObjOpenBtns[0].transform.localScale = Vector3.one;
                        ListOpenBtns.Add(ObjOpenBtns[0]);
                        break;
                    case 5:
                        AddBuyAmount(DictionarySkillTime.Water);
                        ObjOpenBtns[3].transform.localScale = Vector3.one;
                        ListOpenBtns.Add(ObjOpenBtns[3]);
                        break;
                }
            }
        }

        // The container is shown only when at least one button was unlocked.
        if (ListOpenBtns.Count > 0)
        {
            ObjOpenBtnContainer.SetActive(true);
            ObjOpenBtnContainer.GetComponent<CSOnEnable>().Show();
            ObjOpenBtnContainer.transform.localPosition = new Vector3(ObjOpenBtnContainer.transform.localPosition.x,
                ObjOpenBtnContainer.transform.localPosition.y, 180);
            for (int i = 0; i < ListOpenBtns.Count; ++i)
            {
                // Centres the buttons 40 units apart around x = 0. With 3 buttons: 0*40 - 40 =
                // -40, then 0, then 40. With 1 button: 0.
                ListOpenBtns[i].transform.localPosition = new Vector3(i * 40 - (ListOpenBtns.Count - 1) * 20,
                    ListOpenBtns[i].transform.localPosition.y, ListOpenBtns[i].transform.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Fires an opening skill from its button. Afterwards the button is hidden and removed from
    /// ListOpenBtns, so each button fires once per run.
    /// </summary>
    public void OpenSkillTrigger(int iSkill)
    {
        // Ignored while dying, changing background, during the opening rush or while Baifa's god
        // skill is active.
        if (isDying || isChangingBG || isOpenRush)
        {
            return;
        }

        if (isBaifaGodSkill)
        {
            return;
        }

        // Any value outside 0 to 3 is treated as 0 (boost). This keeps the ObjOpenBtns[iSkill]
        // lookup at the end within 0 to 3.
        if (iSkill > 3 || iSkill < 0)
        {
            iSkill = 0;
        }

        switch (iSkill)
        {
            case 0:
                AddGetAmount(DictionarySkillTime.Boost);
                AddSkillAmount(DictionarySkillTime.Boost);

                if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName != NinjaName.Baifa)
                {
                    CheckBoostLevel(false, 0, true);
                }
                else
                {
                    // Baifa above ThirdSkill restarts the god skill for BaifaGodSkillTime instead
                    // of a normal boost. Other Baifa levels run the boost check with argument 4.
                    if (PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(
                        PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex) > NinjaSkillType.ThirdSkill)
                    {
                        ResetBaifaGodSkill();
                        initBaifaGodSkill(BaifaGodSkillTime, false);
                    }
                    else
                    {
                        CheckBoostLevel(false, 4, false);
                    }
                }

                break;
            case 1:
                AddGetAmount(DictionarySkillTime.Fire);
                AddSkillAmount(DictionarySkillTime.Fire);
                CheckFire(false, false);
                break;
            case 2:
                AddGetAmount(DictionarySkillTime.Thunder);
                AddSkillAmount(DictionarySkillTime.Thunder);
                CheckProtectShieldLv(DictionarySkillTime.Thunder,
                    PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillTime(SkillName.Thunder));
                break;
            case 3:
                // XiaoShimei above ThirdSkill gets the water-blade variant. This branch records
                // only the skill amount under ShuiJian, not a get amount.
                if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.XiaoShimei &&
                    PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(
                        PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex) > NinjaSkillType.ThirdSkill)
                {
                    AddSkillAmount(DictionarySkillTime.ShuiJian);
                    CheckWaterBlade(false,
                        PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillTime(SkillName.Water));
                }
                else
                {
                    AddGetAmount(DictionarySkillTime.Water);
                    AddSkillAmount(DictionarySkillTime.Water);
                    CheckIceSword(false);
                }

                break;
            default:
                break;
        }

        ObjOpenBtns[iSkill].transform.localScale = Vector3.zero;
        if (ListOpenBtns.Contains(ObjOpenBtns[iSkill]))
        {
            ListOpenBtns.Remove(ObjOpenBtns[iSkill]);
        }
    }

    /// <summary>
    /// TrailRenderer.time is how long trail points live. A value of 1 shows a one-second trail, and
    /// 0 makes the trail vanish.
    /// </summary>
    public void EnableTrailRender()
    {
        theSelectedTrailRender.GetComponent<TrailRenderer>().time = 1;
    }

    public void DisableTrailRender()
    {
        theSelectedTrailRender.GetComponent<TrailRenderer>().time = 0;
    }

    /// <summary>
    /// Replaces the game background texture. The previous copy is destroyed, bg&lt;_idx&gt; is
    /// loaded from Resources and instantiated, and the loaded asset is unloaded so the material
    /// uses only the copy. The texture offset is reset to zero.
    /// </summary>
    public void InitGameBG(int _idx, bool isJiazi = false)
    {
        if (theGameBG != null)
        {
            Destroy(theGameBG);
        }

        if (picGameBG != null)
        {
            Resources.UnloadAsset(picGameBG);
        }

        picGameBG = (Texture2D) Resources.Load("bg" + _idx, typeof(Texture2D));
        theGameBG = (Texture2D) Instantiate(picGameBG);
        Resources.UnloadAsset(picGameBG);
        GameBG.renderer.material.mainTexture = theGameBG;
        GameBG.renderer.material.mainTextureOffset = Vector2.zero;
        // Any existing jiazi object is always destroyed. A new one is created only when isJiazi is
        // true and is parented to GameBG at a fixed local position.
        if (isJiazi)
        {
            if (TheJiaZi != null)
            {
                Destroy(TheJiaZi);
            }

            TheJiaZi = (GameObject) Instantiate(ObjJiaZi);
            TheJiaZi.transform.parent = GameBG.transform;
            TheJiaZi.transform.localPosition = new Vector3(47, 10, 31.6f);
        }
        else
        {
            if (TheJiaZi != null)
            {
                Destroy(TheJiaZi);
            }
        }
    }

    /// <summary>
    /// Loads m_BG_S&lt;_idx&gt; and assigns a copy of it to matSmallBG[_idx], so matSmallBG needs
    /// an entry for every scene index in use.
    /// </summary>
    private void InitSamllBG(int _idx)
    {
        if (theSmallBG != null)
        {
            Destroy(theSmallBG);
        }

        if (picSmallBG != null)
        {
            Resources.UnloadAsset(picSmallBG);
        }

        picSmallBG = (Texture2D) Resources.Load("m_BG_S" + _idx, typeof(Texture2D));

        theSmallBG = (Texture2D) Instantiate(picSmallBG);
        matSmallBG[_idx].mainTexture = theSmallBG;
    }

    /// <summary>
    /// Destroys the current inner and outer scene objects and releases both background textures.
    /// Every step is guarded by a null check, so it can run before any scene exists.
    /// </summary>
    private void DestroyScene()
    {
        if (ObjCurInnerScene != null)
        {
            Destroy(ObjCurInnerScene);
        }

        if (ObjCurOuterScene != null)
        {
            Destroy(ObjCurOuterScene);
        }

        if (theSmallBG != null)
        {
            Destroy(theSmallBG);
        }

        if (picSmallBG != null)
        {
            Resources.UnloadAsset(picSmallBG);
        }

        if (theGameBG != null)
        {
            Destroy(theGameBG);
        }

        if (picGameBG != null)
        {
            Resources.UnloadAsset(picGameBG);
        }
    }

    /// <summary>
    /// DestroyScene runs first so the previous scene and its textures are released before the ones
    /// for _idx are created. _idx must be valid for InnerScene, OuterScene and matSmallBG.
    /// </summary>
    private void InitScene(int _idx)
    {
        DestroyScene();
        ObjCurInnerScene = (GameObject) Instantiate(InnerScene[_idx]);
        ObjCurOuterScene = (GameObject) Instantiate(OuterScene[_idx]);
        // The inner scene is parented to theBG and the outer scene to the main camera, so the
        // outer one moves with the camera.
        ObjCurInnerScene.transform.parent = theBG.transform;
        ObjCurInnerScene.transform.localPosition = Vector3.zero;
        ObjCurOuterScene.transform.parent = Camera.mainCamera.transform;
        ObjCurOuterScene.transform.localPosition = Vector3.zero;
        InitGameBG(_idx);
        InitSamllBG(_idx);
    }

    /// <summary>
    /// Setting this to true opens the time-limited gift at once, but only when the button manager
    /// exists and its TrMenu_1D menu is active in the hierarchy. Otherwise the value is only
    /// stored.
    /// </summary>
    public bool isSyncTimeGift
    {
        get { return mIsSyncTimeGift; }
        set
        {
            mIsSyncTimeGift = value;
            if (value && CSBtnManager.singleBtnManager != null && CSBtnManager.singleBtnManager.TrMenu_1D.gameObject.activeInHierarchy)
            {
                ClickTimeLimitGift();
            }
        }
    }

    /// <summary>
    /// Resets all per-run state and builds the scene. It also positions player, camera and lines,
    /// and schedules ActiveGameUI after 0.3 seconds.
    /// </summary>
    private void InitialGameData()
    {
        PublicHolder.Instance.GlobalData.isNeedReadSystemActivity = true;
        PublicHolder.Instance.GlobalData.isTimeLimitGift = true;
        InitScoreAndCoin();
        if (qSmokeFoot == null)
        {
            qSmokeFoot = new Queue<GameObject>();
        }

        PublicHolder.Instance.GlobalData.SetGlobalDataToDefault();

        Shader.SetGlobalFloat("_NotColor_GreyFactor", 0);
        iTween.Stop(TrCoinBonus.gameObject);
        TrCoinBonus.localPosition = new Vector3(150, TrCoinBonus.localPosition.y, TrCoinBonus.localPosition.z);

        var intSceneRan = 0;
        iUpgradeToolTag1 = 0;
        iUpgradeToolTag2 = 0;
        // Picks the scene index. Normal mode sets intSceneChoice and uses iSceneIdx[0] below.
        // Tutorial mode uses 0 on the first play and otherwise iSceneNum + 1. Any other mode uses
        // 0.
        if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Normal)
        {
            intSceneChoice = 1;
        }
        else if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Tutorial)
        {
            if (PublicHolder.Instance.GlobalData.Tutorial.CheckIfTutorial())
            {
                // The tutorial page, unless it is a title exam or its name contains word 18, fixes
                // the ninja, sword and dragon used and applies the ninja's look.
                if (!PublicHolder.Instance.GlobalData.isTitleExam &&
                    !SelectedTP.Name.Contains(PublicHolder.Instance.WordsInNinja.StrWordsInNinja[18]))
                {
                    intSceneRan = SelectedTP.UseScene;
                    PublicHolder.Instance.GlobalData.ninjaInUse.HandleNinja(
                        new CSGlobalData.NinjaProperty(SelectedTP.UseNinja, 0, (int) SelectedTP.UseSword, 0, 0),
                        new CSGlobalData.DragonProperty((DragonName) (iDragonIndex + 1), 0));
                    ChangeNinjaOutLook((int) PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName, true,
                        PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex, false);
                }
                else if (SelectedTP.Name.Contains(
                    PublicHolder.Instance.WordsInNinja.StrWordsInNinja[18]))
                {
                    isTutorialNotControl = false;
                    isFreeMove = true;
                }
            }

            if (isFirstPlayGame)
            {
                intSceneRan = 0;
            }
            else
            {
                intSceneRan = iSceneNum + 1;
            }
        }
        else
        {
            intSceneRan = 0;
        }

        if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Normal)
        {
            // An empty iSceneIdx falls back to 0. Any value below 0 or above iSceneNum is clamped
            // back to 0. For example, with iSceneNum 4, a stored 7 becomes 0.
            if (iSceneIdx.Length <= 0)
                intSceneRan = 0;
            else
                intSceneRan = iSceneIdx[0];
            if (intSceneRan < 0 || intSceneRan > iSceneNum)
            {
                intSceneRan = 0;
            }
        }

        InitScene(intSceneRan);
        // Fireflies are enabled only for scene 0.
        if (intSceneRan == 0)
        {
            PublicHolder.Instance.GlobalData.isFireFly = true;
        }
        else
        {
            PublicHolder.Instance.GlobalData.isFireFly = false;
        }

        Shader.SetGlobalFloat("_NotColor_Radius", 0);
        NinjaAnim.animation.Stop();
        // The player body starts kinematic and without gravity, so physics does not move it during
        // setup.
        gameObject.rigidbody.useGravity = false;
        gameObject.rigidbody.isKinematic = true;
        Camera.mainCamera.transform.position = new Vector3(0, 0, Camera.mainCamera.transform.position.z);
        flmoveFactor = 2f;
        csCamera.offsetX = 400;
        theBG.transform.position = new Vector3(0, 0, 0);
        myTrans.parent = Camera.mainCamera.transform.parent;
        myTrans.position = new Vector3(-150, 200, 0);
        myTrans.localEulerAngles = new Vector3(0, 0, 0);
        // prePosX is captured after the player is placed at x = -150, so later movement is
        // measured from the start position.
        prePosX = myTrans.position.x;

        Invoke("ActiveGameUI", 0.3f);
        for (int i = 0; i < TrLines.Length; i++)
        {
            TrLines[i].gameObject.SetActive(true);
            TrLines[i].GetComponent<CSLineMove>().ActiveAllLines();
        }

        if (!TrLineChasePoint.gameObject.activeInHierarchy)
        {
            TrLineChasePoint.gameObject.SetActive(true);
        }

        // The chase point is first activated if needed and then moved to the hidden line position.
        // The two lines are placed at x = -540 and x = -60.
        TrLineChasePoint.position = TrLineNotSeen.position;
        TrLines[0].transform.position = new Vector3(-540, TrLines[0].transform.position.y, TrLines[0].transform.position.z);
        TrLines[1].transform.position = new Vector3(-60, TrLines[1].transform.position.y, TrLines[1].transform.position.z);
        TrLinesContainer.position = new Vector3(TrLinesContainer.position.x, 0, TrLinesContainer.position.z);
        CheckUnlockNinjaNum();
        ResetSkillAmount();
        // Opening items are not spent in tutorial mode.
        if (PublicHolder.Instance.GlobalData.theGameMode != GameMode.Tutorial)
        {
            TriggerOpenItems();
        }

        iLastRank = PublicHolder.Instance.GlobalData.iCurRank;

        // Clears the per-run daily counters so the new run starts from zero.
        for (int i = 0; i < PublicHolder.Instance.GlobalData.SingleDailyAmout.Length; i++)
            PublicHolder.Instance.GlobalData.SingleDailyAmout[i] = 0;
        isNetFriend = false;
        iContinueIndex = -1;
        ResetEnemyAmount();

        iChangeBGCount = 0;

        isBestScore = false;
        isMoneyContinueNinja = false;
        isClickMoneyContinue = false;
    }

    /// <summary>
    /// Zeroes every score, coin, timer and counter used for one run's results.
    /// </summary>
    private void InitScoreAndCoin()
    {
        Score_Before = 0f;
        Score_Base = 0f;
        Score_LevelAdd = 0f;
        Score_Character = 0f;
        Score_Weapon = 0f;
        Score_Other = 0f;

        CoinNum = 0f;
        CoinTotal = 0f;

        Add_Level = 0;
        Add_Character = 0;
        Add_Weapon = 0;
        Add_Other = 0;
        Add_Coin = 0;


        gameTime = 0f;
        PauseCount = 0;
        PauseTime = 0f;

        KillEnemy = 0;
        KillEnemyScore = 0;
        Obstacle = 0;
        ObstacleScore = 0;

        CoinScore = 0;
        CoinCount = 0;
        CoinTotalNum = 0;

        TotalFlyTime = 0f;

        TotalJumpCount = 0;
        TotalRollDownCount = 0;
        //跳跃计数
        jumpCount.Value = 0;

        flHaveAutoCoinTime = 0;

        flDistance = 0f;
        jumpCount.Value = 0;
        flUnattackTime = 0f;

        flHaveBoostTime = 0f;
        flHaveAutoCoinTime = 0f;

        fSpecialKillRate = 0;

        iDeathKind = 0;
        iInjuredNum = 0;
        iClearScreenNum = 0;
    }

    //游戏物体的状态
    private void ActiveGameUI()
    {
        flDistance = 0;
        STScore.Text = string.Empty;
        ShowSkillLogoAndScore(true);

        NinjaDataInGame();

        // The pause button is hidden on the first play and shown otherwise.
        if (isFirstPlayGame)
        {
            csBtnManager.Btn_pause.transform.localScale = Vector3.zero;
        }
        else
        {
            csBtnManager.Btn_pause.transform.localScale = Vector3.one;
        }

        if (PublicHolder.Instance.GlobalData.iOperationMode == 0)
        {
            ShowMovtionBtns();
            // Any pending ActiveMovtionBtns call is cancelled before scheduling a new one.
            // Otherwise a call left over from an earlier run could fade the buttons early.
            CancelInvoke("ActiveMovtionBtns");
            Invoke("ActiveMovtionBtns", 10f);
        }
        else
        {
            HideMovtionBtns();
        }

        CheckWeponAndSkill();
        if (theBroadCast != null) theBroadCast.SetActive(false);
    }

    /// <summary>
    /// Shows the left/right buttons unless a tutorial is running and its page name lacks the marker
    /// string. Both buttons are then tinted mid-grey at full alpha.
    /// </summary>
    private void ShowMovtionBtns()
    {
        bool isShow = true;
        if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Tutorial &&
            PublicHolder.Instance.GlobalData.Tutorial.CheckIfTutorial() && !SelectedTP.Name.Contains("考试"))
        {
            isShow = false;
        }

        if (isShow)
        {
            EnlargeMovtionBtns();
        }
        else
        {
            HideMovtionBtns();
        }

        ObjPressLeft.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1);
        ObjPressRight.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1);
    }

    public void EnlargeMovtionBtns()
    {
        ObjPressLeft.gameObject.SetActive(true);
        ObjPressRight.gameObject.SetActive(true);
        ObjPressLeft.transform.localScale = Vector3.one;
        ObjPressRight.transform.localScale = Vector3.one;
    }

    public void HideMovtionBtns()
    {
        iTween.Stop(ObjPressLeft);
        iTween.Stop(ObjPressRight);
        ObjPressLeft.transform.localScale = Vector3.zero;
        ObjPressRight.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Over 10 seconds, fades the buttons to half alpha, except during a tutorial that is not a
    /// title exam.
    /// </summary>
    private void ActiveMovtionBtns()
    {
        iTween.Stop(ObjPressLeft);
        iTween.Stop(ObjPressRight);
        if (PublicHolder.Instance.GlobalData.theGameMode != GameMode.Tutorial ||
            PublicHolder.Instance.GlobalData.isTitleExam)
        {
            iTween.ColorTo(ObjPressLeft, iTween.Hash("a", 0.5f, "time", 10f));
            iTween.ColorTo(ObjPressRight, iTween.Hash("a", 0.5f, "time", 10f));
        }
    }

    /// <summary>
    /// Shrinks the left button to 0.7 scale as pressed feedback and releases the right one, so only
    /// one button looks pressed at a time. ignoretimescale keeps the tween running while the time
    /// scale is changed. Nothing happens unless the operation mode is 0.
    /// </summary>
    private void ActiveLeftBtn()
    {
        if (PublicHolder.Instance.GlobalData.iOperationMode == 0)
        {
            iTween.Stop(ObjPressLeft, "ScaleTo");
            iTween.ScaleTo(ObjPressLeft,
                iTween.Hash("scale", Vector3.one * 0.7f, "time", 0.1f, "ignoretimescale", true, "easetype",
                    iTween.EaseType.spring));
            DeactiveRightBtn();
        }
    }

    private void DeactiveLeftBtn()
    {
        if (PublicHolder.Instance.GlobalData.iOperationMode == 0)
        {
            iTween.Stop(ObjPressLeft, "ScaleTo");
            iTween.ScaleTo(ObjPressLeft,
                iTween.Hash("scale", Vector3.one, "time", 0.1f, "ignoretimescale", true, "easetype",
                    iTween.EaseType.spring));
        }
    }

    /// <summary>
    /// Mirrors ActiveLeftBtn for the right button and releases the left one.
    /// </summary>
    private void ActiveRightBtn()
    {
        if (PublicHolder.Instance.GlobalData.iOperationMode == 0)
        {
            iTween.Stop(ObjPressRight, "ScaleTo");
            iTween.ScaleTo(ObjPressRight,
                iTween.Hash("scale", Vector3.one * 0.7f, "time", 0.1f, "ignoretimescale", true, "easetype",
                    iTween.EaseType.spring));
            DeactiveLeftBtn();
        }
    }

    private void DeactiveRightBtn()
    {
        if (PublicHolder.Instance.GlobalData.iOperationMode == 0)
        {
            iTween.Stop(ObjPressRight, "ScaleTo");
            iTween.ScaleTo(ObjPressRight,
                iTween.Hash("scale", Vector3.one, "time", 0.1f, "ignoretimescale", true, "easetype",
                    iTween.EaseType.spring));
        }
    }

    /// <summary>
    /// Applies the equipped ninja's stats and sets the skill logo frame from the sword.
    /// </summary>
    private void NinjaDataInGame()
    {
        CheckEnergyLv();
        CheckChaseLv(false);
        PSSkillLogo.DoAnim((int) PublicHolder.Instance.GlobalData.ninjaInUse.SwordName);
        CheckSkillBaseData();
        ShowCharacterStatus();
        // TieJia at SecondSkill or above gets an upgrade of 30% of intBaseSkill. For example, a
        // base of 10 gives UpgradeSkill(3).
        if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.TieJia &&
            PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(
                PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex) >= NinjaSkillType.SecondSkill)
        {
            csSkillUp.UpgradeSkill(PublicHolder.Instance.GlobalData.intBaseSkill * 0.3f);
        }
    }

    /// <summary>
    /// Overrides the weapon and logo frames for special weapons: index 1 uses frame 4, index 2 uses
    /// frame 5 and index 3 uses frame 8. Index 0 and any other value leave the current frames
    /// unchanged.
    /// </summary>
    public void CheckWeponAndSkill()
    {
        if (PublicHolder.Instance.GlobalData.iWeaponIndex != 0)
        {
            switch (PublicHolder.Instance.GlobalData.iWeaponIndex)
            {
                case 1:
                    PSWeapon.DoAnim(4);
                    PSSkillLogo.DoAnim(4);
                    break;
                case 2:
                    PSWeapon.DoAnim(5);
                    PSSkillLogo.DoAnim(5);
                    break;
                case 3:
                    PSWeapon.DoAnim(8);
                    PSSkillLogo.DoAnim(8);
                    break;
            }
        }
    }
}
