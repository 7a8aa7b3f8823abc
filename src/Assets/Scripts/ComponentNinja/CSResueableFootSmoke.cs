/*
 * Plays frame animation 0 of the attached PackedSprite when it starts or when asked again. Half a
 * second later it either destroys the object or parks it at y = 200 in the shared
 * CSNinja.qSmokeFoot queue so it can be reused.
 */
using UnityEngine;

public class CSResueableFootSmoke : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		PlayFootSmoke();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void PlayFootSmoke()
	{
		transform.GetComponent<PackedSprite>().DoAnim(0);
		Invoke("CollectFootSmoke",0.5f);
	}
	
	void CollectFootSmoke()
	{
		// The object is destroyed only when the ninja is not boosting and the pool already holds
		// four or more items; otherwise it is reset and returned to the pool.
		if(!CSNinja.singleNinja.isOnBoosting && CSNinja.qSmokeFoot.Count > 3)
		{
			Destroy(gameObject);
		}
		else
		{
			transform.localScale = Vector3.one;
			transform.position = new Vector3(transform.position.x,200f,transform.position.z);
		
			CSNinja.qSmokeFoot.Enqueue(gameObject);
		}
	}
}
