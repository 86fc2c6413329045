// The start (the expansion-file check, then "Main" and the first screen).
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheGameStartsOnTheThemeSelectScreen()
	{
		World.Start();
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Null(GameObject.Find("DownloadPanel"));
		Assert.Contains("scenes: ThemeSelect", World.Screen());
	}
}
