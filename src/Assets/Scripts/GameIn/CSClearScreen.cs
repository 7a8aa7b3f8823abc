/*
 * Clears enemies and handles coins in the area this object covers. Each frame it can pull one
 * nearby coin from the shared AllCoins list toward TrNinja, or collect one at once. While enemy
 * colliders stay inside its trigger, it turns them into ninja energy and removes them. Inspector
 * flags choose the variant: isSatanTianLun spawns one ObjSatanTianLun instead of clearing,
 * isXiaoheiScrollFire swaps destruction for list removal plus a fire effect, and isWaterCircle
 * lets XiaoShimei grant full energy. With isDestroy the object removes itself one second after
 * Start.
 */
using UnityEngine;

/// <summary>
/// 清除屏幕上所占的金币，怪物，子弹
/// </summary>
public class CSClearScreen : MonoBehaviour {

    /// <summary>
    /// 吸引金币的忍者tranform
    /// </summary>
    public Transform TrNinja;
    /// <summary>
    /// When set, Update hands at most one coin per frame within distance over to TrNinja.
    /// </summary>
    public bool isAttractCoin;
    /// <summary>
    /// When set, Update collects at most one coin per frame within distance through
    /// CoinChangeTrail.
    /// </summary>
    public bool isCollideCoin;    //使金币变化循环路径
    public float distance;
    /// <summary>
    /// 如果为撒旦天论则产生很多的天论
    /// </summary>
    public bool isSatanTianLun;
    public GameObject ObjSatanTianLun;
    /// <summary>
    /// Holds the spawned ObjSatanTianLun instance; while it is non-null, repeated trigger stays
    /// spawn nothing more.
    /// </summary>
    private GameObject theTianLunLinker;
    public bool isDestroy;


    public bool isXiaoheiScrollFire; //小黑噬天技能
    public GameObject ObjXiaoheiFire;

    public bool isWaterCircle;  //小时美专属，清除屏幕怪物成能量值

	// Use this for initialization
	void Start () {
        if (isDestroy)
        {
            Destroy(gameObject, 1f);
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (isDestroy)
        {
            // Keeps the object at local z 200 every frame while it waits out its one-second
            // lifetime.
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 200);
        }
        //金币被吸引
        if (isAttractCoin)
        {
            // Claims the first eligible coin: CSCoin is retargeted to fly to TrNinja, the coin is
            // reparented under the camera's parent, and it is taken out of AllCoins. The break
            // right after RemoveAt keeps the loop from skipping the next element and limits the
            // pull to one coin per frame.
            for (int i = 0; i < PublicHolder.Instance.GlobalData.AllCoins.Count; i++)
            {
                if (PublicHolder.Instance.GlobalData.AllCoins[i] != null && PublicHolder.Instance.GlobalData.AllCoins[i].activeSelf
                    && (transform.position - PublicHolder.Instance.GlobalData.AllCoins[i].transform.position).magnitude < distance)
                {
                    PublicHolder.Instance.GlobalData.AllCoins[i].transform.GetComponent<CSCoin>().TargetNinja = TrNinja;
                    PublicHolder.Instance.GlobalData.AllCoins[i].transform.GetComponent<CSCoin>().isToNinja = true;
                    PublicHolder.Instance.GlobalData.AllCoins[i].transform.parent = Camera.mainCamera.transform.parent;
                    PublicHolder.Instance.GlobalData.AllCoins.RemoveAt(i);
                    break;
                }
            }
        }
        //金币变化循环路径
        if (isCollideCoin)
        {
            for (int i = 0; i < PublicHolder.Instance.GlobalData.AllCoins.Count; i++)
            {
                if (PublicHolder.Instance.GlobalData.AllCoins[i] != null && PublicHolder.Instance.GlobalData.AllCoins[i].activeSelf
                    && (transform.position - PublicHolder.Instance.GlobalData.AllCoins[i].transform.position).magnitude < distance)
                {
                    // SendMessage reaches CSCoin's private CoinChangeTrail, which collects the
                    // coin immediately and drops it from AllCoins.
                    PublicHolder.Instance.GlobalData.AllCoins[i].transform.SendMessage("CoinChangeTrail");
                    break;
                }
            }
        }
    }

    void OnTriggerStay(Collider collider)
    {
        // OnTriggerStay runs every physics step while the overlap lasts, so everything below can
        // repeat for the same enemy until it leaves or is removed.
        if (collider.tag.Contains("enemy") && !collider.tag.Contains("ninja"))
        {
            if (!isSatanTianLun)
            {
                if (TrNinja != null)
                {
                    // 扫描到的是怪物
                    if (collider.transform.position.x < CSNinja.singleNinja.csEnemy.TrFixTarget.position.x)    //只收集怪物轨迹在忍者左边的
                    {
                        // Enemies left of the ninja's fixed target become energy. Full energy is
                        // granted only when XiaoShimei uses a water circle and her skin's skill
                        // level reaches xiaoshimeiScrollFire.
                        if (isWaterCircle
                            && PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.XiaoShimei
                            && (int)PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex) >= (int)SkillLevelIndex.xiaoshimeiScrollFire)
                        {
                            //小时美清除屏幕怪物成能量值 最后一个参数为true为满能量
                            TrNinja.GetComponent<CSNinja>().EnemyTurnToEnergy(collider.transform.position, (int)NinjaEnergyOpt.BottleValue, false, true);
                        }
                        else
                        {
                            TrNinja.GetComponent<CSNinja>().EnemyTurnToEnergy(collider.transform.position, (int)NinjaEnergyOpt.BottleValue, false, false);
                        }
                        // Energy is granted before this check, so an inactive enemy still yields
                        // energy but gets no removal message.
                        if (collider.gameObject.activeSelf)
                        {

                            // Normally the enemy destroys itself; with the Xiaohei fire skill it
                            // is only taken off its list and an ObjXiaoheiFire effect spawns at
                            // its position.
                            if (!isXiaoheiScrollFire)
                            {
                                collider.gameObject.SendMessage("DestroySelf");
                            }
                            else
                            {
                                collider.gameObject.SendMessage("RemoveFromList");
                                if (ObjXiaoheiFire != null)
                                    Instantiate(ObjXiaoheiFire, collider.transform.position, Quaternion.identity);
                            }
                        }
                    }
                    else
                    {
                        // Enemies at or right of the ninja's target give no energy. Only enemy_Aim
                        // ones whose CSEnemy_flyBamAim has isChangeParent set are removed, using
                        // the same branch as above.
                        if (collider.tag.Contains("enemy_Aim"))
                        {
                            CSEnemy_flyBamAim tmpScript = collider.GetComponent<CSEnemy_flyBamAim>();
                            if (tmpScript.isChangeParent)
                            {
                                if (!isXiaoheiScrollFire)
                                {
                                    collider.gameObject.SendMessage("DestroySelf");
                                }
                                else
                                {
                                    collider.gameObject.SendMessage("RemoveFromList");
                                    if (ObjXiaoheiFire != null)
                                        Instantiate(ObjXiaoheiFire, collider.transform.position, Quaternion.identity);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // In this mode enemies are left untouched; the first overlap spawns
                // ObjSatanTianLun at its prefab position.
                if (ObjSatanTianLun != null)
                {
                    if (theTianLunLinker == null)
                        theTianLunLinker = (GameObject)Instantiate(ObjSatanTianLun);
                }
            }
        }
    }
}
