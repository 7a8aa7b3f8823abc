// Stand-in for UnityEngine.Time: game time driven by Player's frames (deltaTime scaled by timeScale).
namespace UnityEngine
{
	public static class Time
	{
		static float mDeltaTime;
		static float mTimeScale = 1f;

		/// <summary>Game time at the start of this frame (stops while timeScale is 0).</summary>
		public static float time { get; private set; }

		/// <summary>This frame's game time step (the fixed step inside FixedUpdate).</summary>
		public static float deltaTime
		{
			get { return Player.sInFixedStep ? fixedDeltaTime : mDeltaTime; }
		}

		public static float unscaledDeltaTime { get; private set; }

		public static float timeScale
		{
			get { return mTimeScale; }
			set { mTimeScale = value < 0f ? 0f : value; }
		}

		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float fixedTime { get; internal set; }

		/// <summary>A frame may not move game time by more than this.</summary>
		public static float maximumDeltaTime { get; set; } = 1f / 3f;

		/// <summary>Unscaled time since start: the sum of the frames' real lengths.</summary>
		public static float realtimeSinceStartup { get; private set; }

		public static float timeSinceLevelLoad
		{
			get { return time - mLevelTime; }
		}

		static float mLevelTime;

		public static int frameCount { get; private set; }

		internal static void Advance(float seconds)
		{
			frameCount++;
			unscaledDeltaTime = seconds;
			realtimeSinceStartup += seconds;
			mDeltaTime = (seconds > maximumDeltaTime ? maximumDeltaTime : seconds) * mTimeScale;
			time += mDeltaTime;
		}

		internal static void LevelLoaded()
		{
			mLevelTime = time;
		}

		internal static void Reset()
		{
			time = 0f;
			mDeltaTime = 0f;
			unscaledDeltaTime = 0f;
			mTimeScale = 1f;
			fixedDeltaTime = 0.02f;
			fixedTime = 0f;
			maximumDeltaTime = 1f / 3f;
			realtimeSinceStartup = 0f;
			mLevelTime = 0f;
			frameCount = 0;
		}
	}
}
