/*
 * Spawns two blade attacks at random whole-degree rotations, 0.1 and 0.3 seconds after start,
 * parented to this object, then destroys the parent at 0.5 seconds.
 */
using UnityEngine;

public class CSI_SpiderAttack: MonoBehaviour {

    public GameObject bladeAttack;

    // Use this for initialization
    void Start () {
        Invoke("BladeAttack",0.1f);
        Invoke("BladeAttack",0.3f);
        Invoke("DestroyParent",0.5f);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private void BladeAttack(){
        GameObject objAtk = Instantiate(bladeAttack,transform.position,Quaternion.Euler(0,0,Random.Range(0,360))) as GameObject;
        objAtk.transform.parent = transform;
    }

    private void DestroyParent(){
        Destroy(transform.parent.gameObject);
    }

}
