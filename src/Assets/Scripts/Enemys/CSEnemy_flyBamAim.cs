/*
 * Runs an aiming marker that rides with the camera, follows the ninja's height and then fires a
 * FlyBamboo projectile at that height. Past 240 units right of the camera it drifts with the
 * scroll. On entry it is parented to the camera at xStop, z 200. AimTime then counts down: TrAim
 * slides left until 1 s remains, height locks and the warning animations play at WarningTime, and
 * at 0 a projectile spawns 300 units right of the camera and the marker removes itself. GameMenu
 * or GameOver destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSEnemy_flyBamAim : MonoBehaviour {
	
	public float AimTime = 6;
	public GameObject dieEffect;
	Transform myTrans;
	public bool isRandom;
	float WarningTime;
	public Transform TrAim;
	public PackedSprite PSinner;
	public PackedSprite PSOuter;
	public PackedSprite PSLine;
	public int FlyBamKind;
	public GameObject[] FlyBamboo;
	
	bool isWarned = false;
	CSFollowPos follow;
	
	public Transform TrNinja;
	bool isNotFollowY = false;
	public float flFixedY = 0;
	//距离
	int xDis = -250;
	public float test = 3;
	int xStop;
	public bool isChangeParent;
	
	public Transform TrFollowTarget;	
	public float disgap=0;
	
	public float flTimeToPlace;
	
	public float disAdd;
	
	// Use this for initialization
	void Start () {
		xDis = -250;
		flTimeToPlace=1;
		WarningTime = 1;
		myTrans = transform;
		
		// The park x is 4 units inside iRightLimit.
		xStop =PublicHolder.Instance.GlobalData.iRightLimit-4;

		isChangeParent = false;
		
		// Values under 2 are replaced by a random 2–4 s, and a boost then quarters the time.
		if(AimTime < 2)
		{
			AimTime = Random.Range(2f , 4f);
		}
		if(CSNinja.singleNinja.isOnBoosting){
			AimTime = AimTime * 0.25f;
		}
		if (TrFollowTarget != null && !TrFollowTarget.name.Contains ("TrLastTarget")) {
			myTrans.position = new Vector3(TrFollowTarget.transform.position.x + disgap, myTrans.position.y , myTrans.position.z);
		}
		
		// Any nonzero flFixedY locks the height, and 100 means pick a random int from -80 to 89.
		if(flFixedY != 0)
		{
			isNotFollowY = true;
			if(flFixedY == 100)
			{
				flFixedY = Random.Range(-80 , 90);
			}
		}
		
		PublicHolder.Instance.GlobalData.AllEnemys.Add(gameObject);
		// Makes the slide end exactly when AimTime reaches 1.
		flTimeToPlace = AimTime - 1;
	}

	// Update is called once per frame
	void Update () {
		if(PublicHolder.Instance.GlobalData == null)
		{
			return;
		}
		if(PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming
			|| PublicHolder.Instance.GlobalData.theGameState == GameState.GameOver)
		{
			
			if(myTrans.position.x > Camera.mainCamera.transform.position.x + 240)
			{
				myTrans.position += Vector3.right * CSNinja.adjustDeltaTime
					*(100 - PublicHolder.Instance.GlobalData.flBaseMoveRate * PublicHolder.Instance.GlobalData.flmoveRate);
			}
			else
			{
				if(!isChangeParent)
				{
					isChangeParent = true;
					myTrans.parent = Camera.mainCamera.transform;
					myTrans.position = Camera.mainCamera.transform.position + new Vector3(xStop, 0 , 200);
					myTrans.localScale = Vector3.one;
				}
				
				AimTime -= CSNinja.adjustDeltaTime;
				// Eases out from 0 to 1. Example: AimTime starts at 3, so flTimeToPlace is 2; at
				// AimTime 2 the ratio is 0.5, disAdd is 0.75 and TrAim x is 30 - 187.5 = -157.5.
				disAdd = 1-Mathf.Pow((AimTime-1)/flTimeToPlace, 2f);
				
				if(AimTime > 1)
				{

					TrAim.transform.localPosition = new Vector3(30f+disAdd*xDis, 0, 0);

				}
				else
				{
					TrAim.transform.localPosition = new Vector3(30 + xDis, 0, 0);
				}
					
				if(!isNotFollowY)
				{
					// Moves a 6*dt fraction of the gap toward the ninja's y each frame.
					myTrans.position = new Vector3(myTrans.position.x ,
					                               Mathf.Lerp(myTrans.position.y , TrNinja.position.y , CSNinja.adjustDeltaTime * 6),
					                               myTrans.position.z);
				}
				else
				{
					myTrans.position = new Vector3(myTrans.position.x ,
					                               flFixedY , myTrans.position.z);
				}
				
				if(!isWarned && AimTime < WarningTime)
				{
					TrAim.animation.Stop();
					// Freezes the current height so the shot lands where the warning showed.
					flFixedY = myTrans.position.y;
					isNotFollowY = true;
					isWarned = true;
					
					PSOuter.DoAnim(1);
					PSinner.DoAnim(1);
					PSLine.DoAnim(1);
				}
				
				if(AimTime <= 0)
				{
					float flYadd = 0;
					
					// Pulls the spawn y 0.5 toward zero: 40 becomes 39.5 and -40 becomes -39.5,
					// while exactly 0 gives -0.5.
					if(transform.position.y < 0)
					{
						flYadd = transform.position.y + 0.5f;
					}
					else
					{
						flYadd = transform.position.y - 0.5f;
					}
					//发射子弹
					if(FlyBamKind == 0)
					{
						Instantiate(FlyBamboo[0] , new Vector3(Camera.mainCamera.transform.position.x + 300 
					                                               , flYadd  , 0) , Quaternion.identity);
					}
					else
					{
						Instantiate(FlyBamboo[1] , new Vector3(Camera.mainCamera.transform.position.x + 300 
					                                               , flYadd , 0) , Quaternion.identity);
					}
					RemoveFromList();
					
				}
			}
		}

		
		// Also runs in GameOver, so there the marker is destroyed in the same frame its movement
		// runs.
		if(PublicHolder.Instance.GlobalData.theGameState == GameState.GameMenu
			|| PublicHolder.Instance.GlobalData.theGameState == GameState.GameOver)	
		{
			Destroy(gameObject);
		}

	}
	
	void RemoveFromList()
	{
		if(PublicHolder.Instance.GlobalData.AllEnemys.Contains(gameObject))
		{
			PublicHolder.Instance.GlobalData.AllEnemys.Remove(gameObject);
		}
		Destroy(gameObject);
	}
	
	void DestroySelf()
	{
		Instantiate(dieEffect , transform.position , Quaternion.identity);
		if(PublicHolder.Instance.GlobalData.AllEnemys.Contains(gameObject))
		{
			PublicHolder.Instance.GlobalData.AllEnemys.Remove(gameObject);
		}
		CSAudioControl.singleAudio.PlayEnemyDead();
		CSNinja.singleNinja.AddEnemyAmount(EnemyType.FlyBamBoo);
		Destroy(gameObject);
	}
	void OnDestroy() {
		if(PublicHolder.Instance.GlobalData 
		   && PublicHolder.Instance.GlobalData.AllEnemys.Contains(gameObject))
		{
			PublicHolder.Instance.GlobalData.AllEnemys.Remove(gameObject);
		}
	}
}
