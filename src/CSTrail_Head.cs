using UnityEngine;


public class CSTrail_Head : MonoBehaviour {

	public Transform TrFollowPos ;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider collider) // 如果碰撞到了敌人
	{	
		// Only active objects whose tag has "enemy" but not "ninja" count. The parent is told
		// before the enemy destroys itself.
		if(collider.tag.Contains("enemy") && !collider.tag.Contains("ninja") && collider.gameObject.activeSelf)
		{
			if(transform.parent!=null)
			{
                // 被摧毁的是 敌人
			    transform.parent.SendMessage("IsDestory",collider);
			}
			collider.gameObject.SendMessage("DestroySelf");
		}
	}
}
