extern alias gs;
using System.Linq;
using Xunit;
using static Game.Tests.GameStart;

namespace Game.Tests
{
	// The ninja and dragon screens, opened from the main menu's buttons as a player does, against the server stand-in.
	public class CharacterDragonTests
	{
		/// <summary>
		/// Screen roots under the main camera; the tests append child paths to these, so renaming a
		/// prefab breaks every lookup below.
		/// </summary>
		const string Character = "Main Camera/ObjCharacter(Clone)";
		const string Dragon = "Main Camera/ObjDragon(Clone)";

		[Fact]
		public void NinjaScreenUpgradesUnlocksAndSelects()
		{
			// 50000 coins cover both buys in this test: the upgrade leaves 49950 (a cost of 50,
			// asserted at 604), and 30000 remains affordable for the third ninja.
			using (GameStart g = new GameStart(s => s.SetVar("coins", "50000")))
			{
				Assert.True(g.ToMainMenu());
				g.Press("CSBtnManager.ClickCharacter");
				g.Wait(2f);
				// The level label reads 1 before the upgrade and 2 after it.
				Assert.Equal("1", Text(Character + "/STCharLvOut"));
				g.Press("CSCharacterControl.ClickUpgradeNinja");
				g.Wait(2f);
				Assert.Equal("2", Text(Character + "/STCharLvOut"));
				Assert.Equal(49950UL, GD.Bank.Coins);
				g.Press("CSCharacterControl.ClickNinjaDetail");
				Assert.Equal("忍者村落年轻的新忍，特征是红围巾。", Text(Character + "/ObjCharacterDetail(Clone)/STNinjaDescribe"));
				// the third ninja (TieJia) costs 30000 coins: bought, it is the ninja in use; closing tells the server
				g.Press("CSCharacterControl.ClickCharacter3");
				g.Wait(2f);
				Assert.Equal("1", Text(Character + "/STCharLvOut"));
				Assert.Equal("30000", Text(Character + "/STCharCost"));
				g.Press("CSCharacterControl.ClickChooseNinja");
				// Request 89 is sent as the third ninja is chosen; its cells[1] is 2, the third
				// ninja counted from 0.
				Assert.True(g.RunUntil(() => Sent(g, 89) != null && GD.ninjaInUse.NinjaName == NinjaName.TieJia), g.Log);
				Assert.Equal("2", Sent(g, 89).Cells[1]);
				g.Press("CSCharacterControl.ClickCloseCharacter");
				// Closing sends request 17 and removes the screen; the test waits for both before
				// reading requests 68 and 17.
				Assert.True(g.RunUntil(() => Sent(g, 17) != null && Shown(Character) == null), g.Log);
				Assert.Equal("1", Sent(g, 68).Cells[1]);
				// Request 17 carries the same index 2 that request 89 sent.
				Assert.Equal("2", Sent(g, 17).Cells[1]);
				// the server's answer keeps the level reached
				g.Press("CSBtnManager.ClickCharacter");
				g.Press("CSCharacterControl.ClickCharacter1");
				g.Wait(2f);
				Assert.Equal("2", Text(Character + "/STCharLvOut"));
			}
		}

		[Fact]
		public void TooFewCoinsOrJadeShowTheBuyDialog()
		{
			// No coins are preset here, and per the asserts below the 30000-coin ninja cannot be
			// afforded.
			using (GameStart g = new GameStart())
			{
				Assert.True(g.ToMainMenu());
				g.Press("CSBtnManager.ClickCharacter");
				g.Press("CSCharacterControl.ClickCharacter3");
				g.Wait(2f);
				g.Press("CSCharacterControl.ClickChooseNinja");
				Assert.Equal("忍币不够", Text("ObjBuyCoin(Clone)/STBuyDes"));
				// No purchase request goes out and the ninja in use stays the first one.
				Assert.Null(Sent(g, 89));
				Assert.Equal(NinjaName.XiaoHei, GD.ninjaInUse.NinjaName);
			}
		}

		[Fact]
		public void SkinTabShowsTheMissingMaterials()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(g.ToMainMenu());
				g.Press("CSBtnManager.ClickCharacter");
				g.Press("CSCharacterControl.ClickUpDressView");
				g.Wait(1f);
				// Held amounts and needed amounts, in order: 0 of 5 and 0 of 10.
				Assert.Equal(new[] { "0", "/5", "0", "/10" }, Texts(Character + "/Items/UpDress/TrTreasures"));
				g.Press("CSCharacterControl.ClickNinjaSkin");
				// The lack dialog's first four labels are sorted by length, then text, so the
				// check does not depend on the dialog's layout order.
				Assert.Equal(new[] { "0", "0", "/5", "/10" }, Texts(Character + "/ObjLackMaterial(Clone)/Treasures").Take(4).OrderBy(t => t.Length).ThenBy(t => t).ToArray());
				// Without the materials no unlock request 92 is sent.
				Assert.Null(Sent(g, 92));
			}
		}

		[Fact]
		public void SkinUnlocksWithTheMaterialsAndIsPutOn()
		{
			using (GameStart g = new GameStart(s =>
			{
				// 10 and 5 stones match the 10 and 5 that the skin tab asks for (see 652).
				s.SetVar("soulStones", "10");
				s.SetVar("fireStones", "5");
				// PeekReply takes the reply rows that function 2 gives for key 10001; the first
				// row's column 9 is changed to 60 and stored back with SetReply.
				string[] row = s.PeekReply(2, "10001")[0];
				row[9] = "60";
				s.SetReply(2, row);
			}))
			{
				Assert.True(g.ToMainMenu());
				g.Press("CSBtnManager.ClickCharacter");
				g.Press("CSCharacterControl.ClickUpDressView");
				g.Wait(1f);
				g.Press("CSCharacterControl.ClickNinjaSkin");
				// The first press on the skin unlocks it; request 92 names skin 1 in cells[2].
				Assert.True(g.RunUntil(() => GD.NinjaList[0].IsSkinUnlock(1)), g.Log);
				Assert.Equal("1", Sent(g, 92).Cells[2]);
				// The ZhiHunShi count still reads 10 after the unlock.
				Assert.Equal(10, GD.Treasure.TreasureAmount(TreasureName.ZhiHunShi));
				// A second press on the now unlocked skin puts it on; SkinIndex becomes 1 and the
				// materials panel is gone.
				g.Press("CSCharacterControl.ClickNinjaSkin");
				Assert.True(g.RunUntil(() => GD.NinjaList[0].SkinIndex == 1), g.Log);
				Assert.Null(Shown(Character + "/Items/UpDress/TrTreasures"));
			}
		}

		[Fact]
		public void DragonScreenFeedsUnlocksAndSelects()
		{
			// 1000 jades cover the green dragon's unlock at 705.
			using (GameStart g = new GameStart(s => s.SetVar("jades", "1000")))
			{
				Assert.True(g.ToMainMenu());
				g.Press("CSBtnManager.ClickDragon");
				Assert.True(g.RunUntil(() => Shown(Dragon) != null), g.Log);
				// The black dragon starts at level 1 of 10, with a 10% fly bonus and 3 feeds left.
				Assert.Equal("1/10", Text(Dragon + "/TrDragonLv/STDragonLv"));
				Assert.Equal("10%", Text(Dragon + "/txFlyBonusValue"));
				Assert.Equal("3", Text(Dragon + "/STFeedNumLeft"));
				g.Press("CSDragonControl.ClickFeedDragon");
				Assert.True(g.RunUntil(() => Shown(Dragon + "/TrAllFeedStates/Waiting") != null), g.Log);
				// Feeding sends request 77 naming dragon 0: the dragon sent as 0 sits at
				// DragonList[1].
				Assert.Equal("0", Sent(g, 77).Cells[1]);
				// not enough meat and milk for the next level: the lack dialog
				g.Press("CSDragonControl.ClickBeastLevelUp");
				// item1 of the lack dialog shows the 10 needed.
				Assert.Equal("/10", Text(Dragon + "/TipDlg(Clone)/item1/fixedNum1"));
				// the green dragon costs jade: unlocked, chosen, and told to the server on the way back
				g.Press("CSDragonControl.ClickDragon2");
				g.Wait(2f);
				g.Press("CSDragonControl.ClickChooseDragon");
				// The first choose press buys the dragon (request 20, then DragonList[2]
				// unlocked); the second press at 707 makes it the dragon in use.
				Assert.True(g.RunUntil(() => Sent(g, 20) != null && !GD.DragonList[2].IsLocked), g.Log);
				g.Press("CSDragonControl.ClickChooseDragon");
				g.Wait(1f);
				Assert.Equal(DragonName.GreenDragon, GD.ninjaInUse.DragonName);
				g.Press("CSDragonControl.ClickDragonBackToShop");
				Assert.True(g.RunUntil(() => Sent(g, 19) != null), g.Log);
				// The index sent is one less than the DragonList index: the green dragon is
				// DragonList[2] and is sent as 1.
				Assert.Equal("1", Sent(g, 19).Cells[1]); // the green dragon's place in the list (0 = black)
			}
		}

		[Fact]
		public void DragonFeedRewardIsCollected()
		{
			// the black dragon was fed and its time is up: the next feed press collects a hammer and 200 coins
			using (GameStart g = new GameStart(s => s.SetVar("dragonFed", "1")))
			{
				Assert.True(g.ToMainMenu());
				g.Press("CSBtnManager.ClickDragon");
				Assert.True(g.RunUntil(() => Shown(Dragon) != null), g.Log);
				// dragonFed set to 1 leaves the dragon at DragonList[1] with a feed pending.
				Assert.True(GD.DragonList[1].HasFeed);
				g.Press("CSDragonControl.ClickFeedDragon");
				// Collecting sends request 78 for dragon 0 (DragonList[1]) and clears HasFeed.
				Assert.True(g.RunUntil(() => Sent(g, 78) != null && !GD.DragonList[1].HasFeed), g.Log);
				Assert.Equal("0", Sent(g, 78).Cells[1]);
				// The reward labels come in this order: coins first, then the hammer.
				Assert.True(g.RunUntil(() => Texts("Main Camera/ObjReward(Clone)/TrRewards").SequenceEqual(new[] { "忍币x200", "铁锤x1" })), g.Log);
				// After collecting, the feeds left are back at 3, as on a fresh screen (695).
				Assert.Equal("3", Text(Dragon + "/STFeedNumLeft"));
			}
		}

		[Fact]
		public void DragonLevelsUpWithEnoughMeatAndMilk()
		{
			// Meat and milk 50 each are enough for the black dragon's next level; phenixLevel 1 is
			// set as well.
			using (GameStart g = new GameStart(s => { s.SetVar("meat", "50"); s.SetVar("milk", "50"); s.SetVar("phenixLevel", "1"); }))
			{
				Assert.True(g.ToMainMenu());
				g.Press("CSBtnManager.ClickDragon");
				Assert.True(g.RunUntil(() => Shown(Dragon) != null), g.Log);
				// the Phenix shown in the carousel wants its own feathers, not the black dragon's meat and milk
				g.Press("CSDragonControl.ClickDragon4");
				g.Wait(2f);
				g.Press("CSDragonControl.ClickBeastLevelUp");
				// item3 of the dialog asks for 5 feathers, and no level-up request 96 is sent.
				Assert.Equal("/5", Text(Dragon + "/TipDlg(Clone)/item3/fixedNum3"));
				Assert.Null(Sent(g, 96));
				// Closes the lack dialog before switching back to dragon 1.
				g.Press("BeastLackMaterialProcess.OnClickShutdown");
				g.Press("CSDragonControl.ClickDragon1");
				g.Wait(2f);
				g.Press("CSDragonControl.ClickBeastLevelUp");
				Assert.True(g.RunUntil(() => GD.DragonList[1].Level == 2), g.Log);
				// Request 96 names dragon 0, the one at DragonList[1], which is now level 2.
				Assert.Equal("0", Sent(g, 96).Cells[1]);
				Assert.Equal("2/10", Text(Dragon + "/TrDragonLv/STDragonLv"));
				// The meat count read after the level-up is 50.
				Assert.Equal(50, GD.Treasure.TreasureAmount(TreasureName.Meat));
				Assert.Null(Shown(Dragon + "/TipDlg(Clone)"));
			}
		}

		[Fact]
		public void PhenixWithTooFewPiecesShowsTheNotEnoughDialog()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(g.ToMainMenu());
				g.Press("CSBtnManager.ClickDragon");
				Assert.True(g.RunUntil(() => Shown(Dragon) != null), g.Log);
				g.Press("CSDragonControl.ClickDragon4");
				g.Wait(2f);
				// The Phenix (DragonList[4]) has 0 of 100 pieces, so choosing it opens the
				// not-enough dialog instead of sending request 20.
				Assert.Equal("0/100", Text(Dragon + "/STDragonCurPiece"));
				g.Press("CSDragonControl.ClickChooseDragon");
				g.Wait(1f);
				const string dialog = "Main Camera/ObjDialog(Clone)";
				Assert.Equal("0/100", Text(dialog + "/ST_WepPieceState"));
				// The weapon-level part of the shared dialog stays hidden for a dragon.
				Assert.Null(Shown(dialog + "/TrWepLvDes"));
				Assert.Null(Sent(g, 20));
				g.Press("CSDialog.ClickCloseNotEnoughLv");
				g.Wait(0.5f);
				Assert.Null(Shown(dialog));
				// Closing the dialog leaves the Phenix locked.
				Assert.True(GD.DragonList[4].IsLocked);
			}
		}

		[Fact]
		public void WeaponChoiceListsTheWeaponsAndShowsTheNinjasOwn()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(g.ToMainMenu());
				g.Press("CSBtnManager.ClickCharacter");
				g.Press("CSCharacterControl.ClickChangeWeapon");
				g.Wait(1f);
				const string weapon = "Main Camera/ObjCharacterWeapon(Clone)";
				// At least the first list item is built; the labels show the current weapon's 2%
				// score bonus and level 1.
				Assert.NotNull(Shown(weapon + "/SLWeaponList/Mover/CCItem 0"));
				Assert.Equal("分数加成:2%", Text(weapon + "/STScoreAdd"));
				Assert.Equal("1", Text(weapon + "/STWeaponLv"));
			}
		}

		[Fact]
		public void WeaponChoiceEquipsAnotherWeapon()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(g.ToMainMenu());
				g.Press("CSBtnManager.ClickCharacter");
				g.Press("CSCharacterControl.ClickChangeWeapon");
				g.Wait(1f);
				const string weapon = "Main Camera/ObjCharacterWeapon(Clone)";
				// the 505 at level 15 (instance 2) in place of the 501 (instance 1): both keep their id and level
				g.Tap(weapon + "/SLWeaponList/Mover/CCItem 0/Btn_Click");
				Assert.NotNull(Shown(weapon + "/TrBtnEquip"));
				g.Press("CSCharacterWeapon.ClickEquipWeapon");
				Assert.True(g.RunUntil(() => Shown(weapon + "/TrBtnEquip") == null), g.Log);
				// The cells after the first in request 108 are 0, 1 and 2; afterwards the first
				// ninja holds weapon instance 2.
				Assert.Equal(new[] { "0", "1", "2" }, Sent(g, 108).Cells.Skip(1).ToArray());
				Assert.Equal(2UL, GD.NinjaList[0].WeaponInstID);
				Assert.Equal("15", Text(weapon + "/STWeaponLv"));
				Assert.Equal((505, 15), (GD.GetBanWeaponTempByInstID(2).id, GD.GetBanWeaponTempByInstID(2).curLevel));
				// The weapon taken off keeps id 501 and level 1, and its owner reads 127.
				Assert.Equal((501, 1, 127), (GD.GetBanWeaponTempByInstID(1).id, GD.GetBanWeaponTempByInstID(1).curLevel, GD.GetBanWeaponTempByInstID(1).owner));
			}
		}

		[Fact]
		public void FlyBonusAddsEveryOtherUnlockedDragon()
		{
			// the black dragon locked, the green and the cute dragon at level 1: the green one's bonus adds a third of the cute one's
			using (GameStart g = new GameStart(s =>
			{
				// These column changes to the player's row from reply 2 produce the dragon state
				// that the comment above describes.
				string[] row = s.PeekReply(2, "10001")[0];
				row[8] = "1";
				row[39] = "0";
				row[40] = "1";
				row[41] = "1";
				s.SetReply(2, row);
			}))
			{
				Assert.True(g.ToMainMenu());
				Assert.True(GD.DragonList[1].IsLocked);
				// own is the green dragon's bonus alone; cute is the cute dragon's bonus alone.
				int own = GD.DragonList[2].DragonScoreAdd(false);
				int cute = GD.DragonList[3].DragonScoreAdd(false);
				Assert.True(cute > 0);
				// The combined bonus must fall between own + (int)(0.35 × cute) − 1 and own +
				// (int)(0.35 × cute), which allows for one step of rounding; for example, with
				// cute = 10, (int)3.5 = 3, so own+2 and own+3 both pass.
				Assert.InRange(GD.DragonList[2].DragonScoreAdd(true), own + (int)(0.35 * cute) - 1, own + (int)(0.35 * cute));
			}
		}
	}
}
