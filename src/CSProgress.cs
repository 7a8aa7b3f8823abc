/*
 * Drives a horizontal progress bar. ShowProgress scrolls the bar's texture offset and slides its
 * transform by the filled fraction, and writes either a "current/max" label or a percent label.
 * With isAnim it also starts an iTween value tween, whose per-frame callback UpdatePerformDisplay
 * redraws the bar with the interpolated value. When isNeedUpAndDown is set, Start borrows bound
 * transforms from the daily mission object, and Update hides the bar whenever it leaves that
 * vertical band.
 */
using UnityEngine;

public class CSProgress : MonoBehaviour {
	public Transform TrProgress;
	public SpriteText STProgress;
	public float fStartX = 0.0f;
	public float fDis;
	public bool isShowProgress = false;
	public float iFixedProgress;
	/// <summary>
	/// Maximum used by UpdatePerformDisplay; it is assigned only when ShowProgress runs with isAnim
	/// set.
	/// </summary>
	private float fFixedProgress = 0.0f;
	public bool isNeedUpAndDown = false;
	public Transform TrUp;
	public Transform TrDown;
	// Use this for initialization
	void Start () {
		if(isNeedUpAndDown && CSBtnManager.singleBtnManager.theDailyMission!=null){
			CSDailyMission dm = CSBtnManager.singleBtnManager.theDailyMission.GetComponent<CSDailyMission>();
			TrUp = dm.TrPosUp;
			TrDown = dm.TrPosDown;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(isNeedUpAndDown && TrUp!=null && TrDown!=null){
			// Both bounds are exclusive, so a bar sitting exactly at either bound's y is hidden.
			if(TrProgress.position.y>TrDown.position.y && TrProgress.position.y<TrUp.position.y){
				TrProgress.renderer.enabled = true;
			}else{
				TrProgress.renderer.enabled = false;
			}
		}
	}
	public void ShowProgress(float curProgress, float fixedProgress, 
	                         bool isAnim = false, float newProgress = 0, bool isPercent = false){
		// A zero maximum is replaced by 10, so the fractions below never divide by zero.
		if(fixedProgress==0) fixedProgress = 10.0f;
		if(curProgress>fixedProgress) curProgress = fixedProgress;
		// The clamp above uses the caller's maximum, and only afterwards does iFixedProgress
		// replace it. Example: current 12 with maximum 10 is clamped to 10; with iFixedProgress 20
		// the bar then shows 0.5.
		if(isShowProgress) fixedProgress = iFixedProgress;
		// Example: 3 of 10 gives texture offset 0.7 and x position fStartX + 0.3 * fDis.
		TrProgress.gameObject.renderer.material.mainTextureOffset = new Vector2(1-curProgress/fixedProgress,0);
		TrProgress.localPosition = new Vector3(fStartX+fDis*(curProgress/fixedProgress), TrProgress.localPosition.y, 
		                                       TrProgress.localPosition.z);
		if(STProgress!=null){
			if(!isPercent)
				STProgress.Text = curProgress.ToString()+"/"+fixedProgress.ToString();
			else
				STProgress.Text =  ((int)(curProgress/fixedProgress*100)).ToString()+"%";
		}
		if(isAnim){
			fFixedProgress = fixedProgress;
			// Tweens from the clamped current value to newProgress over 0.5 s, after a 0.2 s
			// delay.
			iTween.ValueTo(gameObject,
			               iTween.Hash("from", curProgress, "to", newProgress, "time", 0.5f, "delay",0.2f, 
			            	           "onupdate", "UpdatePerformDisplay"));
		}
	}
	private void UpdatePerformDisplay(float newScore){
		TrProgress.gameObject.renderer.material.mainTextureOffset = new Vector2(1-newScore/fFixedProgress,0);
		TrProgress.localPosition = new Vector3(fStartX+fDis*(newScore/fFixedProgress), TrProgress.localPosition.y, 
		                                       TrProgress.localPosition.z);
		// During the tween the label always uses the whole-number current/max form, even if the
		// first call asked for percent.
		STProgress.Text = ((int)newScore).ToString()+"/"+fFixedProgress.ToString();
	}
}
