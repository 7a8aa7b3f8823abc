/*
 * Runs a spinning thrown enemy. Start fixes its scale and height and can line it up behind a
 * follow target. While the state is Gaming or GameOver it drifts with the scroll until it is
 * within 240 units right of the camera. It then joins AllSmallEnemys, plays its sound once and
 * flies left at 300×Speed per second while TrDart spins. It is removed 450 units left of the
 * camera or in GameMenu.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSEnemy_dart : MonoBehaviour {
	
	public Vector3 moveDir;
	public float Speed = 1f;
	bool isDartMoving;
	Transform myTrans;
	public Transform TrDart;
	public float iHeight;
	public float Scale;
	
	public GameObject dieEffect;
	public bool isOnFire;
	private bool isChangeParent = false;
	
	int xStop;
	
	public Transform TrFollowTarget;
	public float disgap=0;
	
	// Use this for initialization
	void Start () {
		myTrans = transform;
		// Set to 200 or 170 depending on the isIphone5 flag.
		if(PublicHolder.Instance.GlobalData.isIphone5)
			xStop = 200;
		else
			xStop = 170;
		
		if(iHeight == 0)
		{
			// The int overload excludes 90, so the height falls in -80..89; the float Scale range
			// below includes both ends.
			iHeight = Random.Range(-80 , 90);
		}
		if(Scale == 0)
		{
			Scale = Random.Range(1f,2f);
		}
		myTrans.localScale = Vector3.one * Scale;
		// Targets whose name contains "TrLastTarget" are ignored and the placed x is kept.
		if (TrFollowTarget != null && !TrFollowTarget.name.Contains ("TrLastTarget")) {
			myTrans.position = new Vector3(TrFollowTarget.transform.position.x + disgap, iHeight, myTrans.position.z);
		}
		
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
				myTrans.position += new Vector3((100 -PublicHolder.Instance.GlobalData.flmoveRate * PublicHolder.Instance.GlobalData.flBaseMoveRate) 
					                                * CSNinja.adjustDeltaTime , 0 ,0);
			}
			else
			{
				// Gates the one-time entry work; no parent is changed here.
				if(!isChangeParent)
				{
					isChangeParent = true;
					PublicHolder.Instance.GlobalData.AllSmallEnemys.Add(gameObject);
					isDartMoving = true;
					
					CSAudioControl.singleAudio.PlayDart();
				}
				if(isDartMoving)
				{
					myTrans.position -= new Vector3(CSNinja.adjustDeltaTime
						* 300 * Speed ,0,0 );
					// Spins the visual child at 1000 degrees per adjusted second.
					TrDart.localEulerAngles += new Vector3(0,0, CSNinja.adjustDeltaTime * 1000);
				}
			}
		}
		// Runs in every game state, so GameMenu clears the dart even outside the play branch.
		if(myTrans.position.x < Camera.mainCamera.transform.position.x - 450 || PublicHolder.Instance.GlobalData.theGameState == GameState.GameMenu)
		{
			RemoveFromList();
		}
		
	}
	
	
	public void SetOnFire()
	{
		isOnFire = true;
	}
	
	
	void DestroySelf()
	{
		Instantiate(dieEffect , TrDart.position , Quaternion.identity);
		CSAudioControl.singleAudio.PlayEnemyDead();
		CSNinja.singleNinja.AddEnemyAmount(EnemyType.Dart);
		
		RemoveFromList();
	}
	void RemoveFromList()
	{
		if(PublicHolder.Instance.GlobalData.AllSmallEnemys.Contains(gameObject))
		{
			PublicHolder.Instance.GlobalData.AllSmallEnemys.Remove(gameObject);
		}
		Destroy(gameObject);
	}
}
