extern alias gs;
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.GameStart;

// the engine stand-in's scene, clock and settings are static: tests that start the game run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	// The start (Loading scene): consent, server check, sign-in and the load into the main menu, from the host's scenes
	// against the server stand-in.
	public class StartTests
	{
		/// <summary>
		/// Dialog paths are built as Dialog + name, so the trailing slash must stay.
		/// </summary>
		const string Dialog = "Main Camera/TrDialog/";

		[Fact]
		public void FirstStartAsksConsentBeforeTheGameAndRemembersIt()
		{
			// Both starts share this prefs file. The second one sees the consent saved by the
			// first, and the finally block removes it.
			string prefs = Path.Combine(Path.GetTempPath(), "ninja-consent-" + Guid.NewGuid().ToString("N") + ".txt");
			try
			{
				using (GameStart g = new GameStart(prefs: prefs))
				{
					Assert.True(g.ToLoginButtons());
					Assert.Null(Shown("Main Camera/TrBtnOtherChannel"));
					bool loaded = false;
					// The event shows the player data has loaded, so the policy is checked once
					// loading is already done.
					PublicHolder.Instance.NetworkCallback.Callback_GetNinjaSkinInfo_Event += (ok, tab) => loaded = true;
					g.Press("CSLoading.ClickGuestLogin");
					Assert.True(g.RunUntil(() => Live<CSCustomerPolicy>() != null && loaded));
					Assert.Null(Shown("CustomerPolicy(Clone)/TrQuitDialog"));
					g.Wait(3f);
					// Without consent the game must stay in Loading even after the load finishes.
					Assert.Equal("Loading", Application.loadedLevelName);
					g.Press("CSCustomerPolicy.ClickAgreePolicy");
					Assert.True(g.ToGameScene());
				}
				using (GameStart g = new GameStart(prefs: prefs))
				{
					Assert.True(g.ToLoginButtons());
					g.Press("CSLoading.ClickGuestLogin");
					// This waits for either outcome, so a policy shown again fails the Equal below
					// instead of timing out.
					Assert.True(g.RunUntil(() => Application.loadedLevelName == "Game" || Live<CSCustomerPolicy>() != null));
					Assert.Equal("Game", Application.loadedLevelName);
				}
			}
			finally
			{
				File.Delete(prefs);
			}
		}

		[Fact]
		public void ServerCheckShowsMaintenanceUpdatesAndTheServerList()
		{
			using (GameStart g = new GameStart(s => s.SetVar("maintenance", "Back at 18:00")))
			{
				Assert.True(g.ToLoginButtons() && g.RunUntil(() => Shown(Dialog + "SystemMaintenance") != null));
				Assert.Equal("Back at 18:00", Text(Dialog + "SystemMaintenance/STSystemMaintenance"));
				// Under maintenance the login buttons must not appear.
				Assert.Null(Shown("Main Camera/TrBtnGuest"));
			}
			// the client is 0.0.0: a newer major or minor version forces the update, a newer patch lets the player go on
			foreach (var (version, forced) in new[] { ("0.1.0", true), ("0.0.1", false) })
			{
				using (GameStart g = new GameStart(s => s.SetVersion(version)))
				{
					Assert.True(g.ToLoginButtons() && g.RunUntil(() => Shown(Dialog + "NewVersion") != null));
					Assert.Equal(forced, Shown(Dialog + "NewVersion/TrForceUpdate") != null);
					Assert.Equal(!forced, Shown(Dialog + "NewVersion/TrLaterUpdate") != null);
				}
			}
			// a server list (fetched over WWW): the chosen server is the one the login goes to
			using (gs::GameServer.Server second = new gs::GameServer.Server())
			{
				second.Log = null;
				second.Start(0);
				string list = Path.Combine(Path.GetTempPath(), "ninja-servers-" + Guid.NewGuid().ToString("N") + ".txt");
				// Kyoto names port 1 for both addresses, so only Edo's gate can answer the login.
				File.WriteAllText(list, "1 Kyoto 127.0.0.1 1 127.0.0.1 1\n2 Edo 127.0.0.1 " + second.GatePort + " 127.0.0.1 1\n");
				using (GameStart g = new GameStart(s => s.SetVar("serverList", new Uri(list).AbsoluteUri)))
				{
					Assert.True(g.ToLoginButtons() && g.RunUntil(() => Shown("Main Camera/TrServerBtns/1") != null));
					Assert.Equal(new[] { "Kyoto", "Edo" }, Texts("Main Camera/TrServerBtns"));
					g.Tap("Main Camera/TrServerBtns/1", release: true);
					Assert.Null(Shown("Main Camera/TrServerBtns"));
					Assert.True(g.LoginAsGuest() && g.RunUntil(() => second.Requests.Any(r => r.FuncId == 1)));
				}
				File.Delete(list);
			}
		}

		[Fact]
		public void GuestLoginLoadsThePlayerIntoTheMainMenu()
		{
			using (GameStart g = new GameStart(s =>
			{
				s.SetVar("nick", "Kaede");
				s.SetVar("coins", "1234");
				s.SetVar("jades", "56");
				s.SetVar("energy", "3");
			}))
			{
				Assert.True(g.ToLoginButtons() && g.LoginAsGuest());
				Assert.True(g.RunUntil(() => Text("Main Camera/STTips").StartsWith("Tips: ") && Text("Main Camera/STLoading").StartsWith("Loading")));
				Assert.True(g.ToGameScene());
				// FuncId 80 is filtered out because it is interleaved with the sign-in chain. The
				// rest must come in exactly this order.
				Assert.Equal(new[] { 1, 2, 3, 9, 43, 74, 29, 24, 25, 105, 104, 118, 120, 91 }, g.Server.Requests.Select(r => r.FuncId).Where(f => f != 80).Take(14));
				Assert.Equal("1234", Text("Ninja/STCoin"));
				Assert.Equal("56", Text("Ninja/STJade"));
				Assert.Contains("Kaede", Texts("Ninja/SLRankList"));
				// With energy set to 3, exactly three energy icons are shown.
				Assert.Equal(3, Player.Find("Energy/TrEnergy").GetComponentsInChildren<Renderer>().Count(r => r.enabled));
				Assert.Matches("^\\d\\d:\\d\\d$", Text("Energy/TrText"));
			}
			// a failed login reward (no rows): the load goes on with the activities
			using (GameStart g = new GameStart(s => s.SetReply(43, 0, 18)))
			{
				Assert.True(g.ToMainMenu());
				Assert.Contains(g.Server.Requests, r => r.FuncId == 74);
			}
		}

		[Fact]
		public void YixinTransferFrozenAndNoServerShowTheirDialogs()
		{
			// Yixin through the SDK stand-in: not signed in, so the login buttons stay and nothing is asked of the server
			using (GameStart g = new GameStart())
			{
				Assert.True(g.ToLoginButtons());
				g.Press("CSLoading.ClickYixinLogin");
				g.Wait(1f);
				Assert.NotNull(Shown("Main Camera/TrBtnYixin"));
				// Without a sign-in, neither FuncId 38 nor the login (1) may be sent.
				Assert.DoesNotContain(g.Server.Requests, r => r.FuncId == 38 || r.FuncId == 1);
			}
			// a Yixin account new to the server on a device that played as a guest: move the guest's things over, or not
			foreach (var (button, switches) in new[] { ("ClickTransferSure", true), ("ClickTransferCancel", false) })
			{
				using (GameStart g = new GameStart(signedIn: "yx-42"))
				{
					Assert.True(g.ToLoginButtons());
					g.Press("CSLoading.ClickYixinLogin");
					Assert.True(g.RunUntil(() => Shown(Dialog + "TransferGuestToYixin") != null));
					g.Press("CSLoading." + button);
					Assert.True(g.RunUntil(() => g.Server.Requests.Any(r => r.FuncId == 1 && r.Cells[1] == "yx-42")));
					// Only confirming the transfer sends FuncId 39. The login with the Yixin id
					// happens either way.
					Assert.Equal(switches, g.Server.Requests.Any(r => r.FuncId == 39));
				}
			}
			using (GameStart g = new GameStart(s => { s.SetVar("frozenUntil", "2030-01-01 08:00:00"); s.SetVar("freezeReason", "cheating"); }))
			{
				Assert.True(g.ToLoginButtons());
				g.Press("CSLoading.ClickGuestLogin");
				Assert.True(g.RunUntil(() => Shown(Dialog + "FrozenAccount") != null));
				Assert.Contains("2030-01-01 08:00:00", Text(Dialog + "FrozenAccount/STUnFreezeTime"));
				Assert.NotEmpty(Text(Dialog + "FrozenAccount/STFreezeReason"));
			}
			// the player's game data fails to load (the last step of the sign-in chain): the lost-connection dialog, which
			// brings the login buttons back
			using (GameStart g = new GameStart(s => s.SetReply(91, 0, 2)))
			{
				Assert.True(g.ToLoginButtons() && g.LoginAsGuest());
				Assert.True(g.RunUntil(() => Shown(Dialog + "NotNetAfterMaintenance") != null));
				Assert.Equal("Loading", Application.loadedLevelName);
				g.Press("CSLoading.ClickHideDialog");
				Assert.True(g.RunUntil(() => Shown("Main Camera/TrBtnGuest") != null));
			}
			using (GameStart g = new GameStart(noServer: true))
			{
				// With no server, the no-network dialog comes up before the maintenance check.
				Assert.True(g.RunUntil(() => Shown(Dialog + "NotNetBeforeMaintenance") != null));
			}
		}
	}
}
