using Xunit;

namespace MyStalker.Tests
{
	public class EndingTests
	{
		/// <summary>A save 3 exp short of the level's 900, gameplay running, the startup alert closed.</summary>
		static TestGame StartAt(int level)
		{
			UnityEngine.Random.InitState(15);
			var game = new TestGame("level=" + level, "exp=897", "tutorial=1", "tutorial2=1");
			game.Run("wait 3", "alert 閉じる");
			return game;
		}

		/// <summary>Knocks out the first enemy and captures it: the last 3 exp.</summary>
		static void Capture(TestGame game) => game.Run("tap Enemy_*", "wait 1", "tap Enemy_*", "wait 3");

		/// <summary>Taps through the after-level story, then checks the next level's story shows and the save.</summary>
		static void AssertNextLevel(TestGame game, string afterLevelStory, int nextStoryLevel, string saved)
		{
			for (int i = 0; i < G.GM.GetStory(afterLevelStory).Sequences.Length; i++)
				game.Run("press TalkScreenController OnClickOnScreen", "wait 0.6");
			game.Run("wait 3");
			Assert.True(TestGame.ShowsFirstPageOf(nextStoryLevel));
			string[] prefs = File.ReadAllLines(Path.Combine(game.DataFolder, "PlayerPrefs.txt"));
			foreach (string line in saved.Split(' '))
				Assert.Contains(line, prefs);
		}

		[Fact]
		public void Level15EndingLeadsThroughStoryN16ToLevel16()
		{
			using var game = StartAt(15);
			Capture(game);
			var ending = TestGame.Find<EndingCutscene>();
			Assert.True(ending.IsEndingCutsceneRunning);
			game.Run("wait 10", "tap mom", "wait 2", "tap mom", "wait 8");
			Assert.True(ending.IsSequenceRunning);
			Assert.True(ending.topChat.activeSelf);
			for (int i = 0; i < G.GM.endingTalks.Items.Length; i++)
				game.Run("press EndingCutscene NextSequence");
			game.Run("wait 5");
			Assert.False(ending.IsEndingCutsceneRunning);
			AssertNextLevel(game, "N16", 16, "level=16 exp=0 enemy_25=1");
		}

		[Fact]
		public void Level26EndingLeadsThroughStoryN28ToLevelOnesStory()
		{
			using var game = StartAt(26);
			Capture(game);
			var ending = TestGame.Find<EndingCutscene>();
			Assert.True(ending.IsEndingCutsceneRunning);
			game.Run("wait 10", "tap realMom", "wait 3");
			// The guard's line and the two after it wait for the dialog button; the fourth comes after the fake mom's walk.
			for (int i = 0; i < 4; i++)
				game.Run("press IngameDialog OnButtonClick", "wait 3");
			game.Run("wait 4");
			Assert.True(ending.IsSequenceRunning);
			Assert.True(ending.realMomChat.activeSelf);
			for (int i = 0; i < G.GM.endingTalks2.Items.Length; i++)
				game.Run("press EndingCutscene NextSequence");
			game.Run("wait 5");
			Assert.False(ending.IsEndingCutsceneRunning);
			AssertNextLevel(game, "N28", 1, "level=27 exp=0 enemy_45=1");
		}
	}
}
