/*
 * Drives the running game from the main menu into the weapon screens and both lotteries, then
 * checks what the screens show, the global data tables and the requests the server received. Each
 * test builds a GameStart, optionally setting server variables and replies in its lambda, and
 * reaches the main menu. It then moves only through Go, which waits for the previous request to
 * settle before each press. The replies set with SetVar and SetReply decide what the client sees.
 * The assertions read the view hierarchy through Text, Texts, Shown and Live, and the logged
 * requests in g.Server.Requests, matched by FuncId and compared cell by cell.
 */
extern alias gs;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.GameStart;

namespace Game.Tests
{
	// Weapons and lotteries from the main menu: the weapon list, upgrade and evolution (the Ban views), the weapon lottery,
	// the fish lottery and exchange, the beast-materials tip; against the server stand-in's replies and the data tables.
	public class WeaponsAndLotteriesTests
	{
		/// <summary>
		/// Object paths are built by plain string concatenation, so these prefixes keep their
		/// trailing slash while Icons has none and is appended after a scroll path.
		/// </summary>
		const string System = "Main Camera/prefab_WeaponSystem(Clone)/";
		const string Icons = "ScrollParent/prefab_Cube(Clone)";
		const string Lottery = "Main Camera/prefab_lotteryView(Clone)/";
		const string Fish = "Main Camera/ObjLotteryInterface(Clone)/";

		/// <summary>
		/// Read on every access rather than cached, so it reflects the weapon list after each reply
		/// the game has applied; tests find a weapon by instID and check its table entry through
		/// id.
		/// </summary>
		static List<BanWeaponTemp> Weapons
		{
			get { return PublicHolder.Instance.GlobalData.list_BanWeaponTemp; }
		}

		/// <summary>
		/// Presses the handlers in turn, as a user taps: each once the last request is answered (no wait circle) and the
		/// menu's buttons take taps again, with a moment after.
		/// </summary>
		static void Go(GameStart g, params string[] handlers)
		{
			// Handlers run strictly in the given order, so a chain such as a back button followed
			// by a menu button lands on the screen the previous press opened.
			foreach (string handler in handlers)
			{
				// RunUntil reports whether the condition came to hold, so a stuck request or a
				// locked button fails the test here instead of letting the press land on a busy
				// screen.
				Assert.True(g.RunUntil(() => !CSBtnManager.singleBtnManager.isBtnNotWork && Player.Find("ObjWaitCircle(Clone)") == null));
				// Press reports its outcome as text, and any reply not starting with "pressed"
				// fails the test with that text.
				Assert.StartsWith("pressed", g.Press(handler));
				g.Wait(0.5f);
			}
		}

		[Fact]
		public void WeaponListBrowsesSelectsAndOpensInfo()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(g.ToMainMenu());
				Go(g, "CSBtnManager.ClickNewWeapon");
				// the equipped 501 first (its ninja's head), then the two 505 of the weapon list
				Assert.Equal(new[] { "Lv.1", "Lv.15", "Lv.1" }, Texts("banWeaponSystemScroll/scrollList/ScrollParent").Where(t => t.StartsWith("Lv")));
				// Only the first icon carries the role head, which marks the weapon the ninja
				// holds.
				Assert.NotNull(Shown("banWeaponSystemScroll/scrollList/" + Icons + "/sprite_RoleHead"));
				Assert.Equal("忍者村落的普通忍刀。", Text(System + "weaponInfo"));
				// Selecting another icon refreshes the shared info texts under System, so the
				// description and current level now come from the level-15 weapon, and the evolve
				// button appears.
				g.Tap("banWeaponSystemScroll/scrollList/" + Icons + "#2");
				Assert.Equal("洁白如雪的剑，强化至满级就可以进阶。", Text(System + "weaponInfo"));
				Assert.Equal("15", Text(System + "numberCurLevel"));
				Assert.NotNull(Shown(System + "go_BtnEvolute"));
				// the info view of an evolution material: any click closes it
				Go(g, "BanWeaponSystem.BtnEvolute", "BanWeaponEvolute.BtnMaterial1");
				// The material info view opens at the root rather than under Main Camera, and it
				// reports ownership in text_OwnOrNot.
				Assert.Equal("已拥有", Text("prefab_WeaponInfoView(Clone)/text_OwnOrNot"));
				g.Tap("prefab_WeaponInfoView(Clone)");
				Assert.Null(Shown("prefab_WeaponInfoView(Clone)"));
				// Backing out runs in reverse order; after the weapon system's own back button, no
				// BanWeaponSystem remains alive.
				Go(g, "BanWeaponEvolute.BtnBack", "BanWeaponSystem.BtnBack");
				Assert.Null(Live<BanWeaponSystem>());
			}
		}

		[Fact]
		public void UpgradeEatsTheMaterialsForCoinsAndRefusesWithoutThem()
		{
			// The upgrade reply is fixed here, and its second cell, 4900, is the coin total the
			// ninja shows afterwards.
			using (GameStart g = new GameStart(s => s.SetReply(106, new[] { "0", "4900", "1", "501", "2", "0" })))
			{
				Assert.True(g.ToMainMenu());
				Go(g, "CSBtnManager.ClickNewWeapon", "BanWeaponSystem.BtnUpgrade");
				const string Upgrade = "Main Camera/prefab_WeaponUpgrade(Clone)/";
				// The first material shows x2; after one upgrade, a single Hammer_Iron remains
				// (checked below).
				Assert.Equal("x2", Text("banWeaponUpgradeScroll/scrollList/" + Icons + "/text_Info"));
				g.Tap("banWeaponUpgradeScroll/scrollList/" + Icons);
				// Picking a material fills in the coin cost and the level the weapon would reach,
				// here from 1 to 2.
				Assert.Equal("100", Text(Upgrade + "number_NeedCoin"));
				Assert.Equal("2", Text(Upgrade + "numberCurLevelTo"));
				// the hint fades out once a material is picked
				g.Wait(0.6f);
				// Half a second after the pick, the hint sprite's alpha has reached 0.
				Assert.Equal(0f, Player.Find(Upgrade + "banAlert/sprite").GetComponent<PackedSprite>().color.a);
				Go(g, "BanWeaponUpgrade.BtnUpgrade");
				// The level text changes only once the reply is handled, so the test waits on it
				// rather than on a fixed time.
				Assert.True(g.RunUntil(() => Text(Upgrade + "numberCurLevel") == "2"));
				g.Wait(2f);
				// Only the first six cells of the last 106 request are compared, so any further
				// cells are left unchecked.
				Assert.Equal(new[] { "10001", "1", "2", "201", "0", "0" }, g.Server.Requests.Last(r => r.FuncId == 106).Cells.Take(6));
				Assert.Equal("4900", Text("Ninja/STCoin"));
				Assert.Equal(1, PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Hammer_Iron));
				Assert.Equal(2, Weapons.Single(w => w.instID == 1).curLevel);
				// the last hammer, and too few coins for it
				PublicHolder.Instance.GlobalData.Bank.ResetCoin("50", true);
				g.Tap("banWeaponUpgradeScroll/scrollList/" + Icons);
				Go(g, "BanWeaponUpgrade.BtnUpgrade");
				Assert.Equal("忍币不足，是否购买忍币？", Text("Main Camera/prefab_DialogView(Clone)/text_Content"));
				Assert.Single(g.Server.Requests.Where(r => r.FuncId == 106));
			}
		}

		[Fact]
		public void EvolutionTurnsTheMaxLevelWeaponIntoItsTarget()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(g.ToMainMenu());
				Go(g, "CSBtnManager.ClickNewWeapon");
				// Evolution needs the level-15 weapon selected first, since the evolve view opens
				// for the current selection.
				g.Tap("banWeaponSystemScroll/scrollList/" + Icons + "#2");
				Go(g, "BanWeaponSystem.BtnEvolute");
				const string Evolute = "Main Camera/prefab_WeaponEvolute(Clone)/";
				// Filtering out empty texts and level labels leaves one state label per evolution
				// entry: two entries, the first ready and the second not.
				Assert.Equal(new[] { "可进化", "等级不足" }, Texts("banWeaponEvoluteScroll/scrollList/ScrollParent").Where(t => t != "" && !t.StartsWith("Lv")));
				Assert.Equal("20", Text(Evolute + "numberMaxLevelTo"));
				Assert.Equal("5000", Text(Evolute + "number_NeedCoin"));
				Go(g, "BanWeaponEvolute.BtnEvolute");
				// The test waits on both the effect view and the instID 2 weapon turning into id
				// 506, since they can arrive in either order.
				Assert.True(g.RunUntil(() => Shown("Main Camera/prefab_EvoluteFXView(Clone)") != null && Weapons.Single(w => w.instID == 2).id == 506));
				// The request names instIDs 2 and 3. Afterwards no weapon with instID 3 remains,
				// so it was used up by the evolution.
				Assert.Equal(new[] { "10001", "2", "3", "0", "0" }, g.Server.Requests.Last(r => r.FuncId == 107).Cells.Take(5));
				Assert.DoesNotContain(Weapons, w => w.instID == 3);
				Go(g, "BanEvoluteFXView.BtnOK");
				g.Wait(0.5f);
				// Once the effect view is closed, the system view's info text describes the
				// evolved weapon.
				Assert.Equal("进阶后的白雪剑。", Text(System + "weaponInfo"));
			}
		}

		[Fact]
		public void WeaponLotteryDrawsWithKeysCoinsAndJadeAndAddsTheWeapons()
		{
			using (GameStart g = new GameStart(s =>
			{
				// 500 jades cover both a single jade draw and a ten-draw.
				s.SetVar("jades", "500");
				// Every coin draw in this test gets this 112 reply, whose last cell is instID
				// 1004, the weapon awaited below.
				s.SetReply(112, new[] { "0", "3000", "0", "505", "1", "1004" });
			}))
			{
				Assert.True(g.ToMainMenu());
				Go(g, "CSBtnManager.ClickNewWeapon", "BanWeaponSystem.BtnCat");
				Assert.Equal(new[] { "2000", "30", "280" }, Texts(Lottery + "LotteryCosts"));
				// the silver key's free draw, then one for 2000 coins: the next costs 4000
				Go(g, "CSWeaponLotteryInterface.ClickCoinLottery");
				Assert.True(g.RunUntil(() => Weapons.Any(w => w.instID == 1004) && Shown(Lottery + "BtnOncemore") != null));
				// The free key draw leaves the coin cost at 2000; only the paid draw raises it to
				// 4000.
				Assert.Equal("2000", Text(Lottery + "LotteryCosts/CoinCost"));
				Go(g, "CSWeaponLotteryResult.ClickConfirmBtn", "CSWeaponLotteryInterface.ClickCoinLottery");
				Assert.True(g.RunUntil(() => Text(Lottery + "LotteryCosts/CoinCost") == "4000"));
				Assert.True(g.RunUntil(() => Shown(Lottery + "BtnOncemore") != null));
				Go(g, "CSWeaponLotteryResult.ClickConfirmBtn", "CSWeaponLotteryInterface.ClickJadeLottery1");
				Assert.True(g.RunUntil(() => Weapons.Any(w => w.instID == 1005 && w.id == 540) && Shown(Lottery + "BtnOncemore") != null));
				Go(g, "CSWeaponLotteryResult.ClickConfirmBtn", "CSWeaponLotteryInterface.ClickJadeLottery10");
				Assert.True(g.RunUntil(() => Shown(Lottery + "BtnOncemore") != null));
				// The ten-draw adds instIDs 1011 to 1020; sorting makes the check independent of
				// list order.
				Assert.Equal(Enumerable.Range(1011, 10).Select(i => (ulong)i), Weapons.Select(w => w.instID).Where(i => i > 1010).OrderBy(i => i));
				Assert.Equal(10, Player.Find(Lottery + "TrWeaponLotteryResult/LotteryBackGround10").GetComponentsInChildren<CSWeaponLotteryItem>().Length);
				// Keeping only ids 112 to 114 in sent order gives two coin draws, one single jade
				// draw and one ten-draw, matching the presses above.
				Assert.Equal(new[] { 112, 112, 113, 114 }, g.Server.Requests.Select(r => r.FuncId).Where(f => f >= 112 && f <= 114));
				// back to the list, the won weapons in it
				Go(g, "CSWeaponLotteryResult.ClickConfirmBtn", "CSWeaponLotteryInterface.ClickCloseLottery");
				// The count is taken from the reopened weapon system's own list, so the won
				// weapons reached the screen, not just GlobalData.
				Assert.Equal(16, BanWeaponSystem.Instance.list_Weapon.Count);
			}
		}

		[Fact]
		public void FishLotteryDrawsExchangesAndBuysFish()
		{
			using (GameStart g = new GameStart(s => s.SetVar("fish", "5000")))
			{
				Assert.True(g.ToMainMenu());
				Go(g, "CSBtnManager.ClickLotteryOnMenu");
				// The fish count arrives with a reply, so the test waits for it rather than
				// reading it right after the menu opens.
				Assert.True(g.RunUntil(() => Text(Fish + "MyFishCount") == "5000"));
				Assert.Equal(new[] { "魔犬撒旦", "3998", "金钥匙", "100" }, Texts(Fish + "ExchangeRewardList").Where(t => t != "").Take(4));
				Go(g, "CSLottery.ClickLotteryBtn");
				Assert.True(g.RunUntil(() => Shown("Main Camera/ObjLotteryResult(Clone)/TrLotteryItem/Item") != null));
				Assert.Equal("X1", Text("Main Camera/ObjLotteryResult(Clone)/TrLotteryItem/Item/ItemCount"));
				// the share view moves the result aside; closed, the result stands where it stood
				Vector3 place = Player.Find("Main Camera/ObjLotteryResult(Clone)").transform.localPosition;
				Go(g, "CSLotteryResult.ClickShareBtn", "CSShareLogic.ClickCloseShareBtn");
				Assert.Equal(place, Player.Find("Main Camera/ObjLotteryResult(Clone)").transform.localPosition);
				Go(g, "CSLotteryResult.ClickAcceptBtn", "CSLottery.Click10LotteryBtn");
				Assert.True(g.RunUntil(() => Player.Find("Main Camera/ObjLotteryResult(Clone)/Obj10LotterReward(Clone)") != null));
				Assert.Equal(10, Player.Find("Main Camera/ObjLotteryResult(Clone)").GetComponentsInChildren<CS10LotterRewardItem>().Length);
				// The ten-draw also adds a weapon, instID 1010 with id 505, to the global weapon
				// list.
				Assert.Contains(Weapons, w => w.instID == 1010 && w.id == 505);
				// the dragon for fish: unlocked
				Go(g, "CSLotteryResult.ClickAcceptBtn", "CSLottery.ClickExchangeItemBtn1");
				Assert.True(g.RunUntil(() => Shown("Main Camera/ObjExchangeResult(Clone)/TrLotteryItem/Dragon") != null));
				// Exchange item 1 unlocks DragonList[5], not only the dragon shown in the result.
				Assert.False(PublicHolder.Instance.GlobalData.DragonList[5].IsLocked);
				// a fish pack for jade
				Go(g, "CSLotteryResult.ClickAcceptBtn", "CSLottery.ClickFishGiftbtn", "CSLottery.ClickBuyFishGift1");
				Assert.True(g.RunUntil(() => Text("Main Camera/ObjExchangeResult(Clone)/TrLotteryItem/Item/ItemCount") == "X300"));
				// The four fish requests go out in press order: single draw, ten-draw, exchange,
				// fish pack.
				Assert.Equal(new[] { 110, 111, 116, 117 }, g.Server.Requests.Select(r => r.FuncId).Where(f => f == 110 || f == 111 || f == 116 || f == 117));
				Assert.Equal(new[] { "10001", "0", "405" }, g.Server.Requests.Single(r => r.FuncId == 116).Cells.Take(3));
			}
		}

		[Fact]
		public void BeastTipShowsMissingMaterialsAndLeadsToTheLottery()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(g.ToMainMenu());
				Go(g, "CSBtnManager.ClickDragon");
				Assert.True(g.RunUntil(() => Live<CSDragonControl>() != null));
				Go(g, "CSDragonControl.ClickBeastLevelUp");
				// the black dragon at level 1 wants 10 meat and 5 milk: the player has 3 and none
				Assert.Equal(new[] { "3", "/10" }, Texts("TipDlg(Clone)/item1").Take(2));
				// Each item row shows the owned count, then the needed count prefixed by a slash.
				Assert.Equal(new[] { "0", "/5" }, Texts("TipDlg(Clone)/item2").Take(2));
				Assert.NotNull(Shown("TipDlg(Clone)/item1/itemMarkIcon1_1"));
				// Only two rows are shown, one per missing material; item3 stays hidden.
				Assert.Null(Shown("TipDlg(Clone)/item3"));
				// Going to the lottery closes the tip dialog. Closing the lottery afterwards
				// returns to the dragon view, which stayed alive.
				Go(g, "BeastLackMaterialProcess.OnGotoLotteryClick");
				Assert.True(g.RunUntil(() => Live<CSLottery>() != null));
				Assert.Null(Player.Find("TipDlg(Clone)"));
				Go(g, "CSLottery.ClickCloseLotteryInterface");
				Assert.NotNull(Live<CSDragonControl>());
			}
		}

		// ---- the rules and error paths under the jobs ----

		[Fact]
		public void LotteriesRefuseWithTooLittleCurrencyOrAFullBag()
		{
			using (GameStart g = new GameStart(s =>
			{
				s.SetVar("coins", "100");
				s.SetVar("jades", "10");
				s.SetVar("silverKeys", "0");
				s.SetVar("fish", "10");
			}))
			{
				Assert.True(g.ToMainMenu());
				// With 100 coins and no silver key, the coin draw opens the coin purchase view
				// instead of sending a request.
				Go(g, "CSBtnManager.ClickNewWeapon", "BanWeaponSystem.BtnCat", "CSWeaponLotteryInterface.ClickCoinLottery");
				Assert.NotNull(Live<CSBuyCoin>());
				// Jade draws with only 10 jades also send nothing; the final check covers both of
				// them.
				Go(g, "CSWeaponLotteryInterface.ClickJadeLottery1", "CSWeaponLotteryInterface.ClickJadeLottery10");
				Go(g, "CSWeaponLotteryInterface.ClickCloseLottery", "BanWeaponSystem.BtnBack", "CSBtnManager.ClickLotteryOnMenu");
				Go(g, "CSLottery.ClickLotteryBtn");
				// Ten fish are too few for a fish draw, so the buy-fish dialog opens.
				Assert.NotNull(Shown("ObjBuyFishDialog(Clone)"));
				// No request with ids 110 to 114 reached the server, so every refusal happened in
				// the client.
				Assert.DoesNotContain(g.Server.Requests, r => r.FuncId >= 110 && r.FuncId <= 114);
			}
			// 99 weapons: the bag is full for both lotteries
			string[][] bag = Enumerable.Range(1, 99).Select(i => new[] { i.ToString(), "127", "505", "1", "0" }).ToArray();
			// The 105 reply sets the weapon list to these rows, instIDs 1 to 99. Both lotteries
			// then show error message 5 and send no draw request.
			using (GameStart g = new GameStart(s => s.SetReply(105, bag)))
			{
				Assert.True(g.ToMainMenu());
				Go(g, "CSBtnManager.ClickNewWeapon", "BanWeaponSystem.BtnCat", "CSWeaponLotteryInterface.ClickCoinLottery");
				Assert.NotNull(Shown("Main Camera/ObjNinjaWarError(Clone)/errorMessages/5"));
				Go(g, "CsNinjaWarError.ClickAccpetBtn", "CSWeaponLotteryInterface.ClickCloseLottery", "BanWeaponSystem.BtnBack", "CSBtnManager.ClickLotteryOnMenu");
				Go(g, "CSLottery.ClickLotteryBtn");
				Assert.NotNull(Shown("Main Camera/ObjNinjaWarError(Clone)/errorMessages/5"));
				Assert.DoesNotContain(g.Server.Requests, r => r.FuncId >= 110 && r.FuncId <= 114);
			}
		}

		[Fact]
		public void TenJadeDrawShowsItsBonusHammerBeforeTheWeapons()
		{
			// The reply is five leading cells followed by ten triples, each holding weapon id 517,
			// a 1, and an instID from 2001 to 2010.
			string[] reply = new[] { "0", "220", "0", "202", "3" }.Concat(Enumerable.Range(0, 10).SelectMany(i => new[] { "517", "1", (2001 + i).ToString() })).ToArray();
			using (GameStart g = new GameStart(s =>
			{
				s.SetVar("jades", "500");
				s.SetReply(114, reply);
				// a gold key, which the ten-draw spends (the reply's gold keys: 0)
				s.SetReply(104, new[] { "201", "{hammers}" }, new[] { "108", "{silverKeys}" }, new[] { "109", "1" });
			}))
			{
				Assert.True(g.ToMainMenu());
				Go(g, "CSBtnManager.ClickNewWeapon", "BanWeaponSystem.BtnCat", "CSWeaponLotteryInterface.ClickJadeLottery10");
				Assert.True(g.RunUntil(() => Shown(Lottery + "HammerReward") != null));
				// The hammer count is already applied while the bonus view is shown, before any
				// weapon is revealed.
				Assert.Equal(3, PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Hammer_Wind));
				Assert.Equal(0, PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.Key_Gold));
				// The weapons appear only after the hammer view is accepted.
				Go(g, "CSWeaponLotteryInterface.ClickHammerAcceptBtn");
				Assert.True(g.RunUntil(() => Shown(Lottery + "BtnOncemore") != null));
				Assert.Equal(Enumerable.Range(2001, 10).Select(i => (ulong)i), Weapons.Where(w => w.id == 517).Select(w => w.instID).OrderBy(i => i));
			}
		}

		[Fact]
		public void DrawResultEffectsFollowEachDrawnItem()
		{
			// a legendary 540 for jade, then an iron hammer for the silver key: no legendary glow on the hammer
			using (GameStart g = new GameStart(s => s.SetReply(112, new[] { "0", "5000", "0", "201", "2", "0" })))
			{
				Assert.True(g.ToMainMenu());
				Go(g, "CSBtnManager.ClickNewWeapon", "BanWeaponSystem.BtnCat", "CSWeaponLotteryInterface.ClickJadeLottery1");
				// The legendary effect is a child of LotteryBackGround1, so it is looked up there.
				Assert.True(g.RunUntil(() => Player.Find(Lottery + "TrWeaponLotteryResult/LotteryBackGround1/excellentWeaponEffect_L(Clone)") != null));
				Assert.True(g.RunUntil(() => Shown(Lottery + "BtnOncemore") != null));
				Go(g, "CSWeaponLotteryResult.ClickConfirmBtn", "CSWeaponLotteryInterface.ClickCoinLottery");
				// The coin draw's result here is an item with a hammer count of X2 rather than a
				// weapon.
				Assert.True(g.RunUntil(() => Text(Lottery + "TrWeaponLotteryResult/LotteryBackGround1/ObjWeaponLotteryItem(Clone)/HammerCount") == "X2"));
				g.Wait(1f);
				// One second after the hammer result, the legendary effect from the previous draw
				// is gone.
				Assert.Null(Player.Find(Lottery + "TrWeaponLotteryResult/LotteryBackGround1/excellentWeaponEffect_L(Clone)"));
			}
		}

		[Fact]
		public void FailedUpgradeCanBeTriedAgainWithTheWholeInstanceId()
		{
			using (GameStart g = new GameStart(s =>
			{
				// 5000000001 is above int.MaxValue (2147483647), so this instID only survives if
				// carried in a wider type.
				s.SetReply(105, new[] { "5000000001", "127", "501", "1", "0" });
				// A reply of -3 makes the upgrade fail, and the client shows the code in its
				// message.
				s.SetReply(106, new[] { "-3" });
			}))
			{
				Assert.True(g.ToMainMenu());
				Go(g, "CSBtnManager.ClickNewWeapon", "BanWeaponSystem.BtnUpgrade");
				g.Tap("banWeaponUpgradeScroll/scrollList/" + Icons);
				Go(g, "BanWeaponUpgrade.BtnUpgrade");
				Assert.True(g.RunUntil(() => Live<CSReceivedWord>() != null));
				Assert.Contains("强化失败，错误码：-3", Live<CSReceivedWord>().GetComponentsInChildren<SpriteText>().Select(t => t.Text));
				// The retry reuses the same selection, so no tap is needed before pressing again.
				Go(g, "BanWeaponUpgrade.BtnUpgrade");
				Assert.True(g.RunUntil(() => g.Server.Requests.Count(r => r.FuncId == 106) == 2));
				// Both upgrade requests carry the whole instID in cell 1, before the failure and
				// after it.
				Assert.All(g.Server.Requests.Where(r => r.FuncId == 106), r => Assert.Equal("5000000001", r.Cells[1]));
			}
		}

		[Fact]
		public void LotteryReturnsToTheWeaponScreenItWasOpenedFrom()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(g.ToMainMenu());
				// Opening the lottery from the upgrade screen removes the upgrade view.
				Go(g, "CSBtnManager.ClickNewWeapon", "BanWeaponSystem.BtnUpgrade", "BanWeaponUpgrade.BtnCat");
				Assert.Null(Live<BanWeaponUpgrade>());
				Go(g, "CSWeaponLotteryInterface.ClickCloseLottery");
				// Closing the lottery restores the screen it came from, the upgrade view, and not
				// the weapon system.
				Assert.NotNull(Live<BanWeaponUpgrade>());
				Assert.Null(Live<BanWeaponSystem>());
			}
		}

		[Fact]
		public void FailedFishTenDrawLiftsTheCover()
		{
			using (GameStart g = new GameStart(s =>
			{
				s.SetVar("fish", "500");
				// The ten-draw reply carries -2 as its first cell, a failed draw.
				s.SetReply(111, new[] { "-2", "500" });
			}))
			{
				Assert.True(g.ToMainMenu());
				Go(g, "CSBtnManager.ClickLotteryOnMenu", "CSLottery.Click10LotteryBtn");
				Assert.True(g.RunUntil(() => g.Server.Requests.Any(r => r.FuncId == 111)));
				g.Wait(1f);
				// A second after the failed reply, the cover is no longer shown, so the screen
				// takes taps again.
				Assert.Null(Shown(Fish + "TrCover"));
			}
		}

		[Fact]
		public void WeaponMissingFromTheTablesShowsNoSkillTime()
		{
			// The only weapon returned has id 599, which the data tables do not hold; its
			// remaining-time text then reads 0s.
			using (GameStart g = new GameStart(s => s.SetReply(105, new[] { "1", "0", "599", "1", "0" })))
			{
				Assert.True(g.ToMainMenu());
				Go(g, "CSBtnManager.ClickNewWeapon");
				Assert.Equal("0s", Text(System + "textLastTime"));
			}
		}
	}
}
