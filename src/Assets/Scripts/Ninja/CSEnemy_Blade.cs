/*
 * Controls a blade enemy that stands at y -55, with a scene-dependent blade sprite as a child and
 * a collider sized to match. Start, and InitialData for a pooled blade being reused, both register
 * it in AllEnemys and run ResetData, which picks direction, height and tilt and rebuilds the
 * sprite. Update scrolls the blade and sinks it past TrFallPoint. RemoveFromList returns it to the
 * CSEnemyInit.qBlade pool or destroys it, and both exit paths first drop any enemy_bone standing
 * under it.
 */
using UnityEngine;

public class CSEnemy_Blade : MonoBehaviour {
	public bool isRoadBlade;

	public BoxCollider myCollider;
	public GameObject[] ObjBlade1;
	public GameObject[] ObjBlade2;
	public GameObject[] ObjBlade3;
	public GameObject theBlade;
	
	public int Height;
	public int Direction;
	public int Rotation;

	Transform myTrans;

	public int BladeKind=0;
	public GameObject dieEffect;
	
	public Transform TrFallPoint;

	public Transform TrFollowTarget;
	public float disgap;
	
	// Use this for initialization
	void Start () {
		ResetData();
		PublicHolder.Instance.GlobalData.AllEnemys.Add(gameObject);
	}

	//从缓存池出来后调用的函数
	public void InitialData()
	{
		collider.enabled=true;
		Direction=0;
		Height=0;
		PublicHolder.Instance.GlobalData.AllEnemys.Add(gameObject);
		// Because of the delay, fields set after InitialData returns are already in place when
		// ResetData reads them.
		Invoke("ResetData",0.005f);//等到下一帧调用;
	}
	
	//初始化怪物数据 
	public void ResetData()
	{
		myTrans = transform;//防止上下山头对换后transform变化;
		myCollider.enabled=true;
		if(!isRoadBlade)
		{
			// Zero means unset: Direction becomes 1 or 2, Height 1 to 3, and Rotation -10 to 9
			// degrees. Road blades keep the values they were given.
			if(Direction==0)
			{
				Direction = Random.Range(1,3);
			}
			if(Height==0)
			{
				Height =Random.Range(1,4);
			}
			if(Rotation==0)
			{
				Rotation =Random.Range(-10,10);
			}
		}

		int myY=0;
		// Both directions sit at y -55. Direction 1 stands upright, any other value is turned 180
		// degrees, and Rotation then tilts either one.
		if(Direction==1)
		{
			myTrans.position = new Vector3(myTrans.position.x,-55,1);
			myTrans.localEulerAngles = new Vector3 (0,0,0);
			myY=-55;
		}
		else
		{
			myTrans.position = new Vector3(myTrans.position.x,-55,1);
			myTrans.localEulerAngles = new Vector3 (0,0,180);
			myY=-55;
		}
		myTrans.localEulerAngles = new Vector3 (0,0,myTrans.localEulerAngles.z+Rotation);
		

		int bladeHeight=0;
		// Scene 5 uses the third blade set, scenes 0 and 6 the second, and every other scene the
		// first.
		switch(CSNinja.singleNinja.GetSceneIndex())
		{
			case 5:BladeKind=2;
				break;
			case 6:
			case 0:BladeKind=1;
				break;
			default:
				BladeKind=0;
				break;
		}
		// ResetData can run again on a reused blade, so the previous sprite is removed before a
		// new one is made.
		if(theBlade!=null)
		{
			Destroy(theBlade);
		}

		// Heights 1, 2 and 3 use sprites from tall to short, each with its own sprite offset
		// (bladeHeight) and collider box; for example, height 2 in kind 1 places ObjBlade2[1] 37
		// units up. Any other height uses slot 0 of the first or second set, a taller collider and
		// zero offset.
		switch(Height)
	    {
			case 1:
			switch (BladeKind) {
			case 0:theBlade = (GameObject)Instantiate (ObjBlade1 [0], base.transform.position, Quaternion.identity);
					bladeHeight=43;
				break;
			case 1:theBlade = (GameObject)Instantiate (ObjBlade2 [0], base.transform.position, Quaternion.identity);
					bladeHeight=46;
				break;
			default:
				theBlade = (GameObject)Instantiate (ObjBlade3 [0], base.transform.position, Quaternion.identity);
				bladeHeight=43;
				break;
			}
	       	myCollider.center=new Vector3 (-1, 41.4f, 0);
			myCollider.size= new Vector3(5.16f,64.54f,10);
	       	break;
			case 2:
		switch (BladeKind) {
		case 0:theBlade = (GameObject)Instantiate (ObjBlade1 [1], base.transform.position, Quaternion.identity);
				bladeHeight=34;
			break;
		case 1:theBlade = (GameObject)Instantiate (ObjBlade2 [1], base.transform.position, Quaternion.identity);
				bladeHeight=37;
			break;
		default:
			theBlade = (GameObject)Instantiate (ObjBlade3 [1], base.transform.position, Quaternion.identity);
			bladeHeight=34;
			break;
		}
	       	myCollider.center=new Vector3 (-1.1f, 31.1f, 0);
			myCollider.size= new Vector3(6,52.49f,10);
	       	break;
			case 3:
		switch (BladeKind) {
		case 0:theBlade = (GameObject)Instantiate (ObjBlade1 [2], base.transform.position, Quaternion.identity);
				bladeHeight=24;
			break;
		case 1:theBlade = (GameObject)Instantiate (ObjBlade2 [2], base.transform.position, Quaternion.identity);
				bladeHeight=23;
			break;
		default:
			theBlade = (GameObject)Instantiate (ObjBlade3 [2], base.transform.position, Quaternion.identity);
			bladeHeight=24;
			break;
		}
	       	myCollider.center=new Vector3 (-0.88f, 20.5f, 0);
			myCollider.size= new Vector3(6,27.8f,10);
	       	break;
			default:
			if(BladeKind == 0)
			{
				theBlade = (GameObject)Instantiate(ObjBlade1[0],base.transform.position,Quaternion.identity);
			}else
			{
				theBlade = (GameObject)Instantiate(ObjBlade2[0],base.transform.position,Quaternion.identity);
			}
			myCollider.center=new Vector3(-2.29f,-0.5f,0);
			myCollider.size= new Vector3(7.6f,78,10);
			break;
		}
		theBlade.transform.parent = transform;
		theBlade.transform.localPosition=new Vector3 (0,bladeHeight,160);
		theBlade.transform.localEulerAngles = Vector3.zero;

		// A follow target whose name does not contain TrLastTarget sets x to its x plus disgap;
		// otherwise the current x is kept.
		if(TrFollowTarget!=null && !TrFollowTarget.name.Contains("TrLastTarget"))
		{
			myTrans.position=new Vector3(TrFollowTarget.transform.position.x+disgap,myY,0);
		}
		else
		{
			myTrans.position=new Vector3(myTrans.position.x,myY,0);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(PublicHolder.Instance.GlobalData==null)
			return;
        
		if(PublicHolder.Instance.GlobalData.theGameState==GameState.Gaming)
		{
			if(TrFallPoint!=null)
			{
				// Right of the fall point the blade drifts at 100 minus the scroll rate; left of
				// it, it also sinks 100 units per second.
				if(myTrans.position.x>TrFallPoint.position.x)
				{
					myTrans.position +=Vector3.right*CSNinja.adjustDeltaTime*(100-PublicHolder.Instance.GlobalData.flBaseMoveRate*PublicHolder.Instance.GlobalData.flmoveRate);
				}
				else
				{
					myTrans.position += new Vector3((100-PublicHolder.Instance.GlobalData.flBaseMoveRate*PublicHolder.Instance.GlobalData.flmoveRate)*CSNinja.adjustDeltaTime, -100 * CSNinja.adjustDeltaTime, 0f);
				}
			}
			if(myTrans.position.x<Camera.mainCamera.transform.position.x-400)
			{
				RemoveFromList();
			}
		}
		
		if(PublicHolder.Instance.GlobalData.theGameState==0)
		{
			RemoveFromList();
		}
	}
	
	void DestroySelf()
	{
		// Casting up from y -200 through this blade's column, the first hit whose tag contains
		// enemy_bone has that bone set falling.
		RaycastHit[] hits = Physics.RaycastAll(new Vector3(myTrans.position.x,-200,0), Vector3.up, Mathf.Infinity);
	    for (int i=0; i<hits.Length; i++)
	    {
			if(hits[i].collider.tag.Contains("enemy_bone"))
			{
				hits[i].collider.transform.GetComponent<CSEnemy_RoadBone>().isFalling=true;
				break;
			}
	    }
		if(theBlade!=null)
		{
			Destroy(theBlade);
		}
		// The object itself is not destroyed here. With its collider off and sprite gone, it stays
		// until Update removes it off screen or on game state 0.
		myCollider.enabled=false;
		if(PublicHolder.Instance.GlobalData.AllEnemys.Contains(gameObject))
		{
			PublicHolder.Instance.GlobalData.AllEnemys.Remove(gameObject);
		}
		Instantiate(dieEffect,transform.position,Quaternion.identity);
		CSAudioControl.singleAudio.PlayEnemyDead();
		CSNinja.singleNinja.AddEnemyAmount(EnemyType.Blade);
	}
	
	void RemoveFromList()
	{
		RaycastHit[] hits = Physics.RaycastAll(new Vector3(myTrans.position.x,-200,0), Vector3.up, Mathf.Infinity);
	    for (int i=0; i<hits.Length; i++)
	    {
			if(hits[i].collider.tag.Contains("enemy_bone"))
			{
				hits[i].collider.transform.GetComponent<CSEnemy_RoadBone>().isFalling=true;
				break;
			}
	    }
		if(PublicHolder.Instance.GlobalData.AllEnemys.Contains(gameObject))
		{
			PublicHolder.Instance.GlobalData.AllEnemys.Remove(gameObject);
		}
		// Up to six blades are pooled (count 0 to 5 before enqueueing); the rest are destroyed.
		if(CSEnemyInit.qBlade.Count<=5)
		{
			if(theBlade!=null)
			{
				Destroy(theBlade);
			}
			CSEnemyInit.qBlade.Enqueue (gameObject);
			gameObject.SetActive(false);
			PublicHolder.Instance.GlobalData.HideEnemy(gameObject);
		}
		else
			Destroy(gameObject);
	}

	void OnDestroy()
	{
		if(PublicHolder.Instance.GlobalData)
			if(PublicHolder.Instance.GlobalData.AllEnemys.Contains(gameObject))
				PublicHolder.Instance.GlobalData.AllEnemys.Remove(gameObject);
	}
}
