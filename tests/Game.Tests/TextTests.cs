/*
 * Checks how text is looked up by key: through a theme's own sheet and without one, in English and
 * then French, with unknown keys returned unchanged and a language picked in the options kept
 * across a restart. Each test starts a fresh game on a new data folder through World.Start, so the
 * language begins as English.
 */
using Xunit;

public class TextTests
{
	[Fact]
	public void AKeyInASheetHasItsTextInEachLanguage()
	{
		World.Start();
		// The Egypt theme's sheet; its key and the plain key both give the theme name in each
		// language.
		string sheet = GameParameters.instance.GetThemeTextSheetName(ThemeSelect.ThemeId.Egypt);
		Assert.Equal(LanguageCode.EN, LocalizationSettings.currentLanguage);
		Assert.Equal("Egypt", LocalizationSettings.GetText("Congrat_ThemeName", sheet));
		Assert.Equal("Egypt", LocalizationSettings.GetText("Theme_Egypt"));

		// Takes the language's shown name, as the options list shows it, and reports whether the
		// name is known.
		Assert.True(LocalizationSettings.SetCurrentLanguage("Français"));
		Assert.Equal(LanguageCode.FR, LocalizationSettings.currentLanguage);
		Assert.Equal("Égypte", LocalizationSettings.GetText("Congrat_ThemeName", sheet));
		Assert.Equal("Égypte", LocalizationSettings.GetText("Theme_Egypt"));

		// An unknown name returns false and leaves the current language as it was.
		Assert.False(LocalizationSettings.SetCurrentLanguage("Klingon"));
		Assert.Equal(LanguageCode.FR, LocalizationSettings.currentLanguage);
	}

	[Fact]
	public void AnUnknownKeyComesBackAsItself()
	{
		World.Start();
		Assert.Equal("Theme_None", LocalizationSettings.GetText("Theme_" + ThemeSelect.ThemeId.None));
		// Theme_Egypt resolves without a sheet, yet asked of the None theme's sheet it comes back
		// as the key.
		Assert.Equal("Theme_Egypt", LocalizationSettings.GetText("Theme_Egypt", GameParameters.instance.GetThemeTextSheetName(ThemeSelect.ThemeId.None)));
		Assert.Equal("Congrat_ThemeName", LocalizationSettings.GetText("Congrat_ThemeName"));
	}

	[Fact]
	public void TheLanguageChosenInTheOptionsIsUsedAfterARestart()
	{
		World.Start();
		Assert.Contains("Themes/Egypt/Name: Egypt", World.Screen());
		// No title line is described on the English theme screen; after the French restart one is.
		Assert.DoesNotContain("Title:", World.Screen());
		World.Click("UI Root/ThemeSelect/OptionsButton");
		World.Frames(30);
		World.Click("UI Root/OptionsMenu/Languages");
		World.Frames(30);
		Assert.Contains("Language: English", World.Screen());
		World.Click("UI Root/OptionsMenuLanguage/Right");
		World.Frames(5);
		Assert.Contains("Language: Français", World.Screen());

		// Restarts on the same data folder without What's new, so the language saved by the
		// options is read back.
		World.Start(keepData: true);
		Assert.Equal(LanguageCode.FR, LocalizationSettings.currentLanguage);
		string screen = World.Screen();
		Assert.Contains("Title: Lumières et miroirs", screen);
		Assert.Contains("Themes/Egypt/Name: Égypte", screen);
	}
}
