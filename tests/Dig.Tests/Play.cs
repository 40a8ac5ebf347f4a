using System;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Dig.Tests
{
	// Starts the host on a scene with its own PlayerPrefs file, as `dotnet run --project host` does, and plays.
	static class Play
	{
		public static void Start(string scene, params string[] prefs)
		{
			// A fresh temp file per start, so no test reads prefs another test wrote.
			string file = Path.GetTempFileName();
			File.WriteAllLines(file, prefs);
			// Cleared before the host starts, so each test's Assert.Empty(Engine.Errors) sees only
			// its own run.
			Engine.Errors.Clear();
			Game.Start(file, scene);
		}

		// A round of PlayScene on this seed (the core lays out the board in the first frame), past its ready-go.
		public static void Round(int seed, params string[] prefs)
		{
			Start("PlayScene", prefs);
			// Set after Start but before any frame, so the first frame's layout draws from this
			// seed.
			UnityEngine.Random.seed = seed;
			Game.Frames(100);
			Xunit.Assert.True(Bejeweled.GameBeginFlag);
		}

		public static void Round(params string[] prefs) { Round(1, prefs); }

		// Frames on the wall clock, until done.
		public static void Wait(Func<bool> done)
		{
			// At most 400 rounds of 10 ms, about four seconds. It returns without failing if done
			// never holds, so callers assert afterwards.
			for (int i = 0; i < 400 && !done(); i++)
			{
				Thread.Sleep(10);
				Game.Frames(1);
			}
		}

		// The core's board as it stands, read without stepping the core.
		public static long[,] Board()
		{
			return Game.Core<long[,]>("m");
		}

		// For the tests of the core's rules: a private field of the round's core set, or one of its private steps called.
		public static void Set(string field, object value)
		{
			// A misspelt name makes GetField return null, and the test then fails here with a
			// NullReferenceException.
			typeof(DiamondCore).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Bejeweled.Diamond_core, value);
		}

		public static object Call(string method, params object[] args)
		{
			return typeof(DiamondCore).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Bejeweled.Diamond_core, args);
		}

		// The top lines (four by default) laid with gems that make no line; the cells below stay.
		public static long[,] Lay(int lines = 4)
		{
			long[,] m = Board();
			for (int i = 0; i < lines; i++)
				for (int j = 0; j < 8; j++)
					m[i, j] = (i + 2 * j) % 3 + 2;
			return m;
		}

		public static int Shape(long[,] m, int i, int j)
		{
			// Cells off the board give -1, which matches no shape, so the run loops in Line stop
			// at the edge.
			return i < 0 || j < 0 || i > 7 || j > 7 ? -1 : (int)(m[i, j] & DiamondCore.GETSHAPE);
		}

		/// <summary>
		/// Only shapes 1 to 6 count as gems.
		/// </summary>
		static bool Gem(long[,] m, int i, int j) { return Shape(m, i, j) > 0 && Shape(m, i, j) < 7; }

		public static bool Line(long[,] m, int i, int j)
		{
			// h and v count the cell itself, then equal neighbours on both sides; three or more in
			// either direction is a line.
			int s = Shape(m, i, j), h = 1, v = 1;
			for (int k = j - 1; Shape(m, i, k) == s; k--) h++;
			for (int k = j + 1; Shape(m, i, k) == s; k++) h++;
			for (int k = i - 1; Shape(m, k, j) == s; k--) v++;
			for (int k = i + 1; Shape(m, k, j) == s; k++) v++;
			return Gem(m, i, j) && (h >= 3 || v >= 3);
		}

		// Whether the board has the same shapes as this earlier copy.
		public static bool Same(long[,] before)
		{
			for (int i = 0; i < 8; i++)
				for (int j = 0; j < 8; j++)
					if (Shape(before, i, j) != Shape(Board(), i, j))
						return false;
			return true;
		}

		// The lowest swap of two neighbouring gems that makes a line (or none), as {line, column, line2, column2}.
		public static int[] FindSwap(bool makesLine)
		{
			// Trial swaps go on a copy, so the core's board is never touched.
			long[,] m = (long[,])Board().Clone();
			// Scans from the bottom line up, each cell with its right neighbour and the one above,
			// so each pair is tried once and the first hit is the lowest.
			for (int i = 7; i >= 0; i--)
				for (int j = 0; j < 8; j++)
					foreach (int[] d in new[] { new[] { 0, 1 }, new[] { -1, 0 } })
					{
						int i2 = i + d[0], j2 = j + d[1];
						// Off-board neighbours fail Gem. Equal shapes are skipped because swapping
						// them changes nothing.
						if (!Gem(m, i, j) || !Gem(m, i2, j2) || Shape(m, i, j) == Shape(m, i2, j2))
							continue;
						long t = m[i, j]; m[i, j] = m[i2, j2]; m[i2, j2] = t;
						bool line = Line(m, i, j) || Line(m, i2, j2);
						// Swapped back before returning, so the copy stays equal to the board for
						// the next pair.
						t = m[i, j]; m[i, j] = m[i2, j2]; m[i2, j2] = t;
						if (line == makesLine)
							return new[] { i, j, i2, j2 };
					}
			return null;
		}

		// Drags the gem at {line, column} onto its neighbour, then lets the board come to rest.
		public static void Swap(int[] move)
		{
			Game.Drag(move[1] * 4, -move[0] * 4, move[3] * 4, -move[2] * 4);
			Settle();
		}

		// Frames until the board takes input again; the time bonus's animation ends as a person would send it.
		public static void Settle()
		{
			// Needs three quiet frames in a row, so a single still frame between cascades doesn't
			// end it. It gives up after 600 frames.
			for (int f = 0, calm = 0; f < 600 && calm < 3; f++)
			{
				bool rest = Bejeweled.Diamond_core.isAccept && Bejeweled.DiamondAction == 0 && !Bejeweled.SuperEnergyPlaying
					&& !Bejeweled.clearFlag && !Bejeweled.BigPlaying && !Bejeweled.MysteriousPlaying && !Bejeweled.SuperStarPlaying;
				calm = rest ? calm + 1 : 0;
				if (f % 60 == 59)
					Event("PlusTime(Clone)", "KillMe");
				Game.Frames(1);
			}
		}

		// An animation's end event, sent to the object if it is there.
		public static bool Event(string name, string method)
		{
			// Only the first object with that name gets the message.
			foreach (GameObject go in Engine.Scene())
				if (go.name == name)
				{
					go.SendMessage(method);
					return true;
				}
			return false;
		}

		public static bool Has(string name)
		{
			return Engine.Scene().Exists(go => go.name == name);
		}
	}
}
