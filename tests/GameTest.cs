using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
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
		Environment.SetEnvironmentVariable("PARSE_STANDIN", null);
		Environment.SetEnvironmentVariable("NOTIFICATION_OPENED", null);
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
		// Statics outlive Engine.Reset; a new process would start without the last run's handlers, at the first log level and not as a dev build.
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction = delegate {};
		UM_InAppPurchaseManager.OnBillingConnectFinishedAction = delegate {};
		ParseLoginManager.ParseLoginCompleted = delegate {};
		WelrinorLog.SetLoggingLevel(WelrinorLog.LoggingLevel.Dbg);
		AppConfig.DEV = false;
	}

	protected void GuestLogin()
	{
		Do("call Loader.GuestLoginClicked", "wait 2");
	}

	/// <summary>A new guest picks Salman's team, skips the welcome and drives through the intro to the map; before runs ahead of the login.</summary>
	protected void ToMap(Action before = null)
	{
		Start();
		if (before != null)
			before();
		Do("call Loader.GuestLoginClicked", "wait 2", "tap Salman", "wait 1", "call WelcomeController.SkipClicked", "wait 17");
		Assert.Equal(4, Application.loadedLevel);
	}

	/// <summary>The tutorial done and the Facebook prompt once declined.</summary>
	protected static void PastTheTutorial()
	{
		HelpScreenConfig.Instance.SetTrainingComplete(true);
		LoginManager.Instance.FbPromptRejected();
	}

	/// <summary>A player past the balloon popper's training opens the quiz from the map; its free play starts the round.</summary>
	protected void OpenQuiz()
	{
		Start();
		GuestLogin();
		HelpScreenConfig.Instance.CompletedBalloonPopper();
		Do("tap Home", "wait 5", "tap Quiz", "wait 15");
		Assert.Equal(7, Application.loadedLevel);
	}

	protected static QuizUI Quiz { get { return Find<QuizUI>(); } }

	// The name of an answer button the player would tap: the right one, or a wrong one.
	protected static string Answer(bool right)
	{
		return Quiz.answerUIList.First(a => a.gameObject.activeInHierarchy && (a.answer.text == Quiz.item.Answer) == right).name;
	}

	// Answers right and waits for the next question (over a level-up pause too).
	protected void AnswerRight()
	{
		Do("tap " + Answer(true), "wait 1.5");
		Until(() => Quiz.answerCanvasGroup.interactable);
	}

	/// <summary>Goes on with the phone named (a data folder of its own under this test's; null is the first phone), all on one Parse server.</summary>
	protected void OnPhone(string phone)
	{
		Environment.SetEnvironmentVariable("PARSE_STANDIN", Parse.ParseLocalServer.FilePath);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", phone == null ? DataDir : Path.Combine(DataDir, phone));
		NewProcess();
	}

	/// <summary>The Facebook stand-in's player (JSON: id, name, friends, invitable, requests) for the next start.</summary>
	protected void Facebook(string player)
	{
		string file = Path.Combine(DataDir, "facebook.json");
		File.WriteAllText(file, player);
		Environment.SetEnvironmentVariable("FACEBOOK_STANDIN", file);
	}

	protected void Do(params string[] lines)
	{
		int from = Output.GetStringBuilder().Length;
		foreach (string line in lines)
			Commands.Execute(line);
		Assert.DoesNotContain("error:", Output.ToString().Substring(from));
	}

	/// <summary>The lines of that kind (button, drag, contact...) that show prints now, without the kind.</summary>
	protected string[] Show(string kind)
	{
		int from = Output.GetStringBuilder().Length;
		Do("show");
		return Output.ToString().Substring(from).Split('\n').Where(l => l.StartsWith("  " + kind + " ")).Select(l => l.Substring(kind.Length + 3).TrimEnd('\r')).ToArray();
	}

	/// <summary>Runs frames until done, for at most 50 seconds.</summary>
	protected void Until(Func<bool> done)
	{
		for (int i = 0; !done(); i++)
		{
			Assert.True(i < 200, "waited in vain");
			Do("wait 0.25");
		}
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

	protected static int Gold { get { return GoldManager.Instance.GetCoins(); } }
	protected static int Diamonds { get { return DiamondManager.Instance.GetCoins(); } }

	/// <summary>What the Parse stand-in has saved.</summary>
	protected static JObject Server() { return JObject.Parse(File.ReadAllText(Parse.ParseLocalServer.FilePath)); }

	protected static void EditServer(Action<JObject> edit)
	{
		JObject server = Server();
		edit(server);
		File.WriteAllText(Parse.ParseLocalServer.FilePath, server.ToString());
	}

	protected static JObject Pointer(Parse.ParseUser user) { return new JObject { ["__type"] = "Pointer", ["className"] = "_User", ["objectId"] = user.ObjectId }; }

	protected static bool Shown(string name) { return Engine.SceneObjects.Any(go => go.name == name && go.activeInHierarchy); }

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
