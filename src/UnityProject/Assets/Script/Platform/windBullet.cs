/*
 * Moves one wind projectile that homes on the Target set by CSWindBlade, kills it on arrival, then
 * flies straight on until it leaves the camera area or the game ends. Trigger contacts also
 * destroy enemies along the way, so one bullet can kill more than its target.
 */
using UnityEngine;


//止水技能的攻击物
public class CSWindBullet : MonoBehaviour
{

    #region 成员
    public Transform Target;
    /// <summary>
    /// At the default of 0 the bullet does not move.
    /// </summary>
    public int speed = 0;

    public Vector3 Nor3;
    public bool isAttackingEnemy;

	public AudioSource Au_WindShot;
    #endregion

    #region 逻辑
    void Start()
    {
        isAttackingEnemy = true;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * 3, "time", 2f));
        // Starting direction is +x, used if the target is gone before the first homing step.
        Nor3 = new Vector3(1, 0, 0);
		if( PublicHolder.Instance.GlobalData.isSoundEffect )
		{
			Instantiate(Au_WindShot);
		}
    }

    void Update()
    {
        if (isAttackingEnemy)
        {
            if (Target != null && Target.gameObject.activeInHierarchy)
            {
                //向着Enemy圆心行进
                if ((new Vector3(Target.position.x, Target.position.y, 0) - new Vector3(transform.position.x, transform.position.y, 0)).magnitude > 50f)
                {
                    transform.LookAt(Target.transform, Vector3.right);
                    // Recomputed each frame to follow a moving target; the last value carries the
                    // straight flight afterwards.
                    Nor3 = (new Vector3(Target.position.x, Target.position.y, 0) - new Vector3(transform.position.x, transform.position.y, 0)).normalized;
                    transform.position += Nor3 * speed * CSNinja.adjustDeltaTime;
                }
                else
                {
                    TouchTarget();
                }
            }
            else
            {
                isAttackingEnemy = false;
			}
        }
        else
        {
            transform.position += Nor3 * speed * CSNinja.adjustDeltaTime;

            // Destroyed once 300 units from the main camera in x or 200 in y, or on game over.
            if (Mathf.Abs(transform.position.x - Camera.mainCamera.transform.position.x) >= 300f ||
                Mathf.Abs(transform.position.y - Camera.mainCamera.transform.position.y) >= 200f || PublicHolder.Instance.GlobalData.theGameState == GameState.GameOver)
            {
                Destroy(gameObject);
            }
        }
    }

    void TouchTarget()
    {
        Nor3.Normalize();
        isAttackingEnemy = false;

        if (Target != null)
        {
            // Big enemies are checked first and pass true as the third argument; a target in
            // neither list is left alone.
            if (PublicHolder.Instance.GlobalData.AllEnemys.Contains(Target.gameObject))
            {
                CSNinja.singleNinja.EnemyTurnToEnergy(Target.position, 3, true, false);
                Target.gameObject.SendMessage("DestroySelf");
            }
            else if (PublicHolder.Instance.GlobalData.AllSmallEnemys.Contains(Target.gameObject))
            {
                CSNinja.singleNinja.EnemyTurnToEnergy(Target.position, 3, false, false);
                Target.gameObject.SendMessage("DestroySelf");
            }
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.tag.Contains("enemy") && !collider.tag.Contains("ninja"))
        {
            // Left of TrFixTarget a contact grants energy and DestroySelf is sent only if the
            // object is still active; beyond it only an enemy_Aim with isChangeParent set is
            // destroyed, with no energy.
            if (collider.transform.position.x < CSNinja.singleNinja.csEnemy.TrFixTarget.position.x)
            {
                CSNinja.singleNinja.EnemyTurnToEnergy(collider.transform.position, 3, false, false);
                if (collider.gameObject.activeSelf)
                {
                    collider.gameObject.SendMessage("DestroySelf");
                }
            }
            else
            {
                if (collider.tag.Contains("enemy_Aim"))
                {
                    CSEnemy_flyBamAim tempAmi = collider.GetComponent<CSEnemy_flyBamAim>();
                    if (tempAmi.isChangeParent)
                    {
                        collider.gameObject.SendMessage("DestroySelf");
                    }
                }
            }
        }
    }
    #endregion
}
