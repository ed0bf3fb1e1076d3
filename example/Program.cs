// The host: builds the game's scenes in code, loads scene 0 and runs the typed commands (see Commands).
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int at = Array.IndexOf(args, "--data");
		string data = at >= 0 && at + 1 < args.Length ? args[at + 1] : Path.Combine(AppContext.BaseDirectory, "data");
		// The stand-ins' settings for the services' failure paths.
		Supersonic.NoVideo = Array.IndexOf(args, "--no-video") >= 0;
		GooglePlayGames.PlayGamesPlatform.FailSignIn = Array.IndexOf(args, "--fail-sign-in") >= 0;
		Unibill.Unibiller.FailInitialise = Array.IndexOf(args, "--biller-not-ready") >= 0;
		Start(data);
		// A seed makes a typed session repeat the same defender waves.
		int seed = Array.IndexOf(args, "--seed");
		if (seed >= 0 && seed + 1 < args.Length)
			UnityEngine.Random.InitState(int.Parse(args[seed + 1]));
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
