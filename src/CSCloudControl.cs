/*
 * Runs the dragon-ride cloud transitions. CloundMove starts a ride once: it plays the upward cloud
 * animation and wind sound, spawns rising clouds for two seconds, swaps the scene to the sky and
 * starts enemies. While the ride flag is set, Update lets a held touch steer the ninja's height.
 * DragonFlyDownForNewScene later schedules the descent through timed Invoke calls that restore the
 * move rate, rebuild the scene, clear the ride flag and finally hide this object. Those calls name
 * methods by string, so renaming any of them silently stops it from running.
 */
using UnityEngine;

public class CSCloudControl : MonoBehaviour 
{
	public Transform TrNinja;
	Transform myTrans;
	bool isCloudMove;
	Vector3 v3Ninja = Vector3.zero;
	
	public GameObject[] ObjCloud;
	GameObject theCloud;
	
	Vector3 prePos;
	Vector3 upPos;
	Vector3 movePos;
	
	
	bool isScreenAction;
	public int curTargetY;
	public int targetY1;
	public int targetY2;
	public int targetY3;
	
	public bool isMoveUp;
	public bool isMoveDown;
	
	public float flHaveCoinTime;
	
	public int factor;
	
	public CSEnemyInit csInit;
	
	public int iTest;
	
	public Transform TrFingerAnim;
	
	// Use this for initialization
	void Start () 
	{
		myTrans = transform;
	}

	// Update is called once per frame
	void Update () 
	{
		if(PublicHolder.Instance.GlobalData == null)
			return;
		
		if(PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming) 
		{
			if(isCloudMove)
			{
				CSNinja.singleNinja.TotalFlyTime+=CSNinja.adjustDeltaTime;
				if(Input.GetMouseButton(0))
				{
					// The target is the touch point raised 100 pixels on screen. The ninja's y
					// moves toward it by adjustDeltaTime * 5 of the gap each frame, e.g. a third
					// of the gap at an adjusted delta of 1/15.
					prePos = Camera.mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y+100,TrNinja.position.z));
					v3Ninja = TrNinja.transform.position;
					v3Ninja.y = Mathf.Lerp(TrNinja.position.y,prePos.y,CSNinja.adjustDeltaTime*5);
					TrNinja.transform.position = v3Ninja;
			
					
				}
				
			}
		}
		
	}
	
	public void DragonFlyDownForNewScene()
	{
		Invoke("DragonDownToNewScene",1.0f);
		
	}
	
	void DragonDownToNewScene()
	{
		CSNinja.singleNinja.isDisableNinjaAction = true;
		
		CSNinja.singleNinja.CheckIfPhenixFireExit();
		
		
		// Timeline from this call: scene preparation at 0 s and wind at 0.8 s. Falling clouds
		// spawn every 0.2 s from 1.0 s until cancelled at 2.5 s. The animation, scene enable and
		// the ninja's reappearance come at 1.5 s, and DisableCloud runs at 4 s.
		Invoke("PlayAnim_Cloud2",1.5f);//play anim and enable curScene
		Invoke("PlayAuPassByWind",0.8f);
		InvokeRepeating("InitToLandCloud",1.0f,0.2f);
		Invoke("CancelToLandCloud", 2.5f);
		Invoke("CallPreparedScene",0f);
		Invoke("CallShowOnScene",1.5f);
		
		
		Invoke("DisableCloud",4.0f);
		
		// Restores the move rate saved on CSNinja.
		PublicHolder.Instance.GlobalData.flmoveRate = TrNinja.GetComponent<CSNinja>().flPreMoveRate;
		
		CSAudioControl.singleAudio.IncreaseGameAudio(1.0f);
	}

	void PlayAuPassByWind()
	{
		CSAudioControl.singleAudio.PlayAu_Cloud_passByWind();
	}
	
	void PlayAnim_Cloud2()
	{
		animation.Play("Anim_cloud2");
		EnableCurScene();
	}
	
	void EnableCurScene()
	{
		TrNinja.GetComponent<CSNinja>().PrepareForNewScene();
	}
	//end new scene cloud
	
	public void CloundMove()
	{
		// The flag blocks a second ride start while one is running; CallShowOnScene or
		// DisableCloud clears it.
		if(!isCloudMove)
		{
			PublicHolder.Instance.GlobalData.CurrentDailyMission.AddCurAmount(DMType.RideDragonCount,1);
			PublicHolder.Instance.GlobalData.isDragonGetCoin = true;
			
			Camera.mainCamera.transform.position = new Vector3(Camera.mainCamera.transform.position.x,0,Camera.mainCamera.transform.position.z);
			
			isCloudMove = true;
			
			PlayAuPassByWind();
			
			animation.Play("Anim_cloud1");
			
			Invoke("DisableCurScene",1.5f);
			InvokeRepeating("InitToSkyCloud",0.0f,0.2f);
			Invoke("CancelToSkyCloud", 2.0f);
			Invoke("InitDragonGold",2.0f);
			
			
			CSAudioControl.singleAudio.ReduceGameAudio(0.5f);
		}
	}
	
	void InitDragonGold()
	{
		// The finger animation appears only while the title level index is below 10, and it is
		// hidden again 4.6 s later.
		if(PublicHolder.Instance.GlobalData.Title.CurrentLevelIndex < 10)
		{
			TrFingerAnim.gameObject.SetActive(true);
		}
		else		
		{
			if(TrFingerAnim.gameObject.activeInHierarchy)
			{
				TrFingerAnim.gameObject.SetActive(false);
			}
		}
		
		Invoke("DisableFingerAnim",4.6f);
		csInit.StartInitEnemy();
		
	}
	
	void DisableFingerAnim()
	{
		if(TrFingerAnim.gameObject.activeInHierarchy)
		{
			TrFingerAnim.gameObject.SetActive(false);
		}
	}
	
	
	void InitCloud()
	{
		// Random.Range(0, 2) yields 0 or 1, so ObjCloud needs at least two entries.
		int nRandomCloud = Random.Range(0,2);
		theCloud = (GameObject)Object.Instantiate(ObjCloud[nRandomCloud],Camera.mainCamera.transform.position+new Vector3(500,Random.Range(-30,130),100),Quaternion.identity);
		theCloud.GetComponent<CSCloudMove>().moveDir = new Vector3(1,0,0);
	}
	
	void CancelInitCloud()
	{
		CancelInvoke("InitCloud");
	}
	
	void InitToLandCloud()
	{
		int nRandomCloud = Random.Range(0,2);
		theCloud = (GameObject)Object.Instantiate(ObjCloud[nRandomCloud],Camera.mainCamera.transform.position+new Vector3(Random.Range(300,500),-300,100),Quaternion.identity);
		theCloud.GetComponent<CSCloudMove>().moveDir = new Vector3(1,-1,0);
	}
	
	void CancelToLandCloud()
	{
		CancelInvoke("InitToLandCloud");
	}
	
	void InitToSkyCloud()
	{
		int nRandomCloud = Random.Range(0,2);
		theCloud = (GameObject)Object.Instantiate(ObjCloud[nRandomCloud],Camera.mainCamera.transform.position+new Vector3(Random.Range(200,500),300,100),Quaternion.identity);
		theCloud.GetComponent<CSCloudMove>().moveDir = new Vector3(1,1,0);
	}
	
	void CancelToSkyCloud()
	{
		CancelInvoke("InitToSkyCloud");
	}
	
	void DisableCurScene()
	{
		TrNinja.GetComponent<CSNinja>().DisableCurScene();
		TrNinja.GetComponent<CSNinja>().ShowDragonSky();
	}
	
	void CallPreparedScene()
	{
		CancelInvoke("InitCloud");
	}
	
	void CallShowOnScene()
	{
		TrNinja.GetComponent<CSNinja>().NinjaShowOnNewScene();
		myTrans.localPosition = new Vector3(myTrans.localPosition.x,400,myTrans.localPosition.z);
		isCloudMove = false;
	}
	
	public void DisableCloud()
	{
		isCloudMove = false;
		CancelInvoke();
		gameObject.GetComponent<CSOnEnable>().Hide();
	}
	
}
