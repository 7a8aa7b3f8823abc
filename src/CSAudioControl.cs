/*
 * Central sound hub for the game: one menu music source, a two-stage in-game background track, and
 * many sound effects. Public methods only set flags and targets, and Update carries out the volume
 * fades frame by frame. Background play starts on GameAudios[0]. Once that source stops during
 * gameplay, Update hands over to GameAudios[1], and iCurGameAudio records which one is current.
 * Music calls check the music setting and effect calls check the sound-effect setting. Some
 * effects restart a persistent source after activating its GameObject; others Instantiate a fresh
 * copy per call. Awake publishes the instance through a static field.
 */
using UnityEngine;

public class CSAudioControl : MonoBehaviour {

	public AudioSource Au_Main;
	/// <summary>
	/// Two sources: index 0 plays the first stage and index 1 the second. PlayBGMusic fills their
	/// clips from TwoGameAudioClips, so both entries must exist.
	/// </summary>
	public AudioSource[] GameAudios;
	/// <summary>
	/// The source that Update fades and PlayBGWhenContinue resumes. PlayBGMusic points it at
	/// GameAudios[0] and PlayStag2Audio at GameAudios[1].
	/// </summary>
	public AudioSource theGameAudio;
	/// <summary>
	/// Needs at least four clips, because PlayBGMusic picks either the pair 0/1 or the pair 2/3.
	/// </summary>
	public AudioClip[] TwoGameAudioClips;
	/// <summary>
	/// Shared target for the fade-in, reduce and increase fades, and the level stage 2 starts at.
	/// ReduceGameAudio and IncreaseGameAudio overwrite it, which also moves where a running fade-in
	/// stops.
	/// </summary>
	public float iTargetGamevolum=1.0f;
	public bool isIncreaseGameAudio;
	public bool isReduceGameAudio;
	public bool isPlayGameAudio;
	public bool isStopGameAudio;
	/// <summary>
	/// Real-time stamp of the last play/stop fade step. Each step adds or subtracts the real
	/// seconds since this stamp, so StopBGMusic and PlayBGWhenContinue stamp it before starting a
	/// fade.
	/// </summary>
	private float lateRealTime;
	/// <summary>
	/// Either 0 or 1; EnsurePlayRightGameAudio stops whichever GameAudios entry is not this index.
	/// </summary>
	public int iCurGameAudio = 0;

	public AudioSource Au_BG_Over;
	public AudioSource Au_thuGet;
	public AudioSource Au_thuHit;
	public AudioSource Au_1jump;
	public AudioSource Au_2jump;
	public AudioSource Au_Rotate0;
	public AudioSource Au_Rotate180;
	public AudioSource Au_RotateSky;
	public AudioSource Au_land;
	public AudioSource Au_NinjaGetSkillball;
	public AudioSource Au_NinjaKillFriend;
	public AudioSource Au_NinjaUseToiletPaper;
	public AudioSource Au_Bonus;
	public AudioSource[] Au_CoinGet;
	public AudioSource Au_UpgradeNinja;
	public AudioSource Au_UpgradeWep;
	public AudioSource Au_UpgradeDragon;
	public AudioSource Au_BlackDragonSound;
	public AudioSource Au_GreenDragonSound;
	public AudioSource Au_CuteDragonSound;
	public AudioSource Au_PhenixSound;
	public AudioSource Au_FireGet;
	public AudioSource Au_FireHit;
	public AudioSource Au_WindGet;
	public AudioSource Au_BoxShow;
	public AudioSource Au_SkillGetDoubleDragon;
	
	public AudioSource Au_SkillShowSkillName;
	public AudioSource Au_SkillTrigger;
	public AudioSource Au_SkillStoneFalls;
	public AudioSource Au_SkillStoneFalls2;
	
	public AudioSource Au_EnBamGrow;
	public AudioSource Au_EnBatAppear;
	public AudioSource Au_EnBatRush;
	public AudioSource Au_EnCrowAppear;
	public AudioSource Au_EnCrowRush;
	public AudioSource Au_Horn;
	
	public AudioSource Au_Cloud_passByWind;
	/// <summary>
	/// The live clone of Au_ResultGetScore, kept so a new play replaces it and
	/// StopAu_ResultGetScore can remove it.
	/// </summary>
	private AudioSource theResultGetScore;
	public AudioSource Au_ResultGetScore;
	
	public AudioSource Au_UIChangeRankTab;
	public AudioSource Au_ContinueGame;
	public AudioSource Au_ZhenYuanExp;
	public AudioSource[] Au_EnemyDead;
	public AudioSource AS_FlyBamShot;
	public AudioSource Au_Dart;
	
	public AudioSource Au_BloodStab;
	public AudioSource Au_BloodHit;
	public AudioSource Au_ClockCick;
	public AudioSource Au_ClearScreen;
	public AudioSource Au_PerformReward;
	public AudioSource Au_SkillReady;
	
	public AudioSource Au_MeetBone;
	public AudioSource Au_Spider_Normal;
	public AudioSource Au_Spider_Steel;
	
	public AudioSource Au_ChangeWeapon;
	public AudioSource Au_ShowSword;
	public AudioSource Au_UseCoinJade;
	public AudioSource Au_BombExp;
	
	public AudioSource Au_Shutter;
	public AudioSource AU_OPJump;
	public AudioSource AU_OPFall;
	
	public AudioSource AU_FlyBamWarn;
	
	public AudioSource AU_SpeedUp;
	
	public AudioSource AU_ZhenYuan;
	public AudioSource AU_Selected;
	
	public AudioSource AU_NewTitleStar;
	public AudioSource Au_NewTitleFinish;
	
	public AudioSource Au_Applause;
	
	public AudioSource Au_Cat;
	
	public AudioSource Au_GiftBox_Small;
	public AudioSource Au_GiftBox_Big;
	
	public AudioSource Au_Gift_Normal;
	public AudioSource Au_Gift_Epic;
	
	private bool isPlayMenuMusic;
	private bool isStopMenuMusic;
	
	/// <summary>
	/// Armed by PlayBGMusic; while true, Update waits for stage 1 to end and then starts stage 2
	/// once.
	/// </summary>
	private bool isCheckPlayStag2Audio;
	
	/// <summary>
	/// Clone made by PlayBGOver. This class never clears it, so after the first call PlayBGOver
	/// does nothing.
	/// </summary>
	private AudioSource TheAu_Over;
	
	/// <summary>
	/// Set in Awake; if several instances wake, the last one to run Awake is the one stored.
	/// </summary>
	static public CSAudioControl singleAudio=null;
	/// <summary>
	/// Index into Au_EnemyDead. It is incremented before use, so plays cycle 1, 2, 0, 1.
	/// </summary>
	private byte bDeadSound;
	/// <summary>
	/// True for 0.5 s after a dart sound, which blocks further dart sounds until EnableDartSound
	/// runs.
	/// </summary>
	private bool isDartSound;
	
	private bool isContinueCoin;
	/// <summary>
	/// Pitch for the next coin sound, built up by chains of continuous pickups in PlayCoinGet.
	/// </summary>
	private float fPitchValue;
	private float fPitchTime;
	/// <summary>
	/// Round-robin index into Au_CoinGet, cycling 0, 1, 2.
	/// </summary>
	private byte bCoinNum;
	
	/// <summary>
	/// Throttle flag shared by PlayBatRush and PlayCrowRush; cleared 0.1 s after being set.
	/// </summary>
	private bool isPlayBatRush;
	
	void Awake()
	{
		singleAudio = this;
	}
	
	// Update is called once per frame
	void Update () {
		// The stage-2 check reads GlobalData, so nothing runs until it exists.
		if(PublicHolder.Instance.GlobalData==null)
		{
			return;
		}
		if(isPlayMenuMusic)
		{
			// Menu fade-in adds 0.3 per adjusted second. From 0, reaching 0.5 takes about 1.7 s,
			// and any overshoot is snapped back to 0.5.
			if(Au_Main.volume <0.5f)
				Au_Main.volume += 0.3f * CSNinja.adjustDeltaTime;
			else
			{
				Au_Main.volume = 0.5f;
				isPlayMenuMusic = false;
			}
		}
		if(isStopMenuMusic)
		{
			// Menu fade-out removes 0.5 per adjusted second, so a full 0.5 volume is gone in about
			// 1 s. The source is then stopped and the flag cleared.
			if(Au_Main.volume > 0)
			{
				Au_Main.volume	-= 0.5f * CSNinja.adjustDeltaTime;
			}
			else
			{
				Au_Main.volume = 0;
				Au_Main.Stop ();
				isStopMenuMusic = false;
			}
		}
		
		if(isCheckPlayStag2Audio)
		{
			// && binds tighter than ||, so Tutorial mode passes this test whatever the time scale
			// or game state.
			if(Time.timeScale == 1 
				&& PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming
				|| PublicHolder.Instance.GlobalData.theGameMode == GameMode.Tutorial)
			{
				// Stage 1 counts as finished when its source is no longer playing. Clearing the
				// flag after PlayStag2Audio makes the handover happen once.
				if(!theGameAudio.isPlaying && !CSNinja.singleNinja.isDying && !CSBtnManager.singleBtnManager.isGamePause)
				{
					PlayStag2Audio();
					isCheckPlayStag2Audio = false;
				}
			}
		}
		
		if(isPlayGameAudio)
		{
			// Every tenth frame during the fade-in, stop the stage source that is not current.
			if(Time.frameCount % 10 == 0)
				EnsurePlayRightGameAudio();
			// Fade-in of 0.8 per real second, timed with realtimeSinceStartup so it continues
			// while Time.timeScale is 0. From 0 to a target of 1.0 takes about 1.25 s.
			if(theGameAudio.volume < iTargetGamevolum)
			{
				theGameAudio.volume += (Time.realtimeSinceStartup - lateRealTime)*0.8f;
				lateRealTime = Time.realtimeSinceStartup;
			}
			else
			{
				isPlayGameAudio = false;
				theGameAudio.volume = iTargetGamevolum;
			}
		}
		
		if(isStopGameAudio)
		{
			if(theGameAudio.volume > 0)
			{
				// Fade-out of 2 per real second, so a volume of 1.0 is gone in 0.5 s.
				// AudioSource.volume clamps at 0, so the else branch runs on the next frame and
				// pauses the source rather than stopping it.
				theGameAudio.volume -= (Time.realtimeSinceStartup - lateRealTime)*2;
				lateRealTime = Time.realtimeSinceStartup;
			}
			else
			{
				theGameAudio.Pause ();
				isStopGameAudio = false;
			}
		}
		
		if(isReduceGameAudio)
		{
			if(theGameAudio.volume > iTargetGamevolum)
			{
				// Uses scaled deltaTime at 0.2 per second, so this fade freezes while the game is
				// paused. For example, 1.0 down to 0.4 takes 3 s.
				theGameAudio.volume -= Time.deltaTime*0.2f;
			}
			else
			{
				theGameAudio.volume = iTargetGamevolum;
				isReduceGameAudio = false;
			}
		}
		if(isIncreaseGameAudio)
		{
			if(theGameAudio.volume < iTargetGamevolum)
			{
				// Rises at 0.5 per scaled second and snaps to the target once it is reached.
				theGameAudio.volume += Time.deltaTime*0.5f;
			}
			else
			{
				theGameAudio.volume = iTargetGamevolum;
				isIncreaseGameAudio = false;
			}
		}
	}
	
	public void PlayMenuMusic()
	{
		// Does not restart music that is already playing. It disarms the stage-2 check so game
		// music does not take over.
		if(!PublicHolder.Instance.GlobalData.isMusicOn || Au_Main.isPlaying)
			return;
		isCheckPlayStag2Audio = false;
		if(!Au_Main.gameObject.activeInHierarchy)
			Au_Main.gameObject.SetActive(true);
		Au_Main.Play ();
		// Volume is set to 0 after Play so that Update's fade-in starts from silence; cancelling
		// the stop flag keeps the two fades from fighting.
		Au_Main.volume = 0;
		isStopMenuMusic = false;
		isPlayMenuMusic = true;
	}
	
	public void StopMenuMusic()
	{
		// Cancels any fade-in in progress and hands over to Update's fade-out, which stops the
		// source at 0.
		isPlayMenuMusic = false;
		isStopMenuMusic = true;
	}
	
	/// <summary>
	/// Checks the sound-effect setting, not the music setting, so with effects off the non-current
	/// stage source is not stopped here.
	/// </summary>
	protected void EnsurePlayRightGameAudio()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)return;
		if(iCurGameAudio == 0)
		{
			if(GameAudios[1].isPlaying)
			{
				GameAudios[1].Stop ();
			}
		}
		else
		{
			if(GameAudios[0].isPlaying)
			{
				GameAudios[0].Stop ();
			}
		}
	}
	
	
	
	public void PlayBGMusic()
	{		
		if(!PublicHolder.Instance.GlobalData.isMusicOn)
			return;
		
		// The integer Random.Range excludes its maximum, so ID is 0 or 1 with equal chance.
		int ID = Random.Range(0, 2);
		if(ID == 0){
			GameAudios[0].clip = TwoGameAudioClips[0];
			GameAudios[1].clip = TwoGameAudioClips[1];
		}else{
			GameAudios[0].clip = TwoGameAudioClips[2];
			GameAudios[1].clip = TwoGameAudioClips[3];	
		}
		// Each run starts at stage 1 from time 0 and volume 0, and Update fades it up to
		// iTargetGamevolum.
		iCurGameAudio = 0;
		theGameAudio = GameAudios[0];
		if(!theGameAudio.gameObject.activeInHierarchy)
			theGameAudio.gameObject.SetActive(true);
		
		theGameAudio.volume = 0;
		theGameAudio.time = 0;
		isStopGameAudio = false;
		isPlayGameAudio = true;
		theGameAudio.Play ();
	
		EnsurePlayRightGameAudio();
		// Arms Update to switch to stage 2 once this source ends.
		isCheckPlayStag2Audio = true;
	}
	
	/// <summary>
	/// Starts stage 2 from the beginning at the target volume directly, with no fade.
	/// </summary>
	private void PlayStag2Audio()
	{
		if(!PublicHolder.Instance.GlobalData.isMusicOn)
			return;
		
		iCurGameAudio = 1;
		theGameAudio = GameAudios[1];
		if(!theGameAudio.gameObject.activeInHierarchy)
			theGameAudio.gameObject.SetActive(true);
		
		theGameAudio.volume = iTargetGamevolum;
		theGameAudio.time = 0;
		theGameAudio.Play();
	
		EnsurePlayRightGameAudio();
	}
	
	/// <summary>
	/// Resumes the current stage source and fades it back up from its present volume. The stamp
	/// makes the first fade step count from now.
	/// </summary>
	public void PlayBGWhenContinue()
	{
		if(!PublicHolder.Instance.GlobalData.isMusicOn)
			return;
		
		// Without this stamp, the first step would add all the real time since the last fade and
		// jump straight to full volume.
		lateRealTime = Time.realtimeSinceStartup;
		
		EnsurePlayRightGameAudio();
		if(!theGameAudio.isPlaying)
		{
			theGameAudio.Play();
		}
		isStopGameAudio = false;
		isPlayGameAudio = true;
		
	}
	
	/// <summary>
	/// Lowers toward _target at 0.2 per second. If the volume is already at or below _target,
	/// Update sets it to _target on the next frame, which can raise it.
	/// </summary>
	public void ReduceGameAudio(float _target)
	{
		if(!PublicHolder.Instance.GlobalData.isMusicOn)
			return;
		isReduceGameAudio = true;
		iTargetGamevolum = _target;
	}
	
	/// <summary>
	/// Raises toward _target. If the volume is already at or above _target, Update sets it to
	/// _target on the next frame, which can lower it.
	/// </summary>
	public void IncreaseGameAudio(float _target)
	{
		if(!PublicHolder.Instance.GlobalData.isMusicOn)
			return;
		isIncreaseGameAudio = true;
		iTargetGamevolum = _target;
	}
	
	/// <summary>
	/// With isMenuStop, both stage sources stop at once and the stage-2 check is disarmed.
	/// Otherwise the current source fades out and is paused, and the stage-2 check stays armed.
	/// </summary>
	public void StopBGMusic(bool isMenuStop = false)
	{
		if(isMenuStop)
		{
			isCheckPlayStag2Audio = false;
			GameAudios[0].Stop ();
			GameAudios[1].Stop ();
		}
		else
		{
			isPlayGameAudio = false;
			isStopGameAudio = true;
			lateRealTime = Time.realtimeSinceStartup;
			EnsurePlayRightGameAudio();
		}
	}
	
	public void PlayBGOver()
	{
		// Allows at most one game-over clone, since TheAu_Over stays set after the first call.
		if(!PublicHolder.Instance.GlobalData.isSoundEffect || TheAu_Over!=null)
			return;
		TheAu_Over = (AudioSource)Instantiate(Au_BG_Over);
	}
	
	public void PlayAu_ThuGet()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		// Effects played through Instantiate get a new clone per call, so overlapping plays are
		// possible. This class keeps no reference to them.
		Instantiate(Au_thuGet);
	}
	
	public void PlayAu_ThuHit()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_thuHit);
	}
	
	public void PlayAu_1jump()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		// Effects played on a persistent source are activated if needed and restarted, so a new
		// call cuts off the one still sounding.
		if(!Au_1jump.gameObject.activeInHierarchy)
			Au_1jump.gameObject.SetActive(true);
		Au_1jump.Play();
	}
	
	public void PlayAu_2jump()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		if(!Au_2jump.gameObject.activeInHierarchy)
			Au_2jump.gameObject.SetActive(true);
		Au_2jump.Play();
	}
	
	public void PlayAu_Rotate0()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		if(!Au_Rotate0.gameObject.activeInHierarchy)
			Au_Rotate0.gameObject.SetActive(true);
		Au_Rotate0.Play();
	}
	
	public void PlayAu_Rotate180()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		if(!Au_Rotate180.gameObject.activeInHierarchy)
			Au_Rotate180.gameObject.SetActive(true);
		Au_Rotate180.Play();
	}
	
	public void PlayAu_RotateSky()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		if(!Au_RotateSky.gameObject.activeInHierarchy)
			Au_RotateSky.gameObject.SetActive(true);
		Au_RotateSky.Play();
	}
	
	public void PlayAu_land()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		if(!Au_land.gameObject.activeInHierarchy)
			Au_land.gameObject.SetActive(true);
		Au_land.Play();
	}
	
	public void PlayAu_NinjaGetSkillball()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_NinjaGetSkillball);
	}
	
	public void PlayAu_NinjaKillFriend()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_NinjaKillFriend);
	}
	
	public void PlayAu_NinjaUseToiletPaper()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_NinjaUseToiletPaper);
	}
	
	public void PlayAu_Bonus()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		if(!Au_Bonus.gameObject.activeInHierarchy)
			Au_Bonus.gameObject.SetActive(true);
		Au_Bonus.Play();
	}
	
	public void PlayAu_UpgradeNinja()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_UpgradeNinja);
	}
	
	public void PlayAu_UpgradeWep()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_UpgradeWep);
	}
	
	public void PlayAu_UpgradeDragon()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_UpgradeDragon);
	}
	
	public void PlayAu_BlackDragonSound()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_BlackDragonSound);
	}
	
	public void PlayAu_GreenDragonSound()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_GreenDragonSound);
	}
	
	public void PlayAu_CuteDragonSound()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_CuteDragonSound);
	}
	
	public void PlayAu_PhenixSound()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_PhenixSound);
	}
	
	public void PlayAu_FireGet()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_FireGet);
	}
	
	public void PlayAu_WindGet()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_WindGet);
	}
	
	public void PlayAu_BoxShow()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_BoxShow);
	}
	
	public void PlayAu_SkillGetDoubleDragon()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_SkillGetDoubleDragon);
	}
	
	public void PlayAu_SkillShowSkillName()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		if(!Au_SkillShowSkillName.gameObject.activeInHierarchy)
			Au_SkillShowSkillName.gameObject.SetActive(true);
		Au_SkillShowSkillName.Play();
	}
	
	public void PlayAu_SkillTrigger()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		if(!Au_SkillTrigger.gameObject.activeInHierarchy)
			Au_SkillTrigger.gameObject.SetActive(true);
		Au_SkillTrigger.Play();
	}
	
	public void PlayStoneFall()
	{
		// Lets two stone-fall sounds overlap. If both sources are busy, the second one restarts.
		if(Au_SkillStoneFalls.isPlaying)
		{
			PlayAu_SkillStoneFalls2();
		}
		else
			PlayAu_SkillStoneFalls();
	}
	
	public void PlayAu_SkillStoneFalls()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		if(!Au_SkillStoneFalls.gameObject.activeInHierarchy)
			Au_SkillStoneFalls.gameObject.SetActive(true);
		Au_SkillStoneFalls.Play();
	}
	
	public void PlayAu_SkillStoneFalls2()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		if(!Au_SkillStoneFalls2.gameObject.activeInHierarchy)
			Au_SkillStoneFalls2.gameObject.SetActive(true);
		Au_SkillStoneFalls2.Play();
	}
	
	public void PlayAu_EnBamGrow()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		
		if(!Au_EnBamGrow.gameObject.activeInHierarchy)
			Au_EnBamGrow.gameObject.SetActive(true);
		Au_EnBamGrow.Play();
	}
	
	public void PlayAu_Horn()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		
		Instantiate(Au_Horn);
	}
	
	public void PlayAu_Cloud_passByWind()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_Cloud_passByWind);
	}
	
	public void PlayAu_ResultGetScore()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		
		// Removes the previous clone's AudioSource component before making a new one, so repeated
		// calls keep one tracked clone.
		if(theResultGetScore != null)
			Destroy(theResultGetScore);
		theResultGetScore = (AudioSource)Instantiate(Au_ResultGetScore);
	}
	
	public void StopAu_ResultGetScore()
	{
		if(theResultGetScore != null)
			Destroy(theResultGetScore);
	}
	
	public void PlayAu_UIChangeRankTab()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_UIChangeRankTab);
	}
	
	public void PlayAu_ContinueGame()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_ContinueGame);
	}
	
	public void PlayAu_ZhenYuanExp()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_ZhenYuanExp);
	}
	
	public void PlayAu_ZhenYuan()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(AU_ZhenYuan);
	}
	
	public void PlayAu_BloodStab()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_BloodStab);
	}
	
	public void PlayAu_BloodHit()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_BloodHit);
	}
	
	public void PlayAu_ClockCick()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		if(!Au_ClockCick.gameObject.activeInHierarchy)
			Au_ClockCick.gameObject.SetActive(true);
		Au_ClockCick.Play();
	}
	
	public void PlayAu_ClearScreen()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		
		if(!Au_ClearScreen.gameObject.activeInHierarchy)
			Au_ClearScreen.gameObject.SetActive(true);
		Au_ClearScreen.Play();
	}
	
	public void PlayAu_PerformReward()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_PerformReward);
	}
	
	public void PlayAu_SkillReady()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_SkillReady);
	}
	
	
	
	public void PlayAu_MeetBone()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_MeetBone);
	}
	
	public void PlayAu_Spider_Normal()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		if(!Au_Spider_Normal.gameObject.activeInHierarchy)
			Au_Spider_Normal.gameObject.SetActive(true);
		Au_Spider_Normal.Play();
	}
	
	public void PlayAu_Spider_Steel()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		if(!Au_Spider_Steel.gameObject.activeInHierarchy)
			Au_Spider_Steel.gameObject.SetActive(true);
		Au_Spider_Steel.Play();
	}
	
	public void PlayAu_ChangeWeapon()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_ChangeWeapon);
	}
	
	public void PlayAu_ShowSword()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_ShowSword);
	}
	
	public void PlayAu_UseCoinJade()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		if(!Au_UseCoinJade.gameObject.activeInHierarchy)
			Au_UseCoinJade.gameObject.SetActive(true);
		Au_UseCoinJade.Play();
	}
	
	public void PlayAu_BombExp()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_BombExp);
	}
	
	public void PlayAu_Shutter()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_Shutter);
	}
	
	public void PlayAU_OPJump()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(AU_OPJump);
	}
	
	public void PlayAU_OPFall()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(AU_OPFall);
	}
	
	public void PlayAU_ZhenYuan()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(AU_ZhenYuan);
	}
	
	public void PlayAU_SpeedUp()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(AU_SpeedUp);
	}
	
	public void PlayAU_Selected()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(AU_Selected);
	}
	
	public void PlayAu_NewTitleStar(float _pitch)
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		AudioSource soundSFX;
		// The caller's pitch is applied before playback starts, for example rising values for
		// successive stars.
		soundSFX=(AudioSource)Instantiate(AU_NewTitleStar);
		soundSFX.pitch=_pitch;
		soundSFX.Play ();
	}
	
	public void PlayAu_NewTitleFinish()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_NewTitleFinish);
	}
	
	public void PlayAu_Applause()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_Applause);
	}
	
	public void PlayFireInit()
	{
	}
	
	public void PlayFireHit()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_FireHit);
	}
	
	public void PlayCat()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_Cat);
	}
	
	public void PlayGiftBoxSmall()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_GiftBox_Small);
	}
	
	public void PlayGiftBoxBig()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_GiftBox_Big);
	}
	
	public void PlayGiftNormal()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_Gift_Normal);
	}
	
	public void PlayGiftEpic()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(Au_Gift_Epic);
	}
	
	public void PlayEnemyDead()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		// Wraps at 3, so Au_EnemyDead needs at least three entries.
		bDeadSound ++;
		if(bDeadSound >= 3)
		{
			bDeadSound = 0;
		}
		if(!Au_EnemyDead[bDeadSound].gameObject.activeInHierarchy)
			Au_EnemyDead[bDeadSound].gameObject.SetActive(true);
		// Plays at full volume while the ninja has a shield or is boosting, and at 0.7 otherwise.
		if(CSNinja.singleNinja.theProShield!=null || CSNinja.singleNinja.isOnBoosting)
		{
			Au_EnemyDead[bDeadSound].volume = 1.0f;
		}else{
			Au_EnemyDead[bDeadSound].volume = 0.7f;
		}
		Au_EnemyDead[bDeadSound].Play();
	}
	
	public void PlayFlyBamShot()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		Instantiate(AS_FlyBamShot);
	}
	
	public void PlayDart()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		// At most one dart clone per 0.5 s; later calls inside that window are dropped.
		if(!isDartSound)
		{
			Instantiate(Au_Dart);
			isDartSound = true;
			Invoke("EnableDartSound", 0.5f);
		}
	}
	
	private void EnableDartSound()
	{
		isDartSound = false;
	}
	
	public void PlayCoinGet(bool isContinue = false)
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		AudioSource audio = null;
		// Rotates over three sources so rapid pickups overlap instead of cutting each other off.
		audio = Au_CoinGet[bCoinNum];
		if(!audio.gameObject.activeInHierarchy)
			audio.gameObject.SetActive(true);
		audio.Play();
		bCoinNum++;
		if(bCoinNum>= 3)
		{
			bCoinNum = 0;
		}
		// A chain of continuous pickups starts at pitch 1.0, and each later continuous call adds
		// 0.1 (1.0, 1.1, 1.2, ...). Each of those later calls schedules a reset 0.3 s ahead, and
		// earlier schedules are not cancelled, so a chain ends about 0.3 s after its second
		// pickup. The next pickup then starts at 1.0 again.
		if(isContinue)
		{
			if(!isContinueCoin)
			{
				fPitchValue = 1.0f;
				isContinueCoin = true;
			}
			else
			{
				fPitchValue += 0.1f;
				Invoke("EnableContinueCoin", 0.3f);
			}
		}
		else
		{
			// A normal pickup breaks any chain and plays at the base pitch.
			isContinueCoin = false;
			fPitchValue = 1.0f;
		}
		if(!CSNinja.isChangingBG)
		{
			// Pitch is clamped to 1.0–3.0, so a chain levels off after 20 steps. While
			// CSNinja.isChangingBG is set, pitch is held at 1.0.
			fPitchValue = Mathf.Clamp (fPitchValue, 1.0f, 3.0f);
		}
		else
		{
			fPitchValue = 1.0f;	
		}
		// Set after Play, so the new pitch applies to the sound that has just started.
		audio.pitch	= fPitchValue;	
	}
	
	private void EnableContinueCoin()
	{
		isContinueCoin = false;
	}
	
	public void PlayBatAppear()
	{
	}
	
	public void PlayBatRush()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		if(isPlayBatRush)
			return;
		// The flag is cleared 0.1 s later, so bursts of calls inside that window give one sound.
		isPlayBatRush = true;
		Invoke("EnableBatRushSound", 0.1f);
		Instantiate(Au_EnBatRush);
	}
	
	private void EnableBatRushSound()
	{
		isPlayBatRush = false;
	}
	
	public void PlayCrowAppear()
	{
	}
	
	public void PlayCrowRush()
	{
		if(!PublicHolder.Instance.GlobalData.isSoundEffect)
			return;
		// Plays Au_EnBatRush and shares isPlayBatRush with PlayBatRush, so a bat rush and a crow
		// rush within 0.1 s produce a single sound.
		if(isPlayBatRush)
			return;
		isPlayBatRush = true;
		Invoke("EnableBatRushSound", 0.1f);
		Instantiate(Au_EnBatRush);
	}
}
