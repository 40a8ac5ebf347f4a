// The levelSelect builder: the stage manager, one Effect a stage (its chips, lock, airplane and mystical door), the
// stage name, tip and progress, the chip dialogs.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static void LevelSelectScene()
	{
		// The map root carries LevelManeg; LevelName, LevelTip and ProgressManeg go on its
		// children, found by path under it.
		GameObject map = Obj("LevelManeg", typeof(LevelManeg));
		Child(map, "LevelName", typeof(LevelName));
		Child(map, "LevelTip", typeof(LevelTip));
		Child(map, "Progress", typeof(ProgressManeg));
		var buttons = new List<GameObject>();
		// Loading() yields two loading screens, and two separate Dialog copies are built; all
		// seven stages share these same arrays.
		GameObject[] loading = Loading(), dialog = { DialogPrefab("Dialog"), DialogPrefab("Dialog") };
		// One star prefab and the two chip dialogs, SecondDialog and SecondDialog_Mystical, are
		// built once and shared by every stage.
		GameObject star = Stars(Prefab("Star", typeof(Star))), dig = ChipDialog("SecondDialog"), monster = ChipDialog("SecondDialog_Mystical");
		for (int level = 1; level <= 7; level++)
		{
			Effect stage = Get<Effect>(Child(map, "Level" + level, typeof(Effect)));
			stage.SelfLevel = level;
			// Cost grows by 1000 a stage: stage 1 costs 1000, stage 7 costs 7000.
			stage.LevelCost = 1000 * level;
			stage.SecondDialog = dig;
			stage.SecondDialog_Mystical = monster;
			stage.StarPrefab = star;
			stage.DialogPrefab = dialog;
			stage.Loading = loading;
			stage.LittleLevels = new GameObject[8];
			// Chip1 to Chip8 fill LittleLevels[0] to LittleLevels[7].
			for (int i = 0; i < 8; i++)
				stage.LittleLevels[i] = Child(stage.gameObject, "Chip" + (i + 1));
			stage.Lock = Child(stage.gameObject, "Lock");
			stage.Airplane = Child(stage.gameObject, "Airplane", typeof(Fly), typeof(AirplaneCtrl));
			// Every airplane gets the same target, (0, 40, 0).
			Get<AirplaneCtrl>(stage.Airplane).Target = new Vector3(0, 40, 0);
			stage.OpenMystical = Child(stage.gameObject, "OpenMystical", typeof(OpenMysticalLevel));
			Get<OpenMysticalLevel>(stage.OpenMystical).SelfLevel = level;
			// Each stage adds its eight chips, then its lock, then its airplane, so AllButton ends
			// with 70 entries, ten per stage in stage order.
			buttons.AddRange(stage.LittleLevels);
			buttons.Add(stage.Lock);
			buttons.Add(stage.Airplane);
		}
		Get<LevelManeg>(map).AllButton = buttons.ToArray();
		Get<LevelManeg>(map).Loading = Fade();
	}

	static GameObject Stars(GameObject star)
	{
		// Star1 to Star3 become the Star component's three stars; the object is returned so the
		// call can wrap Prefab or Child.
		Get<Star>(star).Stars = new[] { Child(star, "Star1"), Child(star, "Star2"), Child(star, "Star3") };
		return star;
	}

	// The chip dialog: grade, target depth or kill goal, best time and max combo; Start and Back answer "OnAccept".
	static GameObject ChipDialog(string name)
	{
		GameObject dialog = Prefab(name, typeof(DialogSmallLevel));
		DialogSmallLevel d = Get<DialogSmallLevel>(dialog);
		d.methodName = "OnAccept";
		d.General = Child(dialog, "General");
		d.TargetDigit = Child(dialog, "General/TargetDigit", typeof(TargetDepth));
		// Basttime and MaxCombo each pair the label object with its Value child.
		d.Basttime = new[] { Child(dialog, "BestTime"), Child(dialog, "BestTime/Value") };
		d.MaxCombo = new[] { Child(dialog, "MaxCombo"), Child(dialog, "MaxCombo/Value") };
		d.Star = Stars(Child(dialog, "Star", typeof(Star)));
		return dialog;
	}
}
