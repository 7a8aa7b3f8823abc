/*
 * Plays the visual effects of one attack on the "arm2" bone of a SmoothMoves animation. Start
 * spawns a bandage parented to that bone, a burst at its position and a fire effect. Update keeps
 * the fire, the returning bandage and the vanishing fire on the bone each frame. BaiFaAttackEnd
 * spawns the returning bandage and schedules FireDisappear, which swaps the fire for its vanishing
 * effect. DestroyAll removes every spawned object and this one. NinjaAnim must be set before
 * Start, because every placement reads its bone transform.
 */
using UnityEngine;

public class CSBaiFaAttack : MonoBehaviour {

    public GameObject ObjBandageOnArm;
    GameObject Thebandage;

    public GameObject ObjBandageBrust;
    GameObject ThebandageBrust;

    public GameObject ObjFireOnArm;
    GameObject Thefireonarm;

    public GameObject ObjFireOnArmDisappear;
    GameObject Thefireonarmdisappear;

    public GameObject ObjBandageReturn;
    GameObject TheBandageReturn;



	void Start () 
    {
        //Spawn the bandage
        if (Thebandage != null)
            Destroy(Thebandage);
        else
        {
            // As a child of the bone, the bandage follows the arm without Update moving it; the
            // offset and 60° tilt are in the bone's local space, and it destroys itself after 2
            // seconds.
            Thebandage = (GameObject)Instantiate(ObjBandageOnArm);
            Thebandage.transform.parent = NinjaAnim.GetBoneTransform("arm2");
            Thebandage.transform.localPosition = new Vector3(-50, -100, -0.1f);
            Thebandage.transform.localEulerAngles = new Vector3(0, 0, 60f);
            Destroy(Thebandage, 2f);
        }

        //Spawn the bandage brust
        if (ThebandageBrust != null)
            Destroy(ThebandageBrust);
        else
        {
            // The burst is placed once at the bone's world position and is not parented, so it
            // stays where the arm was; it lives 3 seconds.
            ThebandageBrust = (GameObject)Instantiate(ObjBandageBrust, NinjaAnim.GetBoneTransform("arm2").transform.position, new Quaternion(0, 0, 0, 0));
            Destroy(ThebandageBrust, 3f);
        }

        //Spawn the fire
        if (Thefireonarm != null)
            Destroy(Thefireonarm);
        else
        {
            // The fire is not parented and has no timed destroy: Update moves it to the bone each
            // frame, and it lasts until FireDisappear or DestroyAll removes it.
            Thefireonarm = (GameObject)Instantiate(ObjFireOnArm);
            Thefireonarm.transform.eulerAngles = new Vector3(0, 0, 60f);
        }
	}

    public SmoothMoves.BoneAnimation NinjaAnim;
	void Update () 
    {
        if (Thefireonarm)
        {
            Thefireonarm.transform.position = NinjaAnim.GetBoneTransform("arm2").transform.position + new Vector3(0, 0, 0.1f);
        }
        if (TheBandageReturn)
        {
            TheBandageReturn.transform.position = NinjaAnim.GetBoneTransform("arm2").transform.position;
        }
        if (Thefireonarmdisappear)
        {
            Thefireonarmdisappear.transform.position = NinjaAnim.GetBoneTransform("arm2").transform.position + new Vector3(0, 0, 0.1f);
        }

	}

    public void BaiFaAttackEnd()
    {
        //bandage return
        Invoke("FireDisappear", 1.55f);
        //spawn the return bandage
        TheBandageReturn = (GameObject)Instantiate(ObjBandageReturn);
    }
    
    public void DestroyAll()
    {
        if (Thebandage != null)
            Destroy(Thebandage);
        if (ThebandageBrust != null)
            Destroy(ThebandageBrust);
        if (Thefireonarm != null)
            Destroy(Thefireonarm);
        if (Thefireonarmdisappear != null)
			Destroy(Thefireonarmdisappear);
        if (TheBandageReturn != null)
            Destroy(TheBandageReturn);
        Destroy(this.gameObject);
    }

    void FireDisappear()//when the return bandage is here
    {
        if (Thefireonarm != null)
            Destroy(Thefireonarm);
        // The vanishing fire replaces the burning one at the same 60° tilt and lives 1 second,
        // while Update keeps it on the bone.
        Thefireonarmdisappear = (GameObject)Instantiate(ObjFireOnArmDisappear);
        Thefireonarmdisappear.transform.eulerAngles = new Vector3(0, 0, 60f);
        if (Thefireonarmdisappear != null)
			Destroy(Thefireonarmdisappear, 1f);
        if (TheBandageReturn != null)
            Destroy(TheBandageReturn);
    }
}
