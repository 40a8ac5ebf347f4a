/*
 * Plays PlayScene rounds in two ways. Some tests pick a swap from a copy of the board, drag it and
 * let the board settle, looping with a cap until a result dialog or key appears. Others write
 * cells into the board that Play.Board and Play.Lay return, set private counters and call private
 * steps of the core through Play.Set and Play.Call, then read the core's counters back. SwapFor
 * ranks swaps by how high they line up a wanted cell, and FullPower sends the button's animation
 * events by hand in the order the animation would.
 */
using System;
using UnityEngine;
using Xunit;

namespace Dig.Tests
{
	// Monster, boss and challenge rounds and the three tutorials. None waits on the wall clock: each takes a second or less.
	public class RoundTests
	{
		/// <summary>
		/// Read on every use, because loading the scene again gives a new core, as the Replay test
		/// checks.
		/// </summary>
		static DiamondCore Core { get { return Bejeweled.Diamond_core; } }

		// The swap that lines up a wanted cell nearest the top, else the lowest swap that makes a line.
		static int[] SwapFor(Func<long[,], int, int, bool> wanted)
		{
			// Swaps are tried and undone on a clone, so the search itself never touches the board
			// the core plays on.
			long[,] m = (long[,])Play.Board().Clone();
			// This fallback is null when no swap makes a line.
			int[] best = Play.FindSwap(true);
			// top starts below the board, so any wanted line counts at first. After that, a swap
			// only wins if it lines up a wanted cell on a strictly higher row, because rows are
			// scanned only while a < top.
			int top = 8;
			for (int i = 7; i >= 0; i--)
				for (int j = 0; j < 8; j++)
					foreach (int[] d in new[] { new[] { 0, 1 }, new[] { -1, 0 } })
					{
						// Shape gives -1 off the board, so the 1..6 check also drops the neighbour
						// above row 0 and the one right of column 7.
						int i2 = i + d[0], j2 = j + d[1], s = Play.Shape(m, i, j), s2 = Play.Shape(m, i2, j2);
						if (s < 1 || s > 6 || s2 < 1 || s2 > 6)
							continue;
						long t = m[i, j]; m[i, j] = m[i2, j2]; m[i2, j2] = t;
						// For example, once a swap lines up a wanted cell on row 5, top is 5, and
						// a later swap has to line one up on rows 0 to 4 to replace it.
						for (int a = 0; a < top; a++)
							for (int b = 0; b < 8; b++)
								if (wanted(m, a, b) && Play.Line(m, a, b))
								{
									top = a;
									best = new[] { i, j, i2, j2 };
								}
						t = m[i, j]; m[i, j] = m[i2, j2]; m[i2, j2] = t;
					}
			return best;
		}

		static bool Insect(long[,] m, int i, int j) { return (m[i, j] & DiamondCore.WITHMONSTER) != 0; }

		// A cell of the boss array over the relic, with dust left on it.
		static bool Dusty(int cell) { return (cell & 0x1f) > DiamondCore.WITHRELIC; }

		// FullPower's button, then its animation's events: a row each, then its end.
		static void FullPower()
		{
			Play.Event("FullPower(Clone)", "ClickFullPower");
			Game.Frames(2);
			// Event returns false once the object is gone, so the loop ends when the animation has
			// removed itself, or after 9 rows.
			for (int row = 0; row < 9 && Play.Event("FullPower(Clone)", "SoilBoom"); row++)
			{
				Game.Frames(2);
				Play.Event("FullPower(Clone)", "KillMe");
				Game.Frames(2);
			}
			Play.Settle();
		}

		[Fact]
		public void AMonsterRoundIsWonByKillingItsInsects()
		{
			Play.Round(2, "Level=2", "chip=4");
			int smashes = 0;
			for (int moves = 0; moves < 200 && !Play.Has("SuccessDialog0(Clone)"); moves++)
			{
				long[,] m = Play.Board();
				bool bossLow = false;
				// Checks whether the boss gem has come down into either of the two bottom rows.
				for (int j = 0; j < 8; j++)
					bossLow |= Play.Shape(m, 6, j) == DiamondCore.MONSTERBOSSDIAMOND || Play.Shape(m, 7, j) == DiamondCore.MONSTERBOSSDIAMOND;
				// FullPower is used only in that case. Otherwise the move is the one that lines up
				// an insect nearest the top.
				if (bossLow && Play.Has("FullPower(Clone)"))
				{
					FullPower();
					smashes++;
				}
				else
					Play.Swap(SwapFor(Insect));
			}
			Assert.True(Play.Has("SuccessDialog0(Clone)"));
			// Over the whole round, the boss reaches the bottom rows with FullPower ready exactly
			// once.
			Assert.Equal(1, smashes);
			Assert.Contains("Target/Text: Bugs: 20/20", Game.Show());
			Assert.Equal(25, PlayerPrefs.GetInt("MaxLevel"));
			// After a loss, the same grade key stays 0 and MaxLevel stays unchanged, as the
			// top-row test checks.
			Assert.InRange(PlayerPrefs.GetInt("GameGrade24"), 1, 3);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void CellsTwoFireBlastsClearTogetherCountOnce()
		{
			Play.Round(1, "Level=2", "chip=4");
			long[,] m = Play.Lay();
			// Two fire gems sit side by side. The eat-power insect is above the first one and the
			// coin gem is below the second, so each of these two cells is next to a single fire
			// gem.
			m[3, 3] = 2 | DiamondCore.WITHFIRE;
			m[3, 4] = 3 | DiamondCore.WITHFIRE;
			m[2, 3] = 4 | DiamondCore.WITHMONSTER | DiamondCore.WITHMONSTEREATPOWER;
			m[4, 4] = 4 | DiamondCore.WITHCOINDIAMOND;
			// The shown count of eat-power insects is set to match the one insect laid, so killing
			// it brings the count to 0.
			Play.Set("showEatPowerMonsterNum", 1);
			int coins = Game.Core<int>("showCoinNum"), kills = Core.GetKillMonsterNum();
			// The test expects one kill, 800 marks and one coin taken off, even though two fire
			// blasts go off together.
			Play.Call("FireClear", 3, 3);
			Assert.Equal(0, Game.Core<int>("showEatPowerMonsterNum"));
			Assert.Equal(800, Game.Core<int>("monsterAddMark"));
			Assert.Equal(kills + 1, Core.GetKillMonsterNum());
			Assert.Equal(coins - 1, Game.Core<int>("showCoinNum"));
		}

		// Gems that make no line, but the bottom line: these cells.
		static long[,] Bottom(params long[] cells)
		{
			// cells must hold 8 values, one for each column of row 7.
			long[,] m = Play.Lay(7);
			for (int j = 0; j < 8; j++)
				m[7, j] = cells[j];
			return m;
		}

		static int Insects(long[,] m, int i)
		{
			int n = 0;
			for (int j = 0; j < 8; j++)
				n += Insect(m, i, j) ? 1 : 0;
			return n;
		}

		[Fact]
		public void NewInsectsComeUpOnTheLowestFreeCellsEachOnItsOwn()
		{
			// 80 insects, a crazy attack from the 64th, an eat-power insect every 8 killed.
			Play.Round(1, "Level=4", "chip=4");
			const long I = 2 | DiamondCore.WITHMONSTER, F = 2 | DiamondCore.WITHFIRE;
			// One insect, on the bottom line's only free cell, a fire gem.
			Play.Set("monsterSpace", 0);
			// Column 5 is the only cell in the bottom row without an insect.
			long[,] m = Bottom(I, I, I, I, I, F, I, I);
			Play.Call("MakeNewMonster", false);
			Assert.True(Insect(m, 7, 5));
			// In a crazy attack two: the bottom line's only free cell, then one a line up.
			Play.Set("newMonsterNum", Game.Core<int>("crazyAttackMonsterNum"));
			m = Bottom(I, I, 2, I, I, I, I, I);
			Play.Call("MakeNewMonster", false);
			Assert.True(Insect(m, 7, 2));
			// Exactly one insect appears in row 6.
			Assert.Equal(1, Insects(m, 6));
			// A stored eat-power insect comes with an ordinary one once three eat-power insects show.
			Play.Set("willAddEatPowerMonsterNum", 1);
			Play.Set("showEatPowerMonsterNum", 2);
			// Two free cells in the bottom row, columns 2 and 5, and both are filled, so the row
			// ends with 8 insects.
			m = Bottom(I, I, 2, I, I, 2, I, I);
			Play.Call("MakeNewMonster", false);
			Assert.Equal(8, Insects(m, 7));
			// Neither the stored eat-power insect nor the ordinary one comes up as the boss gem.
			foreach (long cell in m)
				Assert.NotEqual(DiamondCore.MONSTERBOSSDIAMOND, cell & DiamondCore.GETSHAPE);
		}

		[Fact]
		public void InTheMonsterGuideTheFullPowerWaitsForTheBugKing()
		{
			// Level 2 chip 1 is the monster guide, as in the tutorial theory. AddTime=3 supplies
			// the three flasks used below.
			Play.Round(1, "Level=2", "chip=1", "AddTime=3");
			for (int step = 0; step < 2; step++)
			{
				// The guide's arrow cells give the only move it accepts.
				Play.Swap(new[] { Core.lineArrow1, Core.columnArrow1, Core.lineArrow2, Core.columnArrow2 });
				Game.Command("send Disappear4Second");
				Game.Frames(10);
			}
			for (int flask = 0; flask < 3; flask++)
			{
				Game.Command("send Detonator");
				Game.Frames(60);
			}
			for (int moves = 0; moves < 5 && !Play.Has("FullPower(Clone)"); moves++)
				Play.Swap(Play.FindSwap(true));
			// Pressing FullPower too early shows the fall-ground note instead of firing.
			Play.Event("FullPower(Clone)", "ClickFullPower");
			Game.Frames(10);
			Assert.Contains(StringTable.monsterGuideFallGround[0, 0], Game.Show());
			Game.Command("send OnCancel");
			Game.Frames(20);
			long[,] before = (long[,])Play.Board().Clone();
			Play.Swap(Play.FindSwap(true));
			// Afterwards a normal move still changes the board and FullPower is still on screen,
			// so the early press did not use it up.
			Assert.NotEqual(before, Play.Board());
			Assert.True(Play.Has("FullPower(Clone)"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void AnInsectReachingTheTopRowLosesTheMonsterRound()
		{
			Play.Round(1, "Level=2", "chip=4", "MaxLevel=24");
			// The moves ignore insects, so play goes on until the result dialog appears.
			for (int moves = 0; moves < 100 && !Play.Has("StageDialog(Clone)"); moves++)
				Play.Swap(Play.FindSwap(true));
			Assert.True(Play.Has("StageDialog(Clone)"));
			bool onTop = false;
			for (int j = 0; j < 8; j++)
				onTop |= Insect(Play.Board(), 0, j);
			Assert.True(onTop);
			// After the loss, MaxLevel keeps the 24 it started with and the grade stays 0.
			Assert.Equal(24, PlayerPrefs.GetInt("MaxLevel"));
			Assert.Equal(0, PlayerPrefs.GetInt("GameGrade24"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void ABossRoundIsWonWithTheRelicOnceItsAnimationEnds()
		{
			// Chip 8 is a boss round, as in the BossGuide tutorial row.
			Play.Round(1, "Level=2", "chip=8", "MaxLevel=28");
			int[,] dust = Core.GetBossArray();
			// Each move lines up the dusty cell nearest the top, until the round writes
			// StageBouns.
			for (int moves = 0; moves < 100 && !PlayerPrefs.HasKey("StageBouns"); moves++)
				Play.Swap(SwapFor((m, i, j) => Dusty(dust[i, j])));
			Assert.Equal(1, PlayerPrefs.GetInt("StageBouns"));
			foreach (int cell in dust)
				Assert.False(Dusty(cell));
			// The number of cells that still have a dust shape must equal the number of Dust
			// objects whose inner renderer is on.
			int dustLeft = 0, dustShown = 0;
			foreach (int cell in dust)
				dustLeft += (cell & DiamondCore.GETDUSTSHAPE) != 0 ? 1 : 0;
			foreach (GameObject d in Engine.Scene())
				dustShown += d.name == "Dust(Clone)" && d.transform.FindChild("Dust").renderer.enabled ? 1 : 0;
			Assert.Equal(dustLeft, dustShown);
			// Until the relic's animation sends KillMe, there is no dialog and MaxLevel stays at
			// 28. Afterwards it is 31.
			Assert.False(Play.Has("SuccessDialog0(Clone)"));
			Assert.Equal(28, PlayerPrefs.GetInt("MaxLevel"));
			Play.Event("Relic(Clone)", "KillMe");
			Game.Frames(2);
			Assert.True(Play.Has("SuccessDialog0(Clone)"));
			Assert.Equal(31, PlayerPrefs.GetInt("MaxLevel"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void AChallengeRoundSavesItsBestScoreAndEndsAtTheTitle()
		{
			// LevelMode=2 keeps its record under CurrentRecord2, which starts at 7.
			Play.Round(1, "ChallengeMode=1", "LevelMode=2", "CurrentRecord2=7");
			for (int moves = 0; moves < 100 && !Play.Has("StageDialog(Clone)"); moves++)
			{
				// StartOK is sent on every move in case the eat-power dialog is showing. When it
				// is not, Event does nothing.
				Play.Event("ShowEatPower(Clone)", "StartOK");
				Play.Swap(Play.FindSwap(true));
			}
			int score = PlayerPrefs.GetInt("GameScore");
			Assert.True(score > 7);
			// The new best score replaces the old record of 7.
			Assert.Equal(score, PlayerPrefs.GetInt("CurrentRecord2"));
			Game.Command("send BackMenu");
			Game.Frames(60);
			Assert.Equal("GUI_1", Engine.SceneName);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void AComboScoresTheMarksItShows()
		{
			Play.Round(1, "ChallengeMode=1", "LevelMode=1");
			long[,] m = Play.Lay();
			// Lay gives row 0 the shapes 2,4,3,2,4,3,2,4, so three shape-1 gems in columns 0 to 2
			// make a line of exactly three.
			m[0, 0] = m[0, 1] = m[0, 2] = 1;
			// The combo count is set before the check, so the clear is scored as part of a combo.
			Play.Set("currentComboHits", 1);
			int score = Core.GetMarkChallenge();
			Play.Call("TotalCheckAndClear");
			int shown = 0;
			foreach (int mark in Game.Core<int[,]>("challengeMarkArray"))
				shown += mark;
			// The marks shown on the board add up to 250, and the challenge score grows by exactly
			// that amount.
			Assert.Equal(250, shown);
			Assert.Equal(score + shown, Core.GetMarkChallenge());
		}

		[Theory]
		[InlineData("1", "1", "DigGuide")]
		[InlineData("2", "1", "MonsterGuide")]
		[InlineData("1", "8", "BossGuide")]
		public void ATutorialsFirstStepTakesOnlyTheGuidedMove(string level, string chip, string guide)
		{
			Play.Round(1, "Level=" + level, "chip=" + chip);
			Assert.True(Play.Has(guide + "0(Clone)") && Play.Has("Arrow(Clone)") && Play.Has("SpotLight(Clone)"));
			long[,] before = (long[,])Play.Board().Clone();
			// Cells are 4 units apart with y pointing down, so this drags cell (0,0) onto (0,1),
			// which is not the guided move. It leaves no Mouse and no change on the board.
			Game.Drag(0, 0, 4, 0);
			Play.Settle();
			Assert.False(Play.Has("Mouse(Clone)"));
			Assert.Equal(before, Play.Board());
			// The guided move moves the guide from step 0 to step 1.
			Play.Swap(new[] { Core.lineArrow1, Core.columnArrow1, Core.lineArrow2, Core.columnArrow2 });
			Assert.True(Play.Has(guide + "1(Clone)") && !Play.Has(guide + "0(Clone)"));
			Assert.NotEqual(before, Play.Board());
			Assert.Empty(Engine.Errors);
		}
	}
}
