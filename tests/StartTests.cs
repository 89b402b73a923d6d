/*
 * Walks the game from start through every scene with scripted commands, checking the loaded level
 * index after each step. Standard error is captured throughout, so an exception logged there fails
 * the test at the end.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void EverySceneLoadsFromItsButtonOrMenuWithoutAnException()
	{
		TextWriter stderr = Console.Error, log = new StringWriter();
		// Redirects standard error into the string writer; the finally block puts the original
		// writer back even if an assertion fails.
		Console.SetError(log);
		try
		{
			Start();
			Do("show");
			Assert.Contains("button GuestLogin", Output.ToString());
			Assert.Contains("button FacebookLogin", Output.ToString());
			GuestLogin();
			Assert.Equal(1, Application.loadedLevel);
			Do("tap Salman", "wait 1");
			Assert.Equal(2, Application.loadedLevel);
			Do("call WelcomeController.SkipClicked", "wait 6");
			Assert.Equal(3, Application.loadedLevel);
			Do("wait 12");
			Assert.Equal(4, Application.loadedLevel);
			// Each entry is a menu method and its expected level. For example, "Quiz 7" calls
			// MenuController.Quiz and expects level 7, then the home button returns to level 4.
			foreach (string menu in new[] { "Bedroom 5", "BalloonPopper 6", "Quiz 7", "CardMatcher 8" })
			{
				Do("call MenuController." + menu.Split(' ')[0], "wait 1");
				Assert.Equal(int.Parse(menu.Split(' ')[1]), Application.loadedLevel);
				Do("call HeadingCanvas.HomeButtonClicked", "wait 6");
				Assert.Equal(4, Application.loadedLevel);
			}
			Do("call LevelButton.OnClick", "wait 5");
			Assert.Equal(9, Application.loadedLevel);
		}
		finally { Console.SetError(stderr); }
		Assert.DoesNotContain("Exception", log.ToString());
	}
}
