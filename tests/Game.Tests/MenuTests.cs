// The menu flows through the host's scenes (theme, pack and level select, a level and its cutscene, back and
// Escape, options, the Aztec buy screen), then the rules under them: packs opened by stars or offered for sale,
// and the Aztec gate.
using UnityEngine;
using Xunit;
using Scene = UISwitchManager.Scene;

public class MenuTests
{
	// A click on what a player sees under "UI Root", then a second for the screens to change.
	static void Click(string path)
	{
		World.Click("UI Root/" + path);
		World.Frames(30);
	}

	static void Escape()
	{
		Input.PressKey(KeyCode.Escape);
		World.Frames(30);
	}

	static GameObject Find(string path) { return GameObject.Find("UI Root/" + path); }

	[Fact]
	public void TheEgyptIconOpensPackSelectWithThePacksAndTheirStarCounts()
	{
		World.Start();
		World.Profile.egyptDB.stars[0] = 3;
		World.Profile.egyptDB.stars[1] = 2;
		Click("ThemeSelect/Themes/Egypt");

		Assert.Equal(Scene.PackSelect, World.Current);
		Assert.Equal("Egypt", World.Text("UI Root/PackSelect/Theme"));
		Assert.Equal("5/141", World.Text("UI Root/PackSelect/Stars/Count"));
		Assert.Equal("5/72", World.Text("UI Root/PackSelect/Packs/Pack_01/Stars/Count"));
		Assert.Null(Find("PackSelect/Packs/Pack_01/Chain"));
		Assert.NotNull(Find("PackSelect/Packs/Pack_02/Chain"));
		Assert.Equal("45", World.Text("UI Root/PackSelect/Packs/Pack_02/StarsToUnlock"));
		Assert.NotNull(Find("PackSelect/Packs/Pack_03/comingSoon"));
		// The icons have slid in to their places, and their transitions have removed their tweens.
		GameObject pack = Find("PackSelect/Packs/Pack_02");
		Assert.Equal(new Vector3(860f, 0f, 0f), pack.transform.localPosition);
		Assert.Null(pack.GetComponent<TweenPosition>());
	}

	[Fact]
	public void APackOpensLevelSelectWithItsLevelsOpenAndLockedAsTheProfileSays()
	{
		World.Start();
		int[] stars = World.Profile.egyptDB.stars;
		stars[1] = -1;
		stars[0] = 3;
		Click("ThemeSelect/Themes/Egypt");
		Click("PackSelect/Packs/Pack_01");

		Assert.Equal(Scene.LevelSelect, World.Current);
		Assert.Equal("Pack 1", World.Text("UI Root/LevelSelect/Pack"));
		Assert.Equal("star_small", Find("LevelSelect/Level_01/Star3").GetComponent<UISprite>().spriteName);
		Assert.Equal("star_empty_marker", Find("LevelSelect/Level_02/Star1").GetComponent<UISprite>().spriteName);
		Assert.NotNull(Find("LevelSelect/Level_02/Open"));
		Assert.Null(Find("LevelSelect/Level_03/Open"));
		Assert.NotNull(Find("LevelSelect/Level_03/Locked"));
		Assert.NotNull(Find("LevelSelect/Level_21/challengeLockedContainer"));
		Assert.Equal("15", World.Text("UI Root/LevelSelect/Level_21/StarsToUnlock"));

		// With the 15 stars it needs in the theme, the challenge level opens as the screen is drawn, in the profile too.
		stars[1] = stars[4] = stars[5] = stars[6] = 3;
		Click("LevelSelect/Back");
		Click("PackSelect/Packs/Pack_01");
		Assert.NotNull(Find("LevelSelect/Level_21/Open"));
		Assert.Equal(-1, stars[20]);
	}

	[Fact]
	public void ALevelIconLoadsItsLevelAndPushesThePlayingScreen()
	{
		World.Start();
		World.Profile.egyptDB.stars[1] = -1;
		Click("ThemeSelect/Themes/Egypt");
		Click("PackSelect/Packs/Pack_01");
		Click("LevelSelect/Level_02/Open");

		Assert.Equal("Egypt_02", Application.loadedLevelName);
		Assert.Equal(Scene.PlayingLevel, World.Current);
		Assert.Equal(2, LevelSelect.GetSelectedLevel());
	}

	[Fact]
	public void TheFirstEgyptLevelPlaysItsCutsceneFirstAndASecondTapLeavesIt()
	{
		World.Start();
		Click("ThemeSelect/Themes/Egypt");
		Click("PackSelect/Packs/Pack_01");
		World.Click("UI Root/LevelSelect/Level_01/Open");
		World.Frames(2);
		Assert.Equal("cutscene_01", Application.loadedLevelName);
		Assert.Equal(Scene.None, World.Current);

		// Taps are ignored for the first second; then one shows "tap to skip" and the next skips.
		World.Tap(640, 360);
		Assert.Null(GameObject.Find("ScaleformCamera/TapToSkip"));
		World.Frames(30);
		World.Tap(640, 360);
		Assert.NotNull(GameObject.Find("ScaleformCamera/TapToSkip"));
		Assert.Equal("cutscene_01", Application.loadedLevelName);
		World.Tap(640, 360);
		World.Frames(5);
		Assert.Equal("Egypt_01", Application.loadedLevelName);
		Assert.Equal(Scene.PlayingLevel, World.Current);
	}

	[Fact]
	public void TheBackButtonAndEscapeGoBackAsBackButtonSays()
	{
		World.Start();
		Click("ThemeSelect/Themes/Egypt");
		Click("PackSelect/Packs/Pack_01");
		Click("LevelSelect/Back");
		Assert.Equal(Scene.PackSelect, World.Current);
		Escape();
		Assert.Equal(Scene.ThemeSelect, World.Current);

		// On the first screen Escape asks whether to quit instead.
		Escape();
		Assert.Equal(Scene.ThemeSelect, World.Current);
		Assert.Contains("Quit the game?", World.Screen());
	}

	[Fact]
	public void TheOptionsScreenAndItsSubScreensOpenAndGoBack()
	{
		World.Start();
		Click("ThemeSelect/OptionsButton");
		Assert.Equal(Scene.OptionsMenu, World.Current);
		var screens = new[]
		{
			("Languages", "OptionsMenuLanguage/Language", "English", Scene.OptionsMenuLanguage),
			("ColourBlind", "OptionsMenuColorBlind/Mode", "Normal", Scene.OptionsMenuColorBlind),
			("Credits", "Credits/Title", "Credits", Scene.Credits),
			("Advanced", "OptionsMenuAdvanced/Version", "1.0", Scene.OptionsMenuAdvanced),
		};
		foreach (var (button, label, text, scene) in screens)
		{
			Click("OptionsMenu/" + button);
			Assert.Equal(scene, World.Current);
			Assert.Equal(text, World.Text("UI Root/" + label));
			Click(label.Split('/')[0] + "/Back");
			Assert.Equal(Scene.OptionsMenu, World.Current);
		}
	}

	[Fact]
	public void TheAztecThemeUnpaidLeadsToItsBuyScreenAndThePurchaseEndsUnpaid()
	{
		World.Start();
		Assert.NotNull(Find("ThemeSelect/Themes/Aztec/Chain"));
		Click("ThemeSelect/Themes/Aztec");
		Assert.Equal(Scene.BuyAztecRuins, World.Current);

		Click("BuyAztecRuins/Buy");
		Assert.False(World.Profile.themeAztecUnlocked);
		Assert.Equal(Scene.ThemeSelect, World.Current);
		Click("ThemeSelect/Themes/Aztec");
		Assert.Equal(Scene.BuyAztecRuins, World.Current);
		Click("BuyAztecRuins/Back");
		Assert.Equal(Scene.ThemeSelect, World.Current);
	}

	// Level 6 waits on its own theme: open in Egypt once 1-5 are won, locked in the Aztec trial while Aztec is unpaid.
	[Fact]
	public void LevelSixOpensInEgyptAndStaysLockedInTheUnpaidAztecTheme()
	{
		World.Start();
		foreach (ScoreDB db in new[] { World.Profile.egyptDB, World.Profile.aztecDB })
		{
			db.stars[0] = db.stars[1] = db.stars[2] = db.stars[3] = db.stars[4] = 3;
			db.stars[5] = -1;
		}
		ProfileManager.instance.SaveAllPlayerProfiles();
		Click("ThemeSelect/Themes/Aztec/Try");
		Click("PackSelect/Packs/Pack_01");
		Assert.NotNull(Find("LevelSelect/Level_05/Open"));
		Assert.Null(Find("LevelSelect/Level_06/Open"));
		Assert.NotNull(Find("LevelSelect/Level_06/Locked"));

		World.Start(keepData: true);
		Click("ThemeSelect/Themes/Egypt");
		Click("PackSelect/Packs/Pack_01");
		Click("LevelSelect/Level_06/Open");
		Assert.Equal("Egypt_06", Application.loadedLevelName);
		Assert.Equal(Scene.PlayingLevel, World.Current);
	}

	[Fact]
	public void ALockedPackOpensByStarsAndItsEarlyUnlockEndsUnpaid()
	{
		World.Start();
		Click("ThemeSelect/Themes/Egypt");
		Click("PackSelect/Packs/Pack_02");
		Assert.Equal(Scene.PackSelect, World.Current);
		Assert.Contains("Unlock this pack", World.Screen());
		Click("Notifications/YesNoUnlock/Yes");
		Assert.NotNull(Find("PackSelect/Packs/Pack_02/Chain"));

		// 45 stars, three in each of fifteen levels: on the next visit the chain breaks and the pack opens.
		for (int level = 0; level < 15; level++)
			World.Profile.egyptDB.stars[level] = 3;
		Escape();
		Click("ThemeSelect/Themes/Egypt");
		Assert.Null(Find("PackSelect/Packs/Pack_02/Chain"));
		Assert.Equal("0/72", World.Text("UI Root/PackSelect/Packs/Pack_02/Stars/Count"));
		Click("PackSelect/Packs/Pack_02");
		Assert.Equal(Scene.LevelSelect, World.Current);
		Assert.Equal(2, PackSelect.GetSelectedPackNumber());
		Click("LevelSelect/Level_01/Open");
		Assert.Equal("Egypt_25", Application.loadedLevelName);
		Assert.Equal(Scene.PlayingLevel, World.Current);
	}

	[Fact]
	public void TheAztecLevelsStayBehindTheBuyScreenUntilTheThemeIsPaid()
	{
		World.Start();
		Click("ThemeSelect/Themes/Aztec/Try");
		Click("PackSelect/Packs/Pack_01");
		Assert.Equal("Buy the full game to unlock these levels", World.Text("UI Root/LevelSelect/BuyToUnlock/Label"));
		Click("LevelSelect/BuyToUnlock");
		Assert.Equal(Scene.BuyAztecRuins, World.Current);

		// Only test code may mark the theme paid; the billing start-up reads it into the profile.
		try
		{
			World.Paid[BuildParameters.instance.idAztecThemeUnlock] = 1;
			World.Start();
			Assert.Null(Find("ThemeSelect/Themes/Aztec/Chain"));
			Click("ThemeSelect/Themes/Aztec");
			Assert.Equal(Scene.PackSelect, World.Current);
			Click("PackSelect/Packs/Pack_01");
			Assert.Null(Find("LevelSelect/BuyToUnlock"));
		}
		finally
		{
			World.Paid.Clear();
		}
	}
}
