// The start (the expansion-file check, then "Main" and the first screen) and the scene transitions' tweens.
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

	[Fact]
	public void ATransitionTweenArrivesAfterItsDurationAndThenRemovesItself()
	{
		World.Start();
		GameObject panel = new GameObject("Sliding");
		panel.SetActive(false);
		TransitionTween transition = panel.AddComponent<TransitionTween>();
		transition.durationIn = 1f;
		transition.relativeTo = new Vector3(100f, 0f, 0f);
		panel.SetActive(true);

		World.Frames(15);
		Assert.NotNull(panel.GetComponent<TweenPosition>());
		Assert.InRange(panel.transform.localPosition.x, 1f, 99f);
		World.Frames(16);
		Assert.Null(panel.GetComponent<TweenPosition>());
		Assert.Equal(100f, panel.transform.localPosition.x, 3);
	}
}
