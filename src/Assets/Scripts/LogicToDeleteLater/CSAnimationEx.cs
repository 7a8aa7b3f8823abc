/*
 * Plays an Animation clip normally, or with useTimeScale false advances it by real time, so it
 * still runs when game time is scaled or paused; Play must be started as a coroutine to step.
 */
using System.Collections;
using UnityEngine;
public class CSAnimationEx : MonoBehaviour
{
	public CSAnimationEx ()
	{
	}

	public IEnumerator Play(Animation animation, string clipName, bool useTimeScale)
	{
		if(!useTimeScale)
		{
			AnimationState _currState = animation[clipName];

			bool isPlaying = true;
			float _progressTime = 0.0f;
			float _timeAtLastFrame = 0.0f;
			float _timeAtCurrentFrame = 0.0f;
			float deltaTime = 0.0f;

			animation.Play(clipName);
			_timeAtLastFrame = Time.realtimeSinceStartup;
			while (isPlaying)
			{
				_timeAtCurrentFrame = Time.realtimeSinceStartup;
				deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
				_timeAtLastFrame = _timeAtCurrentFrame;
				
				_progressTime += deltaTime;
				// Sets normalizedTime from elapsed real seconds and then samples the pose; a
				// looping clip resets to zero at its length, and any other clip stops there.
				_currState.normalizedTime = _progressTime / _currState.length;
				animation.Sample();

				if (_progressTime >= _currState.length)
				{
					if(_currState.wrapMode != WrapMode.Loop)
					{
						isPlaying = false;
					}
					else
					{
						_progressTime = 0.0f;
					}
				}
				yield return new WaitForEndOfFrame();
			}

			yield return null;
		}
		else
		{
			animation.Play(clipName);
		}
	}
}
