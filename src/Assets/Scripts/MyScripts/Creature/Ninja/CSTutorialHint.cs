/*
 * Drives the in-game tutorial overlay and the end-of-run result screens. It does this by pausing
 * the game with Time.timeScale and timing everything off Time.realtimeSinceStartup, so the overlay
 * keeps moving while gameplay is frozen. A tutorial step either shrinks a spotlight hole in the
 * black backdrop over a set time and then shows a finger animation or a word picture, or shows
 * them at once. In a challenge run, the pass condition is shown, then ShowResult fades to black
 * and builds the success, failure or title-exam screen. The accept-bonus path waits for a network
 * check, uploads the pass and returns to the tutorial scene from each of its callbacks.
 */
using UnityEngine;
using DataFormat;

public class CSTutorialHint : MonoBehaviour {
	
	/// <summary>
	/// Local position under the main camera, applied once in Start after the object is re-parented.
	/// </summary>
	public Vector3 vPosOnCamera;				//显示在摄像头中的位置
	public Transform theBlack;					//暂停游戏时的黑色背影，用来聚焦
	
	//animation part-----------------------------------------
	public Transform TrAnimation;				//animation图片
	public Transform TrTutorial;				//存放文字的图片父节点
	public Transform[] TrtutorialWords;			//文字图片集数组
	public Transform theWords;					//当前显示的文字图片
	public bool isTutorialPause;				//游戏是不是处于暂停状态
	public float fPrePauseTime;					//暂停开始的时间，为了恢复游戏做的判断条件
	public int iPauseTime;						//暂停时间长度
	public bool isPlayingAnim;					//animation是否在播放的状态
	private Animation Anim;						//animation的动画，用来做移动，改变状态等使用，播放时激活，播放完毕后关闭
	private AnimationState currState;			//动画的状态，为了在暂停的状态下播放，要自己控制播放状态
	/// <summary>
	/// Real-time stamp of the start of the current pass of the animation; it is reset at each loop
	/// so progressTime restarts from zero.
	/// </summary>
	private float timeAtLastFrame = 0;			//播放的计时，用来控制播放的状态，为当前时间 - 播放开始时间
	/// <summary>
	/// Seconds of real time elapsed in the current pass, recomputed every frame while isPlayingAnim
	/// is set.
	/// </summary>
	private float progressTime = 0;
	/// <summary>
	/// Set by ShowTutorialAnimation; Update clears it one real second later and gives control back
	/// to the player.
	/// </summary>
	private bool isEnableControl = false;		//是否可以通过操作，引导部分
	private float enableControlTime;			//激活操作控制时的时间
	
	
	//TITLE EXAM PART**********************************************
	public Transform TrPassCondition1;			//描述通关条件的view1
	public Transform TrPassCondition2;			//描述通关条件的view2
	/// <summary>
	/// Only 0 turns on the live coin counter and the coin comparison in ShowTutorialResult; any
	/// other value counts as a score condition.
	/// </summary>
	private int iPassCondition = -1;			//通关的条件{-1:什么都没有，0：硬币，1：分数}
	public SpriteText STPassNum;				//通关标准分数
	public SpriteText STCurrentCoinNum;			//通关过程当前分数
	public Transform TrFail;					//通关失败时的显示
	public SpriteText STExamFail;				//失败时候的警告
	public Transform TrSuccess;					//通关成功时的界面
	public Transform TrFirstPass;				//第一次通关成功
	public CSReuseablePicture PSTreasure;		//宝物
	public Transform TrNoFirstPass;				//不是第一次通关
	public GameObject ObjFireWork;				//炸花
	private GameObject theFireWork;				
	public SpriteText STBonusOfFame;			//通关奖励金
	public SpriteText STBonusOfJade;			//通关奖励玉
	private int iPassNum = 0;					//过关需要达到的分数
	/// <summary>
	/// Index into TrtutorialWords; ShowPassCondition clamps it to the array range before storing
	/// it.
	/// </summary>
	private int iFailWord = 0;					//失败时使用的界面的index
	private bool isShowCoin = false;			//跳过关卡的过程中实时更新硬币数
	/// <summary>
	/// While set, Update fades the current word picture out 2.5 real seconds after fPreWordTime.
	/// </summary>
	private bool isWordCountDown = false;		//说明文字是不是定时被隐藏
	public float fPreWordTime = 0;				//开始倒计时的时间
	/// <summary>
	/// Set from ShowResult's argument; a true value forces the failure screen whatever the coin
	/// count.
	/// </summary>
	private bool isTutorialFail;				//教程是不是被终止了
	public Transform TrYourTurn;				//通关开始了
	
	//TITLE_EXAM_TUTORIAL
	public GameObject ObjTitleExamResult;		//称号挑战结果
	private GameObject theTitleExamResult;		//实例化的结果
	public GameObject ObjFirstPassTutorial;		//教程通关制定的结构
	public GameObject theFirstPassTutorial;		//实例化的结果
	public PackedSprite PSJadeAndHammer;		//跳过关卡界面的宝物特效
	
	//NEW FAIL&SUCCESS
	public Transform TrFailBtnAgain;
	public Transform TrFailBtnBack;
	
	//Running progress
	public GameObject ObjRunningProgress;
	private GameObject theRunningProgress;


	//聚焦变量
	private bool isShowFocus = false;
	/// <summary>
	/// Seconds over which the spotlight shrinks from its starting radius of 200 to the target
	/// radius.
	/// </summary>
	private float _focus_time;
	private float _focus_type;
	/// <summary>
	/// The _focus_center and _focus_radius fields hold the target spotlight; only the radii are
	/// read back, as the end values in AdjustFocus.
	/// </summary>
	private float _focus_center_x;
	private float _focus_center_y;
	private float _focus_radius_x;
	private float _focus_radius_y;
	
	/// <summary>
	/// The _focus_show fields hold the spotlight as currently drawn, and ShowFocus pushes them to
	/// the material each frame; _focus_show_time is the real time the shrink began.
	/// </summary>
	private float _focus_show_time;
	private float _focus_show_center_x;
	private float _focus_show_center_y;
	private float _focus_show_radius_x;
	private float _focus_show_radius_y;
	
	private int _animIndex_afterFocus = 0;
	private int _wordIndex_afterFocus = 0;
	private int _pauseTime_afterFocus = 0;
	/// <summary>
	/// Chooses what AdjustFocus runs when the shrink ends: true for ShowTutorialAnimation, false
	/// for ShowTutorialWords.
	/// </summary>
	private bool isFocusForAnimation = false;
	/// <summary>
	/// Tells the next ShowTutorialAnimation or ShowTutorialWords call that it comes from the end of
	/// a focus shrink, so it keeps the narrowed hole instead of calling CloseFocus.
	/// </summary>
	private bool isInvokeAfterFocus = false;
	/// <summary>
	/// Step number read by Update when control is restored; cases 1 to 3 choose which button gets
	/// the spotlight and click animation.
	/// </summary>
	private int AnimIndex;
	
	// Use this for initialization
	void Start () {
		// Parenting to the camera keeps the overlay fixed on screen as the camera moves.
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
		
		// The running-progress banner is shown in title-exam runs and in runs outside tutorial
		// mode; inside tutorial mode no banner is created.
		if (PublicHolder.Instance.GlobalData.isTitleExam) {
			InitRunningProgress();
			if(theRunningProgress != null){
				theRunningProgress.GetComponent<CSRunningProgress>().ShowRunningProgress(PublicHolder.Instance.GlobalData.Title.GetTitleExamName(true),CSNinja.singleNinja.SelectedTP.BonusOfFame);
			}
		} else if(!PublicHolder.Instance.GlobalData.Tutorial.CheckIfTutorial()) {
			InitRunningProgress();
			if(theRunningProgress != null){
				theRunningProgress.GetComponent<CSRunningProgress>().ShowRunningProgress(
				                    PublicHolder.Instance.GlobalData.Tutorial.GetTitleMissionNameByIndex(CSNinja.singleNinja.SelectedTP.Index),
					                CSNinja.singleNinja.SelectedTP.BonusOfFame);
			}
		}
	}
	
	//InitRunningProgress
	private void InitRunningProgress(){
		theRunningProgress = Instantiate(ObjRunningProgress) as GameObject;
		theRunningProgress.transform.parent = transform;
		// Fixed local offset from this overlay, so the banner sits at the same screen spot
		// whenever it is created.
		theRunningProgress.transform.localPosition = new Vector3(138f,95f,0f);
	}
	// Update is called once per frame
	void Update () {
		// Real time is used because the tutorial sets Time.timeScale to 0, which would freeze
		// scaled timers.
		if (isWordCountDown && Time.realtimeSinceStartup - 2.5f > fPreWordTime) {
			isWordCountDown = false;
			HideWord();
		}
		
		// Ends a word pause after iPauseTime real seconds, e.g. a pause begun at 10.0 with
		// iPauseTime 3 resumes at 13.0 or later.
		if (isTutorialPause && Time.realtimeSinceStartup >= fPrePauseTime + iPauseTime) {
			isTutorialPause = false;
			Time.timeScale = 1f;
			theBlack.gameObject.SetActive(false);
		}
		
		// ShowFocus draws this frame's radii before AdjustFocus moves them, so the shrink shows
		// one frame behind the computed values.
		if(isShowFocus){
			ShowFocus();
			AdjustFocus();
		}
		
		//play animation
		if (isPlayingAnim) {			//播放中
			// Animations would stand still while timeScale is 0, so the clip is sampled by hand at
			// a real-time position; e.g. a 1.2 s clip 0.6 s in gets normalizedTime 0.5.
			progressTime = Time.realtimeSinceStartup - timeAtLastFrame;			//计算当前播放时间 - 从动画开始的时间
			currState.normalizedTime = progressTime / currState.length;			//当前动画状态比例
			Anim.Sample();														//在当前帧播放动画
			if (progressTime >= currState.length) {								//播放完毕
				if (currState.wrapMode != WrapMode.Loop) {						//不是循环播放
					isPlayingAnim = false;										//关闭动画状态
				}else {
					timeAtLastFrame = Time.realtimeSinceStartup;				//是循环播放，重设上一帧的时间
				}
			}
		}
		
		// Runs once, one real second after ShowTutorialAnimation, and gives input back before
		// pointing at the button to press.
		if (isEnableControl && ( Time.realtimeSinceStartup - 1.0f) >= enableControlTime) {
			isEnableControl = false;
			// Clearing this static flag and showing the active buttons is what lets the player
			// act; the switch only adds the spotlight and a click hint.
			CSNinja.isTutorialNotControl = false;
			CSNinja.singleNinja.ShowActiveBtns();
			switch (AnimIndex) {
			case 1:
				Vector3 pos = CSNinja.singleNinja.ObjPressRight.transform.position;
				// The hole is drawn at once at the button position with radius 30, with no shrink.
				ShowFocusWithParagram(0f,pos.x,pos.y,30f,30f);
				PlayNonTimeScaleAnim(TrAnimation.animation,"Anim_FingerClickRight");
				break;
			case 2:
				pos = CSNinja.singleNinja.ObjPressLeft.transform.position;
				ShowFocusWithParagram(0f,pos.x,pos.y,30f,30f);
				PlayNonTimeScaleAnim(TrAnimation.animation,"Anim_FingerClickRight");
				break;
			case 3:
				// The skill step uses a larger hole, with radius 50, around the whole skill group.
				pos = CSNinja.singleNinja.csSkillUp.TrSkillAll.position;
				ShowFocusWithParagram(0f,pos.x,pos.y,50f,50f);
				PlayNonTimeScaleAnim(TrAnimation.animation,"Anim_FingerClickSkill");
				break;
			default:
				break;
			}
		}
	
	}
	
	private void PlayNonTimeScaleAnim(Animation _animaion,string _clipName){
		// Stops the clip currently playing so the new one starts from the beginning; Update then
		// takes over the timing through Anim and currState.
		_animaion.Stop();
		Anim = _animaion;
		// Indexing the Animation by clip name gives that clip's state, whose length and wrap mode
		// Update reads.
		currState = _animaion[_clipName];
		timeAtLastFrame = Time.realtimeSinceStartup;
		Anim.Play(_clipName);
		isPlayingAnim = true;
	}
	
	//重新rePlay游戏
    //如果操作过程中发生了退出，再次进入游戏的时候会继续播放动画
	public void ContinueTutorial(){
		isPlayingAnim = false;
		CSNinja.isTutorialNotControl = true;
		Time.timeScale = 1f;
		theBlack.gameObject.SetActive(false);
		TrAnimation.localScale = Vector3.zero;
		HideWord();
	}

	//聚焦部分的控制
	#region focus

	private void ShowFocus(){
		if(theBlack != null){
			theBlack.renderer.material.SetFloat("_Type",_focus_type);
			theBlack.renderer.material.SetFloat("_CenterX",_focus_show_center_x);
			theBlack.renderer.material.SetFloat("_CenterY",_focus_show_center_y);
			theBlack.renderer.material.SetFloat("_RadiusX",_focus_show_radius_x);
			theBlack.renderer.material.SetFloat("_RadiusY",_focus_show_radius_y);
		}
	}
	
	/// <summary>
	/// Same as ShowFocus, but writes the given values straight to the material without touching any
	/// stored focus state.
	/// </summary>
	private void ShowFocusWithParagram(float _type, float _center_x,float _center_y,float _radis_x,float _radis_y){
		if(theBlack != null){
			theBlack.renderer.material.SetFloat("_Type",_type);
			theBlack.renderer.material.SetFloat("_CenterX",_center_x);
			theBlack.renderer.material.SetFloat("_CenterY",_center_y);
			theBlack.renderer.material.SetFloat("_RadiusX",_radis_x);
			theBlack.renderer.material.SetFloat("_RadiusY",_radis_y);
		}
	}
	
	/// <summary>
	/// Writes radius 1 on both axes to the material; type and center are left as they were.
	/// </summary>
	private void CloseFocus(){
		if(theBlack != null){
			theBlack.renderer.material.SetFloat("_RadiusX",1f);
			theBlack.renderer.material.SetFloat("_RadiusY",1f);
		}
	}
	
	/// <summary>
	/// Each frame the radius closes part of the remaining gap, with a share that grows as the end
	/// nears: with _focus_time 1 at dt 0.5, a radius of 200 aiming at 30 loses 170 × e^-0.5 ≈ 103
	/// and becomes about 97.
	/// </summary>
	private void AdjustFocus(){
		float dt = Time.realtimeSinceStartup - _focus_show_time;
		// Once the time is up the radii snap to the exact targets, the spotlight stops updating
		// and the queued step runs with isInvokeAfterFocus still set.
		if(dt >= _focus_time){
			isShowFocus = false;
			_focus_show_radius_x = _focus_radius_x;
			_focus_show_radius_y = _focus_radius_y;
			ShowFocus();
			if(isFocusForAnimation){
				ShowTutorialAnimation(_animIndex_afterFocus, _wordIndex_afterFocus);
			} else {
				// Words shown after a focus always use pause tag 0, so the game stays paused for
				// _pauseTime_afterFocus real seconds.
				ShowTutorialWords(0,_pauseTime_afterFocus,_wordIndex_afterFocus);
			}
				
		} else {
			_focus_show_radius_x -= (_focus_show_radius_x - _focus_radius_x) * Mathf.Exp(-(_focus_time-dt));
			_focus_show_radius_y -= (_focus_show_radius_y - _focus_radius_y) * Mathf.Exp(-(_focus_time-dt));
		}
	}
	#endregion
	
	//开始动画效果
	//延迟一定时长出现动画
    //_time2focus:开始到聚焦的时间
	//type,center_x,center_y,radius_x,radius_y:聚焦范围
	//_animIndex：动画index
	//_wordIndex：文字描述的index
	public void ShowTutorialAnimationWithFocus(float _type, float _centerx, float _centery,float _radiusx,float _radiusy,float _time2focus, int _animIndex,int _wordIndex = -1){
		// Nothing is shown at once; Update's AdjustFocus shrinks the hole from radius 200 and
		// calls ShowTutorialAnimation when _time2focus real seconds have passed.
		isShowFocus = true;
		isFocusForAnimation = true;
		isInvokeAfterFocus = true;
		
		_focus_type = _type;
		_focus_center_x = _centerx;
		_focus_center_y = _centery;
		_focus_radius_x = _radiusx;
		_focus_radius_y = _radiusy;
		
		_animIndex_afterFocus = _animIndex;
		_wordIndex_afterFocus = _wordIndex;
		
		_focus_time = _time2focus;
		_focus_show_time = Time.realtimeSinceStartup;
		_focus_show_radius_x = 200f;
		_focus_show_radius_y = 200f;
		_focus_show_center_x = _centerx;
		_focus_show_center_y = _centery;
		
		// The game is frozen for the whole shrink; only real-time code keeps running.
		Time.timeScale = 0.0f;
		theBlack.gameObject.SetActive(true);
		
	}
	
	public void ShowTutorialAnimation(int _animIndex,int _wordIndex = -1){
		// A direct call resets the spotlight radius; a call from the end of a focus shrink just
		// clears the flag and keeps the hole.
		if(!isInvokeAfterFocus){
			CloseFocus();
		} else {
			isInvokeAfterFocus = false;
		}
		
		// A negative word index, the default, leaves the current word picture as it is.
		if (_wordIndex >= 0) {
			if (theWords != null) {
				iTween.Stop(theWords.gameObject);
				theWords.gameObject.SetActive(false);
			}
			theWords = TrtutorialWords[_wordIndex];
			theWords.gameObject.SetActive(true);
			ShowWord();
		}
		AnimIndex = _animIndex;
		isEnableControl = true;
		// The time stamp starts Update's one-second wait before the player's control comes back.
		enableControlTime = Time.realtimeSinceStartup;
		Time.timeScale = 0.0f;
		TrAnimation.localScale = Vector3.one;
		theBlack.gameObject.SetActive(true);
		switch (_animIndex) {
		case 1:				//往右走的手指移动动画
			// In operation mode 1 the finger sits at a fixed spot on this overlay and plays a
			// swipe clip; otherwise it is attached to the on-screen press button.
			if (PublicHolder.Instance.GlobalData.iOperationMode == 1) {
				TrAnimation.parent = transform;
				TrAnimation.localPosition = new Vector3(-20f, -10f, 0f);
				PlayNonTimeScaleAnim(TrAnimation.animation, "Anim_FingerUp");
			} else {
				// In this mode steps 1 and 2 start no clip here; the click animation starts later,
				// from Update, once control is restored.
				TrAnimation.parent = CSNinja.singleNinja.ObjPressRight.transform;
				TrAnimation.localPosition = new Vector3(-65f, 75f, -285f);
			}
			break;
		case 2:				//往左走的手指移动动画
			if (PublicHolder.Instance.GlobalData.iOperationMode == 1) {
				TrAnimation.parent = transform;
				TrAnimation.localPosition = new Vector3(-20f, -10f, 0f);
				PlayNonTimeScaleAnim(TrAnimation.animation, "Anim_FingerDown");
			} else {
				TrAnimation.parent = CSNinja.singleNinja.ObjPressLeft.transform;
				TrAnimation.localPosition = new Vector3(-65f, 75f, -285f);
			}
			break;
		case 3:				//使用技能的手指动画
			if (PublicHolder.Instance.GlobalData.iOperationMode == 1) {
				TrAnimation.parent = transform;
				TrAnimation.localPosition = new Vector3(-20f, -10f, 0f);
				PlayNonTimeScaleAnim(TrAnimation.animation, "Anim_FingerDoubleClick");
			} else {
				TrAnimation.parent = CSNinja.singleNinja.ObjPressLeft.transform;
				TrAnimation.localPosition = new Vector3(-10f, 158f, -285f);
				PlayNonTimeScaleAnim(TrAnimation.animation, "Anim_FingerClickSkill");
			}
			break;
		default:
			break;
		}
	}	
	
	/// <summary>
	/// Same shrink as ShowTutorialAnimationWithFocus, but at the end AdjustFocus shows word
	/// _iWordIndex with a pause of _ipauseTime real seconds.
	/// </summary>
	public void ShowTutorialWordsWithFocus(float _type, float _centerx, float _centery,float _radiusx,float _radiusy,float _time2focus,int _ipauseTime, int _iWordIndex){
		
		isShowFocus = true;
		isFocusForAnimation = false;
		isInvokeAfterFocus = true;
		
		_focus_type = _type;
		_focus_center_x = _centerx;
		_focus_center_y = _centery;
		_focus_radius_x = _radiusx;
		_focus_radius_y = _radiusy;
		
		
		_pauseTime_afterFocus = _ipauseTime;
		_wordIndex_afterFocus = _iWordIndex;
		
		_focus_time = _time2focus;
		_focus_show_time = Time.realtimeSinceStartup;
		_focus_show_radius_x = 200f;
		_focus_show_radius_y = 200f;
		_focus_show_center_x = _centerx;
		_focus_show_center_y = _centery;
		
		Time.timeScale = 0.0f;
		theBlack.gameObject.SetActive(true);
	}
	
	
	/// <summary>
	/// A _ipauseTag of 0 freezes the game for _ipauseTime real seconds; any other value shows the
	/// words while play goes on. In both cases the words fade after 2.5 seconds.
	/// </summary>
	public void ShowTutorialWords(int _ipauseTag,int _ipauseTime, int _iWordIndex){
		
		if(!isInvokeAfterFocus){
			CloseFocus();
		} else {
			isInvokeAfterFocus = false;
		}
		
		// The tween on the old word picture is stopped before it is hidden, so a fade still
		// running can't act on it later.
		if (theWords != null) {
			iTween.Stop(theWords.gameObject);
			theWords.gameObject.SetActive(false);
		}
		TrAnimation.localScale = Vector3.zero;
		// An out-of-range index falls back to the first picture, e.g. with 5 pictures an index of
		// 7 or -1 shows picture 0.
		if (_iWordIndex < 0 || _iWordIndex > TrtutorialWords.Length - 1) {
			_iWordIndex = 0;
		}
		theWords = TrtutorialWords[_iWordIndex];
		theWords.gameObject.SetActive(true);
		iPauseTime = _ipauseTime;
		ShowWord();
		if (_ipauseTag == 0) {
			isTutorialPause = true;
			fPrePauseTime = Time.realtimeSinceStartup;
			Time.timeScale = 0f;
			theBlack.gameObject.SetActive(true);
		}
		
		fPreWordTime = Time.realtimeSinceStartup;
		isWordCountDown = true;
	}
	
	private void ShowWord(){
		// The fade ignores timeScale, so words appear and disappear even while the game is paused.
		iTween.ColorTo(theWords.gameObject, iTween.Hash("a", 1, "time", 0.1f,"ignoretimescale",true));
	}
	
	private void HideWord(){
		iTween.ColorTo(theWords.gameObject, iTween.Hash("a", 0, "time", 0.3f,"ignoretimescale",true));
	}
	
	
	//title_exam_tutorial--------------------------------------------------
	
	public void ShowPassCondition(int _passNum,int _passCondition,int _failWord) {					//_passNum通关所需要的分数，_passCondition通关判断条件（硬币，分数），_failWord失败使用的界面
		// The pause only lasts until StartCountDown, which sets timeScale back to 1 in the same
		// call chain.
		Time.timeScale = 0f;
		CSNinja.singleNinja.theBlack.SetActive(true);
		CSNinja.singleNinja.theBlack.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
		if (_failWord < 0 || _failWord > TrtutorialWords.Length - 1) {
			_failWord = 0;
		}
		iPassCondition = _passCondition;
		iPassNum = _passNum;
		iFailWord = _failWord;
		print("pass num is " + _passNum + " pass condition is " + _passCondition + "fail word is " + iFailWord);
		// Sequence: StartCountDown, then ShowConditinView 1.5 s later, which calls
		// ShowConditionView, which calls MoveUPConditionView 2 s after that.
		StartCountDown();
	}
	
	//boss之前的倒计时
	private void StartCountDown() {
		TrYourTurn.localScale = Vector3.one;
		// Invoke runs on scaled time, so the game must be unpaused for the delayed call to fire.
		Time.timeScale = 1f;
		Invoke("ShowConditinView", 1.5f);
	}
	
	//通关条件View的出现效果
	private void ShowConditinView()
	{
		CSNinja.isFreeMove = true;
		
		TrYourTurn.localScale = Vector3.zero;
		ShowConditionView();
	}
	
	public void ShowConditionView() {
		TrYourTurn.localScale = Vector3.zero;
		iTween.Stop(TrPassCondition1.parent.gameObject);
		// Puts the panel back at y 0, since MoveUPConditionView tweened it up to y 70 on the
		// previous showing.
		TrPassCondition1.parent.localPosition = new Vector3(TrPassCondition1.parent.localPosition.x,0,TrPassCondition1.parent.localPosition.z);
		TrPassCondition1.parent.localScale = Vector3.one;
		if (iPassCondition == 0) {			//通关条件是硬币
			TrPassCondition1.localScale = Vector3.one;
			TrPassCondition2.localScale = Vector3.zero;
			STPassNum.Text = "/" + iPassNum;
			STCurrentCoinNum.Text = "0";
			// Lets UpdateCurruntCoin refresh the counter; with a score condition the counter is
			// never refreshed.
			isShowCoin = true;
		} else {							//通关条件是分数
			TrPassCondition1.localScale = Vector3.zero;
			TrPassCondition2.localScale = Vector3.one;
		}
		Invoke("MoveUPConditionView",2.0f);
		
	}
	
	//实时更新当前硬币数
	public void UpdateCurruntCoin() {
		if (isShowCoin) {
			int iCoin = (int)CSNinja.singleNinja.CoinNum;
			STCurrentCoinNum.Text = iCoin.ToString();
			// Green once the coins reach the target, e.g. 30 of 30; red below it.
			if (iCoin >= iPassNum) {
				STCurrentCoinNum.color = Color.green;
			}else {
				STCurrentCoinNum.color = Color.red;
			}
		}
	}
	
	private void MoveUPConditionView() {
		iTween.MoveTo(TrPassCondition1.parent.gameObject , iTween.Hash("y", 70, "time", 1, "islocal", true, "ignoretimescale", true));
		CSNinja.singleNinja.theBlack.SetActive(false);
	}
	
	//显示教程通关结果
	public void ShowResult(bool isForceFail) {					//会不会强制通关失败
		// Stops tweens on this object, then fades the shared black backdrop in over 0.5 real
		// seconds; ShowTutorialResult runs when that fade completes.
		iTween.Stop(gameObject);
		isTutorialFail = isForceFail;
		if (theWords != null) {
			iTween.Stop(theWords.gameObject);
			theWords.gameObject.SetActive(false);
		}
		// iFailWord was clamped in ShowPassCondition; this picture is used as the failure text.
		theWords = TrtutorialWords[iFailWord];
		CSNinja.singleNinja.theBlack.SetActive(true);
		iTween.ColorTo(CSNinja.singleNinja.theBlack, iTween.Hash("a", 1, "time", 0.5f,"ignoretimescale",true,"oncomplete", "ShowTutorialResult", "oncompletetarget", gameObject));
		TrPassCondition1.parent.localScale = Vector3.zero;
		CSNinja.singleNinja.ClearWhenOver(false);
		CSNinja.singleNinja.DisableNinjaSkill();
		
		// The run is cleared, the ninja's skills are disabled and the predefined-enemy flag is
		// reset before the result appears.
		CSNinja.singleNinja.csEnemy.isInitPredefine = false;
		if(theRunningProgress != null){
			Destroy(theRunningProgress);
		}
	}

	//显示教程通关之后的界面
    private void ShowTutorialResult() {
		CSAudioControl.singleAudio.StopBGMusic(true);
		CSNinja.singleNinja.TrGameUI.gameObject.SetActive(false);
		CSNinja.singleNinja.isLineToNotSeenPos = true;
		int iCoinNum = (int)CSNinja.singleNinja.CoinNum;
		// In title exams and score conditions the coin count is set equal to the target, so only
		// isTutorialFail decides; with coins, e.g. 25 collected against 30 needed, the run fails.
		if (PublicHolder.Instance.GlobalData.isTitleExam || iPassCondition != 0) {
			iCoinNum = iPassNum;
		}
		print(" show tutorial result with coin " + iCoinNum + " pass num is " + iPassNum + " pass condition is " + iPassCondition);

		//称号检验
		if (PublicHolder.Instance.GlobalData.isTitleExam) {
			theTitleExamResult = Instantiate(ObjTitleExamResult) as GameObject;
			theTitleExamResult.transform.parent = transform;
			theTitleExamResult.transform.localPosition = Vector3.zero;
			theTitleExamResult.GetComponent<CSTitleExamResult>().ShowWithResult(!isTutorialFail);
			//教程
		} else if (isTutorialFail || iCoinNum < iPassNum) {		//失败
			// A selected tutorial whose name contains the marker text, or a run outside tutorial
			// mode, gets no retry button: the back button is centered at x 0 and the exam-failure
			// warning is shown.
			if (CSNinja.singleNinja.SelectedTP.Name.Contains("考试") || !PublicHolder.Instance.GlobalData.Tutorial.CheckIfTutorial()) {
				TrFailBtnAgain.localScale = Vector3.zero;
				TrFailBtnBack.localPosition = new Vector3(0f, TrFailBtnBack.localPosition.y, TrFailBtnBack.localPosition.z);
				STExamFail.gameObject.SetActive(true);
			} else {
				STExamFail.gameObject.SetActive(false);
			}
			
			TrSuccess.gameObject.SetActive(false);
			if (theWords != null) {
				isWordCountDown = false;
				iTween.Stop(theWords.gameObject);
			}
			TrFail.gameObject.SetActive(true);
			theWords.gameObject.SetActive(true);
			iTween.ColorTo(theWords.gameObject, iTween.Hash("a", 1, "time", 0.2f,"ignoretimescale",true));
			CSAudioControl.singleAudio.PlayBGOver();
		} else {													//通关
			CSAudioControl.singleAudio.PlayAu_Applause();
			theFireWork = Instantiate(ObjFireWork) as GameObject;
			theFireWork.transform.parent = transform;
			theFireWork.transform.localPosition = Vector3.zero;
			// On a first play the whole success screen comes from the first-pass prefab, and none
			// of the panels below are used.
			if(CSNinja.singleNinja.isFirstPlayGame){
				theFirstPassTutorial = Instantiate(ObjFirstPassTutorial) as GameObject;
				theFirstPassTutorial.transform.parent = transform;
				theFirstPassTutorial.transform.localPosition = Vector3.zero;
			} else {
				TrSuccess.gameObject.SetActive(true);
				TrFail.gameObject.SetActive(false);
				// The no-first-pass panel is used when, in tutorial mode, this tutorial is already
				// passed or is tutorial 0; tutorial 0 also sends a pass request with false, with
				// no callback handler registered here.
				if (PublicHolder.Instance.GlobalData.Tutorial.CheckIfTutorial() &&
				    (CSNinja.singleNinja.SelectedTP.State == TutorialState.Passed || CSNinja.singleNinja.SelectedTP.Index == 0)) {
					//先发教程0的请求
					if(CSNinja.singleNinja.SelectedTP.Index == 0){
						print(" very strange here ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
						PublicHolder.Instance.GlobalData.client.PassTutorial(PublicHolder.Instance.GlobalData.myId,0,false);
					}
					TrNoFirstPass.gameObject.SetActive(true);
					TrFirstPass.gameObject.SetActive(false);
				} else {
					TrFirstPass.gameObject.SetActive(true);
					TrNoFirstPass.gameObject.SetActive(false);
					if (PublicHolder.Instance.GlobalData.Tutorial.CheckIfTutorial()) {				//教程
						PSJadeAndHammer.DoAnim(0);
						STBonusOfFame.Text = "x" + CSNinja.singleNinja.SelectedTP.BonusOfFame;
						STBonusOfJade.Text = "x" + CSNinja.singleNinja.SelectedTP.BonusOfJade;
						PSTreasure.DoAnim(3);
					} else {															//称号检验
						PSTreasure.DoAnim(4);
						PSJadeAndHammer.DoAnim(1);
						// The title-mission reward shown is a fixed 10 fame and Index + 2 jade,
						// e.g. "x5" for index 3.
						STBonusOfFame.Text = "x 10";
						STBonusOfJade.Text = "x" + (CSNinja.singleNinja.SelectedTP.Index  +2);
					}
				}
			}
		}
		
		
		// Every branch ends by switching the global state to game over.
		PublicHolder.Instance.GlobalData.theGameState = GameState.GameOver;
	}
	
	//教程失败之后继续游戏，return from the Dead
	private void ClickFailContinue() {
		theWords.gameObject.SetActive(false);
		// Static counter of retries; GameContinue resets it once it reaches 3.
		CSNinja.iTryTutorialNum++;
		print("try num is " + CSNinja.iTryTutorialNum);
		TrFail.gameObject.SetActive(false);
		CSNinja.singleNinja.theBlack.SetActive(true);
		CSNinja.singleNinja.GameOverInitial();
		// This fade has no ignoretimescale option, so it advances with the game's timeScale;
		// GameContinue runs when it completes.
		iTween.ColorTo(CSNinja.singleNinja.theBlack, iTween.Hash("a", 1, "time", 0.5f, "oncomplete", "GameContinue", "oncompletetarget", gameObject));
	}
	
	private void GameContinue() {
		CSNinja.singleNinja.ClearWhenOver(false);
		CSNinja.singleNinja.ContinueGame();
		iTween.ColorTo(CSNinja.singleNinja.theBlack, iTween.Hash("a", 0, "time", 0.3f, "oncomplete", "BlackTo0", "oncompletetarget", gameObject));
		CSNinja.singleNinja.TrGameUI.gameObject.SetActive(true);
		isShowCoin = false;
		CSNinja.singleNinja.CoinNum = 0;
		// On the third failure, e.g. counter 3, the restart flag is cleared, iFingerTag is set to
		// -1 and the counter goes back to 0; before that each retry sets isTutorialRestart.
		if (CSNinja.iTryTutorialNum >= 3) {
			CSNinja.singleNinja.iFingerTag = -1;
			CSNinja.isTutorialNotControl = true;
			CSNinja.isFreeMove = false;
			CSNinja.singleNinja.isTutorialRestart = false;
			CSNinja.iTryTutorialNum = 0;
		} else {
			CSNinja.isTutorialNotControl = true;
			CSNinja.isFreeMove = false;
			CSNinja.singleNinja.isTutorialRestart = true;
		}
		// Collected coins are zeroed before play restarts, so a coin condition is counted from
		// zero again.
		CSBtnManager.singleBtnManager.GamePlay();
	}
	
	//教程完成之后点击Back，回到称号教程的界面
	public void ClickSuccessBack() {
		BackToTutorialScene();
	}
	
	/// <summary>
	/// Also called from each network callback below. Buttons are re-enabled and the game is
	/// unpaused, then it returns to the main menu on a first play and to the tutorial screen
	/// otherwise.
	/// </summary>
	public void BackToTutorialScene() {
		CSBtnManager.singleBtnManager.isBtnNotWork = false;
		Time.timeScale = 1f;
		if(theFirstPassTutorial != null){
			Destroy(theFirstPassTutorial);
		}
		TrSuccess.gameObject.SetActive(false);
		if (CSNinja.singleNinja.isFirstPlayGame) {
			CSBtnManager.singleBtnManager.ClickEndSceneToMenu();
		} else {
			CSBtnManager.singleBtnManager.ClickTutorial();
			CSNinja.singleNinja.GameOverInitial();
			CSNinja.singleNinja.NinjaAtMenu();
		}
	}
	
	//教程完成之后点击Back，重新开始教程游戏
	public void ClickRetryTutorial() {
		// Spawned result objects are destroyed and the retry counter is zeroed before GamePlay
		// restarts in tutorial mode.
		if(theFirstPassTutorial != null){
			Destroy(theFirstPassTutorial);
		}
		if(theFireWork != null){
			Destroy(theFireWork);
		}
		TrSuccess.gameObject.SetActive(false);
		
		CSNinja.singleNinja.GameOverInitial();
		PublicHolder.Instance.GlobalData.theGameMode = GameMode.Tutorial;
		CSNinja.isTutorialNotControl = true;
		CSNinja.isFreeMove = false;
		CSNinja.iTryTutorialNum = 0;
		CSBtnManager.singleBtnManager.GamePlay();
	}
	
	/// <summary>
	/// Completion target of the fade-out started in GameContinue; it hides the backdrop once its
	/// alpha reaches 0.
	/// </summary>
	private void BlackTo0() {
		print(" set black to 0");
		CSNinja.singleNinja.theBlack.SetActive(false);
	}
	
	//恢复默认设置
	public void SetToDefault() {
		// The pending call is cancelled before a new one is scheduled, so repeated resets leave
		// only one HideGameObject, which runs one second after the latest call.
		CancelInvoke("HideGameObject");		//用来防止false掉所有物品
		print("set to default");
		TrAnimation.localScale = Vector3.zero;
		TrFail.gameObject.SetActive(false);
		TrPassCondition1.parent.localScale = Vector3.zero;
		TrSuccess.gameObject.SetActive(false);
		TrFirstPass.gameObject.SetActive(false);
		TrNoFirstPass.gameObject.SetActive(false);
		TrYourTurn.localScale = Vector3.zero;
		isShowCoin = false;
		Invoke("HideGameObject",1f);
	}
	
	private void HideGameObject() {
		// The delayed call only acts if the object is still active, and hiding goes through the
		// CSOnEnable component on this object.
		if (gameObject.activeSelf) {
			gameObject.GetComponent<CSOnEnable>().Hide();
		}
	}
	
	//称号挑战的话可以跳过教程0，需要上传_isPassTutorial = true的数据，并且说明已经跳过了教程0
	private void ClickAcceptBonus() {
		// Buttons are blocked for 5 seconds so a second tap can't send a second upload while this
		// one is pending.
		if (CSBtnManager.singleBtnManager.isBtnNotWork) {
			return;
		}
		CSBtnManager.singleBtnManager.DisableBtn(5f);
		// If the heartbeat fails, the handler is removed and re-added so it is subscribed exactly
		// once; it then waits for the network-status event after EnableServer(false).
		if (!PublicHolder.Instance.GlobalData.client.HeartBeat()) {
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickAcceptBonus;
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnClickAcceptBonus;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.EnableServer(false);
		} else {
			OnClickAcceptBonus(true);
		}
	}

    private void OnClickAcceptBonus(bool isSuccess)
	{
        // Runs either at once or from the network-status event, and unsubscribes itself first so a
        // later status change does not start another upload.
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickAcceptBonus;
		if (isSuccess) {
            if (PublicHolder.Instance.GlobalData.Tutorial.CheckIfTutorial())			//上传的是教程。不关教程的事情
			{
				PublicHolder.Instance.NetworkCallback.Callback_PassTutorial_Event -= OnPassTutorial;
				PublicHolder.Instance.NetworkCallback.Callback_PassTutorial_Event += OnPassTutorial;
				CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
				// The tutorial index is cast to byte for the request, and OnPassTutorial handles
				// the reply.
				PublicHolder.Instance.GlobalData.client.PassTutorial(PublicHolder.Instance.GlobalData.myId, (byte)CSNinja.singleNinja.SelectedTP.Index, true);
			}
			else {															//称号教程。只需要发送教程3以后的教程
				PublicHolder.Instance.NetworkCallback.Callback_PassTitleMission_Event -= OnPassTitleMission;
				PublicHolder.Instance.NetworkCallback.Callback_PassTitleMission_Event += OnPassTitleMission;
                PublicHolder.Instance.GlobalData.client.PassTitleMission(
					PublicHolder.Instance.GlobalData.myId, (byte)(CSNinja.singleNinja.SelectedTP.Index + 1), true);
				print(" click accept bonus on pass title missio upload index is " + CSNinja.singleNinja.SelectedTP.Index);
				CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			}
		} else {
			BackToTutorialScene();
			print(" On Click Accept Bonus fail .......");
		}
	}
	
	/// <summary>
	/// Reads the first row of the reply: cell 0 is a status code, and on success cells 1 and 2
	/// reset title and fame while cells 4 and 3 reset the bank.
	/// </summary>
	private void OnPassTutorial(bool result, Table tab) {
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		PublicHolder.Instance.NetworkCallback.Callback_PassTutorial_Event -= OnPassTutorial;
		if (result && tab != null && tab.Value.Count > 0) {
			int iResult;
			if (!int.TryParse(tab.Value[0][0], out iResult)) {
				// A status that does not parse is handled like -2, which shows the first tutorial
				// hint message for 2 seconds.
				iResult = -2;
			}
			switch (iResult) {
                case -1:					//index传输错误
					print(" tutorial index is not correct");
					break;
                case -2:					//因为某些原因而失败
					CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInTutorialHint[0], 2f);
					break;
				default:
					if (PublicHolder.Instance.GlobalData.Title.ResetTitleAndFame(tab.Value[0][1], tab.Value[0][2])) {
						CSNinja.singleNinja.InitLevelUp();
					}
					PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][4],tab.Value[0][3],true);
					break;
			}
		}
		// Whatever the reply, the selected tutorial's state is set to Passed and the scene returns
		// to the tutorials.
		CSGlobalData.TutorialProperty TP = CSNinja.singleNinja.SelectedTP;
		TP.State = TutorialState.Passed;
		BackToTutorialScene();
	}
	
	//Pass Title Mission
	private void OnPassTitleMission(bool isSuccess, Table tab) {
		print("out side on pass title mission");
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		PublicHolder.Instance.NetworkCallback.Callback_PassTitleMission_Event -= OnPassTitleMission;
		if (isSuccess) {
			if (tab != null && tab.Value.Count > 0) {
				print(" on pass title mission " + tab.Value[0][0]);
				int iState;
				// A status that does not parse becomes 0, which takes the success branch.
				if (!int.TryParse(tab.Value[0][0], out iState)) {
					iState = 0;
				}
				print(" state is " + iState + Time.realtimeSinceStartup);
				CSGlobalData.TutorialProperty TP = CSNinja.singleNinja.SelectedTP;
				switch (iState) {
				case 0:				//教程称号成功
					TP.State = TutorialState.Passed;
					if (PublicHolder.Instance.GlobalData.Title.ResetTitleAndFame(tab.Value[0][1], tab.Value[0][2])) {
						CSNinja.singleNinja.InitLevelUp();
					}
					// On success, cells 3 and 4 of the first row reset the iron hammer and fish
					// treasures.
					PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Hammer_Iron,tab.Value[0][3]);
					PublicHolder.Instance.GlobalData.Treasure.Reset(TreasureName.Fish,tab.Value[0][4]);
					break;
				case -1:			//不是第一次使用称号检验
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInTutorialHint[1], 2f);
					break;
				case -2:			//因为某些原因曾无法通关教程
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInTutorialHint[2], 3f);
					// Status -2 shows its message for 3 seconds and asks the server for the
					// title-mission list again.
					PublicHolder.Instance.GlobalData.Tutorial.GetTitleMissionFromServer(true);
					break;
				default:
					break;
				}
			} else {
				print(" fail ..............");
			}
		} else {
			print("fail ....");
		}
		// Success, failure and an empty reply all return to the tutorial scene.
		BackToTutorialScene();
	}
	
	void OnDestroy() {
		// Removes the network-status and pass-tutorial handlers so those events no longer call
		// into this component after it is destroyed.
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickAcceptBonus;
		PublicHolder.Instance.NetworkCallback.Callback_PassTutorial_Event -= OnPassTutorial;
	}
	
}
