/*
 * Checks that every string-table entry the game can index has non-empty text in both languages, 0
 * and 1. Each table is checked up to the count in the constants or the bounds of REWARDS and
 * EquipMAxCount. The two string overloads of Check share one rule: any null or empty text fails.
 */
using Xunit;

namespace Dig.Tests
{
	public class StringTableTests
	{
		// Index ranges the callers can reach
		const int Stages = 7;		// Effect.SelfLevel 1..7: LevelName/LevelTip [lang, 0..6], GameLevelTip [lang, GlobalLevel-1]
		const int Tips = 40;		// AnimationEvent: Random.Range(0, 40)
		const int Words = 9;		// Tool.GetExpressionWord: [lang, 0..8]
		const int GoTips = 4;		// TargetReachCtrl [lang, TargetType-1] (TargetType 1..3), Bejeweled [lang, 3]
		const int Relics = 7;		// Collection_main: Number 0..6
		const int Equips = 12;		// Gear.GearIndex 0..11
		const int RewardStates = 5;	// Rewards_Flag 0..4

		[Fact]
		public void EveryReachableTextIsThere()
		{
			for (int lang = 0; lang < 2; lang++)
			{
				// These tables are indexed by language alone.
				foreach (string[] table in new[] {
					StringTable.BackChange, StringTable.SuccessBuy, StringTable.UpgradeSuccess, StringTable.ItemOver,
					StringTable.MerchandiseUpperLimit, StringTable.DialogLanguage, StringTable.InsectTargetTip,
					StringTable.BestDepthTip, StringTable.TargetTip, StringTable.OnLock, StringTable.TipMystical,
					StringTable.LittleLevelTip, StringTable.MaxCombo, StringTable.Besttime })
					Check(table[lang]);
				// Besides being non-empty, this text must contain its xxxx marker.
				Assert.Contains("xxxx", StringTable.SuccessBuy[lang]);

				Check(StringTable.EquipName, lang, Equips);
				// A count of 1 checks only index 0 for that language.
				Check(StringTable.EquipExplain, lang, 1);
				Check(StringTable.GameLevelTip, lang, Stages);
				Check(StringTable.ReadGoTip, lang, GoTips);
				Check(StringTable.digGuideAgain, lang, 1);
				Check(StringTable.monsterGuideAgain, lang, 1);
				Check(StringTable.monsterGuideFallGround, lang, 1);
				Check(StringTable.IsExitTip, lang, 2);
				Check(StringTable.tips, lang, Tips);
				Check(StringTable.ExpressionAndWordArray, lang, Words);
				Check(StringTable.CollectionExplain, lang, Relics);
				Check(StringTable.LevelName, lang, Stages);
				Check(StringTable.LevelTip, lang, Stages);

				Check(StringTable.TravellExpence[0, lang]);
				Check(StringTable.TravellExpence[1, lang]);
				Assert.Contains("XXX", StringTable.TravellExpence[1, lang]);

				// Rewards run from 0 through REWARDS.CAR inclusive, each in all 5 flag states.
				for (int reward = 0; reward <= (int)StringTable.REWARDS.CAR; reward++)
					for (int state = 0; state < RewardStates; state++)
						Check(StringTable.RewardExpain[lang, reward, state]);

				// Equip levels run from 0 up to and including each equip's maximum, so an equip
				// with a maximum of 5 has 6 texts.
				for (int equip = 0; equip < Equips; equip++)
					for (int level = 0; level <= Gear.EquipMAxCount[equip]; level++)
						Check(StringTable.EquipExpainFunction(lang, equip, level));
			}
		}

		/// <summary>
		/// Only indexes below count are read, so any entries past count are never checked.
		/// </summary>
		static void Check(string[,] table, int lang, int count)
		{
			for (int i = 0; i < count; i++)
				Check(table[lang, i]);
		}

		static void Check(string text)
		{
			Assert.False(string.IsNullOrEmpty(text));
		}
	}
}
