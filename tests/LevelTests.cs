/*
 * Plays single levels from a seeded save and checks the floor region, the capture rules and every
 * level's main character. Play starts a level with exp above 0, so gameplay and spawning begin
 * without a story. Captures are two taps, one to knock the enemy out and one to take it, and each
 * adds 3 exp.
 */
using Xunit;

namespace MyStalker.Tests
{
	public class LevelTests
	{
		/// <summary>A save on the level with some exp (no story, no walk-in), gameplay running and the first enemies spawned.</summary>
		static TestGame Play(int level, int exp, int seed)
		{
			UnityEngine.Random.InitState(seed);
			var game = new TestGame("level=" + level, "exp=" + exp, "tutorial=1", "tutorial2=1");
			game.Run("wait 1.5");
			return game;
		}

		/// <summary>Characters wander only where the floor's outline reaches, not the whole box around it.</summary>
		[Fact]
		public void TheFloorHoldsOnlyPointsInsideItsOutline()
		{
			using var game = Play(3, 5, 1);
			// A right triangle: (100,100) has x+y=200, inside the hypotenuse x+y=1000, while
			// (900,900) lies in the bounding box but has x+y=1800, outside it.
			G.GC.floor.regionCollider.points = new[] { new UnityEngine.Vector2(0, 0), new UnityEngine.Vector2(1000, 0), new UnityEngine.Vector2(0, 1000) };
			Assert.True(G.GC.floor.IsInside(new UnityEngine.Vector2(100, 100)));
			Assert.False(G.GC.floor.IsInside(new UnityEngine.Vector2(900, 900)));
		}

		[Fact]
		public void CapturesRaiseExpAndKillCountAndTheLastEndsTheLevel()
		{
			// Level 3 needs 75 exp: 69 plus 3 is 72, and the second capture reaches 75.
			using var game = Play(3, 69, 3);
			Assert.Equal(10, G.GC.EnemyList.Count);
			EnemyCharacter enemy = G.GC.EnemyList[0];
			CharacterData data = enemy.characterData;
			int kills = G.Profile.GetKillCount(data.Type, data.ID);

			game.Run("tap " + enemy.name, "wait 1");
			Assert.True(enemy.IsUnconcious);
			game.Run("tap " + enemy.name, "wait 2");
			Assert.Equal(kills + 1, G.Profile.GetKillCount(data.Type, data.ID));
			Assert.Contains("expText \"72/75\"", game.Run("show topPanel"));
			// Unity's equality treats a destroyed object as null, so this checks that the captured
			// enemy is gone.
			Assert.True(enemy == null);
			Assert.Equal(9, G.GC.EnemyList.Count);

			// The capture reaching 75 ends the level: the character walks off and level 4's story starts.
			enemy = G.GC.EnemyList[0];
			// 72 plus 3 makes 75, which ends the level.
			game.Run("tap " + enemy.name, "wait 1", "tap " + enemy.name, "wait 2");
			Assert.True(G.GC.IsLevelEnd);
			Assert.False(G.GC.EnableTouchGameplay);
			game.Run("wait 5");
			Assert.Equal(4, G.Profile.CurrentLevel);
			Assert.Equal(0, G.Profile.CurrentExp);
			string[] prefs = File.ReadAllLines(Path.Combine(game.DataFolder, "PlayerPrefs.txt"));
			Assert.Contains("level=4", prefs);
			Assert.Contains("exp=0", prefs);
			Assert.True(TestGame.ShowsFirstPageOf(4));
		}

		[Fact]
		public void EveryLevelsMainCharacterKnocksOutAndCaptures()
		{
			var classes = new HashSet<System.Type>();
			for (int level = 1; level <= GameMaster.TOTAL_LEVEL; level++)
			{
				// Each level is seeded with its own number; exp goes from 3 to 6 after one
				// capture.
				using var game = Play(level, 3, level);
				EnemyCharacter enemy = G.GC.EnemyList[0];
				game.Run("tap " + enemy.name, "wait 1");
				Assert.True(enemy.IsUnconcious, "level " + level);
				game.Run("tap " + enemy.name, "wait 2.5");
				Assert.True(enemy == null, "level " + level);
				Assert.Equal(6, G.Profile.CurrentExp);
				Assert.DoesNotContain("Exception", game.Log);
				classes.Add(G.GC.mc.GetType());
			}
			// Every type assignable to PlayerCharacter, the base type included, must have been
			// some level's main character.
			var all = typeof(PlayerCharacter).Assembly.GetTypes().Where(t => typeof(PlayerCharacter).IsAssignableFrom(t));
			Assert.Equal(all.OrderBy(t => t.Name), classes.OrderBy(t => t.Name));
		}
	}
}
