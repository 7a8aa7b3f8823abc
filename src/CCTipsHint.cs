/*
 * A badge that, every frame and also in edit mode, mirrors HintBadgeNum. A value of zero or less
 * hides both dots and clears the text. NoTextType shows only a shrunken small dot. Otherwise the
 * number goes into TargetSprite and picks the small or large dot.
 */
using UnityEngine;

/// <summary>
/// A tips hint.Control the context animation and the number is shown
/// </summary>
[ExecuteInEditMode]
public class CCTipsHint : MonoBehaviour
{
    public SpriteText TargetSprite ;
    public PackedSprite HintDotSmall ;
    public PackedSprite HintDotLarge ;
    public int HintBadgeNum = 0 ;
	public bool NoTextType = false ;
	// Use this for initialization
	void Start () {
		HintDotLarge.gameObject.SetActive(false) ;
	}
	
	// Update is called once per frame
	void Update () {
		if ( HintBadgeNum <= 0 ) {
			HintDotSmall.gameObject.SetActive(false) ;
			HintDotLarge.gameObject.SetActive(false) ;
			
		    if ( TargetSprite ) {
				TargetSprite.Text = string.Empty ;
			}
			return ;
		}
		if ( NoTextType) {
			if ( TargetSprite ) {
		       TargetSprite.gameObject.SetActive(false) ;
		    }
			HintDotSmall.transform.localScale = new Vector3(0.75f,0.75f,1) ;
		    HintDotSmall.gameObject.SetActive(true) ;
		    HintDotLarge.gameObject.SetActive(false) ;
		} else {
			if (TargetSprite == null && NoTextType == false ) {
				return ;
			}
	        TargetSprite.gameObject.SetActive(true) ;
	        string str = HintBadgeNum.ToString() ;
	        // Numbers above 99 are capped, e.g. 150 shows "99" with the large dot, while 7 shows
	        // "7" with the small dot.
	        if (HintBadgeNum > 99) {
	            str = "99" ;
	        }
	        TargetSprite.Text = str ;
	        if (str.Length == 1) {
				HintDotSmall.transform.localScale = Vector3.one ;
	            HintDotSmall.gameObject.SetActive(true) ;
	            HintDotLarge.gameObject.SetActive(false) ;
	        } else {
	            HintDotSmall.gameObject.SetActive(false) ;
	            HintDotLarge.gameObject.SetActive(true) ;
	        }
		}
	}
}
