extern alias gs;
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Game.Tests.GameStart;

namespace Game.Tests
{
	// Ninja Wars (PVP): the lobby, area and country ranks, the location, matching, the battle's end, history and bills,
	// from the main menu as a user reaches them, against the server stand-in (replies.json unless a test sets its own).
	public class NinjaWarsTests
	{
		/// <summary>
		/// Unity names an instantiated prefab after its source with "(Clone)" added, so every lobby
		/// path below starts from this prefix.
		/// </summary>
		const string Lobby = "ObjNinjaWarsInterface(Clone)/";

		/// <summary>
		/// Only presses the Ninja Wars button and does not wait for the lobby; each test waits for
		/// the part it reads.
		/// </summary>
		static GameStart ToLobby(Action<gs::GameServer.Server> replies = null)
		{
			GameStart g = AtMainMenu(replies);
			g.Press("CSBtnManager.ClickNinjaWars");
			return g;
		}

		/// <summary>Name → (cups, ninja level) of the rows a rank list shows.</summary>
		static string[] Rows(string list)
		{
			// When the list's Mover is not shown yet this returns an empty array rather than
			// throwing, so RunUntil predicates can poll before the list exists.
			GameObject mover = Shown(list + "/Mover");
			// Only active rows count, so hidden items under the Mover are left out; each entry is
			// name, cups and ninja level joined by single spaces.
			return mover == null ? new string[0] : mover.GetComponentsInChildren<CCListItem>().Where(r => r.gameObject.activeInHierarchy)
				.Select(r => Text(list + "/Mover/" + r.name + "/STName") + " " + Text(list + "/Mover/" + r.name + "/STCup") + " " + Text(list + "/Mover/" + r.name + "/STNinjaLv"))
				.ToArray();
		}

		static int Anim(string path)
		{
			// Reads the private field by reflection; if the field is renamed, GetField returns
			// null and this throws instead of returning a wrong index.
			return (int)typeof(AutoSpriteBase).GetField("curAnimIndex", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Player.Find(path).GetComponent<PackedSprite>());
		}

		[Fact]
		public void LobbyShowsThePlayersDomainCupsAndCosts()
		{
			using (GameStart g = ToLobby())
			{
				// Both the area rows and the time left must be filled before anything below is
				// read.
				Assert.True(g.RunUntil(() => Rows(Lobby + "SLArea").Length == 4 && Text(Lobby + "STTimeLeft") != ""), g.Log);
				Assert.Equal(new[] { "宁波市", "浙江省", "全国" }, new[] { "STCity", "STProvince", "STCountry" }.Select(n => Text(Lobby + "TrAllBarBtns/" + n)));
				// The rows come in descending cup order: 60, 48, 35, 20.
				Assert.Equal(new[] { "Kotaro 60 4", "Hanzo 48 3", "Guest 35 1", "Sakura 20 2" }, Rows(Lobby + "SLArea"));
				Assert.Equal(new[] { "2000", "10", "1000", "20", "30", "10" }, Texts(Lobby + "TrAllUnits"));
				Assert.StartsWith("结算还有：23小时", Text(Lobby + "STTimeLeft"));
			}
		}

		[Fact]
		public void FirstLocationThenAreaAndCountryRanks()
		{
			// With this reply to request 82 the lobby opens the first-location panel instead of
			// going straight to the ranks.
			using (GameStart g = ToLobby(s => s.SetReply(82, 5, 4)))
			{
				Assert.True(g.RunUntil(() => Shown(Lobby + "TrFirstLocation") != null), g.Log);
				// The position has to be in place before ClickLocate, which reads it from the
				// device.
				Input.location.devicePosition = new LocationInfo { latitude = 30.26f, longitude = 120.13f };
				g.Press("CSNinjaWarsInterface.ClickLocate");
				// The longer limit leaves room for the device checks that run before the location
				// request goes out.
				Assert.True(g.RunUntil(() => Text(Lobby + "TrAllBarBtns/STCity") == "杭州市" && Rows(Lobby + "SLArea").Length == 4, 40f), g.Log);
				// The last request 83 carries the player id and then the located place names in
				// this order.
				Assert.Equal(new[] { "10001", "全国", "浙江省", "杭州市", "西湖区" }, g.Server.Requests.Last(r => r.FuncId == 83).Cells);
				Assert.Equal("3", g.Server.Requests.Last(r => r.FuncId == 84).Cells[1]);

				g.Press("CSNinjaWarsInterface.ClickArea2");
				// Waiting for a length would pass at once, because the earlier four area rows stay
				// shown until the new list replaces them.
				Assert.True(g.RunUntil(() => Rows(Lobby + "SLArea").FirstOrDefault() == "Raiden 120 8"), g.Log);
				Assert.Equal(new[] { "Raiden 120 8", "Kotaro 60 4", "Guest 35 1" }, Rows(Lobby + "SLArea"));

				g.Press("CSNinjaWarsInterface.ClickGetLastNinjaKing");
				const string Best = Lobby + "TrCountryBest/SLCountryBest";
				// The first place sits in the banner and is not counted among the rows.
				Assert.True(g.RunUntil(() => Rows(Best).Length == 2), g.Log);
				Assert.Equal(new[] { "Musashi", "240", "10" }, new[] { "STBestName", "STBestCup", "STBestNinjaLv" }.Select(n => Text(Best + "/Mover/TrCountryBestBanner/" + n)));
				Assert.Equal(new[] { "Tomoe 230 9", "Goemon 210 9" }, Rows(Best));
				Assert.Equal("[广东第一]", Text(Best + "/Mover/CCItem 0/STNextDistirct"));
			}
		}

		[Fact]
		public void ChooseCostAndModeThenMatchAfterApplying()
		{
			bool applied = false;
			string[] match = null;
			using (GameStart g = ToLobby(s =>
			{
				match = s.PeekReply(100, "10001", "1")[0];
				s.SetReplyHandler(10000, cells => { applied = true; return new[] { new[] { "0" } }; });
				// Until the application (request 10000) is answered, the match request gets no
				// rows, so a match can only come from a later poll.
				s.SetReplyHandler(100, cells => applied ? new[] { match } : new string[0][]);
			}))
			{
				Assert.True(g.RunUntil(() => Rows(Lobby + "SLArea").Length > 0), g.Log);
				g.Wait(1f);
				g.Press("CSNinjaWarsInterface.ClickCoinEntry");
				Assert.True(g.RunUntil(() => Live<CSNinjaWarsChoose>() != null));
				g.Wait(1f);
				g.Press("CSNinjaWarsChoose.ClickClassicMode");
				Assert.Equal(GameMode.Battle, PublicHolder.Instance.GlobalData.theGameMode);
				g.Wait(1f);
				g.Press("CSBtnManager.ClickPlayBtnEntry");
				Assert.True(g.RunUntil(() => g.Server.Requests.Any(r => r.FuncId == 102)), g.Log);
				Assert.Equal(new[] { "10001", "1", "0", "0" }, g.Server.Requests.Single(r => r.FuncId == 10000).Cells);
				// One request 100 before applying found nothing, and the one after it brought the
				// match.
				Assert.Equal(2, g.Server.Requests.Count(r => r.FuncId == 100));
				Assert.Equal(9001ul, PublicHolder.Instance.GlobalData.PvpMathchId);
				// The opponent's role name is held as UTF-8 bytes.
				Assert.Equal("Kotaro", System.Text.Encoding.UTF8.GetString(PublicHolder.Instance.GlobalData.CoData.roleName));
			}
		}

		[Fact]
		public void LobbyBillsFinishedWarsAndListsOpenOnes()
		{
			using (GameStart g = ToLobby())
			{
				// 8002 is over: the lobby bills it and shows the loss
				Assert.True(g.RunUntil(() => Live<NinjaWarResult>() != null), g.Log);
				const string Result = "ObjNinjaWarResult(Clone)/";
				Assert.Equal(new[] { "Hanzo", "3000", "4500", "-20", "+5" }, new[] { "coNickName", "myScore", "coScore", "LoseCupAmount", "LoseFishAmount" }.Select(n => Text(Result + n)));
				Assert.NotNull(Shown(Result + "LoseHint"));
				Assert.Equal(1, PublicHolder.Instance.GlobalData.PvPCount);
				g.Wait(1f);
				g.Press("NinjaWarResult.ClickAcceptBtn");

				const string History = "ObjNinjaWarHistory(Clone)/NinjaWarHistroy/Mover/CCItem 0";
				// 8001 waits for Kotaro: the history lists it; closed by the lobby's handler, it opens again
				for (int i = 0; i < 2; i++)
				{
					g.Wait(1f);
					g.Press("CSNinjaWarsInterface.ClickNinjaWarHistoryBtn");
					Assert.True(g.RunUntil(() => Texts(History).Length > 0), g.Log);
					Assert.Equal(new[] { "Kotaro", "5200", "+2000", "+32", "+10" }, Texts(History));
					g.Wait(1f);
					g.Press("CSNinjaWarsInterface.ClickCloseNinjaWarHistory");
					Assert.Null(Shown("ObjNinjaWarHistory(Clone)"));
				}
			}
		}
	

		[Fact]
		public void ErrorPopupWhenPvpIsClosedOrNoOpponentIsFound()
		{
			// PVP closed (its close time passed, it opens in an hour): the closed message
			using (GameStart g = ToLobby(s => s.SetReply(87, new[] { "10", "0", "86400", "90000" }, new[] { "11", "0", "0", "3600" })))
			{
				Assert.True(g.RunUntil(() => Rows(Lobby + "SLArea").Length > 0), g.Log);
				g.Wait(1f);
				g.Press("CSNinjaWarsInterface.ClickCoinEntry");
				// Only the child named "4" may be active; any other active message fails the
				// comparison.
				Assert.Equal(new[] { "4" }, Shown("ObjNinjaWarError(Clone)/errorMessages").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
				g.Press("CsNinjaWarError.ClickAccpetBtn");
				// Unity's Destroy takes effect at the end of the frame, so a short wait is needed
				// before Find can return null.
				g.Wait(0.1f);
				Assert.Null(Player.Find("ObjNinjaWarError(Clone)"));
			}
			// a jade game: no opponent, the application is not answered, the client cancels it after 10 s and gives up
			using (GameStart g = ToLobby())
			{
				Assert.True(g.RunUntil(() => Rows(Lobby + "SLArea").Length > 0), g.Log);
				g.Wait(1f);
				g.Press("CSNinjaWarsInterface.ClickJadeEntry");
				g.Wait(1f);
				g.Press("CSNinjaWarsChoose.ClickClassicMode");
				g.Wait(1f);
				g.Press("CSBtnManager.ClickPlayBtnEntry");
				Assert.True(g.RunUntil(() => Shown("ObjNinjaWarError(Clone)/errorMessages/0") != null), g.Log);
				// The cancel request follows the unanswered application.
				Assert.Equal(new[] { "10001", "2", "0" }, g.Server.Requests.Single(r => r.FuncId == 10001).Cells);
				// No match id is stored when no opponent is found.
				Assert.Equal(0ul, PublicHolder.Instance.GlobalData.PvpMathchId);
			}
		}

		[Fact]
		public void RankStatusTakesEachKindsTimesFromItsOwnRow()
		{
			// the menu's status says the contest is over in 1 s; the lobby then asks again and gets the PVP row first
			int calls = 0;
			// The first reply answers the menu and the second answers the lobby; the second lists
			// the two kinds in the other order, so reading them by position would take the wrong
			// kind's times.
			using (GameStart g = ToLobby(s => s.SetReplyHandler(87, cells => ++calls == 1
				? new[] { new[] { "10", "0", "1", "2" }, new[] { "11", "0", "72000", "86400" } }
				: new[] { new[] { "11", "0", "3600", "7200" }, new[] { "10", "0", "7200", "9000" } })))
			{
				// The failure message starts with the shown time, to tell a wrong time apart from
				// a missing second request.
				Assert.True(g.RunUntil(() => calls == 2 && Text(Lobby + "STTimeLeft").StartsWith("结算还有：1小时")), Text(Lobby + "STTimeLeft") + g.Log);
			}
		}

		[Fact]
		public void LocatingWithoutADeviceOrToAPlaceTheServerRefuses()
		{
			// no location device: after 30 checks the lobby offers to fetch the domain again
			using (GameStart g = ToLobby(s => s.SetReply(82, 5, 4)))
			{
				Assert.True(g.RunUntil(() => Shown(Lobby + "TrFirstLocation") != null), g.Log);
				g.Press("CSNinjaWarsInterface.ClickLocate");
				// The wait is sized to outlast all the device checks.
				g.Wait(32f);
				Assert.NotNull(Shown(Lobby + "TrReGetDomainInfo/STReGetDomainInfo"));
				// Without a device position no location request is ever sent.
				Assert.DoesNotContain(g.Server.Requests, r => r.FuncId == 83);
			}
			// the server answers 1 (a wrong place) or 2 (the same place): its message
			foreach (var (code, message) in new[] { ("1", "地区定位有错误，请重新定位！"), ("2", "位置信息相同，无需重新定位！") })
			{
				using (GameStart g = ToLobby(s => s.SetReply(83, new[] { code, "100", "5000", "0" })))
				{
					Assert.True(g.RunUntil(() => Rows(Lobby + "SLArea").Length > 0), g.Log);
					Input.location.devicePosition = new LocationInfo { latitude = 30.26f, longitude = 120.13f };
					// The first press opens the relocate prompt and the second confirms it.
					g.Press("CSNinjaWarsInterface.ClickReLocateBtn");
					g.Press("CSNinjaWarsInterface.ClickRelocate");
					Assert.True(g.RunUntil(() => Live<CSReceivedWord>() != null && Live<CSReceivedWord>().STShowWord.Text == message, 40f), g.Log);
					// Only code 1 brings back the panel for fetching the domain again.
					Assert.Equal(code == "1", Shown(Lobby + "TrReGetDomainInfo") != null);
				}
			}
		}
	

		[Fact]
		public void BattleRunEndsInTheWarEndThatPollsTheResultAndShowsIt()
		{
			// the first poll finds Kotaro still running (the next one gets the stand-in's own record)
			using (GameStart g = ToLobby(s => s.SetReply(99, s.PeekReply(99, "10001", "9001")[0].Select((cell, i) => i == 1 ? "2000000000" : i == 18 ? "0" : cell).ToArray())))
			{
				// The war that has already ended is billed on entry, and its result must be
				// accepted before a new game can start.
				Assert.True(g.RunUntil(() => Live<NinjaWarResult>() != null), g.Log);
				g.Wait(1f);
				g.Press("NinjaWarResult.ClickAcceptBtn");
				g.Wait(1f);
				g.Press("CSNinjaWarsInterface.ClickCoinEntry");
				g.Wait(1f);
				g.Press("CSNinjaWarsChoose.ClickClassicMode");
				g.Wait(1f);
				g.Press("CSBtnManager.ClickPlayBtnEntry");
				Assert.True(g.RunUntil(() => PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming, 60f), g.Log);
				// a flip under the line onto a blade; the run ends, its result goes up with the match id
				Host.Program.Touch(200, 300);
				Assert.True(g.RunUntil(() => Shown("Main Camera/TrFinalBoard/TrfinalBoardBtn") != null, 60f), g.Log);
				// The submitted run carries the match id.
				Assert.Contains("9001", g.Server.Requests.Last(r => r.FuncId == 90).Cells);
				g.Wait(2f);
				g.Press("CSBtnManager.ClickEndSceneToMenu");
				// The wait covers the score being filled in, not just the end board appearing.
				Assert.True(g.RunUntil(() => Live<CSNinjaWarEnd>() != null && Live<CSNinjaWarEnd>().MyScore.Text != ""));
				Assert.Equal(((int)CSNinja.singleNinja.Score_Total).ToString(), Live<CSNinjaWarEnd>().MyScore.Text);
				// The replies are reloaded only after the first poll has gone out, so that poll
				// gets the changed reply and the second gets the file's.
				Assert.True(g.RunUntil(() => Sent(g, 99) != null));
				g.Server.LoadReplies(gs::GameServer.Server.DefaultDataFile);
				Assert.True(g.RunUntil(() => Live<NinjaWarResult>() != null, 60f), g.Log);
				Assert.Equal(2, g.Server.Requests.Count(r => r.FuncId == 99));
				// the record and the bill follow the run that went up: a blade at once, below Kotaro's 4000, is lost
				string[] run = Sent(g, 90).Cells;
				Assert.InRange(int.Parse(run[4]), 1, 4000);
				const string Result = "ObjNinjaWarResult(Clone)/";
				Assert.NotNull(Shown(Result + "LoseHint"));
				Assert.Equal(new[] { "Kotaro", run[4], run[6], "4000", "-20", "+5" },
					new[] { "coNickName", "myScore", "myDistance", "coScore", "LoseCupAmount", "LoseFishAmount" }.Select(n => Text(Result + n)));
				// a classic game (pvpMode 1), whatever the record's colour cell says
				Assert.Equal(1, Anim(Result + "GameMode"));
			}
		}
	}
}
