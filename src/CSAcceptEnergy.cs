/*
 * A confirmation popup pinned to the main camera: reject records the flag, sends status 1 to the
 * server, refreshes the friends list and closes; cancel only closes.
 */
using UnityEngine;

public class CSAcceptEnergy : MonoBehaviour {
	
	public Vector3 vPosOnCamera ;
	
	void Start() {
		transform.parent = Camera.mainCamera.transform ;
		transform.localPosition = vPosOnCamera ;
	}
	
	private void ClickRejectEnergy() {
		PublicHolder.Instance.GlobalData.isRejectReceiveEnergy = true ;
		PublicHolder.Instance.GlobalData.client.SetRejectEnergyStatus(PublicHolder.Instance.GlobalData.myId,1,false) ;
		CSNinja.singleNinja.SLFriendsList.ForceUpdate() ;
		Destroy(gameObject) ;
	}
	
	private void ClickCancel() {
		Destroy(gameObject) ;
	}
}
