/*
 * Moves an ice projectile right by Speed units per adjusted second and destroys it once it is 300
 * units past the camera's x. When it hits an enemy-tagged collider, it turns enemies left of the
 * fix target into energy and destroys them, and it destroys a parent-changed enemy_Aim enemy. The
 * bullet itself is destroyed on every such hit.
 */
using System;
using System.Linq;
using UnityEngine;

public class CSIceBullet : MonoBehaviour
{
    public Transform TrNinja;
    private Transform myTrans;
    public int Speed;

    // Use this for initialization
    void Start()
    {
        TrNinja = CSNinja.singleNinja.transform;
        myTrans = transform;
    }

    // Update is called once per frame
    void Update()
    {
        myTrans.position += new Vector3(Speed * CSNinja.adjustDeltaTime, 0f, 0f);
        if (myTrans.position.x > Camera.mainCamera.transform.position.x + 300f)
        {
            DestroySelf();
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        // Both checks match substrings, so any tag containing "enemy" counts unless it also
        // contains "ninja".
        if (collider.tag.Contains("enemy") && !collider.tag.Contains("ninja"))
        {
            if (TrNinja != null)
            {
                // Only enemies left of the csEnemy fix target's x are converted; at or beyond it,
                // only the enemy_Aim case below can remove the enemy.
                if (collider.transform.position.x < CSNinja.singleNinja.csEnemy.TrFixTarget.position.x)
                {
                    // The final argument is true only for XiaoShimei whose skill level index for
                    // the current skin is 2 or more.
                    if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.XiaoShimei && (int)PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex) >= 2)
                    {
                        TrNinja.GetComponent<CSNinja>().EnemyTurnToEnergy(collider.transform.position, 3, false, true);
                    }
                    else
                    {
                        TrNinja.GetComponent<CSNinja>().EnemyTurnToEnergy(collider.transform.position, 3, false, false);
                    }

                    if (collider.gameObject.activeSelf)
                    {
                        collider.gameObject.SendMessage("DestroySelf");
                    }
                }
                else
                {
                    if (collider.tag.Contains("enemy_Aim"))
                    {
                        CSEnemy_flyBamAim B = collider.GetComponent<CSEnemy_flyBamAim>();
                        if (B.isChangeParent)
                        {
                            collider.gameObject.SendMessage("DestroySelf");
                        }
                    }
                }
                Destroy(gameObject);
            }
        }
    }

    void DestroySelf()
    {
        Destroy(gameObject);
    }
}
