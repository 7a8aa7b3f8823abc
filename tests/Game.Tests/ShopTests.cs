/*
 * Runs the shop and its purchases from the main menu: money purchases call the channel SDK, which
 * refuses until a test marks the product paid with SetPaid, while jade and coin purchases are
 * answered by the server's replies. Player2 edits cells of the player row that reply 2 returns,
 * before login, to switch on states such as the new weapon guide or a bought card.
 * ToMainMenuAsYixin signs in with a channel account, which money purchases need.
 * AtMenuWithPayServer points the game at a local pay server through a temporary server list file.
 * Results are read from panels, toasts, global data and which FuncIds the server recorded.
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
	// The shop and the purchases, from the main menu as a user reaches them: money goes through PublishChannelHandler.DoPay
	// to the SDK stand-in (unpaid unless the test sets it paid), jade and coins through the server stand-in.
	public class ShopTests
	{
		/// <summary>
		/// Path prefix of the buy dialog's children and the toast text path.
		/// </summary>
		const string Buy = "ObjBuyDialog(Clone)/";
		const string Toast = "Main Camera/ObjReceivedWord(Clone)/STShowWord";

		// the player of InitSystem (FuncId 2) with some cells changed
		static void Player2(gs::GameServer.Server s, params (int col, string cell)[] cells)
		{
			// Only the first row is edited; it is put back as the whole reply for FuncId 2, with
			// its own length, so cells not named keep their defaults.
			string[][] rows = s.PeekReply(2, "10001");
			foreach (var (col, cell) in cells)
			{
				rows[0][col] = cell;
			}
			s.SetReply(2, 5, rows[0].Length, rows);
		}

		/// <summary>
		/// Checks only that a request with this FuncId was sent within 5 seconds, not that its
		/// reply was handled.
		/// </summary>
		static bool Asked(GameStart g, int funcId)
		{
			return g.RunUntil(() => g.Server.Requests.Any(r => r.FuncId == funcId), 5f);
		}

		// a Yixin account (a guest must bind one before paying money), new to the server: the device's guest stays
		static bool ToMainMenuAsYixin(GameStart g)
		{
			// Every step is joined by &&, so the first failing step stops the chain and the result
			// is false.
			if (!g.ToLoginButtons())
			{
				return false;
			}
			// The SDK is marked signed in before the button is pressed, so the login finds account
			// "yx-8".
			Sdk.ChannelSdk.SetSignedIn("yx-8");
			g.Press("CSLoading.ClickYixinLogin");
			// Cancelling the transfer dialog keeps the device's guest apart from the new account;
			// a new account must then agree to the policy before reaching the game scene.
			return g.RunUntil(() => Shown("Main Camera/TrDialog/TransferGuestToYixin") != null) && g.Press("CSLoading.ClickTransferCancel") != null
				&& g.RunUntil(() => Live<CSCustomerPolicy>() != null) && g.Press("CSCustomerPolicy.ClickAgreePolicy") != null && g.ToGameScene();
		}

		[Fact]
		public void JadeBoughtWithMoneyIsPaidOnlyWhenTheSdkSaysSo()
		{
			using (GameStart g = new GameStart())
			{
				Assert.True(ToMainMenuAsYixin(g));
				g.Press("CSBtnManager.ClickShowJade");
				// The first jade item lists x60 for 6.
				Assert.Equal(new[] { "x60", "6" }, Texts(Buy + "TrNormalPayContainer/BuyView0"));
				g.Press("CSBuyDialog.ClickBuyView0");
				// The confirmation panel shows 120 jades and the price twice.
				Assert.Equal(new[] { "120", "￥6", "￥6" }, Texts(Buy + "TrConfirmToBuy"));
				g.Press("CSBuyDialog.ClickConfirmBuyJade");
				// The SDK is still unpaid: a toast, and no received panel.
				Assert.True(g.RunUntil(() => Text(Toast) == "支付未完成."));
				Assert.Null(Shown(Buy + "TrBuyReceived"));
				g.Wait(5f);
				// Marks the product id "gouyu60" paid, so the next DoPay for it succeeds.
				Sdk.ChannelSdk.SetPaid("gouyu60");
				g.Press("CSBuyDialog.ClickBuyView0");
				g.Press("CSBuyDialog.ClickConfirmBuyJade");
				Assert.True(g.RunUntil(() => Shown(Buy + "TrBuyReceived") != null));
				Assert.Equal("120", Text(Buy + "TrBuyReceived/STReceivedNum"));
				// Only a paid purchase reaches the server with request 16.
				Assert.True(Asked(g, 16));
			}
		}

		[Fact]
		public void JadeBecomesCoinsTwiceTheFirstTimeAndTooLittleJadeAsksToBuySome()
		{
			// The handler answers success with 50 and 15000 only when the request's second cell is
			// "1"; any other exchange gets -2. The first exchange (BuyView0) succeeds and the bank
			// holds 15000 coins; the BuyView3 exchange ends on the buy-jade panel.
			using (GameStart g = new GameStart(s => s.SetReplyHandler(15, c => new[] { c[1] == "1" ? new[] { "0", "50", "15000" } : new[] { "-2", "100", "5000" } })))
			{
				Assert.True(g.ToMainMenu());
				g.Press("CSBtnManager.ClickShowCoins");
				g.Press("CSBuyDialog.ClickBuyView0");
				// The confirmation shows 50 jades for 10000 coins.
				Assert.Equal(new[] { "50", "50", "10000" }, Texts(Buy + "TrConfirmChangeCoin"));
				g.Press("CSBuyDialog.ClickConfirmChangeCoin");
				Assert.True(g.RunUntil(() => Shown(Buy + "TrBuyReceived") != null));
				Assert.Equal("10000", Text(Buy + "TrBuyReceived/STReceivedNum"));
				Assert.Equal(15000ul, PublicHolder.Instance.GlobalData.Bank.Coins);
				g.Press("CSBuyDialog.ClickBuySuccess");
				g.Wait(1f);
				g.Press("CSBtnManager.ClickShowCoins");
				g.Press("CSBuyDialog.ClickBuyView3");
				g.Press("CSBuyDialog.ClickConfirmChangeCoin");
				Assert.True(g.RunUntil(() => Live<CSBuyCoin>() != null));
				Assert.Equal("勾玉不够", Live<CSBuyCoin>().STBuyDes.Text);
			}
		}

		[Fact]
		public void EnergyIsBoughtWithJadeOrWithMoney()
		{
			// Reply 62 is a jade purchase of energy that leaves 9 energy and 80 jades.
			using (GameStart g = new GameStart(s => s.SetReply(62, new[] { "0", "9", "0", "80", "5000" })))
			{
				Assert.True(g.ToMainMenu());
				g.Press("CSBtnManager.ClickShowSoul");
				g.Press("CSEnergyControl.ClickFunTuanBtn");
				// The energy panel closes after a jade purchase.
				Assert.True(g.RunUntil(() => Live<CSEnergyControl>() == null));
				Assert.Equal(9, PublicHolder.Instance.GlobalData.Energy.Energy);
				Assert.Equal(80ul, PublicHolder.Instance.GlobalData.Bank.Jades);
				g.Wait(5f);
				g.Press("CSBtnManager.ClickShowSoul");
				g.Press("CSEnergyControl.ClickMoneyBuyEntergy");
				Assert.True(g.RunUntil(() => Text(Toast) == "支付未完成."));
				// After an unpaid money purchase the energy panel stays open.
				Assert.NotNull(Live<CSEnergyControl>());
				Sdk.ChannelSdk.SetPaid("sms_energy5");
				g.Press("CSEnergyControl.ClickMoneyBuyEntergy");
				// A paid money purchase closes the panel and sends request 122.
				Assert.True(g.RunUntil(() => Live<CSEnergyControl>() == null) && Asked(g, 122));
			}
		}

		[Fact]
		public void MiracleEggOnMenuTwoShowsItsTreasureAndAddsIt()
		{
			// Reply 57 sets the bank to 4900 coins and the OpenRush count to 3.
			using (GameStart g = new GameStart(s => s.SetReply(57, new[] { "0", "0", "4900", "0", "3" })))
			{
				Assert.True(g.ToMainMenu());
				// The treasure button is on the second menu page, so the next page is opened
				// first.
				g.Press("CSBtnManager.ClickNormalNextBtn");
				g.Wait(1f);
				g.Press("CSBtnManager.ClickTreasureOnMenu2");
				Assert.True(g.RunUntil(() => Shown("Main Camera/TrTreasureBox/TrBox") != null));
				g.Press("CSBtnManager.ClickOpenBox2");
				Assert.Equal("开场冲刺", Text("Main Camera/TrTreasureBox/STTreasureTitle"));
				Assert.Equal("X1", Text("Main Camera/TrTreasureBox/TrAllTreasure/STTreasureNum"));
				g.Press("CSBtnManager.ClickCloseTreasureBox2");
				Assert.Equal(3, PublicHolder.Instance.GlobalData.Treasure.TreasureAmount(TreasureName.OpenRush));
				Assert.Equal(4900ul, PublicHolder.Instance.GlobalData.Bank.Coins);
				// The menu's cost label for the next purchase reads 100.
				Assert.Equal("100", Text("BtnManager/STBuyOpenItemCost"));
			}
		}

		[Fact]
		public void GiftPacksAreBoughtWithJadeOrCashAndTheReviewModeShowsFixedPacks()
		{
			using (GameStart g = new GameStart(s => s.SetVar("giftBox", "1")))
			{
				// With giftBox 1 the limited gift button appears, and its countdown gets filled in
				// a moment later.
				Assert.True(g.ToMainMenu() && g.RunUntil(() => Live<CSLimitBtn>() != null && !string.IsNullOrEmpty(Text("ObjLimitBtn(Clone)/STCountDown"))));
				// The countdown is hh:mm:ss with 11 or 12 hours left.
				Assert.Matches("^(11|12):\\d\\d:\\d\\d$", Text("ObjLimitBtn(Clone)/STCountDown"));
				g.Press("CSLimitBtn.ClickShowTimeGift");
				Assert.True(g.RunUntil(() => Live<CSLimitGift>() != null));
				// Empty labels are dropped so only the pack's filled texts are compared.
				Assert.Equal(new[] { "×60", "×5000", "×2", "原价:600勾玉", "300", "1", "￥6" }, Texts("ObjTimeLimitGift(Clone)/MainFrame").Where(t => !string.IsNullOrEmpty(t)).ToArray());
				g.Press("CSLimitGift.ClickTimeThanGiftBtn");
				// A jade purchase opens the reward dialog and sends request 95 with "1" as its
				// second cell.
				g.Press("CSLimitGift.ClickTimerGiftBtnJadeBuy");
				Assert.True(g.RunUntil(() => Live<CSRewardDialog>() != null) && Asked(g, 95));
				Assert.Equal("1", g.Server.Requests.First(r => r.FuncId == 95).Cells[1]);
				// After the purchase the TimeThan tab is hidden.
				Assert.Null(Shown("ObjTimeLimitGift(Clone)/Tabs/TimeThan"));
				g.Press("CSLimitGift.ClickTimerGiftMSMBuy");
				g.Press("CSLimitGift.ClickConfirmBuyShopPackage");
				// The cash purchase sends request 121 and still ends unpaid.
				Assert.True(Asked(g, 121) && g.RunUntil(() => Text(Toast) == "支付未完成."));
			}
			// Without giftBox the button shows fixed packs from 3 to 168 yuan instead.
			using (GameStart g = new GameStart())
			{
				Assert.True(g.ToMainMenu() && g.RunUntil(() => Live<CSLimitBtn>() != null));
				g.Press("CSLimitBtn.ClickShowTimeGift");
				Assert.Equal(new[] { "3元", "6元", "18元", "30元", "68元", "168元" }, Texts("ObjLimitBtn(Clone)/TrBlackBG").Where(t => t != "").ToArray());
				// Button 3 is the fourth pack, the 18 yuan one, whose contents and price show in
				// the panel.
				g.Tap("ObjBtnForAppCheck(Clone)/3");
				g.Wait(0.5f);
				Assert.Equal(new[] { "x300", "x1", "x10", "x50000", "18" }, Texts("Main Camera/RShowForAppCheck/MainFrame"));
				g.Press("CSLimitBtn.ClickRShowBuy");
				// Its purchase sends request 123 and ends unpaid.
				Assert.True(Asked(g, 123) && g.RunUntil(() => Text(Toast) == "支付未完成."));
			}
		}

		[Fact]
		public void PurchasedJadeLadderGivesItsRewardsAndTheMonthlyCardShowsUntilBought()
		{
			using (GameStart g = new GameStart(s =>
			{
				s.SetVar("giftBox", "1");
				// Replies 118 and 119 are the purchased jade ladder: 120 jades bought, and a
				// reward that brings the bank to 15000 coins.
				s.SetReply(118, new[] { "120", "0" });
				s.SetReply(119, new[] { "0", "120", "1", "2", "10000", "0", "15000" });
			}))
			{
				Assert.True(g.ToMainMenu());
				// A reward waiting on the ladder puts one badge on the jade button.
				Assert.Equal(1, CSBtnManager.singleBtnManager.STBuyJadeBonus.HintBadgeNum);
				g.Press("CSBtnManager.ClickShowJade");
				const string Ladder = Buy + "ObjPurchasedJadeReward(Clone)/";
				// 120 bought against a first step of 20, so the accept button is shown.
				Assert.Equal("120/20", Text(Ladder + "STCurrentProgress"));
				Assert.NotNull(Shown(Ladder + "TrBtns/TrAcceptBtn"));
				Assert.NotNull(Shown(Buy + "TrMonthlyLogo"));
				g.Press("CSBuyDialog.ClickBuyView1");
				// BuyView1 is the monthly card, and its confirmation shows the card's info.
				Assert.NotNull(Shown(Buy + "TrConfirmToBuy/STMonlyCardInfo"));
				g.Press("CSBuyDialog.ClickCancelBuyJade");
				g.Press("CSPurchasedJadeReward.ClickAcceptBtn");
				Assert.True(g.RunUntil(() => Shown(Ladder + "TrRewardBoard") != null));
				Assert.Equal(15000ul, PublicHolder.Instance.GlobalData.Bank.Coins);
				g.Press("CSPurchasedJadeReward.ClickConfirmGetReward");
				Assert.Equal("一把3星绝地光剑", Text(Ladder + "STRewardDescribe"));
				// Once the reward is confirmed the ladder shows its next reward and the next step
				// of 100.
				Assert.Equal("120/100", Text(Ladder + "STCurrentProgress"));
			}
			// a card bought: no card offer; a ninja bought with coins: the purchase toast, gone by itself
			using (GameStart g = new GameStart(s => { s.SetVar("giftBox", "1"); s.SetVar("coins", "50000"); Player2(s, (68, "20")); }))
			{
				Assert.True(g.ToMainMenu());
				g.Press("CSBtnManager.ClickShowJade");
				Assert.Null(Shown(Buy + "TrMonthlyLogo"));
				g.Press("CSBuyDialog.ClickCloseBuyDialog");
				g.Press("CSBtnManager.ClickCharacter");
				g.Press("CSCharacterControl.ClickCharacter3");
				g.Wait(2f);
				g.Press("CSCharacterControl.ClickChooseNinja");
				// The coin-bought ninja shows the coin variant of the purchase hint, not the jade
				// one.
				Assert.NotNull(Shown("Main Camera/ObjPurchasedHint(Clone)/TrBg/TrCoin"));
				Assert.Null(Shown("Main Camera/ObjPurchasedHint(Clone)/TrBg/TrJade"));
				// The hint closes by itself within 5 seconds.
				Assert.True(g.RunUntil(() => Shown("Main Camera/ObjPurchasedHint(Clone)") == null, 5f));
			}
		}

		[Fact]
		public void ChannelTradeGoesToThePayAddressOfTheServerListAndTheOrderCheckSaysUnpaid()
		{
			AtMenuWithPayServer(pay => { }, (g, pay) =>
			{
				// The first pay request is the goods list for the channel; the second is the trade
				// for sms_energy5 by player 10001.
				Assert.StartsWith("/goodsList?channel=Channel_Yixin", pay.Requests[0]);
				g.Press("CSBtnManager.ClickShowSoul");
				g.Press("CSEnergyControl.ClickMoneyBuyEntergy");
				Assert.True(g.RunUntil(() => Text(Toast) == "支付未完成."));
				Assert.Contains("&goodsname=sms_energy5&playerID=10001&", pay.Requests[1]);
				Sdk.ChannelSdk.SetPaid("sms_energy5");
				g.Press("CSEnergyControl.ClickMoneyBuyEntergy");
				Assert.True(g.RunUntil(() => Live<CSEnergyControl>() == null) && Asked(g, 122));
				// Three pay requests in all: the goods list and two trades, the unpaid one and the
				// paid one.
				Assert.Equal(3, pay.Requests.Length);
			});
		}

		/// <summary>A pay server, named by the server list (GetServerInfo) that the game reads; the list's server chosen, a guest at the main menu.</summary>
		static void AtMenuWithPayServer(Action<gs::GameServer.PayServer> replies, Action<GameStart, gs::GameServer.PayServer> play)
		{
			// The pay server listens on a port of its own choosing (0), and its replies are set
			// before the game starts.
			using (gs::GameServer.PayServer pay = new gs::GameServer.PayServer())
			{
				pay.Start(0);
				replies(pay);
				// A unique name under the temp folder, so tests running at the same time don't
				// share a list.
				string list = Path.Combine(Path.GetTempPath(), "ninja-servers-" + Guid.NewGuid().ToString("N") + ".txt");
				using (GameStart g = new GameStart(s => s.SetVar("serverList", new Uri(list).AbsoluteUri)))
				{
					File.WriteAllText(list, "1 Local 127.0.0.1 " + g.Server.GatePort + " 127.0.0.1 " + pay.Port + "\n");
					Assert.True(g.ToLoginButtons() && g.RunUntil(() => Shown("Main Camera/TrServerBtns/0") != null));
					// Choosing the list's first server makes the game use that line's gate and pay
					// addresses.
					g.Tap("Main Camera/TrServerBtns/0", release: true);
					Assert.True(g.LoginAsGuest() && g.ToGameScene());
					play(g, pay);
				}
				// The list file is deleted after the game is disposed.
				File.Delete(list);
			}
		}

		[Fact]
		public void NewWeaponGuideRewardsAndTheGuangJianGrant()
		{
			// Column 91 set to 1 makes the new weapon reward show at the menu.
			using (GameStart g = new GameStart(s => Player2(s, (91, "1"))))
			{
				Assert.True(g.ToMainMenu() && g.RunUntil(() => Live<CSNewWeaponReward>() != null));
				// Reply 105 is set after the menu is up, so it answers the guide's later requests;
				// its second row is the one the GuangJian grant adds below.
				g.Server.SetReply(105, new[] { "1", "0", "501", "1", "0" }, new[] { "9", "127", "517", "3", "0" });
				g.Press("CSNewWeaponReward.ClickCloseBtn");
				Assert.True(g.RunUntil(() => Live<CSNewWeaponReward>() == null));
				// Closing the guide sends request 97 with "2" as its second cell.
				Assert.Equal("2", g.Server.Requests.First(r => r.FuncId == 97).Cells[1]);
				Assert.Contains(PublicHolder.Instance.GlobalData.list_BanWeaponTemp, w => w.id == 505 && w.instID == 7);
				Assert.Equal(7ul, PublicHolder.Instance.GlobalData.uNewWeaponGuideInstID);
				// nothing in the game opens the GuangJian grant: its prefab, as the shop holds it
				g.Press("CSBtnManager.ClickShowJade");
				// The prefab the buy dialog holds is instantiated by hand to reach the grant's
				// confirm button.
				UnityEngine.Object.Instantiate(Live<CSBuyDialog>().ObjUnlockGuangJian);
				g.Press("CSUnlockGuangJian.ClickConfirm");
				Assert.True(g.RunUntil(() => Live<CSUnlockGuangJian>() == null));
				// The confirm adds weapon 517 with instance 9, the ids of reply 105's second row.
				Assert.Contains(PublicHolder.Instance.GlobalData.list_BanWeaponTemp, w => w.id == 517 && w.instID == 9);
			}
			// Column 92 set to 1 shows the guide's finish button instead.
			using (GameStart g = new GameStart(s => { Player2(s, (92, "1")); s.SetVar("coins", "50000"); }))
			{
				Assert.True(g.ToMainMenu() && g.RunUntil(() => Live<CSNewWeaponReward>() != null));
				g.Press("CSNewWeaponReward.ClickFinishBtn");
				Assert.True(g.RunUntil(() => Live<CSNewWeaponReward>() == null));
				Assert.False(PublicHolder.Instance.GlobalData.isNewWeaponFinish);
				// Finishing sends request 97 with "3".
				Assert.Equal("3", g.Server.Requests.First(r => r.FuncId == 97).Cells[1]);
				// Archimedes (AJMD) is for Yixin accounts: a guest is sent to the Yixin sign-in (not signed in here) and buys nothing
				g.Press("CSBtnManager.ClickCharacter");
				g.Press("CSCharacterControl.ClickCharacter2");
				g.Wait(2f);
				g.Press("CSCharacterControl.ClickChooseNinja");
				g.Wait(1f);
				// The guest's AJMD stays locked and neither request 89 nor 66 was sent.
				Assert.True(PublicHolder.Instance.GlobalData.NinjaList[(int)NinjaName.AJMD].IsLocked);
				Assert.DoesNotContain(g.Server.Requests, r => r.FuncId == 89 || r.FuncId == 66);
			}
			using (GameStart g = new GameStart(s => s.SetVar("coins", "50000")))
			{
				Assert.True(ToMainMenuAsYixin(g));
				g.Press("CSBtnManager.ClickCharacter");
				g.Press("CSCharacterControl.ClickCharacter2");
				g.Wait(2f);
				g.Press("CSCharacterControl.ClickChooseNinja");
				Assert.True(Asked(g, 89));
				// The Yixin account's purchase sends request 89 with "1" as its second cell.
				Assert.Equal("1", g.Server.Requests.First(r => r.FuncId == 89).Cells[1]);
			}
		}

		[Fact]
		public void GatesStopAPurchaseBeforeThePaymentOrTheServer()
		{
			// 10 jades and 50 coins are too few for the purchases below.
			using (GameStart g = new GameStart(s => { s.SetVar("jades", "10"); s.SetVar("coins", "50"); Player2(s, (61, "2")); }))
			{
				Assert.True(g.ToMainMenu());
				// a guest binds a Yixin account before paying money
				g.Press("CSBtnManager.ClickShowJade");
				g.Press("CSBuyDialog.ClickBuyView0");
				g.Press("CSBuyDialog.ClickConfirmBuyJade");
				g.Wait(1f);
				// A guest paying money is sent to the Yixin binding panel before any payment, and
				// no toast appears.
				Assert.NotNull(Shown(Buy + "TrChangeToYixin"));
				Assert.Null(Shown(Toast));
				// the SMS grid (is12MessagePay) names its own price
				Live<CSBuyDialog>().is12MessagePay = true;
				g.Press("CSBuyDialog.ClickShowJade");
				g.Tap(Buy + "TrMessagePayContainer/5");
				// Grid item 5 names 50 jades for 5 yuan.
				Assert.Equal(new[] { "50", "￥5" }, Texts(Buy + "TrConfirmToBuy").Take(2));
				g.Press("CSBuyDialog.ClickCloseBuyDialog");
				g.Wait(5f);
				g.Press("CSBtnManager.ClickShowSoul");
				g.Press("CSEnergyControl.ClickFunTuanBtn");
				// With 10 jades the energy purchase opens the buy-jade panel instead.
				Assert.Equal("勾玉不够", Live<CSBuyCoin>().STBuyDes.Text);
				g.Press("CSBuyCoin.ClickCloseBuyCoin");
				g.Press("CSEnergyControl.ClickCloseBuyEnergy");
				g.Press("CSBtnManager.ClickNormalNextBtn");
				g.Wait(1f);
				g.Press("CSBtnManager.ClickTreasureOnMenu2");
				// With 50 coins the treasure purchase shows the coins panel instead.
				Assert.Equal("忍币不够", Live<CSBuyCoin>().STBuyDes.Text);
				g.Wait(1f);
				// Neither gate sent a request 62 or 57, so both stopped on the client.
				Assert.DoesNotContain(g.Server.Requests, r => r.FuncId == 62 || r.FuncId == 57);
			}
		}

		[Fact]
		public void ServerRefusalsShowTheCodesMessages()
		{
			using (GameStart g = new GameStart(s =>
			{
				s.SetVar("giftBox", "1");
				// Each reply is a refusal code for one purchase below: the gift pack, the ladder
				// reward and the energy purchase.
				s.SetReply(95, new[] { "-2", "100", "5000" });
				s.SetReply(118, new[] { "120", "0" });
				s.SetReply(119, new[] { "-1" });
				s.SetReply(62, new[] { "-1", "5", "0", "100", "5000" });
			}))
			{
				Assert.True(g.ToMainMenu() && g.RunUntil(() => Live<CSLimitBtn>() != null));
				g.Press("CSLimitBtn.ClickShowTimeGift");
				g.Press("CSLimitGift.ClickTimerGiftBtnJadeBuy");
				// The -2 of the gift pack shows the gift dialog's own second message.
				Assert.True(g.RunUntil(() => Text(Toast) == Live<CSLimitGift>().StrWordsInLimitGift[1]));
				g.Press("CSLimitGift.ClickCloseActivityCode");
				g.Press("CSBtnManager.ClickShowJade");
				g.Press("CSPurchasedJadeReward.ClickAcceptBtn");
				Assert.True(g.RunUntil(() => Text(Toast) == "勾玉充值记录不存在"));
				g.Press("CSBuyDialog.ClickCloseBuyDialog");
				g.Press("CSBtnManager.ClickShowSoul");
				g.Press("CSEnergyControl.ClickFunTuanBtn");
				Assert.True(g.RunUntil(() => Text(Toast) == "饭团已满，不用再买了"));
			}
		}

		[Fact]
		public void PayServerRefusalOrSilenceEndsTheTradeWithItsMessage()
		{
			// The pay server answers tradeRequest with result 402.
			AtMenuWithPayServer(pay => pay.SetReply("tradeRequest", "{\"result\":\"402\"}"), (g, pay) =>
			{
				g.Press("CSBtnManager.ClickShowSoul");
				g.Press("CSEnergyControl.ClickMoneyBuyEntergy");
				Assert.True(g.RunUntil(() => Text(Toast) == "没有此商品，请尝试重新登录."));
				// Once the pay server is stopped, the next trade cannot connect and shows the
				// network message.
				pay.Stop();
				g.Press("CSEnergyControl.ClickMoneyBuyEntergy");
				Assert.True(g.RunUntil(() => Text(Toast) == "网络异常，无法连接到支付服务器."));
			});
		}
	}
}
