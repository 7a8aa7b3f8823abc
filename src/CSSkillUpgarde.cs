/*
 * Runs the skill gauge. Coins passed to UpgradeSkill add to the shared flCurSkill, and the gauge
 * fill is written to this object's material as "_Rate". Once flCurSkill goes past intBaseSkill,
 * the code sets isSkillReady, plays the full animations and tweens the skill group larger.
 * StartEmptySoulBlock either starts a timed drain, which Update counts down with
 * CSNinja.adjustDeltaTime, or empties the gauge at once. Both paths end in
 * AdjustSkillToEmptyState, which tweens the group back. The state is shared through
 * PublicHolder.Instance.GlobalData: flCurSkill, isSkillReady and isPauseCollectSkill.
 */
using UnityEngine;

//使用iTween
public class CSSkillUpgarde : MonoBehaviour {
	
	/// <summary>
	/// The fill fraction last written to "_Rate", from 0 (empty) to 1 (full).
	/// </summary>
	float flProgress;
	public Transform Skill_anim;//汝之本命刃技
	public Transform TrSkillOut;//本命技加环的动效
	public Transform TrNinja;
	public float fFixTime;//技能减少的决定时间
	public float fCurTime;//技能减少的现时值
	public bool isSkillReduce;
	public Transform TrSkillAll, TrRotate,TrSkillLigth;
	
	void Start(){
		flProgress = 0;
	}
	
	void Update(){
		//技能减少
		if(isSkillReduce){
			// During a drain the fill falls with time: with fFixTime 5, after 2 seconds fCurTime
			// is 3, so "_Rate" becomes 0.6.
			fCurTime -= CSNinja.adjustDeltaTime;
			if(fCurTime>0){
				// Guards the division below: a duration of zero or less is replaced by 10 as the
				// divisor.
				if(fFixTime<=0){
					fFixTime = 10f;
				}
				flProgress = fCurTime/fFixTime;
				gameObject.renderer.material.SetFloat ("_Rate",flProgress);
			}else{
				//技能结束的更新
				isSkillReduce = false;
                // For Baifa the pause flag is not cleared here; SetBaiFaBonusEnd clears it 1
                // second later, invoked from AdjustSkillToEmptyState.
                if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName != NinjaName.Baifa)
                {
                    PublicHolder.Instance.GlobalData.isPauseCollectSkill = false;
                }
				CSNinja.singleNinja.CircleChangeToColor();
				PublicHolder.Instance.GlobalData.flCurSkill = 0;
				Skill_anim.animation.Play("Anim_SkillEmpty");
				AdjustSkillToEmptyState();
			}
		}
	}
	
	
	
	//技能充满时更新
	void AdjustSkillToFullState(){
		//更新技能位置
		iTween.Stop(TrSkillAll.gameObject);
		// Stopping the running tweens on both objects first keeps a full transition and an empty
		// transition from fighting over the same transform.
		iTween.Stop(TrRotate.gameObject);
		iTween.ScaleTo(TrSkillAll.gameObject,iTween.Hash("scale",Vector3.one*1.3f
													,"time",1,"islocal",true));
		iTween.MoveTo(TrSkillAll.gameObject,iTween.Hash("x",-16,"y",-84
													,"time",1,"islocal",true));
		// One full turn over 1 second; when it completes, iTween calls SetEularToZero by name on
		// this object so no leftover angle remains.
		iTween.RotateAdd(TrRotate.gameObject, iTween.Hash("amount", new Vector3(0, 0, -360)
													,"time",1,"islocal",true
													,"oncomplete","SetEularToZero",
                            "oncompletetarget",gameObject));
	}
	//技能减少到空状态时更新
	void AdjustSkillToEmptyState(){
		PublicHolder.Instance.GlobalData.Logger (" adjust skill to empty state "+Time.realtimeSinceStartup);
		//更新技能位置
		iTween.Stop(TrSkillAll.gameObject);
		iTween.Stop(TrRotate.gameObject);
		iTween.ScaleTo(TrSkillAll.gameObject,iTween.Hash("scale",Vector3.one,"time",1,
													"islocal",true));
		// (-8,-15) is the resting position, the same one SetBladeToNor snaps to without a tween.
		iTween.MoveTo(TrSkillAll.gameObject,iTween.Hash("x",-8,"y",-15
													,"time",1,"islocal",true));
		iTween.RotateAdd(TrRotate.gameObject, iTween.Hash("amount", new Vector3(0, 0, 360)
													,"time",1,"islocal",true,
                            "oncomplete", "SetEularToZero", "oncompletetarget", gameObject));
		
		if(PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.Baifa){
			CSNinja.singleNinja.BandageDisappear();
			Invoke("SetBaiFaBonusEnd",1);
		}
	}
	/// <summary>
	/// The target of the iTween oncomplete callbacks; it clears the rotation left after a
	/// 360-degree turn.
	/// </summary>
	void SetEularToZero(){
		TrRotate.localEulerAngles = Vector3.zero;
	}
	
	
	
	//升级技能时触发
	public void UpgradeSkill(float coinValue){
		// When the skill is already ready, coinValue is ignored and the full animation is only
		// restarted if it isn't already playing.
		if(PublicHolder.Instance.GlobalData.isSkillReady){
			if(!Skill_anim.animation.IsPlaying("Anim_SkillFull")){
				Skill_anim.animation.Stop();
				Skill_anim.animation.Play("Anim_SkillFull");
				AdjustSkillToFullState();
			}
		
		}else{
			Skill_anim.animation.Play("Anim_SkillCharge");
			PublicHolder.Instance.GlobalData.flCurSkill += coinValue;
			
			// Only exceeding the base sets the skill ready. For example, with intBaseSkill 100, 95
			// plus 10 gives 105, which is clamped to 100 and marks the skill ready; landing on
			// exactly 100 does not.
			if(PublicHolder.Instance.GlobalData.flCurSkill > 
				PublicHolder.Instance.GlobalData.intBaseSkill){
				PublicHolder.Instance.GlobalData.flCurSkill = 
					PublicHolder.Instance.GlobalData.intBaseSkill;
				PublicHolder.Instance.GlobalData.isSkillReady = true;
				Skill_anim.animation.Play("Anim_SkillFull");
				TrSkillLigth.localScale = Vector3.one;
				AdjustSkillToFullState();
				TrSkillOut.localScale = Vector3.one;
				//开始启动技能光环动画
				TrNinja.GetComponent<CSNinja>().TrAnim_SkillOutlook.animation.Play("Anim_SkillCD");
				//技能充满时的音效
				CSAudioControl.singleAudio.PlayAu_SkillReady();
			}
			
			//更新技能显示
			UpdateSkillDisplay(PublicHolder.Instance.GlobalData.flCurSkill);
		}
	}
	
	/// <summary>
	/// Always zeroes flCurSkill and hides TrSkillOut. With isSetToZero it also stops any drain and
	/// snaps the group to the empty layout at once instead of tweening it.
	/// </summary>
	public void SetBladeToNor(bool isSetToZero = false){
		PublicHolder.Instance.GlobalData.Logger (" set blade to nor"+isSetToZero);
		TrSkillOut.localScale = Vector3.zero;
		PublicHolder.Instance.GlobalData.flCurSkill = 0;
		if(isSetToZero){
			isSkillReduce = false;
			//根据编辑的材质里的属性设置
			gameObject.renderer.material.SetFloat ("_Rate",0);
            Skill_anim.animation.Play("Anim_SkillEmpty");
			TrSkillLigth.localScale = Vector3.zero;
			TrSkillAll.localScale = Vector3.one;
			TrSkillAll.localPosition = new Vector3(-8,-15,1);
		}
	}
	
	void SetRateToZero(){
		//根据编辑的材质里的属性设置
		gameObject.renderer.material.SetFloat ("_Rate",0);
	}
	
	/// <summary>
	/// 更新汝之技能
	/// </summary>
	/// <param name='newScore'>
	/// New score.
	/// </param>
	void UpdateSkillDisplay(float newScore){
		// While paused, flCurSkill can still grow, but the shader keeps its old rate.
		if(PublicHolder.Instance.GlobalData.isPauseCollectSkill){
			return;
		}
		// The rate is the current points divided by the base, for example 30 / 100 = 0.3.
		flProgress = (float)newScore/PublicHolder.Instance.GlobalData.intBaseSkill;
		//根据编辑的材质里的属性设置
		gameObject.renderer.material.SetFloat ("_Rate",flProgress);
	}
	
	
	/// <summary>
	/// 开始减少(此函数用于暂时性技能)
	/// </summary>
	/// <param name='isNotEmptySoul'>
	/// 减少结束时是否达到空状态 !
	/// true：丹炉
	/// fFalaes：轮回
	/// </param>
	public void StartEmptySoulBlock(bool isNotEmptySoul = false, float fTime = 0){
		PublicHolder.Instance.GlobalData.Logger (" start empty soul block "+isNotEmptySoul+" time is "+fTime);
		if(isNotEmptySoul){
			fCurTime = fFixTime = fTime;
			isSkillReduce = true;
			Skill_anim.animation.Play("Anim_SkillReduce");
		}else{
			isSkillReduce = false;
			fCurTime = 0;
            PublicHolder.Instance.GlobalData.isPauseCollectSkill = false;
			gameObject.renderer.material.SetFloat ("_Rate",0);
            Skill_anim.animation.Play("Anim_SkillEmpty");
			AdjustSkillToEmptyState();
		}
	}
	/// <summary>
	/// Invoked 1 second after the empty transition for Baifa, to resume skill collection.
	/// </summary>
	void SetBaiFaBonusEnd(){
		PublicHolder.Instance.GlobalData.isPauseCollectSkill = false;
	}
	
}
