extern alias gs;
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.GameStart;

namespace Game.Tests
{
	// Titles, level-ups, title exams and missions, Ninja School and its tutorials, as a player reaches them
	// from the main menu of the host's scenes against the server stand-in.
	public class TitlesAndSchoolTests
	{
		/// <summary>
		/// Hierarchy path prefixes for the cloned school, title card and tutorial-hint objects;
		/// tests append child paths to them before passing them to Shown, Text or Tap.
		/// </summary>
		const string School = "ObjSchool(Clone)/";
		const string Card = "ObjNinjaTitle(Clone)/";
		const string Hint = "ObjTutorial(Clone)/";

		/// <summary>
		/// Returns an action rather than calling SetVar at once, so it can be passed straight to
		/// GameStart or called inside a larger setup lambda, as the exam and relay tests do.
		/// </summary>
		static Action<gs::GameServer.Server> Vars(params string[] nameValues)
		{
			return s =>
			{
				foreach (string nv in nameValues)
				{
					// Splits at the first '=', so a value may itself hold '=': "fame=95" sets fame
					// to "95", and "a=b=c" would set a to "b=c". A pair with no '=' gives IndexOf
					// -1, and Substring(0, -1) throws when the action runs.
					s.SetVar(nv.Substring(0, nv.IndexOf('=')), nv.Substring(nv.IndexOf('=') + 1));
				}
			};
		}

		/// <summary>
		/// The tests that call this seed fameAfterReward=60 so that the tutorial bonus carries the
		/// player to level 7; 30f is the limit handed to RunUntil.
		/// </summary>
		static bool LevelSeven(GameStart g)
		{
			return g.RunUntil(() => Text("ObjLevelUp(Clone)/STLevel") == "7", 30f);
		}

		/// <summary>The school from the menu, a row's start button tapped, the run played to its end.</summary>
		static bool RunFromSchool(GameStart g, string row)
		{
			// Opens the school, then runs an && chain that stops at the first false step: the row
			// must be shown with the buttons working, Tap must report a string starting with
			// "tapped", the game state must reach Gaming within 30f and then GameOver within 90f.
			// Callers assert only on the single result.
			PressAwake(g, "CSBtnManager.ClickTutorialOnMenu");
			// the menu's buttons wake a second after a press
			return g.RunUntil(() => Shown(School + row) != null && !CSBtnManager.singleBtnManager.isBtnNotWork) && g.Tap(School + row).StartsWith("tapped")
				&& g.RunUntil(() => GD.theGameState == GameState.Gaming, 30f) && g.RunUntil(() => GD.theGameState == GameState.GameOver, 90f);
		}

		/// <summary>The money-cloud teaching (not yet passed, a run without danger) passed and its bonus taken.</summary>
		static bool PassTutorialFive(GameStart g)
		{
			// Callers seed notPassedTutorials=5, which puts tutorial 5 in row 1 of the list;
			// PressAwake's result only has to be non-null for this to return true.
			return RunFromSchool(g, "SLTutorial/Mover/CCItem 1/btnStartTutorial")
				&& g.RunUntil(() => Shown(Hint + "TrSuccess") != null) && PressAwake(g, "CSTutorialHint.ClickAcceptBonus") != null;
		}

		[Fact]
		public void SchoolListsTheTutorialsAndAPassGivesItsBonus()
		{
			using (GameStart g = new GameStart(Vars("notPassedTutorials=5")))
			{
				Assert.True(g.ToMainMenu());
				PressAwake(g, "CSBtnManager.ClickTutorialOnMenu");
				Assert.True(g.RunUntil(() => Text(School + "SLTutorial/Mover/CCItem 1/STTutorialName") == "金钱云教学"));
				Assert.Equal("基础技能教学", Text(School + "SLTutorial/Mover/CCItem 0/STTutorialName"));
				Assert.Equal(new[] { "金钱云教学", "+5", "+3" }, Texts(School + "SLTutorial/Mover/CCItem 1"));
				Assert.Equal(1, Live<CSNinjaSchool>().STNoFinishTutorial.HintBadgeNum);
				// Tap is issued only once the button manager reports its buttons working, as
				// RunFromSchool also waits.
				Assert.True(g.RunUntil(() => !CSBtnManager.singleBtnManager.isBtnNotWork));
				g.Tap(School + "SLTutorial/Mover/CCItem 1/btnStartTutorial");
				Assert.True(g.RunUntil(() => Shown(Hint + "TrSuccess") != null, 90f));
				PressAwake(g, "CSTutorialHint.ClickAcceptBonus");
				// The rewards the school row lists as "+5" and "+3" show on the hint as "x5" and
				// "x3".
				Assert.Equal(new[] { "x5", "x3" }, new[] { Text(Hint + "STBonusOfFame"), Text(Hint + "STBonusOfJade") });
				Assert.True(g.RunUntil(() => Shown(School + "SLTutorial/Mover/CCItem 1/TrFinishHint") != null));
				// After the bonus, the request with FuncId 14 carries the tutorial number, "5", in
				// its second cell, and the local state of tutorial 5 is Passed.
				Assert.Equal("5", Sent(g, 14).Cells[1]);
				Assert.Equal(TutorialState.Passed, GD.Tutorial.ListOfTutorials[5].State);
			}
		}

		[Fact]
		public void LevelUpClimbsToTheFameLevelAndAsksForTheTitleAtLevelFive()
		{
			using (GameStart g = new GameStart(Vars("notPassedTutorials=5", "fameAfterReward=60", "titleByFame=1")))
			{
				Assert.True(g.ToMainMenu() && PassTutorialFive(g));
				Assert.True(g.RunUntil(() => Live<CSLevelUpLogic>() != null));
				Assert.True(LevelSeven(g));
				// "+6%" at level 7 follows the level - 1 rule noted in the bonus test below: 7 - 1
				// = 6.
				Assert.Equal("+6%", Text("ObjLevelUp(Clone)/STScoreAdd"));
				Assert.Equal("7 阶", Text("MenuTitleLevel/STNinjaLevelProgress"));
				PressAwake(g, "CSLevelUpLogic.ClickLevelUpEnsure");
				// Confirming sends a request with FuncId 59 and closes the board; with
				// titleByFame=1 seeded, GD.TargetTitle ends as 1.
				Assert.True(g.RunUntil(() => Sent(g, 59) != null && Live<CSLevelUpLogic>() == null));
				Assert.Equal(1, GD.TargetTitle);
			}
		}

		[Fact]
		public void NewTitleIsCelebratedThenTakenAndTheCardShowsIt()
		{
			using (GameStart g = new GameStart(Vars("notPassedTutorials=5", "fameAfterReward=60", "titleByFame=1")))
			{
				Assert.True(g.ToMainMenu() && PassTutorialFive(g) && LevelSeven(g));
				PressAwake(g, "CSLevelUpLogic.ClickLevelUpEnsure");
				// the new title's reward board: the next title's (RenSheng, 1) ability
				Assert.True(g.RunUntil(() => Shown("ObjTitleUp(Clone)/TrTitleAbilityContainer/CSNewTitle.ObjTitleReward.1(Clone)") != null));
				// While the new-title board is shown the title is still BuRuLiu; it becomes
				// RenSheng right after Press returns from ClickCloseNewTitle.
				Assert.Equal(TitleName.BuRuLiu, GD.Title.Title);
				g.Press("CSNewTitle.ClickCloseNewTitle");
				Assert.Equal(TitleName.RenSheng, GD.Title.Title);
				Assert.True(g.RunUntil(() => Shown(Card) != null));
				Assert.Equal("下一称号：下忍       需要忍阶：10 阶", Text(Card + "STNextTitleDes"));
			}
		}

		[Fact]
		public void LeagueStartBoardFollowsTheRankRewardOfANewWeek()
		{
			// player 10002 finished last week second (replies.json); the reward opens a new week's league
			using (GameStart g = new GameStart(Vars("id=10002", "newWeekRank=1")))
			{
				// Seeding id 10002 with newWeekRank=1 brings the rank bonus board up after login;
				// confirming the score shows the reward, and accepting it opens the new league's
				// start board.
				Assert.True(g.ToLoginButtons() && g.LoginAsGuest() && g.RunUntil(() => Live<CSRankBonus>() != null));
				g.Press("CSRankBonus.ClickConfirmScore");
				Assert.True(g.RunUntil(() => Shown("ObjRankBonus(Clone)/TrReward") != null));
				g.Press("CSRankBonus.ClickAcceptRankBonus");
				// The wait compares the board against GetPoolTypeDescribe() itself, so it passes
				// once the board shows whatever the current pools give; the next line pins that
				// text.
				Assert.True(g.RunUntil(() => Text("ObjNewRankStart(Clone)/STDescribe") == GD.GetPoolTypeDescribe()));
				Assert.Equal("上周【新手】21-30名的玩家会分配到此组", Text("ObjNewRankStart(Clone)/STDescribe"));
				// dropped from 黄金 to 白银: the board names the league left
				GD.lastPoolType = PoolType.Huangjin3;
				// These pool values are written straight into GD and read only by the direct call
				// below.
				GD.thePoolType = PoolType.Baiyin2;
				Assert.Equal("上周【黄金】21-30名的玩家会分配到此组", GD.GetPoolTypeDescribe());
				g.Press("CSNewRankStartBoard.ClickSure");
				g.Wait(0.5f);
				// After ClickSure and 0.5f of waiting, no CSNewRankStartBoard is live.
				Assert.Null(Live<CSNewRankStartBoard>());
			}
		}

		[Fact]
		public void TitleExamPassedRaisesTheTitleAndFailedGoesBackToTheCard()
		{
			// 忍生 at level 10: the 下忍 exam, the first try free; a runner who stays on the line reaches its end
			using (GameStart g = new GameStart(Vars("title=1", "fame=95")))
			{
				Assert.True(g.ToMainMenu());
				PressAwake(g, "CSBtnManager.ClickOpenMenuTitle");
				Assert.True(g.RunUntil(() => Text(Card + "STExamName") == "下忍考试"));
				Assert.NotNull(Shown(Card + "TrNoMoney"));
				PressAwake(g, "CSNinjaTitle.ClickTitleExam");
				Assert.True(g.RunUntil(() => Live<CSTitleExamResult>() != null, 90f));
				// The exam request, FuncId 60, carries "1" in its second cell; passing then sends
				// FuncId 14 with "6", and the title moves to XiaRen only once the new-title board
				// closes.
				Assert.Equal("1", Sent(g, 60).Cells[1]);
				Assert.Equal("恭喜你成功通过[ 下忍 ]考试", Text(Hint + "ObjTitleExamResult(Clone)/STExamSuccessDes"));
				g.Press("CSTitleExamResult.ClickTitleExamSuccess");
				Assert.True(g.RunUntil(() => Live<CSNewTitle>() != null));
				Assert.Equal("6", Sent(g, 14).Cells[1]);
				g.Press("CSNewTitle.ClickCloseNewTitle");
				Assert.Equal(TitleName.XiaRen, GD.Title.Title);
				Assert.True(g.RunUntil(() => Text(Card + "STNextTitleDes") == "下一称号：中忍       需要忍阶：20 阶"));
				// Level 10 gives 10 - 1 = 9, plus 10 for XiaRen, so the card shows +19%.
				Assert.Equal("+19%", Text(Card + "STScoreAdd"));
			}
			// 下忍 at level 20: the 中忍 exam; a runner who does nothing dies in it, and a second try costs 100 coins
			using (GameStart g = new GameStart(Vars("title=2", "fame=300")))
			{
				Assert.True(g.ToMainMenu());
				PressAwake(g, "CSBtnManager.ClickOpenMenuTitle");
				Assert.True(g.RunUntil(() => Text(Card + "STExamName") == "中忍考试"));
				PressAwake(g, "CSNinjaTitle.ClickTitleExam");
				Assert.True(g.RunUntil(() => Live<CSTitleExamResult>() != null, 60f));
				Assert.Equal("你未能通过[中忍 ]考试", Text(Hint + "ObjTitleExamResult(Clone)/STExamFailDes"));
				g.Press("CSTitleExamResult.ClickTitleExamFail");
				Assert.True(g.RunUntil(() => Shown(Card + "TrMoney") != null));
				Assert.Equal("100", Text(Card + "STExamCost"));
				Assert.Equal(TitleName.XiaRen, GD.Title.Title);
				// A failed exam leaves the title at XiaRen and sends no request with FuncId 14.
				Assert.Null(Sent(g, 14));
			}
		}

		[Fact]
		public void TitleBonusRisesTenAtXiaRenAndTenMoreFromZhongRen()
		{
			// GetLevelAdd: level - 1, +10 from 下忍, +20 from 中忍 (the tier the first commit named HuoJiangShi)
			foreach (string[] title in new[] { new[] { "1", "+19%" }, new[] { "2", "+29%" }, new[] { "3", "+39%" } })
			{
				// At fame 300 (level 20) the bonus is 20 - 1 = 19 for title 1, plus 10 gives 29
				// for title 2, plus 20 gives 39 for title 3; on a failed wait the message shows
				// the title and the text that was shown.
				using (GameStart g = new GameStart(Vars("title=" + title[0], "fame=300")))
				{
					Assert.True(g.ToMainMenu());
					PressAwake(g, "CSBtnManager.ClickOpenMenuTitle");
					Assert.True(g.RunUntil(() => Text(Card + "STScoreAdd") == title[1]), title[0] + ": " + Text(Card + "STScoreAdd"));
				}
			}
		}

		[Fact]
		public void TitleMissionsAreChosenUnlockedAndPassed()
		{
			using (GameStart g = new GameStart(Vars("title=2", "fame=300", "fameAfterReward=330")))
			{
				Assert.True(g.ToMainMenu());
				Assert.True(RunFromSchool(g, "SLTitleMission/Mover/CCItem 0/Btn_startTitleMission"));
				// The FuncId 51 request's second cell must be odd with a half, by integer
				// division, from 10 to 17: 21 passes, since 21 % 2 = 1 and 21 / 2 = 10. It must be
				// followed by exactly three cells, all "0".
				int mission = int.Parse(Sent(g, 51).Cells[1]);
				Assert.Equal(1, mission % 2);
				Assert.InRange(mission / 2, 10, 17);
				Assert.Equal(new[] { "0", "0", "0" }, Sent(g, 51).Cells.Skip(2).ToArray());
				Assert.Equal(TutorialState.Locked, GD.Tutorial.ListOfTitleMission[1].State);
				Assert.True(g.RunUntil(() => Shown(Hint + "TrSuccess") != null));
				Assert.Equal(new[] { "x 10", "x2" }, new[] { Text(Hint + "STBonusOfFame"), Text(Hint + "STBonusOfJade") });
				PressAwake(g, "CSTutorialHint.ClickAcceptBonus");
				Assert.True(g.RunUntil(() => Text(School + "SLTitleMission/Mover/CCItem 0/STTitleMissionName") == "今天 (下忍) 修行已完成"));
				// Accepting the bonus sends FuncId 53 with "1", and fameAfterReward=330 lifts the
				// level to 21.
				Assert.Equal("1", Sent(g, 53).Cells[1]);
				Assert.True(g.RunUntil(() => Text("ObjLevelUp(Clone)/STLevel") == "21", 30f));
			}
		}

		[Fact]
		public void NewWeaponGuideWalksThePlayerToEquipTheNewSword()
		{
			const string Guide = "ObjNewWeaponGuide(Clone)/";
			const string Weapons = "Main Camera/ObjCharacterWeapon(Clone)/";
			using (GameStart g = new GameStart(Vars("weaponGuide=1")))
			{
				// weaponGuide=1 makes the main menu show the new-weapon reward; closing it starts
				// the guide, whose texts come from StrWordsInWeaponGuide.
				Assert.True(g.ToMainMenu() && g.RunUntil(() => Live<CSNewWeaponReward>() != null));
				string[] words = PublicHolder.Instance.WordsInNinja.StrWordsInWeaponGuide;
				g.Press("CSNewWeaponReward.ClickCloseBtn");
				Assert.True(g.RunUntil(() => Text(Guide + "STTopWord") == words[0]));
				Assert.Equal(7ul, GD.uNewWeaponGuideInstID);
				// each screen the guide points at moves it on by its own count
				PressAwake(g, "CSBtnManager.ClickCharacter");
				Assert.True(g.RunUntil(() => Text(Guide + "STMiddleWord") == words[2]));
				PressAwake(g, "CSCharacterControl.ClickChangeWeapon");
				Assert.True(g.RunUntil(() => Text(Guide + "STMiddleWord") == words[3]));
				Assert.True(g.RunUntil(() => !CSBtnManager.singleBtnManager.isBtnNotWork));
				// The guide's tap lands on CCItem 0, so weapon 505 must be the first row of the
				// list.
				Assert.Equal(505, Player.Find(Weapons + "SLWeaponList/Mover/CCItem 0").GetComponent<CSCharacterWeaponCell>().Weapon.id);
				g.Tap(Weapons + "SLWeaponList/Mover/CCItem 0/Btn_Click");
				Assert.True(g.RunUntil(() => Text(Guide + "STTopWord") == words[4]));
				Assert.Null(Shown(Weapons + "TrStars/TrWeaponStars/Star3"));
				Assert.NotNull(Shown(Weapons + "TrStars/TrWeaponStars/Star2"));
				PressAwake(g, "CSCharacterWeapon.ClickEquipWeapon");
				Assert.True(g.RunUntil(() => Text(Guide + "STMiddleWord") == words[6]));
			}
		}

		// ---- the rules and error paths under the jobs ----

		[Fact]
		public void LevelUpDialogClosesWhenTheTitleRefreshFails()
		{
			Action<gs::GameServer.Server> replies = Vars("notPassedTutorials=5", "fameAfterReward=60", "titleByFame=1");
			// The Vars seeding runs first, then the reply to FuncId 59 is replaced with
			// SetReply(59, 0, 2).
			using (GameStart g = new GameStart(s => { replies(s); s.SetReply(59, 0, 2); }))
			{
				Assert.True(g.ToMainMenu() && PassTutorialFive(g) && LevelSeven(g));
				PressAwake(g, "CSLevelUpLogic.ClickLevelUpEnsure");
				// Even with that reply the level-up board closes, the wait circle is off, no
				// new-title board opens and the title stays BuRuLiu.
				Assert.True(g.RunUntil(() => Sent(g, 59) != null && Live<CSLevelUpLogic>() == null));
				Assert.False(CSCallBackEvent.singleCallBack.isShowWaitCircle);
				Assert.Null(Live<CSNewTitle>());
				Assert.Equal(TitleName.BuRuLiu, GD.Title.Title);
			}
		}

		[Fact]
		public void ExamRetryCostsCoinsAndTheServerMayRefuseIt()
		{
			// the 中忍 exam tried before (not passed): 100 coins; too few, the buy-coin dialog and no request
			using (GameStart g = new GameStart(Vars("title=2", "fame=300", "notPassedTutorials=7", "coins=50")))
			{
				Assert.True(g.ToMainMenu());
				PressAwake(g, "CSBtnManager.ClickOpenMenuTitle");
				Assert.True(g.RunUntil(() => Text(Card + "STExamCost") == "100"));
				PressAwake(g, "CSNinjaTitle.ClickTitleExam");
				// Both are checked right after the press, with no wait: with 50 coins against a
				// cost of 100 the buy-coin dialog is live and no FuncId 60 request has gone out.
				Assert.NotNull(Live<CSBuyCoin>());
				Assert.Null(Sent(g, 60));
			}
			// enough coins here, but the server finds too few: its wallet is shown, the card stays
			using (GameStart g = new GameStart(s => { Vars("title=2", "fame=300", "notPassedTutorials=7")(s); s.SetReply(60, new[] { "-2", "100", "80" }); }))
			{
				Assert.True(g.ToMainMenu());
				PressAwake(g, "CSBtnManager.ClickOpenMenuTitle");
				Assert.True(g.RunUntil(() => Text(Card + "STExamCost") == "100"));
				PressAwake(g, "CSNinjaTitle.ClickTitleExam");
				Assert.True(g.RunUntil(() => GD.Bank.Coins == 80));
				Assert.NotNull(Live<CSNinjaTitle>());
				Assert.Equal(GameMode.Normal, GD.theGameMode);
				Assert.False(GD.isTitleExam);
			}
		}

		[Fact]
		public void ExamDeathOffersTheRelayToAnyTitleWithASecondNinja()
		{
			// FinalTitle.HalfMaster: the first own-ninja continue asks no title ("拥有2名角色后，就可以接力闯关哦！")
			using (GameStart g = new GameStart(s =>
			{
				Vars("title=2", "fame=300")(s);
				string[][] player = s.PeekReply(2, "10001");
				// Reply 2 for player 10001 is read with PeekReply, the eleventh cell of its first
				// row is set to "1", and the rows are written back before the client logs in.
				player[0][10] = "1";
				s.SetReply(2, player);
			}))
			{
				Assert.True(g.ToMainMenu());
				PressAwake(g, "CSBtnManager.ClickOpenMenuTitle");
				Assert.True(g.RunUntil(() => Text(Card + "STExamName") == "中忍考试"));
				PressAwake(g, "CSNinjaTitle.ClickTitleExam");
				// The wait accepts either board so that a run ending on the result board fails on
				// the next assert rather than by timeout.
				Assert.True(g.RunUntil(() => Live<CSContinueNinjaLogic>() != null || Live<CSTitleExamResult>() != null, 60f));
				Assert.NotNull(Live<CSContinueNinjaLogic>());
			}
		}

		[Fact]
		public void WeaponStarsShowFiveAtMostAndAPlusForTheRest()
		{
			// Reply 105 seeds four weapons: 501 with 0 in its second cell, and 521, 522 and 529
			// with 127.
			using (GameStart g = new GameStart(s => s.SetReply(105, new[] { "1", "0", "501", "1", "0" }, new[] { "2", "127", "521", "1", "0" },
				new[] { "3", "127", "522", "1", "0" }, new[] { "4", "127", "529", "1", "0" })))
			{
				Assert.True(g.ToMainMenu());
				PressAwake(g, "CSBtnManager.ClickCharacter");
				PressAwake(g, "CSCharacterControl.ClickChangeWeapon");
				Assert.True(g.RunUntil(() => Shown("Main Camera/ObjCharacterWeapon(Clone)/SLWeaponList/Mover/CCItem 3") != null));
				foreach (Transform row in Player.Find("Main Camera/ObjCharacterWeapon(Clone)/SLWeaponList/Mover").transform)
				{
					CSWeaponStars stars = row.GetComponentInChildren<CSWeaponStars>();
					// A star counts as shown when its localScale is anything but exactly
					// Vector3.zero; the count is joined with the STLevel text, so "4+1" is four
					// stars and a "+1" label.
					int shown = stars.TrWeaponStars.Count(t => t.localScale != Vector3.zero);
					string shows = shown + stars.STLevel.Text;
					// Only ids 521, 522 and 529 are checked; the row for 501 matches no case and
					// passes unchecked.
					switch (row.GetComponent<CSCharacterWeaponCell>().Weapon.id)
					{
						case 521: Assert.Equal("4", shows); break;  // star 4
						case 522: Assert.Equal("4+1", shows); break;  // star 5
						case 529: Assert.Equal("5+1", shows); break;  // star 8
					}
				}
			}
		}
	}
}
