using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Dig.Tests
{
	// Starts the host on a scene with its own PlayerPrefs file, as `dotnet run --project host` does.
	static class Play
	{
		public static void Start(string scene, params string[] prefs)
		{
			string file = Path.GetTempFileName();
			File.WriteAllLines(file, prefs);
			Engine.Errors.Clear();
			Game.Start(file, scene);
		}
	}
}
