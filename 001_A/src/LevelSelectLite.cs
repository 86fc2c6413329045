/// <summary>
/// Toggles the share controls on a level-select screen and unlocks a fixed range of challenge
/// levels. On enable, the share container shows only when profile.Get(1, 11) is non-negative, and
/// exactly one of the two share labels shows, chosen by shareLevelsUnlocked. UnlockAll shows the
/// share-with-friends label and unlocks levels 11 to 16 for the current theme, refreshing each
/// icon's stars.
/// </summary>
public class LevelSelectLite : LevelSelect {
    public static int firstLiteSharedLevel;
    public ShadowLabel shareToUnlock;
    public ShadowLabel shareWithFriends;
    public UnityEngine.GameObject shareContainer;

    protected override void OnEnable() {
        base.OnEnable();

        PlayerProfile profile = ProfileManager.instance.playerProfile;

        if(profile == null)
            return;

        bool journalUnlocked = profile.Get(1, 11) >= 0;
        shareContainer.SetActive(journalUnlocked);

        bool allLevelsUnlocked = profile.shareLevelsUnlocked;
        this.shareToUnlock.gameObject.SetActive(!allLevelsUnlocked);
        this.shareWithFriends.gameObject.SetActive(allLevelsUnlocked);
    }

    public static void UnlockAll() {
        PlayerProfile profile = ProfileManager.instance.playerProfile;
        UnityEngine.GameObject parent = UISwitchManager.instance.levelSelectLitePanel;
        // Inactive children are included; indexing the first element needs at least one
        // LevelSelectLite under the panel.
        LevelSelectLite levelSelectLite = parent.GetComponentsInChildren<LevelSelectLite>(true)[0];

        levelSelectLite.shareToUnlock.gameObject.SetActive(false);
        levelSelectLite.shareWithFriends.gameObject.SetActive(true);

        LevelIcon[] levelIcons = parent.GetComponentsInChildren<LevelIcon>(true);

        foreach(LevelIcon levelIcon in levelIcons) {
            if(levelIcon.levelNumber < 11)
                continue;

            if(levelIcon.levelNumber >= 17)
                continue;

            profile.UnlockChallengeLevel(ThemeSelect.GetTheme(), 1, levelIcon.levelNumber);
            levelIcon.UpdateContents(profile.NumStarsLevel(levelIcon.levelNumber), -1);
        }
    }
}
