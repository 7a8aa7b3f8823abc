extern alias gs;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.GameStart;

namespace Game.Tests
{
	// The run: from the menu's play button through the spawner's level, the dragon, pause, death and continue
	// to the submitted result and its board, as a player does it from the host's scenes against the server stand-in.
	public class RunTests
	{
		static CSNinja Ninja { get { return CSNinja.singleNinja; } }

		/// <summary>The main menu, the play button, then the ninja's drop onto the line.</summary>
		static bool StartRun(GameStart g)
		{
			return g.ToMainMenu() && g.Press("CSBtnManager.ClickPlayBtnEntry") != null
				&& g.RunUntil(() => GD.theGameState == GameState.Gaming, 60f);
		}

		/// <summary>A finger on the left half flips the ninja under the line, where the hanging blades are.</summary>
		static bool DieUnderTheLine(GameStart g)
		{
			Host.Program.Touch(200, 300);
			return g.RunUntil(() => Live<CSContinueNinjaLogic>() != null || GD.theGameState == GameState.GameOver, 60f);
		}

		/// <summary>After a continue: once the ninja stands on the line, a flip to where the blades are (hanging under the
		/// line in the first scene, standing on it in the next), until it dies again.</summary>
		static bool DieAgain(GameStart g)
		{
			return g.RunUntil(() =>
			{
				float side = CSNinja.intSceneChoice == 1 ? Ninja.flUpYvalue : Ninja.flDownYvalue;
				if (!Ninja.isDisableNinjaAction && !CSNinja.isChangingBG && Ninja.transform.position.y == side)
				{
					Host.Program.Touch(200, 300);
				}
				return Live<CSContinueNinjaLogic>() != null || GD.theGameState == GameState.GameOver;
			}, 60f);
		}

		/// <summary>The first scene's stretch, the dragon's ride, the landing in the next scene.</summary>
		static bool LandInTheNextScene(GameStart g)
		{
			return g.RunUntil(() => CSNinja.intSceneChoice == 2 && !CSNinja.isChangingBG, 90f);
		}

		[Fact]
		public void PlayButtonSpendsEnergyAndStartsTheRun()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(StartRun(g));
				Assert.NotNull(Sent(g, 102));
				Assert.Equal(4, GD.Energy.Energy);
				Assert.Equal(Ninja.flUpYvalue, Ninja.transform.position.y);
			}
		}

		[Fact]
		public void PlayButtonWithoutEnergyOrRefusedShowsTheirDialogs()
		{
			using (GameStart g = new GameStart(s => s.SetVar("energy", "0")))
			{
				Assert.True(g.ToMainMenu());
				g.Press("CSBtnManager.ClickPlayBtnEntry");
				Assert.NotNull(Live<CSEnergyControl>());
				Assert.Null(Sent(g, 102));
			}
			using (GameStart g = new GameStart(s => s.SetVar("startRefusal", "-2")))
			{
				Assert.True(g.ToMainMenu());
				g.Press("CSBtnManager.ClickPlayBtnEntry");
				Assert.True(g.RunUntil(() => Live<CSForceQuit>() != null && Live<CSForceQuit>().STForceHint.Text != ""));
				Assert.EndsWith("( Error:-2)", Live<CSForceQuit>().STForceHint.Text);
				Assert.Equal(GameState.GameMenu, GD.theGameState);
			}
		}

		[Fact]
		public void RunnerCollectsCoinsScoresAndJumps()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(StartRun(g));
				g.Wait(3f);
				Assert.True(Ninja.CoinCount > 0);
				Assert.True(Ninja.flDistance > 20);
				Assert.True(int.Parse(Text("Main Camera/TrGameUI/STScore")) > 0);
				Host.Program.Touch(700, 300);
				g.Wait(0.1f);
				Assert.True(Ninja.transform.position.y > Ninja.flUpYvalue + 10);
			}
		}

		[Fact]
		public void SkillBallAndTheWeaponSkillFilledByCoins()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(StartRun(g));
				// the magnet ball lies on the line in the first stretch; coins fill the skill gauge
				Assert.True(g.RunUntil(() => GD.isAutoGetCoin, 60f));
				Assert.True(g.RunUntil(() => GD.isSkillReady, 60f));
				g.Press("CSBtnManager.ClickWeaponAttack");
				Assert.True(g.RunUntil(() => Live<CSBlade_WuMingDao>() != null));
				Assert.False(GD.isSkillReady);
				// the skill's slow motion ends
				Assert.True(g.RunUntil(() => Time.timeScale == 1f));
			}
		}

		/// <summary>Ice (505), thunder (517), wind (540) and the sky wheel (588): the weapon's own skill when the gauge is full.</summary>
		[Theory]
		[InlineData("505", typeof(CSIceSword))]
		[InlineData("517", typeof(CSI_thuShield))]
		[InlineData("540", typeof(CSWindBlade))]
		[InlineData("588", typeof(CSTianLun))]
		public void EquippedWeaponsSkillActs(string weaponId, System.Type effect)
		{
			// the server's weapon list hands the ninja in use (owner 0) the weapon
			using (GameStart g = new GameStart(s => s.SetReply(105, new[] { new[] { "1", "0", weaponId, "1", "0" } })))
			{
				Assert.True(StartRun(g));
				Assert.True(g.RunUntil(() => GD.isSkillReady && !CSNinja.isChangingBG, 60f));
				g.Press("CSBtnManager.ClickWeaponAttack");
				Assert.True(g.RunUntil(() => UnityEngine.Object.FindObjectsOfType(effect).Length > 0, 5f));
				Assert.False(GD.isSkillReady);
			}
		}

		[Fact]
		public void CoinBonusOnlyForAPieceWhoseCoinsAreAllEaten()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(g.ToMainMenu());
				int bonuses = 0;
				GD.CoinBonus.RegisterBonusOccurEvent(b => bonuses++);
				Assert.True(g.Press("CSBtnManager.ClickPlayBtnEntry") != null && g.RunUntil(() => GD.theGameState == GameState.Gaming, 60f));
				// the first piece's coins lie on the line: all eaten, one bonus; the arc after it is mostly out of reach
				Assert.True(g.RunUntil(() => bonuses == 1, 30f));
				Assert.StartsWith("+", Ninja.STCoinBonusValue.Text);
				int coins = Ninja.CoinCount;
				g.Wait(2f);
				Assert.True(Ninja.CoinCount > coins);
				Assert.Equal(1, bonuses);
				// the hanging blades' piece has its four coins on the line again
				Assert.True(g.RunUntil(() => bonuses == 2, 30f));
			}
		}

		[Fact]
		public void HornCallsTheDragonThroughTheSkyToTheNextScene()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(StartRun(g));
				// the first scene's stretch, then the horn: its countdown, the dragon, the sky's coins, the landing
				Assert.True(g.RunUntil(() => Live<CSChangeBGCD>() != null, 60f));
				Assert.True(g.RunUntil(() => GD.isDragonGetCoin, 60f));
				int coins = Ninja.CoinCount;
				Assert.True(g.RunUntil(() => CSNinja.intSceneChoice == 2 && !CSNinja.isChangingBG, 90f));
				Assert.True(Ninja.CoinCount > coins);
				Assert.False(GD.isDragonGetCoin);
				Assert.Equal(GameState.Gaming, GD.theGameState);
				// the next scene's stretch is laid: its blades stand on the line
				Assert.True(g.RunUntil(() => GD.AllEnemys.Any(e => e.GetComponent<CSEnemy_Blade>() != null && e.GetComponent<CSEnemy_Blade>().Direction == 1), 30f));
			}
		}

		/// <summary>The Phenix's fire burns on the dragon's ride and goes out at the landing; the fire ball's fire then shoots the bat and the ball ahead.</summary>
		[Fact]
		public void FireBurnsOnThePhenixRideAndFromTheFireBall()
		{
			using (GameStart g = new GameStart(s => { s.SetVar("dragon", "3"); s.SetVar("phenixLevel", "1"); }))
			{
				Assert.True(StartRun(g) && g.RunUntil(() => GD.isDragonGetCoin, 60f));
				Assert.NotNull(Live<CSSkillFireBuff>());
				Assert.True(LandInTheNextScene(g));
				Assert.Null(Live<CSSkillFireBuff>());
				uint kills = GD.SingleDailyAmout[(int)DMType.Enemy];
				Assert.True(g.RunUntil(() => Live<CSSkillFireBuff>() != null, 30f));
				Assert.True(g.RunUntil(() => GD.SingleDailyAmout[(int)DMType.Enemy] == kills + 2 && Ninja.theProShield == null, 30f));
				Assert.DoesNotContain(GD.AllSmallEnemys, e => e != null && e.activeInHierarchy && e.transform.position.x < Ninja.transform.position.x + 300);
			}
		}

		/// <summary>With the thunder ball's shield on, the blade met on the line turns to energy: its score, a coin trail, the blade gone.</summary>
		[Fact]
		public void EnemyMetUnderTheShieldTurnsToEnergy()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(StartRun(g) && LandInTheNextScene(g));
				Assert.True(g.RunUntil(() => Ninja.theProShield != null, 30f));
				CSEnemy_Blade blade = GD.AllEnemys.Select(e => e.GetComponent<CSEnemy_Blade>())
					.Where(b => b != null && b.transform.position.x > Ninja.transform.position.x).OrderBy(b => b.transform.position.x).First();
				float score = 0;
				UnityEngine.Object[] before = null;
				Assert.True(g.RunUntil(() =>
				{
					if (!blade.myCollider.enabled)
					{
						return true;
					}
					score = Ninja.Score_Total;
					before = UnityEngine.Object.FindObjectsOfType(typeof(CSEnemyToScore));
					return false;
				}, 10f));
				CSEnemyToScore energy = (CSEnemyToScore)UnityEngine.Object.FindObjectsOfType(typeof(CSEnemyToScore)).Except(before).Single();
				Assert.Contains(energy.iScoreAdd, new[] { 100, 200 });
				// the frame's own running points and the ninja's score bonuses come on top
				Assert.InRange(Ninja.Score_Total - score, energy.iScoreAdd, 2 * energy.iScoreAdd + 50);
				Assert.DoesNotContain(blade.gameObject, GD.AllEnemys);
				Assert.Contains(UnityEngine.Object.FindObjectsOfType(typeof(CSCoin_Trail)).Cast<CSCoin_Trail>(), t => t.gameObject.activeInHierarchy);
				Assert.False(Ninja.isDying);
			}
		}

		[Fact]
		public void PauseShowsTheDistanceAndResumesAfterTheCountdown()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(StartRun(g));
				g.Wait(1f);
				g.Press("CSBtnManager.ClickPauseBtn");
				Assert.Equal(0f, Time.timeScale);
				float distance = Ninja.flDistance;
				Assert.Equal((int)distance + "m", Texts("EnemyInit").Single());
				g.Wait(2f);
				Assert.Equal(distance, Ninja.flDistance);
				g.Press("CSBtnManager.ClickResumeBtn");
				Assert.Equal("3", Text("BtnManager/STCountDownNumber"));
				g.Wait(1f);
				Assert.Equal("2", Text("BtnManager/STCountDownNumber"));
				Assert.True(g.RunUntil(() => Time.timeScale == 1f));
				Assert.Empty(Texts("EnemyInit"));
				g.Wait(1f);
				Assert.True(Ninja.flDistance > distance);
				g.Press("CSBtnManager.ClickPauseBtn");
				g.Press("CSBtnManager.ClickResumeSceneToMenu");
				Assert.Equal(GameState.GameMenu, GD.theGameState);
				Assert.Equal(1f, Time.timeScale);
			}
		}

		[Fact]
		public void DeathOffersContinuesAndAStrangerCosts100Coins()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(StartRun(g) && DieUnderTheLine(g));
				Assert.Equal(0f, Time.timeScale);
				CSContinueNinjaLogic board = Live<CSContinueNinjaLogic>();
				Assert.Equal(new[] { "Hanzo", "Kunoi..." }, board.STContinueFnName.Where(t => t.gameObject.activeInHierarchy).Select(t => t.Text).Take(2));
				g.Press("CSContinueNinjaLogic.ClickCtuCharacter1");
				Assert.Equal(4900UL, GD.Bank.Coins);
				Assert.Equal(1f, Time.timeScale);
				Assert.False(Ninja.isContinueForCoin);
				g.Wait(2f);
				Assert.False(Ninja.isDying);
				Assert.Equal(GameState.Gaming, GD.theGameState);
				Assert.Equal(Ninja.flUpYvalue, Ninja.transform.position.y);
			}
		}

		[Fact]
		public void OwnNinjasContinueForJadeAndATitleOpensTheSecond()
		{
			// two more ninjas of the player's own and the title 上忍 (FinalTitle.Asura)
			using (GameStart g = new GameStart(s => { s.SetVar("ninjaLevel1", "5"); s.SetVar("ninjaLevel2", "3"); s.SetVar("title", "5"); }))
			{
				Assert.True(StartRun(g) && DieUnderTheLine(g));
				g.Press("CSContinueNinjaLogic.ClickCtuCharacter0");
				Assert.True(DieAgain(g));
				CSContinueNinjaLogic board = Live<CSContinueNinjaLogic>();
				Assert.Equal(new[] { "5", "3" }, board.STContinueLv.Where(t => t.gameObject.activeInHierarchy).Select(t => t.Text));
				Assert.Equal("3", board.STContinuePrice[0].Text);
				g.Press("CSContinueNinjaLogic.ClickCtuCharacter0");
				Assert.Equal(97UL, GD.Bank.Jades);
				Assert.Equal(NinjaName.AJMD, GD.ninjaInUse.NinjaName);
				Assert.True(DieAgain(g));
				board = Live<CSContinueNinjaLogic>();
				Assert.Equal("10", board.STContinuePrice[0].Text);
				g.Press("CSContinueNinjaLogic.ClickCtuCharacter0");
				Assert.Equal(87UL, GD.Bank.Jades);
				Assert.Equal(NinjaName.TieJia, GD.ninjaInUse.NinjaName);
				Assert.Equal(GameState.Gaming, GD.theGameState);
			}
			// too few jades: the buy dialog stops the countdown; closed, the countdown starts again
			using (GameStart g = new GameStart(s => { s.SetVar("ninjaLevel1", "5"); s.SetVar("jades", "2"); }))
			{
				Assert.True(StartRun(g) && DieUnderTheLine(g));
				g.Press("CSContinueNinjaLogic.ClickCtuCharacter0");
				Assert.True(DieAgain(g));
				g.Press("CSContinueNinjaLogic.ClickCtuCharacter0");
				Assert.Equal("勾玉不够", Live<CSBuyCoin>().STBuyDes.Text);
				string left = Live<CSContinueNinjaLogic>().STTime.Text;
				g.Wait(2f);
				Assert.Equal(left, Live<CSContinueNinjaLogic>().STTime.Text);
				g.Press("CSBuyCoin.ClickCloseBuyCoin");
				Assert.Equal("9", Live<CSContinueNinjaLogic>().STTime.Text);
				Assert.Equal(2UL, GD.Bank.Jades);
			}
		}

		[Fact]
		public void MoneyContinueWaitsForTheChannelsPayment()
		{
			using (GameStart g = new GameStart(s => s.SetVar("ninjaLevel1", "5")))
			{
				Assert.True(StartRun(g) && DieUnderTheLine(g));
				g.Press("CSContinueNinjaLogic.ClickCtuCharacter0");
				Assert.True(DieAgain(g));
				g.Press("CSContinueNinjaLogic.ClickCtuCharacter0");
				// the third death: no own ninja left; any title may pay money
				Assert.True(DieAgain(g));
				CSContinueNinjaLogic board = Live<CSContinueNinjaLogic>();
				Assert.Equal("￥2.0", board.STMoneyCost.Text);
				g.Press("CSContinueNinjaLogic.ClickMoneyContinue");
				Assert.True(g.RunUntil(() => Text("Main Camera/ObjReceivedWord(Clone)/STShowWord") == "支付未完成."));
				Assert.Equal("9", board.STTime.Text);
				Assert.Equal(0f, Time.timeScale);
				Sdk.ChannelSdk.SetPaid("sms_resurrection");
				g.Press("CSContinueNinjaLogic.ClickMoneyContinue");
				Assert.True(g.RunUntil(() => Live<CSContinueNinjaLogic>() == null));
				Assert.Equal(1f, Time.timeScale);
				Assert.Equal(GameState.Gaming, GD.theGameState);
				// the paid continue brings back the ninja that the run started with
				Assert.Equal(NinjaName.XiaoHei, GD.ninjaInUse.NinjaName);
			}
		}

		// a 下忍 (title 2, fame 300) with a ninja of his own to continue
		static readonly System.Action<gs::GameServer.Server> Exam = s => { s.SetVar("title", "2"); s.SetVar("fame", "300"); s.SetVar("ninjaLevel1", "5"); };

		/// <summary>The 中忍 exam from the title card; no input: the runner dies in it, to its continue board.</summary>
		static bool DieInTheExam(GameStart g)
		{
			return g.ToMainMenu() && PressAwake(g, "CSBtnManager.ClickOpenMenuTitle") != null && PressAwake(g, "CSNinjaTitle.ClickTitleExam") != null
				&& g.RunUntil(() => Live<CSContinueNinjaLogic>() != null, 60f);
		}

		[Fact]
		public void TitleExamsContinueIsPaidOnTheServer()
		{
			// the server finds too few coins: its word and the buy dialog, the board stays
			using (GameStart g = new GameStart(s => { Exam(s); s.SetReply(65, new[] { "-2", "100", "0" }); }))
			{
				Assert.True(DieInTheExam(g));
				Assert.Equal("3", Live<CSContinueNinjaLogic>().STContinuePrice[0].Text);
				g.Press("CSContinueNinjaLogic.ClickCtuCharacter0");
				Assert.True(g.RunUntil(() => Text("Main Camera/ObjReceivedWord(Clone)/STShowWord") == "忍币不足"));
				Assert.Equal("忍币不够", Live<CSBuyCoin>().STBuyDes.Text);
				Assert.Equal(0UL, GD.Bank.Coins);
				Assert.NotNull(Live<CSContinueNinjaLogic>());
			}
			using (GameStart g = new GameStart(Exam))
			{
				Assert.True(DieInTheExam(g));
				g.Press("CSContinueNinjaLogic.ClickCtuCharacter0");
				Assert.True(g.RunUntil(() => Live<CSContinueNinjaLogic>() == null));
				// the exam's continue (type 1), the second life; no jade taken here
				Assert.Equal(new[] { "10001", "1", "2", "0" }, Sent(g, 65).Cells);
				Assert.Equal(100UL, GD.Bank.Jades);
				Assert.Equal(1f, Time.timeScale);
			}
		}

		[Fact]
		public void LostConnectionHoldsTheExamsContinueUntilReconnected()
		{
			using (GameStart g = new GameStart(Exam))
			{
				Assert.True(DieInTheExam(g));
				int gate = g.Server.GatePort, router = g.Server.RouterPort;
				g.Server.Stop();
				g.Press("CSContinueNinjaLogic.ClickCtuCharacter0");
				// the payment's request finds no server: the net board, the countdown held
				Assert.True(g.RunUntil(() => Shown("TrNetConnectedBoard") != null));
				string left = Live<CSContinueNinjaLogic>().STTime.Text;
				g.RunUntil(() => false, 2f);
				Assert.Equal(left, Live<CSContinueNinjaLogic>().STTime.Text);
				// reconnected, the unpaid continue lets the countdown end the exam
				g.Server.Start(gate, router);
				g.Press("CSCallBackEvent.ClickReconnectNet");
				Assert.True(g.RunUntil(() => GD.theGameState == GameState.GameOver && Live<CSContinueNinjaLogic>() == null, 30f));
				Assert.Equal(GameMode.Tutorial, GD.theGameMode);
			}
		}

		[Fact]
		public void ContinueCountdownRunsOnRealTimeThenTheRunEnds()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(StartRun(g) && DieUnderTheLine(g));
				CSContinueNinjaLogic board = Live<CSContinueNinjaLogic>();
				Assert.Equal("9", board.STTime.Text);
				float gameTime = Time.time;
				g.Wait(3.5f);
				// game time stands still (timeScale 0); the countdown goes on real time
				Assert.Equal(gameTime, Time.time);
				Assert.Equal("6", board.STTime.Text);
				Assert.True(g.RunUntil(() => GD.theGameState == GameState.GameOver && Sent(g, 90) != null, 30f));
				Assert.Null(Live<CSContinueNinjaLogic>());
			}
		}

		[Fact]
		public void GameOverSubmitsTheRunAndTheBoardShowsItsScore()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(StartRun(g) && DieUnderTheLine(g));
				g.Press("CSContinueNinjaLogic.ClickCtuCharacter0");
				g.Wait(3f);
				Assert.True(DieUnderTheLine(g));
				// no title for a second continue: the run ends and is submitted
				Assert.True(g.RunUntil(() => Sent(g, 90) != null, 30f));
				string[] cells = Sent(g, 90).Cells;
				Assert.Equal(((int)Ninja.Score_Total).ToString(), cells[4]);
				Assert.Equal(((int)Ninja.flDistance).ToString(), cells[6]);
				Assert.Equal("20002", cells[63]);
				// the daily mission's counters of the run
				Assert.Equal(cells[6], GD.SingleDailyAmout[(int)DMType.Distance].ToString());
				Assert.Equal(1u, GD.SingleDailyAmout[(int)DMType.UseContinueCount]);
				Assert.Equal(1u, GD.SingleDailyAmout[(int)DMType.DeathTime]);
				Assert.True(g.RunUntil(() => Text("Main Camera/TrFinalBoard/TrFinalBoardLeft/STFinalScore") == cells[4], 30f));
				Assert.Equal(cells[6], Text("Main Camera/TrFinalBoard/TrFinalBoardLeft/STFinalDistance"));
				Assert.Equal("Hanzo", Texts("Main Camera/TrFinalBoard/TrFinalBoardLeft/ObjContinueInfo(Clone)").Single());
				g.Press("CSNinja.ClickScoreDetail");
				Assert.Equal(cells[4], Live<CSScoreDetail>().STTotal.Text);
				g.Press("CSScoreDetail.ClickCloseScoreDetail");
				// the run passed the rank list's players: the passed-friend board, then the board's buttons
				Assert.True(g.RunUntil(() => Live<CSPassFriendLogic>() != null, 30f));
				g.Press("CSPassFriendLogic.ClosePassedFriend");
				Assert.True(g.RunUntil(() => Live<CSPassFriendLogic>() == null && Shown("Main Camera/TrFinalBoard/TrfinalBoardBtn") != null, 30f));
				g.Wait(2f);
				g.Press("CSBtnManager.ClickEndSceneToMenu");
				Assert.True(g.RunUntil(() => Shown("Main Camera/TrFinalBoard") == null && GD.theGameState == GameState.GameMenu));
			}
		}

		[Fact]
		public void OpenItemBoughtBeforeTheRunSavesTheNinjaOnce()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(g.ToMainMenu());
				g.Press("CSNinja.ClickOpenItem1");
				Assert.True(g.RunUntil(() => GD.Treasure.TreasureAmount(TreasureName.Scroll) == 1));
				Assert.Equal("1", Sent(g, 58).Cells[1]);
				Assert.True(g.RunUntil(() => Text("Main Camera/ObjReceivedWord(Clone)/STShowWord") == "花费 200 忍币购买替身卷轴成功"));
				Assert.Equal(1, Ninja.CCOpenItems[1].HintBadgeNum);
				Assert.True(g.Press("CSBtnManager.ClickPlayBtnEntry") != null && g.RunUntil(() => GD.theGameState == GameState.Gaming, 60f));
				Assert.Equal(0, GD.Treasure.TreasureAmount(TreasureName.Scroll));
				Assert.Equal(Vector3.one, Ninja.PSToiletPaper.transform.localScale);
				// the scroll takes the first blade's blow
				Host.Program.Touch(200, 300);
				Assert.True(g.RunUntil(() => Ninja.PSToiletPaper.transform.localScale == Vector3.zero, 60f));
				Assert.False(Ninja.isDying);
				Assert.Null(Live<CSContinueNinjaLogic>());
			}
			using (GameStart g = new GameStart(s => s.SetVar("coins", "100")))
			{
				Assert.True(g.ToMainMenu());
				g.Press("CSNinja.ClickOpenItem0");
				Assert.Equal(PublicHolder.Instance.WordsInNinja.StrWordsInBuyCoin[1], Live<CSBuyCoin>().STBuyDes.Text);
				Assert.Null(Sent(g, 58));
			}
		}

		/// <summary>The wind bought before the run rushes the ninja with its shadow behind it until the rush ends.</summary>
		[Fact]
		public void BoughtRushRunsWithTheNinjasShadow()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(g.ToMainMenu());
				PressAwake(g, "CSNinja.ClickOpenItem4");
				Assert.True(g.RunUntil(() => GD.Treasure.TreasureAmount(TreasureName.Wind) == 1), g.Log);
				Assert.True(g.Press("CSBtnManager.ClickPlayBtnEntry") != null && g.RunUntil(() => GD.theGameState == GameState.Gaming && !CSNinja.isChangingBG, 60f));
				g.Press("CSBtnManager.ClickOpenBtn0");
				Assert.True(g.RunUntil(() => Shown("Ninja/theShadow/Shadow") != null, 10f));
				Assert.True(g.RunUntil(() => Shown("Ninja/theShadow/Shadow") == null, 30f));
			}
		}

		[Fact]
		public void SpeedModeOpensAt500000AndHalvesTheShownScore()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(g.ToMainMenu());
				g.Press("CSBtnManager.ClickWindNextBtn");
				Assert.NotNull(Live<CSUnlockSpeedMode>());
				Assert.False(GD.isSpeedMode);
			}
			using (GameStart g = new GameStart(s => s.SetVar("bestScore", "500000")))
			{
				Assert.True(g.ToMainMenu());
				g.Press("CSBtnManager.ClickWindNextBtn");
				Assert.NotNull(Live<CSUnlockSpeedMode>());
				UnityEngine.Object.Destroy(Live<CSUnlockSpeedMode>().gameObject);
				g.Wait(1f);
				g.Press("CSBtnManager.ClickWindNextBtn");
				Assert.True(GD.isSpeedMode);
				g.Wait(1f);
				Assert.True(g.Press("CSBtnManager.ClickPlayBtnEntry") != null && g.RunUntil(() => GD.theGameState == GameState.Gaming, 60f));
				g.Wait(2f);
				int shown = int.Parse(Text("Main Camera/TrGameUI/STScore"));
				Assert.InRange(shown, (int)(Ninja.Score_Total * 0.4f), (int)(Ninja.Score_Total * 0.5f));
				Assert.True(DieUnderTheLine(g));
				g.Press("CSContinueNinjaLogic.ClickSkipBtn");
				Assert.True(g.RunUntil(() => Sent(g, 90) != null && Shown("Main Camera/TrFinalBoard") != null, 30f));
				Assert.Equal("1", Sent(g, 90).Cells[80]);
			}
		}

		[Fact]
		public void FriendRunsAlongsideUntilOvertaken()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(StartRun(g));
				CSNinjaCustomer friend = Ninja.TrFriendNinja.GetComponent<CSNinjaCustomer>();
				Assert.True(g.RunUntil(() => friend.isShowOnScreen, 60f));
				// the week's best of the last in the list that the run's score passed
				CSGlobalData.CharacterProperty passed = GD.ListAllCharacter.Last(c => c.id != GD.myId);
				Assert.True(Ninja.Score_Total > passed.thisWeekHighScore);
				Assert.Equal(passed.nickname, friend.STName.Text);
				Assert.True(g.RunUntil(() => GD.SingleDailyAmout[(int)DMType.Friend] == 1, 30f));
				Assert.False(friend.isShowOnScreen);
				Assert.False(Ninja.isDying);
			}
		}

		[Fact]
		public void NewPlayersFirstRunIsTheTutorialWhoseHintsWaitForTheTap()
		{
			using (GameStart g = new GameStart(s => s.SetVar("passedTutorials", "")))
			{
				Assert.True(g.ToLoginButtons() && g.LoginAsGuest());
				Assert.True(g.RunUntil(() => Application.loadedLevelName == "Game" && GD.theGameState == GameState.Gaming, 60f));
				Assert.Equal(GameMode.Tutorial, GD.theGameMode);
				Assert.NotNull(Ninja.csTutorialHint);
				Assert.Null(Sent(g, 102));
				// the jump hint: the game stands still on its prompt until the right half is tapped (the left does nothing)
				CSTutorialHint hint = Ninja.csTutorialHint;
				Assert.True(g.RunUntil(() => Time.timeScale == 0f, 30f));
				Assert.True(hint.TrtutorialWords[1].gameObject.activeSelf && hint.theBlack.gameObject.activeSelf);
				float distance = Ninja.flDistance;
				g.Wait(1.5f);
				Host.Program.Touch(200, 300);
				g.Wait(0.1f);
				Assert.Equal(0f, Time.timeScale);
				Assert.Equal(distance, Ninja.flDistance);
				Host.Program.Touch(700, 300);
				g.Wait(0.2f);
				Assert.Equal(1f, Time.timeScale);
				Assert.False(hint.theBlack.gameObject.activeSelf);
				Assert.True(Ninja.transform.position.y > Ninja.flUpYvalue);
				// the flip hint: a tap on the left half flips the ninja under the line; the next hint turns it back
				Assert.True(g.RunUntil(() => Time.timeScale == 0f, 30f));
				Assert.True(hint.TrtutorialWords[2].gameObject.activeSelf);
				g.Wait(1.5f);
				Host.Program.Touch(200, 300);
				Assert.True(g.RunUntil(() => Ninja.transform.position.y == Ninja.flDownYvalue, 5f));
				// the tutorial's last hint ends it: passed, the first pass's board
				Assert.True(g.RunUntil(() => Live<CSFirstPassTutorial>() != null, 60f));
				Assert.Equal(Ninja.flUpYvalue, Ninja.transform.position.y);
				int passes = g.Server.Requests.Count(r => r.FuncId == 14);
				g.Press("CSFirstPassTutorial.ClickFinishFirstTutorial");
				Assert.True(g.RunUntil(() => g.Server.Requests.Count(r => r.FuncId == 14) == passes + 1 && GD.theGameState == GameState.GameMenu));
				Assert.Equal(TutorialState.Passed, Ninja.SelectedTP.State);
			}
		}

		[Fact]
		public void RefusedResultEndsInTheForceQuitDialog()
		{
			using (GameStart g = new GameStart(s => s.SetReply(90, new[] { "-2" })))
			{
				Assert.True(StartRun(g) && DieUnderTheLine(g));
				g.Press("CSContinueNinjaLogic.ClickSkipBtn");
				Assert.True(g.RunUntil(() => Live<CSForceQuit>() != null && Live<CSForceQuit>().STForceHint.Text != "", 30f));
				Assert.Equal(Live<CSForceQuit>().StrForceHint[1] + "( Error:-2)", Live<CSForceQuit>().STForceHint.Text);
				Assert.Equal(GameState.GameMenu, GD.theGameState);
				Assert.Null(Shown("Main Camera/TrFinalBoard"));
			}
		}
	}
}
