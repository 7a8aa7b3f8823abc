/*
 * Drives a summoned dragon that lives as a child of the main camera and moves in camera-local 2D
 * coordinates. Start sets its lifetime and score mode. Update then runs it as a state machine: fly
 * to the followed ninja, pick a target through FindTarget, and chase it in cubic Bezier steps from
 * GetV2AsBezierManner. From there it falls back to an idle hover beside the ninja or flies off and
 * is destroyed. The flags isIdle, isAttackingSmall, isAttackingSpecial, isToIdlePlace and
 * isDisappear hold the state, and targets come from the shared enemy, small-enemy and coin lists
 * in PublicHolder's GlobalData.
 */
using System;
using System.Linq;
using UnityEngine;

public class CSI_Dragon : MonoBehaviour
{
    public GameObject TrailHeadPlane;
    public Transform TrFollowPos;
    public Transform TrDisappearPos;
    public Transform TrTarget;
    public Transform TrIdlePos;

    /// <summary>
    /// Set once the dragon first comes within 20 units of the follow point. Until then Update only
    /// flies toward the ninja, and no targeting or idle logic runs.
    /// </summary>
    public bool isArrivingTarget = false;
    /// <summary>
    /// Hit budget for FindTarget. Start sets it to 10, and once iCurHitCount reaches it FindTarget
    /// sends the dragon back to its idle place.
    /// </summary>
    public int iMaxHitCount;
    public int iHitSpeed;
    public int iCurHitCount;
    /// <summary>
    /// Phase in radians for the idle bobbing. Update advances it by 1.5π per second, so one full
    /// bob takes 2π / 1.5π ≈ 1.33 seconds.
    /// </summary>
    public float fDegree = 0;
    private float mHaveDragonTime = 0;

    public bool isIdle;
    public bool isDisappear;
    public bool isAttackingSpecial;
    public bool isAttackingSmall;
    /// <summary>
    /// Lets the dragon with index 2 swap its target only once per attack. It is cleared whenever
    /// the target is lost or the hit budget resets.
    /// </summary>
    public bool isChangeTarget;
    public bool isToIdlePlace;
    public bool isGoldDragon;
    public int iDragonIndex;

    private Transform TrCamera;
    /// <summary>
    /// Camera-local x and y from the previous and current frame. Their difference over the frame
    /// time gives mMySpeed, which Bezier steps use as the start tangent.
    /// </summary>
    public Vector3 mTargetPosition = Vector3.zero;
    private Vector2 mCurrentPos;
    private Vector2 mLastPos;
    private Vector2 mMySpeed;
    /// <summary>
    /// Set by IsDestory and consumed in the attack branch of Update, which then drops the target
    /// and searches for a new one.
    /// </summary>
    private bool isdestory = false;

    /// <summary>
    /// Scales the Bezier step fraction. Start sets 6.5, so at a frame time of 0.02 s a full chase
    /// step covers 0.13 of the curve.
    /// </summary>
    public float mChaseRate;

    private bool isChangeSceneColor = false;

    /// <summary>
    /// True when the ninja in use matches the name checked in Start and its skill level index for
    /// the current skin is at least 2. The value is passed to EnemyTurnToEnergy.
    /// </summary>
    private bool isDoubleScore = false;
    /// <summary>
    /// Remaining dragon time. The field stores the value minus the global myfloatSecretor and the
    /// getter adds it back. Read and write through this property, never the raw field.
    /// </summary>
    public float fHaveDragonTime
    {
        get
        {
            return this.mHaveDragonTime + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        set
        {
            this.mHaveDragonTime = (value - PublicHolder.Instance.GlobalData.myfloatSecretor);
        }
    }
    private void Start()
    {
        // Reparenting to the camera makes every later localPosition a camera-space coordinate.
        // That is why targets are converted with InverseTransformPoint before use.
        isChangeSceneColor = false;
        isArrivingTarget = false;
        iMaxHitCount = 10;
        TrCamera = Camera.main.transform;
        transform.parent = TrCamera;
        mCurrentPos = new Vector2(transform.localPosition.x, transform.localPosition.y);

        mChaseRate = 6.5f;
        
        // Keeps the lifetime between 5 and 18 seconds, which matches the 18 second forced
        // disappearance below. The Destroy at 20 seconds leaves time for the fly-off.
        fHaveDragonTime = Mathf.Clamp(fHaveDragonTime, 5f, 18f);

        Invoke("ForceDisappear", 18f);
        Destroy(gameObject, 20f);

        if (PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.XiaoShimei && (int)PublicHolder.Instance.GlobalData.ninjaInUse.GetSkillLevelIndex(PublicHolder.Instance.GlobalData.ninjaInUse.SkinIndex) >= 2)
        {
            isDoubleScore = true;
        }
        else
        {
            isDoubleScore = false;
        }
    }

    void ForceDisappear()
    {
        this.isDisappear = true;
    }

    void Update()
    {
        // Speed is change in camera-local position per adjusted frame time. It is capped at 100
        // units/s so a jump does not give the next Bezier step a huge start tangent.
        mLastPos = mCurrentPos;
        mCurrentPos = new Vector2(transform.localPosition.x, transform.localPosition.y);
        mMySpeed = (mCurrentPos - mLastPos) / CSNinja.adjustDeltaTime;
        if (mMySpeed.magnitude > 100f)
        {
            mMySpeed = mMySpeed.normalized * 100f;
        }
        fDegree += CSNinja.adjustDeltaTime * Mathf.PI * 1.5f;

        // Counts the lifetime down each frame. Once it drops below zero this block stops running,
        // so the end-of-time actions fire only once.
        if (this.fHaveDragonTime > 0)
        {
            this.fHaveDragonTime -= CSNinja.adjustDeltaTime;
            // Dragon 2 adds skill time for every frame it is alive, using the same adjusted delta.
            if (this.iDragonIndex == 2)
            {
                CSNinja.singleNinja.AddSkillTime(DictionarySkillTime.LongHaoBi, CSNinja.adjustDeltaTime);
            }

            if (this.fHaveDragonTime < 0 && !isDisappear)
            {
                // When dragon 2's time runs out, the followed ninja clears the screen and
                // NinjaUnattck is called with 2 seconds before the dragon starts to leave.
                if (iDragonIndex == 2)
                {
                    TrFollowPos.GetComponent<CSNinja>().ClearScreen(false);
                    isChangeSceneColor = true;
                    TrFollowPos.GetComponent<CSNinja>().NinjaUnattck(2f, false);
                }
                this.isDisappear = true;
            }
                
        }

        // Fly-off state: head for TrDisappearPos with a gentler step (×0.5) and an end tangent of
        // 20 toward it, then destroy once within 20 units.
        if (isDisappear)
        {
            Vector3 v3Pos = TrCamera.InverseTransformPoint(TrDisappearPos.position);
            Vector2 v2pos = new Vector2(v3Pos.x,v3Pos.y);
            if (Vector2.Distance(v2pos, mCurrentPos) > 20f)
            {
                Vector2 v = GetV2AsBezierManner(mCurrentPos, mMySpeed, v2pos, (v2pos - mCurrentPos).normalized * 20f, CSNinja.adjustDeltaTime * mChaseRate * 0.5f);
                transform.localPosition = new Vector3(v.x, v.y,transform.localPosition.z);

                v -= mCurrentPos;
                // Turns the head along this frame's motion. Atan2 gives radians, 57.29578 converts
                // to degrees, and the extra 180 flips the plane to face the way it travels.
                TrailHeadPlane.transform.localEulerAngles = Vector3.forward * (180 + Mathf.Atan2(v.y, v.x) * 57.29578f);
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
        else
        {
            if (!isArrivingTarget)
            {
                if (TrFollowPos != null)
                {
                    // The follow point is the ninja's x and z at a fixed world y of -32, expressed
                    // in camera space. Arrival is anything within 20 units.
                    Vector3 v3Pos = TrCamera.InverseTransformPoint(new Vector3(TrFollowPos.position.x, -32 ,TrFollowPos.position.z));
                    Vector2 v2pos = new Vector2(v3Pos.x,v3Pos.y);
                    if(Vector2.Distance(v2pos, mCurrentPos) > 20f)
                    {
                        // The end tangent decides how the dragon swoops in: (1,1)×50 for dragon 2
                        // and (1,-1)×50 for the others. The step fraction is 0.8 of the chase
                        // rate.
                        Vector2 v = GetV2AsBezierManner(mCurrentPos, mMySpeed, v2pos, (iDragonIndex == 2 ? new Vector2(1, 1) : new Vector2(1, -1)) * 50f, CSNinja.adjustDeltaTime * mChaseRate * 0.8f);
                        transform.localPosition = new Vector3(v.x, v.y,transform.localPosition.z);
                        
                        v -= mCurrentPos;
                        TrailHeadPlane.transform.localEulerAngles = Vector3.forward * (180 + Mathf.Atan2(v.y, v.x) * 57.29578f);
                    }
                    else
                    {
                        isArrivingTarget = true;

                        FindTarget();
                    }
                }
            }
            else
            {
                // Idle hover: the head plane swings its z rotation in 180±60 and bobs its y in ±50
                // while the body is pinned 30 units right of the follow point.
                if (isIdle && !isDisappear)
                {       
                    TrailHeadPlane.transform.localEulerAngles = new Vector3(TrailHeadPlane.transform.localEulerAngles.x, TrailHeadPlane.transform.localEulerAngles.y, Mathf.Cos(fDegree) * 60 + 180);
                    TrailHeadPlane.transform.localPosition = new Vector3(TrailHeadPlane.transform.localPosition.x, Mathf.Sin(fDegree) * 50, TrailHeadPlane.transform.localPosition.z);
                    transform.localPosition = TrCamera.InverseTransformPoint(new Vector3(TrFollowPos.position.x + 30, -32 ,TrFollowPos.position.z));
                    
                    // Searches for targets only every tenth frame while idle, which limits the
                    // list scans.
                    if (Time.frameCount % 10 == 0)
                    {
                        FindTarget();
                    }
                }
                // A gold dragon pulls in coins within 200 units of its world position and hands
                // each to CSCoin to fly toward this dragon. At most one coin is handled per frame,
                // because RemoveAt shifts the list and the loop breaks right after.
                if (isGoldDragon)
                {
                    int iCoinsCount = PublicHolder.Instance.GlobalData.AllCoins.Count;
                    for (int i = 0; i < iCoinsCount; i++)
                    {
                        if ((transform.position - PublicHolder.Instance.GlobalData.AllCoins[i].transform.position).magnitude < 200)
                        {
                            PublicHolder.Instance.GlobalData.AllCoins[i].transform.GetComponent<CSCoin>().TargetNinja = this.transform;
                            PublicHolder.Instance.GlobalData.AllCoins[i].transform.GetComponent<CSCoin>().isToNinja = true;
                            PublicHolder.Instance.GlobalData.AllCoins[i].transform.parent = Camera.mainCamera.transform.parent;
                            PublicHolder.Instance.GlobalData.AllCoins.RemoveAt(i);
                            break;
                        }
                    }
                }
				if (isAttackingSmall || isAttackingSpecial)
				{
					if(!isDisappear)
					{
						// While attacking, the head plane eases back toward y in [-10, 10] at 50
						// units per second after the idle bobbing.
						if (TrailHeadPlane.transform.localPosition.y > 10)
						{
							TrailHeadPlane.transform.localPosition -= new Vector3(0,CSNinja.adjustDeltaTime * 50,0);
						}
						else if(TrailHeadPlane.transform.localPosition.y < -10)
						{
							TrailHeadPlane.transform.localPosition += new Vector3(0,CSNinja.adjustDeltaTime * 50,0);
						}

						if (TrTarget != null && TrTarget.gameObject.activeSelf)
						{						
							// A target counts as in play only while active and within 250 units
							// horizontally of the camera. Otherwise the else branches drop it and
							// search again.
							if (Mathf.Abs(TrTarget.position.x - TrCamera.position.x) < 250)
							{
                                // Dragon 2 may switch target once per attack. It prefers another
                                // big enemy in range when there are several. If only one big enemy
                                // exists, it switches to a small enemy instead. If still unchanged
                                // and more than one small enemy exists, it takes another small
                                // one.
                                if (iDragonIndex == 2 && !isChangeTarget)
                                {
                                    if (PublicHolder.Instance.GlobalData.AllEnemys.Count > 1)
                                    {
                                        int iEnemyCount = PublicHolder.Instance.GlobalData.AllEnemys.Count;
                                        for (int i = 0; i < iEnemyCount; i++)
                                        {
                                            if (PublicHolder.Instance.GlobalData.AllEnemys[i] != null && PublicHolder.Instance.GlobalData.AllEnemys[i].transform != TrTarget && PublicHolder.Instance.GlobalData.AllEnemys[i].activeSelf)
                                            {
                                                if (Mathf.Abs(PublicHolder.Instance.GlobalData.AllEnemys[i].transform.position.x - TrCamera.position.x) < 250)
                                                {
                                                    TrTarget = PublicHolder.Instance.GlobalData.AllEnemys[i].transform;
                                                    isAttackingSmall = false;
                                                    isAttackingSpecial = true;
                                                    isChangeTarget = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else if (PublicHolder.Instance.GlobalData.AllEnemys.Count == 1 && PublicHolder.Instance.GlobalData.AllSmallEnemys.Count > 0)
                                    {
                                        int iSmallCount = PublicHolder.Instance.GlobalData.AllSmallEnemys.Count;
                                        for (int j = 0; j < iSmallCount; j++)
                                        {
                                            if (PublicHolder.Instance.GlobalData.AllSmallEnemys[j] != null && PublicHolder.Instance.GlobalData.AllSmallEnemys[j].transform != TrTarget && PublicHolder.Instance.GlobalData.AllSmallEnemys[j].activeSelf)
                                            {
                                                if (Mathf.Abs(PublicHolder.Instance.GlobalData.AllSmallEnemys[j].transform.position.x - TrCamera.position.x) < 250)
                                                {
                                                    isAttackingSmall = true;
                                                    isAttackingSpecial = false;
                                                    isChangeTarget = true;
                                                    TrTarget = PublicHolder.Instance.GlobalData.AllSmallEnemys[j].transform;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    if (PublicHolder.Instance.GlobalData.AllSmallEnemys.Count > 1 && !isChangeTarget)
                                    {
                                        int iSmallCount = PublicHolder.Instance.GlobalData.AllSmallEnemys.Count;
                                        for (int i = 0; i < iSmallCount; i++)
                                        {
                                            if (PublicHolder.Instance.GlobalData.AllSmallEnemys[i] != null && PublicHolder.Instance.GlobalData.AllSmallEnemys[i].transform != TrTarget && PublicHolder.Instance.GlobalData.AllSmallEnemys[i].activeSelf)
                                            {
                                                if (Mathf.Abs(PublicHolder.Instance.GlobalData.AllSmallEnemys[i].transform.position.x - TrCamera.position.x) < 250)
                                                {
                                                    isAttackingSmall = true;
                                                    isAttackingSpecial = false;
                                                    isChangeTarget = true;
                                                    TrTarget = PublicHolder.Instance.GlobalData.AllSmallEnemys[i].transform;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }


								// Aims 20 units to the right of the target, in camera space. The
								// end tangent points from the dragon to the aim point with the
								// dragon's current speed magnitude, so the curve arrives head-on.
								Vector3 v3Pos = TrCamera.InverseTransformPoint(TrTarget.position + Vector3.right * 20);
								Vector2 v2pos = new Vector2(v3Pos.x,v3Pos.y);
								
								//确定追击方式
                                if (Vector2.Distance(v2pos, mCurrentPos) > 0f)
                                {
								    // A full chase step (t = frame time × mChaseRate). Return
								    // skips the idle-place logic for this frame.
								    Vector2 v = GetV2AsBezierManner(mCurrentPos, mMySpeed, v2pos, (v2pos - mCurrentPos).normalized * mMySpeed.magnitude, CSNinja.adjustDeltaTime * mChaseRate);
								    transform.localPosition = new Vector3(v.x, v.y,transform.localPosition.z);
							
								    v -= mCurrentPos;
								    TrailHeadPlane.transform.localEulerAngles = Vector3.forward * (180 + Mathf.Atan2(v.y, v.x) * 57.29578f);
                                    return;
								}

                                // Reached only when the dragon sits exactly on the aim point. A
                                // pending kill then clears the attack state and retargets, or
                                // sends the dragon home.
                                if (isdestory)
                                {
                                    isdestory = false;

                                    TrTarget = null;
                                    this.isAttackingSmall = false;
                                    this.isAttackingSpecial = false;
                                    this.isChangeTarget = false;

                                    if (!FindTarget())
                                    {
                                        BeginToIdlePlace();
                                    }
                                }
							}
                            else
                            {
                                TrTarget = null;

                                this.isAttackingSmall = false;
                                this.isAttackingSpecial = false;
                                this.isChangeTarget = false;

                                if (!FindTarget())
                                {
                                    BeginToIdlePlace();
                                }
                            }
						}
						else
						{
							TrTarget = null;
							
							this.isAttackingSmall = false;
							this.isAttackingSpecial = false;
                            this.isChangeTarget = false;

                            if (!FindTarget())
                            {
                                BeginToIdlePlace();
                            }
						}
					}
				}

                // Return trip to the follow point with the same swoop as the first approach. On
                // arrival the hit count resets and the dragon switches to idle hover.
                if (isToIdlePlace && !isDisappear)
                {
                    TrailHeadPlane.transform.localPosition = new Vector3(TrailHeadPlane.transform.localPosition.x, Mathf.Sin(fDegree) * 50, TrailHeadPlane.transform.localPosition.z);
                    Vector3 v3Pos = TrCamera.InverseTransformPoint(new Vector3(TrFollowPos.position.x, -32 ,TrFollowPos.position.z));

                    Vector2 v2pos = new Vector2(v3Pos.x,v3Pos.y);
                    if(Vector2.Distance(v2pos, mCurrentPos) > 20f)
                    {
                        Vector2 v = GetV2AsBezierManner(mCurrentPos, mMySpeed, v2pos, (iDragonIndex == 2 ? new Vector2(1, 1) : new Vector2(1, -1)) * 50, CSNinja.adjustDeltaTime * mChaseRate * 0.8f);
                        transform.localPosition = new Vector3(v.x, v.y,transform.localPosition.z);

                        v -= mCurrentPos;
                        TrailHeadPlane.transform.localEulerAngles = Vector3.forward * (180 + Mathf.Atan2(v.y, v.x) * 57.29578f);
                    }
                    else
                    {
                        isToIdlePlace = false;

                        this.iCurHitCount = 0;
                        this.isIdle = true;
                    }
                }
			}
        }
    }

    #region 召唤出来后，寻找攻击目标
    /// <summary>
    /// Only raises the flag. Update's return branch does the movement, and FindTarget clears the
    /// other flags where needed.
    /// </summary>
    private void BeginToIdlePlace()
    {
        isToIdlePlace = true;
    }
    #endregion

    #region 贝塞尔曲线相关
	/// <summary>
	/// Cubic Bezier from _myPosition to _targetPosition. The inner control points are the start
	/// speed / 3 ahead of the start and the target speed / 3 behind the end, so the curve leaves
	/// and arrives along those velocities.
	/// </summary>
	private Vector3 GetV3AsBezierManner(Vector3 _myPosition, Vector3 _mySpeed, Vector3 _targetPosition, Vector3 _targetSpeed,  float _uniformedTime)
	{
		Vector3 _pointA = _mySpeed / 3f + _myPosition;
		Vector3 _pointB = _targetPosition - _targetSpeed / 3f;
		
		// Time is clamped to [0,1]. At 0 the result is the start and at 1 the target. At 0.5 the
		// four points weigh 1/8, 3/8, 3/8, 1/8.
		_uniformedTime = Mathf.Clamp01(_uniformedTime);
		float _timeC = 1f - _uniformedTime;
		Vector3 _resultPosition = _myPosition * Mathf.Pow(_timeC, 3) + 3f * _pointA * _uniformedTime * Mathf.Pow(_timeC, 2) + 3f * _pointB * (Mathf.Pow(_uniformedTime, 2)) * _timeC + _targetPosition * (Mathf.Pow(_uniformedTime, 3));
		return _resultPosition;
	}
	
	
	/// <summary>
	/// 2D version used by every movement in Update. Callers pass a small fraction each frame, so
	/// the dragon moves only part way along a curve rebuilt from its new position every frame.
	/// </summary>
	private Vector2 GetV2AsBezierManner(Vector2 _myPos, Vector2 _mySpeed, Vector2 _tarPos, Vector2 _tarSpeed, float _uTime)
	{
		Vector2 _atoB = _mySpeed / 3f + _myPos;
		Vector2 _tarC = _tarPos - _tarSpeed / 3f;
		
		_uTime = Mathf.Clamp01(_uTime);
		Vector2 _ret = _myPos * (1f-_uTime) * (1f-_uTime) * (1f-_uTime) + 3f * _atoB * _uTime * (1f- _uTime) * (1f-_uTime) + 3f * _tarC * _uTime * _uTime * (1f-_uTime) + _tarPos * _uTime * _uTime * _uTime;
        // A NaN result, for example from a NaN speed, is replaced by the camera-local origin.
        if (float.IsNaN(_ret.x) || float.IsNaN(_ret.y))
            _ret = Vector2.zero;
		
		return _ret;
	}
    #endregion     

    /// <summary>
    /// Returns true only when a target is chosen and an attack flag set. Returns false when the hit
    /// budget is spent, nothing in range qualifies, or the dragon is heading to its idle place.
    /// </summary>
    private bool FindTarget()
    {
        // Once 10 targets have been counted, the count resets and the dragon heads home with every
        // attack flag cleared.
        if (iCurHitCount >= iMaxHitCount)
        {
            iCurHitCount = 0;
            BeginToIdlePlace();

            this.isAttackingSmall = false;
            this.isAttackingSpecial = false;
            this.isChangeTarget = false;
            this.isIdle = false;
            return false;
        }

        int iEnemyCount = PublicHolder.Instance.GlobalData.AllEnemys.Count;
        if(iEnemyCount > 0){
            // Picks big enemies that are active and within 250 units of the camera in x. TrTarget
            // is set and the hit count increases for every such enemy the loop passes, even when
            // it does not return.
            for (int i = 0; i < iEnemyCount; i++) {
                if (PublicHolder.Instance.GlobalData.AllEnemys[i] != null && PublicHolder.Instance.GlobalData.AllEnemys[i].activeSelf) {
                    if (Mathf.Abs(PublicHolder.Instance.GlobalData.AllEnemys[i].transform.position.x - Camera.mainCamera.transform.position.x) < 250) {
                        TrTarget = PublicHolder.Instance.GlobalData.AllEnemys[i].transform;
                        iCurHitCount++;
                        if(!isToIdlePlace){
                            // When small enemies exist too, only dragon 1 takes big enemies. With
                            // no small enemies, any dragon does.
                            if(PublicHolder.Instance.GlobalData.AllSmallEnemys.Count > 0){
                                if(iDragonIndex == 1){
                                    isIdle = false;
                                    isAttackingSpecial = true;
                                    return true;
                                }
                            }
                            else{
                                
                                isIdle = false;
                                isAttackingSpecial = true;
                                return true;
                            }
                        }
                    }
                }
            }
        }
        int iSmallCount = PublicHolder.Instance.GlobalData.AllSmallEnemys.Count;
        
        if (iSmallCount > 0) {
            
            // Small enemies use the same range test. When big enemies also exist, only dragon 2
            // takes them, which splits the two kinds between the dragons.
            for (int i = 0; i < iSmallCount; i++) {
                if (PublicHolder.Instance.GlobalData.AllSmallEnemys[i] != null && PublicHolder.Instance.GlobalData.AllSmallEnemys[i].activeSelf) {
                    if (Mathf.Abs(PublicHolder.Instance.GlobalData.AllSmallEnemys[i].transform.position.x - Camera.mainCamera.transform.position.x) < 250) {
                        TrTarget = PublicHolder.Instance.GlobalData.AllSmallEnemys[i].transform;
                        iCurHitCount++;
                        if(!isToIdlePlace){
                            if(PublicHolder.Instance.GlobalData.AllEnemys.Count > 0){
                                if(iDragonIndex == 2){
                                    isIdle = false;
                                    isAttackingSmall = true;
                                    return true;
                                }
                            }
                            else{
                                
                                isIdle = false;
                                isAttackingSmall = true;
                                return true;
                            }
                        }
                    }
                }
            }
        }
        else if (isGoldDragon && PublicHolder.Instance.GlobalData.AllCoins.Count > 0) {
            for (int i = 0; i < PublicHolder.Instance.GlobalData.AllCoins.Count; i++) {
                if (PublicHolder.Instance.GlobalData.AllCoins[i] == null || PublicHolder.Instance.GlobalData.AllCoins[i].GetComponent<CSCoin>().isToNinja)
                    continue;
                if (PublicHolder.Instance.GlobalData.AllCoins[i].activeSelf) {
                    if (Mathf.Abs(PublicHolder.Instance.GlobalData.AllCoins[i].transform.position.x - Camera.mainCamera.transform.position.x) < 250) {
                        TrTarget = PublicHolder.Instance.GlobalData.AllCoins[i].transform;
                        iCurHitCount++;
                        if(!isToIdlePlace){
                            isIdle = false;
                            isAttackingSmall = true;
                            return true;
                        }
                    }
                }
            }
        }

        // TrTarget can still hold a candidate here even though false is returned. Attack flags are
        // cleared only when that transform is missing or inactive.
        if (TrTarget == null || !TrTarget.gameObject.activeSelf)
        {
            isAttackingSpecial = false;
            isAttackingSmall = false;
        }

        // With no idle hover and no attack in progress, the dragon goes back toward the ninja.
        if (!isIdle && !isAttackingSmall && !isAttackingSpecial)
        {
            BeginToIdlePlace();
        }

        return false;
    }

    private Vector3 GetV3(Vector3 v3Pos)
    {
        // Vector pointing from the given world point to the dragon's world position.
        return transform.position - v3Pos;
    }

	private void OnDestroy()
	{
	}

	/// <summary>
	/// Flags a kill for Update and converts the collider's position to energy through the followed
	/// ninja. The third argument is false for small enemies and true otherwise, and the
	/// double-score mode from Start is passed along.
	/// </summary>
	private void IsDestory(Collider collider)
	{
        isdestory = true;
        if (PublicHolder.Instance.GlobalData.AllSmallEnemys.Contains(collider.gameObject))
        {
            TrFollowPos.GetComponent<CSNinja>().EnemyTurnToEnergy(collider.transform.position, 3, false, isDoubleScore);
        }
        else
        {
            TrFollowPos.GetComponent<CSNinja>().EnemyTurnToEnergy(collider.transform.position, 3, true, isDoubleScore);
        }
	}
}
