// Starts the game as a new run of the example would, in this process, and drives it with the example's commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Session
{
	static Dictionary<FieldInfo, object> initial;
	public static List<string> Output = new List<string>();

	// A fresh start: every static field of the game and its stand-ins back to its first value, the engine
	// emptied, then the host's launch with the given data folder (a new one when none is given).
	public static string Start(string data = null)
	{
		if (initial == null)
			initial = Statics().ToDictionary(f => f, f => f.GetValue(null));
		else
			PlayerPrefs.Save(); // the previous run ends as the example's does

		foreach (var pair in initial)
			pair.Key.SetValue(null, Copy(pair.Value));
		EngineHost.Reset();
		GooglePlayGames.PlayGamesPlatform.ResetForTest();
		Unibill.Unibiller.ResetForTest();
		Output = new List<string>();
		EngineHost.Output = Output.Add;
		data ??= Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Program.Start(data);
		UnityEngine.Random.InitState(0); // the same waves on every run, as the example's --seed gives
		return data;
	}

	public static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Commands.Run(line);
	}

	public static bool Printed(string text)
	{
		return Output.Any(l => l.Contains(text));
	}

	public static List<string> Shown()
	{
		int from = Output.Count;
		Commands.Run("show");
		return Output.Skip(from).ToList();
	}

	static IEnumerable<FieldInfo> Statics()
	{
		return typeof(AppSettings).Assembly.GetTypes()
			.Where(t => !t.IsGenericTypeDefinition && t.Namespace != "UnityEngine")
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsLiteral && !f.IsInitOnly);
	}

	static object Copy(object value)
	{
		if (value is Array a)
			return a.Clone();
		if (value is ICollection c && c.Count == 0)
			return Activator.CreateInstance(value.GetType());
		return value;
	}
}
