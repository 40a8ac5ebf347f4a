// The Reward builder: the relics (Collection_main), the achievements (RewardsSystem) with the completion bar, and the game
// data page (Reward_Main) that the GameDate button copies in.
using System;
using UnityEngine;

public static partial class Scenes
{
	static void RewardScene()
	{
		GameObject[] loading = Fade();
		Collection_main collection = Get<Collection_main>(Obj("Collection", typeof(Collection_main)));
		collection.Loading = loading;
		collection.DefferenceDialog = Prefabs(7, "RelicExplain", typeof(DialogExplain));
		collection.PhotoPrefab = Prefab("Photo");
		GameObject data = collection.GameDateDialog = Prefab("GameDate", typeof(Reward_Main));
		Reward_Main main = Get<Reward_Main>(data);
		main.Loading = loading;
		main.gameDataTitle = Child(data, "Title");
		main.leftWord = Children(data, new[] { "Left0", "Left1", "Left2", "Left3", "Left4" });
		main.rightWord = Children(data, new[] { "BestDepth", "BestRecord", "MaxCombo", "ItemUse", "PlayTime" });

		GameObject system = Obj("RewardsSystem", typeof(RewardsSystem));
		RewardsSystem rewards = Get<RewardsSystem>(system);
		rewards.Rewards = Children(system, Enum.GetNames(typeof(StringTable.REWARDS)));
		rewards.DialogExplain = Prefabs(2, "RewardExplain", typeof(DialogExplain));
		Get<PrecentCtrol>(Child(system, "Percent", typeof(PrecentCtrol))).Name = "Rewards_Finish_Percent";
	}
}
