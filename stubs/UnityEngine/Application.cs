// Stand-in for UnityEngine.Application: levels (through Player.Scenes), paths, quit and the device switches the code reads.
namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Destroys what is not DontDestroyOnLoad and builds the level from Player.Scenes, at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Player.RequestLevel(name);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			return Player.RequestLevelAsync(name);
		}

		public static string loadedLevelName
		{
			get { return Player.sLevelName; }
		}

		public static bool isEditor
		{
			get { return Player.IsEditor; }
		}

		public static string dataPath
		{
			get { return Player.DataPath; }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static void OpenURL(string url)
		{
			Player.OpenedURLs.Add(url);
			Debug.Log("OpenURL " + url);
		}

		/// <summary>Nothing is rendered here: no picture is written, the file name is logged.</summary>
		public static void CaptureScreenshot(string filename)
		{
			Debug.Log("CaptureScreenshot " + filename);
		}

		/// <summary>Calls OnApplicationQuit on the scripts and sets Player.QuitRequested (the host stops).</summary>
		public static void Quit()
		{
			if (!Player.QuitRequested)
			{
				Player.QuitRequested = true;
				Player.Broadcast("OnApplicationQuit");
			}
		}
	}
}
