/*
 * A short-lived trigger, destroyed after 0.3 seconds, that turns each active enemy it touches into
 * energy through the ninja and then sends it DestroySelf.
 */
using UnityEngine;

public class CSI_ThuLine: MonoBehaviour {

    // Use this for initialization
    void Start () {
        Destroy(gameObject,0.3f);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter(Collider collider){
        // Tags must contain "enemy" but not "ninja"; membership in AllSmallEnemys passes false as
        // the third argument, anything else passes true.
        if(collider.tag.Contains("enemy") && !collider.tag.Contains("ninja")){
            if(!collider.gameObject.activeSelf){
                return;
            }
            if(PublicHolder.Instance.GlobalData.AllSmallEnemys.Contains(collider.gameObject)){
                CSNinja.singleNinja.EnemyTurnToEnergy(collider.transform.position,3,false,false);
            }else{
                CSNinja.singleNinja.EnemyTurnToEnergy(collider.transform.position,3,true,false);
            }

            if(collider.gameObject.activeSelf){
                collider.gameObject.SendMessage("DestroySelf");
            }

        }
    }

}
