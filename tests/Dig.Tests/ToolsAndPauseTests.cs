/*
 * Tests the play-scene tools (Magical, Jump, Detonator, Bomber, Shuffle, SetHint) and the pause
 * and result menus through console commands and PlayerPrefs. Most tool tests use a tool once,
 * check that the board or clock changed and that its count ran down, then press it again and check
 * that nothing changed. Some also check that the refusal sound played. The menu tests send their
 * buttons through Answer and then check the scene loaded, the coins and the saved keys.
 */
using System.Threading;
using UnityEngine;
using Xunit;

namespace Dig.Tests
{
	public class ToolsAndPauseTests
	{
		// A tool's button (or a tap), its animation (a shuffle's takes 33 frames), then the board comes to rest.
		static void Press(string command)
		{
			Game.Command(command);
			// 40 frames covers the 33 frames of the shuffle animation before Settle waits for the
			// board to rest.
			Game.Frames(40);
			Play.Settle();
		}

		/// <summary>
		/// Gives a clone, so the copy keeps the old shapes while the board changes.
		/// </summary>
		static long[,] Copy() { return (long[,])Play.Board().Clone(); }

		/// <summary>
		/// The test treats the Sound25 source playing as a refused press.
		/// </summary>
		static bool Refused() { return GameObject.Find("Sound/Sound25").GetComponent<AudioSource>().isPlaying; }

		static void Answer(string command)
		{
			Game.Command(command);
			Game.Frames(10);
		}

		[Fact]
		public void MagicalMakesAPowerGemThatGoesOff()
		{
			Play.Round("Level=1", "chip=2", "MagicalJewel=1");
			long[,] before = Copy();
			Press("send Magical");
			Assert.Equal(0, PlayerPrefs.GetInt("MagicalJewel"));
			Assert.False(Play.Same(before));
			// Index 9 of the rewards array counts this one use.
			Assert.Equal(1, Bejeweled.Diamond_core.GetRewardsArray()[9]);
			before = Copy();
			Press("send Magical");
			Assert.True(Play.Same(before));
			Assert.Empty(Engine.Errors);
		}

		static void Jump()
		{
			Game.Command("send JumpChangeSingleMove");
			Game.Command("tap 0 0");
			Press("tap 28 -12");
		}

		[Fact]
		public void JumpSwapsTheNextTwoTappedGemsOnce()
		{
			Play.Round("Level=1", "chip=2", "JumpExchange=1");
			long[,] before = Copy();
			Jump();
			Assert.Equal(Play.Shape(before, 3, 7), Play.Shape(Play.Board(), 0, 0));
			Assert.Equal(Play.Shape(before, 0, 0), Play.Shape(Play.Board(), 3, 7));
			// With the only jump used, the count is 0 and the tool's counter text is gone.
			Assert.Equal(0, PlayerPrefs.GetInt("JumpExchange"));
			Assert.DoesNotContain("JumpChangeSingleMove/Text", Game.Show());
			before = Copy();
			Jump();
			Assert.True(Play.Same(before));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void DetonatorsPowerGemAddsThirtySeconds()
		{
			Play.Round("Level=1", "chip=2", "AddTime=1");
			int time = Bejeweled.Diamond_core.GetGameTime();
			// The flask's power gem needs about 50 frames to add its time. The range allows a
			// second of drift either way.
			Answer("send Detonator");
			Game.Frames(50);
			Assert.InRange(Bejeweled.Diamond_core.GetGameTime(), time + 29, time + 31);
			Assert.Equal(0, PlayerPrefs.GetInt("AddTime"));
			time = Bejeweled.Diamond_core.GetGameTime();
			Answer("send Detonator");
			Game.Frames(50);
			// With no flask left, the time does not go up, though the clock may drop a second.
			Assert.InRange(Bejeweled.Diamond_core.GetGameTime(), time - 1, time);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void BomberRemovesTheNextTappedGemOnce()
		{
			Play.Round("Level=1", "chip=2");
			long[,] before = Copy();
			Press("send Bomber");
			// Taps cell (2,2), which is 8 units right and 8 units down.
			Press("tap 8 -8");
			Assert.False(Play.Same(before));
			Assert.Equal(0, Bejeweled.Diamond_core.GetClearSingleMove());
			// The bomb goes off near the gem it flew to.
			Vector3 boom = GameObject.Find("Boom3(Clone)").transform.position;
			Assert.True(Vector3.Distance(boom, new Vector3(8, -8, 0)) < 1.5f);
			before = Copy();
			Press("send Bomber");
			Press("tap 8 -8");
			Assert.True(Play.Same(before));
			Assert.True(Refused());
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void ShuffleReshufflesOnce()
		{
			Play.Round("Level=1", "chip=2");
			long[,] before = Copy();
			// Shuffling uses the only shuffle, so the count and its label both read 0.
			Press("send Shuffle");
			Assert.False(Play.Same(before));
			Assert.Equal(0, Bejeweled.Diamond_core.GetShuffleNum());
			Assert.Contains("Shuffle/Text: 0", Game.Show());
			// Lines the new board makes clear on while the board takes input (up to about 100 frames).
			Game.Frames(60);
			before = Copy();
			Press("send Shuffle");
			Assert.True(Play.Same(before));
			Assert.True(Refused());
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void SetHintMarksAMoveAndCountsOnlyANewSpot()
		{
			Play.Round("Level=1", "chip=2");
			// Two presses in a row hint the same spot, and the count still has 1 left.
			Press("send SetHint");
			Press("send SetHint");
			Assert.Equal(1, Bejeweled.Diamond_core.GetHintSingleMove());
			long[,] m = Play.Board();
			int hinted = 0;
			foreach (long cell in m)
				if ((cell & DiamondCore.WITHHINT) != 0)
					hinted++;
			Assert.True(hinted > 0);
			// A move changes the board, so the next press marks a new spot and uses the last hint.
			// The press after that is refused.
			Play.Swap(Play.FindSwap(true));
			Press("send SetHint");
			Assert.Equal(0, Bejeweled.Diamond_core.GetHintSingleMove());
			Press("send SetHint");
			Assert.True(Refused());
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void PauseStopsTheClockAndSavesTheSwitches()
		{
			// DebugAddTime=-98 gives a round short enough for the clock to end it within Wait's
			// 400 ten-millisecond steps. The pause must hold it back through 1.5 seconds.
			Play.Round("Level=1", "chip=2", "DebugAddTime=-98");
			Answer("send Pause");
			Answer("send MusicBtn");
			Answer("send SoundBtn");
			// Each switch writes 1 when pressed, and the music stops playing.
			Assert.Equal(1, PlayerPrefs.GetInt("GameMusic"));
			Assert.Equal(1, PlayerPrefs.GetInt("GameSound"));
			Assert.False(GameObject.Find("Music0(Clone)").GetComponent<AudioSource>().isPlaying);
			Thread.Sleep(1500);
			Game.Frames(30);
			Assert.False(Play.Has("StageDialog(Clone)"));
			Answer("send BackToGame");
			Play.Wait(() => Play.Has("StageDialog(Clone)"));
			Assert.True(Play.Has("StageDialog(Clone)"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void BuyingInThePauseMenuCostsCoinsAndStopsAtTheLimit()
		{
			Play.Round("Level=1", "chip=2", "Coin=2000", "MagicalJewel=5");
			Answer("send Pause");
			// MagicalJewel is already 5, so this buy stops at the limit note and the count stays
			// 5.
			Answer("send MagicGem");
			Assert.Contains(StringTable.MerchandiseUpperLimit[0], Game.Show());
			Answer("sendto Dialog(Clone) OnCancel");
			Answer("send JumpGem");
			Answer("send OK");
			// The jump gem costs 1500 of the 2000 coins.
			Assert.Equal(500, PlayerPrefs.GetInt("Coin"));
			Assert.Equal(1, PlayerPrefs.GetInt("JumpExchange"));
			Assert.Equal(5, PlayerPrefs.GetInt("MagicalJewel"));
			Assert.Contains("JumpChangeSingleMove/Text: 1", Game.Show());
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void TooFewCoinsInThePauseMenuOfferTheGoldExchange()
		{
			Play.Round("Level=1", "chip=2", "Coin=2000");
			Answer("send Pause");
			Answer("send PowerFlask");
			// 2000 coins are too few for the flask, so the exchange offer shows. Accepting it goes
			// to GlodExchange with BackTo set to GUI_1, and the coins and AddTime stay unchanged.
			Answer("send OK");
			Assert.Contains(StringTable.BackChange[0], Game.Show());
			Answer("send OK");
			Game.Frames(50);
			Assert.Equal("GlodExchange", Engine.SceneName);
			Assert.Equal("GUI_1", PlayerPrefs.GetString("BackTo"));
			Assert.Equal(2000, PlayerPrefs.GetInt("Coin"));
			Assert.Equal(0, PlayerPrefs.GetInt("AddTime"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void ReplayInThePauseMenuStartsTheChipAgain()
		{
			Play.Round("Level=1", "chip=2");
			DiamondCore core = Bejeweled.Diamond_core;
			Answer("send Pause");
			Answer("send Replay");
			// Replay loads the round again, so the scene has a new core object.
			Assert.NotSame(core, Bejeweled.Diamond_core);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void BackToTitleSavesTheRoundAndGoesToLevelSelect()
		{
			Play.Round("Level=1", "chip=2");
			Play.Swap(Play.FindSwap(true));
			Answer("send Pause");
			Answer("send BackToTitle");
			Answer("send Yes");
			Game.Frames(50);
			Assert.Equal("levelSelect", Engine.SceneName);
			// After one move, going back to the title still writes the round's Rewards3 value,
			// which falls between 3 and 64.
			Assert.InRange(PlayerPrefs.GetInt("Rewards3"), 3, 64);
			Assert.Equal(0, PlayerPrefs.GetInt("StageBouns"));
			Assert.Empty(Engine.Errors);
		}

		[Theory]
		[InlineData(2, "NextStage", "PlayScene", 3, "")]
		[InlineData(7, "NextStage", "levelSelect", 7, "")]
		[InlineData(2, "Shop", "Shop", 2, "PlayScene")]
		public void TheResultDialogLeadsOn(int chip, string button, string scene, int chipAfter, string backTo)
		{
			// Cases: from chip 2, NextStage plays chip 3. From chip 7, it goes to levelSelect and
			// chip stays 7. Shop opens with BackTo set to PlayScene. When BackTo is unset,
			// GetString gives the empty string.
			Play.Round("Level=1", "chip=" + chip, "DebugAddTime=-98");
			Play.Wait(() => Play.Has("StageDialog(Clone)"));
			Answer("send " + button);
			Game.Frames(50);
			Assert.Equal(scene, Engine.SceneName);
			Assert.Equal(chipAfter, PlayerPrefs.GetInt("chip"));
			Assert.Equal(backTo, PlayerPrefs.GetString("BackTo"));
			Assert.Empty(Engine.Errors);
		}
	}
}
