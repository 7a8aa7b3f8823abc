/*
 * Runs a thunder dash skill: each frame while CSNinja.singleNinja.isThundering is set, it adds
 * skill time and, on a countdown, moves the ninja to a point relative to the camera and spawns a
 * line object spanning the jump. A first stage visits every entry of ThunderFirstStage 0.2 s
 * apart, then a second stage visits min(hit count, table length) entries 0.5 s apart. When both
 * stages are done, a finishing block runs once: it clears isThundering, grants auto-coin time,
 * zeroes the particles and schedules ThunderExp, and the object destroys itself 0.6 s later.
 * InitThuShield must supply the skill type and hit count before the dash starts.
 */
using System.Linq;

using UnityEngine;

public class CSI_thuShield : MonoBehaviour {
    public ParticleSystem parThuShield;
    public ParticleSystem parThuTrail;
    public GameObject ParExp;
    GameObject theExp;

    public GameObject parShieldCollect;
    GameObject theCollect;

    /// <summary>
    /// Set once the emission ramp reaches 10; after that Update leaves the emission rates alone
    /// until DestroyThunder zeroes them.
    /// </summary>
    bool isShieldCollect;

    /// <summary>
    /// Holds the hit count XORed with the global myintSecretor, so it must be read and written only
    /// through iThunderNum.
    /// </summary>
    private int mThunderNum;
    /// <summary>
    /// Holds elapsed thunder time minus myfloatSecretor; ThunderTime adds the key back on read.
    /// </summary>
    private float mThunderTime;
    private DictionarySkillTime SkillType;

    /// <summary>
    /// Offsets added to the main camera position to get each jump target; only x and y are used,
    /// and the ninja keeps its own z.
    /// </summary>
    Vector3[] ThunderFirstStage;
    Vector3[] ThunderSecondStage;

    /// <summary>
    /// Index of the next target in each table; the first stage runs until iFirstStage reaches
    /// ThunderFirstStage.Length (8).
    /// </summary>
    int iFirstStage;
    int iSecondStage;

    private int iThunderNum {
        get {
            // XORing with the same key on write and on read restores the value, e.g. 5 is stored
            // as 5^k and read back as 5.
            return mThunderNum ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
        set {
            mThunderNum = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
        }
    }

    public float ThunderTime {
        get {
            return mThunderTime + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        set {
            mThunderTime = value - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }

    /// <summary>
    /// Seconds left until the next jump; after each hit it is reset to FirstStageTimeGap or
    /// SecondStageTimeGap.
    /// </summary>
    float ThunderDown;
    private float FirstStageTimeGap = 0.2f;
    private float SecondStageTimeGap = 0.5f;

    public GameObject thuLine;
    // Use this for initialization
    void Start() {
        iFirstStage = 0;
        iSecondStage = 0;

        ThunderDown = FirstStageTimeGap;

        // Assigned through the setter so the stored field carries the key offset; a raw zero in
        // mThunderTime would not read back as zero.
        ThunderTime = 0;

        ThunderFirstStage = new Vector3[] {new Vector3(256, 125, 0),
                                           new Vector3(-140, -234, 0),
                                           new Vector3(-100, -160, 0),
                                           new Vector3(460, -140, 0),
                                           new Vector3(-126, 205, 0),
                                           new Vector3(320, -214, 0),
                                           new Vector3(-161, -111, 0),
                                           new Vector3(200, 115, 0)
                                        };
        ThunderSecondStage = new Vector3[] { new Vector3(183, -160, 0),
                                             new Vector3(188, 100, 0),
                                             new Vector3(180, -123, 0),
                                             new Vector3(205, 55, 0),
                                             new Vector3(180, -123, 0),
                                             new Vector3(205, 55, 0),
                                             new Vector3(180, -123, 0)
                                        };

        isShieldCollect = false;
        // The collect effect is parented to the shield so it follows it, and DisableThuCollect
        // cuts its emission to zero after 0.5 s.
        theCollect = Instantiate(parShieldCollect, transform.position, Quaternion.identity) as GameObject;
        theCollect.transform.parent = transform;
        Invoke("DisableThuCollect", 0.5f);

        // Guards the finishing block so it runs at most once per shield.
        isEnterThunderStage2 = false;
    }

    /// <summary>
    /// _num caps the second-stage hits, e.g. 3 gives 8 first-stage jumps plus 3 more; values above
    /// 7 are limited by the table's 7 entries.
    /// </summary>
    public void InitThuShield(DictionarySkillTime _skillType, int _num) {
        SkillType = _skillType;
        iThunderNum = _num;
    }

    // Update is called once per frame
    void Update() {
        if (!isShieldCollect) {
            // Emission rises 20 per adjusted second, so from 0 it reaches 10 in about 0.5 s; then
            // both systems are set to exactly 10.
            if (parThuShield.emissionRate < 10) {
                parThuShield.emissionRate += CSNinja.adjustDeltaTime * 20;
            } else {
                parThuShield.emissionRate = 10;
                parThuTrail.emissionRate = 10;
                isShieldCollect = true;
            }
        }
        if (CSNinja.singleNinja.isThundering) {
            CSNinja.singleNinja.AddSkillTime(SkillType, CSNinja.adjustDeltaTime);
            ThunderTime += CSNinja.adjustDeltaTime;
            if (iFirstStage < ThunderFirstStage.Length) {
                ThunderDown -= CSNinja.adjustDeltaTime;

                // A jump fires only after ThunderDown drops below zero, so one frame triggers at
                // most one jump however large its delta is.
                if (ThunderDown < 0) {
                    Vector3 vOriginal = CSNinja.singleNinja.transform.position;
                    // The target is relative to the camera, so the jump lands on the same screen
                    // spot wherever the camera is.
                    Vector3 pos = Camera.main.transform.position + ThunderFirstStage[iFirstStage];
                    CSNinja.singleNinja.transform.position = new Vector3(pos.x, pos.y, vOriginal.z);

                    // The line sits at the midpoint, rotated by atan2 of the jump vector; e.g. a
                    // jump from (0,0) to (100,100) puts it at (50,50) at 45°. Its box collider is
                    // the jump length plus 160 long, so it reaches past both ends.
                    GameObject o = Instantiate(thuLine, (CSNinja.singleNinja.transform.position + vOriginal) / 2, Quaternion.identity) as GameObject;
                    o.transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(CSNinja.singleNinja.transform.position.y - vOriginal.y, CSNinja.singleNinja.transform.position.x - vOriginal.x) * Mathf.Rad2Deg);

                    o.GetComponent<BoxCollider>().size = new Vector3((CSNinja.singleNinja.transform.position - vOriginal).magnitude + 160, 50, 10);
                    o.GetComponent<LineRenderer>().SetPosition(0, vOriginal);
                    o.GetComponent<LineRenderer>().SetPosition(1, CSNinja.singleNinja.transform.position);

                    CSAudioControl.singleAudio.PlayAu_ThuHit();
                    // Landing above y -55 only sets isDown; a lower landing also flips the ninja
                    // 180° about x and sets isToLineDown.
                    if (CSNinja.singleNinja.transform.position.y > -55) {
                        CSNinja.singleNinja.NinjaAnim.animation.Play("fall");
                        CSNinja.singleNinja.isDown = true;
                    } else {
                        CSNinja.singleNinja.NinjaAnim.animation.Play("fall");
                        CSNinja.singleNinja.transform.localEulerAngles = new Vector3(180, 0, 0);
                        CSNinja.singleNinja.isToLineDown = true;
                    }

                    iFirstStage ++;
                    // After the last first-stage point, the countdown switches to the longer
                    // second-stage gap and the second table starts from index 0.
                    if (iFirstStage < ThunderFirstStage.Length) {
                        ThunderDown = FirstStageTimeGap;
                    } else {
                        ThunderDown = SecondStageTimeGap;
                        iSecondStage = 0;
                    }
                }
            } else if (iSecondStage < Mathf.Min(iThunderNum, ThunderSecondStage.Length)) {
                ThunderDown -= CSNinja.adjustDeltaTime;
                if (ThunderDown < 0) {
                    Vector3 vOriginal = CSNinja.singleNinja.transform.position;
                    Vector3 pos = Camera.main.transform.position + ThunderSecondStage[iSecondStage];
                    CSNinja.singleNinja.transform.position = new Vector3(pos.x, pos.y, vOriginal.z);

                    GameObject o = Instantiate(thuLine, (CSNinja.singleNinja.transform.position + vOriginal) / 2, Quaternion.identity) as GameObject;
                    o.transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(CSNinja.singleNinja.transform.position.y - vOriginal.y, CSNinja.singleNinja.transform.position.x - vOriginal.x) * Mathf.Rad2Deg);
                    o.GetComponent<BoxCollider>().size = new Vector3((CSNinja.singleNinja.transform.position - vOriginal).magnitude + 160, 50, 10);
                    o.GetComponent<LineRenderer>().SetPosition(0, vOriginal);
                    o.GetComponent<LineRenderer>().SetPosition(1, CSNinja.singleNinja.transform.position);

                    CSAudioControl.singleAudio.PlayAu_ThuHit();
                    if (CSNinja.singleNinja.transform.position.y > -55) {
                        CSNinja.singleNinja.NinjaAnim.animation.Play("fall");
                        CSNinja.singleNinja.isDown = true;
                    } else {
                        CSNinja.singleNinja.NinjaAnim.animation.Play("fall");
                        CSNinja.singleNinja.transform.localEulerAngles = new Vector3(180, 0, 0);
                        CSNinja.singleNinja.isToLineDown = true;
                    }

                    iSecondStage ++ ;
                    ThunderDown = SecondStageTimeGap;
                }
            } else {
                // Reached once both stages are exhausted, which is at once after the first stage
                // when iThunderNum is zero or negative.
                if (!isEnterThunderStage2) {
                    isEnterThunderStage2 = true;

                    CSNinja.singleNinja.NinjaUnattck(1, false);

                    // The 0.5 s delay falls inside the 0.6 s lifetime that DestroyThunder sets, so
                    // ThunderExp runs before the object is gone.
                    Invoke("ThunderExp", 0.5f);


                    DestroyThunder();

                    // With IPHONE20, auto-coin time becomes at least the weapon skill time left,
                    // e.g. a 5 s skill after 3.2 s of thunder gives at least 1.8 s. Other swords
                    // add 1.5 s, or set exactly 1.5 s when none or less than none remains.
                    if (PublicHolder.Instance.GlobalData.ninjaInUse.SwordName == SwordName.IPHONE20) {
                        if (CSNinja.singleNinja.isGetMagnet) {
                            CSNinja.singleNinja.AddGetMagnetCount();
                        }
                        CSNinja.singleNinja.flHaveAutoCoinTime = Mathf.Max(CSNinja.singleNinja.flHaveAutoCoinTime, PublicHolder.Instance.GlobalData.ninjaInUse.GetWeaponSkillTime() - ThunderTime);
                    } else {
                        if (CSNinja.singleNinja.flHaveAutoCoinTime <= 0f) {
                            CSNinja.singleNinja.flHaveAutoCoinTime = 1.5f;
                        } else {
                            CSNinja.singleNinja.flHaveAutoCoinTime += 1.5f;
                        }                        
                    }
                    PublicHolder.Instance.GlobalData.isAutoGetCoin = true;
                    CSNinja.singleNinja.isThundering = false;
                }
            }
        }
    }

    void DisableThuCollect() {
        theCollect.particleEmitter.minEmission = 0;
        theCollect.particleEmitter.maxEmission = 0;
    }

    /// <summary>
    /// Zeroes both emissions, then spawns the explosion and schedules this object's destruction 0.6
    /// s later.
    /// </summary>
    void DestroyThunder() {
        parThuTrail.emissionRate = 0;
        parThuShield.emissionRate = 0;
        InitShieldPar();
    }
    void InitShieldPar() {
        theExp = (GameObject)Instantiate(ParExp, transform.position, Quaternion.identity);
        theExp.transform.parent = transform;
        Destroy(gameObject, 0.6f);
    }
    bool isEnterThunderStage2;

    void ThunderExp() {
        // IPHONE20 with weapon index 0 widens the ninja collider to 110 and passes the remaining
        // skill time to CheckProtectShieldLv; every other case sets the radius to 5. Both paths
        // then clear the screen and call NinjaUnattck.
        PublicHolder.Instance.GlobalData.Logger(" thunder exp " + PublicHolder.Instance.GlobalData.ninjaInUse.SwordName.ToString() + "time is " + (PublicHolder.Instance.GlobalData.ninjaInUse.GetWeaponSkillTime() - ThunderTime).ToString(), false);
        if (PublicHolder.Instance.GlobalData.ninjaInUse.SwordName == SwordName.IPHONE20 && PublicHolder.Instance.GlobalData.iWeaponIndex == 0) {
            CSNinja.singleNinja.NinjaColider.radius = 110f;
            CSNinja.singleNinja.CheckProtectShieldLv(DictionarySkillTime.Iphone20, PublicHolder.Instance.GlobalData.ninjaInUse.GetWeaponSkillTime() - ThunderTime);
        } else {
            CSNinja.singleNinja.NinjaColider.radius = 5f;
        }
        CSNinja.singleNinja.ClearScreen(false);
        CSNinja.singleNinja.NinjaUnattck(1, false);
    }

    /// <summary>
    /// Clearing the flag here as well means destroying the shield early still ends the thundering
    /// state.
    /// </summary>
    void OnDestroy() {
        CSNinja.singleNinja.isThundering = false;
    }
}
