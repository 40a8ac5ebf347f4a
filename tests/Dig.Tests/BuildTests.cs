/*
 * Starts PlayScene on level 1, chip 1 and runs one frame, then checks the round is a plain dig
 * round whose depth goal comes from Tool's tables.
 */
using Xunit;

namespace Dig.Tests
{
	public class BuildTests
	{
		[Fact]
		public void LevelOneChipOneIsADigRoundWithItsDepthGoal()
		{
			Play.Start("PlayScene", "Level=1", "chip=1");
			Game.Frames(1);
			DiamondCore core = Bejeweled.Diamond_core;
			Tool tool = new Tool();
			Assert.False(core.isMonsterMode);
			Assert.Null(core.GetBossArray());
			Assert.Equal(tool.digData[tool.levelDiffcultyNum[0, 0]], core.GetSuccessDepth());
			Assert.Empty(UnityEngine.Engine.Errors);
		}
	}
}
