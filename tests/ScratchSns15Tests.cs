using UnityEngine;
using Xunit;

namespace MyStalker.Tests
{
	public class ScratchSns15Tests
	{
		[Fact]
		public void Sns()
		{
			using var game = new TestGame(null, "level=5", "exp=5", "tutorial=1", "tutorial2=1", "reviewed=1");
			game.Run("wait 1");
			int mark = game.Log.Length;
			SNSTwitterFeature.instance.PostMessage("hello\\nworld");
			SNSFacebookFeature.instance.PostImage(new byte[] { 1, 2, 3 }, "fb\\nhi", (e, r) => Debug.Log("FB done " + (e ?? "ok")));
			game.Run("wait 1");
			SNSFacebookFeature.instance.PostMessage("second");
			SNSTwitterFeature.instance.PostMessage("again");
			game.Run("wait 1");
			System.Console.Error.WriteLine("SCRATCH>>>" + game.Log.Substring(mark));
		}
	}
}
