/*
 * Drives the game's own menu scenes through GameStart against the in-process server, one Fact per
 * screen flow. Each test builds a start, optionally changing the server's replies first with
 * SetVar, SetReply, SetReplyHandler or SetNoReply. It walks the game as far as it needs, then
 * presses handlers and runs frames, checking labels, live scripts and the requests the server
 * recorded. Each start sits in a using block, because disposing it quits the player, stops the
 * server and fails the test on any script exception. Tests that need saved settings write their
 * own prefs file, reuse it across starts and delete it themselves.
 */
extern alias gs;
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.GameStart;

namespace Game.Tests
{
	// The main menu and the services every screen uses: the hub, the pop-up chain, naming, settings, messages, notices,
	// the wait circle and energy, from the host's scenes against the server stand-in.
	public class MenuTests
	{
		/// <summary>
		/// One notice row in the cell layout of reply 25. It is shared by the pop-up chain test,
		/// which shows it alone, and the notice test, which pairs it with a second row to get a
		/// count of two.
		/// </summary>
		static readonly string[] Notices = { "http://notice.example/1", "", "", "1" };

		[Fact]
		public void HubShowsBadgesAndOpensAndClosesPanels()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(g.ToMainMenu(), g.Log);
				Assert.Equal("4", Text("Ninja/CCMsgNum/TargetSprite"));
				Assert.Equal("1", Text("BtnManager/STWeaponFreeLottery/TargetSprite"));
				g.Press("CSBtnManager.ClickSetting");
				// A wait of 0.5 s runs 15 frames of 1/30 s, enough for the panel's script to
				// become live.
				g.Wait(0.5f);
				Assert.NotNull(Live<CSSetting>());
				g.Press("CSSetting.ClickCloseSetting");
				g.Wait(0.5f);
				Assert.Null(Live<CSSetting>());
				g.Press("CSBtnManager.ClickDragon");
				Assert.True(g.RunUntil(() => Live<CSDragonControl>() != null));
				// While the dragon view is open, the right-hand menu is hidden.
				Assert.Null(Shown("BtnManager/TrAllMenuRight"));
				g.Wait(1f);
				g.Press("CSDragonControl.ClickDragonBackToShop");
				Assert.True(g.RunUntil(() => Shown("BtnManager/TrAllMenuRight") != null));
				g.Press("CSBtnManager.ClickNormalNextBtn");
				g.Wait(1f);
				// Going on from the menu hides the top bar; ClickBackToMenu brings it back.
				Assert.Null(Shown("BtnManager/TrAllMenu1Up"));
				g.Press("CSBtnManager.ClickBackToMenu");
				g.Wait(1f);
				Assert.NotNull(Shown("BtnManager/TrAllMenu1Up"));
				g.Press("CSBtnManager.ClickMenuToStoreBtn");
				g.Wait(1f);
				Assert.Null(Shown("BtnManager/TrMenu"));
			}
		}

		[Fact]
		public void NewCharacterBadgeStaysHiddenOnceTheDressViewWasSeen()
		{
			string prefs = Path.Combine(Path.GetTempPath(), "ninja-dress-" + Guid.NewGuid().ToString("N") + ".txt");
			// Each line is "s", key and value, separated by tabs. The agreement skips the policy
			// question, and isUpDress marks the dress view as already seen.
			File.WriteAllText(prefs, "s\tisCustomerAgree\t1\ns\tisUpDress\t1\n");
			try
			{
				using (GameStart g = new GameStart(prefs: prefs))
				{
					Assert.True(g.ToMainMenu(), g.Log);
					Assert.Null(Shown("BtnManager/TrMenuNewLogo/NewCharacter"));
				}
			}
			finally
			{
				File.Delete(prefs);
			}
		}

		[Fact]
		public void LoginPopUpsComeOneAfterAnother()
		{
			// no nickname, a login reward not yet taken today, a notice
			using (GameStart g = new GameStart(s =>
			{
				s.SetVar("nick", "");
				// Cell 3 is the server's {today} placeholder, so the reward counts as not yet
				// taken today. Because the nick variable is empty, naming comes first.
				s.SetReply(43, new[] { "0", "0", "0", "{today}", "2", "588", "1", "60", "4", "90", "108", "1", "2", "2888", "588", "1", "109", "1" });
				s.SetReply(25, Notices);
			}))
			{
				Assert.True(g.ToLoginButtons() && g.LoginAsGuest());
				Assert.True(g.RunUntil(() => Live<CSNameNinja>() != null), g.Log);
				// The reward pop-up must wait until naming is done. It must not open alongside the
				// name board.
				Assert.Null(Live<CS7DaysReward>());
				TouchScreenKeyboard.typedText = "Kaede";
				g.Press("CSNameNinja.ClickNameInputField");
				// 1.1 s becomes ceil(33 - 1e-4) = 33 frames. The typed name only reaches the board
				// after these frames, which the naming test checks.
				g.Wait(1.1f);
				g.Press("CSNameNinja.ClickNameBoardOK");
				Assert.True(g.RunUntil(() => Live<CS7DaysReward>() != null));
				Assert.Null(Live<CSNameNinja>());
				Assert.Null(Live<CSSetting>());
				g.Wait(0.5f);
				// A reward row is shown at day 1 of 7, and the notice stays closed until the
				// reward is confirmed.
				Assert.Equal("(1/7)", Text("Obj7DaysReward(Clone)/STDaysOfReward"));
				Assert.Null(Live<CSOnlineNotice>());
				g.Press("CS7DaysReward.ClickConfirmGetReward");
				Assert.True(g.RunUntil(() => Live<CSOnlineNotice>() != null));
				g.Wait(0.5f);
				g.Press("CSOnlineNotice.ClickCloseNoticeSystem");
				// Closing the last notice ends the chain, and the broadcast bar is shown.
				Assert.True(g.RunUntil(() => Live<CSOnlineNotice>() == null && Live<CSBroadCast>() != null));
				Assert.Equal("4", Text("Ninja/CCMsgNum/TargetSprite"));
			}
		}

		[Fact]
		public void NewDayAfterARunLoadsTheDayAgain()
		{
			// This is the local time one day ahead, in the yyyy-MM-dd HH:mm:ss form that the last
			// cell of reply 102 carries.
			string tomorrow = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss");
			using (GameStart g = new GameStart(s => s.SetReply(102, new[] { "0", "{unix}", "{energy}", "0", "{jades}", "{coins}", "{fame}", "0", tomorrow })))
			{
				Assert.True(g.ToMainMenu(), g.Log);
				g.Press("CSBtnManager.ClickNormalNextBtn");
				g.Wait(1f);
				g.Press("CSBtnManager.ClickPlayBtnEntry");
				Assert.True(g.RunUntil(() => PublicHolder.Instance.GlobalData.isUpdateMessage), g.Log);
				// Only the requests sent from here on are kept, so the order checked below starts
				// with the return to the menu.
				g.Server.ClearRequests();
				g.Wait(1f);
				g.Press("CSBtnManager.ClickPauseBtn");
				g.Press("CSBtnManager.ClickResumeSceneToMenu");
				Assert.True(g.RunUntil(() => g.Server.Requests.Any(r => r.FuncId == 29)), g.Log);
				// FuncId 0 entries are skipped. The first four other requests after leaving the
				// run must come in exactly this order.
				Assert.Equal(new[] { 9, 43, 74, 29 }, g.Server.Requests.Select(r => r.FuncId).Where(f => f != 0).Take(4));
				Assert.True(PublicHolder.Instance.GlobalData.IsNewSystemLoading);
			}
		}

		[Fact]
		public void NameIsTakenOrTheCodesMessageShown()
		{
			using (GameStart g = new GameStart(s =>
			{
				s.SetVar("nick", "");
				// The server accepts only the name Kaede. Any other name gets a -1 status in the
				// first cell.
				s.SetReplyHandler(22, cells => new[] { new[] { cells[1] == "Kaede" ? "0" : "-1", "100", "5000" } });
			}))
			{
				Assert.True(g.ToLoginButtons() && g.LoginAsGuest() && g.RunUntil(() => Live<CSNameNinja>() != null), g.Log);
				// An empty name must show word 0 of the naming texts, and a refused name must show
				// word 2. In both cases the board's name label stays empty.
				foreach (var (name, word) in new[] { ("", 0), ("Bad", 2) })
				{
					TouchScreenKeyboard.typedText = name;
					g.Press("CSNameNinja.ClickNameInputField");
					g.Wait(1.1f);
					g.Press("CSNameNinja.ClickNameBoardOK");
					Assert.True(g.RunUntil(() => Text("ObjReceivedWord(Clone)/STShowWord") == PublicHolder.Instance.WordsInNinja.StrWordsInNameNinja[word]));
					Assert.Equal("", Text("ObjNameNinja(Clone)/STUserName"));
					// 45 frames pass before the next attempt.
					g.Wait(1.5f);
				}
				TouchScreenKeyboard.typedText = "Kaede";
				g.Press("CSNameNinja.ClickNameInputField");
				g.Wait(1.1f);
				Assert.Equal("Kaede", Text("ObjNameNinja(Clone)/STUserName"));
				g.Press("CSNameNinja.ClickNameBoardOK");
				Assert.True(g.RunUntil(() => Live<CSNameNinja>() == null));
				Assert.Equal("Kaede", PublicHolder.Instance.GlobalData.myNickName);
			}
		}

		[Fact]
		public void SettingsAreRememberedAcrossARestart()
		{
			string prefs = Path.Combine(Path.GetTempPath(), "ninja-settings-" + Guid.NewGuid().ToString("N") + ".txt");
			// Only the agreement is saved beforehand. The same file then carries the changed
			// settings into the second start.
			File.WriteAllText(prefs, "s\tisCustomerAgree\t1\n");
			const string Items = "ObjSetting(Clone)/TrSettingItems/";
			try
			{
				using (GameStart g = new GameStart(prefs: prefs))
				{
					Assert.True(g.ToMainMenu(), g.Log);
					Assert.True(Player.Find("AudioControl/Au_Main").GetComponent<AudioSource>().isPlaying);
					g.Press("CSBtnManager.ClickSetting");
					g.Wait(0.5f);
					// The state label is read before the presses, so the change of mode shows as a
					// different text.
					string on = Text(Items + "GameSetting/STState0");
					g.Press("CSSetting.ClickChangeMusicOnOffState");
					g.Press("CSSetting.ClickChangeSoundOnOffState");
					g.Press("CSSetting.ClickChangeOperationModeToUpDown");
					Assert.NotEqual(on, Text(Items + "GameSetting/STState0"));
					g.Press("CSSetting.ClickContactUs");
					// The contact page fills its question list with 13 entries.
					Assert.Equal(13, Player.Find(Items + "ContactUs/SLQA").GetComponent<CCScrollList>().Items.Count);
					g.Press("CSSetting.ClickCloseSetting");
					// 90 frames pass, long enough for the main music to be found stopped.
					g.Wait(3f);
					Assert.False(Player.Find("AudioControl/Au_Main").GetComponent<AudioSource>().isPlaying);
				}
				// A new start on the same prefs file has to read music off, sound off and
				// operation mode 1 back from it.
				using (GameStart g = new GameStart(prefs: prefs))
				{
					Assert.True(g.ToMainMenu(), g.Log);
					Assert.False(PublicHolder.Instance.GlobalData.isMusicOn || PublicHolder.Instance.GlobalData.isSoundEffect);
					Assert.Equal(1, PublicHolder.Instance.GlobalData.iOperationMode);
					g.Press("CSBtnManager.ClickSetting");
					g.Wait(0.5f);
					// With music saved as off, the "on" button is the one offered.
					Assert.NotNull(Shown(Items + "GameSetting/TrBtnMusicOn"));
					Assert.Null(Shown(Items + "GameSetting/TrBtnMusicOff"));
					Assert.Equal(PublicHolder.Instance.WordsInNinja.StrWordsInSetting[32], Text(Items + "GameSetting/STState1"));
				}
			}
			finally
			{
				File.Delete(prefs);
			}
		}

		[Fact]
		public void AccountBindingAsksToSwitchOrToMoveTheGuestOver()
		{
			// an account the server knows: switch to it (cancel stays); a new one: move the guest over; then the game starts
			// again and signs in with the sign-in it kept, as that account, with no press and no second question
			string prefs = Path.Combine(Path.GetTempPath(), "ninja-binding-" + Guid.NewGuid().ToString("N") + ".txt");
			// The account the server knows gets the switch dialog. A new account gets the dialog
			// that moves the guest over, and only that pass keeps the shared prefs file.
			foreach (var (known, script) in new[] { (true, "CSChangeToYixinDialog"), (false, "CSTransferGuestToYixin") })
			{
				// movedAccount is either the known account or a placeholder taken from cell 2 of
				// the last FuncId 39 request.
				using (GameStart g = new GameStart(s => s.SetVar("movedAccount", known ? "yx-7" : "{last:39:2}"), known ? null : prefs))
				{
					Assert.True(g.ToMainMenu(), g.Log);
					g.Press("CSBtnManager.ClickSetting");
					g.Wait(0.5f);
					g.Press("CSSetting.ClickYixinLogin");
					g.Wait(1f);
					// With no SDK sign-in yet, pressing the login sends no FuncId 38 request.
					Assert.DoesNotContain(g.Server.Requests, r => r.FuncId == 38);
					g.Wait(2f);
					// The SDK now reports a signed-in account, so the next press reaches the
					// server and opens one of the two dialogs.
					Sdk.ChannelSdk.SetSignedIn("yx-7");
					g.Press("CSSetting.ClickYixinLogin");
					Assert.True(g.RunUntil(() => UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).Any(m => m.GetType().Name == script)), g.Log);
					g.Press(script + ".ClickTransferSure");
					Assert.True(g.RunUntil(() => Application.loadedLevelName == "Loading"), g.Log);
					Assert.True(g.RunUntil(() => g.Server.Requests.Any(r => r.FuncId == 1 && r.Cells[1] == "yx-7")), g.Log);
					// Only the move of a guest to a new account sends a FuncId 39 request naming
					// that account in cell 2.
					Assert.Equal(known ? 0 : 1, g.Server.Requests.Count(r => r.FuncId == 39 && r.Cells[2] == "yx-7"));
				}
			}
			// the SDK signed in no more: the next start stops at the login buttons and keeps nothing
			using (GameStart g = new GameStart(prefs: prefs))
			{
				// This start passes no signedIn value, so the SDK reports no account.
				Assert.True(g.ToLoginButtons());
				g.Wait(1f);
				Assert.NotNull(Shown("Main Camera/TrBtnYixin"));
				Assert.DoesNotContain(g.Server.Requests, r => r.FuncId == 38 || r.FuncId == 1);
			}
			// The kept sign-in must be gone from the file, and neither request 38 nor request 1
			// may be sent.
			Assert.DoesNotContain(IChannel.KeptSignIn, File.ReadAllText(prefs));
			File.Delete(prefs);
		}

		[Fact]
		public void MessagesAreListedByTypeReadAndTakenAll()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(g.ToMainMenu(), g.Log);
				Assert.Equal("欢迎来到忍者必须死2！", Text("ObjBroadCast(Clone)/STBoardCast"));
				g.Press("CSBtnManager.ClickMessage");
				Assert.True(g.RunUntil(() => Shown("ObjMessage(Clone)/SLMsg/Mover/CCItem 0") != null), g.Log);
				Assert.Equal("赠送饭团", Text("ObjMessage(Clone)/SLMsg/Mover/CCItem 0/STName"));
				g.Press("CSMsgControl.ClickShowSystem");
				Assert.Equal("开服礼包：500忍币和10勾玉", Text("ObjMessage(Clone)/SLMsg/Mover/CCItem 0/STMsg"));
				g.Tap("ObjMessage(Clone)/SLMsg/Mover/CCItem 0/BtnReadMsg");
				Assert.True(g.RunUntil(() => Shown("ObjReward(Clone)") != null));
				// Reading the system message shows its two rewards, and its row is removed from
				// the list.
				Assert.Equal(new[] { "忍币x500", "勾玉x10" }, Texts("ObjReward(Clone)/TrRewards"));
				Assert.Null(Shown("ObjMessage(Clone)/SLMsg/Mover/CCItem 0"));
				g.Press("CSMsgControl.ClickFanTuan");
				g.Press("CSMsgControl.ClickReadAllMsg");
				Assert.True(g.RunUntil(() => Text("ObjReceivedWord(Clone)/STShowWord") == "获得 1 个饭团，努力奔跑吧！"));
				// The energy count must equal 6 once the rice ball is taken.
				Assert.Equal(6, PublicHolder.Instance.GlobalData.Energy.Energy);
				g.Press("CSMsgControl.ClickCloseMsg");
				g.Wait(0.5f);
				// After the messages are read, the badge count drops from 4 to 2.
				Assert.Equal("2", Text("Ninja/CCMsgNum/TargetSprite"));
				// my own row of the friend list: refuse energy gifts
				Assert.True(g.RunUntil(() => !CSBtnManager.singleBtnManager.isBtnNotWork));
				// The friend list can only be pressed once the buttons wake; before that, a press
				// does nothing.
				g.Press("CSNinja.UpdateFriendList");
				Assert.True(g.RunUntil(() => Shown("Ninja/SLFriendsList/Mover/CCItem 1") != null));
				g.Tap("Ninja/SLFriendsList/Mover/CCItem 1/btnSend");
				g.Wait(0.5f);
				g.Press("CSAcceptEnergy.ClickRejectEnergy");
				// A refusal sends FuncId 42 with "1" in cell 1, and the game keeps the flag set
				// locally.
				Assert.True(g.RunUntil(() => g.Server.Requests.Any(r => r.FuncId == 42 && r.Cells[1] == "1")));
				Assert.True(PublicHolder.Instance.GlobalData.isRejectReceiveEnergy);
				Assert.Null(Live<CSAcceptEnergy>());
			}
		}

		[Fact]
		public void NoticesAndTheCustomerServicePageOpenAndClose()
		{
			// Two notices, so the counter reads (1/2) and the first close moves to the second.
			using (GameStart g = new GameStart(s => s.SetReply(25, Notices, new[] { "http://notice.example/2", "", "", "2" })))
			{
				Assert.True(g.ToLoginButtons() && g.LoginAsGuest() && g.RunUntil(() => Live<CSOnlineNotice>() != null), g.Log);
				g.Wait(0.5f);
				Assert.Equal("(1/2)", Text("ObjOnlineNotice(Clone)/STOnlineCount"));
				Assert.Null(Shown("ObjOnlineNotice(Clone)/TrWaitCircle"));
				g.Press("CSOnlineNotice.ClickCloseNoticeSystem");
				Assert.Equal("(2/2)", Text("ObjOnlineNotice(Clone)/STOnlineCount"));
				Assert.Equal("http://notice.example/2", Live<CSOnlineNotice>().GetComponent<UniWebView>().url);
				g.Press("CSOnlineNotice.ClickCloseNoticeSystem");
				Assert.True(g.RunUntil(() => Live<CSOnlineNotice>() == null));
				g.Press("CSBtnManager.ClickSetting");
				g.Wait(0.5f);
				g.Press("CSSetting.ClickGameCenter");
				g.Wait(0.5f);
				// The game-center page reuses the notice view, with its title taken from setting
				// word 34.
				Assert.Equal(PublicHolder.Instance.WordsInNinja.StrWordsInSetting[34], Text("ObjOnlineNotice(Clone)/STTitle"));
				Assert.Equal("http://gamecenter.example/", Live<CSOnlineNotice>().GetComponent<UniWebView>().url);
				g.Press("CSOnlineNotice.ClickCloseNoticeSystem");
				g.Wait(0.5f);
				Assert.Null(Live<CSOnlineNotice>());
			}
		}

		[Fact]
		public void WaitCircleThenLostConnectionThenReconnect()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(g.ToMainMenu(), g.Log);
				// The ports are kept so the restarted server listens where the game reconnects.
				int gate = g.Server.GatePort, router = g.Server.RouterPort;
				// Request 9, sent by the message button, stays unanswered. WaitsForTheServer
				// treats it as declined, so frames run fast while the circle stays up.
				g.Server.SetNoReply(9);
				g.Press("CSBtnManager.ClickMessage");
				g.Wait(0.5f);
				Assert.NotNull(Shown("ObjWaitCircle(Clone)"));
				// Stopping the server drops the connection. The game then replaces the wait circle
				// with the lost-connection board.
				g.Server.Stop();
				Assert.True(g.RunUntil(() => Shown("TrNetConnectedBoard/NotNetAfterMaintenance") != null));
				Assert.Null(Shown("ObjWaitCircle(Clone)"));
				// Request 9 gets its normal reply again, so the request made after the reconnect
				// is answered.
				g.Server.RemoveReply(9);
				g.Server.Start(gate, router);
				g.Press("CSCallBackEvent.ClickReconnectNet");
				// Pressing reconnect hides the board at once, before any frame runs.
				Assert.Null(Shown("TrNetConnectedBoard"));
				Assert.True(g.RunUntil(() => PublicHolder.Instance.GlobalData.client.IsNetworkValid && Shown("ObjWaitCircle(Clone)") == null));
			}
		}

		[Fact]
		public void EnergyCountsDownRecoversAndShowsMaxThenMore()
		{
			// 4 rice balls, the next one 3 s away
			using (GameStart g = new GameStart(s =>
			{
				s.SetVar("energy", "4");
				// According to the test's comment, this recovery value puts the next rice ball
				// about 3 s away.
				s.SetVar("energyRecovery", "597");
			}))
			{
				Assert.True(g.ToMainMenu(), g.Log);
				Assert.Equal(4, Player.Find("Energy/TrEnergy").GetComponentsInChildren<Renderer>().Count(r => r.enabled));
				// The countdown shows one to three seconds left, within the default 20 real
				// seconds that RunUntil waits.
				Assert.Matches("^00:0[1-3]$", Text("Energy/TrText"));
				Assert.True(g.RunUntil(() => PublicHolder.Instance.GlobalData.Energy.Energy == 5 && Text("Energy/TrText") == ""));
				Assert.Equal(5, Player.Find("Energy/TrEnergy").GetComponentsInChildren<Renderer>().Count(r => r.enabled));
				Assert.Equal("MAX", PublicHolder.Instance.GlobalData.Energy.GetTimeLeft());
				g.Press("CSBtnManager.ClickMessage");
				Assert.True(g.RunUntil(() => Live<CSMsgControl>() != null));
				g.Press("CSMsgControl.ClickReadAllMsg");
				// Energy taken above the maximum shows as "+1" instead of the countdown.
				Assert.True(g.RunUntil(() => Text("Energy/TrText") == "+1"));
				g.Press("CSMsgControl.ClickCloseMsg");
				g.Wait(0.5f);
				g.Press("CSBtnManager.ClickShowSoul");
				Assert.NotNull(Live<CSEnergyControl>());
				g.Press("CSEnergyControl.ClickCloseBuyEnergy");
				g.Wait(0.1f);
				Assert.Null(Live<CSEnergyControl>());
			}
		}

		[Fact]
		public void BuyingEnergyAfterALostConnectionOnlyReconnects()
		{
			using (GameStart g = new GameStart(s => s.SetVar("energy", "2")))
			{
				Assert.True(g.ToMainMenu(), g.Log);
				// The same ports are kept, so the game can reach the restarted server.
				int gate = g.Server.GatePort, router = g.Server.RouterPort;
				g.Press("CSBtnManager.ClickShowSoul");
				g.Server.Stop();
				// Requests recorded before the restart are cleared. The checks below then see only
				// what the game sends to the new server.
				g.Server.ClearRequests();
				g.Server.Start(gate, router);
				// 5.5 seconds pass in real time while no frame runs.
				System.Threading.Thread.Sleep(5500);
				g.Press("CSEnergyControl.ClickFunTuanBtn");
				Assert.True(g.RunUntil(() => g.Server.Requests.Any(r => r.FuncId == 62)), g.Log);
				g.Wait(1f);
				// Buying after the drop reconnects and sends FuncId 62 without another FuncId 1
				// request, the request that carries the signing-in account in the binding test.
				Assert.DoesNotContain(g.Server.Requests, r => r.FuncId == 1);
			}
		}
	}
}
