using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Scene = UISwitchManager.Scene;

public class GameplayTests
{
	// The mirror of every level starts at (-8, 4); at (0, 4) facing down it sends the beam over the wall.
	// In Egypt_02 that beam lights the anti-target too: there the mirror goes a unit further right.
	static readonly Vector2 mirrorStart = new Vector2(-8f, 4f), mirrorGoal = new Vector2(0f, 4f);
	static readonly Vector2 clearOfAnti = new Vector2(1f, 4f), overAnti = new Vector2(-0.5f, 4f);

	static LevelManager Level { get { return LevelManager.instance; } }

	static GameObject Mirror { get { return GameObject.Find("Mirror"); } }

	internal static LightTarget Target(string name, float x)
	{
		foreach (LightTarget target in UnityEngine.Object.FindObjectsOfType<LightTarget>())
			if (target.name == name && target.transform.position.x == x)
				return target;
		return null;
	}

	// The stars the profile holds for a level of Egypt pack 1 (below 0: not won).
	static int Stars(int level) { return ProfileManager.instance.playerProfile.Get(1, level); }

	internal static void Seconds(float seconds) { World.Frames(Mathf.RoundToInt(seconds * 30f)); }

	internal static void Mouse(Vector2 world, string action)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		Program.Run("mouse " + p.x + " " + p.y + " " + action);
	}

	// A drag with the mouse, in world units, in a few steps.
	internal static void Drag(Vector2 from, Vector2 to)
	{
		Mouse(from, "down");
		for (int i = 1; i <= 4; i++)
			Mouse(Vector2.Lerp(from, to, i / 4f), "move");
		Mouse(to, "up");
		World.Frames(2);
	}

	// Turns the selected mirror by dragging its left rotate arrow round it, 45 degrees a step.
	internal static void Turn(float toAngle)
	{
		Vector2 centre = Mirror.transform.position;
		float from = Mirror.transform.eulerAngles.z;
		Func<float, Vector2> arrow = a => centre - new Vector2(Mathf.Cos(a * Mathf.Deg2Rad), Mathf.Sin(a * Mathf.Deg2Rad)) * 2.25f;
		Mouse(arrow(from), "down");
		int steps = Mathf.CeilToInt(Mathf.Abs(toAngle - from) / 45f);
		for (int i = 1; i <= steps; i++)
			Mouse(arrow(Mathf.Lerp(from, toAngle, (float)i / steps)), "move");
		Mouse(arrow(toAngle), "up");
		World.Frames(2);
	}

	internal static void PlaceMirror(Vector2 at, float angle)
	{
		Drag(Mirror.transform.position, at);
		Turn(angle);
	}

	// The level as its icon starts it (theme, pack and level chosen), once its name has been shown.
	internal static void Play(string name)
	{
		World.Start();
		ThemeSelect.SetTheme(ThemeSelect.ThemeId.Egypt);
		PackSelect.packKeySelected = "Pack_01";
		LevelSelect.levelSelected = int.Parse(name.Substring(name.Length - 2));
		UISwitchManager.instance.ClearSceneStack();
		Level.LoadLevel(name);
		World.FramesUntil(() => World.Current == Scene.PlayingLevel);
		Seconds(3.7f);
		if (World.Current == Scene.Tutorial)
			World.Click("UI Root/Tutorial/Close");
		World.Frames(2);
		Assert.Equal(Scene.PlayingLevel, World.Current);
	}

	// The win, its end screen, and three stars earned and shown.
	internal static void WinWithThreeStars()
	{
		WinAndShowTheEnd();
		Assert.False(Level.mainGoalsLeft());
		Assert.Equal(3, Level.StarsEarned());
		Assert.Contains("Star3/Star: [star_big]", World.Screen());
	}

	internal static void WinAndShowTheEnd()
	{
		World.FramesUntil(() => World.Current == Scene.EndOfLevel);
		Seconds(4f);
	}

	// ---- the jobs ----

	[Fact]
	public void TheFirstLevelFromTheMenusIsWonByDraggingAndTurningTheMirrorAndKeepsItsStars()
	{
		World.Start();
		World.EnterFirstLevel();
		World.Click("UI Root/Tutorial/Close");
		World.Frames(2);
		Assert.Equal("Egypt_01", Application.loadedLevelName);
		Assert.Equal(Scene.PlayingLevel, World.Current);

		// The light reaches the near star at once; the target behind the wall only by the mirror.
		Assert.True(Target("Star", -3f).CheckTimer());
		Assert.False(Target("Target", 7f).CheckTimer());
		Drag(mirrorStart, mirrorGoal);
		Assert.Equal((Vector3)mirrorGoal, Mirror.transform.position);
		Assert.False(Target("Target", 7f).CheckTimer());
		Turn(180f);
		Assert.Equal(180f, Mirror.transform.eulerAngles.z, 0);
		Assert.True(Target("Target", 7f).CheckTimer());
		Assert.True(Target("Star", 3f).CheckTimer());
		Assert.True(Target("Star", 9f).CheckTimer());
		Assert.Equal(2, Level.movesTaken);
		Assert.Equal(1, Level.mirrorsMoved);
		Assert.Equal(1, Level.objectsRotated);

		WinAndShowTheEnd();
		string screen = World.Screen();
		Assert.Contains("Title: Egypt 1 - 1", screen);
		Assert.Contains("Time: Time: 0:0", screen);
		Assert.Contains("Moves: Moves: 2", screen);
		Assert.Contains("Star1/Star: [star_big]", screen);
		Assert.Contains("Star3/Star: [star_big]", screen);
		Assert.Equal(3, Stars(1));

		World.Start(keepData: true);
		ThemeSelect.SetTheme(ThemeSelect.ThemeId.Egypt);
		Assert.Equal(3, Stars(1));
	}

	// Stars count as soon as they are lit and leave the count as soon as the light leaves them, before their
	// delay has passed too; a target with no delay counts as soon as it is lit.
	[Fact]
	public void StarsUnlitEarlyLeaveTheCountAndATargetWithNoDelayWins()
	{
		Play("Egypt_01");
		PlaceMirror(mirrorGoal, 180f);
		Assert.Equal(3, Level.StarsEarned());
		Drag(mirrorGoal, mirrorStart);
		Assert.Equal(1, Level.StarsEarned());

		Target("Target", 7f).activationDelay = 0f;
		Drag(mirrorStart, mirrorGoal);
		WinWithThreeStars();
	}

	// The end-of-level bar plays its loop while it fills; a touch empties it and stops the loop, and as it
	// fills again one loop plays.
	[Fact]
	public void TheEndOfLevelBarLoopStopsWhileATouchHoldsItBackAndPlaysOnceAgainAfter()
	{
		Play("Egypt_01");
		PlaceMirror(mirrorGoal, 180f);
		EndOfLevelBar bar = UnityEngine.Object.FindObjectOfType<EndOfLevelBar>();
		Func<int> loops = () => bar.GetComponents<AudioSource>().Count(s => s.loop && s.isPlaying);
		World.FramesUntil(() => loops() == 1);
		Mouse(mirrorGoal, "down");
		Mouse(mirrorGoal, "move");
		Assert.Equal(0, loops());
		Mouse(mirrorGoal, "up");
		World.Frames(2);
		Assert.Equal(1, loops());
		WinWithThreeStars();
	}

	[Fact]
	public void ALoadedLevelIsResetAndShowsItsNameWithTheGameStoppedThenPlays()
	{
		Play("Egypt_02");
		Drag(mirrorStart, mirrorGoal);
		Assert.Equal(1, Level.movesTaken);

		World.Click("UI Root/PlayingLevel/PauseButton");
		World.Frames(2);
		World.Click("UI Root/PauseMenu/ReplayButton");
		World.Frames(2);
		Assert.Equal("Egypt_02", Application.loadedLevelName);
		Assert.Equal(Scene.PlayingLevel, World.Current);
		Assert.Equal(0, Level.movesTaken);
		Assert.Equal(1, Level.restartsInCurrentLevel);
		Assert.Equal(1, Level.NumberOfLights());
		Assert.Equal((Vector3)mirrorStart, Mirror.transform.position);
		Assert.Contains("LevelNamePopup/LevelName: ", World.Screen());
		Assert.Equal(0f, Time.timeScale);
		Seconds(3.6f);
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("LevelNamePopup/LevelName: ", World.Screen());
	}

	[Fact]
	public void TheEndOfLevelGoesOnToTheNextLevel()
	{
		Play("Egypt_02");
		PlaceMirror(clearOfAnti, 180f);
		WinAndShowTheEnd();
		World.Click("UI Root/EndOfLevel/NextButton");
		World.FramesUntil(() => Application.loadedLevelName == "Egypt_03");
		World.Frames(2);
		Assert.Equal(Scene.PlayingLevel, World.Current);
		Assert.Equal(3, LevelSelect.GetSelectedLevel());
		Assert.Equal(3, Stars(2));
	}

	[Fact]
	public void LightingTheAntiTargetLosesTheLevelAndReturnsToPackSelect()
	{
		Play("Egypt_02");
		// Too far left, the beam lights the anti-target below as well as the target.
		PlaceMirror(overAnti, 180f);
		Assert.True(Target("Antitarget", 4f).CheckTimer());
		Assert.True(Target("Target", 7f).CheckTimer());
		World.FramesUntil(() => Level.levelEndedCompletely);
		Assert.True(Level.mainGoalsLeft());

		World.FramesUntil(() => Application.loadedLevelName == "EmptyBackground");
		World.Frames(2);
		Assert.Equal(Scene.PackSelect, World.Current);
		Assert.True(Stars(2) < 0);
	}

	[Fact]
	public void PauseStopsTheLevelResumeAndEscapeGoOnAndHomeLeavesForThemeSelect()
	{
		Play("Egypt_03");
		World.Click("UI Root/PlayingLevel/PauseButton");
		World.Frames(2);
		Assert.Equal(Scene.PauseMenu, World.Current);
		Assert.Contains("Theme: Egypt", World.Screen());
		Assert.Contains("Level: 1 - 3", World.Screen());
		float stopped = Time.time;
		Seconds(1f);
		Assert.Equal(stopped, Time.time);

		World.Click("UI Root/PauseMenu/ResumeButton");
		World.Frames(2);
		Assert.Equal(Scene.PlayingLevel, World.Current);
		Assert.True(Time.time > stopped);
		Program.Run("key Escape");
		World.Frames(1);
		Assert.Equal(Scene.PauseMenu, World.Current);
		Program.Run("key Escape");
		World.Frames(1);
		Assert.Equal(Scene.PlayingLevel, World.Current);

		World.Click("UI Root/PlayingLevel/PauseButton");
		World.Frames(2);
		World.Click("UI Root/PauseMenu/HomeButton");
		World.Frames(2);
		Assert.Equal(Scene.ThemeSelect, World.Current);
		Assert.Equal(1f, Time.timeScale);
	}

	// ---- the rules under them ----

	[Fact]
	public void TheStarsEarnedAreTheLitStarsAndTheProfileKeepsTheBest()
	{
		Play("Egypt_03");
		PlaceMirror(mirrorGoal, 180f);
		Assert.True(Target("Star", 5f).CheckTimer());
		Assert.Equal(3, Level.StarsEarned());
		WinAndShowTheEnd();
		Assert.Equal(3, Stars(3));

		// Further right the beam misses the star that the first win lit: one star fewer, the best is kept.
		World.Click("UI Root/EndOfLevel/ReplayButton");
		Seconds(3.7f);
		PlaceMirror(new Vector2(2.3f, 4f), 180f);
		Assert.True(Target("Target", 7f).CheckTimer());
		Assert.False(Target("Star", 5f).CheckTimer());
		Assert.Equal(2, Level.StarsEarned());
		WinAndShowTheEnd();
		Assert.Equal(0, Level.newStars);
		Assert.DoesNotContain("Star3/Star:", World.Screen());
		Assert.Equal(3, Stars(3));
	}

	[Fact]
	public void TheWinComesTheSuccessDelayAfterTheTargetIsActiveAndTheLastTouch()
	{
		Play("Egypt_03");
		float delay = GameParameters.instance.EndOfLevelSuccessDelay;
		PlaceMirror(mirrorGoal, 180f);
		// Holding the mirror keeps touching it: no win while it is held.
		Mouse(mirrorGoal, "down");
		Seconds(delay + 1f);
		Assert.NotEqual(-1f, Level.findEndOfLevelSuccessTime());
		Assert.False(Level.levelEndedCompletely);
		Mouse(mirrorGoal, "up");
		Seconds(delay - 0.2f);
		Assert.False(Level.levelEndedCompletely);
		Seconds(0.4f);
		Assert.True(Level.levelEndedCompletely);
		Assert.False(Level.mainGoalsLeft());
		Seconds(GameParameters.instance.EndOfLevelDisplayDelay - 0.3f);
		Assert.Equal(Scene.PlayingLevel, World.Current);
		Seconds(0.5f);
		Assert.Equal(Scene.EndOfLevel, World.Current);
	}

	[Fact]
	public void TheLossComesTheFailureDelayAfterTheAntiTargetIsActiveUnlessItGoesOutFirst()
	{
		Play("Egypt_02");
		LightTarget anti = Target("Antitarget", 4f);
		PlaceMirror(overAnti, 180f);
		World.FramesUntil(() => Level.findEndOfLevelFailureTime() > 0f);
		Assert.Equal(anti.activationTime, Level.findEndOfLevelFailureTime());
		// Turned back before the delay is over, the anti-target goes out and the level goes on.
		Seconds(GameParameters.instance.EndOfLevelFailureDelay - 0.5f);
		Turn(90f);
		Assert.False(anti.CheckTimer());
		Assert.Equal(-1f, Level.findEndOfLevelFailureTime());
		Seconds(3f);
		Assert.False(Level.levelEndedCompletely);

		Turn(180f);
		World.FramesUntil(() => Level.findEndOfLevelFailureTime() > 0f);
		Seconds(GameParameters.instance.EndOfLevelFailureDelay - 0.2f);
		Assert.False(Level.levelEndedCompletely);
		Seconds(0.4f);
		Assert.True(Level.levelEndedCompletely);
		Assert.Equal("Egypt_02", Application.loadedLevelName);
	}

	[Fact]
	public void TheLiteEditionStopsAfterTheFifthLevelOfAPackAndTheFullGameGoesOn()
	{
		Play("Egypt_04");
		try
		{
			ThemeSelect.SetTheme(ThemeSelect.ThemeId.Lite);
			Level.LoadNextLevel();
			World.Frames(2);
			Assert.Equal("Egypt_05", Application.loadedLevelName);

			Level.LoadNextLevel();
			World.Frames(2);
			Assert.Equal("EmptyBackground", Application.loadedLevelName);
			Assert.Equal(Scene.BuyAztecRuins, World.Current);
			Assert.True(UISwitchManager.instance.StackContainsScene(Scene.PackSelect));

			ThemeSelect.SetTheme(ThemeSelect.ThemeId.Egypt);
			LevelSelect.levelSelected = 5;
			UISwitchManager.instance.ClearSceneStack();
			Level.LoadNextLevel();
			World.Frames(2);
			Assert.Equal("Egypt_06", Application.loadedLevelName);
		}
		finally
		{
			ThemeSelect.themeSelected = ThemeSelect.ThemeId.None;
		}
	}

	// The first challenge level opens at 15 stars in the theme: the win that reaches them fills the end
	// screen's trial button, Next first shows the trial tutorial, and the button then plays the level.
	[Fact]
	public void FifteenStarsOpenTheFirstChallengeLevelFromTheEndOfLevelScreen()
	{
		Play("Egypt_05");
		int[] stars = World.Profile.egyptDB.stars;
		stars[0] = stars[1] = stars[2] = stars[3] = 3;
		PlaceMirror(clearOfAnti, 180f);
		WinAndShowTheEnd();
		Assert.Equal(-1, stars[20]);
		Seconds(2f);
		Assert.Contains("GotoLevelButton: [button_trial_active]", World.Screen());

		World.Click("UI Root/EndOfLevel/NextButton");
		World.Frames(2);
		Assert.Equal(Scene.Tutorial, World.Current);
		Assert.Contains("Tut25Trial/Text: Your stars have opened a challenge level", World.Screen());
		World.Click("UI Root/Tutorial/Close");
		World.Frames(2);
		World.Click("UI Root/EndOfLevel/GotoLevelButton");
		World.FramesUntil(() => Application.loadedLevelName == "Egypt_21");
		World.Frames(2);
		Assert.Equal(21, LevelSelect.GetSelectedLevel());
		Assert.Equal(Scene.PlayingLevel, World.Current);
	}
}
