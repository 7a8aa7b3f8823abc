/*
 * Pickup placed at TrFollowTarget that drifts along x during play. Once it comes within 20 units
 * of the ninja's x, its crystal explodes with a sound and the horn homes onto the ninja. On
 * reaching the ninja, the horn calls GoToNewScene with Distance and is destroyed.
 */
using UnityEngine;

public class CSI_horn: MonoBehaviour {

    public Transform TrNinja;

    public Transform TrHorn;

    public Transform TrCrystal;

    public Transform TrFollowTarget;

    private Transform myTrans;

    private bool isPassNinja;

    private bool isToNinja;

    public float angle;

    public int Distance;
    public GameObject ObjExp;

    void Start () {
        myTrans = this.transform;
        myTrans.position = TrFollowTarget.position;
    }
	
	// Update is called once per frame
	void Update () {
        if(PublicHolder.Instance.GlobalData == null){
            return;
        }
        if(TrNinja != null && PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming){
            if(!isPassNinja){
                // Triggers once, as soon as this object's x is less than the ninja's x plus 20.
                if(myTrans.position.x < TrNinja.position.x + 20){
                    Instantiate(ObjExp,TrCrystal.position,Quaternion.identity);
                    Destroy(TrCrystal.gameObject);
                    CSAudioControl.singleAudio.PlayAu_ZhenYuanExp();
                    isPassNinja = true;
                    isToNinja = true;
                }
            }
            if(isToNinja){
                    if((TrHorn.position - TrNinja.position).magnitude >= 20){
                        TrHorn.position += (TrNinja.position - TrHorn.position).normalized * CSNinja.adjustDeltaTime * 500;
                        // Snaps the horn to the ninja's x every frame, so only the vertical and
                        // depth gap actually closes.
                        TrHorn.position = new Vector3(TrNinja.position.x,TrHorn.position.y,TrHorn.position.z);
                    }else{
                        TrNinja.GetComponent<CSNinja>().GoToNewScene(Distance);
                        Destroy(TrHorn.gameObject);
                        isToNinja = false;
                    }
            }
            // Drift speed is 100 minus the product of the two move rates; a product of 100 holds
            // it still, and a larger product moves it left.
            myTrans.position += Vector3.right * CSNinja.adjustDeltaTime * (100 - (PublicHolder.Instance.GlobalData.flBaseMoveRate * PublicHolder.Instance.GlobalData.flmoveRate));
        }
        // && binds tighter than ||, so returning to GameMenu destroys the object even while it is
        // homing.
        if(myTrans.position.x < Camera.mainCamera.transform.position.x - 300 && !isToNinja || PublicHolder.Instance.GlobalData.theGameState == GameState.GameMenu){
            Destroy(gameObject);
        }
	}
}
