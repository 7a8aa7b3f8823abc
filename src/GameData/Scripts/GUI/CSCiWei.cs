/*
 * Small enemy that registers itself in AllSmallEnemys on Start and moves only during play or game
 * over. While more than 240 units ahead of the camera it moves along x at 100 minus the base move
 * rate times the current rate. After that it moves left toward TrFallPoint and drops once past it.
 * More than 260 units behind the camera, or back at the menu, it leaves the list and destroys
 * itself.
 */
using UnityEngine;

public class CSCiWei : MonoBehaviour
{
    Transform myTrans;
    
    public float Speed = 1f;
    public GameObject dieEffect;
    public bool isOnFire=false;
    
	
	void Start()
	{
		isOnFire=false;
		myTrans=transform;
		// Starts disgap to the right of the follow target unless the target's name contains
		// "TrLastTarget". isDownCiWei places it at y -66.
		if(TrFollowTarget!=null&&!TrFollowTarget.name.Contains("TrLastTarget"))
		{
			myTrans.position=new Vector3(TrFollowTarget.transform.position.x+disgap,myTrans.position.y,myTrans.position.z);
		}
		if(isDownCiWei)
		{
			myTrans.position=new Vector3(myTrans.position.x,-66,myTrans.position.z);
		}
		PublicHolder.Instance.GlobalData.AllSmallEnemys.Add(this.gameObject);
	}

	public Transform TrFallPoint;
	public Transform TrFollowTarget;
	public float disgap;
	
	public bool isDownCiWei;
    void Update()
    {
		if(PublicHolder.Instance.GlobalData==null)
		{
			return;
		}
		if(PublicHolder.Instance.GlobalData.theGameState==GameState.Gaming
			||PublicHolder.Instance.GlobalData.theGameState==GameState.GameOver)
		{
	        if (myTrans.position.x > Camera.mainCamera.transform.position.x+240f)
	        {
				myTrans.position += Vector3.right * CSNinja.adjustDeltaTime * (100-PublicHolder.Instance.GlobalData.flBaseMoveRate*PublicHolder.Instance.GlobalData. flmoveRate);
	        }
			else
			{
				if(TrFallPoint!=null)
				{
					if(myTrans.position.x>TrFallPoint.position.x)
					{
						myTrans.position += Vector3.right * CSNinja.adjustDeltaTime * (-300*Speed);
					}
					else
					{
						// Past the fall point it keeps moving left at 300 times Speed while also
						// falling 100 units per adjusted second. For example, Speed 1 moves it by
						// (-300, -100) per second.
						myTrans.position+=new Vector3(-300*Speed*CSNinja.adjustDeltaTime,-100*CSNinja.adjustDeltaTime,0);
					}
				}
			}
		}
		if(myTrans.position.x < Camera.mainCamera.transform.position.x-260f||PublicHolder.Instance.GlobalData.theGameState==GameState.GameMenu)
		{
			RemoveFromList();
		}
    }

	public void SetOnFire()
	{
		isOnFire=true;
	}
	/// <summary>
	/// Same removal as leaving the screen, plus the death effect at its position and the enemy
	/// death sound.
	/// </summary>
	void DestroySelf()
	{
		RemoveFromList();
		Instantiate(dieEffect,transform.position,Quaternion.identity);
		CSAudioControl.singleAudio.PlayEnemyDead();
	}
	void RemoveFromList()
	{
		if(PublicHolder.Instance.GlobalData.AllSmallEnemys.Contains(this.gameObject))
		{
			PublicHolder.Instance.GlobalData.AllSmallEnemys.Remove(this.gameObject);
		}
		Destroy(gameObject);
	}
}
