using UnityEngine;

public class CSParBG0 : MonoBehaviour
{
    public Transform TrNinja;
    
    //the transform of this obj
    private Transform myTrans;

    private bool isExplosure = false;

    public ParticleAnimator parAnimatro;
    public GameObject parExp;
    
    // Use this for initialization
    void Start ()
    {
        isExplosure = false;
        myTrans = this.transform;
    }
    
    // Update is called once per frame
    void Update ()
    {
        if (TrNinja != null)
        {
            // Fires whenever this object is within 50 units ahead of TrNinja, or anywhere behind
            // it, on x. Destroying itself limits the explosion to one spawn.
            if (myTrans.position.x - TrNinja.position.x <= 50f && !isExplosure)
            {
                Instantiate(parExp, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
        }
    }

}
