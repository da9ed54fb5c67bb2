/*
 * Checks the story list: which entries are open for the saved level, replaying one, and the
 * special story that unlocks once book 1 is complete.
 */
using Xunit;

namespace MyStalker.Tests
{
	public class StoryListTests
	{
		/// <summary>At level 5 stories 1-5 are open and later ones locked; replaying story 3 comes back to the list with the level unchanged.</summary>
		[Fact]
		public void TheListOpensStoriesUpToTheLevelAndReplaysOne()
		{
			// exp=1 skips level 5's own story at start.
			using var game = new TestGame("level=5", "exp=1", "tutorial=1", "tutorial2=1");
			string list = game.Run("press UIController OnOpenStoryBook", "show storyListScreen");
			Assert.Contains("label \"第5話 お兄ちゃんの看病\"", list);
			// The next level's title is masked until it is reached.
			Assert.Contains("label \"第6話       ？？？      \"", list);
			Assert.Contains("label \"第15話 母ちゃん\"", list);
			Assert.DoesNotContain("storyNextButton", list);

			string talk = game.Run("press StoryItem#3 OnButtonClick", "show TalkScreenController");
			Assert.Contains("bgSprite texture=night", talk);
			Assert.Contains("frameText \"", talk);
			// Finishing a replay returns to the list, not to play, and does not change the level.
			game.TapThroughStory();

			Assert.Equal(5, G.Profile.CurrentLevel);
			Assert.True(G.UI.uiPanel.gameObject.activeInHierarchy);
			Assert.True(G.UI.IsStoryListMenuOpen);
			Assert.False(G.GC.EnableTouchGameplay);
		}

		/// <summary>Special story 1 (complete book 1) opens, and is reported, exactly when every book 1 enemy has reached Unlock2.</summary>
		[Fact]
		public void TheCompleteBookStoryOpensExactlyWhenTheBookIsComplete()
		{
			// One kill short of complete, then complete.
			foreach (int lastEnemyKills in new[] { 1, 2 })
			{
				var prefs = new List<string> { "level=16", "exp=1", "tutorial=1", "tutorial2=1", "enemy_25=" + lastEnemyKills };
				// Enemies 1 to 24 are given 10 kills each, so enemy 25's count alone decides
				// whether the book is complete.
				prefs.AddRange(Enumerable.Range(1, 15).Select(i => "mc_" + i + "=0"));
				prefs.AddRange(Enumerable.Range(1, 24).Select(i => "enemy_" + i + "=10"));
				prefs.AddRange(Enumerable.Range(1, 3).Select(i => "generic_" + i + "=1"));
				using var game = new TestGame(prefs.ToArray());

				string page2 = game.Run("press UIController OnOpenStoryBook", "press UIController Story_GotoPage2", "show storyList");
				bool complete = lastEnemyKills == 2;
				Assert.Equal(complete, page2.Contains("label \"特別編1 第1部コンプリート\""));
				Assert.DoesNotContain("特別編2", page2);
				// The special story is reported only when it opens.
				Assert.Equal(complete, game.Log.Contains("WWW GET http://report.example/stalker/special/1"));
			}
		}
	}
}
