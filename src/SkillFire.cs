/*
 * One orbiting fire of a fire buff: when asked, it picks the nearest enemy not yet claimed and
 * launches a fireball at it. CSSkillFireBuff owns it and calls FindTarget while MarkAsDead is
 * false. After a shot, the buff advances TimeSinceMarkAsDead until it passes CDTime and then
 * replaces the fire. The buff's EnemeyInAttack list is shared by all its fires, so no two
 * fireballs chase the same enemy.
 */
using UnityEngine;

public class CSSkillFire : MonoBehaviour {
	
	protected CSSkillFireBuff mParentSkill;
	
	protected bool mMarkAsDead = false;
	
	protected GameObject mDismissFireObj;
	
	protected float mTimeSinceMarkAsDead;
	
	protected float mTimeSinceCD;
	
	public Transform TrNinja;
	
	public float CDTime = 1f;
	public float TimeToDestroy = 1f;
	void Start () {
		mTimeSinceMarkAsDead = CDTime;
	}
	
	void Update () {
		// After a shot the object is inactive and Update does not run, so this countdown pauses.
		float _delta = CSNinja.adjustDeltaTime;
		mTimeSinceCD -= _delta;
	}
	
	/// <summary>
	/// Returns true and launches a fireball when an enemy within 300 units is found; otherwise it
	/// returns false and changes nothing. ParentSkill must be set first, because the filter reads
	/// its list.
	/// </summary>
	public bool FindTarget()
	{
		float shortestDis = float.MaxValue;
		
		GameObject target = null;
		
		foreach(GameObject it in PublicHolder.Instance.GlobalData.AllSmallEnemys)
		{
			
			if(it == null)	
				continue;
			
				float dis = Vector3.Distance(transform.position,it.transform.position);
				if(dis <= 300f && dis < shortestDis && it.activeInHierarchy && (!mParentSkill.EnemeyInAttack.Contains(it)))
				{
					target = it;
					shortestDis = dis;
				}
		}
		// With Sigui in use, AllEnemys is searched as well, and the nearest enemy from both lists
		// wins.
		if(PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.Sigui)
		{
		foreach(GameObject it in PublicHolder.Instance.GlobalData.AllEnemys)
		{
			
			if(it == null)	
				continue;
			
				float dis = Vector3.Distance(transform.position,it.transform.position);
				if(dis <= 300f && dis < shortestDis && it.activeInHierarchy && (!mParentSkill.EnemeyInAttack.Contains(it)))
				{
					target = it;
					shortestDis = dis;
				}
		}
		}
		
		if(target != null)
		{
			mParentSkill.EnemeyInAttack.Add(target);
			
			GameObject _go = Instantiate(mParentSkill.FireBallPrefab) as GameObject;
			CSAudioControl.singleAudio.PlayFireInit();
			
			CSSkillFireBall _script = _go.GetComponent<CSSkillFireBall>();
			if(TrNinja == null)
				_script.TrNinja = CSNinja.singleNinja.transform;
			else
				_script.TrNinja = TrNinja;
			_script.AttackTarget = target;
			_script.ParentSkill = mParentSkill;
			_script.transform.position = transform.position;
			
			// Lets the buff find this target again from the fireball once the fireball ends.
			mParentSkill.SubFireballAndTarget[target] = _script;
			
			//make sure the fire can't cd;
			gameObject.SetActive(false);
			
			mMarkAsDead = true;
			// The buff adds frame time to this timer and retires the fire once it passes CDTime.
			mTimeSinceMarkAsDead = 0f;
			
			return true;
		}
		return false;
	}
	
	
	public void SetCD()
	{
		mTimeSinceCD = CDTime;
	}
	
	public float TimeSinceMarkAsDead {
		get {
			return this.mTimeSinceMarkAsDead;
		}
		set {
			mTimeSinceMarkAsDead = value;
		}
	}


	public bool MarkAsDead {
		get {
			return this.mMarkAsDead;
		}
		set {
			mMarkAsDead = value;
		}
	}
	
	public bool IsInCD
	{
		get
		{
			// True while the countdown set by SetCD is still above zero.
			return mTimeSinceCD > 0f;
		}
	}


	public CSSkillFireBuff ParentSkill {
		get {
			return this.mParentSkill;
		}
		set {
			mParentSkill = value;
		}
	}
	
	public GameObject DismissFireObj 
	{
		get
		{
			return mDismissFireObj;
		}
		set
		{
			mDismissFireObj = value;
		}
	}
}
