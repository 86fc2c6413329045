using UnityEngine;
using System;

// Theme selection screen
public class ThemeSelect : MonoBehaviour
{
    // Themes are identified by array index. Standard themes are listed here with their associated values.
    public enum ThemeId
    {
        Egypt = 0,    // Must be contiguous from zero, as we use these as indices.
        Aztec,

        nThemes,
        // Comparison value
        Lite = 90,	// 'Theme' value for the Lite edition
        Buy_Full_Game = 98,
        Coming_Soon = 99,

        // Don't care value
        None = 100,
    }

    public ShadowLabel titleLabel;
    public UITexture freeTag;
    public UIScrollView clippedArea;
    private UICenterOnChild centerOnChild;

    // Which theme is currently selected
    public static ThemeId themeSelected = ThemeId.None;
    public static ThemeId defaultTheme { get { return ThemeId.Egypt; } }

    void Awake()
    {
        transform.localPosition = new Vector3(0, 0, transform.localPosition.z);

        if (ProfileManager.ActiveProfileIsFirstGameLaunch() == false)
        {
            themeSelected = (ThemeId)PlayerPrefs.GetInt("themeSelected", 0);  // default to first theme

            centerOnChild = clippedArea.GetComponent<UICenterOnChild>();
            centerOnChild.onCenter += OnScrollViewCentered;
        }

        titleLabel.SetText(LocalizationSettings.GetText("GAME_TITLE"));

        // Hide the title label for English.
        if (LocalizationSettings.currentLanguage == LanguageCode.EN
        || LocalizationSettings.currentLanguage == LanguageCode.EN_UK)
            titleLabel.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // Move the scroll view so the selected theme is centred
        {
            int centerChild = (int)ThemeSelect.themeSelected;
            Vector3 destination = clippedArea.transform.localPosition;
            destination.x = centerChild * -768f;
            Vector3 delta = destination - clippedArea.transform.localPosition;
            clippedArea.MoveRelative(delta);


            SetColourMode(ThemeSelect.themeSelected);
        }

        profileLoaded = false;
    }

    public static bool profileLoaded = false;

    void Update()
    {
        PlayerProfile playerProfile = ProfileManager.instance.playerProfile;

        if (playerProfile == null)
            return;

        if (profileLoaded == false)
        {
            profileLoaded = true;
            SetupScreenForProfile();
        }

        {
            if (UISwitchManager.instance.CheckCongratulationsScreens())
                return;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Globals.instance.notificationManager.ShowYesNoModal(LocalizationSettings.GetText("Menu_Quit"), OnYes, OnNo);
        }
    }

    void OnYes()
    {
        Application.Quit();
    }

    void OnNo()
    {
        // NOP - notification closes itself.
    }

    // Called when a theme is centred in the scroll view
    void OnScrollViewCentered(GameObject centeredObject)
    {
        // Bail if the centre is null
        if (centeredObject == null)
            return;

        ThemeId nextTheme = centeredObject.GetComponent<ThemeIcon>().themeKey;

        UpdateBuyButtons(nextTheme);

        // Only if changed
        if (nextTheme == ThemeSelect.GetTheme())
            return;

        // Record the theme selection, and apply its colour mode.
        SetTheme(nextTheme);
        SetColourMode(nextTheme);

        UISwitchManager.instance.CreateBackground();
        UISwitchManager.instance.SwitchBackground();
    }

    /// given any 'real' theme (ie not Buy-Full-Game, Coming Soon or None), this function will temporarily show that theme on the selector
    public static void SwitchTemporaryTheme(ThemeSelect.ThemeId theme)
    {
        ThemeSelect selector = UISwitchManager.instance.themeSelectPanel.GetComponentsInChildren<ThemeSelect>(true)[0];

        selector.SetTopIcon(theme);
        selector.UpdateBuyButtons(theme);

    }

    // Records theme selection, and tells MusicController to switch to right music
    public static void SetTheme(ThemeSelect.ThemeId newTheme)
    {
        // Overwrite the current theme with the new one
        themeSelected = newTheme;

        // Only save built-in themes
        if ((int)themeSelected < (int)ThemeId.nThemes)
        {
            PlayerPrefs.SetInt("themeSelected", (int)themeSelected);
        }

        // Ask MusicController to set the selected clip
        MusicController.instance.AddCurrentThemeMusic();
    }

    // Returns the currently selected theme.
    public static ThemeId GetTheme()
    {
        return themeSelected;
    }

    // The Lite edition plays under the 'theme' Lite; every other theme is the full version.
    public static bool IsFullVersion()
    {
        return themeSelected != ThemeId.Lite;
    }

    // Set up the theme icons for the loaded profile
    void SetupScreenForProfile()
    {
        UpdateBuyButtons(themeSelected);

        ThemeIcon[] allThemeIcons = clippedArea.GetComponentsInChildren<ThemeIcon>(true);   // include inactive!

        foreach (ThemeIcon icon in allThemeIcons)
        {

            icon.RefreshChain();
        }
    }

    private void SetTopIcon(ThemeSelect.ThemeId theme)
    {
        // finds the icon for the theme among the children
        foreach (ThemeIcon icon in clippedArea.GetComponentsInChildren<ThemeIcon>(true))
        {
            if (icon.themeKey != theme)
                continue;

            icon.SetAsTopItem();
        }
    }

    // Fades the buy buttons in for a locked theme, and out for all others
    public void UpdateBuyButtons(ThemeSelect.ThemeId theme)
    {
        bool shouldBeOpen = (theme == ThemeId.Aztec) && (!ProfileManager.instance.playerProfile.themeAztecUnlocked);

        foreach (ThemeIcon icon in clippedArea.GetComponentsInChildren<ThemeIcon>(true))
        {
            foreach (BuyTryButton button in icon.gameObject.GetComponentsInChildren<BuyTryButton>(true))
            {
                TweenPosition pos = button.GetComponent<TweenPosition>();

                if (icon.themeKey == theme && shouldBeOpen == true)
                {
                    pos.enabled = true;
                    pos.delay = 0;

                    pos.PlayForward();
                    pos.ResetToBeginning();
                    pos.PlayForward();
                }
                else
                    pos.PlayReverse();
            }
        }
    }




    public static ThemeSet GetThemeSet()
    {
        if (themeSelected == ThemeId.None)   // no theme (yet) - default to what was stored, on start.
            return BuildParameters.instance.themes[(int)Bootstrap.internalThemeStatic];
        else
            if ((int)themeSelected <= (int)ThemeId.nThemes)
            return BuildParameters.instance.themes[(int)themeSelected];

        return BuildParameters.instance.themes[0];
    }

    // The ThemeSet of a given theme; a theme that is not built in (Lite) has the first one.
    public static ThemeSet GetThemeInfoForTheme(ThemeId theme)
    {
        if ((int)theme < (int)ThemeId.nThemes)
            return BuildParameters.instance.themes[(int)theme];
        return BuildParameters.instance.themes[0];
    }

    // Return the current colour mode
    public static ColourData GetColourMode()
    {
        // Colour always defaults to first in array when the game is not playing
        if (Application.isPlaying == false)
            return GetThemeSet().colourModes[0];

        return GetThemeSet().colourModes[(int)Globals.instance.colourMode];
    }

    // Sets the current colour mode traits - gui atlas, lookup texture, luminance colour.
    public static void SetColourMode(ThemeSelect.ThemeId themeNo)
    {
        if (Application.isPlaying == false || themeNo == ThemeId.None)
            return;

        Globals globals = Globals.instance;
        LevelManager levelManager = LevelManager.instance;
        MusicController musicController = MusicController.instance;

        ScreenOverlayLighting lighting = null;

        int iColourMode = 0;

        if (globals != null)
        {
            iColourMode = (int)globals.colourMode;
        }

        GameParameters.instance.guiAtlas.replacement = GetThemeSet().atlas;

        if (levelManager != null)
        {
            lighting = levelManager.mainCamera;
        }

        // Bail if there's still no object!
        if (lighting == null)
            return;

        if (musicController != null)
            MusicController.instance.AddCurrentThemeMusic();

        lighting.UpdateIntensityCurve(false);

        lighting.UpdateBlendMode(iColourMode);
        lighting.UpdateLookupTexture(GetThemeSet().colourModes[iColourMode].lookupTexture);
        lighting.UpdateColour(GetThemeSet().colourModes[iColourMode].luminanceColour);
    }

    public static bool ThemeIsUnlocked()
    {
        ThemeId selector = themeSelected;

        switch (selector)
        {
            // The first theme is always unlocked.
            case ThemeId.Egypt:
                return true;
            case ThemeId.Aztec:
                return ProfileManager.instance.playerProfile.themeAztecUnlocked;
        }

        // Others are never unlocked.
        return false;
    }
}
