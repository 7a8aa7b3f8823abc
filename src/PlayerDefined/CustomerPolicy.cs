/*
 * Shows the customer policy in a scroll view. The content follows vertical drags with rubber-band
 * resistance outside its limits, springs back after release and otherwise coasts with decaying
 * speed. Agreeing starts scene loading, stores the choice in PlayerPrefs and destroys the screen.
 * Disagreeing swaps to a quit dialog, whose buttons either return to the policy or stop loading
 * and quit.
 */
using UnityEngine;

public class CSCustomerPolicy : MonoBehaviour
{
	public Transform TrMovingTarget;
	
	public int iUpLimit;
	
	public int iDownLimit;
	
	public Camera uiCamera;
	

	Ray ray;
	public Vector3 preContainerPos;
	public float preMousePos;
	public float curMousePos;
	public float delta;
	bool isFingerUp = false;
	bool isFingerDown = false;
	public float speed;
	
	public Transform TrCustomerPolicy;
    public Transform TrQuitDialog;
	
	void Start()
	{
		float screen_width = Screen.width;
		float screen_height = Screen.height;
		
		// A 4:3 screen, with a ratio between 1.33 and 1.34, gets an inset viewport. Other ratios
		// use a full-width band.
		if(screen_width/screen_height > 1.33f && screen_width/screen_height < 1.34f)
		{
			uiCamera.rect = new Rect(0.12f,0.225f,0.76f,0.52f);
		}else{
			uiCamera.rect = new Rect(0f,0.14f,1f,0.72f);
		}
		
		// The content starts at iUpLimit. The allowed range runs from iUpLimit to iDownLimit, with
		// iUpLimit as the lower y.
		TrMovingTarget.localPosition = new Vector3(TrMovingTarget.localPosition.x, iUpLimit, TrMovingTarget.localPosition.z);
	}
	
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
        {
	        ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
	        RaycastHit hitInfo;
	        if (Physics.Raycast(ray, out hitInfo))
			{
				// A drag starts only when the press hits a collider tagged scrollArea.
				if(hitInfo.collider.tag == "scrollArea")
				{
					isFingerDown = true;
					isFingerUp = false;
					preContainerPos = TrMovingTarget.transform.localPosition;
					preMousePos = Input.mousePosition.y;
					curMousePos = Input.mousePosition.y;
				}
			}
        }
        if (Input.GetMouseButton(0))
        {
			if(isFingerDown)
			{
				curMousePos = Input.mousePosition.y;
				
				delta = curMousePos - preMousePos;
				
				// Outside the range, the move is divided by the overshoot, so a 10 unit drag made
				// 20 units past a limit moves 0.5.
				if(TrMovingTarget.localPosition.y < iUpLimit)
				{
					delta /= (float)(iUpLimit - TrMovingTarget.localPosition.y);
				}
				else if(TrMovingTarget.localPosition.y > iDownLimit)
				{
					delta /= (float)(TrMovingTarget.localPosition.y - iDownLimit);
				}
				
				TrMovingTarget.transform.localPosition += new Vector3(0, delta, 0);
				
				// Raw finger speed in pixels per second, kept for coasting after release.
				speed = (curMousePos - preMousePos)/Time.deltaTime;
				
				
				preMousePos = curMousePos;
			}
        }
		if(Input.GetMouseButtonUp(0))
		{
			if(isFingerDown)
			{
				isFingerDown = false;
				// When released past a limit, speed is dropped so that only the spring-back runs.
				if(TrMovingTarget.localPosition.y < iUpLimit || TrMovingTarget.localPosition.y > iDownLimit)
				{
					speed = 0;
				}
				isFingerUp = true;
			}
		}
		
		if(isFingerUp)
		{
			if(TrMovingTarget.localPosition.y < iUpLimit)
			{
				// Each frame covers 5*deltaTime of the remaining distance, stopping once within 3
				// units of the limit.
				TrMovingTarget.transform.localPosition = new Vector3(TrMovingTarget.transform.localPosition.x,  Mathf.Lerp(TrMovingTarget.localPosition.y, (float)iUpLimit, Time.deltaTime*5) ,TrMovingTarget.localPosition.z );
				if(Mathf.Abs(TrMovingTarget.localPosition.y - iUpLimit) <= 3)
				{
					isFingerUp = false;
				}
			}
			else if(TrMovingTarget.localPosition.y > iDownLimit)
			{
				TrMovingTarget.transform.localPosition = new Vector3(TrMovingTarget.transform.localPosition.x,  Mathf.Lerp(TrMovingTarget.localPosition.y, (float)iDownLimit, Time.deltaTime*5) ,TrMovingTarget.localPosition.z );
				if(Mathf.Abs(TrMovingTarget.localPosition.y - iDownLimit) <= 3)
				{
					isFingerUp = false;
				}
			}
			else if(Mathf.Abs(speed) > 1)
			{
				// Coasts while the absolute speed exceeds 1, shrinking speed by 2*deltaTime of
				// itself each frame.
				TrMovingTarget.transform.localPosition += new Vector3(0, speed * Time.deltaTime, 0);
				
				speed = Mathf.Lerp(speed, 0, Time.deltaTime * 2);
			}else{
				isFingerUp = false;
				speed = 0;
			}
		}
	}
	
    void ClickDisagreePolicy()
    {
        //quit the game
        TrQuitDialog.gameObject.SetActive(true);
        TrCustomerPolicy.gameObject.SetActive(false);
    }
	
    void ClickAgreePolicy()
    {
		//start
		CSLoading.Instance.StartLoadingScene();
		
		//don't show this logo next time you log in
		PlayerPrefs.SetString("isCustomerAgree", "1");
		// The PlayerPrefs key and this flag record consent for CSLoading before this screen is
		// destroyed.
		CSLoading.Instance.isCustomerAgree = true;
		
		Destroy(gameObject);
    }
	
    void ClickCancelQuit()
    {
        TrQuitDialog.gameObject.SetActive(false);
        TrCustomerPolicy.gameObject.SetActive(true);
    }
	
    void ClickQuit()
    {
        CSLoading.Instance.StopLoadScene();
        
		print("click quit btn ");
        Application.Quit();
    }
}
