/*
 * Runs a ring of blades spawned by the ninja's skill. Start reads the skill duration and the
 * weapon count (clamped to 3..8), spreads that many arms evenly and starts a matching timed drain
 * on the skill gauge. While the ninja lives, each frame active arms pull nearby coins toward the
 * ninja, and enemies in range trigger LinkTianLunEnemy, which keeps one linker object. When the
 * timer runs out, the ring shrinks to nothing, clears the screen and destroys itself; OnDestroy
 * also removes the linker.
 */
using UnityEngine;

/// <summary>
/// 风车尖（火慈禁乱咒）
/// </summary>
public class CSTianLun : MonoBehaviour
{
    public int iMaxTLNum;
    /// <summary>
    /// Stored offset by myfloatSecretor; read and write it through HaveTLTime.
    /// </summary>
    private float   mHaveTLTime;
    public Transform TrNinja;
    public Transform[] TrTLParent;
    public Transform[] TrTLChild;
    private bool isDestroy = false;

    public GameObject ObjTianLunLinker;
    private GameObject theTianLunLinker;
	
	public AudioSource Au_BuddaTrigger;
	
	// Use this for initialization
	void Start () {
        HaveTLTime = PublicHolder.Instance.GlobalData.ninjaInUse.GetWeaponSkillTime();
        iMaxTLNum = (int)PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.count;
		// For example, a count of 10 becomes 8 and 1 becomes 3. The result indexes TrTLParent and
		// TrTLChild, so both arrays need at least that many entries.
		iMaxTLNum = Mathf.Clamp(iMaxTLNum,3,8);
		InitiateTianLun();
		// The skill gauge drains over the same duration as the ring lasts.
		CSNinja.singleNinja.csSkillUp.StartEmptySoulBlock(true,HaveTLTime);
		Invoke("PlayTianLunTriggerSound",0.1f);
	}
	
	void PlayTianLunTriggerSound(){
		if(PublicHolder.Instance.GlobalData.isSoundEffect){
			Instantiate(Au_BuddaTrigger);		}
	}
	
	// Update is called once per frame
	void Update () {
        if (!CSNinja.singleNinja.isDying)
        {
            // A claimed coin is retargeted to the arm, moved under the camera's parent and removed
            // from AllCoins, so only one arm takes each coin.
            for (int i = 0; i < PublicHolder.Instance.GlobalData.AllCoins.Count; i++)
            {
                for (int y = 0; y < iMaxTLNum; y++)
                {
                    if (TrTLChild[y].gameObject.active)
                    {
						if(PublicHolder.Instance.GlobalData.AllCoins[i] != null){
	                        // A full 3D distance, z included, with a pickup radius of 60.
	                        if ((TrTLChild[y].position - PublicHolder.Instance.GlobalData.AllCoins[i].transform.position).magnitude < 60f)
	                        {
	                            PublicHolder.Instance.GlobalData.AllCoins[i].transform.GetComponent<CSCoin>().TargetNinja =
	                                TrTLChild[y];
	                            PublicHolder.Instance.GlobalData.AllCoins[i].transform.GetComponent<CSCoin>().isToNinja = true;
	                            PublicHolder.Instance.GlobalData.AllCoins[i].transform.parent = Camera.mainCamera.transform.parent;
	                            PublicHolder.Instance.GlobalData.AllCoins.RemoveAt(i);
	                            break;
	                        }
						}
                    }
                }
            }
			
			//联接小怪
			for(int i=0;i<PublicHolder.Instance.GlobalData.AllSmallEnemys.Count;i++){
				for(int y = 0;y< iMaxTLNum ;y++){
					if(TrTLChild[y].gameObject.active){
						if(PublicHolder.Instance.GlobalData.AllSmallEnemys[i] != null){
	                        // Small enemies use a tighter radius of 20. The break stops checking
	                        // other arms for this enemy once one arm is close.
	                        if ((TrTLChild[y].position - PublicHolder.Instance.GlobalData.AllSmallEnemys[i].transform.position).magnitude < 20f)
	                        {
								if(PublicHolder.Instance.GlobalData.AllSmallEnemys[i].activeSelf){
	                            	LinkTianLunEnemy();
								}
	                            break;
	                        }
						}
					}
				}
			}
			
            for (int i = 0; i < PublicHolder.Instance.GlobalData.AllEnemys.Count; i++)
            {
                for (int y = 0; y < iMaxTLNum; y++)
                {
                    if (TrTLChild[y].gameObject.active)
                    {
						if(PublicHolder.Instance.GlobalData.AllEnemys[i] != null){
                        	// Enemies are measured in x and y only, with a radius of 50. Any enemy
                        	// that has the ninja as a descendant is skipped.
                        	if ((new Vector3(TrTLChild[y].position.x, TrTLChild[y].position.y, 0) - new Vector3(PublicHolder.Instance.GlobalData.AllEnemys[i].transform.position.x, PublicHolder.Instance.GlobalData.AllEnemys[i].transform.position.y, 0)).magnitude < 50f && !TrNinja.IsChildOf(PublicHolder.Instance.GlobalData.AllEnemys[i].transform))
                        	{
								if(PublicHolder.Instance.GlobalData.AllEnemys[i].activeSelf){
	                            	LinkTianLunEnemy();
								}
	                            break;
	                    	}
						}
                    }
                }
            }
        }
        // The timer runs and skill time is recorded even while the ninja is dying.
        HaveTLTime -= CSNinja.adjustDeltaTime;
		CSNinja.singleNinja.AddSkillTime(DictionarySkillTime.FanZunJian,CSNinja.adjustDeltaTime);
        // isDestroy makes sure the shrink tween and its DestroySelf callback start only once.
        if (HaveTLTime <= 0 && !isDestroy)
        {
			isDestroy = true;
            iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.3f, "oncomplete", "DestroySelf", "oncompletetarget", gameObject));
        }
	}

    public void LinkTianLunEnemy()
    {
		print(" link Tianlun enemy"+Time.realtimeSinceStartup);
        // A live linker is reused, so repeated triggers only refresh its hit count. Once the
        // linker has destroyed itself, it compares equal to null and a new one is made.
        if (theTianLunLinker == null)
        {
            theTianLunLinker = Instantiate(ObjTianLunLinker) as GameObject;
        }
		// Maps arm count to chain hits: 3 gives 3, 4 gives 4, and anything from 5 to 8 gives 5.
		int iTargetNum = 3;
		switch(iMaxTLNum){
		case 3:
			iTargetNum = 3;
			break;
		case 4:
			iTargetNum = 4;
			break;
		case 5:
			iTargetNum = 5;
			break;
		default:
			iTargetNum = 5;
			break;
		}
        theTianLunLinker.GetComponent<CSTianLunLinker>().iMaxHitCount = iTargetNum;
    }

    void DestroySelf()
    {
        // Screen clearing runs only while TrNinja is still assigned.
        if (TrNinja != null)
        {
            CSNinja.singleNinja.ClearScreen(false);
        }
        Destroy(gameObject);
    }

    void InitiateTianLun(){
		isDestroy = false;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 1f, "easetype", iTween.EaseType.spring));
        for (int i = 0; i < iMaxTLNum; i++)
        {
            TrTLParent[i].gameObject.SetActiveRecursively(true);
            // The integer division sets the spacing: 8 arms gives 45 degrees each, and 7 arms
            // gives 51, leaving a wider last gap.
            TrTLParent[i].localEulerAngles = new Vector3(0, 0, 360 / iMaxTLNum * i);
        }
        // Arms beyond the clamped count are switched off.
        for (int i = iMaxTLNum; i < TrTLParent.Length; i++)
        {
            TrTLParent[i].gameObject.SetActiveRecursively(false);
        }
    }
	
	void OnDestroy(){
		if(theTianLunLinker != null){
			Destroy(theTianLunLinker);
		}
	}
	
	/// <summary>
	/// The offset is added on read and removed on write, so the stored field never holds the plain
	/// value, while reads return what was set.
	/// </summary>
	public float HaveTLTime
    {
        get { return (mHaveTLTime + PublicHolder.Instance.GlobalData.myfloatSecretor); }
        set { mHaveTLTime = value - PublicHolder.Instance.GlobalData.myfloatSecretor; }
    }
}
