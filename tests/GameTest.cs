using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the scene table in a fresh data folder and drives it with the start's commands.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	protected readonly StringWriter Output = new StringWriter();
	protected readonly Commands Commands;

	protected GameTest()
	{
		Directory.CreateDirectory(DataDir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		Environment.SetEnvironmentVariable("FACEBOOK_STANDIN", null);
		NewProcess();
		SceneTable.Install();
		Commands = new Commands(Output);
	}

	/// <summary>Starts the game at scene 0, as the player does, and runs a second of frames.</summary>
	protected void Start()
	{
		Engine.LoadScene(0);
		Engine.Run(1f);
	}

	/// <summary>Ends the run and starts again on the same saved data.</summary>
	protected void Restart()
	{
		NewProcess();
		Start();
	}

	static void NewProcess()
	{
		Engine.Reset();
		Parse.ParseLocalServer.Reset();
		// Static events outlive Engine.Reset; a new process would start without the last run's handlers.
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction = delegate {};
		UM_InAppPurchaseManager.OnBillingConnectFinishedAction = delegate {};
	}

	protected void Do(params string[] lines)
	{
		foreach (string line in lines)
			Commands.Execute(line);
		Assert.DoesNotContain("error:", Output.ToString());
	}

	/// <summary>What the game and the stand-ins print (toasts, ads, billing, services) while the commands run.</summary>
	protected string Printed(params string[] commands)
	{
		return Printed(() => Do(commands));
	}

	protected static string Printed(Action run)
	{
		TextWriter stdout = Console.Out, console = new StringWriter();
		Console.SetOut(console);
		try { run(); }
		finally { Console.SetOut(stdout); }
		return console.ToString();
	}

	protected static T Find<T>() where T : Component
	{
		return Engine.SceneObjects.SelectMany(go => go.GetComponents<T>()).FirstOrDefault(c => c.gameObject.activeInHierarchy);
	}

	protected static string TextOf(string name)
	{
		Text text = Engine.SceneObjects.Where(go => go.name == name && go.activeInHierarchy).Select(go => go.GetComponent<Text>()).FirstOrDefault(t => t != null);
		return text == null ? null : text.text;
	}

	public void Dispose()
	{
		Engine.Reset();
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}
}
