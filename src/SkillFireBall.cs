/*
 * Homing projectile launched by a fire: each LateUpdate it turns toward its target and moves
 * forward at Speed per adjusted second until it is within 8 units, then hits. A hit runs once,
 * guarded by mMarkAsDead. It stops its effects, releases the target from the parent buff, converts
 * a still-active target to energy through the ninja, spawns a blast and destroys itself after
 * DelayDestoryTime. If the target is destroyed first, the ball releases it from the buff and
 * destroys itself without a hit.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSSkillFireBall : MonoBehaviour {

	
	protected CSSkillFireBuff mParentSkill;
	
	protected GameObject mAttackTarget;
 
 	protected bool mMarkAsDead = false;
	
	public Transform TrNinja;
	
	public float Speed = 20f;
	
	public float DelayDestoryTime = 1f;
	
	public List<GameObject> FxToShutDown = new List<GameObject>();
	/// <summary>
	/// These effects only have their emission set to zero at impact, so particles already emitted
	/// can fade out.
	/// </summary>
	public List<GameObject> FxToDelay = new List<GameObject>();
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
	
		if(mAttackTarget)
		{	
			if(mAttackTarget != null && mAttackTarget.gameObject.activeInHierarchy)
			{
				if(Vector3.Distance(transform.position,mAttackTarget.transform.position) > 8)
				{
					transform.LookAt(mAttackTarget.transform);
					
					transform.Translate(Vector3.forward * CSNinja.adjustDeltaTime * Speed);
				}
				else
				{
					TouchTarget();
					return;
				}
			}
			else
			{
				// An inactive target also counts as reached; TouchTarget then skips the energy
				// step.
				TouchTarget();
				return;
			}
		}
		else
		{
			// Target already destroyed: the claim is freed so the buff's collections stay in step.
			if(mParentSkill && mParentSkill.EnemeyInAttack.Contains(mAttackTarget))
			{
				mParentSkill.EnemeyInAttack.Remove(mAttackTarget);
				mParentSkill.OnSubFireballEnd(this);
			}
			
			Destroy(gameObject,DelayDestoryTime);
		}
	}
	
	void TouchTarget()
	{
		if(mMarkAsDead || mAttackTarget == null)
			return;
		
		foreach(GameObject it in FxToShutDown)
		{
			if(it == null)	
				continue;
			
			it.SetActive(false);
		}
		foreach(GameObject it in FxToDelay)
		{
			if(it == null)	
				continue;
			
			it.particleEmitter.maxEmission = 0;
			it.particleEmitter.minEmission = 0;
		}
		
		if (mAttackTarget != null && mParentSkill && mParentSkill.EnemeyInAttack.Contains(mAttackTarget)) {
			mParentSkill.EnemeyInAttack.Remove(mAttackTarget);
			mParentSkill.OnSubFireballEnd(this);
		}
		if(mAttackTarget != null && mAttackTarget.gameObject.activeInHierarchy) {
			bool _isIsigui = false;
			if(PublicHolder.Instance.GlobalData.ninjaInUse.NinjaName == NinjaName.Sigui) {
				_isIsigui = true;
			}
			// The third argument is false for small enemies and true for any other target; the
			// fourth tells whether Sigui is in use.
			if(PublicHolder.Instance.GlobalData.AllSmallEnemys.Contains(mAttackTarget))
				TrNinja.GetComponent<CSNinja>().EnemyTurnToEnergy(transform.position,3,false,_isIsigui);
			else
				TrNinja.GetComponent<CSNinja>().EnemyTurnToEnergy(transform.position,3,true,_isIsigui);
			
			mAttackTarget.SendMessage("RemoveFromList");
			
		}
		
		CSAudioControl.singleAudio.PlayFireHit();
		
				
		// ParentSkill must be set, because its blast prefab is read without a check.
		GameObject _go = Instantiate(mParentSkill.AttackBlustPrefab) as GameObject;
		_go.transform.position = transform.position;
		
		Destroy(gameObject,DelayDestoryTime);
		mMarkAsDead = true;
		
	}

	public CSSkillFireBuff ParentSkill {
		get {
			return this.mParentSkill;
		}
		set {
			mParentSkill = value;
		}
	}
	
	public GameObject AttackTarget
	{
		get
		{
			return mAttackTarget;
		}
		set
		{
			mAttackTarget = value;
		}
	}
}
