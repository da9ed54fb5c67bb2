/*
 * Taps through a new game's first story and checks what each page draws. A tap while the camera is
 * still zooming does nothing. The last page hands over to the first tutorial dialog.
 */
using Xunit;

namespace MyStalker.Tests
{
	public class StoryTests
	{
		/// <summary>A new game's story, tapped page by page (a tap while the camera zooms is ignored), hands over to the first lesson.</summary>
		[Fact]
		public void TappingTheFirstStoryToItsEndStartsTheTutorial()
		{
			using var game = new TestGame();
			string page = game.Run("press TalkScreenController OnClickOnScreen", "show TalkScreenController");
			Assert.Contains("manSprite sprite=human_2", page);
			Assert.Contains("darkAura", page);
			Assert.Contains("angryMark", page);
			Assert.True(TestGame.Find<ZoomCamera>().isZooming);
			// A second tap while zooming leaves the page exactly as it was.
			Assert.Equal(page, game.Run("press TalkScreenController OnClickOnScreen", "show TalkScreenController"));

			// 0.6 s lets the zoom end, so this tap turns the page.
			page = game.Run("wait 0.6", "press TalkScreenController OnClickOnScreen", "show TalkScreenController");
			Assert.Contains("frameText \"お兄ちゃんはわたしが守る。\"", page);
			Assert.Contains("binoculars", page);
			Assert.DoesNotContain("darkAura", page);

			// 5 s covers the switch from the talk screen to the tutorial.
			game.Run("wait 0.6", "press TalkScreenController OnClickOnScreen", "wait 5");
			Assert.False(TestGame.Find<TalkScreenController>().talkPanel.gameObject.activeInHierarchy);
			Assert.Contains("frameText \"" + G.GM.tutorialTalks.Items[0].Text + "\"", game.Run("show IngameDialog"));
		}
	}
}
