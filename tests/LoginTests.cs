using System.IO;
using Parse;
using UnityEngine;
using Xunit;

public class LoginTests : GameTest
{
	[Fact]
	public void GuestSignsUpAndLogsInAgainWithSavedCredentials()
	{
		Start();
		Assert.Equal(0, Application.loadedLevel);
		GuestLogin();
		Assert.Equal(1, Application.loadedLevel);
		string id = ParseUser.CurrentUser.ObjectId;
		Assert.Contains(id, File.ReadAllText(ParseLocalServer.FilePath));

		ParseUser.LogOut();
		Restart();
		Assert.Null(ParseUser.CurrentUser);
		GuestLogin();
		Assert.Equal(id, ParseUser.CurrentUser.ObjectId);
		Assert.Equal(1, Application.loadedLevel);
	}
}
