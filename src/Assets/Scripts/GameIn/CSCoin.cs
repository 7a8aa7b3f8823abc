/*
 * Drives one coin from spawn to collection. ResetData sets its height, value and target, registers
 * it in AllCoins and counts it in CoinBonus. Update scrolls it, or flies it straight to
 * TargetNinja once isToNinja is set. CoinChangeTrail collects it and emits pooled CSCoin_Trail
 * objects toward the ninja's TrCoinDes. DestroySelf returns normal coins to the CSEnemyInit.qCoins
 * pool, so a reused coin goes through InitialData, which clears old values before ResetData runs
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 金币(非吸引)类控制类单金币的出场时的运动
/// 包括 忍者吃掉金币的处理 金币位置的异常性问题处理 
/// </summary>
public class CSCoin : MonoBehaviour {

    public GameObject p_coinget;
    public GameObject p_coinTrail;
    public PackedSprite PSCoin;
    public float SpeedFactor = 1f;
    public float Curve = 1f;
    public float CurTime = 1f;
    public Transform target;
    private Transform myTrans;
    public int flMoveFactor;         //运行权值

    /// <summary>
    /// Set by CSClearScreen so Update flies the coin toward TargetNinja instead of scrolling it.
    /// </summary>
    public bool isToNinja = false;
    public Transform TargetNinja;

    /// <summary>
    /// Kept in 1..3 for non-big coins; PSCoin's animation index is coinValue minus one, and 0 makes
    /// ResetData pick a random value.
    /// </summary>
    public int coinValue;        //一个金币的价值

    /// <summary>
    /// World y the coin is placed at; 0 makes ResetData pick a whole value from -72 to 99.
    /// </summary>
    public float Height;          //自己的高度

    public bool isBigCoin;
    public bool isSingleCoin;
    /// <summary>
    /// Key of the CoinBonus block that counts this coin at spawn and counts it down at collection.
    /// </summary>
    public int iCoinTag;

    //因为有波浪形路径的存在，所以三种金币都必须是StationaryCoin脚本 因此isSingleCoin和isBigCoin勾选为普通金币

    private float angle;            //大金币运行的角度
    public Transform TrFollowTarget;
    public float disgap;
    /// <summary>
    /// Set when XiaoShimei's skill applies to a gold coin: the coin counts at silver value and
    /// switches to the silver animation near the ninja.
    /// </summary>
    private bool isXiaoShiMeiChangeSilverCoin = false;

	// Use this for initialization
	void Start () {
        ResetData();
	}

    public void InitialData()
    {
        //这里是为了初始化这个金币的参数 要不然上次释放了金币的参数就会残留下来
        Height = 0;
        coinValue = 0;
        isToNinja = false;
        TrFollowTarget = null;
        Invoke("ResetData", 0.02f);
    }

    public void ResetData()
    {
        isXiaoShiMeiChangeSilverCoin = false;
        if (Height == 0)
        {
            Height = Random.Range(-72, 100);
        }

        if (coinValue == 0)
        {
            // Integer Random.Range excludes the upper bound, giving 1, 2 or 3.
            coinValue = Random.Range(1, 4);
        }

        if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.XiaoShimei
                            && coinValue == (int)CoinType.GoldCoin
                            && (int)PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex) >= (int)SkillLevelIndex.onlySkill)
        {
            isXiaoShiMeiChangeSilverCoin = true;
        }

        if (!isBigCoin)
        {
            // Out-of-range values fall back to 1 (a preset 5 becomes 1), so coinValue - 1 stays a
            // valid animation index.
            if (coinValue < 1 || coinValue >= 4)
            {
                coinValue = 1;
            }

            if (PSCoin != null)
            {
                PSCoin.defaultAnim = coinValue - 1;
                PSCoin.DoAnim(coinValue - 1);
            }
            //出现的时候就进行计数
            AddValue2BonusSystem();
        }

        // Without a retargeting ninja the CSNinja singleton is used; trails fly to that ninja's
        // TrCoinDes.
        if (TargetNinja == null)
        {
            TargetNinja = CSNinja.singleNinja.transform;
        }
        target = TargetNinja.GetComponent<CSNinja>().TrCoinDes;

        PublicHolder.Instance.GlobalData.AllCoins.Add(gameObject);            //记录金币
        myTrans = transform;

        if (isSingleCoin || isBigCoin)
        {
            // Places the coin at TrFollowTarget's x plus disgap unless the target is named
            // TrLastTarget; otherwise only y changes to Height.
            if (TrFollowTarget != null && !TrFollowTarget.name.Contains("TrLastTarget"))
            {
                myTrans.position = new Vector3(TrFollowTarget.transform.position.x + disgap, Height, 0);
            }
            else
            {
                myTrans.position = new Vector3(myTrans.position.x, Height, 0);
            }
        }

    }

    //计数器
    private void AddValue2BonusSystem()
    {
        uint coinValue2Count = 0;
        // Gold counts 10, silver 20 and stone 30, and a XiaoShimei-changed gold coin counts 20.
        // Unknown values return without recording anything.
        switch (coinValue)
        {
            case (int)CoinType.GoldCoin:
                coinValue2Count = 10;
                break;
            case (int)CoinType.SilverCoin:
                coinValue2Count = 20;
                break;
            case (int)CoinType.StoneCoin:
                coinValue2Count = 30;
                break;
            default:
                coinValue2Count = 10;
                return;
        }

        if (isXiaoShiMeiChangeSilverCoin && coinValue2Count == 10)
        {
            coinValue2Count = 20;
        }

        PublicHolder.Instance.GlobalData.CoinBonus.AddBlockUnit(iCoinTag, coinValue2Count);
    }

    // Update is called once per frame
    void Update()
    {
        if (PublicHolder.Instance.GlobalData == null)
        {
            return;
        }
        if (PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming)
        {
            //for coin not to be clicked out of bottom
            if (TargetNinja == null)
            {
                // With no target the coin is collected at once, and CoinChangeTrail falls back to
                // the singleton ninja.
                CoinChangeTrail();
                return;
            }

            if (isXiaoShiMeiChangeSilverCoin)
            {
                // Fires once: with the ninja at x 0, a coin at 149 clears the flag and plays the
                // silver animation.
                if (myTrans.position.x < TargetNinja.position.x + 150)
                {
                    isXiaoShiMeiChangeSilverCoin = false;
                    if (!isBigCoin && PSCoin != null)
                    {
                        PSCoin.DoAnim((int)CoinType.SilverCoin - 1);
                    }
                }
            }

            if (isToNinja)
            {
                // Moves 500 units per adjusted second until within 30 units, then collects; a 0.02
                // step covers 10 units.
                if ((myTrans.position - TargetNinja.position).magnitude >= 30)
                {
                    myTrans.position += ((TargetNinja.position - myTrans.position).normalized) * CSNinja.adjustDeltaTime * 500;
                }
                else
                {
                    CoinChangeTrail();
                }
            }
            else
            {
                if (isBigCoin)
                {
                    //大金币正弦形浮动
                    angle += CSNinja.adjustDeltaTime * 3.1415926f * CurTime;
                    // At 240 or more right of the camera the big coin scrolls like normal coins;
                    // nearer in, it drifts by 50 - 50*SpeedFactor, which is zero at the default 1.
                    if (myTrans.position.x >= (Camera.mainCamera.transform.position.x + 240))
                    {
                        myTrans.position += Vector3.right * CSNinja.adjustDeltaTime * (100 - PublicHolder.Instance.GlobalData.flBaseMoveRate * PublicHolder.Instance.GlobalData.flmoveRate);
                    }
                    else
                    {
                        myTrans.position += new Vector3((50 - 50 * SpeedFactor) * CSNinja.adjustDeltaTime, 0, 0);
                    }
                    myTrans.position = new Vector3(myTrans.position.x, Height + Mathf.Sin(angle) * Curve, myTrans.position.z);
                }
                else
                {
                    //自动移动
                    if (!CSNinja.isChangingBG)
                    {
                        // Net x speed is 100 minus flBaseMoveRate times flmoveRate; for example,
                        // rates 2 and 100 give -100, a leftward drift.
                        myTrans.position += Vector3.right * CSNinja.adjustDeltaTime * (100 - PublicHolder.Instance.GlobalData.flBaseMoveRate * PublicHolder.Instance.GlobalData.flmoveRate);
                    }
                    else
                    {
                        // During a background change coins slide left at a fixed 350.
                        myTrans.position += Vector3.left * CSNinja.adjustDeltaTime * 350;
                    }

                }
            }
            //如果这个物体被移除掉摄像机看的视野
            if (Camera.mainCamera.transform.position.x - myTrans.position.x > 400)
            {
                // Coins more than 400 units behind the camera are recycled.
                DestroySelf();
            }
        }

        if (PublicHolder.Instance.GlobalData.theGameState == GameState.GameMenu)
        {
            DestroySelf();
        }
    }

    //变金币
    private void CoinChangeTrail()
    {
        // Collection counts the coin on the ninja, plays the eat head animation and sound, and
        // spawns p_coinget before emitting trails.
        CSNinja.singleNinja.CoinCount++;
        if (TargetNinja == null)
        {
            TargetNinja = CSNinja.singleNinja.transform;
        }
        CSNinja.singleNinja.PlayNinjaHeadAnim((int)NinjaHeadAnim.eat, 0.5f);
        // The sound flag is false only when the ninja's y is exactly one of these two values.
        if (TargetNinja.position.y == -32 || TargetNinja.position.y == -78)
        {
            CSAudioControl.singleAudio.PlayCoinGet(false);
        }
        else
        {
            CSAudioControl.singleAudio.PlayCoinGet(true);
        }

        Instantiate(p_coinget, transform.position, Quaternion.identity);
        int iCount = 1;
        // A big coin emits 10 trails of value 1 and is not tracked by CoinBonus; a normal coin
        // emits one trail with its own value and counts down its block.
        if (isBigCoin)
        {
            iCount = 10;
            coinValue = 1;
        }
        else
        {
            PublicHolder.Instance.GlobalData.CoinBonus.CountDown(iCoinTag);
        }
        GameObject objCoinTrail = null;
        for (int i = 0; i < iCount; i++)
        {
            // Trails come from the qCoinTrail pool when possible; a destroyed pooled entry is
            // skipped, so that iteration emits nothing.
            if (CSEnemyInit.qCoinTrail.Count <= 0)
            {
                objCoinTrail = (GameObject)Instantiate(p_coinTrail, transform.position + new Vector3(0, 0, -100), Quaternion.identity);
            }
            else
            {
                objCoinTrail = CSEnemyInit.qCoinTrail.Dequeue();
                if (objCoinTrail == null)
                {
                    continue;
                }
                objCoinTrail.transform.position = transform.position + new Vector3(0, 0, -100);
                objCoinTrail.SetActive(true);
            }
            CSCoin_Trail csCoinTrail = objCoinTrail.GetComponent<CSCoin_Trail>();
            csCoinTrail.CoinValue = coinValue;
            csCoinTrail.target = target;
            csCoinTrail.ResetCoinTrail();
        }

        DestroySelf();
    }

    private void DestroySelf()
    {
        if (PublicHolder.Instance.GlobalData.AllCoins.Contains(gameObject))
        {
            PublicHolder.Instance.GlobalData.AllCoins.Remove(gameObject);
        }
        // Up to 21 normal coins are pooled, since enqueueing still happens at a count of 20. Big
        // coins and overflow are destroyed, which runs OnDestroy.
        if (CSEnemyInit.qCoins.Count <= 20 && !isBigCoin)
        {
            CSEnemyInit.qCoins.Enqueue(gameObject);
            gameObject.SetActive(false);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Target of the RemoveFromList message, recycling the coin through DestroySelf.
    /// </summary>
    private void RemoveFromList()
    {
        DestroySelf();
    }

    private void OnDestroy()
    {
        // GlobalData can be null at teardown, in which case the list cleanup is skipped.
        if (PublicHolder.Instance.GlobalData != null)
        {
            if (PublicHolder.Instance.GlobalData.AllCoins.Contains(gameObject))
            {
                PublicHolder.Instance.GlobalData.AllCoins.Remove(gameObject);
            }
        }
    }
}
