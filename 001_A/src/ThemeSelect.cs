using UnityEngine;
using System;

// Theme selection screen
public class ThemeSelect : MonoBehaviour
{
    // Themes are identified by array index. Standard themes are listed here with their associated values.
    public enum DJ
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
    public static DJ themeSelected = DJ.None;
    public static DJ defaultTheme { get { return DJ.Egypt; } }

    void Awake()
    {
        transform.localPosition = new Vector3(0, 0, transform.localPosition.z);

        if (ProfileManager.ActiveProfileIsFirstGameLaunch() == false)
        {
            themeSelected = (DJ)PlayerPrefs.GetInt("themeSelected", (int)0);  // default to first theme

            centerOnChild = clippedArea.GetComponent<UICenterOnChild>();
            centerOnChild.onCenter += OnScrollViewCentered;
        }

        titleLabel.SetText(Localisation.instance.Get("GAME_TITLE"));

        // Hide the title label for English.
        if (Localisation.instance.currentLanguage == LanguageCode.EN
        || Localisation.instance.currentLanguage == LanguageCode.EN_UK)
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
            Globals.instance.notificationManager.ShowPromptMessage(Localisation.instance.Get("Menu_Quit"), OnYes, OnNo);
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

        DJ nextTheme = centeredObject.GetComponent<ThemeIcon>().themeKey;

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
    public static void SwitchTemporaryTheme(ThemeSelect.DJ theme)
    {
        ThemeSelect selector = UISwitchManager.instance.themeSelectPanel.GetComponentsInChildren<ThemeSelect>(true)[0];

        selector.SetTopIcon(theme);
        selector.UpdateBuyButtons(theme);

    }

    // Records theme selection, and tells MusicController to switch to right music
    public static void SetTheme(ThemeSelect.DJ newTheme)
    {
        // Overwrite the current theme with the new one
        themeSelected = newTheme;

        // Only save built-in themes
        if ((int)themeSelected < (int)DJ.nThemes)
        {
            PlayerPrefs.SetInt("themeSelected", (int)themeSelected);
        }

        // Ask MusicController to set the selected clip
        MusicController.instance.SelectAppropriateMusicClip();
    }

    // Returns the currently selected theme.
    public static DJ GetTheme()
    {
        return themeSelected;
    }

    // Set up the theme icons for the loaded profile
    void SetupScreenForProfile()
    {
        UpdateBuyButtons(themeSelected);

        ThemeIcon[] allThemeIcons = clippedArea.GetComponentsInChildren<ThemeIcon>(true);   // include inactive!

        foreach (ThemeIcon icon in allThemeIcons)
        {

            icon.SetupForProfile();
        }
    }

    private void SetTopIcon(ThemeSelect.DJ theme)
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
    public void UpdateBuyButtons(ThemeSelect.DJ theme)
    {
        bool shouldBeOpen = (theme == DJ.Aztec) && (!ProfileManager.instance.playerProfile.themeAztecUnlocked);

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
        if (themeSelected == DJ.None)   // no theme (yet) - default to what was stored, on start.
            return BuildParameters.instance.themes[(int)Bootstrap.internalThemeStatic];
        else
            if ((int)themeSelected <= (int)DJ.nThemes)
            return BuildParameters.instance.themes[(int)themeSelected];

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
    public static void SetColourMode(ThemeSelect.DJ themeNo)
    {
        if (Application.isPlaying == false || themeNo == DJ.None)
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
            MusicController.instance.SelectAppropriateMusicClip();

        lighting.SetActive(false);

        lighting.SetColourMode(iColourMode);
        lighting.SetLookupTexture(GetThemeSet().colourModes[iColourMode].lookupTexture);
        lighting.SetLuminanceColour(GetThemeSet().colourModes[iColourMode].luminanceColour);
    }

    public static bool ThemeIsUnlocked()
    {
        DJ selector = themeSelected;

        switch (selector)
        {
            // The first theme is always unlocked.
            case DJ.Egypt:
                return true;
            case DJ.Aztec:
                return ProfileManager.instance.playerProfile.themeAztecUnlocked;
        }

        // Others are never unlocked.
        return false;
    }
}
