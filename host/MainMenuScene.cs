// The GUI_1 (main menu), Setting and Help builders.
using UnityEngine;

public static partial class Scenes
{
	// The scene holds the English menu; MainMenu0/1 are the menus Language_English/China swap in.
	static void MainMenuScene()
	{
		Obj("MenuMusic", typeof(SetMenuMusic));
		GameObject[] menus = Prefabs(2, "MainMenu", typeof(MainMenu));
		GameObject[] loading = Loading();
		GameObject fade = Prefab("Ganeral_load", typeof(Ganeral_Event));
		GameObject explode = Prefab("SoilExplode", typeof(ExplodeCtrl));
		GameObject[] rating = Prefabs(2, "Evaluation", typeof(Evaluation), typeof(ObjectMove));
		foreach (GameObject r in rating)
		{
			Get<Evaluation>(r).word1 = Child(r, "Word1");
			Get<Evaluation>(r).word2 = Child(r, "Word2");
		}
		// The same wiring runs on the scene's menu and on both prefabs, so whichever one is
		// swapped in holds the full set of references; all three share one menus array.
		foreach (GameObject go in new[] { Obj("MainMenu", typeof(MainMenu)), menus[0], menus[1] })
		{
			MainMenu menu = Get<MainMenu>(go);
			// Only MainMenu1 gets language 1; the scene menu and MainMenu0 get 0.
			menu.CurrentLanguage = go == menus[1] ? 1 : 0;
			menu.mainMenu = menus;
			menu.Loading = loading;
			menu.Ganeral_load = fade;
			menu.Evaluation = rating;
			menu.SoilExplode = explode;
			// Order matters: AllButton[5] is the settings button used just below.
			menu.AllButton = Children(go, new[] { "Play", "Challenge", "Collection", "Help", "Shop", "Setting/SettingBtn" }, typeof(UIButton));
			// Slot 0 is the settings button, slot 1 the detail panel, and the panel is handed the
			// button back.
			menu.MainMenuSetting = new[] { menu.AllButton[5], Child(go, "SettingDetail", typeof(MainMenuSetting)) };
			Get<MainMenuSetting>(menu.MainMenuSetting[1]).SettingBtn = menu.AllButton[5];
			menu.LanguageSetting = Child(go, "LanguageSetting");
			menu.ModeSelect = Child(go, "ModeSelect");
		}
	}

	// The scene holds the English page; Setting0/1 are the pages Language_English/China swap in.
	static void SettingScene()
	{
		Obj("MenuMusic", typeof(SetMenuMusic));
		GameObject[] pages = Prefabs(2, "Setting", typeof(SetControl));
		GameObject[] fades = Fade();
		// Same pattern as the main menu: only Setting1 is language 1, and all three pages share
		// the pages and fade arrays.
		foreach (GameObject go in new[] { Obj("Setting", typeof(SetControl)), pages[0], pages[1] })
		{
			SetControl page = Get<SetControl>(go);
			page.CurrentLanguage = go == pages[1] ? 1 : 0;
			page.Setting = pages;
			page.Loading = fades;
			page.ObjectUI = Children(go, new[] { "Music", "Sound", "Reminder", "Share" }, typeof(UIRadioBtn));
			Child(go, "Language_bg", typeof(ObjectMove));
		}
	}

	static void HelpScene()
	{
		Help_Main help = Get<Help_Main>(Obj("Help", typeof(Help_Main)));
		help.Loading = Fade();
		// Three help pages, made as prefabs with no scripts added.
		help.Element = new[] { Prefab("About"), Prefab("SuperKill"), Prefab("Items") };
	}
}
