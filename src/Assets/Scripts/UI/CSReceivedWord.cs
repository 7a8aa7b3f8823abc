/*
 * Shows one "received" message attached to the camera. Its background is sized to the text, and it
 * fades in and out on unscaled time before destroying itself.
 */
using UnityEngine;

public class CSReceivedWord : MonoBehaviour
{
	public Vector3 vPosOnCamera;
	public SpriteText STShowWord;
	public PackedSprite PSBg;
	
	private bool isCheckScale = false;
	private float checkTime = 0f;
	// Use this for initialization
	void Start ()
	{
		transform.parent = Camera.mainCamera.transform;
 		transform.localPosition = vPosOnCamera;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A fallback that runs 0.1 s of real time after showing. If the enlarge callback has not
		// scaled the object to one yet, it does so here.
		if(isCheckScale && Time.realtimeSinceStartup - checkTime > 0.1f)
		{
			if(transform.localScale == Vector3.zero)
			{
				transform.localScale = Vector3.one;
			}
			isCheckScale = false;
		}	
	}
	
	public void ShowReceivedWord(string _show, float _showTime = 2.0f)
	{
		_show = _show.Trim();
		int tem = _show.Length;
		// Width is 0.08 per character with a floor of 0.8. For example, 5 characters give 0.4,
		// clamped to 0.8, and 15 characters give 1.2.
		PSBg.transform.localScale = new Vector3((0.08f*tem <= 0.8f?0.8f:0.08f*tem),1f,1f);
		
		STShowWord.Text = _show;
		
		
		isCheckScale = true;
		checkTime = Time.realtimeSinceStartup;
		
		// All three tweens ignore time scale, so they still run while the game is paused. They are
		// a quick fade-in that enlarges the object, a hold, and a 0.5 s fade-out after _showTime
		// that destroys it.
		iTween.ColorTo(gameObject,iTween.Hash("a",1,"time",0.05f,"ignoretimescale",true,"oncomplete","EnlargeObjReceive","oncompletetarget",gameObject));
		iTween.ColorTo(gameObject,iTween.Hash("a",1,"time",0.2f,"ignoretimescale",true,"delay",0.1f));
		iTween.ColorTo(gameObject,iTween.Hash("a",0,"time",0.5f,"ignoretimescale",true,"delay",_showTime,"oncomplete","DisableReceivedWord","oncompletetarget",gameObject));

	
	}
	void EnlargeObjReceive()
	{
		transform.localScale = Vector3.one;
	}
	
	void DisableReceivedWord()
	{
		Destroy(gameObject);
	}
}
