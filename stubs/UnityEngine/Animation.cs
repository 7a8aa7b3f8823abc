// Stand-in for UnityEngine.Animation, AnimationState and their enums: play state per clip name; no poses move.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
		PingPong = 4,
		Default = 0,
		ClampForever = 8,
		Clamp = 1
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	public class AnimationState
	{
		public string name { get; internal set; }
		public bool enabled { get; set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public WrapMode wrapMode { get; set; }

		/// <summary>There are no clips: each one lasts a second.</summary>
		public float length
		{
			get { return 1f; }
		}

		internal object MemberwiseCopy()
		{
			return MemberwiseClone();
		}

		public float normalizedTime
		{
			get { return time / length; }
			set { time = value * length; }
		}
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> mStatesByName = new Dictionary<string, AnimationState>();
		int mStatesOwner;
		string mDefaultClip = "default";

		/// <summary>This component's clip states (a clone made by Instantiate gets its own copies).</summary>
		Dictionary<string, AnimationState> mStates
		{
			get
			{
				if (mStatesOwner != GetInstanceID())
				{
					Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
					foreach (KeyValuePair<string, AnimationState> pair in mStatesByName)
					{
						copy[pair.Key] = (AnimationState)pair.Value.MemberwiseCopy();
					}
					mStatesByName = copy;
					mStatesOwner = GetInstanceID();
				}
				return mStatesByName;
			}
		}

		/// <summary>The state of the clip of that name (made on first use: clips are not shipped).</summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!mStates.TryGetValue(name, out state))
				{
					state = new AnimationState();
					state.name = name;
					mStates[name] = state;
				}
				return state;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState state in mStates.Values)
				{
					if (state.enabled)
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState state;
			return mStates.TryGetValue(name, out state) && state.enabled;
		}

		public bool Play()
		{
			return Play(mDefaultClip);
		}

		public bool Play(string animation)
		{
			foreach (AnimationState other in mStates.Values)
			{
				other.enabled = false;
			}
			AnimationState state = this[animation];
			state.enabled = true;
			state.time = 0f;
			return true;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		/// <summary>Clips never finish here, so a queued clip plays at once.</summary>
		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			Play(animation);
			return this[animation];
		}

		public void Stop()
		{
			foreach (AnimationState state in mStates.Values)
			{
				state.enabled = false;
				state.time = 0f;
			}
		}

		public void Stop(string name)
		{
			AnimationState state;
			if (mStates.TryGetValue(name, out state))
			{
				state.enabled = false;
				state.time = 0f;
			}
		}

		public void Sample()
		{
		}
	}
}
