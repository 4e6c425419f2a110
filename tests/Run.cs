// Test helper: a fresh start of the example host with its own PlayerPrefs folder, driven by stdin-style commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public sealed class Run
{
	public readonly List<string> Lines = new List<string>();

	/// <summary>A new folder for PlayerPrefs; prefs given as key/value pairs are the player's save before the start.</summary>
	public static void FreshSave(params (string key, int value)[] prefs)
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
		Engine.Reset();
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
	}

	public Run(string scene, int level = 0, int mode = 0, bool freshSave = true)
	{
		if (freshSave) FreshSave();
		Engine.Output = Lines.Add;
		UnityEngine.Random.seed = 1;
		Host.Start(scene, level, mode);
	}

	/// <summary>Runs the commands and returns the lines they printed.</summary>
	public List<string> Do(params string[] commands)
	{
		int from = Lines.Count;
		foreach (string c in commands) Host.Execute(c);
		return Lines.Skip(from).ToList();
	}

	public T Find<T>(string name = null) where T : Component
	{
		foreach (GameObject go in Engine.All()) { T c = go.GetComponent<T>(); if (c && (name == null || go.name == name)) return c; }
		return null;
	}
}
