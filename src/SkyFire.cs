/*
 * Moves a falling projectile each frame along Direction at Velocity. It is destroyed once it is
 * more than 200 units below the main camera or the game is back at the menu. When it touches a
 * collider whose tag contains enemy but neither ninja nor Aim, it asks the ninja's CSNinja to turn
 * that enemy into energy and tells the enemy to destroy itself.
 */
using UnityEngine;

public class SkyFire : MonoBehaviour 
{
	protected float mVelocity;
	protected Vector3 mDirection = Vector3.zero;
	
	public Transform TrNinja;
	
	// Use this for initialization
	void Start () 
	{
	}

    void LateUpdate()
	{
        if (PublicHolder.Instance.GlobalData == null)
        {
            return;
        }
		// Direction is normalized here, so only Velocity sets the speed; a zero Direction gives no
		// motion.
		transform.position += Velocity * Direction.normalized * CSNinja.adjustDeltaTime;
		if (transform.position.y < Camera.mainCamera.transform.position.y - 200
			|| PublicHolder.Instance.GlobalData.theGameState == GameState.GameMenu)
		{
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if (collider.tag.Contains("enemy")
			&& !collider.tag.Contains("ninja") 
			&& !collider.tag.Contains("Aim"))
		{
			bool IsFatAD = false;
			if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.Sigui)
			{
				IsFatAD = true;
			}
			
			if (TrNinja != null)
			{
				if (PublicHolder.Instance.GlobalData.AllSmallEnemys.Contains(collider.gameObject))
				{
                    TrNinja.GetComponent<CSNinja>().EnemyTurnToEnergy(collider.transform.position,3,false,IsFatAD);
				}
				else
				{
                    TrNinja.GetComponent<CSNinja>().EnemyTurnToEnergy(collider.transform.position,3,true,IsFatAD);
				}
				if (collider.gameObject.activeSelf)
				{
					collider.gameObject.SendMessage("DestroySelf");
				}
			}
		}
	}
	
	public float Velocity
	{
		get
		{
			return mVelocity;
		}
		set
		{
			mVelocity = value;
		}
	}
	
	public Vector3 Direction
	{
		get
		{
			return mDirection;
		}
		set
		{
			mDirection = value;
		}
	}
}
