/*
 * Runs a timed fire skill. Fires are spawned as children spaced evenly on a circle of Radius, the
 * whole group spins about its up axis, and each frame every free fire searches for a target
 * through CSSkillFire.FindTarget. A fire that has shot is counted down here and, once past its
 * CDTime, replaced by a new fire on its spot. Claimed enemies are held in mEnemeyInAttack and
 * mSubFireballAndTarget; fireballs clear them through OnSubFireballEnd, and CheckTargeted and the
 * EnemyHideEvent handler prune them. When SkillTime runs out, the fires turn into dismiss effects
 * and the buff destroys itself.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
/// <summary>
/// Cs skill fire buff.
/// </summary>
public class CSSkillFireBuff : MonoBehaviour
{
	public GameObject StartFirePrefab;
	
	public GameObject FireDismissPrefab;
	
	public GameObject FireBallPrefab;
	
	public GameObject AttackBlustPrefab;
	
	protected float mTimeBegin;

	protected float TimeBegin {
		// The value is stored shifted by GlobalData.myfloatSecretor; the getter removes the shift,
		// so callers see elapsed seconds.
		get { return mTimeBegin - PublicHolder.Instance.GlobalData.myfloatSecretor; }
		set { mTimeBegin = value + PublicHolder.Instance.GlobalData.myfloatSecretor; }
	}
	protected float mTimeSinceDismiss;
	
	protected bool mSkillTimeOver;
	
	protected int mRequestGenNew = 0;
	
	public Transform TrNinja;
	
	/// <summary>
	/// Seconds the dismiss effects stay after the skill ends; the buff itself is destroyed at
	/// DismissTime + 0.5 seconds, so 3.5 for 3.
	/// </summary>
	public int DismissTime = 3;
	public float Radius = 10f;
	
	public float RotateSpeed = 30f;
	//total skill time
	protected float mSkillTime = 10f;
	protected int mInitFireCount = 4;
	bool isDestroy;
	
	/// <summary>
	/// Picks which skill-time key the ninja is credited with: LieYanDao when true, Fire otherwise.
	/// </summary>
	public bool isWeaponTrigger = false;
	
	protected List<CSSkillFire> mAllFireOnMe = new List<CSSkillFire>();
	protected List<GameObject> mDisMissFireOnMe = new List<GameObject>();
	/// <summary>
	/// Enemies already chased by a fireball; fires skip them when searching.
	/// </summary>
	protected List<GameObject> mEnemeyInAttack = new List<GameObject>();
	
	/// <summary>
	/// Maps each claimed enemy to the fireball chasing it.
	/// </summary>
	protected Dictionary<GameObject,CSSkillFireBall> mSubFireballAndTarget = new Dictionary<GameObject, CSSkillFireBall>();
	
	public Dictionary<GameObject,CSSkillFireBall> SubFireballAndTarget {
		get {
			return this.mSubFireballAndTarget;
		}
	}
	void Start ()
	{
		isDestroy = false;
		TimeBegin = 0;
		mAllFireOnMe.Clear();
		// Spawns mInitFireCount fires at (Radius,0,0) and lets ResortAngles spread them; an
		// exception is printed, and any fires made before it stay.
		try{
			for(int i = 0;i<mInitFireCount;i++)
			{
				GameObject _go = Instantiate(StartFirePrefab) as GameObject;
				CSSkillFire _script =  _go.GetComponent<CSSkillFire>();
				_script.ParentSkill = this;
				_script.transform.parent = transform;
				
				_script.transform.localPosition = new Vector3(Radius,0,0);
				
				if(TrNinja == null)
					_script.TrNinja = CSNinja.singleNinja.transform;
				else
					_script.TrNinja = TrNinja;
				
				mAllFireOnMe.Add(_script);
			}
			ResortAngles();
		}catch(Exception exp)
		{
			print ("exception : kill fire buff "+exp.Message);
		}
		
		// Paired with the removal in OnDestroy. A hidden enemy is dropped from EnemeyInAttack, so
		// searches no longer exclude it.
		PublicHolder.Instance.GlobalData.EnemyHideEvent += OnEnemyHide;
	}
	
	void OnEnemyHide (GameObject _obj)
	{
		if(EnemeyInAttack != null && EnemeyInAttack.Contains(_obj))
			EnemeyInAttack.Remove(_obj);
	}
	void OnDestroy ()
	{
		PublicHolder.Instance.GlobalData.EnemyHideEvent -= OnEnemyHide;
	}
	
	void Update ()
	{
		float _delta = CSNinja.adjustDeltaTime;
		
		transform.RotateAroundLocal(Vector3.up,RotateSpeed * _delta);
		if(TimeBegin < SkillTime)
		{
			// Skill time is not credited to the ninja while the background changes, but TimeBegin
			// still advances.
			if(!CSNinja.isChangingBG)
			{
				if(!isWeaponTrigger)
					CSNinja.singleNinja.AddSkillTime(DictionarySkillTime.Fire,_delta);
				else
					CSNinja.singleNinja.AddSkillTime(DictionarySkillTime.LieYanDao,_delta);
			}
			TimeBegin += _delta;
			
			// On the first frame past the end, each fire leaves a dismiss effect at its position,
			// the fires are destroyed, and destruction of the buff is scheduled once.
			if(TimeBegin >= SkillTime)
			{
				mSkillTimeOver = true;
				try{
				if(mAllFireOnMe != null)
				{
				foreach(CSSkillFire it in mAllFireOnMe)
				{
					if(it == null)	
						continue;
					
					GameObject _go = Instantiate(FireDismissPrefab) as GameObject;
					_go.transform.position = it.transform.position;
					_go.transform.parent = transform;
					mDisMissFireOnMe.Add(_go);
				}
				}
		
					}catch(Exception exp)
				{
					print (" exception  update skill fire buff "+exp.Message);
				}
		
				if(mAllFireOnMe != null)
				{
				foreach(CSSkillFire it in mAllFireOnMe)
				{
					if(it == null)	
						continue;
					
					Destroy(it.gameObject);
					
				}
				
				mAllFireOnMe.Clear();
				}
				
				if(!isDestroy)
				{
				isDestroy = true;
				Destroy(gameObject,(DismissTime + 0.5f));
					}
			}
			else
			{
				// Fires due for replacement are collected first, because GenNewFire adds to
				// mAllFireOnMe and a list cannot change during its own foreach.
				List<CSSkillFire> deletedFires = new List<CSSkillFire>();
				
				if(mAllFireOnMe != null)
				{
				foreach(CSSkillFire it in mAllFireOnMe)
				{
					if(it == null)	
						continue;
					if(!it.MarkAsDead)  //not in cd
					{
						it.FindTarget();
					}
					else  //in cd
					{
						it.TimeSinceMarkAsDead += _delta;
						// With CDTime 1, a fire that has shot is replaced on the first frame its
						// timer exceeds 1 second.
						if(it.TimeSinceMarkAsDead > it.CDTime)
							deletedFires.Add(it);
					}
				}
					}
				
				if(deletedFires != null)
				{
				foreach(CSSkillFire it in deletedFires)
				{
					if(it == null)	
						continue;
					
					RemoveFire(it);
					// The replacement takes the old fire's world position and starts in CD through
					// SetCD.
					NotifyFireEmmitted(it);
					mAllFireOnMe.Remove(it);
					Destroy(it.gameObject);
				}
					}
				//remove the notexist target fireball
				CheckTargeted();
				
				
			}
		}
		else
		{
			mSkillTimeOver = true;
			// Only the dismiss timer runs on frames after the end; the effects are destroyed once
			// it exceeds DismissTime.
			mTimeSinceDismiss += _delta;
			
			if(mTimeSinceDismiss > DismissTime)
			{
				if(mDisMissFireOnMe != null)
				{
				foreach(GameObject it in mDisMissFireOnMe)
				{
					if(it == null)	
						continue;
					
					Destroy(it.gameObject);
					
				}
				mDisMissFireOnMe.Clear();
					}
			}
		}
	}
	
	
	/// <summary>
	/// Scans every entry for the key whose fireball is this one, then frees that enemy from both
	/// collections.
	/// </summary>
	public void OnSubFireballEnd(CSSkillFireBall fireBall){
		if (fireBall) {
			GameObject _target = null;
			if(mSubFireballAndTarget != null)
			{
			foreach (KeyValuePair<GameObject,CSSkillFireBall> _targetTofireBall in mSubFireballAndTarget) {
				if (_targetTofireBall.Key && _targetTofireBall.Value == fireBall) {
					_target = _targetTofireBall.Key;
				}
			}
			}
			if (_target && mEnemeyInAttack != null && mEnemeyInAttack.Contains(_target)) {
				mEnemeyInAttack.Remove(_target);
			}
			
			if(_target && mSubFireballAndTarget != null && mSubFireballAndTarget.ContainsKey(_target))
				mSubFireballAndTarget.Remove(_target);
		}
	}
	
	//remove the notexist target fireball
	public void CheckTargeted()
	{
		// Keys are gathered first because a dictionary cannot change while it is being enumerated.
		// An entry is dropped when its fireball has been destroyed but its enemy still exists.
		List<GameObject> _keyToRemove = new List<GameObject>();
		if(mSubFireballAndTarget != null)
		{
		foreach (KeyValuePair<GameObject,CSSkillFireBall> _targetTofireBall in mSubFireballAndTarget) {
			if (_targetTofireBall.Key && !_targetTofireBall.Value) {
				_keyToRemove.Add(_targetTofireBall.Key);
			}
		}
		}
		foreach (GameObject _temp in _keyToRemove) {
			if (_temp && mEnemeyInAttack != null && mEnemeyInAttack.Contains(_temp)) {
				mEnemeyInAttack.Remove(_temp);
			}
			if(_temp && mSubFireballAndTarget != null && mSubFireballAndTarget.ContainsKey(_temp))
				mSubFireballAndTarget.Remove(_temp);
		}
	}
	/// <summary>
	/// Spreads live fires evenly in the local XZ plane. With 4 fires the step is 90 degrees,
	/// placing them near (R,0,0), (0,0,R), (-R,0,0) and (0,0,-R). Nothing moves when there are no
	/// live fires or more than mInitFireCount.
	/// </summary>
	public void ResortAngles()
	{
		if(mAllFireOnMe.Count == 0)	return;
		
		List<CSSkillFire> _tempList = new List<CSSkillFire>();
		if(mAllFireOnMe != null)
		{
		foreach(CSSkillFire it in mAllFireOnMe)
		{
			if(it == null)	
				continue;
			
			if(!it.MarkAsDead)
				_tempList.Add(it);
				}
				}
		
		if(_tempList.Count > mInitFireCount || _tempList.Count <= 0)
			return;
		
		float _angle = 360f / _tempList.Count;
		
		
		for(int i = 0;i < _tempList.Count;i++)
		{
			// With 3 fires the step is 120 degrees, so i = 2 gives 240 degrees, about 4.19
			// radians.
			float _resultAngle = Mathf.Deg2Rad * _angle * i;
			CSSkillFire _fire = _tempList[i];
			
			_fire.transform.localPosition = new Vector3(Radius * Mathf.Cos(_resultAngle),0,Radius * Mathf.Sin(_resultAngle));
		}
	}
	
	public void RemoveFire(CSSkillFire fire)
	{
		if(mAllFireOnMe != null && mAllFireOnMe.Contains(fire))
			mAllFireOnMe.Remove(fire);
	}
	
	/// <summary>
	/// Adds a fresh fire and spreads all live fires again with ResortAngles.
	/// </summary>
	public void GenNewFire()
	{
		try{
		GameObject _go = Instantiate(StartFirePrefab) as GameObject;
		CSSkillFire _script =  _go.GetComponent<CSSkillFire>();
		_script.ParentSkill = this;
		_script.transform.parent = transform;
		
		if(TrNinja == null)
			_script.TrNinja = CSNinja.singleNinja.transform;
		else
			_script.TrNinja = TrNinja;
		
		_script.transform.localPosition = new Vector3(10,0,0);
		
		if(mAllFireOnMe != null)
		{
		mAllFireOnMe.Add(_script);
					}
		
		ResortAngles();
		}catch(Exception exp)
		{
			print(" exception : gen new fire "+exp.Message);
		}
	}
	
	//gen new fire at the old fire's place
	public void GenNewFire(CSSkillFire oldOne)
	{
		try{
		// A destroyed or null oldOne spawns nothing.
		if(!oldOne)	return;
		GameObject _go = Instantiate(StartFirePrefab) as GameObject;
		CSSkillFire _script =  _go.GetComponent<CSSkillFire>();
		_script.ParentSkill = this;
		
		if(TrNinja == null)
			_script.TrNinja = CSNinja.singleNinja.transform;
		else
			_script.TrNinja = TrNinja;
		_script.transform.parent = transform;
		
		_script.transform.position = oldOne.transform.position;
	
		_script.SetCD();
		
		if(mAllFireOnMe != null)
		{
		mAllFireOnMe.Add(_script);
					}
		}catch(Exception exp)
		{
			print(" exception: gen new fire "+exp.Message);
		}
	}
	
	public void NotifyFireEmmitted(CSSkillFire fire)
	{
		try{
		GenNewFire(fire);
		}catch(Exception exp)
		{
			print(" exception notify fire emmitted : "+exp.Message);
		}
	}
	
	/// <summary>
	/// Skill length in seconds, stored with the same myfloatSecretor shift as TimeBegin.
	/// </summary>
	public float SkillTime {
		get {
			return this.mSkillTime - PublicHolder.Instance.GlobalData.myfloatSecretor;
		}
		set {
			mSkillTime = value + PublicHolder.Instance.GlobalData.myfloatSecretor;
		}
	}
	
	public bool SkillTimeOver {
		get {
			return this.mSkillTimeOver;
		}
		set {
			mSkillTimeOver = value;
		}
	}


	public int InitFireCount {
		get {
			return this.mInitFireCount;
		}
		set {
			mInitFireCount = value;
		}
	}
	
	public List<GameObject> EnemeyInAttack {
		get {
			return this.mEnemeyInAttack;
		}
		set {
			mEnemeyInAttack = value;
		}
	}
}
