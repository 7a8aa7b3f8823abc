/*
 * Picks which title animation to play and clamps it to the animations that exist.
 */
using UnityEngine;

public class CSTitleControl : MonoBehaviour {
	public PackedSprite PSTitle;
	public void ShowTitle(TitleName iTitle ,byte _specialTag ,bool isShowSpecial = true){
		string sName = iTitle.ToString();
		int animId = 0;
		// A nonzero tag shown as special uses the last animation only for tag 1. Any other tag
		// leaves animId at 0; for example, tag 2 plays animation 0.
		if (_specialTag != 0) {
			if(isShowSpecial){
				switch (_specialTag) {
				case 1:
					animId = PSTitle.textureAnimations.Length - 1;
					break;
				}
			}else{
				animId = (int)iTitle;
			}
		} else {
			animId = (int)iTitle;
		}
		// For example, title value 12 with 10 animations plays animation 9.
		animId = Mathf.Clamp (animId, 0, PSTitle.textureAnimations.Length - 1);
		PSTitle.DoAnim(animId);
	}
}
