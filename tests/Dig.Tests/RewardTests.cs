/*
 * Each test starts the Reward scene through Play.Start with its own PlayerPrefs lines, drives it
 * with frames, messages or console commands, and then checks PlayerPrefs, the text that Game.Show
 * returns and Engine.Errors. The tests cover a reward tier paying out, the game data page, notes
 * for achievements and relics, and the Back button.
 */
using UnityEngine;
using Xunit;

namespace Dig.Tests
{
	public class RewardTests
	{
		[Fact]
		public void ReachingATierSetsItsFlagOnceAndPaysCoin()
		{
			// Rewards1=60 with flag 1 turns the flag to 2 and adds 2000 coins to 100. The bar's
			// scale of 0.05 is the finish percent, 5 out of 100.
			Play.Start("Reward", "Rewards1=60", "Rewards_Flag1=1", "Coin=100");
			Game.Frames(1);
			Assert.Equal(2, PlayerPrefs.GetInt("Rewards_Flag1"));
			Assert.Equal(2100, PlayerPrefs.GetInt("Coin"));
			Assert.Equal(5, PlayerPrefs.GetInt("Rewards_Finish_Percent"));
			Assert.Equal(0.05f, GameObject.Find("RewardsSystem/Percent").transform.localScale.x, 3);
			// Loading the scene again with the flag now at 2 must not pay a second time, so the
			// coins stay at 2100.
			Game.Command("load Reward");
			Game.Frames(1);
			Assert.Equal(2100, PlayerPrefs.GetInt("Coin"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void GameDataShowsTheSavedKeys()
		{
			Play.Start("Reward", "BastDepth=85", "BastRecord=12345", "MaxCombo=9", "ItemUse=4");
			Game.Send(null, "GameDate", null);
			// The play time as the page reads it in the next frame, before the engine's clock moves on.
			int t = AndroidPlugin.GetGameTime();
			Game.Frames(1);
			string shown = Game.Show();
			// The play time is built as minutes and seconds with no padding, so t = 125 reads
			// "2:5".
			foreach (string s in new[] { "BestDepth: 85M", "BestRecord: 12345", "MaxCombo: 9", "ItemUse: 4", "PlayTime: " + t / 60 + ":" + t % 60 })
				Assert.Contains(s, shown);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void AchievementAndRelicPressesShowTheirTextsUntilTheNextTap()
		{
			Play.Start("Reward", "Language=1", "Rewards7=20000");
			Game.Frames(1);
			// RewardExpain is indexed as [language, reward, state], so with Language=1 this is
			// reward 7's text in state 1.
			Game.Send(null, "Kakon", null);
			Game.Frames(1);
			Assert.Contains(StringTable.RewardExpain[1, 7, 1], Game.Show());
			// The next tap closes the note, so one shows at a time.
			Game.Command("tap 0 0");
			Game.Send(null, "Titanice", null);
			Game.Frames(1);
			string shown = Game.Show();
			Assert.DoesNotContain(StringTable.RewardExpain[1, 7, 1], shown);
			Assert.Contains(StringTable.CollectionExplain[1, 4], shown);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void BackGoesToBackTo()
		{
			Play.Start("Reward", "BackTo=GUI_1");
			// The scene change waits for the load animation's end message, so that message is sent
			// by hand before the scene named by BackTo loads.
			Game.Send("Collection", "Back", null);
			Game.Frames(1);
			Game.Send(null, "LoadAnimationFinish", null);
			Game.Frames(1);
			Assert.Equal("GUI_1", Engine.SceneName);
		}
	}
}
