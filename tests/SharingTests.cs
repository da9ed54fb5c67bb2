using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace MyStalker.Tests
{
	public class SharingTests
	{
		/// <summary>A save on a fresh level: its story plays, then the main character walks in.</summary>
		static string[] Fresh(int level, params string[] more) =>
			new[] { "level=" + level, "exp=0", "tutorial=1", "tutorial2=1" }.Concat(more).ToArray();

		/// <summary>Taps through the level's story and lets the walk-in finish; returns what the walk-in printed.</summary>
		static string WalkIn(TestGame game)
		{
			game.TapThroughStory();
			return game.Run("wait 12");
		}

		[Fact]
		public void AfterTheWalkInOddLevelsAskForAReviewUntilGivenElseTheSharePromptShows()
		{
			using (var game = new TestGame(Fresh(5)))
			{
				string shown = WalkIn(game);
				Assert.Single(Regex.Matches(shown, "ALERT: "));
				Assert.Contains("ALERT: レビューのお願い", shown);
				int colognes = G.Profile.pheromoneCologne;
				Assert.Contains("OPEN URL: market://details?id=com.example.mystalker", game.Run("alert レビューする"));
				Assert.Equal(colognes + 1, G.Profile.pheromoneCologne);

				// Relaunched on the same fresh level: reviewed is saved, so the share prompt comes instead.
				game.Boot();
				shown = WalkIn(game);
				Assert.Single(Regex.Matches(shown, "ALERT: "));
				Assert.Contains("ALERT: レベルアップ！ | ツイートするとフェロモン香水を1個もらえます！ | [閉じる] [ツイートする]", shown);
			}

			using (var game = new TestGame(Fresh(6)))
			{
				string shown = WalkIn(game);
				Assert.Single(Regex.Matches(shown, "ALERT: "));
				Assert.Contains("ALERT: レベルアップ！", shown);
			}
		}

		/// <summary>A tweet asked for while logged out waits for the login, then posts.</summary>
		[Fact]
		public void ATweetAskedForWhileLoggedOutPostsAfterTheLogin()
		{
			using var game = new TestGame("level=3", "exp=5", "tutorial=1", "tutorial2=1", "reviewed=1");
			SNSTwitterFeature.instance.PostMessage("hello");
			Assert.Contains("TWITTER LOGIN DIALOG", game.Log);
			Assert.Contains("TWITTER POST: hello", game.Run("wait 1"));
		}

		[Fact]
		public void AProfilesTweetButtonWritesTheBookImageAndPostsItsTextOnlyForACapturedCharacter()
		{
			using var game = new TestGame(null, "level=5", "exp=5", "tutorial=1", "tutorial2=1", "reviewed=1", "enemy_1=2");
			string image = Path.Combine(game.DataFolder, "2_enemy01.png");
			Environment.SetEnvironmentVariable("MYSTALKER_INSTALLED_APPS", "com.twitter.android");
			try
			{
				game.Run("wait 1.5", "press UIController OnOpenCollectionBook", "wait 1", "press UIController OnTab02Click", "wait 1");

				// Enemy 2 is not captured yet: no tweet.
				string shown = game.Run("press CollectionItem#2 OnButtonClick", "wait 1", "press profileScreenEnemy OnTweeterClick", "wait 1");
				Assert.Contains("ALERT:  | まだ捕まえていないのでツイートできません。 | [はい]", shown);
				Assert.DoesNotContain("SHARE", shown);
				game.Run("alert はい", "press profileScreenEnemy OnBackButtonClick", "wait 1");

				shown = game.Run("press CollectionItem#1 OnButtonClick", "wait 1", "press profileScreenEnemy OnTweeterClick", "wait 1");
				Assert.Contains("SHARE Twitter: このゲームで遊んでるよ！ レア度★1の「幼なじみ」をゲットしたよ！ [" + image + "]", shown);
				byte[] png = File.ReadAllBytes(image);
				Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
			}
			finally
			{
				Environment.SetEnvironmentVariable("MYSTALKER_INSTALLED_APPS", null);
			}
		}
	}
}
