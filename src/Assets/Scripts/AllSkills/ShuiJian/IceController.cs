/*
 * Runs the ice shield skill: it turns on the ring and shield, loops the shield's exist and burst
 * animations every InvokeTime, and destroys itself once SkillTime, counted down with
 * CSNinja.adjustDeltaTime, has run out.
 */
using UnityEngine;
public class IceController : MonoBehaviour 
{
    public GameObject ObjIceRing;
    public GameObject ObjIceShield;
    public Transform TrNinja;
    public float InvokeTime;
    public float SkillTime;
    
    float mExistTime;

    #region get set
    /// <summary>
    /// The stored value carries the GlobalData.myfloatSecretor offset; the getter removes what the
    /// setter adds, so a read returns the value last written.
    /// </summary>
    float ExistTime
    {
        get { return mExistTime - PublicHolder.Instance.GlobalData.myfloatSecretor; }
        set { mExistTime = value + PublicHolder.Instance.GlobalData.myfloatSecretor; }
    }
    #endregion 

	// Use this for initialization
	void Start () 
    {
        ObjIceRing.SetActive(true);
        ObjIceShield.SetActive(true);
        ObjIceShield.animation.Play("IceShieldAppear");
        ExistTime = SkillTime;
        IceNormal();
	}
	
	// Update is called once per frame
	void Update () 
    {
        ExistTime -= CSNinja.adjustDeltaTime;
        if(ExistTime <= 0)
        {
            DestroySelf();
        }
	}
    void IceNormal()
    {
        ObjIceShield.animation.PlayQueued("IceShieldExist",QueueMode.CompleteOthers);
        // IceBrust calls IceNormal again, so the two keep rescheduling each other until the object
        // is destroyed.
        Invoke("IceBrust", InvokeTime);
    }
    void IceBrust()
    {
        ObjIceShield.animation.Play("IceShieldBrust");
        ObjIceShield.animation.PlayQueued("IceShieldAppear",QueueMode.CompleteOthers);
        IceNormal();
    }

    void DestroySelf()
    {
        Destroy(gameObject);
    }


}
