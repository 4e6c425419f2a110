// The example host's frame driver: what the engine does between the game's scripts, and the stdin commands.
using System;
using System.Globalization;
using UnityEngine;

public static class Host
{
	public static readonly string[] Scenes = { "menu", "option", "upgrade", "store", "battle", "test", "levelselect" };

	/// <summary>A start: a fresh engine, the persistent objects built once and started (they keep themselves), then the named scene.</summary>
	public static void Start(string scene, int level, int mode)
	{
		Engine.Reset();
		Engine.LevelNames = Scenes;
		Engine.Loader = Build.Scene;
		Engine.Build(Build.Persistent);
		Engine.Step();
		Load(scene, level, mode);
	}

	/// <summary>What the missing level-select screen would do before a battle, then the load itself.</summary>
	public static void Load(string scene, int level, int mode)
	{
		if (scene == "battle")
		{
			GlobalData.curLevel = level;
			GlobalData.curMode = mode;
			GlobalData.levelTextureType = Build.Levels[level].textureType;
		}
		Engine.LoadLevel(scene);
	}

	static void Frames(int count) { for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Step(); }

	static void Mouse(float x, float y, bool held, int frames)
	{
		Input.SetMouse(x, y, held);
		Frames(frames);
	}

	/// <summary>Runs one stdin command; false when the host is to end.</summary>
	public static bool Execute(string line)
	{
		int hash = line.IndexOf('#');
		string[] w = (hash >= 0 ? line.Substring(0, hash) : line).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		Func<int, float> f = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		Func<int, int, int> n = (i, d) => w.Length > i ? int.Parse(w[i]) : d;
		switch (w[0])
		{
			case "tap":
				Mouse(f(1), f(2), true, 1);
				Mouse(f(1), f(2), false, 1);
				break;
			case "drag":
				const int steps = 10;
				Mouse(f(1), f(2), true, 1);
				for (int i = 1; i <= steps; i++) Mouse(f(1) + (f(3) - f(1)) * i / steps, f(2) + (f(4) - f(2)) * i / steps, true, 1);
				Mouse(f(3), f(4), false, 1);
				break;
			case "hold":
				Mouse(f(1), f(2), true, n(3, 1));
				Mouse(f(1), f(2), false, 1);
				break;
			case "key":
				Input.SetKeys((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
				Frames(n(2, 1));
				Input.SetKeys();
				Frames(1);
				break;
			case "wait":
				Frames(n(1, 1));
				break;
			case "load":
				Load(w[1], n(2, 0), n(3, 0));
				break;
			case "quit":
				return false;
			default:
				Console.Error.WriteLine("unknown command: " + line);
				break;
		}
		return !Engine.QuitRequested;
	}
}
