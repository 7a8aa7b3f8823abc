/*
 * On start it springs the background's local y scale open to 1 over 0.2 s. After a one-second
 * delay it springs it back to 0, and on completion it destroys this object.
 */
using UnityEngine;

public class CSPurchasedHint : MonoBehaviour {
	public Transform TrCoin;
	public Transform TrJade;
	public Transform TrFish;
	public Transform TrBg;
	// Use this for initialization
	void Start () {
		iTween.ScaleTo(TrBg.gameObject,iTween.Hash("y",1,"time",0.2f,"islocal",true,"easetype",iTween.EaseType.spring));
		iTween.ScaleTo(TrBg.gameObject,iTween.Hash("y",0,"time",0.2f,"delay",1.0f, "islocal",true,"easetype", 
		                                           iTween.EaseType.spring,"oncomplete","DestroySelf","oncompletetarget",this.gameObject));
	}
	private void DestroySelf(){
		Destroy(this.gameObject);
	}
}
