using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the engine's part (what Unity would do when the app launches) and no more.
/// Usage: dotnet run --project host [frames] [prefs file]
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : 600;
		Host.PrefsFile = Path.GetFullPath(args.Length > 1 ? args[1] : "game.prefs");
		Host.SceneLoaded += name => Console.WriteLine("== scene: " + name);

		GameScenes.Register();
		Console.WriteLine("== scene: first scene");
		GameScenes.BuildFirstScene();
		Host.Step(frames);
		Host.Quit();
		Console.WriteLine("== " + frames + " frames run, " + Host.Exceptions.Count + " exceptions, in scene " + Application.loadedLevelName);
		return 0;
	}
}
