/*
 * Drives the collection book through TestGame commands and checks the enemies tab's printed scene
 * and the profile screens its items open. The second test reads each profile's id after pressing
 * an arrow, so the expected ids trace the wrap order inside each book.
 */
using Xunit;

namespace MyStalker.Tests
{
	public class CollectionTests
	{
		/// <summary>The enemies tab lists book 1's 25 enemies, open or locked, the gold star past Unlock2, the percentage counting enemies x3; an item opens its profile.</summary>
		[Fact]
		public void TheEnemyTabListsTheBookAndAnItemOpensItsProfile()
		{
			using var game = new TestGame("level=5", "exp=1", "tutorial=1", "tutorial2=1", "enemy_1=12", "enemy_2=4");
			string tab = game.Run("press UIController OnOpenCollectionBook", "press UIController OnTab02Click", "show collectionScreen");
			// Splitting on the clone name gives one more piece than there are matches, so 25 items
			// give 26 pieces.
			Assert.Equal(25, tab.Split("CollectionItem(Clone)").Length - 1);
			Assert.Contains("texture=book2_enemy01 ", tab);
			Assert.Contains("texture=book2_enemy02 ", tab);
			Assert.Contains("texture=book2_enemy03Locked ", tab);
			// Exactly one printed line may hold the gold star, with the save holding 12 kills for
			// enemy 1 and 4 for enemy 2.
			Assert.Single(tab.Split('\n'), line => line.Contains("goldStar"));
			Assert.Contains("enemyUnlockedLabel \"7\"", tab);

			string profile = game.Run("press CollectionItem#2 OnButtonClick", "show profileScreenEnemy");
			Assert.Contains("nameLabel \"委員長\"", profile);
			// The kill count comes from the save's enemy_2=4; at that count the first picture is
			// open and the second is locked.
			Assert.Contains("killCountLabel \"4\"", profile);
			Assert.Contains("unlock1 texture=unlockTexture", profile);
			Assert.Contains("unlock2 texture=lockTexture", profile);
		}

		/// <summary>The profile arrows wrap at each book's ends: enemies step through every entry, main characters only through unlocked ones.</summary>
		[Fact]
		public void ProfileArrowsWrapWithinEachBook()
		{
			using var game = new TestGame("level=16", "exp=1", "tutorial=1", "tutorial2=1", "mc_1=0", "mc_3=0", "mc_16=0", "mc_18=0");
			ProfileScreen enemy = G.UI.profileScreenEnemy, mc = G.UI.profileScreenMC;
			// Presses the arrow on that screen and returns the id the screen then shows.
			string Step(ProfileScreen screen, string arrow)
			{
				game.Run("press " + screen.name + " " + arrow);
				return screen.id;
			}

			game.Run("press UIController OnOpenCollectionBook", "press UIController OnTab02Click", "press CollectionItem#25 OnButtonClick");
			Assert.Equal("1", Step(enemy, "OnRightButtonClick"));
			Assert.Equal("25", Step(enemy, "OnLeftButtonClick"));

			// Page 2's twentieth item is id 45, so that book runs from 26 to 45 and its arrows
			// wrap between those ends.
			game.Run("press profileScreenEnemy OnBackButtonClick", "press UIController Collection_GotoPage2", "press CollectionItem#20 OnButtonClick");
			Assert.Equal("45", enemy.id);
			Assert.Equal("26", Step(enemy, "OnRightButtonClick"));
			Assert.Equal("45", Step(enemy, "OnLeftButtonClick"));

			game.Run("press profileScreenEnemy OnBackButtonClick", "press UIController OnTab01Click", "press CollectionItem#3 OnButtonClick");
			Assert.Equal("18", mc.id);
			// The main characters have attacks, no pictures to unlock.
			Assert.False(mc.unlock1.gameObject.activeSelf || mc.unlock2.gameObject.activeSelf);
			// From 18 the right arrow lands on 16 and passes over the locked characters between
			// them.
			Assert.Equal("16", Step(mc, "OnRightButtonClick"));
			Assert.Equal("18", Step(mc, "OnLeftButtonClick"));

			game.Run("press profileScreenMC OnBackButtonClick", "press UIController Collection_GotoPage1", "press CollectionItem#1 OnButtonClick");
			Assert.Equal("3", Step(mc, "OnLeftButtonClick"));
			Assert.Equal("1", Step(mc, "OnRightButtonClick"));
		}
	}
}
