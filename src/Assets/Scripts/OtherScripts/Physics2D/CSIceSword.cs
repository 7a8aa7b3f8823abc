/*
 * Builds a rotating ring of ice units and fires ice bullets at a fixed interval for a limited
 * time. InitIceBlae picks the unit count (3–6) from the weapon or from the duration and derives
 * the firing gap from that count. It then spaces the units evenly under TrIceHolder, scales the
 * holder up and starts the attack. Update counts down the gap and the remaining time; when time
 * runs out, the holder shrinks to zero and IceDestroy calls the ninja's ZhenYuanExp and removes
 * the object. Skill time is added every frame, attacking or not.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
public class CSIceSword : MonoBehaviour {
    public int iIceNum;
    float fTriggerTime;
    float fExistTime;
    public int zRotateSpeed;

    public Transform TrIceHolder;
    public GameObject ObjIceUnit;
    public GameObject ObjIceShooter;

    List<GameObject> AllIceUnits;

    public Transform TrOriginalPos;

#region particularData
    /// <summary>
    /// Stores remaining time plus myfloatSecretor; HaveIceTime subtracts it again, so only the
    /// property should be used.
    /// </summary>
    private float mHaveIceTime;

    public float HaveIceTime {
        get {
            return mHaveIceTime - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        set {
            mHaveIceTime = value + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }

    private bool isIceAttack;

    private float mFixedTimeGap;

    public float FixedTimeGap {
        get {
            return mFixedTimeGap - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        set {
            mFixedTimeGap = value + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }

    private float mCurrentTimeGap;

    float CurrentTimeGap {
        get {
            return mCurrentTimeGap - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        set {
            mCurrentTimeGap = value + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }
#endregion

    bool isWeaponTrigger;
    public AudioSource Au_IceTrigger;
    /// <summary>
    /// On a weapon trigger, FiveYuanJian forces 3 units and 10 s and other swords use the weapon
    /// count. Otherwise the count comes from duration, e.g. 15 s gives 4, 19.9 s gives 5 and 20 s
    /// gives 6. isFiveYuanJian overrides both, and the result is clamped to 3–6.
    /// </summary>
    public void InitIceBlae(bool isWeaponTriggerFromNinja, float _time, bool isFiveYuanJian = false) {
        isWeaponTrigger = isWeaponTriggerFromNinja;
        if (isWeaponTrigger) {
            if (PublicHolder.Instance.GlobalData.ninjaInUse.SwordName == SwordName.FiveYuanJian) {
                iIceNum = 3;
                _time = 10f;
            } else {
                iIceNum = (int)PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.count;
            }
        } else {
            if (_time < 12f) {
                iIceNum = 3;
            } else if (_time < 17f) {
                iIceNum = 4;
            } else if (_time < 20f) {
                iIceNum = 5;
            } else {
                iIceNum = 6;
            }
        }

        HaveIceTime = _time;
        if (isFiveYuanJian) {
            iIceNum = 3;
            HaveIceTime = 10f;
        }

        iIceNum = Mathf.Clamp(iIceNum, 3, 6);

        // More units fire faster: 3 gives a 0.25 s gap, 4 gives 0.2 s, 5 gives 0.15 s and 6 gives
        // 0.1 s.
        switch(iIceNum) {
            case 4:
            FixedTimeGap = 0.2f;
            break;

            case 5:
            FixedTimeGap = 0.15f;
            break;

            case 6:
            FixedTimeGap = 0.1f;
            break;

            default:
            FixedTimeGap = 0.25f;
            break;
        }

        AllIceUnits = new List<GameObject>();
        for(int i = 0 ; i < iIceNum ; i++) {
            GameObject iceUnit = (GameObject)Instantiate(ObjIceUnit);
            iceUnit.transform.parent = TrIceHolder;
            iceUnit.transform.localPosition = Vector3.zero;
            iceUnit.transform.localScale = Vector3.one;
            // Integer division still spaces the units evenly for 3–6, e.g. 5 units sit at 0°, 72°,
            // 144°, 216° and 288°.
            iceUnit.transform.localEulerAngles = new Vector3(0, 0, 360 / iIceNum * i);

            // CSIceUnit aims only while both of these transforms are non-null, so they are set
            // right after spawning.
            iceUnit.transform.GetComponent<CSIceUnit>().TrOriginalPos = TrOriginalPos;
            iceUnit.transform.GetComponent<CSIceUnit>().TrIceHolder = TrIceHolder;
            AllIceUnits.Add(iceUnit);
        }

        // Scales the holder to full size over 0.5 s, ignoring time scale; Update later shrinks it
        // back to zero.
        iTween.ScaleTo(TrIceHolder.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "ignoretimescale", true));

        IceAttack();

        Invoke("PlayIceTriggerSound", 0.1f);
    }

    void PlayIceTriggerSound() {
        if (PublicHolder.Instance.GlobalData.isSoundEffect) {
            PublicHolder.Instance.GlobalData.Logger(" play ice trigger sound ", false);
            GameObject.Instantiate(Au_IceTrigger);
        }
    }

    void IceAttack() {
        CurrentTimeGap = FixedTimeGap;
        isIceAttack = true;
    }

    void Update() {
        if (isWeaponTrigger) {
            CSNinja.singleNinja.AddSkillTime(DictionarySkillTime.BingJian, CSNinja.adjustDeltaTime);
        } else {
            CSNinja.singleNinja.AddSkillTime(DictionarySkillTime.Water, CSNinja.adjustDeltaTime);
        }
        // Rotation uses Time.deltaTime, while all timers here use CSNinja.adjustDeltaTime.
        TrIceHolder.localEulerAngles += new Vector3(0, 0, zRotateSpeed * Time.deltaTime);
        if (isIceAttack) {
            CurrentTimeGap -= CSNinja.adjustDeltaTime;
            // At most one bullet fires per frame, e.g. a 0.1 s gap with a 0.25 s frame still fires
            // once.
            if (CurrentTimeGap < 0) {
                IceShooter();
                CurrentTimeGap = FixedTimeGap;
            }
            HaveIceTime -= CSNinja.adjustDeltaTime;
            // isIceAttack is cleared so the shrink tween starts only once; IceDestroy runs when
            // that tween completes.
            if (HaveIceTime <= 0) {
                isIceAttack = false;
                iTween.ScaleTo(TrIceHolder.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.3f, "ignoretimescale", true, "oncomplete", "IceDestroy", "oncompletetarget", gameObject));
            }
        }
    }

    void IceShooter() {
        GameObject Bullet = (GameObject)Instantiate(ObjIceShooter);
        // The integer Range excludes its maximum, so the y offset is -35 to 34.
        Bullet.transform.position = transform.position + new Vector3(0, UnityEngine.Random.Range(-35, 35), 0);
        Bullet.transform.localEulerAngles = Vector3.zero;
    }

    void IceDestroy() {
        CSNinja.singleNinja.ZhenYuanExp();
        Destroy(gameObject);
    }
}
