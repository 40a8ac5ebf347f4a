/*
 * Plays dig rounds through Play's helpers, which read and lay the core's board, swap gems and wait
 * out frames. The tests check swapping, clearing and refilling, winning and losing with the keys
 * each writes, the grade, and two special gems called directly on a laid board.
 */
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
			// A cleared line of three is the least a matching swap can change, so at least three
			// cells must differ after refill; the earlier check proves none is left empty.
			Assert.True(changed >= 3);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void ASwapThatMakesNoLineIsSwappedBack()
		{
			Play.Round("Level=1", "chip=2");
			long[,] before = (long[,])Play.Board().Clone();
			Play.Swap(Play.FindSwap(false));
			// A swap that makes no line must leave every cell as it was before.
			Assert.True(Play.Same(before));
		}

		[Fact]
		public void ReachingTheDepthGoalWinsAndSaves()
		{
			Play.Round("Level=1", "chip=2");
			// Swaps until the win writes MaxLevel, capped at 300 moves so a stuck board fails the
			// test instead of looping.
			for (int moves = 0; moves < 300 && !PlayerPrefs.HasKey("MaxLevel"); moves++)
				Play.Swap(Play.FindSwap(true));
			Game.Frames(2);
			Assert.True(Bejeweled.Diamond_core.GetDepth() >= 60);
			// The expected value is 13 after winning level 1, chip 2, whose keys carry the suffix
			// 12.
			Assert.Equal(13, PlayerPrefs.GetInt("MaxLevel"));
			Assert.InRange(PlayerPrefs.GetInt("GameGrade12"), 1, 3);
			Assert.True(PlayerPrefs.HasKey("GameTime12") && PlayerPrefs.HasKey("MaxCombo12"));
			Assert.True(Play.Has("SuccessDialog0(Clone)"));
			Assert.Equal(PlayerPrefs.GetInt("GameDepth"), Bejeweled.Diamond_core.GetDepth());
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void TheGradeWeighsTheTimeLeftAgainstTheDepthGoal()
		{
			// 45 seconds left on a 60 m goal: 61 + 45 - (480 - 60) * 12 / 480 = 96, one star.
			Play.Round("Level=1", "chip=2", "DebugAddTime=-55");
			Assert.Equal(1, Bejeweled.Diamond_core.GetGameGrade());
		}

		[Fact]
		public void AThunderGemsCellSweptByItsLineAndColumnFliesItsCoinOnce()
		{
			Play.Round("Level=1", "chip=2");
			long[,] m = Play.Lay();
			m[3, 3] = 2 | DiamondCore.WITHTHUNDER | DiamondCore.WITHCOINDIAMOND;
			int shown = Game.Core<int>("showCoinNum");
			Play.Call("ThunderClear", 3, 3);
			// The cell is swept by both its line and its column, yet the coin count shown drops by
			// exactly one.
			Assert.Equal(shown - 1, Game.Core<int>("showCoinNum"));
		}

		[Fact]
		public void AMysteryOfValueThreeTakesTheRarestAndTheCommonestGems()
		{
			Play.Round("Level=1", "chip=2");
			Bejeweled.Diamond_core.mysterDiamondValue = 3;
			long[,] m = Play.Lay();
			// Of the 32 gems: 2 of shape 2 (the rarest), 16 of shape 3 (the commonest), 7 each of shapes 1 and 4.
			for (int j = 0; j < 8; j++)
			{
				m[0, j] = m[1, j] = 3;
				m[2, j] = j < 2 ? 2 : j < 5 ? 1 : 4;
				m[3, j] = j < 4 ? 1 : 4;
			}
			Play.Call("SymbolMystery", 0, 0);
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 8; j++)
				{
					bool taken = (m[i, j] & DiamondCore.MYSTERYDIAMONDMENBER) != 0;
					// Every gem of shape 2 or 3 must be marked, and no gem of shape 1 or 4.
					Assert.Equal(Play.Shape(m, i, j) == 2 || Play.Shape(m, i, j) == 3, taken);
				}
		}

		[Fact]
		public void RunningOutOfTimeLosesKeepsMaxLevelAndEndsTheMusic()
		{
			// MaxLevel=12 means this chip is not yet beaten, so the loss must leave MaxLevel at 12
			// and GameGrade12 at 0.
			Play.Round("Level=1", "chip=2", "MaxLevel=12", "DebugAddTime=-98");
			Assert.True(Play.Has("NormalBackground(Clone)"));
			Play.Wait(() => Play.Has("StageDialog(Clone)"));
			Assert.True(Play.Has("StageDialog(Clone)"));
			Assert.False(Play.Has("NormalBackground(Clone)"));
			Assert.Equal(12, PlayerPrefs.GetInt("MaxLevel"));
			Assert.Equal(0, PlayerPrefs.GetInt("GameGrade12"));
			// The dialog face must play the animation named for Tool's expression 3.
			PackedSprite face = GameObject.Find("Bejeweled/MenuSystem/MenuGB/Dialog_bg").GetComponentInChildren<PackedSprite>();
			Assert.Equal("Animation" + new Tool().GetExpression(3), face.anim);
			Assert.Empty(Engine.Errors);
		}
	}
}
