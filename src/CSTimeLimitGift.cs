/*
 * Places a time-limited gift icon above the war-entry button. Every 60th frame it asks the shared
 * LimitGift whether time is up and removes itself if so. A click opens the gift interface.
 */
using UnityEngine;

public class CSTimeLimitGift : MonoBehaviour {
	
	public GameObject ObjLimitGiftInterface;
	// Use this for initialization
	void Start () {
		print(" time gift start");
		transform.parent = CSBtnManager.singleBtnManager.ObjNinjaWarEntry.transform;
		transform.localPosition = new Vector3(0,58,0);
	}
	
	// Update is called once per frame
	void Update () {
		// Checking only on frames divisible by 60 keeps the time check out of most frames.
		if(Time.frameCount % 60 == 0){
			// With no gift data the icon simply stays.
			if(PublicHolder.Instance.GlobalData.LimitGift != null){
				if(PublicHolder.Instance.GlobalData.LimitGift.CheckIfTimeUp()){
					Destroy(gameObject);
				}
			}
		}
	}
	
	/// <summary>
	/// Each click creates a new interface instance.
	/// </summary>
	void ClickTimeLimitGift(){
		Instantiate(ObjLimitGiftInterface);
	}
	
	void OnDestroy(){
		print(" not to be destroy time gift ");
	}
}
