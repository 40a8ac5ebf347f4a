// The GUI_1 (main menu), Setting and Help builders.
using UnityEngine;

public static partial class Scenes
{
	static void MainMenuScene()
	{
	}

	static void SettingScene()
	{
	}

	static void HelpScene()
	{
	}
}
