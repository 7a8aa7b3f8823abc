/*
 * Flies one trail object to target, starting with a random sideways push that decays to zero. On
 * arrival it credits CoinValue through CSNinja.CoinSupplySkill and returns to the
 * CSEnemyInit.qCoinTrail pool. CSCoin sets target and CoinValue and calls ResetCoinTrail each time
 * it takes the object from the pool.
 */
using UnityEngine;

/// <summary>
/// 一个单位金币在出现轨迹时的运动及在消失时的粒子效果
/// </summary>
public class CSCoin_Trail : MonoBehaviour {

    public Transform target;           //设置轨迹金币最终的移动目标
    public int CoinValue;
    public int speed;
    public float x;
    public float y;
    /// <summary>
    /// Makes the arrival branch credit the skill once per flight; ResetCoinTrail clears it for
    /// reuse.
    /// </summary>
    private bool isFirst = false;     //是否是第一个执行该物体第一个产生效果
    private float Dis;                //到忍者距离

    // Update is called once per frame
    void Update()
    {
        if (PublicHolder.Instance.GlobalData == null)
        {
            return;
        }
        if (target != null)
        {
            Dis = (transform.position - target.position).magnitude;
            //只有金币距离目标点的距离大于10时才进行追踪
            if ((transform.position - target.position).magnitude > 10f)
            {
                // The x push shrinks by 0.5 per adjusted second toward 0. A negative y push
                // recovers at 3, six times faster than a positive one.
                if (x > 0.1f)
                {
                    x -= CSNinja.adjustDeltaTime * 0.5f;
                }
                else if (x < -0.1f)
                {
                    x += CSNinja.adjustDeltaTime * 0.5f;
                }
                else
                {
                    x = 0;
                }
                if (y > 0.1f)
                {
                    y -= CSNinja.adjustDeltaTime * 0.5f;
                }
                else if (y < -0.1f)
                {
                    y += CSNinja.adjustDeltaTime * 3f;
                }
                else
                {
                    y = 0;
                }
                // Speed scales up beyond 200 units: at distance 400 the step is doubled.
                transform.position += ((target.position - transform.position).normalized + new Vector3(x, y, 0f)) * CSNinja.adjustDeltaTime * speed * (Dis > 200 ? Dis / 200 : 1);
            }
            else
            {
                if (!isFirst)
                {
                    isFirst = true;
                    CSNinja.singleNinja.CoinSupplySkill(CoinValue);    //如果满足条件就加能量
                    InsertToPool();
                }
            }

            if (PublicHolder.Instance.GlobalData.theGameState == GameState.GameMenu)
            {
                InsertToPool();
            }
        }
    }

    public void ResetCoinTrail()
    {
        // Parenting under target makes the trail follow the target's movement; zeroing local z
        // keeps it in the target's plane.
        transform.parent = target;
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0f);
        x = Random.Range(-1f, 1f);
        y = Random.Range(-2f, 0.8f);
        isFirst = false;
    }

    private void InsertToPool()
    {
        // The pool holds fewer than 15 trails; beyond that the object is destroyed.
        if (CSEnemyInit.qCoinTrail.Count < 15)
        {
            //避免重复入队导致金币轨迹数目越来越多
            if (!CSEnemyInit.qCoinTrail.Contains(gameObject))
            {
                CSEnemyInit.qCoinTrail.Enqueue(gameObject);
            }
            gameObject.SetActive(false);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
