using UnityEngine;
using Xunit;

namespace Dig.Tests
{
	// The shop's wheel starts on Double Potion (2500 coins); one slot up is Ground Collapse, two Silver Coin Gem.
	public class ShopTests
	{
		static void Open(params string[] prefs)
		{
			Play.Start("Shop", prefs);
			Game.Frames(2);
		}

		// The Buy button, then OK on the question.
		static void Buy()
		{
			Game.Send(null, "isBuy", null);
			// Six frames for the question to open, eight after OK.
			Game.Frames(6);
			Game.Send("Dialog(Clone)", "OK", null);
			Game.Frames(8);
		}

		[Fact]
		public void BuyingTakesThePriceAndAddsOne()
		{
			Open("Coin=5000");
			Buy();
			// 5000 less the 2500 price. With a limit of 5, one bought leaves 4.
			Assert.Equal(2500, PlayerPrefs.GetInt("Coin"));
			Assert.Equal(1, PlayerPrefs.GetInt("DoubleCoin"));
			Assert.Contains("You can buy\n4 more.", Game.Show());
			Game.Send("Dialog(Clone)", "OnCancel", null);
			Game.Frames(8);
			Assert.Contains("Count: 1/5", Game.Show());
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void TooFewCoinsWriteNothingAndOfferTheExchange()
		{
			// One coin short of the 2500 price.
			Open("Coin=2499");
			Buy();
			Assert.Contains(StringTable.BackChange[0], Game.Show());
			Game.Send("Dialog(Clone)", "OK", null);
			// The exchange scene loads only once the load animation's end event arrives.
			Game.Send(null, "LoadAnimationFinish", null);
			Game.Frames(1);
			Assert.Equal("GlodExchange", Engine.SceneName);
			Assert.Equal(2499, PlayerPrefs.GetInt("Coin"));
			Assert.False(PlayerPrefs.HasKey("DoubleCoin"));
		}

		[Fact]
		public void TheMaximumDisablesBuy()
		{
			Open("DoubleCoin=5");
			Assert.Contains("Count: 5/5", Game.Show());
			Assert.False(GameObject.Find("Shop_Main/Buy").GetComponent<UIButton>().controlIsEnabled);
		}

		[Fact]
		public void AnUpgradeCostsItsLevelsPrice()
		{
			Open("Coin=20000", "UpgradeSilverCoinGem=1");
			// Two drags to the right: up two slots, from Double Potion to Silver Coin Gem.
			Game.Drag(-2, 0, 2, 0, true);
			Game.Frames(3);
			Game.Drag(-2, 0, 2, 0, true);
			// Level 1 to 2 costs 15000, leaving 20000 - 15000 = 5000.
			Assert.Contains("Price: 15000", Game.Show());
			Buy();
			Assert.Equal(5000, PlayerPrefs.GetInt("Coin"));
			Assert.Equal(2, PlayerPrefs.GetInt("UpgradeSilverCoinGem"));
			Assert.Contains(StringTable.UpgradeSuccess[0], Game.Show());
			Game.Send("Dialog(Clone)", "OnCancel", null);
			Game.Frames(8);
			string shown = Game.Show();
			// A round at the level bought gets the coins the text names (the core counts a bought level one up in Tool).
			PlayerPrefs.SetInt("Level", 1);
			PlayerPrefs.SetInt("chip", 2);
			Game.Command("load PlayScene");
			Game.Frames(1);
			Assert.Equal(new Tool().GetCoinValue(3), Bejeweled.Diamond_core.coinValue);
			Assert.Contains("at least " + Bejeweled.Diamond_core.coinValue + " coins.", shown);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void TheWheelStopsOnTheNearestSlotAndFillsEachSlotItPasses()
		{
			Open();
			// 12 pixels back, short of half a slot: the wheel turns back to where it stood.
			Game.Drag(0.5f, 0, 0, 0, true);
			Assert.Contains("Name: " + StringTable.EquipName[0, 3], Game.Show());
			// 175 pixels in one frame: two slots on, then one more.
			Game.Drag(-2, 0, 5, 0, true);
			Assert.Contains("Name: " + StringTable.EquipName[0, 5], Game.Show());
			// One drag of 4 units moves the wheel one slot.
			Game.Drag(-2, 0, 2, 0, true);
			Assert.Contains("Name: " + StringTable.EquipName[0, 6], Game.Show());
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void BackGoesToBackTo()
		{
			Open("BackTo=PlayScene");
			// Back and the end event come with no frame between them.
			Game.Send(null, "Back", null);
			Game.Send(null, "LoadAnimationFinish", null);
			Game.Frames(1);
			Assert.Equal("PlayScene", Engine.SceneName);
		}
	}
}
