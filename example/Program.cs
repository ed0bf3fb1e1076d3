// The host: builds the game's scenes in code, loads scene 0 and runs the typed commands (see Commands).
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string data = args.Length > 1 && args[0] == "--data" ? args[1] : Path.Combine(AppContext.BaseDirectory, "data");
		Start(data);
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Commands.Run(line);
		}
		// The app's end saves its prefs, as the engine does when an app quits.
		PlayerPrefs.Save();
		return 0;
	}

	// Sets the data folder, registers both scenes and loads scene 0, as the app's launch does.
	public static void Start(string dataPath)
	{
		Directory.CreateDirectory(dataPath);
		EngineHost.DataPath = dataPath;
		EngineHost.RegisterScene(0, "Game", Scenes.BuildGame);
		EngineHost.RegisterScene(1, "StartInGame", Scenes.BuildStartInGame);
		EngineHost.LoadScene(0);
	}
}
