// The Reward builder: the relics (Collection_main), the achievements (RewardsSystem) with the completion bar, and the game
// data page (Reward_Main) that the GameDate button copies in.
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
		string[] names = { "BestDepth", "BestRecord", "MaxCombo", "ItemUse", "PlayTime" };
		main.leftWord = new GameObject[5];
		main.rightWord = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			main.leftWord[i] = Child(data, "Left" + i);
			main.rightWord[i] = Child(data, names[i]);
		}

		GameObject system = Obj("RewardsSystem", typeof(RewardsSystem));
		RewardsSystem rewards = Get<RewardsSystem>(system);
		rewards.Rewards = new GameObject[10];
		for (int i = 0; i < 10; i++)
			rewards.Rewards[i] = Child(system, ((StringTable.REWARDS)i).ToString());
		rewards.DialogExplain = Prefabs(2, "RewardExplain", typeof(DialogExplain));
		Get<PrecentCtrol>(Child(system, "Percent", typeof(PrecentCtrol))).Name = "Rewards_Finish_Percent";
	}
}
