// The start: does the Unity player's part. Loads scene 0 through the scene table, runs frames and reads commands.
using System;
using UnityEngine;

public static class Program
{
	// A scene name as argument starts in that scene, as the editor plays the scene it has open (the admin tools).
	public static void Main(string[] args)
	{
		SceneTable.Install();
		Engine.LoadScene(args.Length > 0 ? Engine.SceneIndex(args[0]) : 0);
		Engine.Run(1f);
		Commands commands = new Commands(Console.Out);
		commands.Execute("show");
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
		{
			if (!commands.Execute(line))
				break;
		}
		// The end of input quits as quit does.
		if (!Engine.HasQuit)
			commands.Execute("quit");
	}
}
