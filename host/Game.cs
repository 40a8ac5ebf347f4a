// The host's commands: frames, mouse, messages by name, scene loading, and what the scene shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Game
{
	public static void Start(string prefsFile, string scene)
	{
		PlayerPrefs.Load(prefsFile);
		// A fixed seed makes every run deal the same boards. The "seed" command can change it
		// later.
		UnityEngine.Random.seed = 1;
		Engine.BuildScene = Scenes.Build;
		Engine.LoadScene(scene);
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Engine.Frame();
	}

	static Vector3 Screen(float x, float y) { return Camera.mainCamera.WorldToScreenPoint(new Vector3(x, y, 0)); }

	// A press in one frame and the release in the next, at world coordinates; held: a frame held at (x2, y2) between.
	public static void Drag(float x1, float y1, float x2, float y2, bool held = false)
	{
		Engine.SetMouse(Screen(x1, y1), true, false);
		Engine.Frame();
		if (held)
		{
			Engine.SetMouse(Screen(x2, y2), false, false);
			Engine.Frame();
		}
		Engine.SetMouse(Screen(x2, y2), false, true);
		Engine.Frame();
	}

	// To one object by name or path, or to every object whose scripts have the method.
	public static void Send(string target, string method, object arg)
	{
		var targets = new List<GameObject>();
		if (target != null)
		{
			// Matches a bare name or a full path such as "Board/Cell", and sends to the first
			// match only.
			GameObject found = Engine.Scene().Find(go => go.name == target || Path(go) == target);
			if (found == null)
				Console.WriteLine(target + ": none");
			else
				targets.Add(found);
		}
		else
			foreach (GameObject root in Engine.Roots.ToArray())
				foreach (MonoBehaviour s in root.GetComponentsInChildren<MonoBehaviour>())
					if (HasMethod(s.GetType(), method) && !targets.Contains(s.gameObject))
						targets.Add(s.gameObject);
		foreach (GameObject go in targets)
			if (arg == null)
				go.SendMessage(method);
			else
				go.SendMessage(method, arg);
	}

	static bool HasMethod(Type t, string method)
	{
		// DeclaredOnly is used on each type from the script's own class up to, but not including,
		// MonoBehaviour. Inherited private methods count; methods of MonoBehaviour and above do
		// not.
		for (; t != typeof(MonoBehaviour); t = t.BaseType)
			if (t.GetMember(method, MemberTypes.Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Length > 0)
				return true;
		return false;
	}

	static string Path(GameObject go)
	{
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent)
			path = t.name + "/" + path;
		return path;
	}

	// A private field of the round's core, read without stepping it (GetArray() is the core's step).
	public static T Core<T>(string field)
	{
		// The field must be a non-public instance field of type T. A wrong name or type throws.
		return (T)typeof(DiamondCore).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Bejeweled.Diamond_core);
	}

	// The texts on the text meshes that are shown and, in PlayScene, the board: one shape number a cell.
	public static string Show()
	{
		var s = new StringBuilder("scene " + Engine.SceneName + "\nobjects:");
		foreach (GameObject root in Engine.Roots)
			s.Append(" " + root.name);
		s.Append("\n");
		foreach (GameObject root in Engine.Roots.ToArray())
			foreach (TextMesh text in root.GetComponentsInChildren<TextMesh>())
				if (text.text != "" && text.renderer.enabled)
					s.Append(Path(text.gameObject) + ": " + text.text + "\n");
		if (Engine.SceneName == "PlayScene" && Bejeweled.Diamond_core != null)
		{
			long[,] m = Core<long[,]>("m");
			int[,] dust = Bejeweled.Diamond_core.GetBossArray();
			// The relic's cells, laid out when the round starts (the core drops their mark from the dust left on them).
			int line = Core<int>("beginDustL"), column = Core<int>("beginDustC"), lines = Core<int>("dustLineNum"), columns = Core<int>("dustColumnNum");
			for (int i = 0; i < DiamondCore.LINENUM; i++)
			{
				for (int j = 0; j < DiamondCore.COLUMNNUM; j++)
				{
					// After the shape: i an insect; over a relic, the dust left on it (r when none).
					bool relic = i >= line && i < line + lines && j >= column && j < column + columns;
					// Each cell takes four characters: the shape padded to three, then the mark.
					// For example, shape 5 with an insect prints "  5i".
					string mark = (m[i, j] & DiamondCore.WITHMONSTER) != 0 ? "i" : !relic ? " "
						: (dust[i, j] & DiamondCore.GETDUSTSHAPE) == 0 ? "r" : (dust[i, j] & DiamondCore.GETDUSTSHAPE).ToString();
					s.Append((m[i, j] & DiamondCore.GETSHAPE).ToString().PadLeft(3) + mark);
				}
				s.Append("\n");
			}
		}
		return s.ToString();
	}

	// Where the objects of this name stand (world x y), and whether one is turned upright (a guide's arrow).
	static string Where(string name)
	{
		var s = new StringBuilder();
		foreach (GameObject go in Engine.Scene())
			if (go.name == name)
			{
				Vector3 p = go.transform.position, r = go.transform.rotation * new Vector3(1, 0, 0);
				// "upright" means the object's x axis is tilted more than 30 degrees from
				// horizontal (sin 30° = 0.5).
				s.Append(string.Format(CultureInfo.InvariantCulture, "{0} at {1} {2}{3}\n", name, p.x, p.y, Math.Abs(r.y) > 0.5f ? " upright" : ""));
			}
		return s.Length > 0 ? s.ToString() : name + ": none\n";
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static string Command(string line)
	{
		// A null separator splits on any whitespace. A missing argument throws
		// IndexOutOfRangeException, and a bad number throws FormatException.
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return "";
		switch (words[0])
		{
			case "frames": Frames(words.Length > 1 ? int.Parse(words[1]) : 1); break;
			case "tap": Drag(F(words[1]), F(words[2]), F(words[1]), F(words[2])); break;
			case "drag": Drag(F(words[1]), F(words[2]), F(words[3]), F(words[4])); break;
			case "swipe": Drag(F(words[1]), F(words[2]), F(words[3]), F(words[4]), true); break;
			// Only an integer argument can be sent.
			case "send": Send(null, words[1], words.Length > 2 ? (object)int.Parse(words[2]) : null); break;
			case "sendto": Send(words[1], words[2], words.Length > 3 ? (object)int.Parse(words[3]) : null); break;
			case "load": Engine.LoadScene(words[1]); break;
			case "show": return Show();
			case "where": return Where(words[1]);
			case "pref": return words[1] + "=" + (PlayerPrefs.HasKey(words[1]) ? PlayerPrefs.GetString(words[1]) : "(none)") + "\n";
			case "seed": UnityEngine.Random.seed = int.Parse(words[1]); break;
			default: return "unknown command: " + words[0] + "\n";
		}
		return "";
	}
}
