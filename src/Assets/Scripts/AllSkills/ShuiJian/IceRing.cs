/*
 * Manages the orbiting ices of the water blade ring: ShowIceRings clamps the count to 1–5 and
 * shows that many of TrIces spread evenly around a circle. Each ice bursts after FixIceTime
 * seconds or when ColliderWithEnemy is called; a burst clears the screen, spawns freeze and
 * clear-screen effects and uses up one ice, restarting the timer. With none left the object is
 * destroyed, and OnDestroy sets the ninja's collider radius back to 5 and clears its water-blade
 * flag.
 */
using UnityEngine;
public class IceRing : MonoBehaviour 
{
    public GameObject ObjClearScreen;
    GameObject TheClearScreen; 
    public GameObject ObjFreezeScreen;
    GameObject TheFreezeScreen;
    public float InvokeTime;
    int IceNum = 0;
    public Transform TrNinja;
    public Transform[] TrIces;
    private float CurrentIceTime;
    bool isIceRingWork = false;
    float FixIceTime = 4;
    public void ShowIceRings(int _num)
    {
        IceNum = _num;
        // Out-of-range counts are clamped, e.g. 0 becomes 1 and 8 becomes 5; the log line shows
        // both values.
        IceNum = Mathf.Clamp(IceNum, 1, 5);
        PublicHolder.Instance.GlobalData.Logger(" show ice ring with num " + _num.ToString() + " adjust " + IceNum.ToString(),false);
        ShowIceNum(IceNum);
    }
    public void ColliderWithEnemy()
    {
        IceBrust();
    }
    void ShowIceNum(int _num)
    {
        CurrentIceTime = FixIceTime;
        // With 3 ices the step is 120, so they sit at 0, 120 and 240 degrees; TrIces entries past
        // the count are hidden.
        float _angle = 360f / _num;
        for (int i = 0; i < TrIces.Length; i++)
        {
            TrIces[i].gameObject.SetActive(i<_num);
            if (i < _num)
            {
                TrIces[i].localEulerAngles = new Vector3(0, 0, _angle * i);
            }
        }
        isIceRingWork = true;
    }
    void Update()
    {
        if (isIceRingWork)
        {
            CurrentIceTime -= CSNinja.adjustDeltaTime;
            // Skill time for ShuiJian is credited every frame while the ring is active.
            CSNinja.singleNinja.AddSkillTime(DictionarySkillTime.ShuiJian, CSNinja.adjustDeltaTime);
            if (CurrentIceTime <= 0)
            {
                IceBrust();
            }
        }
    }
    void IceBrust()
    {
        // On an early burst the unused part of the timer is subtracted from csSkillUp.fCurTime.
        if (CurrentIceTime > 0)
        {
            CSNinja.singleNinja.csSkillUp.fCurTime -= CurrentIceTime;
        }
        CSNinja.singleNinja.WaterBladeClearScreen();
        if (TheFreezeScreen != null)
        {
            Destroy(TheFreezeScreen);
        }
        TheFreezeScreen = (GameObject)Instantiate(ObjFreezeScreen);
        if (TheClearScreen != null)
        {
            Destroy(TheClearScreen);
        }
        TheClearScreen = (GameObject)Instantiate(ObjClearScreen,
               TrNinja.position, Quaternion.identity);
        // The clear-screen effect follows the camera at local depth 200, keeping its x and y.
        TheClearScreen.transform.parent = Camera.mainCamera.transform;
        TheClearScreen.transform.localEulerAngles = Vector3.zero;
        TheClearScreen.transform.localPosition = new Vector3(TheClearScreen.transform.localPosition.x,
            TheClearScreen.transform.localPosition.y, 200);
        TheClearScreen.GetComponent<CSClearScreen>().TrNinja = TrNinja;
        TheClearScreen.GetComponent<CSClearScreen>().isWaterCircle = true;
        IceNum--;
        if (IceNum <= 0)
        {
            Destroy(gameObject);
        }
        else
        {
            ShowIceNum(IceNum);
        }
    }
    void OnDestroy()
    {
        CSNinja.singleNinja.NinjaColider.radius = 5;
        CSNinja.singleNinja.isHaveWaterBlade = false;
    }
}
