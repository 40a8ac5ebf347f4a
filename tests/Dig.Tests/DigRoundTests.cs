using UnityEngine;
using Xunit;

namespace Dig.Tests
{
	public class DigRoundTests
	{
		[Fact]
		public void AMatchingSwapClearsAndRefills()
		{
			Play.Round("Level=1", "chip=2");
			long[,] before = (long[,])Play.Board().Clone();
			int[] move = Play.FindSwap(true);
			Play.Swap(move);
			long[,] after = Play.Board();
			int changed = 0;
			for (int i = 0; i < 8; i++)
				for (int j = 0; j < 8; j++)
				{
					Assert.NotEqual(0, Play.Shape(after, i, j));
					if (Play.Shape(after, i, j) != Play.Shape(before, i, j))
						changed++;
				}
			Assert.True(changed >= 3);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void ASwapThatMakesNoLineIsSwappedBack()
		{
			Play.Round("Level=1", "chip=2");
			long[,] before = (long[,])Play.Board().Clone();
			Play.Swap(Play.FindSwap(false));
			Assert.True(Play.Same(before));
		}

		[Fact]
		public void ReachingTheDepthGoalWinsAndSaves()
		{
			Play.Round("Level=1", "chip=2");
			for (int moves = 0; moves < 300 && !PlayerPrefs.HasKey("MaxLevel"); moves++)
				Play.Swap(Play.FindSwap(true));
			Game.Frames(2);
			Assert.True(Bejeweled.Diamond_core.GetDepth() >= 60);
			Assert.Equal(13, PlayerPrefs.GetInt("MaxLevel"));
			Assert.InRange(PlayerPrefs.GetInt("GameGrade12"), 1, 3);
			Assert.True(PlayerPrefs.HasKey("GameTime12") && PlayerPrefs.HasKey("MaxCombo12"));
			Assert.True(Play.Has("SuccessDialog0(Clone)"));
			Assert.Equal(PlayerPrefs.GetInt("GameDepth"), Bejeweled.Diamond_core.GetDepth());
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void RunningOutOfTimeLosesKeepsMaxLevelAndEndsTheMusic()
		{
			Play.Round("Level=1", "chip=2", "MaxLevel=12", "DebugAddTime=-98");
			Assert.True(Play.Has("NormalBackground(Clone)"));
			Play.Wait(() => Play.Has("StageDialog(Clone)"));
			Assert.True(Play.Has("StageDialog(Clone)"));
			Assert.False(Play.Has("NormalBackground(Clone)"));
			Assert.Equal(12, PlayerPrefs.GetInt("MaxLevel"));
			Assert.Equal(0, PlayerPrefs.GetInt("GameGrade12"));
			PackedSprite face = GameObject.Find("Bejeweled/MenuSystem/MenuGB/Dialog_bg").GetComponentInChildren<PackedSprite>();
			Assert.Equal("Animation" + new Tool().GetExpression(3), face.anim);
			Assert.Empty(Engine.Errors);
		}
	}
}
