// The host: does the engine's part for the game's scripts. It builds a scene by name, runs frames and feeds input
// read from standard input, one command a line (see README.md).
using System;
using System.IO;

public static class Program
{
	public static void Main(string[] args)
	{
		Game.Start(args.Length > 0 ? args[0] : "PlayerPrefs.txt", "GUI_1");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.Write(Game.Command(line));
		UnityEngine.PlayerPrefs.Save();
	}
}
