/*
 * Runs a projectile that joins AllEnemys and plays its shot sound at Start. It moves left at
 * moveFactor per adjusted second while the state is Gaming or GameOver and is removed 300 units
 * left of the camera. DestroySelf adds a death effect and a kill count before destroying it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSEnemy_flyBamboo : MonoBehaviour {
	
	public GameObject dieEffect;
	Transform myTrans;
	public float moveFactor;
	
	// Use this for initialization
	void Start () {
		myTrans = transform;
		PublicHolder.Instance.GlobalData.AllEnemys.Add(gameObject);
		
		CSAudioControl.singleAudio.PlayFlyBamShot();
		
	}
	
	// Update is called once per frame
	void Update () {
		if(PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming
		  || PublicHolder.Instance.GlobalData.theGameState == GameState.GameOver)
		{
			
			// There is no scroll term, so moveFactor alone sets its world speed.
			myTrans.position -= new Vector3(CSNinja.adjustDeltaTime *moveFactor ,0,0);
				
			if(myTrans.position.x < Camera.mainCamera.transform.position.x - 300)
			{
				RemoveFromList();
			}
		}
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
	
	void RemoveFromList()
	{
		if(PublicHolder.Instance.GlobalData.AllEnemys.Contains(gameObject))
		{
			PublicHolder.Instance.GlobalData.AllEnemys.Remove(gameObject);
		}
		Destroy(gameObject);
	}
	/// <summary>
	/// Checks that GlobalData is still present before removing the object from AllEnemys.
	/// </summary>
	void OnDestroy() {
		if(PublicHolder.Instance.GlobalData 
		   && PublicHolder.Instance.GlobalData.AllEnemys.Contains(gameObject))
		{
			PublicHolder.Instance.GlobalData.AllEnemys.Remove(gameObject);
		}
	}
}
