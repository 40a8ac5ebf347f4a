/*
 * Drives the main menu, Setting, Help and GlodExchange scenes by sending button methods to every
 * object that has them. The tests check the fade before each scene change, the ChallengeMode,
 * LevelMode, BackTo, sound, language and rating keys each press writes, and the package the ad
 * link passes on. A scene only changes once LoadAnimationFinish is sent or the loading frames run
 * out.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Dig.Tests
{
	public class MainMenuTests
	{
		/// <summary>
		/// A null target reaches every object whose scripts have the method.
		/// </summary>
		static void Send(string method) { Game.Send(null, method, null); }
		static bool PlayEnabled() { return GameObject.Find("MainMenu/Play").GetComponent<UIButton>().controlIsEnabled; }

		[Theory]
		[InlineData("Play", "levelSelect", 0, "PlayScene")]
		[InlineData("Collection", "Reward", 1, "GUI_1")]
		[InlineData("OnShop", "Shop", 1, "GUI_1")]
		[InlineData("OnHelp", "Help", 1, "PlayScene")]
		[InlineData("OnSetting", "Setting", 1, "PlayScene")]
		public void MenuButtonFadesToItsScene(string button, string scene, int challengeMode, string backTo)
		{
			Play.Start("GUI_1", "ChallengeMode=1");
			Game.Frames(1);
			PlayerPrefs.SetString("BackTo", "PlayScene"); // as a round left it: the press itself writes GUI_1 where it goes to the menu
			Send(button);
			Game.Frames(1);
			// Once pressed, the Play button stays disabled while the fade runs, and the scene has
			// not changed yet.
			Assert.False(PlayEnabled());
			Assert.Equal("GUI_1", Engine.SceneName);
			Send("LoadAnimationFinish");
			Game.Frames(1);
			Assert.Equal(scene, Engine.SceneName);
			// Only Play resets ChallengeMode to 0; the other buttons keep the 1 given at start.
			Assert.Equal(challengeMode, PlayerPrefs.GetInt("ChallengeMode"));
			// Collection and Shop write GUI_1 into BackTo, while Play, Help and Setting leave
			// PlayScene as it was.
			Assert.Equal(backTo, PlayerPrefs.GetString("BackTo"));
			Assert.Empty(Engine.Errors);
		}

		[Theory]
		[InlineData("MiningExploration", 1)]
		[InlineData("MonsterAtaack", 2)]
		public void ChallengeLoadsPlaySceneInItsMode(string mode, int levelMode)
		{
			Play.Start("GUI_1", "Language=1");
			Game.Frames(1);
			Send("Challenge");
			Send(mode);
			Game.Frames(1);
			// Language=1 picks the second loading screen, whose Word text must be filled in.
			Assert.NotEqual("", GameObject.Find("Loading1(Clone)/Word").GetComponent<TextMesh>().text);
			Game.Frames(60);
			Assert.Equal("PlayScene", Engine.SceneName);
			Assert.Equal(1, PlayerPrefs.GetInt("ChallengeMode"));
			Assert.Equal(levelMode, PlayerPrefs.GetInt("LevelMode"));
			Assert.Equal(levelMode == 2, Bejeweled.Diamond_core.isMonsterMode);
			Assert.Empty(Engine.Errors);
		}

		[Theory]
		[InlineData("GUI_1", "SetSound", "GameSound")]
		[InlineData("GUI_1", "SetMusic", "GameMusic")]
		[InlineData("Setting", "MusicState", "GameMusic")]
		[InlineData("Setting", "SoundState", "GameSound")]
		[InlineData("Setting", "Reminder", "Reminder")]
		[InlineData("Setting", "ShareState", "Share")]
		public void SwitchSavesItsKeyAndFlipsBack(string scene, string method, string key)
		{
			Play.Start(scene, key + "=1");
			Game.Frames(1);
			// Starting at 1, the first press saves 0 and the second saves 1 again.
			foreach (int expected in new[] { 0, 1 })
			{
				Send(method);
				Game.Frames(1);
				Assert.Equal(expected, PlayerPrefs.GetInt(key));
				// The menu music must be playing exactly when GameMusic is 0, whichever switch is
				// pressed.
				Assert.Equal(PlayerPrefs.GetInt("GameMusic") == 0, GameObject.Find("MenuMusic").GetComponent<AudioSource>().isPlaying);
			}
			Assert.Empty(Engine.Errors);
		}

		[Theory]
		[InlineData("GUI_1", "MainMenu")]
		[InlineData("Setting", "Setting")]
		public void ChinaSavesLanguageAndSwapsThePage(string scene, string page)
		{
			Play.Start(scene, "Language=0");
			Game.Frames(1);
			Send("Language_China");
			Game.Frames(1);
			Assert.Equal(1, PlayerPrefs.GetInt("Language"));
			Assert.False(Play.Has(page));
			// The page is replaced by its language-1 copy, so the original object is gone.
			Assert.True(Play.Has(page + "1(Clone)"));
			Assert.Empty(Engine.Errors);
		}

		[Theory]
		[InlineData("RateNow", 2)]
		[InlineData("RateNo", 3)]
		[InlineData("RateNext", 1)]
		public void RatingShowsOnItsPeriodAndSavesTheAnswer(string answer, int saved)
		{
			// Resets the static flag so the menu checks for the rating dialog as on a first show.
			typeof(MainMenu).GetField("firstShow", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true); // a new run
			Play.Start("GUI_1", "EvaluationShow=1", "EvaluationShowTimePeriod=30");
			Game.Frames(10);
			Assert.True(Play.Has("Evaluation0(Clone)"));
			Assert.False(PlayEnabled());
			Send(answer);
			Game.Frames(10);
			// Each answer saves its own value: RateNow 2, RateNo 3, RateNext 1.
			Assert.Equal(saved, PlayerPrefs.GetInt("EvaluationShow"));
			Assert.False(Play.Has("Evaluation0(Clone)"));
			Assert.True(PlayEnabled());
			Assert.Empty(Engine.Errors);
		}

		[Theory]
		[InlineData("Setting")]
		[InlineData("Help")]
		public void BackFadesToMainMenu(string scene)
		{
			Play.Start(scene);
			Game.Frames(1);
			Send("Back");
			Game.Frames(1);
			Send("LoadAnimationFinish");
			Game.Frames(1);
			Assert.Equal("GUI_1", Engine.SceneName);
			Assert.Empty(Engine.Errors);
		}

		[Theory]
		[InlineData(0, "com.jb.spikeBear")]
		[InlineData(1, "com.jb.spikeBear.china")]
		public void LinkAdHandsThePhoneThePackageOfTheLanguage(int language, string package)
		{
			Play.Start("GUI_1", "Language=" + language);
			Game.Frames(1);
			// AndroidPlugin writes the package it does not open to the console. Standard output is
			// captured for the send and restored in finally, even if the send throws.
			TextWriter console = Console.Out;
			var printed = new StringWriter();
			Console.SetOut(printed);
			try
			{
				Send("LinkAd");
			}
			finally
			{
				Console.SetOut(console);
			}
			Assert.Contains(", " + package + " not opened", printed.ToString());
		}

		[Fact]
		public void ReturnMainMenuLoadsSceneZero()
		{
			Play.Start("GlodExchange");
			// The GlodExchange scene holds only the Back object with returnmain, so no frame is
			// needed before the send.
			Send("ReturnMainMenu");
			Game.Frames(1);
			Assert.Equal("GUI_1", Engine.SceneName);
		}

		[Fact]
		public void HelpShowsTheChosenPage()
		{
			Play.Start("Help", "DebugAddTime=60");
			Game.Frames(1);
			// Opening Help resets DebugAddTime to 0.
			Assert.Equal(0, PlayerPrefs.GetInt("DebugAddTime"));
			Assert.True(Play.Has("About(Clone)"));
			Send("Items");
			Game.Frames(1);
			Assert.False(Play.Has("About(Clone)"));
			Assert.True(Play.Has("Items(Clone)"));
			Assert.Empty(Engine.Errors);
		}
	}
}
