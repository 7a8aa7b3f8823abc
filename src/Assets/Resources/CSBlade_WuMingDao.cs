/*
 * Times a shield effect around the ninja. InitZhenYuan sets the remaining time and plays a sound.
 * Update counts down with the ninja's adjusted delta time, keeps the ninja collider radius at
 * least 30, and turns the particles red and short-lived once fewer than 2 seconds remain. At zero
 * the object destroys itself, and OnDestroy sets the radius back to 5 and calls the ninja's
 * ZhenYuanExp and NinjaUnattck(0.5f, false). OnDestroy also sets the skill timer to 0.1 if a
 * weapon started the effect.
 */
using UnityEngine;

public class CSBlade_WuMingDao : MonoBehaviour {

    private float mHaveZhenYuanTime;
    /// <summary>
    /// The backing field stores the time shifted by myfloatSecretor, and the getter undoes the
    /// shift, as long as myfloatSecretor stays the same in between.
    /// </summary>
    private float haveZhenYuanTime 
    {
        get{ return mHaveZhenYuanTime + PublicHolder.Instance.GlobalData.myfloatSecretor; }
        set{ mHaveZhenYuanTime = value  - PublicHolder.Instance.GlobalData.myfloatSecretor;}
    }

    bool isProShieldWarning;
    private bool isWeaponTrigger;
	// Use this for initialization
	void Start () 
    {
        isProShieldWarning = false;
	}
	
	// Update is called once per frame
	void Update () 
    {
        CSNinja.singleNinja.AddSkillTime(DictionarySkillTime.WuMingDao,CSNinja.adjustDeltaTime);
        haveZhenYuanTime -= CSNinja.adjustDeltaTime;
        if (CSNinja.singleNinja.NinjaColider.radius < 30)
        {
            CSNinja.singleNinja.NinjaColider.radius = 30;
        }
        if (haveZhenYuanTime < 2 && !isProShieldWarning)
        {
            particleEmitter.minEnergy = 0.4f;
        	particleEmitter.maxEnergy = 0.4f;
            iTween.ColorTo(gameObject, iTween.Hash("r", 1.0f, "g", 0, "b", 0));
            isProShieldWarning = true;
        }
	    if(haveZhenYuanTime <= 0)
        {
            Destroy(gameObject);
        }
	}

    public void InitZhenYuan(float _time, bool _isWeaponTrigger)
    {
        isWeaponTrigger = _isWeaponTrigger;
        CSAudioControl.singleAudio.PlayAu_ZhenYuan();
        haveZhenYuanTime = _time;
    }

    public void ZhenYuanExp()
    {
        // This leaves 0.1 s on the timer, so the normal countdown ends the effect in the next few
        // frames.
        haveZhenYuanTime = 0.1f;
    }

    void OnDestroy()
    {
        PublicHolder.Instance.GlobalData.Logger(" zhen yuan exp " + isWeaponTrigger, false);
        if (isWeaponTrigger)
            CSNinja.singleNinja.csSkillUp.fCurTime = 0.1f;
        CSNinja.singleNinja.NinjaColider.radius = 5;
        CSNinja.singleNinja.ZhenYuanExp();
        CSAudioControl.singleAudio.PlayAu_ZhenYuanExp();
        CSNinja.singleNinja.NinjaUnattck(0.5f,false);
    }
}
