using Xunit;

namespace MyStalker.Tests
{
	public class GetRandomEnemyIdTests
	{
		static int[] Roll(bool rare, bool rareLure, bool superLure, int level, int count = 300)
		{
			UnityEngine.Random.InitState(7);
			var ids = new int[count];
			for (int i = 0; i < count; i++)
				ids[i] = GetRandomEnemyId.Get(rare, rareLure, superLure, level);
			return ids;
		}

		[Fact]
		public void StageAndLureRulesPickTheTables()
		{
			// Stage 1 without a rare request always gives the common enemy 26.
			Assert.All(Roll(false, false, false, 1), id => Assert.Equal(26, id));
			// The super-rare lure wins over the rare one.
			Assert.Equal(Roll(false, false, true, 8), Roll(false, true, true, 8));
			Assert.NotEqual(Roll(false, false, false, 8), Roll(false, false, true, 8));
			// Stages 25 and above share one table.
			Assert.Equal(Roll(false, false, false, 25), Roll(false, false, false, 40));
			// A rare request depends only on the lure and on being above stage 15.
			Assert.Equal(Roll(true, false, false, 3), Roll(true, false, false, 15));
			Assert.NotEqual(Roll(true, false, false, 15), Roll(true, false, false, 16));
			Assert.DoesNotContain(60, Roll(true, false, false, 30, 3000));
		}
	}
}
