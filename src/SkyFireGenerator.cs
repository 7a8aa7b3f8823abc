/*
 * Spawns falling fire projectiles at random points above the camera view while a timed skill runs,
 * which BeginSkill starts. When the game is playing and the weapon condition holds, each Update
 * advances the skill clock, adds the frame time to the ninja's skill time and spawns a projectile
 * whenever the random gap elapses. When the clock reaches SkillTime, the screen is cleared and the
 * generator destroys itself. The x offset to the camera captured in BeginSkill is kept on every
 * frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkyFireGenerator : MonoBehaviour 
{
    public int CurrentLv = 0;
    protected bool mInSkillTime = false;

    private float mSkillBegin = 0;
    /// <summary>
    /// Stores the value minus myfloatSecretor and reads it back plus that field, so a write
    /// followed by a read returns the same number while the field is unchanged. SkillTime below
    /// uses the same scheme.
    /// </summary>
    protected float mTimeSinceSkillBegin 
    {
        get 
        {
            return mSkillBegin + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        set
        {
            mSkillBegin = value - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }
    protected float mSkillTime = 3.0f;
    public float SkillTime
    {
        get
        {
            return mSkillTime + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        set
        {
            mSkillTime = value - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }
	
	public float MinScreenXOffset = 0.0f;
	public float MaxScreenXOffset = 0.5f;
	public float HeightFit = 1.5f;
	public float DepthInCamera = 2.0f;
	public GameObject SkyFirePrefab,SkyFireForSigui;
	
	public Vector3 Direction = new Vector3(1,-0.5f,0);
	public Vector3 DirectionOffset = new Vector3(0.1f,0.1f,0);
	public float MaxVelocity = 12.0f;
	public float MinVelocity = 5.0f;
	public float MaxVelocityInSkill = 8.0f;
	public float MinVelocityInSkill = 2.0f;
	public float MaxTimeToGen = 3.0f;
	public float MinTimeToGen = 2.0f;
	public float MaxTimeGenInSkill = 0.5f;
	public float MinTimeGenInSkill = 0.2f;
	
	protected float mTimeSinceLastGen;
	protected float mCurrentGenTime;
	protected List<GameObject> mAllGened = new List<GameObject>();
	
	public Transform TrNinja;
	protected float mDeltaToCamera;
	
	// Use this for initialization
	void Start () 
	{
		TrNinja = CSNinja.singleNinja.transform;
	}
	
	/// <summary>
	/// Must run before Update does anything, because Update returns while mInSkillTime is false.
	/// The gap is drawn after mInSkillTime is set to true, so the in-skill range applies.
	/// </summary>
	public void BeginSkill(float _time)
	{
	    mInSkillTime = true;
        mTimeSinceSkillBegin = 0;
	    SkillTime = _time;
		genCurrentTimeToGen();
		mTimeSinceLastGen = 0;
		mDeltaToCamera = Camera.main.transform.position.x - transform.position.x;
	}

    void OnDisable()
    {
        mInSkillTime = false;
    }

    void Update()
    {
        if (PublicHolder.Instance.GlobalData == null
            || !mInSkillTime)
        {
            return;
        }
        if (PublicHolder.Instance.GlobalData.theGameState != GameState.Gaming)
        {
            return;
        }

        // Update goes on only if the weapon index is 3 or the sword is MoYanDao; either one is
        // enough.
        if (PublicHolder.Instance.GlobalData.iWeaponIndex != 3
            && PublicHolder.Instance.GlobalData.ninjaInUse.SwordName != SwordName.MoYanDao)
        {
            return;
        }


        
		float deltaTime = CSNinja.adjustDeltaTime;
		mTimeSinceLastGen += deltaTime;

        CSNinja.singleNinja.AddSkillTime(DictionarySkillTime.MoYanDao, deltaTime);

	    if (mInSkillTime)
	    {
            mTimeSinceSkillBegin += deltaTime;
            if (mTimeSinceSkillBegin >= SkillTime)
            {
                mInSkillTime = false;
                CSNinja.singleNinja.ClearScreen(true);
                // Destroy takes effect after this frame, so the rest of Update still runs once,
                // with mInSkillTime now false.
                Destroy(gameObject);
            }
	    }

		if (mTimeSinceLastGen >= mCurrentGenTime)
		{
			genCurrentTimeToGen();
            if (mInSkillTime)
            {
                CSAudioControl.singleAudio.PlayStoneFall();
            }
			
			GameObject go=null;
			if(PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName!=NinjaName.Sigui)
				 go = Instantiate(SkyFirePrefab) as GameObject;
			else
				go = Instantiate(SkyFireForSigui) as GameObject;
			
			float screenXPos = Random.Range(MinScreenXOffset, MaxScreenXOffset);
			// The viewport x falls between the two offsets and y is HeightFit. With 1.5, the
			// projectile appears half a viewport height above the top edge.
			Vector3 posn = Camera.main.ViewportToWorldPoint(new Vector3(screenXPos,HeightFit,DepthInCamera));
			go.transform.position = posn;
			go.transform.parent = transform;
			
			SkyFire fire = go.GetComponent<SkyFire>();
			
			Vector3 dirOffset = new Vector3(Random.Range(-DirectionOffset.x,DirectionOffset.x),
				Random.Range(-DirectionOffset.y,DirectionOffset.y),0);
            if(!mInSkillTime)
			    fire.Velocity = Random.Range(MinVelocity,MaxVelocity);
            else
                fire.Velocity = Random.Range(MinVelocityInSkill,MaxVelocityInSkill);
				
            Vector3 finalDirection = Direction + dirOffset;
            finalDirection.z = 0;
			fire.Direction = finalDirection;
			fire.TrNinja = TrNinja;
		}

        transform.position =
            new Vector3(Camera.main.transform.position.x - mDeltaToCamera,
                transform.position.y,
                transform.position.z);
    }
	
	/// <summary>
	/// Draws the next spawn gap and restarts the gap timer. Outside the skill the gap shrinks by
	/// 0.3 per CurrentLv, so at level 2 a draw of 2.5 becomes 1.9.
	/// </summary>
	private void genCurrentTimeToGen()
	{
        if (mInSkillTime)
        {
            mCurrentGenTime = Random.Range(MinTimeGenInSkill, MaxTimeGenInSkill);
            mTimeSinceLastGen = 0.0f;
        }
        else
        {
            mCurrentGenTime = Random.Range(MinTimeToGen, MaxTimeToGen);
            mCurrentGenTime -= 0.3f*CurrentLv;
            mTimeSinceLastGen = 0.0f;
        }
	}
}
