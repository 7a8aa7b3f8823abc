// Stand-in for UnityEngine.Application: levels (through Player.Scenes), paths, quit and the device switches the code reads.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public static class Application
	{
		/// <summary>Destroys what is not DontDestroyOnLoad and builds the level from Player.Scenes, at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Player.RequestLevel(name);
		}

		public static void LoadLevel(int index)
		{
			string name = Player.LevelName(index);
			if (name == null)
			{
				Debug.LogError("LoadLevel: no level " + index);
				return;
			}
			Player.RequestLevel(name);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			return Player.RequestLevelAsync(name);
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			return Player.RequestLevelAsync(Player.LevelName(index));
		}

		public static string loadedLevelName
		{
			get { return Player.sLevelName; }
		}

		public static int loadedLevel
		{
			get { return Player.sLevelIndex; }
		}

		public static bool isLoadingLevel
		{
			get { return Player.IsLoadingLevel; }
		}

		public static bool isEditor
		{
			get { return Player.IsEditor; }
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static NetworkReachability internetReachability
		{
			get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static string dataPath
		{
			get { return Player.DataPath; }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static bool runInBackground { get; set; }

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
