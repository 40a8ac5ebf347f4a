// The Reward builder.
using UnityEngine;

public static partial class Scenes
{
	static void RewardScene()
	{
	}
}
