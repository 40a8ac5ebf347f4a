// The levelSelect builder.
using UnityEngine;

public static partial class Scenes
{
	static void LevelSelectScene()
	{
	}
}
