// The start: does the Unity player's part. Loads scene 0 through the scene table, runs frames and reads commands.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		SceneTable.Install();
		Engine.LoadScene(0);
		Engine.Run(1f);
		Commands commands = new Commands(Console.Out);
		commands.Execute("show");
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
		{
			if (!commands.Execute(line))
				break;
		}
	}
}
