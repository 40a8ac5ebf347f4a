// The scene builders: what a scene file and its prefabs would have held. Scripts on their named objects, each prefab
// field filled with an object carrying the scripts the code asks of its copies, and the inspector values the code needs.
// Art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>
	{
		{ "GUI_1", MainMenuScene },
		{ "Setting", SettingScene },
		{ "Help", HelpScene },
		{ "levelSelect", LevelSelectScene },
		{ "PlayScene", PlayScene },
		{ "Shop", ShopScene },
		{ "Reward", RewardScene },
		{ "GlodExchange", () => Obj("Back", typeof(returnmain)) },
	};

	public static void Build(string name)
	{
		Camera cam = Camera.mainCamera;
		cam.gameObject.AddComponent<UIManager>();
		if (builders.TryGetValue(name, out Action build))
			build();
		else
			Console.WriteLine("no scene builder for " + name + ": empty scene");
	}

	// An object at a path in the scene (made when missing), with these scripts.
	static GameObject Obj(string path, params Type[] scripts)
	{
		return With(GameObject.Find(path), scripts);
	}

	static GameObject Child(GameObject parent, string path, params Type[] scripts)
	{
		return With(parent.transform.FindChild(path).gameObject, scripts);
	}

	// Children by name, each with these scripts (a row of buttons or switches).
	static GameObject[] Children(GameObject parent, string[] paths, params Type[] scripts)
	{
		var all = new GameObject[paths.Length];
		for (int i = 0; i < paths.Length; i++)
			all[i] = Child(parent, paths[i], scripts);
		return all;
	}

	static GameObject Prefab(string name, params Type[] scripts)
	{
		return With(Engine.Prefab(name), scripts);
	}

	static GameObject[] Prefabs(int count, string name, params Type[] scripts)
	{
		var all = new GameObject[count];
		for (int i = 0; i < count; i++)
			all[i] = Prefab(name + i, scripts);
		return all;
	}

	static GameObject With(GameObject go, Type[] scripts)
	{
		foreach (Type t in scripts)
			Art(go.AddComponent(t));
		return go;
	}

	static T Get<T>(GameObject go) where T : Component { return go.GetComponent<T>(); }

	// Blank art for every texture, material and mesh field left empty.
	static void Art(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			if (f.GetValue(c) == null)
			{
				if (f.FieldType == typeof(Texture[]))
					f.SetValue(c, Textures(64));
				else if (f.FieldType == typeof(Texture) || f.FieldType == typeof(Material) || f.FieldType == typeof(Mesh))
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
	}

	static Texture[] Textures(int count)
	{
		var all = new Texture[count];
		for (int i = 0; i < count; i++)
			all[i] = new Texture();
		return all;
	}

	// The loading screen, one a language: its frames end with LoadAnimationFinish(1), which loads SceneName.
	static GameObject[] Loading()
	{
		var all = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			all[i] = Prefab("Loading" + i);
			GameObject ev = Child(all[i], "Event", typeof(AnimationEvent));
			Get<AnimationEvent>(ev).Word = Child(all[i], "Word");
			LoadAnimation anim = Get<LoadAnimation>(Child(all[i], "Animation", typeof(LoadAnimation)));
			anim.ScriptWithMethodToInvoke = ev;
			anim.MethodToInvoke = "LoadAnimationFinish";
			anim.frames = Textures(10);
		}
		return all;
	}

	// The plain fade, one a language: Ganeral_Event's animation ends with LoadAnimationFinish, which loads SceneName.
	static GameObject[] Fade()
	{
		return Prefabs(2, "Fade", typeof(Ganeral_Event));
	}

	// A dialog with its text and its buttons: Mode 0 keeps OK and Cancel, Mode 1 one button only.
	static GameObject DialogPrefab(string name)
	{
		GameObject dialog = Prefab(name, typeof(Dialog), typeof(ObjectMove));
		Child(dialog, "Text").AddComponent<TextMesh>();
		Get<Dialog>(dialog).BtnMode = new[] { Child(dialog, "OneButton"), Child(dialog, "TwoButtons") };
		Get<Dialog>(dialog).Metoth_Ok = "OnOK";
		Get<Dialog>(dialog).Metoth_Cancel = "OnCancel";
		return dialog;
	}
}
