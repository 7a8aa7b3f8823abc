extern alias gs;
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.GameStart;

namespace Game.Tests
{
	// Friends, rank, leagues and sharing: each job from the main menu as the player reaches it, against the
	// server stand-in (stubs/GameServer/replies.json) and the SDK stand-in (not signed in, share cancelled).
	public class FriendsAndRankTests
	{
		/// <summary>
		/// Holds one row per friend under the menu.
		/// </summary>
		const string Friends = "Ninja/SLFriendsList/Mover";

		// player 10002 finished last week second (replies.json): the reward board comes up over the menu at sign-in
		static GameStart AtRankReward(Action<gs::GameServer.Server> replies = null)
		{
			// The id is set before the caller's replies run, so a caller may still override it.
			GameStart g = new GameStart(s =>
			{
				s.SetVar("id", "10002");
				replies?.Invoke(s);
			});
			// The && chain skips the later steps once one fails, and the assert reports g.Log. The
			// caller owns the returned game and disposes it.
			Assert.True(g.ToLoginButtons() && g.LoginAsGuest() && g.RunUntil(() => Live<CSRankBonus>() != null), g.Log);
			return g;
		}

		static string Row(string list, string name)
		{
			// Picks the first CCListItem whose labels contain name (First throws if none does) and
			// returns its path with a trailing slash, so callers append child names such as
			// "STScore".
			GameObject row = Player.Find(list).GetComponentsInChildren<CCListItem>().First(r => Texts(list + "/" + r.name).Contains(name)).gameObject;
			return list + "/" + row.name + "/";
		}

		static int SendState(string row)
		{
			// Skip(1) drops TrSendState's own Transform, which GetComponentsInChildren returns
			// first. The result is the index of the first child with a non-zero scale, or −1 when
			// all are hidden.
			return Array.FindIndex(Player.Find(row + "TrSendState").GetComponentsInChildren<Transform>().Skip(1).ToArray(), t => t.localScale != Vector3.zero);
		}

		[Fact]
		public void FriendsListShowsEachFriendAndSendsOrRefusesEnergy()
		{
			// player 10003 has friends Hanzo, Saizo and Goemon (replies.json)
			using (GameStart g = AtMainMenu(s => s.SetVar("id", "10003")))
			{
				g.Press("CSNinja.UpdateFriendList");
				Assert.True(g.RunUntil(() => Texts("Ninja/SLFriendsList").Contains("Goemon")));
				Assert.Null(Shown("Ninja/SLRankList"));
				string goemon = Row(Friends, "Goemon"), hanzo = Row(Friends, "Hanzo");
				string saizo = Row(Friends, "Saizo"), me = Row(Friends, "Guest");
				// The scores are read per row, found by name, so the list's order does not matter.
				Assert.Equal(new[] { "15000", "12000", "9800" }, new[] { goemon, hanzo, saizo }.Select(r => Text(r + "STScore")));
				// Goemon refuses energy, Hanzo had some lately (a count-down), Saizo can have some, the player accepts it
				Assert.Equal(new[] { 2, 1, 0, 3 }, new[] { goemon, hanzo, saizo, me }.Select(SendState));
				// Either 29 or 30 minutes is accepted, since a minute boundary may pass between
				// sending and reading.
				Assert.Matches("^01:(29|30):\\d\\d$", Text(hanzo + "STTimeLeft"));
				Assert.NotNull(Shown(me + "TrMeHint"));
				Assert.Equal("4", Text(me + "STRank"));

				g.Tap(saizo + "btnSend");
				// Sending energy to Saizo sends request 7 with his id 20005 in cells[1], and his
				// row turns to the count-down.
				Assert.Equal("20005", g.Server.WaitForRequest(7).Cells[1]);
				g.Wait(1f);
				Assert.Equal(1, SendState(saizo));
				Assert.Matches("^01:(29|30):\\d\\d$", Text(saizo + "STTimeLeft"));
				g.Tap(goemon + "btnSend");
				g.Wait(0.5f);
				// Tapping Goemon's button adds no second request 7, because he refuses energy.
				Assert.Equal(1, g.Server.Requests.Count(r => r.FuncId == 7));

				// the player's own row: refuse energy (asked first), then take it again
				g.Tap(me + "btnSend");
				g.Wait(0.5f);
				// Press returns this text only when the handler was found, so the assert also
				// proves the confirmation was open.
				Assert.Equal("pressed CSAcceptEnergy.ClickRejectEnergy", g.Press("CSAcceptEnergy.ClickRejectEnergy"));
				// Request 42 sends 1 to refuse energy; retaking it at 920 sends a second request
				// 42 with 0.
				Assert.Equal("1", g.Server.WaitForRequest(42).Cells[1]);
				g.Wait(1f);
				Assert.Equal(4, SendState(me));
				g.Tap(me + "btnSend");
				Assert.True(g.RunUntil(() => g.Server.Requests.Count(r => r.FuncId == 42) == 2));
				Assert.Equal("0", g.Server.Requests.Last(r => r.FuncId == 42).Cells[1]);
				g.Wait(1f);
				Assert.Equal(3, SendState(me));
				Assert.Null(Live<CSAcceptEnergy>());
			}
		}

		[Fact]
		public void AddFriendByIdTellsSentAlreadyAFriendAndNoSuchId()
		{
			using (GameStart g = AtMainMenu())
			{
				g.Press("CSBtnManager.ClickAddFriendWithID");
				Assert.True(g.RunUntil(() => Live<CSAddFriend>() != null));
				// The player's id 10001 is shown in this form.
				Assert.Equal("287768576", Text("ObjAddFriend(Clone)/STMyID"));
				// the ids as players see them (GlobalData.Encrypt): a stranger, Hanzo, nobody, the player
				foreach (var (shownId, asked, word) in new[] { ("963969024", "30009", "已向ID为 963969024  的玩家发出邀请，等待对方确认"),
					("575537152", "20002", "已经是好友关系"), ("1151074304", "40004", "ID非法"), ("287768576", null, "不能添加自己为好友") })
				{
					// Counting request 5 beforehand lets Skip(before) look only at the request
					// this round sent; for the player's own id none is sent, so FirstOrDefault
					// gives the expected null.
					int before = g.Server.Requests.Count(r => r.FuncId == 5);
					// The stub keyboard hands this text to the next keyboard opened and then
					// clears it.
					UnityEngine.TouchScreenKeyboard.typedText = shownId;
					g.Press("CSAddFriend.ClickEnterFriendID");
					g.Wait(0.5f);
					Assert.Equal(shownId, Text("ObjAddFriend(Clone)/STFriendID"));
					g.Press("CSAddFriend.ClickAddFriend");
					// Each expected message is compared after trimming its outer spaces.
					Assert.True(g.RunUntil(() => Text("ObjReceivedWord(Clone)/STShowWord") == word.Trim()), word);
					Assert.Equal(asked, g.Server.Requests.Where(r => r.FuncId == 5).Skip(before).Select(r => r.Cells[1]).FirstOrDefault());
					// The ID field is cleared after every attempt, so the next round starts empty.
					Assert.Equal("", Text("ObjAddFriend(Clone)/STFriendID"));
				}
				g.Press("CSAddFriend.ClickCloseAddFriend");
				g.Wait(0.5f);
				Assert.Null(Live<CSAddFriend>());
			}
		}

		// The Wandoujia build (PublicHolder.ChannelTypes), signed in: the SDK stand-in answers the channel's queries with its
		// account data: friends who play (Sasuke) and friends to invite (Aoi, Botan, Chiyo, Daisuke).
		static GameStart AtMainMenuOnTheChannel(Action<gs::GameServer.Server> replies = null)
		{
			// The channel type is set after the game is built and before the login buttons are
			// reached.
			GameStart g = new GameStart(replies, signedIn: "wdj-42");
			PublicHolder.Instance.ChannelTypes = PublishChannelTypes.Channel_Wandoujia;
			Assert.True(g.ToLoginButtons());
			g.Press("CSLoading.ClickYixinLogin");
			// After the channel login the game either reaches the Game scene or first shows the
			// policy screen, which must be agreed to before going on.
			Assert.True(g.RunUntil(() => Application.loadedLevelName == "Game" || Live<CSCustomerPolicy>() != null), g.Log);
			if (Live<CSCustomerPolicy>() != null)
			{
				g.Press("CSCustomerPolicy.ClickAgreePolicy");
			}
			Assert.True(g.ToGameScene(), g.Log);
			return g;
		}

		[Fact]
		public void ChannelFriendsWhoPlayAreAddedAndThoseGoneRemoved()
		{
			// Yoshi was added from the channel (sn type 10, added by the channel: column 18) and is no longer a channel friend
			using (GameStart g = AtMainMenuOnTheChannel(s => s.SetReply(3,
				new[] { "20002", "0", "Hanzo", "1200", "56000", "12000", "1", "3", "521", "5", "0", "2", "0", "0", "", "0", "0", "2", "0", "0", "1", "0" },
				new[] { "20007", "0", "Yoshi", "100", "900", "500", "0", "1", "501", "1", "0", "0", "0", "10", "wdj-9", "0", "0", "0", "1", "0", "1", "0" })))
			{
				// One request 4 adds the channel friend: type 10 and id wdj-7.
				Assert.Equal(new[] { "10", "wdj-7" }, g.Server.WaitForRequest(4).Cells.Skip(1));
				// Yoshi (20007) is removed with request 6, and the friends list is asked for a
				// second time (request 3).
				Assert.Equal("20007", g.Server.WaitForRequest(6).Cells[1]);
				Assert.True(g.RunUntil(() => g.Server.Requests.Count(r => r.FuncId == 3) == 2), g.Log);
				Assert.Equal(1, g.Server.Requests.Count(r => r.FuncId == 4));
			}
		}

		[Fact]
		public void InvitingChannelContactsRewardsOnceAndTellsInvitedPlayingAndTheCap()
		{
			// Botan was invited before (GetInvitedFriendId); the server: Aoi invited now, Chiyo plays already, Daisuke past the cap
			using (GameStart g = AtMainMenuOnTheChannel(s =>
			{
				// Reply 33 marks wdj-b (Botan) as invited before.
				s.SetReply(33, new[] { "wdj-b" });
				// Answers request 32 by the contact id in cells[2]: wdj-a gets the reward row with
				// 130 and 6000, wdj-c gets 2, wdj-d gets 4, and any other id gets 1.
				s.SetReplyHandler(32, cells => new[] { cells[2] == "wdj-a" ? new[] { "0", "130", "6000", "5", "0" }
					: new[] { cells[2] == "wdj-c" ? "2" : cells[2] == "wdj-d" ? "4" : "1" } });
			}))
			{
				g.Press("CSBtnManager.ClickAddFriendWithID");
				Assert.True(g.RunUntil(() => Live<CSAddFriend>() != null));
				Assert.Null(Shown("ObjAddFriend(Clone)/TrChangeToYixinInvite"));
				g.Press("CSAddFriend.ClickChangeToChannelInvite");
				g.Wait(1f);
				const string L = "ObjAddFriend(Clone)/TrYixinInvite/SLYixinInvite/Mover";
				// Empty labels are dropped; Botan, already invited, comes last.
				Assert.Equal(new[] { "Aoi", "Chiyo", "Daisuke", "Botan" }, Texts(L).Where(t => t != ""));
				Assert.Null(Shown(Row(L, "Botan") + "btnSendInvite"));
				Assert.NotNull(Shown(Row(L, "Botan") + "TrInvited"));

				foreach (var (name, word) in new[] { ("Aoi", " 成功邀请 [Aoi] ,获得500忍币 1个饭团"), ("Chiyo", " 好友已经在系统中!"),
					("Daisuke", " 邀请已满60次，继续邀请没有奖励！") })
				{
					string row = Row(L, name);
					g.Tap(row + "btnSendInvite");
					Assert.True(g.RunUntil(() => Text("ObjReceivedWord(Clone)/STShowWord") == word.Trim()), word);
					// Each invite sends type 10 and "wdj-" plus the name's lowercase first letter,
					// as Aoi gives wdj-a.
					Assert.Equal(new[] { "10", "wdj-" + char.ToLower(name[0]) }, g.Server.Requests.Last(r => r.FuncId == 32).Cells.Skip(1));
					Assert.NotNull(Shown(row + "TrInvited"));
				}
				// Only Aoi's answer changes the bank: 6000 coins and 130 jades, the values in the
				// handler's reward row.
				Assert.Equal((6000, 130), ((int)PublicHolder.Instance.GlobalData.Bank.Coins, (int)PublicHolder.Instance.GlobalData.Bank.Jades));
				// the SDK's invite message to Aoi was sent
				Assert.Null(Shown(Row(L, "Aoi") + "btnSendInvite"));
			}
		}

		[Fact]
		public void FriendWindowShowsTheFriendsNinjasAndDeletesTheFriend()
		{
			using (GameStart g = AtMainMenu())
			{
				g.Press("CSNinja.UpdateFriendList");
				Assert.True(g.RunUntil(() => Texts("Ninja/SLFriendsList").Contains("Hanzo")));
				g.Tap(Row(Friends, "Hanzo") + "btnFriend");
				Assert.True(g.RunUntil(() => Live<CSFriendWindow>() != null));
				g.Wait(0.5f);
				// Opening the window asks request 109 with the friend's id in cells[0].
				Assert.Equal("20002", g.Server.Requests.Single(r => r.FuncId == 109).Cells[0]);
				const string W = "ObjNewFriendWindow(Clone)/";
				Assert.Equal("Hanzo", Text(W + "STFriName"));
				// The same shown id that the add-friend test used for 20002.
				Assert.Equal("ID:575537152", Text(W + "STFriendID"));
				Assert.Equal("4", Text(W + "PvPWin"));
				// ninja 0 from the details, ninja 1 (the one Hanzo runs with) from the friends list
				Assert.Equal(new[] { "Lv 2", "Lv 2", "Lv 3", "Lv 5" }, Texts(W + "FriendCharList/Mover").Where(t => t.StartsWith("Lv")).ToArray());
				Assert.NotNull(Shown(W + "TrBtnDelFriend"));

				g.Press("CSFriendWindow.ClickShowDelFriend");
				Assert.Equal("确定删除好友Hanzo  吗？", Text(W + "TrDelFriend/STDelFriendDes"));
				g.Press("CSFriendWindow.ClickDelFriend");
				Assert.True(g.RunUntil(() => Live<CSFriendWindow>() == null));
				// Deleting sends request 6 with Hanzo's id; the reloaded list then drops him but
				// keeps the player's row.
				Assert.Equal("20002", g.Server.Requests.Single(r => r.FuncId == 6).Cells[1]);
				Assert.Equal("删除好友成功！", Text("ObjReceivedWord(Clone)/STShowWord"));
				g.Wait(0.5f);
				Assert.DoesNotContain("Hanzo", Texts("Ninja/SLFriendsList"));
				Assert.Contains("Guest", Texts("Ninja/SLFriendsList"));
			}
		}

		[Fact]
		public void LastWeeksRankGivesItsRewardAtSignInAndTheWeeksRankListFollows()
		{
			// the reward sets coins 5500, jades 120
			using (GameStart g = AtRankReward(s => s.SetReply(30, new[] { "0", "0", "0", "10", "500", "5500", "120", "2", "0", "2", "0" })))
			{
				const string B = "ObjRankBonus(Clone)/";
				Assert.NotNull(Shown(B + "TrPreRank"));
				Assert.NotNull(Player.Find(B + "TrRank"));
				// Keeps labels longer than two characters that are not all digits, leaving only
				// names out of the rank and score labels.
				Assert.Equal(new[] { "Hanzo", "Guest", "Kunoichi" }, Texts("Ninja/SLRankList/Mover").Where(t => t.Length > 2 && !t.All(char.IsDigit)));
				Assert.Contains("15000", Texts("Ninja/SLRankList/Mover"));

				g.Press("CSRankBonus.ClickConfirmScore");
				Assert.True(g.RunUntil(() => Shown(B + "TrReward") != null));
				Assert.Equal(new[] { "2", "Guest", "+10", "+500" }, new[] { "CCRank", "STName", "STFameAdd", "STCoinAdd" }.Select(l => Text(B + "TrReward/" + l)));
				Assert.NotNull(Shown(B + "TrReward/TrMedal"));
				Assert.Null(Shown(B + "TrPreRank"));
				// After confirming, the rank list is back under its own parent in the menu.
				Assert.Same(CSNinja.singleNinja.TrRankParent, CSNinja.singleNinja.TrRank.parent);

				g.Press("CSRankBonus.ClickAcceptRankBonus");
				Assert.True(g.RunUntil(() => Live<CSRankBonus>() == null && Text("Ninja/STCoin") == "5500"));
				Assert.Equal("120", Text("Ninja/STJade"));
				// then this week's list (asked again)
				Assert.True(g.RunUntil(() => Texts("Ninja/SLRankList/Mover").Contains("12000")));
				Assert.Equal("Hanzo", Text(Row("Ninja/SLRankList/Mover", "12000") + "STName"));
			}
		}

		[Fact]
		public void NextBonusCountDownOpensTheRewardTable()
		{
			using (GameStart g = AtMainMenu())
			{
				// Waits until the count-down is filled, then accepts 11 or 12 hours plus two-digit
				// minutes.
				Assert.True(g.RunUntil(() => Text("Ninja/TrRankNextBonus/STTimeLeft") != ""));
				Assert.Matches("^1[12]小时\\d\\d分钟$", Text("Ninja/TrRankNextBonus/STTimeLeft"));
				g.Press("CSRankNextBonusCD.ClickShowRankRewardNum");
				Assert.NotNull(Live<CSRankRewardNum>());
				g.Press("CSRankRewardNum.ClickCloseSelf");
				g.Wait(0.5f);
				Assert.Null(Live<CSRankRewardNum>());
			}
		}

		[Fact]
		public void ShareFromTheRankRewardIsCountedCancelledAndComesBack()
		{
			// an activity "share once" (type 8), and a row without an activity id that is no activity
			using (GameStart g = AtRankReward(s => s.SetReply(74,
				new[] { "5", "2099-12-31 00:00:00", "分享一次", "分享到易信", "0", "8", "1", "0", "0", "1", "1", "0" },
				new[] { "", "", "", "", "0", "1", "1000", "0", "0", "1", "1", "0" })))
			{
				// Only the row with an id becomes an activity.
				Assert.Equal(new[] { "分享一次" }, PublicHolder.Instance.GlobalData.ActSystem.ListOfActivity.Select(a => a.ActivityTitle));
				g.Press("CSRankBonus.ClickConfirmScore");
				Assert.True(g.RunUntil(() => Shown("ObjRankBonus(Clone)/TrReward") != null));
				g.Wait(1.5f);
				g.Press("CSRankBonus.ClickShareBtn");
				Assert.Null(Shown("ObjRankBonus(Clone)/TrBtnShare"));
				Assert.Equal("Guest", Text("ObjShareForFriend(Clone)/STPlayerName"));
				// TrWhite shows at first and is gone one second later.
				Assert.Equal(YixinShareWordType.AcceptRankBonus, PublicHolder.Instance.GlobalData.theYixinShareType);
				Assert.NotNull(Shown("ObjShareForFriend(Clone)/TrWhite"));
				g.Wait(1f);
				Assert.Null(Shown("ObjShareForFriend(Clone)/TrWhite"));

				// the SDK's share view: cancelled; the share is counted (ExecSystemActivity) all the same
				g.Press("CSShareLogic.ClickSentToFriend");
				// The cancelled share still sends request 31 with 10002, 0 and 1.
				Assert.Equal(new[] { "10002", "0", "1" }, g.Server.WaitForRequest(31).Cells);
				Assert.True(PublicHolder.Instance.GlobalData.isForceShowMissionRedPoint);
				Assert.NotNull(Live<CSShareLogic>());
				g.Press("CSShareLogic.ClickCloseShareBtn");
				g.Wait(1.5f);
				Assert.Null(Live<CSShareLogic>());
				Assert.NotNull(Shown("ObjRankBonus(Clone)/TrBtnShare"));
				Assert.NotNull(Shown("ObjRankBonus(Clone)/TrBtnAccept"));
			}
		}

		[Fact]
		public void RankRewardRefusedKeepsTheMenusRankListAndGoneLevelBarsMissTheTitleChange()
		{
			// the server refuses the reward: the board goes, CSNinja's rank list (moved onto the board) stays with the menu
			using (GameStart g = AtRankReward(s => s.SetReply(30, new[] { "-1" })))
			{
				Transform rank = CSNinja.singleNinja.TrRank;
				// Before confirming, the menu's rank list sits on the board.
				Assert.Equal("ObjRankBonus(Clone)", rank.parent.name);
				g.Press("CSRankBonus.ClickConfirmScore");
				Assert.True(g.RunUntil(() => Live<CSRankBonus>() == null));
				g.Wait(0.5f);
				Assert.True(rank != null);
				// After the refused reward closes the board, the rank list still exists and is
				// back under its menu parent.
				Assert.Same(CSNinja.singleNinja.TrRankParent, rank.parent);
			}
			// a menu level bar that is gone (its scene unloaded) no longer hears the title's changes (as the reward's fame)
			using (GameStart g = AtMainMenu())
			{
				CSMenuTitleLevel bar = new GameObject("MenuTitleLevel").AddComponent<CSMenuTitleLevel>();
				g.Wait(0.5f);
				// Reads CSGlobalData's non-public OnTitleLevelChange delegate by reflection and
				// lists its handlers; a null field gives an empty array.
				Func<Delegate[]> listeners = () => ((Delegate)typeof(CSGlobalData).GetField("OnTitleLevelChange", System.Reflection.BindingFlags.Instance
					| System.Reflection.BindingFlags.NonPublic).GetValue(PublicHolder.Instance.GlobalData))?.GetInvocationList() ?? new Delegate[0];
				Assert.Contains(listeners(), d => d.Target == (object)bar);
				UnityEngine.Object.Destroy(bar.gameObject);
				g.Wait(0.5f);
				// Once the bar's object is destroyed and a frame has run, none of the handlers
				// belongs to it.
				Assert.DoesNotContain(listeners(), d => d.Target == (object)bar);
			}
		}

		[Fact]
		public void LeagueRulesShowEachLeaguesRewardsAndTheMedalsWon()
		{
			// the player ranks in league 2 (Qingtong, GetCompetitorInfo's pool), has won 1 medal in league 1 and 3 in league 2
			using (GameStart g = AtMainMenu(s =>
			{
				s.SetReply(23, new[] { "10001", "Guest", "0", "0", "0", "0", "1", "501", "1", "0", "1", "0", "2", "0", "0", "0" });
				// Rows of league and medals: league 2 with 3 medals and league 1 with 1.
				s.SetReply(79, new[] { "2", "3" }, new[] { "1", "1" });
			}))
			{
				// the rank list's league logo shows the league rules that the scene holds hidden
				g.Tap("Ninja/PSPoolLogo");
				Assert.True(g.RunUntil(() => Shown("PoolRule/TrPoolRoad") != null));
				// The tap sends request 79 exactly once.
				Assert.Single(g.Server.Requests, r => r.FuncId == 79);
				// Each league's labels start with its medal count (+1 and +3 from reply 79);
				// league 7 has none, so that label is empty.
				Assert.Equal(new[] { "+1", "新手", "+0", "+100" }, Texts("PoolRule/TrPoolRoad/Pool0"));
				Assert.Equal(new[] { "+3", "青铜", "+3500", "+120" }, Texts("PoolRule/TrPoolRoad/Pool1"));
				Assert.Equal(new[] { "", "无双", "+20000", "+230" }, Texts("PoolRule/TrPoolRoad/Pool7"));
				Assert.NotNull(Player.Find("PoolRule/TrPoolRoad/Pool1/TrFireFlame"));

				g.Press("CSPoolRule.ClickMyGroup");
				Assert.Null(Shown("PoolRule/TrPoolRoad"));
				Assert.Equal("中间段位：本周1-10名升段，21-30名降段", Text("PoolRule/PoolDescribe"));
				// The first four labels of the player's own group.
				Assert.Equal(new[] { "+120", "+3500", "+110", "+3000" }, Texts("PoolRule/TrMyGroup").Take(4).ToArray());

				g.Press("CSPoolRule.ClickPoolSingle7");
				Assert.True(g.RunUntil(() => Live<CSPoolSingle>() != null));
				// The single view of league 7 shows the same +230 and +20000 as its rules row.
				Assert.Equal(new[] { "+230", "+20000" }, Texts("ObjPoolSingle(Clone)/TrMyGroup").Take(2).ToArray());
				g.Press("CSPoolSingle.ClickCloseSelf");
				g.Press("CSPoolRule.ClickCloseSelf");
				g.Wait(0.5f);
				Assert.Null(Live<CSPoolRule>());
			}
		}
	}
}
