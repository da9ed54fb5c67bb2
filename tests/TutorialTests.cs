/*
 * Drives the game through scripted commands to check both tutorial lessons from start to finish.
 * Each test starts a TestGame, seeds the random generator and taps through the story. It then
 * alternates commands with checks on dialog pages, scene objects and controller flags. Pages are
 * matched by their text, and a lesson's completion is checked in the saved preferences file.
 */
using Xunit;

namespace MyStalker.Tests
{
	public class TutorialTests
	{
		/// <summary>
		/// Builds the text that the dialog dump should contain while this page is shown.
		/// </summary>
		static string Page(IngameSequence page) => "frameText \"" + page.Text + "\"";

		static string[] Prefs(TestGame game) => File.ReadAllLines(Path.Combine(game.DataFolder, "PlayerPrefs.txt"));

		/// <summary>
		/// Each press advances the open dialog by one page.
		/// </summary>
		static string[] Presses(int count) => Enumerable.Repeat("press IngameDialog OnButtonClick", count).ToArray();

		/// <summary>The practice fight: pages 0-2, knock the dummy out, pages 3-6, capture it, pages 7-13, then level 1 runs.</summary>
		[Fact]
		public void FirstLessonRunsFromTheFirstPageToGameplayAndIsSavedDone()
		{
			using var game = new TestGame();
			// A fixed seed keeps the run repeatable.
			UnityEngine.Random.InitState(1);
			game.TapThroughStory();
			IngameSequence[] pages = G.GM.tutorialTalks.Items;
			Assert.Contains(Page(pages[0]), game.Run("tap dummyEnemy", "wait 1", "show IngameDialog"));

			// Two presses move from page 0 to page 2, after which the dummy can be knocked out.
			game.Run(Presses(2));
			game.Run("tap dummyEnemy", "wait 1");
			Assert.Contains("dummyEnemy anim=Unconcious", game.Run("show Tutorial"));
			Assert.Contains(Page(pages[3]), game.Run("show IngameDialog"));

			game.Run(Presses(3));
			game.Run("tap dummyEnemy", "wait 2");
			Assert.Contains("expText \"3/" + G.Profile.CurrentLevelUpExp + "\"", game.Run("show uiPanel"));
			Assert.Contains(Page(pages[7]), game.Run("show IngameDialog"));

			// Seven presses step through pages 7 to 13 and close the last one.
			game.Run(Presses(7));
			game.Run("wait 5");
			Assert.False(G.UI.isTutorialRunning);
			Assert.Contains("Enemy_", game.Run("show gameplayRoot"));
			Assert.Contains("tutorial=1", Prefs(game));

			// Restarting from the saved prefs must not show the lesson again.
			game.Boot();
			game.Run("wait 1");
			Assert.False(TestGame.Find<Tutorial>().container.activeSelf);
		}

		/// <summary>
		/// The pheromone lesson on a fresh level 2. Refused first, the "no" line shows for 3 s; the panel closed and opened
		/// again meanwhile brings back page 2, which must outlast that line's timer. Then the free use brings ten enemies.
		/// </summary>
		[Fact]
		public void SecondLessonRunsFromPageZeroToItsEndWithTenEnemiesAndIsSavedDone()
		{
			// Starts on level 2 with the first lesson done and two pheromones.
			using var game = new TestGame(new[] { "level=2", "exp=0", "tutorial=1", "pheromone_normal=2" });
			UnityEngine.Random.InitState(2);
			game.TapThroughStory();
			IngameSequence[] pages = G.GM.tutorialTalks2.Items;
			game.Run("wait 10", "press IngameDialog OnButtonClick", "press UIController OnOpenStatusPanel", "press IngameDialog OnButtonClick");
			game.Run("press StatusPanel UsePheromone", "alert " + Language.Get("No", "CommonStrings"));
			// The panel is reopened while the refusal line is still up, and the wait outlasts its
			// 3 s timer.
			game.Run("press UIController OnCloseStatusPanel", "wait 0.5", "press UIController OnOpenStatusPanel", "wait 3");
			Assert.Contains(Page(pages[2]), game.Run("show IngameDialog"));

			game.Run("press IngameDialog OnButtonClick", "press StatusPanel UsePheromone", "alert " + Language.Get("Use", "CommonStrings"), "wait 7");
			Assert.Equal(10, UnityEngine.Engine.LiveObjects().Count(go => go.activeInHierarchy && go.name.StartsWith("Enemy_")));
			Assert.Contains(Page(pages[4]), game.Run("show IngameDialog"));

			game.Run(Presses(2));
			Assert.False(G.UI.isTutorial2Running);
			// The free use leaves the starting count of 2 untouched.
			Assert.Equal(2, G.Profile.pheromoneCologne);
			Assert.Contains("tutorial2=1", Prefs(game));
		}
	}
}
