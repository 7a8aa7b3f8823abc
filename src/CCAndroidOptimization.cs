/*
 * Measures the average frame rate once and picks a full-screen resolution tier from it.
 * StartCheckFps starts the count. Update then counts frames until FpsCheckTime seconds of real
 * time pass, computes the average and calls AdjustResolution. That call sets the resolution and
 * deactivates the object, which ends the measurement.
 */
using UnityEngine;

public class CCAndroidOptimization
	: MonoBehaviour
{
    protected int mCurrentFPS;
    private float mLastInterval;
    private int mIdxFrames;
    private float mFps;
    public float Level01Fps = 60f;
    public Vector2 Level01Resolution = new Vector2 (1024, 720);
    public float Level02Fps = 45f;
    public Vector2 Level02Resolution = new Vector2 (960, 640);
    public float Level03Fps = 25f;
    public Vector2 Level03Resolution = new Vector2 (720, 480);
    public float FpsCheckTime = 8f;
    public int MinWidth = 360;
    public int StandardFPS = 45;

    private float mUpdateInterval = 0.5f;
    private bool mCheckedStart = false;  
    protected float mTimeSinceScriptStart;
    
	// Use this for initialization
	void Start () 
    {
        mIdxFrames = 0;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (!mCheckedStart)
            return;

        mIdxFrames++; 
        if (Time.realtimeSinceStartup > mLastInterval + FpsCheckTime)
        {
            // Averages over the elapsed real time: 300 frames in 8 seconds gives 37.5 fps.
            mFps = mIdxFrames / (Time.realtimeSinceStartup - mLastInterval);
            mIdxFrames = 0; 
            mLastInterval = Time.realtimeSinceStartup;
            AdjustResolution();
        }	
	}
    
    public void StartCheckFps()
    {
        mCheckedStart = true;
        // The window starts here, not at scene load, so frames before this call are not counted.
        mLastInterval = Time.realtimeSinceStartup;
    }
  
    public void AdjustResolution()
    {
        Debug.Log ("Final FPS: " + mFps.ToString ());
        // Tiers go from the lowest fps up. With default values, 37.5 fps falls in (25, 45] and
        // gets 960x640, and 20 fps gets 720x480. Anything above Level01Fps keeps the current
        // screen size in full screen.
        if (mFps <= Level03Fps)
        {
            Screen.SetResolution ((int)Level03Resolution.x, (int)Level03Resolution.y, true);
            Debug.Log ("Android Use Resolution: " + Level03Resolution.ToString ());
        }
        else
        if (mFps <= Level02Fps && mFps > Level03Fps)
        {
            Screen.SetResolution ((int)Level02Resolution.x, (int)Level02Resolution.y, true);  
            Debug.Log ("Android Use Resolution: " + Level02Resolution.ToString ());
        }
        else
        if (mFps <= Level01Fps && mFps > Level02Fps)
        {
            Screen.SetResolution ((int)Level01Resolution.x, (int)Level01Resolution.y, true);   
            Debug.Log ("Android Use Resolution: " + Level01Resolution.ToString ());
        }
        else
        {
            Screen.SetResolution (Screen.width, Screen.height, true);
            Debug.Log ("Android Use Default Resolution."); 
        }
        mCheckedStart = false;
        
        gameObject.SetActive (false);
    }    
    
    public float Fps
    {
        get
        {
            return mFps;
        }
    }
}
