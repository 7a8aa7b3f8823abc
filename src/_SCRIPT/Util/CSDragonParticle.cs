/*
 * Spawns two child effects from the first pair of prefabs, then grows the second one's particle
 * size by 400 per second. Once the maximum size passes 200, it destroys both and spawns the other
 * pair of prefabs in their place. The whole object destroys itself 3 seconds after Start.
 */
using UnityEngine;

public class CSDragonParticle : MonoBehaviour {
	public GameObject 	   ObjDragon1;
	public GameObject      ObjDragon2;
	public GameObject      ObjDragon3;
	public GameObject      ObjDragon4;
	public GameObject      theDragon1;
	public GameObject 	   theDragon2;
	public GameObject 	   theDragon3;
	public GameObject      theDragon4;
	
	// Use this for initialization
	void Start () {
		print("init particle");
		
		// These locals are then copied into the fields that Update reads.
		GameObject theDragon1  = (GameObject)Instantiate(ObjDragon1, transform.position, Quaternion.identity);
		GameObject theDragon2  = (GameObject)Instantiate(ObjDragon2, transform.position , Quaternion.identity);
		theDragon1.transform.parent = transform;
		theDragon2.transform.parent = transform;
		this.theDragon2 = theDragon2;
		this.theDragon1 = theDragon1;
		
		Destroy(gameObject,3);
	}
	
	// Update is called once per frame
	void Update ( ) {
		if(theDragon2 != null)
		{
			// For example, a maxSize starting at 0 passes 200 after about half a second.
			if(theDragon2.particleEmitter.maxSize <=200)
			{
				theDragon2.particleEmitter.maxSize  += Time.deltaTime*400;
				theDragon2.particleEmitter.minSize  += Time.deltaTime*400;
			}
			else
			{
				// After this, theDragon2 is destroyed, so Unity's null check stops the swap from
				// running again.
				Destroy(theDragon1);
				Destroy(theDragon2);
				GameObject newDragon1  = (GameObject)Instantiate(ObjDragon3, transform.position, Quaternion.identity);
				GameObject newDragon2  = (GameObject)Instantiate(ObjDragon4, transform.position , Quaternion.identity);
				newDragon1.transform.parent = transform;
				newDragon2.transform.parent = transform;
			}
		}
		
	}
}
