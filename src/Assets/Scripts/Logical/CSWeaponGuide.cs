/*
 * Steps the player through a weapon-screen tutorial of steps 0 to 12, highlighting one target at a
 * time. Update waits for the wait circle to clear and then shows step 0. Other steps need calls to
 * the public ShowNewWeaponGuideWithStep, or at step 9 a ClickWeaponGuide. Each show restores the
 * previous target's depth, sets the text and pointer for the current step and pops the bubble in.
 * One second later ShowGuideHint starts the pointer animation, pulls the target in front and
 * advances step, and after step 12 the guide flag is cleared and the overlay destroyed.
 */
using UnityEngine;

public class CSWeaponGuide : MonoBehaviour {

	public Vector3 vPosOnCamera;
	public Transform TrCurrentGuide;
	public Transform TrAnimGuide;
	public Transform TrGuide;
	private float zValue;

	public SpriteText STTopWord;
	public SpriteText STBottomWord;
	public SpriteText STMiddleWord;

	/// <summary>
	/// Index of the step on screen; it only advances in ShowGuideHint, one second after each show.
	/// </summary>
	public byte step = 0;
	private bool isShowStep = false;
	public bool isMetrialChoose = false;
	private bool isPlayAnim = false;
	// Use this for initialization
	void Start () {

		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
		step = 0;

		// The speech bubble starts collapsed on y and is popped in by PlayAnimation's tweens.
		TrGuide.localScale = new Vector3(1, 0, 1);
		isShowStep = false;
		isMetrialChoose = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!isShowStep)
		{
			// Runs once: isShowStep stays true, so step 0 is not shown again from here.
			if(!CSCallBackEvent.singleCallBack.isShowWaitCircle)
			{
				isShowStep = true;
				ShowNewWeaponGuideWithStep(CSNinja.singleNinja.AllNewWeaponGuides[0], 0);
			}
		}
	}

	public void ShowNewWeaponGuideWithStep(Transform _Trans, int _step)
	{
		_step = step;	// the guide goes by its own count (ShowGuideHint): its callers' numbers lag it, a weapon row passes 2 at step 3
		// Disables buttons for 1.2 s, which outlasts the 1 s before ShowGuideHint advances step.
		CSBtnManager.singleBtnManager.DisableBtn(1.2f);
		if(TrCurrentGuide != null)
		{
			if(step != 6)
			{
				// zValue is the depth the previous target had before ShowGuideHint pulled it
				// forward, so restoring it leaves only the new target in front. Step 6 sets z to 0
				// instead.
				TrCurrentGuide.localPosition = new Vector3(TrCurrentGuide.localPosition.x, TrCurrentGuide.localPosition.y, zValue);
			}
			else
			{
				TrCurrentGuide.localPosition = new Vector3(TrCurrentGuide.localPosition.x, TrCurrentGuide.localPosition.y, 0f);
			}
		}
		switch(step)
		{
		case 2:
		case 6:
			TrAnimGuide.localEulerAngles = new Vector3(0, 0, 90);
			break;
		case 3:
		case 4:
			TrAnimGuide.localEulerAngles = new Vector3(0, 0, 180);
			break;
		case 7:
		case 9:
			TrAnimGuide.localEulerAngles = new Vector3(0, 0, -90);
			break;
		default:
			TrAnimGuide.localEulerAngles = Vector3.zero;
			break;
		}
		// The target is swapped only after the old one's depth has been restored above.
		TrCurrentGuide = _Trans;
		switch(step)
		{
		// Each case picks its step's StrWordsInWeaponGuide entries, and an empty second string
		// shows the first as a single middle line. Steps 0, 1, 10 and 11 place the pointer
		// relative to the target.
		case 0:
			ShowWord(PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[0], PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[1]);
			
			PlayAnimation(new Vector3(-31, 68, 0), new Vector3(45, -20, 0), true, true);
			break;
		case 1:
			ShowWord(PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[2], string.Empty);
			PlayAnimation(new Vector3(-20, 82, 0), new Vector3(45, -20, 0), true, true);
			break;
		case 2:
			ShowWord(PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[3], string.Empty);
			PlayAnimation(new Vector3(-75, -15, 0), new Vector3(45, -30, 0), true);
			break;
		case 3:
			ShowWord(PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[4], PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[5]);
			PlayAnimation(new Vector3(188, -10, 0), new Vector3(77, -38, 0), true);
			break;
		case 4:
			ShowWord(PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[6], string.Empty);
			PlayAnimation(new Vector3(188, -10, 0), new Vector3(77, -38, 0), true);
			break;
		case 5:
			ShowWord(PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[7], PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[8]);
			PlayAnimation(new Vector3(-190, 86, 0), new Vector3(72, 30, 0), true);
			break;
		case 6:
			isMetrialChoose = true;
			ShowWord(PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[9], PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[10]);
			PlayAnimation(new Vector3(-10, -126, 0), new Vector3(84, 38, 0), true);
			break;
		case 7:
			ShowWord(PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[11], PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[12]);
			PlayAnimation(new Vector3(-93, 107, 0), new Vector3(84, 38, 0), true);
			break;
		case 8:
			ShowWord(PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[13], PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[14]);
			PlayAnimation(new Vector3(-93, 107, 0), new Vector3(72, -22, 0), false);
			break;
		case 9:
			ShowWord(PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[15], PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[16]);
			PlayAnimation(new Vector3(-93, 107, 0), new Vector3(80, 50, 0), true);
			break;
		case 10:
			ShowWord(PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[17], string.Empty);
			PlayAnimation(new Vector3(-30, 58, 0), new Vector3(15, -15, 0), true, true);
			break;
		case 11:
			ShowWord(PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[18], string.Empty);
			PlayAnimation(new Vector3(-30, 58, 0), new Vector3(15, -15, 0), true, true);
			break;
		case 12:
			ShowWord(PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[19], PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide[20]);
			PlayAnimation(new Vector3(-30, 58, 0), new Vector3(15, 30, 0), false);
			break;
		case 13:
			// Step 13 shows nothing; by then the overlay is already scheduled for destruction.
			break;
		default:
			break;
		}
		// The pointer stays hidden until ShowGuideHint turns it on.
		TrAnimGuide.gameObject.SetActive(false);
	}

	void PlayAnimation(Vector3 _pos, Vector3 _guide, bool isPlay, bool isChangeParent = false)
	{
		isPlayAnim = isPlay;
		TrGuide.localPosition = _guide;
		// Here _pos is taken in the target's local space. Parenting to the target, setting the
		// position and parenting back keeps the resulting world position, after which z is
		// flattened to 0.
		if(isChangeParent)
		{
			TrAnimGuide.parent = TrCurrentGuide;
			TrAnimGuide.localPosition = _pos;
			
			TrAnimGuide.parent = transform;
			TrAnimGuide.localPosition = new Vector3(TrAnimGuide.localPosition.x, TrAnimGuide.localPosition.y, 0f);
		}
		else
		{
			TrAnimGuide.localPosition = _pos;
		}
 
		// Stops any running tween, collapses the bubble in 0.1 s, then regrows it over 0.3 s after
		// a 0.2 s delay, giving a visible pop at each step.
		iTween.Stop(TrGuide.gameObject);
		iTween.ScaleTo(TrGuide.gameObject, iTween.Hash(
				          "y", 0, 
				          "time",0.1f, 
				          "easetype", iTween.EaseType.spring));
		iTween.ScaleTo(TrGuide.gameObject, iTween.Hash(
				          "y", 1, 
				          "time",0.3f, 
				          "delay", 0.2f,
				          "easetype", iTween.EaseType.spring));
		// The step counter only moves through this delayed call.
		Invoke("ShowGuideHint", 1.0f);
	}

	void ShowGuideHint()
	{ 
		TrAnimGuide.gameObject.SetActive(isPlayAnim);
		if(isPlayAnim)
		{
			TrAnimGuide.animation.Play();
		}
		if(TrCurrentGuide != null)
		{
			PublicHolder.Instance.GlobalData.Logger(" show new weapon guide with step " + step.ToString()
				                                        + " name is " + TrCurrentGuide.name + "time  " + Time.realtimeSinceStartup.ToString());
			// Saves the target's depth for the next show to restore. The target is then set to 1
			// unit less z than the overlay, or to local z -8 at step 5, so it shows over the
			// guide.
			zValue = TrCurrentGuide.localPosition.z;
			if(step != 5)
			{
				TrCurrentGuide.position = new Vector3(TrCurrentGuide.position.x, TrCurrentGuide.position.y, transform.position.z - 1);
			}
			else
			{
				TrCurrentGuide.localPosition = new Vector3(TrCurrentGuide.localPosition.x, TrCurrentGuide.localPosition.y, -8);
			}
		}
		else
		{
			PublicHolder.Instance.GlobalData.Logger(" current guide is null ");
		}
		step++;
		// After step 12's hint, the guide flag is cleared and the overlay is removed 2 s later.
		if(step == 13)
		{
			PublicHolder.Instance.GlobalData.isNewWeaponGuide = false;
			Destroy(gameObject, 2.0f);
		}
		
	}
	
	public void HideGuide()
	{
		// Moves the pointer and bubble to local y 300 without touching step; the next show
		// repositions them.
		TrAnimGuide.localPosition = new Vector3(TrAnimGuide.localPosition.x, 300, TrAnimGuide.localPosition.z);
		TrGuide.localPosition = new Vector3(TrGuide.localPosition.x, 300, TrGuide.localPosition.z);
	}

	void ShowWord(string _word1, string _word2)
	{
		if(string.IsNullOrEmpty(_word2))
		{
			STTopWord.Text = string.Empty;
			STBottomWord.Text = string.Empty;
			STMiddleWord.Text = _word1;
		}
		else
		{
			STTopWord.Text = _word1;
			STBottomWord.Text = _word2;
			STMiddleWord.Text = string.Empty;
		}
	}

	void ClickWeaponGuide()
	{
		// Only step 9 reacts, sending the pointer to the weapon system's back button.
		if(step != 9)
		{
			return;
		}
		ShowNewWeaponGuideWithStep(BanUIController.Instance.banWeaponSystem.TrBtnBack, 9);
	}
}
