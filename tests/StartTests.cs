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
			Assert.Contains("frameText \"お兄ちゃん、おはよう。", page);
		}
	}
}
