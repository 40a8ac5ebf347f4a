using Xunit;

namespace Dig.Tests
{
	public class BuildTests
	{
		[Fact]
		public void LevelOneChipOneIsADigRoundWithToolsDepthGoal()
		{
			Play.Start("PlayScene", "Level=1", "chip=1");
			Game.Frames(1);
			DiamondCore core = Bejeweled.Diamond_core;
			Tool tool = new Tool();
			Assert.False(core.isMonsterMode);
			Assert.Null(core.GetBossArray());
			Assert.Equal(tool.digData[tool.levelDiffcultyNum[0, 0]], core.GetSuccessDepth());
			long[,] board = core.GetArray();
			Assert.Equal(8, board.GetLength(0));
			Assert.Equal(8, board.GetLength(1));
			Assert.Empty(UnityEngine.Engine.Errors);
		}
	}
}
