// The Shop builder.
using UnityEngine;

public static partial class Scenes
{
	static void ShopScene()
	{
	}
}
