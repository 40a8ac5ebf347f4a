/*
 * Drives the level select scene from saved keys: MaxLevel sets which chips and stages are open,
 * GameGrade keys the stars and the mystical level, Coin the airplane's price. Chips are pressed by
 * sending their event to a stage, and the keys they write and the scene they load are checked.
 */
using UnityEngine;
using Xunit;

namespace Dig.Tests
{
	public class LevelSelectTests
	{
		/// <summary>
		/// A stage is the Effect on LevelManeg/LevelN; its chip buttons are LittleLevels, which
		/// Chip indexes from 1.
		/// </summary>
		static Effect Stage(int level) { return GameObject.Find("LevelManeg/Level" + level).GetComponent<Effect>(); }
		static UIButton Chip(int level, int chip) { return Stage(level).LittleLevels[chip - 1].GetComponent<UIButton>(); }

		[Fact]
		public void ChipButtonsFollowMaxLevel()
		{
			Play.Start("levelSelect", "MaxLevel=23", "GameGrade21=3");
			Game.Frames(1);
			for (int chip = 1; chip <= 8; chip++)
			{
				// With MaxLevel=23, chips 1 to 3 of stage 2 are at state 0 and the rest at state
				// 2, as is every chip of stage 3.
				Assert.Equal(chip <= 3 ? 0 : 2, Chip(2, chip).state);
				Assert.Equal(2, Chip(3, chip).state);
			}
			Assert.Equal(0.5f, Stage(2).LittleLevels[0].renderer.material.GetFloat("_isUser"));
			// An open stage shows its airplane at full scale and hides its lock at zero scale;
			// stage 3 keeps its lock.
			Assert.Equal(Vector3.zero, Stage(2).Lock.transform.localScale);
			Assert.Equal(Vector3.one, Stage(2).Airplane.transform.localScale);
			Assert.Equal(Vector3.one, Stage(3).Lock.transform.localScale);
			Star[] stars = Stage(2).GetComponentsInChildren<Star>();
			Assert.Equal(3, stars.Length);
			Assert.Same(stars[0].StarState, stars[0].Stars[2].renderer.material.mainTexture);
			Assert.NotSame(stars[1].StarState, stars[1].Stars[0].renderer.material.mainTexture);
			Assert.Contains("LevelName: " + StringTable.LevelName[0, 1], Game.Show());
			Assert.Contains("LevelTip: " + StringTable.LevelTip[0, 1], Game.Show());
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void ChoosingAChipWritesItsKeysAndStartReachesPlayScene()
		{
			Play.Start("levelSelect", "MaxLevel=22", "GameTime22=75", "MaxCombo22=9");
			Game.Frames(1);
			// Chip 3 is past MaxLevel 22, so it only brings up the tip dialog, which is cancelled
			// before chip 2 is chosen.
			Game.Send("Level2", "LittleLevelEvent_3", null);
			Game.Frames(1);
			Assert.Contains(StringTable.LittleLevelTip[0], Game.Show());
			Game.Send("Dialog(Clone)", "OnCancel", null);
			Game.Send("Level2", "LittleLevelEvent_2", null);
			Game.Frames(1);
			Assert.Equal(2, PlayerPrefs.GetInt("Level"));
			Assert.Equal(2, PlayerPrefs.GetInt("chip"));
			Assert.Equal(0, PlayerPrefs.GetInt("ChallengeMode", -1));
			// The mode is read from Tool.levelMode at [stage - 1, chip - 1].
			Assert.Equal(new Tool().levelMode[1, 1], PlayerPrefs.GetInt("LevelMode"));
			// GameTime22=75 is shown as minutes and seconds: 75 s gives 1'15".
			Assert.Contains("1'15\"", Game.Show());
			Assert.Contains("X9", Game.Show());
			Game.Send(null, "ClickStart", null);
			// Sixty frames let the loading animation reach LoadAnimationFinish and load the round.
			Game.Frames(60);
			Assert.Equal("PlayScene", Engine.SceneName);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void PayingTheAirplaneUnlocksTheStageOrOffersTheGoldExchange()
		{
			Play.Start("levelSelect", "MaxLevel=21", "Coin=2500");
			Game.Frames(1);
			Game.Send("Level2", "ClickAirplane", null);
			// While the pay dialog is open, the chip buttons are disabled.
			Assert.False(Chip(1, 1).controlIsEnabled);
			Game.Send("Dialog(Clone)", "OK", null);
			Game.Frames(10);
			// Paying takes 2000 of the 2500 coins and records stage 2 in LevelLock.
			Assert.Equal(500, PlayerPrefs.GetInt("Coin"));
			Assert.Equal(2, PlayerPrefs.GetInt("LevelLock"));
			Assert.True(Chip(1, 1).controlIsEnabled);
			Assert.True(Stage(2).Airplane.transform.position.y > 0);

			// Too few coins: the dialog shows the travel cost, and OK fades to the gold exchange,
			// with Coin unchanged.
			Play.Start("levelSelect", "MaxLevel=21", "Coin=100");
			Game.Frames(1);
			Game.Send("Level2", "ClickAirplane", null);
			Game.Frames(1);
			Assert.Contains(StringTable.TravellExpence[0, 0], Game.Show());
			Game.Send("Dialog(Clone)", "OK", null);
			Game.Frames(1);
			// The fade's end is sent by hand; it loads the scene.
			Game.Send(null, "LoadAnimationFinish", null);
			Game.Frames(1);
			Assert.Equal("GlodExchange", Engine.SceneName);
			Assert.Equal(100, PlayerPrefs.GetInt("Coin"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void TheMysticalLevelOpensOnThreeStarsForAllEightChips()
		{
			// All eight chips of stage 1 at three stars open MysticalLevel1, which makes chip 9 of
			// that stage selectable.
			Play.Start("levelSelect", "MaxLevel=21", "GameGrade11=3", "GameGrade12=3", "GameGrade13=3", "GameGrade14=3",
				"GameGrade15=3", "GameGrade16=3", "GameGrade17=3", "GameGrade18=3", "GameGrade21=3");
			Game.Frames(1);
			Assert.Equal(1, PlayerPrefs.GetInt("MysticalLevel1"));
			Assert.False(PlayerPrefs.HasKey("MysticalLevel2"));
			Game.Send("Level1", "LittleLevelEvent_9", null);
			Assert.Equal(9, PlayerPrefs.GetInt("chip"));
			Assert.Empty(Engine.Errors);
		}
	}
}
