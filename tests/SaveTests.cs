using System.Reflection;
using UnityEngine;
using Xunit;

namespace MyStalker.Tests
{
	public class SaveTests
	{
		// A level in play (exp above 0: no story, no walk-in), the lessons done.
		static readonly string[] Level3 = { "level=3", "exp=9", "tutorial=1", "tutorial2=1", "reviewed=1", "first_spawn=1" };

		// Common enemies on the field (no new-character screen on capture).
		static IEnumerable<string> Field(params string[] ids) => ids.Select((id, i) => "enemy_onscreen_" + i + "=" + id);

		static string[] FieldIds() => G.GC.EnemyList.Select(e => e.enemyId).OrderBy(id => id).ToArray();

		/// <summary>An enemy a tap at its place reaches (enemies wander and may cover one another).</summary>
		static EnemyCharacter Reachable() => G.GC.EnemyList.First(e =>
		{
			var hit = new RaycastHit2D[1];
			Physics2D.GetRayIntersectionNonAlloc(new Ray(e.transform.position, new Vector3(0, 0, 1)), hit, Mathf.Infinity, G.GC.pickLayer);
			return hit[0].collider.gameObject == e.gameObject;
		});

		static void Capture(TestGame game, EnemyCharacter enemy) =>
			game.Run("tap " + enemy.name, "wait 1", "tap " + enemy.name, "wait 3");

		static int Count(string log, string text) => log.Split(text).Length - 1;

		/// <summary>Moves the time the app went to the background back, as if it had been away that long.</summary>
		static void AwayFor(double seconds, params Component[] parts)
		{
			foreach (Component part in parts)
			{
				FieldInfo f = part.GetType().GetField("_lastPauseTime", BindingFlags.NonPublic | BindingFlags.Instance)
					?? part.GetType().BaseType.GetField("_lastPauseTime", BindingFlags.NonPublic | BindingFlags.Instance);
				f.SetValue(part, ((DateTime)f.GetValue(part)).AddSeconds(-seconds));
			}
		}

		[Fact]
		public void PlayQuitAndRestartBringBackLevelExpAndField()
		{
			UnityEngine.Random.InitState(16);
			using var game = new TestGame(Level3.Concat(Field("26", "27", "28", "56", "57", "58", "26", "27", "28", "56")).ToArray());
			game.Run("wait 1");
			Capture(game, Reachable());
			Capture(game, Reachable());
			game.Run("wait 6");
			string[] field = FieldIds();
			Assert.Equal(8, field.Length);
			Assert.Equal(15, G.Profile.CurrentExp);

			game.Boot();
			game.Run("wait 0.5");
			Assert.Equal(3, G.Profile.CurrentLevel);
			Assert.Contains("expText \"15/" + G.Profile.CurrentLevelUpExp + "\"", game.Run("show topPanel"));
			Assert.Equal(field, FieldIds());
			// Each report goes once per install, not again on the restart.
			Assert.Equal(1, Count(game.Log, "WWW GET http://tracking.example/first_log"));
			Assert.Equal(1, Count(game.Log, "WWW GET " + G.GM.reportUrls.Entries.First(e => e.Index == "3").Url + Environment.NewLine));
		}

		[Fact]
		public void TimeAwayIsTakenOffSpawnTimersAndTheUnconsciousTimer()
		{
			UnityEngine.Random.InitState(17);
			// Nine enemies saved, the tenth slot 50 s from spawning, saved 2 minutes ago: it spawns on start.
			var away = new[] { "spawn_timer_0=50", "last_log_time=" + DateTime.Now.AddMinutes(-2).ToFileTime() };
			using var game = new TestGame(Level3.Concat(away).Concat(Field(Enumerable.Repeat("26", 9).ToArray())).ToArray());
			Assert.Equal(9, G.GC.EnemyList.Count);
			game.Run("wait 0.5");
			Assert.Equal(10, G.GC.EnemyList.Count);

			// One slot emptied (55 s to go) and one enemy knocked out (30 s), then 20 s away: neither is due yet.
			Capture(game, Reachable());
			EnemyCharacter knocked = Reachable();
			game.Run("tap " + knocked.name, "wait 1", "pause");
			AwayFor(20, G.Spawn, knocked);
			game.Run("resume", "wait 0.5");
			Assert.True(knocked.IsUnconcious);
			Assert.Equal(9, G.GC.EnemyList.Count);

			// Another 40 s away: both are overdue, and come due a moment after the return.
			game.Run("pause");
			AwayFor(40, G.Spawn, knocked);
			game.Run("resume", "wait 0.5");
			Assert.False(knocked.IsUnconcious);
			Assert.Equal(10, G.GC.EnemyList.Count);
		}
	}
}
