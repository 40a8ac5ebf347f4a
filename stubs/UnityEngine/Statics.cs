// Stand-in for Unity's static services: Application, PlayerPrefs (a text file), Random, Time, Input, Screen, GUI, Debug.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum ThreadPriority { Low, Normal }

	public class AsyncOperation { }

	public static class Application
	{
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
		public static void LoadLevel(string name) { Engine.PendingScene = name; }
		public static void LoadLevel(int index) { LoadLevel(Engine.SceneNames[index]); }
		public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return new AsyncOperation(); }
	}

	// Kept in a plain text file, one "key=value" a line.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string path;

		public static void Load(string file)
		{
			path = file;
			values.Clear();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					int eq = line.IndexOf('=');
					if (eq > 0)
						values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
				}
		}

		public static void Save()
		{
			if (path == null)
				return;
			var lines = new List<string>();
			foreach (var pair in values)
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(path, lines);
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		/// <summary>
		/// A key saved as text that parses as a number is read here, where Unity gives the default
		/// for a key stored as a string.
		/// </summary>
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value.ToString(); }
		public static string GetString(string key) { return values.TryGetValue(key, out string v) ? v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Random
	{
		/// <summary>
		/// A fixed seed of 0 repeats the same numbers each run, where Unity seeds differently at
		/// each start.
		/// </summary>
		static System.Random generator = new System.Random(0);
		public static int seed { set { generator = new System.Random(value); } }
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = 1f / 30;
	}

	public static class Input
	{
		internal static Vector3 position;
		internal static bool down, up;
		public static Vector3 mousePosition { get { return position; } }
		/// <summary>
		/// Only button 0 is ever reported here, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 800;
	}

	public static class GUI
	{
		public static void Label(Rect position, string text) { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
