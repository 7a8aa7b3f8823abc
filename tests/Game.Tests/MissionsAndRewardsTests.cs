/*
 * Drives daily missions, activities, the seven-day login reward, activation codes and reward
 * toasts through the menu's own buttons, then checks the labels shown, the global data and the
 * requests the server recorded. Each test builds a GameStart, usually setting server variables or
 * replies in its setup lambda before login, presses handlers by name and waits with RunUntil.
 * Answered ties a press to its reply: it waits for a request of the given FuncId, then for the
 * wait circle to be gone, so labels are read only after the reply was handled. The local Shown
 * reads several labels under one path, so a single assertion checks them in order.
 */
extern alias gs;
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.GameStart;

namespace Game.Tests
{
	// Daily missions, activities, the 7-day login reward, activation codes and the reward dialogs, from the main menu
	// against the server stand-in.
	public class MissionsAndRewardsTests
	{
		/// <summary>
		/// Scene paths of the daily mission panel, its activity list rows (each row is "CCItem n"
		/// under Mover) and the toast text; the prefixes end in "/" so labels can be appended
		/// directly.
		/// </summary>
		const string Mission = "Main Camera/p_DailyMission(Clone)/";
		const string Rows = Mission + "TrItemsShow/Activities/SLActivityList/Mover/";
		const string Toast = "Main Camera/ObjReceivedWord(Clone)/STShowWord";

		// the request sent and its answer handled (the wait circle that went up with it is down again)
		static bool Answered(GameStart g, int funcId)
		{
			// The callback singleton is read once here, so both wait conditions below look at the
			// same circle state.
			CSCallBackEvent circle = CSCallBackEvent.singleCallBack;
			// Both waits are joined by &&, so the circle check starts only after a request with
			// this FuncId was recorded; waiting on the circle alone could pass before the request
			// was even sent.
			bool answered = g.RunUntil(() => g.Server.Requests.Any(r => r.FuncId == funcId))
				&& g.RunUntil(() => !circle.isShowWaitCircle && !circle.isHideWaitCircle && Player.Find("ObjWaitCircle(Clone)") == null);
			// A short extra wait lets the frames after the reply run before the caller reads
			// labels.
			g.Wait(0.1f);
			return answered;
		}

		/// <summary>
		/// Returns the texts of path + each label, in the order given. Because this name hides
		/// GameStart.Shown, calls that want the game object are written GameStart.Shown.
		/// </summary>
		static string[] Shown(string path, params string[] labels)
		{
			return labels.Select(l => Text(path + l)).ToArray();
		}

		[Fact]
		public void DailyMissionShowsItsProgressAndGivesTheFinishedMissionsReward()
		{
			// missionAmount 1000 makes the first mission's progress 1000 points, so it is already
			// complete (100%) and its reward can be taken.
			using (GameStart g = AtMainMenu(s => s.SetVar("missionAmount", "1000")))
			{
				g.Press("CSBtnManager.ClickMission");
				Assert.True(Answered(g, 21));
				g.Press("CSDailyMission.ClickMission");
				// Mission 1 of 5 with the reward state and a target sprite of "1"; the reward
				// press below sends request 54.
				Assert.Equal(new[] { "任务(1/5)", "从现在起，累计获得 1000 分", "100%", "领取奖励", "1" },
					Shown(Mission, "STMissionCompleteNum", "STMissionDescribe", "TrMissionProgress/STProgress", "STMissionState", "STMissions/TargetSprite"));
				g.Press("CSDailyMission.ClickNormalReward");
				Assert.True(Answered(g, 54));
				Assert.NotNull(GameStart.Shown(Mission + "TrNormalTreasure"));
				Assert.Equal(new[] { "+10", "+500" }, Shown(Mission, "STFameInGet", "STRewardInGet"));
				g.Press("CSDailyMission.ClickCloseNormalTreasure");
				// After the reward the panel moves to mission 2 (a 300 m run) with no progress yet
				// and an empty target sprite.
				Assert.Equal(new[] { "任务(2/5)", "从现在起，累计跑300 m", "0%", "" },
					Shown(Mission, "STMissionCompleteNum", "STMissionDescribe", "TrMissionProgress/STProgress", "STMissions/TargetSprite"));
				g.Press("CSDailyMission.ClickCloseDailyMission");
				g.Wait(0.5f);
				Assert.Null(Player.Find(Mission));
				// The menu badge now shows mission 2.
				Assert.Equal("2", Text("BtnManager/STMissionNum/TargetSprite"));
				// the next run's result answers the mission the player is on, with what the run sent for it
				Assert.True(PressAwake(g, "CSBtnManager.ClickPlayBtnEntry") != null && g.RunUntil(() => GD.theGameState == GameState.Gaming, 60f));
				Host.Program.Touch(200, 300);
				Assert.True(g.RunUntil(() => Live<CSContinueNinjaLogic>() != null, 60f), g.Log);
				g.Press("CSContinueNinjaLogic.ClickSkipBtn");
				Assert.True(g.RunUntil(() => GameStart.Shown("Main Camera/TrFinalBoard") != null, 30f), g.Log);
				CSGlobalData.DailyUnit mission = GD.CurrentDailyMission;
				// The tuple compares all three at once: the current mission is index 2 with target
				// 300, and its amount as text equals the cell at index 3 of what Sent returns for
				// FuncId 90, the run's result.
				Assert.Equal((2, 300u, Sent(g, 90).Cells[3]), (mission.MissionIndex, mission.Target, mission.CurrentAmount.ToString()));
			}
		}

		[Fact]
		public void ActivitiesListTheirProgressGiveRewardsAndSyncTheMonthlyCardOnANewDay()
		{
			// a monthly card bought (25 days left, 60 jades a day): only a test's own replies give one
			using (GameStart g = AtMainMenu(s =>
			{
				s.SetVar("giftBox", "1");
				// The default player row of reply 2 for player 10001 is copied and changed, so
				// every other cell keeps its default.
				string[] row = s.PeekReply(2, "10001")[0];
				row[68] = "25";
				row[69] = "60";
				s.SetReply(2, row);
				// Reply 69 carries the same 25 days and 60 jades that the activity row shows.
				s.SetReply(69, new[] { "25", "60" });
			}))
			{
				g.Press("CSBtnManager.ClickMission");
				Assert.True(Answered(g, 21) && g.RunUntil(() => GameStart.Shown(Rows + "CCItem 2") != null));
				// Three activity rows in order; row 2 shows 30% completion.
				Assert.Equal(new[] { "充值福利活动", "登录有礼", "新手活动" }, Enumerable.Range(0, 3).Select(i => Text(Rows + "CCItem " + i + "/STTitle")));
				Assert.Equal("完成度 30%", Text(Rows + "CCItem 2/STProgress"));
				g.Tap(Rows + "CCItem 1/BtnReward");
				Assert.True(Answered(g, 75));
				Assert.Equal("忍币x500", Text("Main Camera/ObjReward(Clone)/TrRewards/Reward1/ObjRewardTreasure(Clone)/STTreasureNum"));
				g.Press("CSRewardDialog.CloseDialog");
				g.Wait(0.5f);
				// Taking row 1's reward removes it, so the former row 2 moves up to index 1.
				Assert.Equal(new[] { "充值福利活动", "新手活动" }, Enumerable.Range(0, 2).Select(i => Text(Rows + "CCItem " + i + "/STTitle")));
				g.Press("CSDailyMission.ClickCloseDailyMission");

				// the next day (the server's time says so): the menu forgets the monthly card and the activity tab asks again
				PublicHolder.Instance.GlobalData.UpdateSystemTimeFromServer(DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss"), false);
				// The flag is set before the new-day check, which then runs as if the server's
				// message had arrived.
				PublicHolder.Instance.GlobalData.isUpdateMessage = true;
				CSNinja.singleNinja.CheckIfNewDayPopUp();
				// Moving the server time one day ahead makes the menu drop its monthly card state.
				Assert.True(g.RunUntil(() => !PublicHolder.Instance.GlobalData.TheMonthlyCard.isGetMonthlyCard));
				Assert.True(g.RunUntil(() => !CSBtnManager.singleBtnManager.isBtnNotWork));
				// Reply 69 now says 24 days, so the 24 in the row's text proves the activity tab
				// asked the server again instead of showing the earlier 25.
				g.Server.SetReply(69, new[] { "24", "60" });
				g.Press("CSBtnManager.ClickMission");
				Assert.True(g.RunUntil(() => GameStart.Shown(Mission) != null));
				g.Press("CSDailyMission.ClickActivity");
				Assert.True(Answered(g, 69) && g.RunUntil(() => GameStart.Shown(Rows + "CCItem 0") != null));
				Assert.Equal("恭喜你获得60勾玉返利！还有 24 天未领取", Text(Rows + "CCItem 0/STContent"));
			}
		}

		[Fact]
		public void SevenDayRewardShowsTodaysRewardAndTakesIt()
		{
			// the last reward was taken long ago: day 1 of 7 (the dialog comes up on the way into the menu)
			using (GameStart g = new GameStart(s => s.SetVar("lastLoginReward", "0")))
			{
				const string Dialog = "Main Camera/Obj7DaysReward(Clone)/";
				// The dialog appears during login, before the main menu, so the test logs in by
				// hand instead of using AtMainMenu.
				Assert.True(g.ToLoginButtons() && g.LoginAsGuest() && g.RunUntil(() => GameStart.Shown(Dialog) != null), g.Log);
				// Day 1 of 7, with the default rewards for days 1, 2 and 7.
				Assert.Equal(new[] { "(1/7)", "x588", "x60", "神秘大奖" }, Shown(Dialog, "STDaysOfReward", "Days/Day1/STDayNum", "Days/Day2/STDayNum", "Days/Day7/STDayNum"));
				// The reward board is hidden until the reward is taken.
				Assert.Null(GameStart.Shown(Dialog + "TrRewardBoard"));
				g.Press("CS7DaysReward.ClickGet7DaysReward");
				Assert.True(Answered(g, 44));
				Assert.Equal(new[] { "已领取", "x588" }, Shown(Dialog, "Days/Day1/STDayNum", "STRewardNum"));
				Assert.NotNull(GameStart.Shown(Dialog + "TrRewardBoard"));
				// The coin label reaching 5588 shows day 1's 588 added to the bank.
				Assert.True(g.RunUntil(() => Text("Ninja/STCoin") == "5588"));
				g.Press("CS7DaysReward.ClickConfirmGetReward");
				g.Wait(0.5f);
				Assert.Null(Player.Find(Dialog));
			}
		}

		[Fact]
		public void ActivationCodeGivesItsRewardAndRefusalsGetTheirMessages()
		{
			using (GameStart g = AtMainMenu())
			{
				g.Press("CSBtnManager.ClickActivityCode");
				g.Press("CSActivityCode.ClickAcceptActiveCodeGiftFromServer");
				Assert.Equal("请您输入激活码", Text(Toast));
				// Two codes the server or the client refuses, each with its own toast text.
				foreach (var (code, shown) in new[] { ("215111111", "激活码无效或已被使用"), ("0123", "激活码无效") })
				{
					// The typed text is put on the keyboard first; ClickActiveCodeInput then takes
					// it into the input.
					TouchScreenKeyboard.typedText = code;
					g.Press("CSActivityCode.ClickActiveCodeInput");
					g.Wait(0.5f);
					g.Press("CSActivityCode.ClickAcceptActiveCodeGiftFromServer");
					Assert.True(g.RunUntil(() => Text(Toast) == shown));
				}
				TouchScreenKeyboard.typedText = "215123456";
				g.Press("CSActivityCode.ClickActiveCodeInput");
				g.Wait(0.5f);
				g.Press("CSActivityCode.ClickAcceptActiveCodeGiftFromServer");
				Assert.True(g.RunUntil(() => GameStart.Shown("Main Camera/ObjReward(Clone)") != null));
				// The last request 41 carries player 10001 and the accepted code in two cells.
				Assert.Equal(new[] { "10001", "15", "123456" }, g.Server.Requests.Last(r => r.FuncId == 41).Cells);
				Assert.Equal("勾玉x20", Text("Main Camera/ObjReward(Clone)/TrRewards/Reward1/ObjRewardTreasure(Clone)/STTreasureNum"));
				// An accepted code closes the activation code dialog.
				Assert.Null(Player.Find("Main Camera/ObjActivityCode(Clone)"));
				// Two requests 41 for four accept presses: the empty press, the accepted code and
				// one of the two refused codes account for them, so two presses never reached the
				// server.
				Assert.Equal(2, g.Server.Requests.Count(r => r.FuncId == 41));
			}
		}

		[Fact]
		public void ToastsFadeAwayAndTheRewardDialogClosesWithTheNewFame()
		{
			// Reply 75 is the activity reward used in the second half; its fame is applied only
			// when the dialog closes.
			using (GameStart g = AtMainMenu(s => s.SetReply(75, new[] { "0", "3", "5", "0", "5" })))
			{
				CSReceiveRewardDialog.Instance.ShowReceivedWord("one");
				CSReceiveRewardDialog.Instance.ShowReceivedWord("two");
				g.Wait(0.5f);
				// Two toasts in a row leave one CSReceivedWord alive, holding the later text.
				Assert.Equal(new[] { "two" }, UnityEngine.Object.FindObjectsOfType(typeof(CSReceivedWord)).Cast<CSReceivedWord>().Select(w => w.STShowWord.Text));
				g.Wait(3f);
				// After 3 more seconds the toast has gone by itself.
				Assert.Null(Player.Find("Main Camera/ObjReceivedWord(Clone)"));

				// an activity's fame reward: the title and fame are set when the dialog closes
				g.Press("CSBtnManager.ClickMission");
				Assert.True(Answered(g, 21) && g.RunUntil(() => GameStart.Shown(Rows + "CCItem 1") != null));
				g.Tap(Rows + "CCItem 1/BtnReward");
				Assert.True(Answered(g, 75));
				// The reward was answered but fame is still 0 while the dialog is open.
				Assert.Equal(0u, PublicHolder.Instance.GlobalData.Title.Fame);
				g.Press("CSRewardDialog.CloseDialog");
				g.Wait(0.5f);
				Assert.Null(Player.Find("Main Camera/ObjReward(Clone)"));
				Assert.Equal(5u, PublicHolder.Instance.GlobalData.Title.Fame);
			}
		}

		[Fact]
		public void DailyMissionCountsTheRunsAmountOfItsKindAndClampsAnUnknownKind()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(g.ToLoginButtons());
				CSGlobalData gd = PublicHolder.Instance.GlobalData;
				CSGlobalData.DailyUnit mission = gd.CurrentDailyMission;
				// a daily mission adds the run's distance to what it had; an emergency one counts this run alone
				foreach (var (status, now, done) in new[] { ("0", 350u, true), ("1", 250u, false) })
				{
					// The per-run counters are cleared so each pass starts from an empty run.
					Array.Clear(gd.SingleDailyAmout, 0, gd.SingleDailyAmout.Length);
					mission.ResetMissionDataFromServer("1", "5", "0", "100", "300", status, "600", "10", "0", "500", "0");
					// The same run adds 250 m and 40 coins; only the distance counts for this
					// mission. With status "0" the mission's own 100 plus 250 gives 350, which
					// meets the target of 300; with status "1" (emergency) only this run's 250
					// counts and the mission is not done.
					mission.AddCurAmount(DMType.Distance, 250);
					mission.AddCurAmount(DMType.Coin, 40);
					mission.UpdateCurrent();
					Assert.Equal(now, mission.CurrentAmount);
					Assert.Equal(done, !mission.IsEmergency && mission.CheckIfCompleteCurrentMission());
				}
				// the server's kind 12 is past the last kind (11): clamped to it, its counter exists
				mission.ResetDailyMissionType("12");
				Assert.Equal(DMType.UseToiletPaper, mission.Type);
				// UpdateCurrent must not throw for the clamped kind; the call itself is the check.
				mission.UpdateCurrent();
			}
		}

		[Fact]
		public void RefusedRewardsGetTheirMessages()
		{
			using (GameStart g = AtMainMenu(s => s.SetVar("missionAmount", "1000")))
			{
				g.Press("CSBtnManager.ClickMission");
				Assert.True(Answered(g, 21));
				g.Press("CSDailyMission.ClickMission");
				// the mission reward: -1 taken before, -2 all done, others a data error; the mission is read again next time
				foreach (var (code, shown) in new[] { ("-1", "任务奖励已过期"), ("-2", "任务奖励已领取"), ("-4", "任务数据错误") })
				{
					g.Server.SetReply(54, new[] { code });
					// The flag is cleared before each press, so the assertion below shows that
					// this refusal set it again.
					PublicHolder.Instance.GlobalData.isNeedLoadDailyMissionFromServer = false;
					g.Press("CSDailyMission.ClickNormalReward");
					// Each refusal code ends in its own toast text.
					Assert.True(g.RunUntil(() => Text(Toast) == shown));
					Assert.True(PublicHolder.Instance.GlobalData.isNeedLoadDailyMissionFromServer);
				}
				// an activity's reward: -1 no such reward, a bare 0 a reward without its items
				g.Press("CSDailyMission.ClickActivity");
				Assert.True(g.RunUntil(() => GameStart.Shown(Rows + "CCItem 1") != null));
				foreach (var (code, shown) in new[] { ("-1", "活动奖励不存在!"), ("0", "活动奖励错误!") })
				{
					// Reply 75 is changed per pass, so each tap of row 1 gets a different refusal.
					g.Server.SetReply(75, 5, 1, new[] { code });
					g.Tap(Rows + "CCItem 1/BtnReward");
					Assert.True(g.RunUntil(() => Text(Toast) == shown));
				}
				// No refusal opened the reward dialog.
				Assert.Null(Player.Find("Main Camera/ObjReward(Clone)"));
			}
		}

		[Fact]
		public void ActivationCodeKeepsTwentyCharactersAndAWrongCodeIsRefused()
		{
			// Reply 41 is -1, so even a well-formed code is refused.
			using (GameStart g = AtMainMenu(s => s.SetReply(41, new[] { "-1" })))
			{
				g.Press("CSBtnManager.ClickActivityCode");
				// A 22-character code; the input keeps the first 20, dropping the last two
				// characters "89".
				TouchScreenKeyboard.typedText = "2151234567890123456789";
				g.Press("CSActivityCode.ClickActiveCodeInput");
				g.Wait(0.5f);
				Assert.Equal("21512345678901234567", Text("Main Camera/ObjActivityCode(Clone)/STActiveCode"));
				TouchScreenKeyboard.typedText = "215123456";
				g.Press("CSActivityCode.ClickActiveCodeInput");
				g.Wait(0.5f);
				g.Press("CSActivityCode.ClickAcceptActiveCodeGiftFromServer");
				Assert.True(g.RunUntil(() => Text(Toast) == "激活码无效"));
			}
		}

		[Fact]
		public void SevenDayRewardGoesOnFromYesterdayWithTheServersRewards()
		{
			// Today's local midnight in Unix seconds; the record's first cell is one day (86400 s)
			// earlier and its fourth cell is today.
			long today = new DateTimeOffset(DateTime.Now.Date).ToUnixTimeSeconds();
			string[] record = { (today - 86400).ToString(), "2", "7", today.ToString(), "2", "1000", "1", "80", "4", "90", "108", "2", "2", "3000", "588", "1", "109", "2" };
			using (GameStart g = new GameStart(s => s.SetReply(43, record)))
			{
				const string Dialog = "Main Camera/Obj7DaysReward(Clone)/";
				Assert.True(g.ToLoginButtons() && g.LoginAsGuest() && g.RunUntil(() => GameStart.Shown(Dialog) != null));
				// Taking the last reward yesterday continues the series at day 3; days 1 and 2 are
				// marked taken, and day 3's x90 and day 7's x2 come from the record instead of the
				// defaults.
				Assert.Equal(new[] { "(3/7)", "已领取", "已领取", "x90", "x2" }, Shown(Dialog, "STDaysOfReward", "Days/Day1/STDayNum", "Days/Day2/STDayNum", "Days/Day3/STDayNum", "Days/Day7/STDayNum"));
				// The selected hint's renderer is on for day 2 and off for day 3.
				Assert.Equal(new[] { true, false }, new[] { "Day2", "Day3" }.Select(d => Player.Find(Dialog + "Days/" + d + "/TrSelectedHint").renderer.enabled));
			}
		}
	}
}
