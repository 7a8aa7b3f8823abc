extern alias gs;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// The game as the host starts it, for tests: a player's settings file (fresh unless given), the in-process server
	/// stand-in on a free port (or no server at all), the host's own scenes, and the frame loop run until what a test waits
	/// for shows. Server replies arrive in real time, so waits are bounded in real seconds.
	/// </summary>
	public sealed class GameStart : IDisposable
	{
		public readonly gs::GameServer.Server Server;
		public readonly string Prefs;
		readonly StringWriter mLogText = new StringWriter();
		readonly TextWriter mLog;
		readonly bool mOwnPrefs;
		/// <summary>
		/// The last start made; a new start quits it first, so a helper that failed before
		/// disposing its start leaves no connection or server running.
		/// </summary>
		static GameStart sLast;

		/// <param name="replies">changes to the server's replies before it starts (SetReply, SetVar, ...)</param>
		/// <param name="prefs">the player's settings file (default: a new one, deleted at the end)</param>
		/// <param name="noServer">nothing listens where the game connects</param>
		/// <param name="signedIn">the account the phone SDK is signed in to, as the host's --signed-in (default: none)</param>
		public GameStart(Action<gs::GameServer.Server> replies = null, string prefs = null, bool noServer = false, string signedIn = null)
		{
			// a start that a failed helper never disposed: its player quits first (else its connection and server live on)
			if (sLast != null)
			{
				sLast.Quit();
			}
			// Set before anything below can throw, so a constructor that fails partway is still
			// quit by the next start.
			sLast = this;
			Player.Reset();
			Sdk.ChannelSdk.SetSignedIn(signedIn);
			// A file the caller gives is kept at the end, so a second start can read what the
			// first one wrote.
			mOwnPrefs = prefs == null;
			// The "N" format is 32 hex digits with no dashes, so repeated or parallel starts never
			// share a file.
			Prefs = prefs ?? Path.Combine(Path.GetTempPath(), "ninja-test-" + Guid.NewGuid().ToString("N") + ".txt");
			PlayerPrefs.Path = Prefs;
			// The server writes from its own threads while the client logs from the frame loop;
			// Log reads under a lock on this same wrapper.
			mLog = TextWriter.Synchronized(mLogText);
			Server = new gs::GameServer.Server();
			Server.Log = mLog;
			// Applied before the server starts, so the game's very first request already gets the
			// changed replies.
			if (replies != null)
			{
				replies(Server);
			}
			if (noServer)
			{
				// Port 0 lets the system pick a free port; stopping the listener at once leaves
				// the game pointed at a port with nothing behind it.
				TcpListener free = new TcpListener(IPAddress.Loopback, 0);
				free.Start();
				Host.Scenes.ServerPort = ((IPEndPoint)free.LocalEndpoint).Port;
				free.Stop();
			}
			else
			{
				// Any free port; GatePort reads the one the server took.
				Server.Start(0);
				Host.Scenes.ServerPort = Server.GatePort;
			}
			Host.Scenes.ServerIp = "127.0.0.1";
			Host.Scenes.Register();
			Player.Load("Loading");
			// A zero-length frame starts the Loading scene without advancing game time.
			Player.Step(0f);
		}

		/// <summary>The server's and the client's log lines so far (for failure messages).</summary>
		public string Log
		{
			get
			{
				lock (mLog)
				{
					return mLogText.ToString();
				}
			}
		}

		/// <summary>Runs frames until the condition holds; false after that many real seconds.</summary>
		public bool RunUntil(Func<bool> done, float seconds = 20f)
		{
			Stopwatch clock = Stopwatch.StartNew();
			// The condition is checked before the clock, so one that already holds returns true
			// even with a limit of 0 s.
			while (!done())
			{
				if (clock.Elapsed.TotalSeconds > seconds)
				{
					return false;
				}
				Frame();
				// Gives the server's threads time between frames.
				Thread.Sleep(2);
			}
			return true;
		}

		/// <summary>Runs this much game time.</summary>
		public void Wait(float seconds)
		{
			// One frame per 1/30 s, at least one frame even for 0 s. For example, 0.5 s runs 15
			// frames and 1.1 s runs 33. The 1e-4 keeps a quotient that float rounding puts just
			// above a whole number from adding a frame.
			int frames = Math.Max(1, (int)Math.Ceiling(seconds / (1f / 30f) - 1e-4));
			for (int i = 0; i < frames && !Player.QuitRequested; i++)
			{
				Frame();
			}
		}

		/// <summary>
		/// One frame of 1/30 s. Frames run faster than the clock, but not while the game waits for the server: the server
		/// answers in real time, and the game's own time-outs count the frames' lengths (the wait circle gives up after 5 s
		/// of Time.realtimeSinceStartup and drops the connection). Such a frame lasts its real 1/30 s, or until the answer is in.
		/// </summary>
		void Frame()
		{
			Stopwatch clock = Stopwatch.StartNew();
			Player.Step(1f / 30f);
			// Only a frame that waits for the server is stretched toward real time; other frames
			// return at once.
			while (WaitsForTheServer() && clock.Elapsed.TotalSeconds < 1f / 30f)
			{
				Thread.Sleep(1);
			}
		}

		/// <summary>
		/// The game's connection is being made, or a request of the game is queued or on its way and the server has not
		/// declined to answer it (a test's SetNoReply, or the server stopped).
		/// </summary>
		bool WaitsForTheServer()
		{
			// Before the holder and its data exist there is no client to wait for.
			ClientProvider.ClientAssistant client = PublicHolder.Instance != null && PublicHolder.Instance.GlobalData != null ? PublicHolder.Instance.GlobalData.client : null;
			// A stopped server answers nothing, so frames run at full speed and the game's own
			// time-outs come quickly.
			if (client == null || !Server.IsRunning)
			{
				return false;
			}
			if (client.Status == ClientProvider.ClientStatus.TryConnect)
			{
				return true;
			}
			// A request whose Reply is null is one the server declines to answer, so no frame
			// waits on it.
			gs::GameServer.Request last = Server.Requests.LastOrDefault(r => r.Signal == (int)DataFormat.DataSignal.NormalWithReturn);
			return client.Status == ClientProvider.ClientStatus.Connected && (!client.HasBack || !client.HasSent || client.SendCount > 0)
				&& (last == null || last.Reply != null);
		}

		/// <summary>Presses a button wired in the scene by script and handler, as the host's "press" does.</summary>
		public string Press(string handler)
		{
			return Host.Program.Press(handler);
		}

		/// <summary>Taps a button that the code wires itself, as the host's "tap" does.</summary>
		public string Tap(string path, bool release = false)
		{
			return Host.Program.Do("tap", path + (release ? " release" : ""));
		}

		/// <summary>The active object at a path, or null.</summary>
		public static GameObject Shown(string path)
		{
			GameObject go = Player.Find(path);
			// An object scaled to zero is active but not seen, so it counts as hidden.
			return go != null && go.activeInHierarchy && go.transform.localScale != Vector3.zero ? go : null;
		}

		/// <summary>The text of the label at a path (null when there is none).</summary>
		public static string Text(string path)
		{
			GameObject go = Player.Find(path);
			SpriteText text = go == null ? null : go.GetComponents<SpriteText>().FirstOrDefault();
			return text == null ? null : text.Text;
		}

		/// <summary>The texts of the active labels at and under a path.</summary>
		public static string[] Texts(string path)
		{
			GameObject go = Shown(path);
			// Labels that are inactive under a shown path are skipped. A missing or hidden path
			// gives an empty array, not null.
			return go == null ? new string[0] : go.GetComponentsInChildren<SpriteText>().Where(t => t.gameObject.activeInHierarchy).Select(t => t.Text).ToArray();
		}

		/// <summary>The live (active) script of that class, or null.</summary>
		public static T Live<T>() where T : MonoBehaviour
		{
			return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().FirstOrDefault(m => m.gameObject.activeInHierarchy);
		}

		public static CSGlobalData GD { get { return PublicHolder.Instance.GlobalData; } }

		/// <summary>The last request of that FuncId the game sent, or null.</summary>
		public static gs::GameServer.Request Sent(GameStart g, int funcId)
		{
			return g.Server.Requests.LastOrDefault(r => r.FuncId == funcId);
		}

		/// <summary>A press once the menu's buttons are awake (a press while they sleep does nothing, as in the game).</summary>
		public static string PressAwake(GameStart g, string handler)
		{
			g.RunUntil(() => !CSBtnManager.singleBtnManager.isBtnNotWork);
			return g.Press(handler);
		}

		/// <summary>A start that has reached the main menu (the test disposes it).</summary>
		public static GameStart AtMainMenu(Action<gs::GameServer.Server> replies = null)
		{
			GameStart g = new GameStart(replies);
			Xunit.Assert.True(g.ToMainMenu(), g.Log);
			return g;
		}

		/// <summary>The Loading scene's own start: the holder's services, then the server check (GetServerInfo) answered.</summary>
		public bool ToLoginButtons()
		{
			if (!RunUntil(() => PublicHolder.Instance != null && PublicHolder.Instance.PublishChannelHanderer != null))
			{
				return false;
			}
			// The client's lines go into the same log as the server's, so a failure message shows
			// both in the order they came.
			PublicHolder.Instance.GlobalData.client.LoggerEvent += line => mLog.WriteLine("[client] " + line);
			bool answered = false;
			// Any answer counts, failed ones too. The handler is added before the frames run, so
			// an answer in the next frame is not missed.
			PublicHolder.Instance.NetworkCallback.Callback_GetServerInfo_Event += (ok, tab) => answered = true;
			return RunUntil(() => answered);
		}

		/// <summary>Guest login, agreeing to the customer policy if it is asked: true once the Game scene is loading.</summary>
		public bool LoginAsGuest()
		{
			Press("CSLoading.ClickGuestLogin");
			// && binds before ||: either the policy dialog is up, or the tip is shown with text in
			// it.
			if (!RunUntil(() => Live<CSCustomerPolicy>() != null || Shown("Main Camera/STTips") != null && Text("Main Camera/STTips") != ""))
			{
				return false;
			}
			if (Live<CSCustomerPolicy>() != null)
			{
				Press("CSCustomerPolicy.ClickAgreePolicy");
			}
			return true;
		}

		/// <summary>Waits for the Game scene and its main menu (its start-up requests answered).</summary>
		public bool ToGameScene()
		{
			// the menu asks for the rank list (GetCompetitorInfo) with the wait circle up, and takes it down with the answer
			return RunUntil(() => Application.loadedLevelName == "Game" && Time.timeSinceLevelLoad > 1f && Server.Requests.Any(r => r.FuncId == 23)
				&& Player.Find("ObjWaitCircle(Clone)") == null);
		}

		/// <summary>A player from the start through the server check, guest login and consent to the main menu.</summary>
		public bool ToMainMenu()
		{
			// Each step runs only if the one before it succeeded.
			return ToLoginButtons() && LoginAsGuest() && ToGameScene();
		}

		/// <summary>
		/// The player quits: the connection closes (else its late events reach the next test's game through the static
		/// PublicHolder.Instance) and the server stops.
		/// </summary>
		void Quit()
		{
			// A quit can come from a start whose constructor failed before the holder or its
			// client existed.
			if (PublicHolder.Instance != null && PublicHolder.Instance.GlobalData != null && PublicHolder.Instance.GlobalData.client != null)
			{
				PublicHolder.Instance.GlobalData.client.Disable();
			}
			Server.Stop();
		}

		public void Dispose()
		{
			Quit();
			// Read before Player.Reset, so the reset cannot take the errors with it.
			string errors = string.Join("\n", Player.Errors);
			Player.Reset();
			if (mOwnPrefs)
			{
				// Only a file this start made; a file given by a test is that test's to delete.
				File.Delete(Prefs);
			}
			// a script's exception (the player logs it and goes on, as Unity does) fails the job
			Xunit.Assert.True(errors == "", errors);
		}
	}
}
