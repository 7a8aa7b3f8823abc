/*
 * Shows the purchase panel for the shared LimitGift. It destroys itself when no gift exists;
 * otherwise it pins itself to the camera and fills its text fields from the gift. When message
 * payment is off, that option is hidden and the jade button is centred.
 */
using UnityEngine;

public class CSTimeLimitInterface : MonoBehaviour {
	public Vector3 vPosOnCamera;
	public SpriteText 	STTitle, STDisapperDescribe, STContent, STLeftCount, STOriginalPrice;
	public CCNumericSprite	STJadeCost;
	public Transform TrMessagePay,TrJadePay;
	public string[] sErrorDescribe; 
	public GameObject ObjReward;
	// Use this for initialization
	void Start () {
		// The early return keeps the field filling below from touching a missing gift.
		if(PublicHolder.Instance.GlobalData.LimitGift == null){
			Destroy(gameObject);
			return;
		}
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
		CSGlobalData.TimeLimitGift gift = PublicHolder.Instance.GlobalData.LimitGift;
		STTitle.Text = gift.Title;
		STDisapperDescribe.Text = gift.DisappearDescribe;
		STContent.Text = gift.Content;
		// Numbers are turned into text by concatenating them with an empty string.
		STLeftCount.Text = gift.BuyCountLeft+"";
		STJadeCost.Text = gift.JadeCost+"";
		STOriginalPrice.Text = gift.ShowValue;
		if(! gift.IsMessagePayOpen){
			TrMessagePay.gameObject.SetActive(false);
			// Setting x to 0 centres the jade button alone while keeping its y and z.
			TrJadePay.localPosition = new Vector3(0,TrJadePay.localPosition.y,TrJadePay.localPosition.z);
		}
	}
	
	/// <summary>
	/// Closing only destroys the panel; the gift data stays.
	/// </summary>
	void ClickCloseTimeGift(){
		Destroy(gameObject);
	}
}
