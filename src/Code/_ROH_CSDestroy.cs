/*
 * Destroys its object flDestroyTime seconds after Start, or at once when the object is disabled.
 */
using UnityEngine;
//----------------------------------------
//摧毀
//----------------------------------------
public class CSDestroy : MonoBehaviour
{
	public float flDestroyTime;//刪除時間

	void  Start ()
	{
		Destroy(this.gameObject, flDestroyTime);
	}

	void OnDisable()
	{
		Destroy(this.gameObject);
	}
}
