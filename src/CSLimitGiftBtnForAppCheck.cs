/*
 * Holds inspector references to a button transform and its price text, with no behaviour of its
 * own.
 */
using UnityEngine;

public class CSLimitGiftBtnForAppCheck : MonoBehaviour {
	
	public Transform TrBtn;
	
	public SpriteText STPrice;
}
