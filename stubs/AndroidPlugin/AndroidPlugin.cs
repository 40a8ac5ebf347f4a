// Stand-in for the phone side (AndroidPlugin): no ad is shown, no store is opened, the game time is the engine clock.
using UnityEngine;

public static class AndroidPlugin
{
	public static void ShowHideAdBanner(bool show, bool second) { }
	public static int GetGameTime() { return (int)Time.time; }
	public static void Go2RunRunBear(string packageName) { Debug.Log("AndroidPlugin: no store here, " + packageName + " not opened"); }
	public static void Rate(string packageName) { Debug.Log("AndroidPlugin: no store here, " + packageName + " not opened"); }
}
