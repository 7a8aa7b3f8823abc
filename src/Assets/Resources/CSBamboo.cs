/*
 * Runs one bamboo enemy that scrolls with the level and waits until the target comes within
 * DistanceGrow on x. It then grows out of the ground or down from above by scrolling its texture
 * and stretching its box collider to match. Start settles the random settings and registers the
 * bamboo in the shared AllEnemys list. Update drives growth and movement only while the game state
 * is Gaming. The object removes itself once it is 300 units left of the camera or the game is
 * over, and OnDestroy also takes it off the list.
 */
using UnityEngine;

public class CSBamboo : MonoBehaviour {

    public Transform TrTarget;
    public Texture2D picBlood;
    public bool isBoneBamboo = false;//骷髅竹子伸出
    public Texture2D[] picBone;
    public Texture2D[] picBoneBlood;
    private Transform myTrans;

    public BoxCollider myCollider;
    public GameObject theBamboo;
    public GameObject p_bambooExp;
    public ParticleEmitter p_earthUp;
    /// <summary>
    /// Height, Direction and DistanceGrow are defaults; a zero in any of them is replaced by a
    /// random value in Start.
    /// </summary>
    public int Height = 3;
    public int DistanceGrow = 200;
    public int Direction ;//1-- ground;2-- over head
	
    private bool isGrowing;
    private bool isAlreadyGrow;
    public GameObject dieEffect;

    public Transform TrFallPoint;
    public Transform TrFollowTarget;
    public float disgap = 0;

    private bool hasPlayedGrowingSound = false;

	// Use this for initialization
	void Start () 
    {
        hasPlayedGrowingSound = false;
		
        myTrans = transform;
        if (isBoneBamboo)
        {
            // Random.Range with ints excludes the upper bound, so num is 0 or 1 and picks the
            // matching slot in picBone and picBoneBlood; both arrays need at least two entries.
            int num = Random.Range(0, 2);
            theBamboo.renderer.material.mainTexture = picBone[num];
            picBlood = picBoneBlood[num];

            // About half of the bone bamboos have their y rotation reset to 0, and the rest keep
            // the prefab's rotation.
            int leftturn = Random.Range(0,2);
            if (leftturn == 0)
            {
                theBamboo.transform.localEulerAngles = new Vector3(theBamboo.transform.localEulerAngles.x,0,theBamboo.transform.localEulerAngles.z);
            }
        }

        // When it follows an object not named TrLastTarget, the bamboo starts disgap to the right
        // of that object; on either path y and z are forced to 0.
        if (TrFollowTarget != null && !TrFollowTarget.name.Contains("TrLastTarget"))
        {

            myTrans.position = new Vector3(TrFollowTarget.transform.position.x + disgap, 0, 0);
        }
        else
        {
            myTrans.position = new Vector3(myTrans.position.x, 0f, 0);
        }

        // An offset y of 1 shows none of the stalk, and growth lowers it toward 1 - Height*0.1, so
        // Height 5 stops at 0.5.
        theBamboo.renderer.material.mainTextureOffset = new Vector2(0, 1);
        if (Height == 0)
        {
            // The upper bounds are excluded: Height is 5..10, Direction is 1 or 2, and
            // DistanceGrow is 150..299.
            Height = Random.Range(5, 11);
        }
        if (Direction == 0)
        {
            Direction = Random.Range(1, 3);
        }
        if (DistanceGrow == 0)
        {
            DistanceGrow = Random.Range(150, 300);
        }

        if (Direction == 2)
        {
                // Overhead bamboo is flipped 180° on z and moved to local y -110, and the earth
                // particles are turned and pushed downward to match.
                base.gameObject.transform.localEulerAngles = new Vector3(0, 0, 180);
                base.gameObject.transform.localPosition = new Vector3(base.gameObject.transform.localPosition.x, -110, base.gameObject.transform.localPosition.z);
            p_earthUp.transform.localEulerAngles = new Vector3(180, 0, 0);
            p_earthUp.localVelocity = new Vector3(0, -50, 0);
        }

        PublicHolder.Instance.GlobalData.AllEnemys.Add(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
    {
		if(PublicHolder.Instance.GlobalData == null)
		{
			return;
		}
        if(PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming)
        {
            if (isGrowing)
            {
                if (!hasPlayedGrowingSound)
                {
                    hasPlayedGrowingSound = true;

                    CSAudioControl.singleAudio.PlayAu_EnBamGrow();
                }
                // The collider follows the visible part, so at offset 0.5 it is 50 tall and
                // centred at -25. The offset falls by 6 per adjusted second, so Height 5 finishes
                // in about 0.083 s.
                if (theBamboo.renderer.material.mainTextureOffset.y > 1 - Height * 0.1f)
                {
                    myCollider.size = new Vector3(10, 100 * (1 - theBamboo.renderer.material.mainTextureOffset.y), 10);
                    myCollider.center = new Vector3(7.2f, -50 * theBamboo.renderer.material.mainTextureOffset.y, 0);
                    theBamboo.renderer.material.mainTextureOffset -= new Vector2(0, CSNinja.adjustDeltaTime * 6);
                    // Height 10 aims at 0, which one step can overshoot, so the offset is clamped
                    // to 0 and growth stops.
                    if (theBamboo.renderer.material.mainTextureOffset.y < 0)
                    {
                        p_earthUp.minEmission = 0;
                        p_earthUp.maxEmission = 0;
                        isGrowing = false;
                        theBamboo.renderer.material.mainTextureOffset = new Vector2(0, 0);
                    }
                }
                else
                {
                    // Setting the emission to zero ends the dirt burst once the target height is
                    // reached.
                    p_earthUp.minEmission = 0;
                    p_earthUp.maxEmission = 0;
                    isGrowing = false;
                }
            }
            else if(!isAlreadyGrow)
            {
                // The difference is signed, so growth also starts at once if the target is already
                // to the right; isAlreadyGrow keeps it to a single growth.
                if(myTrans.position.x - TrTarget.position.x < DistanceGrow)
                {
                    isAlreadyGrow = true;

                    BambooGrow();
                }
            }

            //if fall happen
            if (myTrans.position.x > TrFallPoint.position.x)
            {
                // The x speed is 100 minus the product of the two move rates; with a product of
                // 150 the bamboo moves left at 50 per second, and past TrFallPoint it also drops
                // 100 per second.
                myTrans.position += Vector3.right * CSNinja.adjustDeltaTime * (100-PublicHolder.Instance.GlobalData.flBaseMoveRate * PublicHolder.Instance.GlobalData.flmoveRate);
            }
            else
            {
                myTrans.position += new Vector3((100 - PublicHolder.Instance.GlobalData.flBaseMoveRate * PublicHolder.Instance.GlobalData.flmoveRate) * CSNinja.adjustDeltaTime, -100 * CSNinja.adjustDeltaTime, 0);
            }

        }
		
		//remove when out of screen or game over
        if ((myTrans.position.x < Camera.mainCamera.transform.position.x - 300) ||
            (PublicHolder.Instance.GlobalData.theGameState == GameState.GameOver))
        {
            // Unlike DestroySelf, this path plays no effect and counts no kill.
            RemoveFromList();
        }
	}

    private void BambooGrow()
    {
             if (Direction == 2)
            {
                // All three branches spawn the explosion at y -50 as a child of the bamboo; only
                // overhead bamboo turns it 180°.
                GameObject expgo = (GameObject)Instantiate(p_bambooExp, new Vector3(base.transform.position.x, -50, 0), Quaternion.Euler(0, 0, 180));
                expgo.transform.parent = myTrans;
            }
            else if(isBoneBamboo)
            {
                GameObject expgo = (GameObject)Instantiate(p_bambooExp, new Vector3(base.transform.position.x, -50, 0), Quaternion.identity);
                expgo.transform.parent = myTrans;
            }
            else
            {
                 GameObject expgo = (GameObject)Instantiate(p_bambooExp, new Vector3(base.transform.position.x, -50, 0), Quaternion.identity);
                expgo.transform.parent = myTrans;
             }
        isGrowing = true;
    }

    //when dead
    private void DestroySelf()
    {
        CSAudioControl.singleAudio.PlayEnemyDead();

        Instantiate(dieEffect, transform.position, Quaternion.identity);
        if (PublicHolder.Instance.GlobalData.AllEnemys.Contains(gameObject))
        {
            PublicHolder.Instance.GlobalData.AllEnemys.Remove(gameObject);
        }

        // Only this death path reports a kill to the ninja.
        CSNinja.singleNinja.AddEnemyAmount(EnemyType.GroundBamboo);

        Destroy(gameObject);
    }

    //remove from list
    private void RemoveFromList()
    {
        if (PublicHolder.Instance.GlobalData.AllEnemys.Contains(gameObject))
        {
            PublicHolder.Instance.GlobalData.AllEnemys.Remove(gameObject);
        }
        Destroy(gameObject);
    }

    private void PlayBloodAnim()
    {
        theBamboo.renderer.material.mainTexture = picBlood;
    }

    void OnDestroy()
    {
        // Update also returns early when GlobalData is null, and checking it here keeps this
        // cleanup from failing in the same case.
        if (PublicHolder.Instance.GlobalData != null && PublicHolder.Instance.GlobalData.AllEnemys.Contains(gameObject))
        {
            PublicHolder.Instance.GlobalData.AllEnemys.Remove(gameObject);
        }
    }
}
