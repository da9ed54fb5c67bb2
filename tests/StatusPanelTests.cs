/*
 * Checks the status panel's cologne button. Used at level 3 with stock, it spends one and swaps
 * the whole field for ten new enemies while the cologne turns on screen. On level 1 it only shows
 * a notice, and with no stock it leads to the shop.
 */
using UnityEngine;
using Xunit;

namespace MyStalker.Tests
{
	public class StatusPanelTests
	{
		// A level in play (exp above 0: no story, no walk-in, no review prompt), no daily pheromone due.
		static string[] Save(int level, int colognes) =>
			new[] { "level=" + level, "exp=5", "pheromone_normal=" + colognes, "tutorial=1", "tutorial2=1", "reviewed=1" };

		/// <summary>
		/// Counts the active objects named as enemies, so objects that have been removed or hidden
		/// drop out.
		/// </summary>
		static GameObject[] Enemies() =>
			Engine.LiveObjects().Where(go => go.activeInHierarchy && go.name.StartsWith("Enemy_")).ToArray();

		[Fact]
		public void UsingACologneReplacesTheFieldWithTenEnemiesAndSpendsOne()
		{
			UnityEngine.Random.InitState(9);
			using var game = new TestGame(Save(3, 2));
			GameObject[] before = Enemies();
			// The panel shows the two colognes saved.
			Assert.Contains("cologneQuantity \"2\"", game.Run("press UIController OnOpenStatusPanel", "wait 1", "show StatusPanel"));

			game.Run("press StatusPanel UsePheromone", "wait 1", "alert 使う", "wait 4.5");
			// The cologne turns once every 3 s: halfway through its second turn, eased, it stands at three quarters.
			Assert.InRange(G.UI.pheromoneTexture.transform.localEulerAngles.z, 250, 290);
			// 4.5 s plus 2.5 s lets the cologne effect finish before the field is checked.
			string shown = game.Run("wait 2.5", "show topPanel");

			GameObject[] after = Enemies();
			Assert.Equal(10, after.Length);
			// None of the old enemy objects remain.
			Assert.Empty(after.Intersect(before));
			Assert.Contains("cologneQuantity \"1\"", shown);
			Assert.Equal(1, G.Profile.pheromoneCologne);
			Assert.True(G.GC.EnableTouchGameplay);
			Assert.False(G.UI.statusPanel.gameObject.activeSelf);
		}

		[Fact]
		public void OnLevelOneOnlyANoticeShowsAndWithNoStockTheShopIsOffered()
		{
			using (var game = new TestGame(Save(1, 2)))
			{
				string shown = game.Run("press UIController OnOpenStatusPanel", "wait 1", "press StatusPanel UsePheromone", "wait 1");
				Assert.Contains("ALERT: フェロモン香水 | フェロモン香水はレベル2から使えます。 | [はい]", shown);
				// After 7 s nothing was spent and the cologne never appeared.
				game.Run("alert はい", "wait 7");
				Assert.Equal(2, G.Profile.pheromoneCologne);
				Assert.False(G.UI.pheromoneTexture.gameObject.activeSelf);
			}

			using (var game = new TestGame(Save(3, 0)))
			{
				// With zero stock the button raises the out-of-stock alert instead.
				string shown = game.Run("press UIController OnOpenStatusPanel", "wait 1", "press StatusPanel UsePheromone", "wait 1");
				Assert.Contains("ALERT: フェロモン切れ", shown);
				game.Run("alert はい", "wait 1");
				// Accepting it closes the panel and opens the shop.
				Assert.True(G.UI.shopPage.activeSelf);
				Assert.False(G.UI.statusPanel.gameObject.activeSelf);
				Assert.False(G.UI.pheromoneTexture.gameObject.activeSelf);
			}
		}
	}
}
