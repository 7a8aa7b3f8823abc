/*
 * Spawns p_bombExplo at the bomb's position and destroys the bomb in two cases: when it is at or
 * below y -45 while still moving down, or when a trigger tagged "nj_dart" touches it, which also
 * destroys the dart.
 */
using UnityEngine;

public class CSBomb : MonoBehaviour {

    private Transform myTrans;
    public GameObject p_bombExplo;

	// Use this for initialization
	void Start () {
        myTrans = transform;
	}
	
	// Update is called once per frame
	void Update () {

        if (myTrans.position.y <= -45)
        {
            if (rigidbody.velocity.y < 0)
            {
                Instantiate(p_bombExplo, myTrans.position, Quaternion.identity);
                Destroy(gameObject);
            }
        }
	}

    void OnTriggerEnter(Collider colider)
    {
        if (colider.tag == "nj_dart")
        {
            Instantiate(p_bombExplo, myTrans.position, Quaternion.identity);
            Destroy(colider.gameObject);
            Destroy(gameObject);
        }
    }


}
