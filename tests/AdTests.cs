/*
 * Drives the game's ad handling through TestGame and checks it from the printed log and live
 * objects. At boot the ad config is fetched and one ad per slot is picked with Unity's seeded
 * random. On reaching gameplay the banner and icon webviews show, and an interstitial follows the
 * walk-in on a marked level. A config missing its interstitial section is rejected whole. The
 * interstitial also appears on a count of returns to the game.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace MyStalker.Tests
{
	public class AdTests
	{
		/// <summary>
		/// No exp is saved, so level 4 opens on its story and the walk-in, which ReachGameplay
		/// waits through.
		/// </summary>
		static readonly string[] Save = { "level=4", "tutorial=1", "tutorial2=1" };

		/// <summary>Taps through the level's story and waits out the walk-in until the prompt it raises is on screen.</summary>
		static void ReachGameplay(TestGame game)
		{
			game.TapThroughStory();
			// Polls at most 40 times 0.5 s, or 20 s of game time, stopping as soon as an alert is
			// current; if none comes it just returns.
			for (int i = 0; i < 40 && EtceteraAndroid.CurrentAlert == null; i++)
				game.Run("wait 0.5");
		}

		[Fact]
		public void StartFetchesTheConfigAndShowsTheSeededPicksThenTheLevelsInterstitial()
		{
			// Seed 14 fixes the weighted picks the asserts below expect for the banner, top and
			// bottom slots.
			UnityEngine.Random.InitState(14);
			using var game = new TestGame(Save);
			string start = game.Log;
			Assert.Contains("WWW GET http://ads.example/stalker/ad/adConfJapanese.txt", start);
			Assert.Contains("new Banner ad: http://ads.example/stalker/ad/banner.html", start);
			Assert.Contains("new top ad: http://ads.example/stalker/ad/iconTop.html", start);
			Assert.Contains("new bottom ad: gamefeat", start);

			ReachGameplay(game);
			// Only what was printed after boot, so the webview lines cannot come from startup.
			string play = game.Log.Substring(start.Length);
			Assert.Contains("WEBVIEW bottomWebviewBannerAd show http://ads.example/stalker/ad/banner.html", play);
			Assert.Contains("WEBVIEW topWebviewIconAd show http://ads.example/stalker/ad/iconTop.html", play);
			Assert.Contains("GameFeatUnityPlugin.visibleIconAd(currentActivity)", play);
			// Level 4 is marked "y": the interstitial follows the walk-in by 3 s.
			Assert.DoesNotContain("InterAd: ", game.Run("alert 閉じる", "wait 2"));
			// 2 s after the alert closes there is no interstitial, and by 3.5 s it is up.
			Assert.Contains("WEBVIEW interAd show http://ads.example/stalker/ad/interAd.html", game.Run("wait 1.5"));
			Assert.True(G.Ad.interAdContainer.activeSelf);
			// While the interstitial is open, gameplay taps are off.
			Assert.False(G.GC.EnableTouchGameplay);
		}

		[Fact]
		public void AConfigWithoutInterAdKeepsThePreviousLists()
		{
			// Works on a temporary copy so the config can be rewritten without touching the shared
			// server files.
			string source = Path.Combine(AppContext.BaseDirectory, "server");
			string server = Directory.CreateTempSubdirectory("mystalker-server").FullName;
			foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
			{
				string copy = Path.Combine(server, Path.GetRelativePath(source, file));
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}
			using var game = new TestGame(Save, server);
			game.Run("wait 1");
			// The first config yields two interstitials, the baseline that the reload must keep.
			Assert.Equal(2, G.GM.listInterAds.Count);
			File.WriteAllText(Path.Combine(server, "ads.example/stalker/ad/adConfJapanese.txt"),
				"[banner]\n1,http://ads.example/new.html,100\n[iconTop]\n1,http://ads.example/new.html,100\n[iconBottom]\n1,http://ads.example/new.html,100\n");

			// 61 s is long enough for the game to fetch the config again, as the next assert
			// shows.
			string later = game.Run("wait 61");
			Assert.Contains("WWW GET http://ads.example/stalker/ad/adConfJapanese.txt", later);
			Assert.Contains("Invalid ad config data", later);
			Assert.DoesNotContain("new.html", later);
			Assert.Equal(2, G.GM.listBannerAds.Count);
			Assert.Equal(2, G.GM.listInterAds.Count);
			Directory.Delete(server, true);
		}

		[Fact]
		public void TheInterstitialShowsOnTheThirdReturnToTheGameThenEveryFifth()
		{
			UnityEngine.Random.InitState(12);   // the web interstitial both times
			using var game = new TestGame("level=5", "tutorial=1", "tutorial2=1");
			ReachGameplay(game);
			// Closes the walk-in alert with its other button.
			game.Run("alert あとで", "wait 1");
			foreach (int returns in new[] { 3, 5 })
			{
				for (int i = 1; i <= returns; i++)
				{
					// Opening and closing the collection book counts as one return to the game.
					game.Run("press UIController OnOpenCollectionBook", "wait 0.5", "press UIController OnOpenCollectionBook", "wait 0.5");
					// Only the last return of each round, the 3rd and then the 5th, shows the
					// interstitial.
					Assert.Equal(i == returns, G.Ad.interAdContainer.activeSelf);
				}
				Assert.Contains("quoteLabel \"", game.Run("show InterAdController"));
				// However often the interstitial has shown, a tapped link opens once.
				Assert.Single(Regex.Matches(game.Run("link interAd http://ads.example/x.html", "wait 0.1"), "OPEN URL: "));
				game.Run("press AdController InterAd_Back");
				Assert.False(G.Ad.interAdContainer.activeSelf);
				Assert.True(G.GC.EnableTouchGameplay);
			}
		}
	}
}
