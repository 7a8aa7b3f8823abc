/*
 * Drives the player character every frame: the intro drop onto the track, the skill phases (boost,
 * dragon rush, the Baifa flight skill, coin magnet), the chasing line, scene changes, the
 * grey-to-colour shader effects, distance and score, touch or mouse input, and the jump, fall and
 * flip motion. Each phase is kept as boolean flags on this partial class. A phase ends by clearing
 * its own flag and setting the next one, so the order of the blocks below decides which step runs
 * first within a frame. Shared state lives on PublicHolder.Instance.GlobalData: game state, move
 * rate, and the coin and enemy lists. Forward speed comes from flmoveFactor and
 * GlobalData.flmoveRate. Several transitions test float equality against flUpYvalue, flDownYvalue
 * or camera sizes; this works because the branch that reaches a limit assigns that exact value.
 */
using UnityEngine;
public partial class CSNinja : MonoBehaviour
{

    void Update()
    {
        // Nothing runs until the shared GlobalData exists, so every later block dereferences it
        // directly.
        if (PublicHolder.Instance.GlobalData == null)
            return;
        // Every per-frame rate below is multiplied by adjustDeltaTime, which caps a frame at 0.035
        // s. At 20 fps (deltaTime 0.05) motion advances as if only 0.035 s had passed, so a long
        // frame moves the ninja less than real time would and keeps single-frame overshoots past
        // landing heights small.
        adjustDeltaTime = Mathf.Min(Time.deltaTime, 0.035f);//逾時重算的間格時間，保持最大破百分之十的過幀，如過30幀
        // The reward flag is consumed once. Both board variants can show in the same frame if both
        // GlobalData flags are set, and clearing isReadCompetitionReward stops them from showing
        // again next frame.
        if (isReadCompetitionReward)
        {
            if (PublicHolder.Instance.GlobalData.isShowRankRewardWithBoard)
            {
                ShowRankRewardBoard(true);
            }
            if (PublicHolder.Instance.GlobalData.isShowRankRewardWithoutBoard)
            {
                ShowRankRewardBoard(false);
            }
            isReadCompetitionReward = false;
        }
        // Intro before play. The isGameWillStart latch makes the switch run only on the first
        // frame of this state; the movement code after it runs every frame until the state becomes
        // Gaming.
        if (PublicHolder.Instance.GlobalData.theGameState == GameState.GameWillStart)
        {
            if (!PublicHolder.Instance.GlobalData.isGameWillStart)
            {
                // Setup happens only for level 0; any other level goes straight to disabling input
                // and setting the latch.
                switch (PublicHolder.Instance.GlobalData.curLevel)
                {
                    case 0:
                        // The starting move rate is saved so that boost, rush and the Baifa skill
                        // can ramp GlobalData.flmoveRate back to exactly this value when they end.
                        flPreMoveRate = PublicHolder.Instance.GlobalData.flmoveRate;
                        isShowNinja = true;

                        fDragonFlyDistance = 0;
                        // HandleDragon is called before DragonScoreAdd and FlyDistance are read.
                        // The returned bonus is added to Add_Other only when the opening rush is
                        // on.
                        PublicHolder.Instance.GlobalData.dragonHandler.HandleDragon(PublicHolder.Instance.GlobalData.ninjaInUse.DragonName);
                        fDragonScoreAdd = PublicHolder.Instance.GlobalData.dragonHandler.DragonScoreAdd(true);
                        fDragonFlyDistance = PublicHolder.Instance.GlobalData.dragonHandler.FlyDistance;
                        // With the opening rush the ninja starts on the dragon. The rush distance
                        // is capped at 500 units of flDistance, the particle line is created if it
                        // is missing, and every rush stage flag is reset with input disabled, so
                        // the rush sequence later in Update starts from a known state.
                        if (isOpenRush)
                        {
                            PhenixFireTrigger();
                            if (fDragonFlyDistance > 500)
                                fDragonFlyDistance = 500;
                            if (ParLine == null)
                            {
                                GameObject theParLine = (GameObject)Instantiate(ObjParLine);
                                ParLine = theParLine.GetComponent<ParticleSystem>();
                            }
                            isOpenRush = true;
                            isRushPrepare = false;
                            isRushForward = false;
                            isRushBackward = false;
                            isRushing = false;
                            isRushEnding = false;
                            isRushInputCtl = true;
                            isDisableNinjaAction = true;
                            AdjustDragon();
                            // The dragon bonus percentage joins Add_Other here and is subtracted
                            // again when the scene-down landing ends the rush, so the two steps
                            // stay paired.
                            Add_Other += fDragonScoreAdd;
                        }
                        // Sigui at second skill level or higher starts the run with a fire use
                        // recorded in both amount counters before CheckFire(false, false) is
                        // called.
                        if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.Sigui && PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex) >= NinjaSkillType.SecondSkill)
                        {
                            AddGetAmount(DictionarySkillTime.Fire);
                            AddSkillAmount(DictionarySkillTime.Fire);
                            CheckFire(false, false);
                        }
                        NinjaAnim.animation.Play("fall");
                        break;
                    default:
                        break;
                }
                // Input stays disabled for the drop. The non-rush path re-enables it on landing;
                // the rush path leaves it disabled.
                isDisableNinjaAction = true;
                PublicHolder.Instance.GlobalData.isGameWillStart = true;
            }
            // During the intro the ninja drifts forward at 10 units per second times flmoveFactor,
            // against 50 per second during play.
            myTrans.position += new Vector3(10 * adjustDeltaTime * flmoveFactor, 0, 0);
            if (isShowNinja)
            {
                // The camera offset slides toward flXoffsetOnScreen at 600 units per second and is
                // then pinned to it exactly, which the later equality test relies on.
                if (csCamera.offsetX > flXoffsetOnScreen)
                {
                    csCamera.offsetX -= 600 * adjustDeltaTime;
                }
                else
                {
                    csCamera.offsetX = flXoffsetOnScreen;
                }
                // The intro fall is a fixed 300 units per second with no easing.
                myTrans.Translate(Vector3.up * -300 * adjustDeltaTime, Space.World);
                if (isOpenRush)
                {
                    // With the dragon coming in, the fall stops at y 80 while the dragon flies
                    // from its current local position toward v3DragonPos at 2000 units per second.
                    if (myTrans.position.y < 80)
                    {
                        myTrans.position = new Vector3(myTrans.position.x, 80, myTrans.position.z);
                    }
                    if ((TrDragon.localPosition - v3DragonPos).magnitude > 50)
                    {
                        TrDragon.localPosition += (v3DragonPos - TrDragon.localPosition).normalized * 2000 * adjustDeltaTime;
                    }
                    else
                    {
                        // Within 50 units the dragon snaps into place and play starts. The rush
                        // prepare and forward stages begin, and fRushNinjaPos stores the riding
                        // height as an int for the bobbing motion. iFriendIndex is set to the last
                        // character index before ShowFriendNinja is invoked half a second later.
                        DragonAnim.animation["fly"].speed = 12;
                        isRushPrepare = true;
                        isRushForward = true;
                        NinjaAnim.animation.Play("drive");
                        TrDragon.localPosition = v3DragonPos;

                        fRushNinjaPos = (int)myTrans.position.y;
                        isShowNinja = false;
                        PublicHolder.Instance.GlobalData.isGameWillStart = false;
                        PublicHolder.Instance.GlobalData.theGameState = GameState.Gaming;
                        iFriendIndex = PublicHolder.Instance.GlobalData.ListAllCharacter.Count - 1;
                        Invoke("ShowFriendNinja", 0.5f);
                        CSAudioControl.singleAudio.PlayBGMusic();
                    }
                }
                else
                {
                    // Without the dragon, landing is detected once the ninja passes half a unit
                    // below flUpYvalue. The ninja is then snapped onto flUpYvalue so that later
                    // equality checks on y hold.
                    if (myTrans.position.y < flUpYvalue - 0.5f)
                    {
                        PlayRunAnim();
                        myTrans.position = new Vector3(myTrans.position.x, flUpYvalue, myTrans.position.z);
                        SmokeShow(p_smokedown, Quaternion.Euler(0, 0, 0), -40);
                        isDisableNinjaAction = false;


                        // Baifa gets a starting skill use that depends on level. Exactly the
                        // second level grants a boost checked through CheckBoostLevel. The third
                        // level or above resets the flight skill flags and starts it with
                        // BaifaGodSkillTime.
                        if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.Baifa)
                        {
                            if (PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex) == NinjaSkillType.SecondSkill)
                            {
                                AddGetAmount(DictionarySkillTime.Boost);
                                AddSkillAmount(DictionarySkillTime.Boost);
                                CheckBoostLevel(false);
                            }
                            else if (PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex) >= NinjaSkillType.ThirdSkill)
                            {
                                AddGetAmount(DictionarySkillTime.Boost);
                                AddSkillAmount(DictionarySkillTime.Boost);
                                ResetBaifaGodSkill();
                                initBaifaGodSkill(BaifaGodSkillTime);
                            }
                        }

                    }
                    // Play begins only once both the camera offset and the ninja height are pinned
                    // to their exact targets, so whichever settles second decides the frame on
                    // which the state switches to Gaming.
                    if (csCamera.offsetX == flXoffsetOnScreen)
                    {
                        if (myTrans.position.y == flUpYvalue)
                        {
                            isShowNinja = false;
                            PublicHolder.Instance.GlobalData.isGameWillStart = false;
                            PublicHolder.Instance.GlobalData.theGameState = GameState.Gaming;
                            iFriendIndex = PublicHolder.Instance.GlobalData.ListAllCharacter.Count - 1;
                            Invoke("ShowFriendNinja", 0.5f);
                            CSAudioControl.singleAudio.PlayBGMusic();
                        }
                    }
                }
            }
        }

        // Colour reveal: the shader radius grows at 780 units per second around TrCirclePos. Once
        // it reaches 1000 it jumps to 10000 and the grey factor is zeroed, putting the whole
        // screen in colour; from 0 this takes about 1.3 s of game time.
        if (isCircleChangeToColor)
        {
            if (fRadius < 1000)
            {
                fRadius += adjustDeltaTime * 780;
            }
            else
            {
                fRadius = 10000;
                isCircleChangeToColor = false;
                Shader.SetGlobalFloat("_NotColor_GreyFactor", 0);
            }
            Shader.SetGlobalFloat("_NotColor_Radius", fRadius);
            Shader.SetGlobalFloat("_NotColor_Center_x", TrCirclePos.position.x);
            Shader.SetGlobalFloat("_NotColor_Center_y", TrCirclePos.position.y);
        }
        // Reverse of the reveal: the grey circle closes at 5000 units per second and stops at 0.
        // Both circle blocks write the same fRadius and shader globals.
        if (isCircleChangeToGrey)
        {
            if (fRadius > 0)
            {
                fRadius -= adjustDeltaTime * 5000;
            }
            else
            {
                fRadius = 0;
                isCircleChangeToGrey = false;
            }
            Shader.SetGlobalFloat("_NotColor_Radius", fRadius);
            Shader.SetGlobalFloat("_NotColor_Center_x", TrCirclePos.position.x);
            Shader.SetGlobalFloat("_NotColor_Center_y", TrCirclePos.position.y);
        }
        // Full-screen fade to colour: the grey factor drops by 2 per second, so from 1 it reaches
        // 0 in half a second, and it is clamped at 0.
        if (isNormalChangeToColor)
        {
            fGreyFactor -= adjustDeltaTime * 2;
            if (fGreyFactor <= 0)
            {
                fGreyFactor = 0;
                isNormalChangeToColor = false;
            }
            Shader.SetGlobalFloat("_NotColor_GreyFactor", fGreyFactor);
        }
        if (PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming)
        {
            // gameTime uses the capped delta, so it measures game time rather than wall time.
            gameTime += adjustDeltaTime;
            // The flag sits in isUnattackable.Value. When flUnattackTime runs out the flag clears
            // and the current head model's scale returns to one.
            if (isUnattackable.Value)
            {
                flUnattackTime -= adjustDeltaTime;
                if (flUnattackTime <= 0)
                {
                    isUnattackable.Value = false;
                    if (theCurHead != null)
                    {
                        theCurHead.transform.localScale = Vector3.one;
                    }
                }
            }

            // Coins within 30 units are handed to their CSCoin to fly to the ninja and are moved
            // under the camera's parent. Only the first such coin is taken each frame: the break
            // limits it to one and stops the loop over a list that RemoveAt has just shifted.
            if (PublicHolder.Instance.GlobalData.AllCoins.Count > 0)
            {
                for (int i = 0; i < PublicHolder.Instance.GlobalData.AllCoins.Count; i++)
                {
                    if ((myTrans.position - PublicHolder.Instance.GlobalData.AllCoins[i].transform.position).magnitude < 30)
                    {
                        PublicHolder.Instance.GlobalData.AllCoins[i].transform.GetComponent<CSCoin>().TargetNinja = myTrans;
                        PublicHolder.Instance.GlobalData.AllCoins[i].transform.GetComponent<CSCoin>().isToNinja = true;
                        PublicHolder.Instance.GlobalData.AllCoins[i].transform.parent = Camera.mainCamera.transform.parent;
                        PublicHolder.Instance.GlobalData.AllCoins.RemoveAt(i);
                        break;
                    }
                }
            }

            // Coins are pulled in by AbsortCoin while any attraction source is active: the timed
            // magnet, boost, thunder, the opening rush, the Baifa skill, or the monkey at second
            // skill level or higher while flying (jumpCount 3 or more).
            if ((PublicHolder.Instance.GlobalData.isAutoGetCoin || isOnBoosting || isThundering || isOpenRush || isBaifaGodSkill) || (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.monkey && PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex) >= NinjaSkillType.SecondSkill && jumpCount.Value >= 3))
            {
                // Magnet time is credited to the Magnet skill only when isGetMagnet is also set.
                if (PublicHolder.Instance.GlobalData.isAutoGetCoin)
                {
                    if (isGetMagnet)
                        AddSkillTime(DictionarySkillTime.Magnet, adjustDeltaTime);
                }

                AbsortCoin();

                // The magnet counts down. Under 2 s the follower warns once, guarded by
                // isCoinFollowWarning; at 0 the follower is destroyed and auto-collection is
                // switched off.
                if (PublicHolder.Instance.GlobalData.isAutoGetCoin)
                {
                    flHaveAutoCoinTime -= adjustDeltaTime;
                    if (flHaveAutoCoinTime < 2 && !isCoinFollowWarning)
                    {
                        isCoinFollowWarning = true;
                        if (theCoinFollow != null)
                        {
                            CoinFollowWarning();
                        }
                    }
                    if (flHaveAutoCoinTime <= 0)
                    {
                        isGetMagnet = false;
                        isCoinFollowWarning = false;
                        if (theCoinFollow != null)
                        {
                            Destroy(theCoinFollow);
                        }
                        PublicHolder.Instance.GlobalData.isAutoGetCoin = false;
                    }
                }

            }
            // Boost runs in four stages: waiting to touch a line, accelerating into place, holding
            // for flHaveBoostTime, and winding down.
            if (isOnBoosting)
            {
                // Boost waits until the ninja stands exactly on either line, so a boost taken
                // mid-jump starts on landing. Shadow clones come out unless thunder is running.
                if (isWaitBoosting)
                {
                    if (myTrans.position.y == flUpYvalue || myTrans.position.y == flDownYvalue)
                    {
                        ObjCameraShadow.SetActive(true);
                        NinjaAnim.animation.Play("rush");
                        isDisableNinjaAction = false;
                        isWaitBoosting = false;
                        isToBoostPlace = true;

                        if (!isThundering)
                            for (int i = 0; i < theShadow.Length; i++)
                            {
                                theShadow[i].GetComponent<CSNinjaShadowBehaviour>().ShadowToPlace();
                            }
                    }
                }
                // Acceleration: particle emission rises toward 50, move rate rises 30 per second
                // to 5, flmoveFactor rises 30 per second to 8, and the camera zooms in 30 per
                // second to size 90. Only reaching size 90 moves on to the hold stage, which takes
                // one second from size 120.
                if (isToBoostPlace)
                {
                    if (ParLine.emissionRate < 50)
                    {
                        ParLine.emissionRate += adjustDeltaTime * 50;
                    }
                    if (PublicHolder.Instance.GlobalData.flmoveRate < 5f)
                    {
                        PublicHolder.Instance.GlobalData.flmoveRate += adjustDeltaTime * 30;
                    }
                    else
                    {
                        PublicHolder.Instance.GlobalData.flmoveRate = 5f;
                    }
                    if (flmoveFactor < 8f)
                    {
                        flmoveFactor += 30 * adjustDeltaTime;
                    }
                    else
                    {
                        flmoveFactor = 8;
                    }
                    if (Camera.mainCamera.orthographicSize > 90)
                    {
                        Camera.mainCamera.orthographicSize -= adjustDeltaTime * 30f;
                    }
                    else
                    {
                        Camera.mainCamera.orthographicSize = 90f;
                        isToBoostPlace = false;
                        isBoosting = true;
                    }
                }
                // During the hold, time is credited to Boost or, for the weapon variant, to
                // HeiFengJian. When flHaveBoostTime runs out, every shadow is told to get ready to
                // hide.
                if (isBoosting)
                {
                    if (!isBoostWeapon)
                        AddSkillTime(DictionarySkillTime.Boost, adjustDeltaTime);
                    else
                        AddSkillTime(DictionarySkillTime.HeiFengJian, adjustDeltaTime);
                    flHaveBoostTime -= adjustDeltaTime;
                    if (flHaveBoostTime <= 0)
                    {
                        isBoosting = false;
                        isBoostWillEnd = true;

                        for (int i = 0; i < theShadow.Length; i++)
                        {
                            theShadow[i].GetComponent<CSNinjaShadowBehaviour>().ShadowReadyToHide();
                        }
                    }
                }
                // Wind-down reverses the acceleration: the factor goes back to 2, the move rate to
                // flPreMoveRate and the camera to 120. It ends only when both the camera size and
                // the move rate equal their targets exactly, which the clamping else-branches
                // provide.
                if (isBoostWillEnd)
                {
                    if (ParLine.emissionRate > 0)
                    {
                        ParLine.emissionRate -= adjustDeltaTime * 50;
                    }
                    if (flmoveFactor > 2)
                    {
                        flmoveFactor -= 30 * adjustDeltaTime;
                    }
                    else
                    {
                        flmoveFactor = 2;
                    }
                    if (PublicHolder.Instance.GlobalData.flmoveRate > flPreMoveRate)
                    {
                        PublicHolder.Instance.GlobalData.flmoveRate -= adjustDeltaTime * 30;
                    }
                    else
                    {
                        PublicHolder.Instance.GlobalData.flmoveRate = flPreMoveRate;
                    }
                    if (Camera.mainCamera.orthographicSize < 120f)
                    {
                        Camera.mainCamera.orthographicSize += adjustDeltaTime * 30f;
                    }
                    else
                    {
                        Camera.mainCamera.orthographicSize = 120f;
                    }
                    // On finishing, the collider radius returns to 5 and the shadow camera is
                    // disabled a second later. The particle line is destroyed, one second of
                    // invulnerability starts and the screen fades back to colour. A ninja at y -32
                    // or above falls to the upper line; one below it climbs to the lower line
                    // through isToLineDown.
                    if (Camera.mainCamera.orthographicSize == 120f && PublicHolder.Instance.GlobalData.flmoveRate == flPreMoveRate)
                    {
                        isBoostWillEnd = false;
                        NinjaColider.radius = 5;
                        isOnBoosting = false;
                        Invoke("DisableShadowCamera", 1f);

                        if (ParLine != null)
                        {
                            Destroy(ParLine.gameObject);
                        }
                        NinjaUnattck(1f);
                        ClearScreen(false);
                        CircleChangeToColor();
                        PlayRunAnim();
                        if (myTrans.position.y >= -32f)
                        {
                            isDown = true;
                        }
                        else
                        {
                            isDown = false;
                            isToLineDown = true;
                        }
                    }
                }
            }
            // The Baifa flight skill has its own stages. It waits for a line, rises to
            // flBaifaGodSkillYValue and flies while flBaifaGodSkillTime counts down. It slows
            // during the last half second, drops back to the upper line and zooms the camera out.
            if (isBaifaGodSkill)
            {
                // Starting waits until the ninja is exactly on a line. Rotation is cleared and
                // input stays disabled for the whole skill.
                if (isWaitBaifaGodSkill)
                {
                    if (myTrans.position.y == flUpYvalue || myTrans.position.y == flDownYvalue)
                    {
                        myTrans.localEulerAngles = Vector3.zero;
                        WaitBaifaGodSkillEnd();
                        isWaitBaifaGodSkill = false;
                        ChangeHeadZDeath(true);
                        isDisableNinjaAction = true;
                    }
                }
                // Skill time is credited on every frame of the skill, to Boost, or to HeiFengJian
                // when the weapon triggered it.
                if (!isBaifaGodWeaponTrigger)
                {
                    AddSkillTime(DictionarySkillTime.Boost, adjustDeltaTime);
                }
                else
                {
                    AddSkillTime(DictionarySkillTime.HeiFengJian, adjustDeltaTime);
                }
                // Rising stage: speed eases toward 1 through iTween.FloatUpdate, and y moves at
                // speed times 10 per second. The skill timer already counts down here, so a long
                // rise shortens the flight; if it runs out before the height is reached, the ninja
                // goes straight to the falling stage.
                if (isBeforeBaifaGodSkill)
                {

                    if (myTrans.position.y < flBaifaGodSkillYValue)
                    {
                        speed = iTween.FloatUpdate(speed, 1f, 1f);
                        myTrans.Translate(new Vector3(0, speed * adjustDeltaTime * 10f, 0), Space.World);
                        flBaifaGodSkillTime -= adjustDeltaTime;
                        if (ParLine != null)
                            if (ParLine.emissionRate < 50)
                            {
                                ParLine.emissionRate += adjustDeltaTime * 50;
                            }
                        if (PublicHolder.Instance.GlobalData.flmoveRate < 5f)
                        {
                            PublicHolder.Instance.GlobalData.flmoveRate += adjustDeltaTime * 30;
                        }
                        else
                        {
                            PublicHolder.Instance.GlobalData.flmoveRate = 5f;
                        }

                        // While isBaifaGodSkillAcc is set, flmoveFactor climbs to 8 and the camera
                        // zooms to 90. Once both sit exactly at their limits, acceleration hands
                        // over to the slow-back stage.
                        if (isBaifaGodSkillAcc)
                        {
                            if (flmoveFactor < 8f)
                            {
                                flmoveFactor += 30 * adjustDeltaTime;
                            }
                            else
                            {
                                flmoveFactor = 8;
                            }
                            if (Camera.mainCamera.orthographicSize > 90)
                            {
                                Camera.mainCamera.orthographicSize -= adjustDeltaTime * 30f;
                            }
                            else
                            {
                                Camera.mainCamera.orthographicSize = 90f;
                            }
                            if (Camera.mainCamera.orthographicSize == 90f && flmoveFactor == 8f)
                            {
                                isBaifaGodSkillAcc = false;
                                isBaifaGodSkillAccBack = true;
                            }
                        }
                        BaifaGodSkillKillEnemy();
                        // The slow-down stage starts once half a second or less remains, and the
                        // latch makes it start only once.
                        if (!isBaifaGodSkillAccEnd && flBaifaGodSkillTime <= 0.5f)
                        {
                            isBaifaGodSkillAccEnd = true;
                        }
                        if (flBaifaGodSkillTime <= 0f)
                        {
                            // The timer ran out during the rise. The fall and collect animations
                            // start, and a fresh end-feather effect is attached 3 units behind the
                            // ninja and destroyed after 2 s. Older feather effects are destroyed
                            // first, so at most one of each exists.
                            isBeforeBaifaGodSkill = false;
                            isEndBaifaGodSkill = true;
                            isAfterBaifaGodSkill = true;
                            NinjaAnim.animation.Play("fall");
                            NinjaWing.animation.Play("Collect");
                            if (TheFeatherFly != null)
                            {
                                Destroy(TheFeatherFly);
                            }
                            if (TheFeatherEnd != null)
                            {
                                Destroy(TheFeatherEnd);
                            }
                            TheFeatherEnd = (GameObject)GameObject.Instantiate(ObjFeatherEnd);
                            TheFeatherEnd.transform.parent = myTrans;
                            TheFeatherEnd.transform.localPosition = new Vector3(-3, 0, 0);
                            Destroy(TheFeatherEnd, 2);

                        }
                    }
                    else
                    {
                        // Reaching the target height switches to the flight stage. Speed is reset
                        // to 0 so the later fall starts from rest, and the flying feather effect
                        // is attached 5 units behind.
                        isBeforeBaifaGodSkill = false;
                        isinBaifaGodSkill = true;
                        speed = 0f;
                        NinjaWing.animation.Play("Flight");
                        if (TheFeatherFly != null)
                        {
                            Destroy(TheFeatherFly);
                        }
                        TheFeatherFly = (GameObject)GameObject.Instantiate(ObjFeatherFly);
                        TheFeatherFly.transform.parent = myTrans;
                        TheFeatherFly.transform.localPosition = new Vector3(-5, 0, 0);
                    }
                }
                // Flight stage: the same timer and ramps as the rise. isBaifaGodSkillAccBack then
                // lets flmoveFactor fall from 8 to 6 at 1.5 per second, about 1.3 s, before
                // stopping.
                if (isinBaifaGodSkill)
                {

                    flBaifaGodSkillTime -= adjustDeltaTime;
                    if (PublicHolder.Instance.GlobalData.flmoveRate < 5f)
                    {
                        PublicHolder.Instance.GlobalData.flmoveRate += adjustDeltaTime * 30;
                    }
                    else
                    {
                        PublicHolder.Instance.GlobalData.flmoveRate = 5f;
                    }
                    if (ParLine != null)
                        if (ParLine.emissionRate < 50)
                        {
                            ParLine.emissionRate += adjustDeltaTime * 50;
                        }
                    if (isBaifaGodSkillAcc)
                    {
                        if (flmoveFactor < 8f)
                        {
                            flmoveFactor += 30 * adjustDeltaTime;
                        }
                        else
                        {
                            flmoveFactor = 8;
                        }
                        if (Camera.mainCamera.orthographicSize > 90)
                        {
                            Camera.mainCamera.orthographicSize -= adjustDeltaTime * 30f;
                        }
                        else
                        {
                            Camera.mainCamera.orthographicSize = 90f;
                        }
                        if (Camera.mainCamera.orthographicSize == 90f && flmoveFactor == 8f)
                        {
                            isBaifaGodSkillAcc = false;
                            isBaifaGodSkillAccBack = true;
                        }
                    }
                    if (isBaifaGodSkillAccBack)
                    {
                        if (flmoveFactor > 6f)
                        {
                            flmoveFactor -= 1.5f * adjustDeltaTime;
                        }
                        else
                        {
                            flmoveFactor = 6;
                        }
                        if (flmoveFactor == 6)
                        {
                            isBaifaGodSkillAccBack = false;
                        }
                    }
                    if (!isBaifaGodSkillAccEnd && flBaifaGodSkillTime <= 0.5f)
                    {
                        isBaifaGodSkillAccEnd = true;
                    }
                    BaifaGodSkillKillEnemy();
                    // When the timer ends in flight, the bandage is removed and the same fall and
                    // feather handling as in the rise stage runs.
                    if (flBaifaGodSkillTime <= 0f)
                    {
                        isinBaifaGodSkill = false;
                        isEndBaifaGodSkill = true;
                        isAfterBaifaGodSkill = true;
                        BandageDisappear();
                        NinjaAnim.animation.Play("fall");
                        NinjaWing.animation.Play("Collect");
                        if (TheFeatherFly != null)
                        {
                            Destroy(TheFeatherFly);
                        }
                        if (TheFeatherEnd != null)
                        {
                            Destroy(TheFeatherEnd);
                        }
                        TheFeatherEnd = (GameObject)GameObject.Instantiate(ObjFeatherEnd);
                        TheFeatherEnd.transform.parent = myTrans;
                        TheFeatherEnd.transform.localPosition = new Vector3(-3, 0, 0);
                        Destroy(TheFeatherEnd, 2);

                    }
                }

                // Slow-down: flmoveFactor drops 30 per second to 2 and the move rate returns to
                // flPreMoveRate. The latch clears only when both are exact.
                if (isBaifaGodSkillAccEnd)
                {
                    if (flmoveFactor > 2)
                    {
                        flmoveFactor -= 30 * adjustDeltaTime;
                    }
                    else
                    {
                        flmoveFactor = 2;
                    }
                    if (PublicHolder.Instance.GlobalData.flmoveRate > flPreMoveRate)
                    {
                        PublicHolder.Instance.GlobalData.flmoveRate -= adjustDeltaTime * 30;
                    }
                    else
                    {
                        PublicHolder.Instance.GlobalData.flmoveRate = flPreMoveRate;
                    }
                    if (flmoveFactor == 2 && PublicHolder.Instance.GlobalData.flmoveRate == flPreMoveRate)
                    {
                        isBaifaGodSkillAccEnd = false;
                    }
                }
                // Falling stage: speed eases toward -15 and enemies are still killed on the way
                // down. Landing is half a unit below flUpYvalue; there the wing is detached and
                // hidden, 0.8 s of invulnerability starts and the particle line is destroyed.
                if (isEndBaifaGodSkill)
                {
                    speed = iTween.FloatUpdate(speed, -15f, 8f);
                    myTrans.Translate(new Vector3(0, speed * adjustDeltaTime * 10f, 0), Space.World);

                    if (ParLine != null)
                        if (ParLine.emissionRate > 0)
                        {
                            ParLine.emissionRate -= adjustDeltaTime * 50;
                        }
                    BaifaGodSkillKillEnemy();
                    if (myTrans.position.y < flUpYvalue - 0.5f)
                    {
                        {
                            NinjaWing.gameObject.SetActive(false);
                            NinjaWing.transform.parent = Camera.mainCamera.transform.parent;
                            NinjaUnattck(0.8f);
                            PlayRunAnim();
                            isDisableNinjaAction = false;
                            myTrans.position = new Vector3(myTrans.position.x, flUpYvalue, myTrans.position.z);
                            SmokeShow(p_smokedown, Quaternion.Euler(0, 0, 0), -40);
                            speed = 0f;
                            isEndBaifaGodSkill = false;
                            ClearScreen(false);
                            if (ParLine != null)
                            {
                                Destroy(ParLine.gameObject);
                            }
                        }

                    }
                }
                // The camera zooms back out to 120 at 30 units per second, which takes one second
                // from 90.
                if (isAfterBaifaGodSkill)
                {
                    if (Camera.mainCamera.orthographicSize < 120f)
                    {
                        Camera.mainCamera.orthographicSize += adjustDeltaTime * 30f;
                    }
                    else
                    {
                        Camera.mainCamera.orthographicSize = 120f;
                    }
                    if (Camera.mainCamera.orthographicSize == 120f)
                    {
                        isAfterBaifaGodSkill = false;
                    }
                }
                // isEnterBaifaGodSkill latches once the factor has risen above 2. This keeps the
                // exit check below from firing in the first frames, when the factor, camera and
                // height may still sit at their resting values.
                if (flmoveFactor > 2)
                {
                    isEnterBaifaGodSkill = true;
                }

                // The skill ends only when the speed factor, camera size, move rate and height are
                // all back at rest. It then resets its flags and grants one second of
                // invulnerability.
                if (isEnterBaifaGodSkill && flmoveFactor == 2 && Camera.mainCamera.orthographicSize == 120f)
                {
                    if (myTrans.position.y == flUpYvalue && PublicHolder.Instance.GlobalData.flmoveRate == flPreMoveRate)
                    {
                        isBaifaGodSkill = false;
                        isDisableNinjaAction = false;
                        ResetBaifaGodSkill();
                        NinjaUnattck(1f);
                    }
                }

            }
            if (isOpenRush)
            {
                AddSkillTime(DictionarySkillTime.OpenRush, adjustDeltaTime);
                // While rush input control is on, every active small and normal enemy behind the
                // ninja (smaller x) is turned into energy and destroyed. The lists are walked from
                // the end so the remaining indices stay valid if DestroySelf removes entries.
                if (isRushInputCtl)
                {
                    for (int i = PublicHolder.Instance.GlobalData.AllSmallEnemys.Count - 1; i >= 0; i--)
                    {
                        if (PublicHolder.Instance.GlobalData.AllSmallEnemys[i] != null && PublicHolder.Instance.GlobalData.AllSmallEnemys[i].activeSelf)
                        {
                            if (PublicHolder.Instance.GlobalData.AllSmallEnemys[i].transform.position.x < myTrans.position.x)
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
                            if (PublicHolder.Instance.GlobalData.AllEnemys[i].transform.position.x < myTrans.position.x)
                            {
                                EnemyTurnToEnergy(PublicHolder.Instance.GlobalData.AllEnemys[i].transform.position, 3, true, false);
                                PublicHolder.Instance.GlobalData.AllEnemys[i].SendMessage("DestroySelf");
                            }
                        }
                    }
                    // A friend ninja shown on screen and passed by the rider is dismissed.
                    // CustomerExp runs 0.08 s later, and a coin effect spawns 30 units toward the
                    // camera, parented to the camera.
                    if (TrFriendNinja.GetComponent<CSNinjaCustomer>().isShowOnScreen)
                    {
                        if (TrFriendNinja.position.x < myTrans.position.x && TrFriendNinja.gameObject.activeSelf)
                        {
                            Invoke("CustomerExp", 0.08f);
                            TrFriendNinja.gameObject.SendMessage("DismissOnScreen");
                            GameObject otherGold = (GameObject)GameObject.Instantiate(ObjFriendCoin, TrFriendNinja.transform.position + new Vector3(0, 0, -30), Quaternion.identity);
                            otherGold.transform.parent = Camera.mainCamera.transform;
                        }
                    }
                }

                // Prepare: the move rate climbs at 60 per second, twice the boost rate, to 5, and
                // flmoveFactor climbs at 30 per second to 8. Reaching 8 ends this stage.
                if (isRushPrepare)
                {
                    if (PublicHolder.Instance.GlobalData.flmoveRate < 5f)
                    {
                        PublicHolder.Instance.GlobalData.flmoveRate += 60 * adjustDeltaTime;
                    }
                    else
                    {
                        PublicHolder.Instance.GlobalData.flmoveRate = 5f;
                    }
                    if (flmoveFactor < 8f)
                    {
                        flmoveFactor += 30 * adjustDeltaTime;
                    }
                    else
                    {
                        isRushPrepare = false;
                        flmoveFactor = 8;
                    }

                    if (ParLine.emissionRate < 50)
                    {
                        ParLine.emissionRate += adjustDeltaTime * 50;
                    }
                }
                // Forward: the camera offset shrinks by ten times itself per second, an
                // exponential approach. At offset 100 and a 0.02 s frame it drops by 20 to 80;
                // below 20 the backward stage takes over.
                if (isRushForward)
                {
                    if (csCamera.offsetX > 20)
                    {
                        csCamera.offsetX -= csCamera.offsetX * 10 * adjustDeltaTime;
                    }
                    else
                    {
                        isRushForward = false;
                        isRushBackward = true;
                    }
                }
                // Backward: the offset returns to flXoffsetOnScreen at 100 per second, then the
                // main rushing stage begins.
                if (isRushBackward)
                {
                    if (csCamera.offsetX < flXoffsetOnScreen)
                    {
                        csCamera.offsetX += adjustDeltaTime * 100;
                    }
                    else
                    {
                        isRushBackward = false;
                        isRushing = true;
                        csCamera.offsetX = flXoffsetOnScreen;
                    }
                }
                // While preparing or rushing, the rider bobs on a sine wave around fRushNinjaPos.
                // The angle advances 2π per second, giving one up-and-down cycle of 5 units each
                // way every second.
                if (isRushPrepare || isRushing)
                {
                    fRushAngle += adjustDeltaTime * Mathf.PI * 2;
                    myTrans.position = new Vector3(myTrans.position.x, fRushNinjaPos + Mathf.Sin(fRushAngle) * 5, myTrans.position.z);
                }

                // The rush lasts until the total flDistance passes fDragonFlyDistance. From that
                // point enemies stop being cleared automatically.
                if (isRushing)
                {
                    if (flDistance > fDragonFlyDistance)
                    {

                        isRushing = false;
                        isRushEnding = true;
                        isRushInputCtl = false;
                    }
                }

                // Ending: particles fade, the factor goes to 2 and the move rate eases down. Only
                // when the move rate reaches flPreMoveRate does the dragon fly off and the
                // particle line get destroyed; isOpenRush itself is cleared in the scene-down
                // landing block.
                if (isRushEnding)
                {
                    if (ParLine.emissionRate > 0)
                    {
                        ParLine.emissionRate -= adjustDeltaTime * 50;
                    }
                    if (flmoveFactor > 2)
                    {
                        flmoveFactor -= 30 * adjustDeltaTime;
                    }
                    else
                    {
                        flmoveFactor = 2;
                    }
                    if (PublicHolder.Instance.GlobalData.flmoveRate > flPreMoveRate)
                    {
                        PublicHolder.Instance.GlobalData.flmoveRate -= 30 * adjustDeltaTime;
                    }
                    else
                    {
                        DragonAnim.animation["fly"].speed = 10;
                        DragonOut();
                        PublicHolder.Instance.GlobalData.flmoveRate = flPreMoveRate;
                        flmoveFactor = 2;
                        if (ParLine != null)
                        {
                            Destroy(ParLine.gameObject);
                        }

                        isRushEnding = false;
                    }
                }
            }

            // Chasing line: the camera first retreats to offset 180 at 400 per second, then creeps
            // back to flXoffsetOnScreen at 40 per second.
            if (isLineStateChasing)
            {
                if (isNinjaRetreat)
                {
                    if (csCamera.offsetX < 180)
                    {
                        csCamera.offsetX += 400f * adjustDeltaTime;
                    }
                    else
                    {
                        isNinjaRetreat = false;
                        isNinjaGoForward = true;
                    }
                }

                if (isNinjaGoForward)
                {
                    if (csCamera.offsetX > flXoffsetOnScreen)
                    {
                        csCamera.offsetX -= 40f * adjustDeltaTime;
                    }
                    else
                    {
                        csCamera.offsetX = flXoffsetOnScreen;
                        isNinjaGoForward = false;
                    }
                }

                // The chase point first runs up to the ninja's foot at a speed equal to its gap
                // from the ninja, never below 20 per second. For example, 100 units behind gives
                // 100 per second.
                if (!isLineReachNinjaFoot)
                {
                    if (TrLineChasePoint.position.x < TrLineNinjaFoot.position.x)
                    {
                        float spdTwn = myTrans.position.x - TrLineChasePoint.position.x;
                        if (spdTwn < 20)
                        {
                            spdTwn = 20;
                        }
                        TrLineChasePoint.position += new Vector3(spdTwn * adjustDeltaTime, 0, 0);
                    }
                    else
                    {
                        isLineReachNinjaFoot = true;
                        TrLineChasePoint.position = TrLineNinjaFoot.position;
                    }
                }
                else
                {
                    // After reaching the foot, the point recedes linearly toward TrLineNotSeen as
                    // flCurChaseTime counts down. It uses flCurChaseTime / fFixChaseTime as the
                    // fraction of the way from NotSeen to the foot, with fFixChaseTime raised to
                    // at least 4; 2 s left of 4 puts it halfway. At zero the chase and
                    // GlobalData.isLineChasing are cleared.
                    flCurChaseTime -= adjustDeltaTime;
                    if (flCurChaseTime > 0)
                    {
                        if (fFixChaseTime <= 4)
                        {
                            fFixChaseTime = 4;
                        }
                        TrLineChasePoint.position = new Vector3(TrLineNotSeen.position.x + (flCurChaseTime / fFixChaseTime) * (TrLineNinjaFoot.position.x - TrLineNotSeen.position.x), TrLineChasePoint.position.y, TrLineChasePoint.position.z);
                    }
                    else
                    {
                        TrLineChasePoint.position = TrLineNotSeen.position;
                        isLineStateChasing = false;
                        isLineReachNinjaFoot = false;
                        PublicHolder.Instance.GlobalData.isLineChasing = false;
                    }
                }
            }
            // After a fall, the chase point runs to TrLineOverPos at twice its remaining distance
            // per second, at least 100 per second. The continue button appears once the ninja is
            // below y -400.
            if (isLineFallOver)
            {
                if (TrLineChasePoint.position.x < TrLineOverPos.position.x)
                {
                    float flSpdtwn = (TrLineOverPos.position - TrLineChasePoint.position).magnitude;
                    if (flSpdtwn < 50)
                    {
                        flSpdtwn = 50;
                    }
                    TrLineChasePoint.position += new Vector3(flSpdtwn * adjustDeltaTime * 2f, 0, 0);
                }
                if (myTrans.position.y < -400)  //判断主角落了，开启游戏结束界面
                {
                    isLineFallOver = false;
                    ContinueBtnShow();
                }
            }
            // Returns the chase point to its hidden position at 150 per second and then snaps it
            // there.
            if (isLineToNotSeenPos)
            {
                if (TrLineChasePoint.position.x > TrLineNotSeen.position.x)
                {
                    TrLineChasePoint.position -= new Vector3(150 * adjustDeltaTime, 0, 0);
                }
                else
                {
                    isLineToNotSeenPos = false;
                    TrLineChasePoint.position = TrLineNotSeen.position;
                }
            }

            // Running dust is emitted only while the ninja is exactly on a line, upright on the
            // upper line and flipped on the lower one.
            if (myTrans.position.y == flUpYvalue)
            {
                SmokeShow(p_smokefoot, Quaternion.Euler(0, 180, 0), -47);
            }
            else if (myTrans.position.y == flDownYvalue)
            {
                SmokeShow(p_smokefoot, Quaternion.Euler(0, 0, 180), -62);
            }

            //忍者移动控制代码
            myTrans.position += new Vector3(50 * adjustDeltaTime * flmoveFactor, 0, 0);

            // Forward speed is 50 units per second times flmoveFactor: 100 at the resting factor 2
            // and 400 at the boost factor 8. Distance counts that speed minus a drag of 100 -
            // flmoveRate * flBaseMoveRate, scaled by 0.05. With a 0.02 s frame, factor 2 and a
            // product of 20, fDisAdd is 0.02 * (100 - 80) * 0.05 = 0.02, worth 0.8 base score.
            fDisAdd = adjustDeltaTime * (flmoveFactor * 50 - (100 - PublicHolder.Instance.GlobalData.flmoveRate * PublicHolder.Instance.GlobalData.flBaseMoveRate)) * 0.05f;
            flDistance += fDisAdd;
            AddScoreBase(fDisAdd * 40);
            // Every fifth frame outside the tutorial, the score label is refreshed (halved in
            // speed mode) and the score gained since the last refresh is split into bonus buckets
            // by percentage. For example, 50 points with Add_Level 10 adds 5 to Score_LevelAdd.
            // Score_Before then marks the new baseline so no gain is counted twice.
            if (Time.frameCount % 5 == 0 && PublicHolder.Instance.GlobalData.theGameMode != GameMode.Tutorial)
            {

                if (!PublicHolder.Instance.GlobalData.isSpeedMode)
                    STScore.Text = "" + (int)Score_Total;
                else
                    STScore.Text = "" + (int)(Score_Total * 0.5f);
                float Left_add = Score_Total - Score_Before;
                Score_LevelAdd += Left_add * Add_Level * 0.01f;
                Score_Character += Left_add * Add_Character * 0.01f;
                Score_Weapon += Left_add * Add_Weapon * 0.01f;
                Score_Other += Left_add * Add_Other * 0.01f;

                Score_Before = Score_Total;
            }
            
            // Touch mode (iOperationMode 0) is ignored while action is disabled, a UI button was
            // hit, the ninja is dying, or the tutorial has locked control.
            if (Input.touchCount > 0 && !isDisableNinjaAction && !PublicHolder.Instance.GlobalData.isBtnClick && !isDying && PublicHolder.Instance.GlobalData.iOperationMode == 0 && !isTutorialNotControl)
            {
                for (int i = 0; i < Input.touchCount; ++i)
                {
                    // Only the first touch that began this frame is handled, because that branch
                    // ends with break.
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        // 得到触摸点  

                        prePos = Input.GetTouch(i).position;
                        // A new tap while the monkey is flying drops it out of flight before the
                        // tap is handled as a jump or flip.
                        if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.monkey && jumpCount.Value >= 3)
                        {
                            HideCloud();
                            NinjaAnim.animation.Play("fall");
                            isFly = false;
                            isDown = true;
                        }
                        bool isz = false;
                        bool isr = false;

                        Ray ray = Camera.mainCamera.ScreenPointToRay(prePos);
                        RaycastHit hit;

                        // A tap counts only if a ray from it hits a collider on the screenArea
                        // layer tagged screenArea. The right half of the screen means up or jump;
                        // the left half means down or flip.
                        if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("screenArea")))
                        {
                            if (hit.collider.tag == "screenArea")
                            {
                                if (prePos.x > Screen.width / 2)
                                {
                                    // In the tutorial the expected side is iFingerTag 1 for right
                                    // and 2 for left. A tap on the wrong side returns from Update
                                    // entirely, so the rest of this frame's input and motion code
                                    // is skipped.
                                    if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Tutorial && !isFreeMove)
                                    {
                                        if (iFingerTag == 1)
                                        {
                                            ContinueTutorial();
                                        }
                                        else
                                        {
                                            return;
                                        }
                                    }
                                    ActiveRightBtn();
                                    isz = true;
                                }
                                else

                                {   //左边屏幕
                                    if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Tutorial && !isFreeMove)
                                    {
                                        if (iFingerTag == 2)
                                        {
                                            ContinueTutorial();
                                        }
                                        else
                                        {
                                            return;
                                        }
                                    }

                                    isr = true;
                                    ActiveLeftBtn();
                                }
                            }
                        }

                        // Up action. jumpCount counts presses since the last landing. On the upper
                        // line, presses 1 and 2 start the first jump (70 units up) and the
                        // spinning second jump (50 up). Press 3 gives XiaoShimei and Baifa a third
                        // jump and puts the monkey into cloud flight. Presses still count while
                        // boosting, but no jump starts. Below the upper line, a press flips the
                        // ninja back up instead.
                        if (isz)
                        {
                            jumpCount.Value++;
                            // The monkey's right button plays animation 0 on its first press and
                            // animation 2 from the second press on.
                            if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.monkey)
                            {
                                if (jumpCount.Value <= 1)
                                {
                                    ObjPressRight.GetComponent<PackedSprite>().DoAnim(0);
                                }
                                else
                                {
                                    ObjPressRight.GetComponent<PackedSprite>().DoAnim(2);
                                }
                            }
                            // preYValue records the take-off height; the jump rises until it is
                            // intYLimit above that height.
                            if (myTrans.position.y >= flUpYvalue)
                            {
                                if (!isOnBoosting)
                                {
                                    if (jumpCount.Value <= 2)
                                    {
                                        TotalJumpCount++;
                                        preYValue = myTrans.position.y;
                                        if (jumpCount.Value == 1)
                                        {
                                            // The first jump aims 70 units above take-off. The
                                            // second aims 50 above the point where it is pressed,
                                            // and its smoke is placed 5 below the ninja.
                                            intYLimit = 70;
                                            NinjaAnim.animation.Play("jump");
                                            CSAudioControl.singleAudio.PlayAu_1jump();
                                            SmokeShow(p_smokejump, Quaternion.Euler(0, 0, 0), -27);
                                        }
                                        else
                                        {
                                            intYLimit = 50;
                                            NinjaAnim.animation.Play("jump2");
                                            CSAudioControl.singleAudio.PlayAu_2jump();
                                            isRotate = true;
                                            SmokeShow(p_smokejump2, Quaternion.Euler(0, 180, 0), (myTrans.position.y - 5));
                                        }

                                        isJump = true;
                                        isDown = false;
                                    }
                                    if (jumpCount.Value == 3)
                                    {
                                        if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.XiaoShimei || PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.Baifa)
                                        {
                                            TotalJumpCount++;
                                            preYValue = myTrans.position.y;
                                            intYLimit = 50;
                                            NinjaAnim.animation.Play("jump2");
                                            CSAudioControl.singleAudio.PlayAu_2jump();
                                            isRotate = true;
                                            SmokeShow(p_smokejump2, Quaternion.Euler(0, 180, 0), (myTrans.position.y - 5));

                                            isJump = true;
                                            isDown = false;
                                        }
                                    }
                                    if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.monkey && jumpCount.Value == 3)
                                    {
                                        NinjaAnim.animation.Play("wukong");
                                        isRotate = false;
                                        isJump = false;
                                        isDown = false;
                                        ShowCloud();
                                        isFly = true;
                                    }



                                }
                            }
                            else
                            {
                                // From the lower line, an up press flips the ninja back to the
                                // upper line through is0Degree and counts toward TotalJumpCount.
                                TotalJumpCount++;
                                CSAudioControl.singleAudio.PlayAu_Rotate0();
                                NinjaAnim.animation.Play("jump2");
                                isSkyToOtherSide = false;
                                isRotate = true;
                                is0Degree = true;
                                is180Degree = false;
                            }
                        }
                        // Down action: from the upper line or below it, the ninja flips toward the
                        // lower line through is180Degree. From the air, outside boost, it dives to
                        // the lower line, and a flying monkey ends its flight with its press count
                        // reset.
                        if (isr)
                        {
                            if (myTrans.position.y <= flUpYvalue)
                            {
                                isJump = false;
                                isDown = false;
                                is180Degree = true;
                                TotalRollDownCount++;
                                is0Degree = false;
                                isRotate = true;
                                NinjaAnim.animation.Play("jump2");
                                CSAudioControl.singleAudio.PlayAu_Rotate180();
                            }
                            else
                            {
                                if (!isOnBoosting)
                                {
                                    isJump = false;
                                    isDown = false;
                                    is180Degree = false;
                                    is0Degree = false;
                                    isSkyToOtherSide = true;
                                    TotalRollDownCount++;
                                    isRotate = true;
                                    NinjaAnim.animation.Play("jump2");
                                    if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.monkey && jumpCount.Value >= 3)
                                    {
                                        HideCloud();
                                        jumpCount.Value = 0;
                                    }
                                    CSAudioControl.singleAudio.PlayAu_RotateSky();

                                }
                            }
                        }
                        break;
                    }
                    // On release, the button to clear is chosen from prePos, the position where
                    // the last handled touch began.
                    if (Input.GetTouch(i).phase == TouchPhase.Ended)
                    {
                        if (prePos.x > Screen.width / 2)
                        {
                            DeactiveRightBtn();
                        }
                        else
                        {
                            DeactiveLeftBtn();
                        }
                    }
                }
            }

            // Mouse mode (iOperationMode 1) uses swipes instead of screen halves.
            if (PublicHolder.Instance.GlobalData.iOperationMode == 1)
            {
                // A second press within 0.3 s of the first triggers CheckIfTiggerSkill; the first
                // press only arms isTouchForBlade. The window uses real time, so the delta cap
                // does not stretch it.
                if (Input.GetMouseButtonDown(0) && !isDisableNinjaAction && !PublicHolder.Instance.GlobalData.isBtnClick && !isDying && !isTutorialNotControl)
                {
                    prePos = Input.mousePosition;
                    {
                        if (!isTouchForBlade)
                        {
                            isTouchForBlade = true;
                            flTouchBladeTime = Time.realtimeSinceStartup;
                        }
                        else
                        {
                            CheckIfTiggerSkill();
                        }
                    }
                    if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.monkey && jumpCount.Value >= 3)
                    {
                        HideCloud();
                        NinjaAnim.animation.Play("fall");
                        isFly = false;
                        isDown = true;
                    }

                }
                // The double-press window closes 0.3 s after the first press.
                if (isTouchForBlade && (Time.realtimeSinceStartup - 0.3f >= flTouchBladeTime))
                {
                    isTouchForBlade = false;
                }
                // While the button is held, the drag from the press point decides the action. 10
                // pixels or more upward acts like a right tap; 10 or more downward acts like a
                // left tap. isScreenAction makes one drag fire only once until release, and
                // dragging is ignored during thunder.
                if (Input.GetMouseButton(0) && !isDisableNinjaAction && !isThundering && !PublicHolder.Instance.GlobalData.isBtnClick && !isDying && !isTutorialNotControl)
                {
                    upPos = Input.mousePosition;
                    movePos = upPos - prePos;

                    if (movePos.y >= 10 && !isScreenAction)
                    {

                        if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Tutorial && !isFreeMove)
                        {
                            if (iFingerTag == 1)
                            {
                                ContinueTutorial();
                            }
                            else
                            {
                                return;
                            }
                        }
                        // Same press counting and jump rules as the right tap in touch mode.
                        jumpCount.Value++;
                        if (myTrans.position.y >= flUpYvalue)
                        {
                            if (!isOnBoosting)
                            {
                                if (jumpCount.Value <= 2)
                                {
                                    TotalJumpCount++;
                                    preYValue = myTrans.position.y;
                                    if (jumpCount.Value == 1)
                                    {
                                        intYLimit = 70;
                                        NinjaAnim.animation.Play("jump");
                                        CSAudioControl.singleAudio.PlayAu_1jump();
                                        SmokeShow(p_smokejump, Quaternion.Euler(0, 0, 0), -27);
                                    }
                                    else
                                    {
                                        intYLimit = 50;
                                        NinjaAnim.animation.Play("jump2");
                                        CSAudioControl.singleAudio.PlayAu_2jump();
                                        isRotate = true;
                                        SmokeShow(p_smokejump2, Quaternion.Euler(0, 180, 0), (myTrans.position.y - 5));
                                    }

                                    isJump = true;
                                    isDown = false;
                                }
                                if (jumpCount.Value == 3)
                                {
                                    if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.XiaoShimei || PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.Baifa)
                                    {
                                        TotalJumpCount++;
                                        preYValue = myTrans.position.y;
                                        intYLimit = 50;
                                        NinjaAnim.animation.Play("jump2");
                                        CSAudioControl.singleAudio.PlayAu_2jump();
                                        isRotate = true;
                                        SmokeShow(p_smokejump2, Quaternion.Euler(0, 180, 0), (myTrans.position.y - 5));

                                        isJump = true;
                                        isDown = false;
                                    }
                                }
                                if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.monkey && jumpCount.Value == 3)
                                {
                                    NinjaAnim.animation.Play("wukong");
                                    isRotate = false;
                                    isJump = false;
                                    isDown = false;
                                    ShowCloud();
                                    isFly = true;
                                }



                            }
                        }
                        else
                        {
                            TotalJumpCount++;
                            CSAudioControl.singleAudio.PlayAu_Rotate0();
                            NinjaAnim.animation.Play("jump2");
                            isSkyToOtherSide = false;
                            isRotate = true;
                            is0Degree = true;
                            is180Degree = false;
                        }


                        isScreenAction = true;

                    }
                    else if (movePos.y <= -10 && !isScreenAction)
                    {
                        if (PublicHolder.Instance.GlobalData.theGameMode == GameMode.Tutorial && !isFreeMove)
                        {
                            if (iFingerTag == 2)
                            {
                                ContinueTutorial();
                            }
                            else
                            {
                                return;
                            }
                        }

                        // Same down rules as the left tap in touch mode.
                        if (myTrans.position.y <= flUpYvalue)
                        {
                            isJump = false;
                            isDown = false;
                            is180Degree = true;
                            TotalRollDownCount++;
                            is0Degree = false;
                            isRotate = true;
                            NinjaAnim.animation.Play("jump2");
                            CSAudioControl.singleAudio.PlayAu_Rotate180();
                        }
                        else
                        {
                            if (!isOnBoosting)
                            {
                                isJump = false;
                                isDown = false;
                                is180Degree = false;
                                is0Degree = false;
                                isSkyToOtherSide = true;
                                TotalRollDownCount++;
                                isRotate = true;
                                NinjaAnim.animation.Play("jump2");
                                if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.monkey && jumpCount.Value >= 3)
                                {
                                    HideCloud();
                                    jumpCount.Value = 0;
                                }
                                CSAudioControl.singleAudio.PlayAu_RotateSky();
                            }
                        }
                        isScreenAction = true;

                    }
                }

                // Release clears the drag latch and the double-press state only if a drag fired,
                // so a plain press keeps the double-press window open.
                if (Input.GetMouseButtonUp(0) && !isDisableNinjaAction && !isThundering && !PublicHolder.Instance.GlobalData.isBtnClick && !isDying)
                {
                    if (!isScreenAction)
                    {
                        upPos = Input.mousePosition;
                        movePos = upPos - prePos;
                    }
                    else
                    {
                        isTouchForBlade = false;
                        isScreenAction = false;
                    }

                }
            }

            // Dragon pick-up mid-game: the ninja sinks with speed easing toward -30, at a fifth of
            // the normal fall multiplier.
            if (isDragonNinjaDown)
            {
                speed = iTween.FloatUpdate(speed, -30f, 8f);
                myTrans.Translate(new Vector3(0, speed * adjustDeltaTime * 2f, 0), Space.World);
            }
            // The dragon flies to v3DragonPos at 1500 per second while the ninja stays upright in
            // the fall animation.
            if (isDragonToNinja)
            {
                if ((TrDragon.localPosition - v3DragonPos).magnitude > 50)
                {
                    myTrans.localEulerAngles = Vector3.zero;
                    NinjaAnim.animation.Play("fall");   //这里有一个摔倒的过程；下面摔倒动画播一半的时候，播drive动画会感觉不自然。
                    TrDragon.localPosition += (v3DragonPos - TrDragon.localPosition).normalized * 1500 * adjustDeltaTime;
                }
                else
                {
                    // On arrival, flDragonNinjaPos = 70 - y is the rise rate that reaches y 70 in
                    // about one second; from y -30 it is 100 per second. Enemy spawning is ended
                    // and the screen cleared. The explosion effect is loaded once from Resources
                    // and cached in thuExplosure, and the background starts moving down.
                    myTrans.localEulerAngles = Vector3.zero;
                    NinjaAnim.animation.Play("drive");
                    flDragonNinjaPos = 70 - myTrans.position.y;
                    isDragonNinjaDown = false;
                    isDragonNinjaToPos1 = true;
                    TrDragon.localPosition = v3DragonPos;
                    isDragonToNinja = false;
                    csEnemy.EndInitEnemy();
                    ClearScreen(false);
                    PhenixFireTrigger();
                    Invoke("ClearScreenWhenFlyToSky", 1f);
                    if (thuExplosure == null)
                    {
                        thuExplosure = Resources.Load("10ThuExpPar", typeof(GameObject)) as GameObject;
                    }
                    Instantiate(thuExplosure, myTrans.position, Quaternion.identity);
                    PlayCloudMoveAnim();
                    isDragonBGMoveDown = true;
                }
            }
            // The lines container moves down 150 per second to y -150, dragging the chase point's
            // y with it.
            if (isDragonBGMoveDown)
            {
                if (TrLinesContainer.position.y > -150)
                {
                    TrLinesContainer.position += new Vector3(0, adjustDeltaTime * -150, 0);
                    TrLineChasePoint.position = new Vector3(TrLineChasePoint.position.x, TrLinesContainer.position.y, TrLineChasePoint.position.z);
                }
                else
                {
                    isDragonBGMoveDown = false;
                }
            }
            // The camera offset sweeps to -60 at 200 per second while the rider rises to y 70. The
            // second stage then returns the offset at 100 per second and lowers the rider to y 30
            // at 20 per second.
            if (isDragonNinjaToPos1)
            {
                if (csCamera.offsetX > -60)
                {
                    csCamera.offsetX -= adjustDeltaTime * 200;
                }
                else
                {
                    isDragonNinjaToPos1 = false;
                    isDragonNinjaToPos2 = true;
                }
                if (myTrans.position.y < 70)
                {
                    myTrans.position += new Vector3(0, adjustDeltaTime * flDragonNinjaPos, 0);
                }
            }
            if (isDragonNinjaToPos2)
            {
                if (csCamera.offsetX < flXoffsetOnScreen)
                {
                    csCamera.offsetX += adjustDeltaTime * 100;
                }
                else
                {
                    isDragonNinjaToPos2 = false;
                    csCamera.offsetX = flXoffsetOnScreen;
                }
                if (myTrans.position.y > 30)
                {
                    myTrans.position -= new Vector3(0, adjustDeltaTime * 20, 0);
                }
            }
            // Entering a new scene on the dragon: the rider descends to y 80 and the camera offset
            // to 120, and the dragon leaves 1.5 s later.
            if (isShowOnNewScene)
            {
                if (myTrans.position.y > 80)
                {
                    myTrans.position -= new Vector3(0, 80 * adjustDeltaTime, 0);
                }
                if (csCamera.offsetX > 120)
                {
                    csCamera.offsetX -= 200 * adjustDeltaTime;
                }
                else
                {
                    isShowOnNewScene = false;
                    Invoke("DragonOut", 1.5f);
                }

            }

            // Scene-change jump: the ninja rises with speed easing toward 35 up to y 100, then
            // falls with the jump count cleared.
            if (isSceneJump)
            {
                if (myTrans.position.y < 100)
                {
                    speed = iTween.FloatUpdate(speed, 35f, 20f);
                    myTrans.Translate(new Vector3(0, speed * adjustDeltaTime * 10f, 0), Space.World);
                }
                else
                {
                    isSceneJump = false;
                    isSceneDown = true;
                    jumpCount.Value = 0;
                    NinjaAnim.animation.Play("fall");
                }
            }
            if (isSceneDown)
            {
                speed = iTween.FloatUpdate(speed, -30f, 8f);
                myTrans.Translate(new Vector3(0, speed * adjustDeltaTime * 10f, 0), Space.World);
                if (myTrans.position.y < flUpYvalue - 0.5f)
                {

                    // On landing, new-scene setup starts only without the rush, and only when
                    // intSceneChoice is 2 or more or the mode is Battle. With the rush, landing
                    // ends it and removes the dragon bonus from Add_Other. Landing grants 1.8 s of
                    // invulnerability.
                    if (!isOpenRush)
                    {
                        if (intSceneChoice >= 2 || PublicHolder.Instance.GlobalData.theGameMode == GameMode.Battle)
                        {
                            StartIniting();
                        }
                    }
                    if (isOpenRush)
                    {
                        ClearScreen(false);
                        isOpenRush = false;
                        Add_Other -= fDragonScoreAdd;
                    }
                    NinjaUnattck(1.8f);

                    PlayRunAnim();
                    isDisableNinjaAction = false;
                    jumpCount.Value = 0;
                    myTrans.position = new Vector3(myTrans.position.x, flUpYvalue, myTrans.position.z);
                    SmokeShow(p_smokedown, Quaternion.Euler(0, 0, 0), -40);
                    isSceneDown = false;
                    isScenePlace = true;
                    speed = 0;
                }
            }
            // The camera offset returns at 80 per second. Once placed, control and background
            // changing are released, the chase line is sent away and prePosX records the x. Baifa
            // in scene choice 1 gets its level-based skill use again, as at the start of the run.
            if (isScenePlace)
            {
                if (csCamera.offsetX < flXoffsetOnScreen)
                {
                    csCamera.offsetX += 80f * adjustDeltaTime;
                }
                else
                {
                    isScenePlace = false;
                    csCamera.offsetX = flXoffsetOnScreen;
                    isDisableNinjaAction = false;
                    isChangingBG = false;
                    isLineToNotSeenPos = true;
                    prePosX = myTrans.position.x;
                    if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.Baifa && intSceneChoice == 1)
                    {
                        if (PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex) == NinjaSkillType.SecondSkill)
                        {
                            AddGetAmount(DictionarySkillTime.Boost);
                            AddSkillAmount(DictionarySkillTime.Boost);
                            CheckBoostLevel(false);
                        }
                        else if (PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex) >= NinjaSkillType.ThirdSkill)
                        {
                            AddGetAmount(DictionarySkillTime.Boost);
                            AddSkillAmount(DictionarySkillTime.Boost);
                            ResetBaifaGodSkill();
                            initBaifaGodSkill(BaifaGodSkillTime);
                        }
                    }
                }
            }

            // The dragon leaves up and to the right until local y 200. It is then reparented under
            // the camera's parent, parked at (0, -300, 0) and deactivated.
            if (isDragonOut)
            {
                if (TrDragon.transform.localPosition.y < 200)
                {
                    TrDragon.localPosition += new Vector3(300 * adjustDeltaTime, 200 * adjustDeltaTime, 0);
                }
                else
                {
                    isDragonOut = false;
                    TrDragon.parent = Camera.mainCamera.transform.parent;
                    TrDragon.localPosition = new Vector3(0, -300, 0);
                    TrDragon.gameObject.SetActive(false);
                }
            }

            // While spinning, the ninja turns 3600 degrees per second, ten turns a second, and the
            // collider height shrinks from 60 to 5.
            if (isRotate)
            {
                TrailRender.localPosition = new Vector3(20, 0, 2);
                myTrans.Rotate(Vector3.back * 3600 * adjustDeltaTime, Space.World);
                NinjaColider.height = 5;
            }
            else
            {
                NinjaColider.height = 60;
            }

            //忍者跳跃控制代码
            if (isJump)
            {
                // Jump rise: speed eases toward 35. The first jump moves at 12 times speed, capped
                // at y 47; the second at 6 times, capped at y 108; further jumps at 6 times,
                // capped at y 172. Once y reaches preYValue + intYLimit, the ninja stops spinning
                // and starts falling.
                if (myTrans.position.y < preYValue + intYLimit)
                {
                    speed = iTween.FloatUpdate(speed, 35f, 20f);
                    if (jumpCount.Value == 1)
                    {
                        myTrans.Translate(new Vector3(0, speed * adjustDeltaTime * 12f, 0), Space.World);
                        if (myTrans.position.y > 47)
                            myTrans.position = new Vector3(myTrans.position.x, 47, myTrans.position.z);
                    }
                    else if (jumpCount.Value == 2)
                    {
                        myTrans.Translate(new Vector3(0, speed * adjustDeltaTime * 6f, 0), Space.World);
                        if (myTrans.position.y > 108)
                            myTrans.position = new Vector3(myTrans.position.x, 108, myTrans.position.z);
                    }
                    else
                    {
                        myTrans.Translate(new Vector3(0, speed * adjustDeltaTime * 6f, 0), Space.World);
                        if (myTrans.position.y > 172)
                            myTrans.position = new Vector3(myTrans.position.x, 172, myTrans.position.z);
                    }
                }
                else
                {
                    isJump = false;
                    isDown = true;
                    isRotate = false;
                    TrailRender.localPosition = new Vector3(0, 0, 2);
                    ChangeHeadZDeath(true);
                    myTrans.localEulerAngles = new Vector3(0, 0, 0);
                    NinjaAnim.animation.Play("fall");
                }
            }
            // Falling: speed eases toward -30, and landing happens half a unit below flUpYvalue.
            // There y is snapped, the jump count reset, and control returned if this fall followed
            // a revival (isNinjaShowAfterDie).
            if (isDown)
            {
                isRotate = false;
                TrailRender.localPosition = new Vector3(0, 0, 2);
                myTrans.localEulerAngles = new Vector3(0, 0, 0);
                speed = iTween.FloatUpdate(speed, -30f, 8f);
                myTrans.Translate(new Vector3(0, speed * adjustDeltaTime * 10f, 0), Space.World);
                if (myTrans.position.y < flUpYvalue - 0.5f)
                {
                    CSAudioControl.singleAudio.PlayAu_land();
                    jumpCount.Value = 0;
                    ChangeHeadZDeath(true);
                    PlayRunAnim();
                    myTrans.position = new Vector3(myTrans.position.x, flUpYvalue, myTrans.position.z);
                    SmokeShow(p_smokedown, Quaternion.Euler(0, 0, 0), -40);
                    isDown = false;
                    speed = 0;
                    if (isNinjaShowAfterDie)
                    {
                        isDisableNinjaAction = false;
                        isNinjaShowAfterDie = false;
                    }
                }
            }
            // Monkey cloud flight uses the same easing as a fall but at 0.7 times, so it sinks
            // slowly; landing hides the cloud.
            if (isFly)
            {
                isRotate = false;
                TrailRender.localPosition = new Vector3(0, 0, 2);
                ChangeHeadZDeath(true);
                myTrans.localEulerAngles = new Vector3(0, 0, 0);
                speed = iTween.FloatUpdate(speed, -30f, 8f);
                myTrans.Translate(new Vector3(0, speed * adjustDeltaTime * 0.7f, 0), Space.World);
                if (myTrans.position.y < flUpYvalue - 0.5f)
                {
                    CSAudioControl.singleAudio.PlayAu_land();
                    jumpCount.Value = 0;
                    PlayRunAnim();
                    myTrans.position = new Vector3(myTrans.position.x, flUpYvalue, myTrans.position.z);
                    SmokeShow(p_smokedown, Quaternion.Euler(0, 0, 0), -40);
                    HideCloud();
                    isFly = false;
                    speed = 0;
                }
            }
            // Climbing onto the lower line from beneath: the ninja is turned 180 degrees about x
            // and moves with speed easing toward 35 until just above flDownYvalue.
            if (isToLineDown)
            {
                speed = iTween.FloatUpdate(speed, 35f, 20f);
                myTrans.localEulerAngles = new Vector3(180, 0, 0);
                myTrans.Translate(new Vector3(0, speed * adjustDeltaTime * 10f, 0), Space.World);
                if (myTrans.position.y > flDownYvalue + 0.5f)
                {
                    CSAudioControl.singleAudio.PlayAu_land();
                    PlayRunAnim();
                    myTrans.position = new Vector3(myTrans.position.x, flDownYvalue, myTrans.position.z);
                    SmokeShow(p_smokedown, Quaternion.Euler(180, 0, 0), -70);
                    isToLineDown = false;
                    speed = 0;
                }
            }
            // is180Degree and isSkyToOtherSide end on flDownYvalue through NinjaRunTo180;
            // is0Degree and isSkyToNormal end on flUpYvalue through NinjaRunTo0. The sky variants
            // move at 20 times speed, against 8 for line-to-line flips, and each clears the jump
            // count and speed on arrival.
            if (is180Degree)
            {
                speed = iTween.FloatUpdate(speed, -32f, 12f);
                myTrans.Translate(new Vector3(0, speed * adjustDeltaTime * 8f, 0), Space.World);
                if (myTrans.position.y < flDownYvalue)
                {
                    jumpCount.Value = 0;
                    is180Degree = false;
                    myTrans.position = new Vector3(myTrans.position.x, flDownYvalue, myTrans.position.z);
                    NinjaRunTo180();
                    speed = 0;
                }
            }
            if (is0Degree)
            {
                speed = iTween.FloatUpdate(speed, 30f, 12f);
                myTrans.Translate(new Vector3(0, speed * adjustDeltaTime * 8f, 0), Space.World);
                if (myTrans.position.y > flUpYvalue)
                {
                    jumpCount.Value = 0;
                    is0Degree = false;
                    myTrans.position = new Vector3(myTrans.position.x, flUpYvalue, myTrans.position.z);
                    NinjaRunTo0();
                    speed = 0;
                }
            }
            if (isSkyToOtherSide)
            {
                speed = iTween.FloatUpdate(speed, -30f, 12f);
                myTrans.Translate(new Vector3(0, speed * adjustDeltaTime * 20f, 0), Space.World);
                if (myTrans.position.y < flDownYvalue)
                {
                    jumpCount.Value = 0;
                    isSkyToOtherSide = false;
                    myTrans.position = new Vector3(myTrans.position.x, flDownYvalue, myTrans.position.z);
                    NinjaRunTo180();
                    speed = 0;
                }
            }
            if (isSkyToNormal)
            {
                speed = iTween.FloatUpdate(speed, -30f, 12f);
                myTrans.Translate(new Vector3(0, speed * adjustDeltaTime * 20f, 0), Space.World);
                if (myTrans.position.y < flUpYvalue)
                {
                    jumpCount.Value = 0;
                    isSkyToNormal = false;
                    myTrans.position = new Vector3(myTrans.position.x, flUpYvalue, myTrans.position.z);
                    NinjaRunTo0();
                    speed = 0;
                }
            }
        }
    }
}
