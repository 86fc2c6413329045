/*
 * Covers the mob levels 17 to 20 (a charging mob, a walker, an angel, and a ghost wall), then the
 * on-screen extras: a set-dressing achievement, the tutorial book, the mirror finger and the
 * colour-blind prompt. Each test drags a light between the fixed positions held in static fields.
 * Moving measures how far a mob travels in one simulated second to tell whether it is walking or
 * stopped. Screen checks use World.Screen, a text dump of what is shown, matched with Contains.
 */
using UnityEngine;
using Xunit;
using Scene = UISwitchManager.Scene;

public class MobsTests
{
	// In the mob levels the light starts at (-6, -3) and wins from over the wall at (4, -3).
	static readonly Vector2 lightStart = new Vector2(-6f, -3f), overTheWall = new Vector2(4f, -3f);
	// Above the shelf of levels 17 and 19, where the light sees the mob there.
	static readonly Vector2 overTheShelf = new Vector2(-3f, 4f), leftOverTheShelf = new Vector2(-9f, 4.5f);
	// The ghost light of level 20 and where it shines on the ghost wall.
	static readonly Vector2 ghostStart = new Vector2(9f, 4f), ghostOnTheWall = new Vector2(2f, 4f);

	static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

	static LevelManager Level { get { return LevelManager.instance; } }

	/// <summary>
	/// Reads the completed flag from the achievement database by id.
	/// </summary>
	static bool Unlocked(string id) { return AchievementDatabase.instance.id2data[id].completed; }

	// How far it moves in a second.
	static float Moving(Component mob)
	{
		// Each call also advances the game by a full second, so repeated calls move time forward.
		Vector3 from = mob.transform.position;
		GameplayTests.Seconds(1f);
		return Vector3.Distance(from, mob.transform.position);
	}

	[Fact]
	public void AChargingMobWokenByTheLightChargesIntoItAndTheLevelIsLost()
	{
		GameplayTests.Play("Egypt_17");
		ChargingMob mob = Find<ChargingMob>();
		Vector3 start = mob.transform.position;
		GameplayTests.Drag(lightStart, overTheShelf);
		// Over the shelf the light is seen by the mob, which only starts waking at first.
		Assert.Equal(ChargingMob.ChargeState.WAKING, mob.chargeState);
		// Once the mob is charging, it has been counted once in chargersCharged.
		World.FramesUntil(() => mob.chargeState == ChargingMob.ChargeState.CHARGING);
		Assert.Equal(1, Level.chargersCharged);
		World.FramesUntil(() => Level.levelEndedCompletely);
		// The mob has charged more than one unit to the right of where it started.
		Assert.True(mob.transform.position.x > start.x + 1f);
		// Main goals are still left when the level ends, so the level is lost and the charger_lose
		// achievement unlocks.
		Assert.True(Level.mainGoalsLeft());
		Assert.True(Unlocked("charger_lose"));

		// After the loss the game loads EmptyBackground and returns to pack select. The level's
		// entry in the profile stays negative, meaning it was not completed.
		World.FramesUntil(() => Application.loadedLevelName == "EmptyBackground");
		World.Frames(2);
		Assert.Equal(Scene.PackSelect, World.Current);
		Assert.True(World.Profile.Get(1, 17) < 0);
	}

	[Fact]
	public void AWalkerWalksToTheLightAndStopsWhenLitAndTheLevelIsWon()
	{
		GameplayTests.Play("Egypt_18");
		FollowingMob walker = Find<FollowingMob>();
		Vector3 start = walker.transform.position;
		// The walker's CheckTimer is true at the start and turns false once the light is over the
		// wall.
		Assert.True(walker.CheckTimer());
		GameplayTests.Drag(lightStart, overTheWall);
		Assert.False(walker.CheckTimer());
		GameplayTests.Seconds(1.2f);
		Assert.True(Moving(walker) > 1f);
		// The walker has moved right and down from its start.
		Assert.True(walker.transform.position.x > start.x && walker.transform.position.y < start.y);

		// With the light at (-3, -3), the walker's CheckTimer is true again and it stands still.
		GameplayTests.Drag(overTheWall, new Vector2(-3f, -3f));
		Assert.True(walker.CheckTimer());
		GameplayTests.Seconds(1f);
		Assert.True(Moving(walker) < 0.1f);

		GameplayTests.Drag(new Vector2(-3f, -3f), overTheWall);
		// Winning from over the wall records three stars for level 18.
		GameplayTests.WinAndShowTheEnd();
		Assert.False(Level.mainGoalsLeft());
		Assert.Equal(3, World.Profile.Get(1, 18));
	}

	[Fact]
	public void AnAngelWalksWhileLitAndStopsInTheDark()
	{
		GameplayTests.Play("Egypt_19");
		FollowingMob angel = Find<FollowingMob>();
		Assert.False(angel.CheckTimer());
		// While unlit, the angel does not move at all.
		Assert.True(Moving(angel) == 0f);
		GameplayTests.Drag(lightStart, leftOverTheShelf);
		Assert.True(angel.CheckTimer());
		GameplayTests.Seconds(1f);
		Assert.True(Moving(angel) > 1f);

		// When the light leaves it, the angel stops within a second.
		GameplayTests.Drag(leftOverTheShelf, overTheWall);
		Assert.False(angel.CheckTimer());
		GameplayTests.Seconds(1f);
		Assert.True(Moving(angel) < 0.1f);
	}

	// The ghost light on the ghost wall gives it its ghost look and lets the light through; taken away, the
	// wall is solid again. The level is won with the ghost light on the wall.
	[Fact]
	public void DraggingTheGhostLightOntoTheGhostWallShowsItAsAGhostThatLetsTheLightThrough()
	{
		GameplayTests.Play("Egypt_20");
		GhostObject wall = Find<GhostObject>();
		SpriteRenderer sprite = wall.GetComponent<SpriteRenderer>();
		LightTarget target = GameplayTests.Target("Target", 7f);
		Assert.True(wall.collider2D.enabled);
		Assert.False(target.CheckTimer());

		GameplayTests.Drag(ghostStart, ghostOnTheWall);
		// Half a second on, the wall shows the fadedOutBlocker sprite and its collider is off, so
		// the beam passes.
		GameplayTests.Seconds(0.5f);
		Assert.Equal("fadedOutBlocker", sprite.sprite.name);
		Assert.False(wall.collider2D.enabled);
		Assert.True(target.CheckTimer());

		GameplayTests.Drag(ghostOnTheWall, ghostStart);
		GameplayTests.Seconds(0.5f);
		// Once the ghost light is taken away, the wall's sprite is null and its collider is back
		// on.
		Assert.Null(sprite.sprite);
		Assert.True(wall.collider2D.enabled);
		Assert.False(target.CheckTimer());

		GameplayTests.Drag(ghostStart, ghostOnTheWall);
		GameplayTests.WinAndShowTheEnd();
		Assert.Equal(3, World.Profile.Get(1, 20));
	}

	[Fact]
	public void TappingTheSetDressingUnlocksItsAchievement()
	{
		GameplayTests.Play("Egypt_20");
		Assert.False(Unlocked("setdressing_1_20"));
		// A press and release at the same point make a tap on the set dressing at (-9, 5).
		GameplayTests.Mouse(new Vector2(-9f, 5f), "down");
		GameplayTests.Mouse(new Vector2(-9f, 5f), "up");
		Assert.True(Unlocked("setdressing_1_20"));
		// The top notification names the achievement that unlocked.
		Assert.Equal("Achievement unlocked!\nUrn Finder 1-20", World.Text("UI Root/Notifications/Top/Text"));
	}

	[Fact]
	public void TheBookReopensTheLevelsTutorialAndIsStillSeenOnTheNextStart()
	{
		World.Start();
		World.EnterFirstLevel();
		World.Click("UI Root/Tutorial/Close");
		World.Frames(2);
		// After the tutorial is first closed, the book button glows.
		Assert.Contains("TutorialButton/Glow: [book_glow]", World.Screen());
		World.Click("UI Root/PlayingLevel/TutorialButton");
		World.Frames(2);
		Assert.Equal(Scene.Tutorial, World.Current);
		Assert.Contains("Tut01MoveLight/Text: Guide the light", World.Screen());
		World.Click("UI Root/Tutorial/Close");
		World.Frames(2);
		Assert.Equal(Scene.PlayingLevel, World.Current);
		// Reopening the tutorial through the book and closing it again removes the glow.
		Assert.DoesNotContain("TutorialButton/Glow", World.Screen());

		// After quitting and restarting on the same data, the book shows without its glow, so the
		// profile remembers the tutorial as seen.
		Program.Run("quit");
		World.Start(keepData: true);
		World.EnterFirstLevel();
		World.Click("UI Root/Tutorial/Close");
		World.Frames(2);
		Assert.Contains("TutorialButton: [book]", World.Screen());
		Assert.DoesNotContain("TutorialButton/Glow", World.Screen());
	}

	[Fact]
	public void TheMirrorFingerShowsUntilTheSelectedMirrorIsTurned()
	{
		GameplayTests.Play("Egypt_01");
		Assert.DoesNotContain("Finger", World.Screen());
		GameplayTests.Drag(new Vector2(-8f, 4f), new Vector2(0f, 4f));
		// Dropping a mirror at (0, 4) shows the finger there, and turning it to 180 removes the
		// finger.
		Assert.Contains("  Finger (0, 4)", World.Screen());
		GameplayTests.Turn(180f);
		Assert.DoesNotContain("Finger", World.Screen());
	}

	[Fact]
	public void TheColourBlindPromptShowsAfterFiveSecondsAndGoesOnceTheTargetIsLit()
	{
		GameplayTests.Play("Egypt_04");
		Assert.DoesNotContain("Colour-blind", World.Screen());
		// After five seconds with the target unlit, the top notification shows the colour-blind
		// prompt and its active Options button.
		GameplayTests.Seconds(5f);
		Assert.Contains("Top/Text: Colour-blind modes are in the options.", World.Screen());
		Assert.True(GameObject.Find("UI Root/Notifications/Top/Options").activeSelf);

		GameplayTests.PlaceMirror(new Vector2(0f, 4f), 180f);
		// Lighting the target makes the prompt disappear.
		GameplayTests.Seconds(1f);
		Assert.DoesNotContain("Colour-blind", World.Screen());
	}
}
