// Stand-in for UnityEngine.Screen: the size of a landscape phone screen; the host or a test may set it.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;

		/// <summary>Back to 960x640 (for Player.Reset).</summary>
		internal static void Reset()
		{
			width = 960;
			height = 640;
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
}
