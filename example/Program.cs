/*
 * The stand-in host: dotnet run --project example [EDITION [APP_VERSION_NAME PLATFORM_NAME]] < input
 * Starts with the menu scene, runs one frame, then one frame after each line of input.
 */
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		GAME_VERSIONS edition = args.Length > 0 ? Enum.Parse<GAME_VERSIONS>(args[0], true) : GAME_VERSIONS.WORLD;
		Scenes.Start(edition, args.Length > 1 ? args[1] : null, args.Length > 2 ? args[2] : null);
		Engine.Frame();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try { Host.Execute(line); }
			catch (Exception e) { Console.Error.WriteLine("error: " + e.GetBaseException().Message); }
			Engine.Frame();
		}
		Engine.Shutdown();
	}
}
