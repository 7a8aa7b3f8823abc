// Stand-in for UnityEngine.Random: random numbers from one System.Random that seed re-seeds.
namespace UnityEngine
{
	public static class Random
	{
		static int mSeed = System.Environment.TickCount;
		static System.Random mRandom = new System.Random(mSeed);

		public static int seed
		{
			get { return mSeed; }
			set { mSeed = value; mRandom = new System.Random(value); }
		}

		/// <summary>A float in [0, 1].</summary>
		public static float value
		{
			get { return (float)mRandom.NextDouble(); }
		}

		/// <summary>An int in [min, max); min when max &lt;= min.</summary>
		public static int Range(int min, int max)
		{
			if (max <= min)
			{
				return min;
			}
			return mRandom.Next(min, max);
		}

		/// <summary>A float in [min, max].</summary>
		public static float Range(float min, float max)
		{
			return min + (float)mRandom.NextDouble() * (max - min);
		}
	}
}
