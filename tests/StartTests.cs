/*
 * Covers boot: fetching the settings and showing level 1's first story page, loading the tables
 * without exceptions or warnings, and the reconnect scene when the settings server has nothing to
 * serve.
 */
using UnityEngine;
using Xunit;

namespace MyStalker.Tests
{
	public class StartTests
	{
		[Fact]
		public void NewGameFetchesSettingsAndShowsTheFirstStoryPage()
		{
			using var game = new TestGame();
			Assert.Contains("WWW GET http://appdata.example/mySt2/appliData/appliDataJapanese.txt", game.Log);
			string page = game.Run("show TalkScreenController");
			// The story text holds newlines, which the dump prints escaped.
			Assert.Contains("frameText \"" + G.GM.GetStoryByLevel(1).Sequences[0].Text.Replace("\n", "\\n"), page);
		}

		[Fact]
		public void BootLoadsEveryTableAndSetting()
		{
			using var game = new TestGame();
			Assert.DoesNotContain("Exception", game.Log);
			Assert.DoesNotContain("Warning", game.Log);
			Assert.Equal(900, G.GM.GetLevelSequences(15).Exp);
			Assert.Equal(900, G.GM.GetLevelSequences(26).Exp);
			Assert.True(G.GM.GetStory("N16").AfterLevel);
			Assert.True(G.GM.GetStory("N28").AfterLevel);
			for (int level = 1; level <= 26; level++)
				Assert.False(G.GM.GetStoryByLevel(level).AfterLevel);
			foreach (int id in new[] { 1, 24, 26, 28, 31, 49, 56, 60 })
				Assert.NotNull(G.GM.GetCharacterDataByResourceId(id.ToString()));
			// Comes from the fetched settings, as no save exists.
			Assert.Equal(2, G.Profile.AskReviewMode);
		}

		[Fact]
		public void WithoutTheSettingsServerReconnectRetriesAndTheSeventhFailureQuits()
		{
			string empty = Directory.CreateTempSubdirectory("mystalker-server").FullName;
			// An empty server folder makes the settings fetch fail, so the Reconnect scene loads.
			using var game = new TestGame(new string[0], empty);
			Assert.Equal("Reconnect", Application.loadedLevelName);
			// Boot was the first failure; five retries make six, and the game still runs.
			for (int i = 0; i < 5; i++)
				game.Run("press ReconnectButton TouchOnReconnect", "wait 0.2");
			Assert.False(Engine.QuitRequested);
			// The seventh failure asks the engine to quit.
			game.Run("press ReconnectButton TouchOnReconnect", "wait 0.2");
			Assert.True(Engine.QuitRequested);
		}
	}
}
