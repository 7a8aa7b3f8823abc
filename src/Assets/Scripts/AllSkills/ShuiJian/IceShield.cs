/*
 * Trigger handler for the ice shield: an enemy-tagged collider not also tagged ninja that lies
 * left of the enemy fix target is turned into energy and destroyed if still active, while an
 * enemy_Aim collider elsewhere is destroyed only when its isChangeParent is set.
 */
using UnityEngine;

public class IceShield : MonoBehaviour 
{

    void OnTriggerEnter(Collider collider)
    {
        if (collider.tag.Contains("enemy") &&
            !collider.tag.Contains("ninja"))
        {
            if (collider.transform.position.x < CSNinja.singleNinja.csEnemy.TrFixTarget.position.x)
            {
                CSNinja.singleNinja.EnemyTurnToEnergy(collider.transform.position, 3, false, false);
                if (collider.gameObject.activeSelf)
                {
                    collider.gameObject.SendMessage("DestroySelf");
                }
            }
            else if(collider.tag.Contains("enemy_Aim"))
            {
                CSEnemy_flyBamAim _temp = collider.GetComponent<CSEnemy_flyBamAim>();
                if(_temp.isChangeParent)
                {
                    collider.gameObject.SendMessage("DestroySelf"); 
                }
            }

        }
    }
	
}
