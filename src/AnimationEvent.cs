/*
 * Forwards animation events to the shared audio controller, passing the star sound's pitch
 * through.
 */
using UnityEngine;

public class AnimationEvent : MonoBehaviour 
{
	
	void PlayStarSound(float _pitch) 
	{
		CSAudioControl.singleAudio.PlayAu_NewTitleStar(_pitch);
	}
	
	void PlayFinishNewTitle()
	{
		CSAudioControl.singleAudio.PlayAu_NewTitleFinish();
	}
	
}
