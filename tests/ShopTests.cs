/*
 * Checks the shop against the billing stub. A failed purchase must leave stock, the first-buy key
 * and the open page untouched. A paid purchase adds colognes, with a bonus only the first time,
 * and the doubling item applies to the next capture's exp.
 */
using UnityEngine;
using Xunit;

namespace MyStalker.Tests
{
	public class ShopTests
	{
		// A level in play (exp above 0: no story, no walk-in, no review prompt), nothing owned.
		static string[] Save(int level) => new[] { "level=" + level, "exp=5", "tutorial=1", "tutorial2=1", "reviewed=1" };

		[Fact]
		public void AnUnpaidPurchaseGrantsNothing()
		{
			using var game = new TestGame(Save(16));
			game.Run("alert 閉じる", "alert はい");   // the startup notice (from level 10) and the level 15 congratulation
			string page = game.Run("press UIController OnOpenShopPage", "wait 1", "show ShopPage");
			foreach (string region in new[] { "itemX2Region", "rareRegion", "juzuRegion", "firstTimeBuyer", "aboveLevel16Text" })
				Assert.Contains(region, page);

			// Purchases are not set to succeed here, so the billing stub reports a failure.
			string shown = game.Run("press ShopPage BuyCologne", "wait 1");

			Assert.Contains("ALERT: Purchase failed", shown);
			Assert.Equal(0, G.Profile.pheromoneCologne);
			Assert.False(PlayerPrefs.HasKey("first_buy"));
			Assert.True(G.UI.shopPage.activeSelf);
		}

		[Fact]
		public void PaidPurchasesGrantTheFirstBuyBonusOnceAndExpX2DoublesTheNextCapture()
		{
			UnityEngine.Random.InitState(3);
			using var game = new TestGame(Save(3));
			// From here on every purchase goes through.
			GoogleIAB.SetPurchasesSucceedForTests(true);

			game.Run("press UIController OnOpenShopPage", "wait 1", "press ShopPage BuyCologne", "wait 1");
			// 0 to 8 on the first buy with its bonus, then +4 to 12 on the second.
			Assert.Equal(8, G.Profile.pheromoneCologne);
			Assert.False(G.UI.shopPage.activeSelf);
			game.Run("press UIController OnOpenShopPage", "wait 1", "press ShopPage BuyCologne", "wait 1");
			Assert.Equal(12, G.Profile.pheromoneCologne);

			game.Run("press UIController OnOpenShopPage", "wait 1", "press ShopPage BuyExpx2", "wait 1");
			Assert.True(G.Profile.UnlockedExpx2);
			string enemy = G.GC.EnemyList[0].name;
			game.Run("press AdController InterAd_Back");   // the third return to the game brought the interstitial
			game.Run("tap " + enemy, "wait 4", "tap " + enemy, "wait 6");
			// Exp 5 plus a capture's 3 doubled to 6 gives 11.
			Assert.Equal(11, G.Profile.CurrentExp);
		}
	}
}
