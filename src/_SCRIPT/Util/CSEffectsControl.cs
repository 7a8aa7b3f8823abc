/*
 * Plays a list of effect prefabs, each after its own delay, and parents them under this object.
 * loopTime is the largest delay plus duration over all entries. A one-shot run shows everything
 * and destroys the object after loopTime. A looping run replays the whole set every loopTime in
 * FixedUpdate, with numberOfReplication counting down to self-destruction. The public methods
 * play, clear or pause single effects or the loop.
 */
using UnityEngine;
using System.Collections;

public class CSEffectsControl : MonoBehaviour {
	
	public bool playAutomatically = true;
	
	/*effects control class
	 *effect:   the effect prefab for playing
	 *delay:    the delay time for playing
	 *duration: the duration for playing
	 *loop:     the state whether play loopwise
	 */
    [System.Serializable]
	public class EffectControl 
	{
		public GameObject effectPrefab;
		public float delay;
		public float duration;
		public bool loop;
	}
	
	public EffectControl[] effects;
	
	public bool playLoop;          //the state whether play loopwise
	/// <summary>
	/// A negative value replays forever, a positive value counts down, and zero stops the loop.
	/// </summary>
	public int    numberOfReplication; // number of replications
	
	float runTime  = 0; //the overall time of playing effects
	/// <summary>
	/// Makes sure the loop fires only once during the tenth-of-a-second slot that matches.
	/// </summary>
	bool  checkRun = false;
	
	//the time for the loop effet
	float loopTime = 0;
	
	// Use this for initialization
	void Start ()
	{
		if(playAutomatically)
		{
			foreach(EffectControl effect in effects)
			{
				if((effect.delay + effect.duration) > loopTime)
					loopTime = effect.delay + effect.duration;
			}
			
			if(playLoop == false)
			{
				ShowAllEffects();
				Destroy(gameObject, loopTime);
			}
		}
	}
	
	void FixedUpdate ()
	{
		if(playLoop == true && numberOfReplication!=0 && playAutomatically == true)
		{
			// Time is counted in tenths: with a loopTime of 2.5 the divisor is 25, so it fires at
			// 0, 2.5 and 5 s. loopTime must be at least 0.1 so that the divisor is not zero.
			if((int)(runTime*10)%(int)(loopTime*10) == 0)
			{
				if(checkRun == false)
				{
					ShowAllEffects();
					
					checkRun = true;
					
					if(numberOfReplication > 0)
					{
						numberOfReplication--;
						
						if(numberOfReplication == 0)
							Destroy(gameObject);
					}
				}
			}
			else
			{
				checkRun = false;
			}
			
			runTime += Time.fixedDeltaTime;
		}
	}
	
	public void Play()
	{
		playAutomatically = true;
		foreach(EffectControl effect in effects)
		{
			if((effect.delay + effect.duration) > loopTime)
				loopTime = effect.delay + effect.duration;
		}
		ShowAllEffects();
	}
		
	public void PausePlayLoop()
	{
		playLoop = false;
	}
	
	public void ContinuePlayLoop()
	{
		playLoop = true;
	}
	
	public void PlayEffectAt(int index)
	{
		if(effects.Length>index)
		{
			StartCoroutine(DelayShowEffect(effects[index].effectPrefab, effects[index].delay, effects[index].duration, effects[index].loop));
		}
	}
	
	/// <summary>
	/// Uses the prefab at index but the timing given by the caller, not the timing stored in that
	/// entry.
	/// </summary>
	public void PlayEffectAt(int index, float delay, float duration, bool isLoop)
	{
		if(effects.Length>index)
		{
			EffectControl effect = effects[index];
			StartCoroutine(DelayShowEffect(effect.effectPrefab, delay, duration, isLoop));
		}
	}
	
	public void ClearEffectAt(int index)
	{
		// Instantiated objects are named after their prefab with "(Clone)" added, so this finds a
		// child first and then any object in the scene.
		string effectName = effects[index].effectPrefab.name + "(Clone)";
		
		if(transform.FindChild(effectName))
			Destroy(transform.FindChild(effectName).gameObject);
		else
			Destroy(GameObject.Find(effectName));
	}
	
	public void ClearAllEffect()
	{
		if(transform.childCount>0)
		{
			// Destroy is deferred until the end of the frame, so childCount stays fixed while this
			// loop runs.
			for(int i=0; i<transform.childCount; i++)
			{
				Destroy(transform.GetChild(i).gameObject);
			}
		}
	}
	
	void ShowAllEffects()
	{
		foreach(EffectControl effect in effects)
		{
			StartCoroutine(DelayShowEffect(effect));
		}
	}
	
	IEnumerator DelayShowEffect(EffectControl effectControl)
	{
		yield return new WaitForSeconds(0f);
		StartCoroutine(DelayShowEffect(effectControl.effectPrefab, effectControl.delay, effectControl.duration, effectControl.loop));
	}
	
	IEnumerator DelayShowEffect(GameObject effectPrefab, float delay , float duration, bool isLoop)
	{
		yield return new WaitForSeconds(delay);
		if(effectPrefab!=null)
		{
			// Effects whose CSEffect uses world space stay unparented at the prefab's position;
			// all others are attached here at the local origin.
			GameObject effect = Instantiate(effectPrefab, effectPrefab.transform.position, effectPrefab.transform.rotation) as GameObject;
			if (effect.GetComponent<CSEffect>())
			{
				if(!effect.GetComponent<CSEffect>().useWorldSpace)
				{
					effect.transform.parent 	= transform;
					effect.transform.localPosition = Vector3.zero;
				}
			}
			else
			{
				effect.transform.parent = transform;
				effect.transform.localPosition = Vector3.zero;
			}
			
			// This plays every particle system under this object, including ones spawned earlier.
			ParticleSystem[] all = transform.GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem allParticleSystem in all)
			{
				allParticleSystem.Play();
			}
			
			if(isLoop == false)
			{
				Destroy(effect, duration);
			}
			else
				Destroy(effect, loopTime-delay);
		}
	}
}
