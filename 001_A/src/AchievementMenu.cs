/*
 * Builds the achievement screen. Display does one of three things. It hands off to the platform
 * achievement UI, or it waits for the achievement manager to load and then calls itself again.
 * Otherwise it switches to this menu, counts visible achievements and rebuilds one entry per
 * visible achievement in the scroll area, stacked downward. IsAchievementHidden decides visibility
 * for both the count and the list, so the points label and the rows agree.
 */
using UnityEngine;

public class AchievementMenu : MonoBehaviour {
	
	public ShadowLabel titleLabel;
	public ShadowLabel pointsLabel;
	public UIScrollView clippedArea;
	public AchievementListEntry listEntryPrefab;
	
	static float widget3DInitialOffset;
	
	void Awake()
	{
		transform.parent.localPosition = Vector3.zero;
		titleLabel.SetText(LocalizationSettings.GetText("Achievements_Title"));
	}
	
	void OnEnable()
	{
		clippedArea.ResetPosition();
	}
	
	public void Display()
	{
		// Unsubscribing first makes the retry hooked to onAchievementsLoaded run once, and
		// repeated calls never stack handlers; removing a handler that is not subscribed does
		// nothing.
		AchievementManager.onAchievementsLoaded -= Display;
		//If Game Center is available, show the Game Center achievements instead
		if ( AchievementManager.GameCenterAvailable() ) {
			Social.ShowAchievementsUI();
			return;
		}
		
		if (!AchievementManager.IsAchievementManagerReady()) {
			AchievementManager.onAchievementsLoaded += Display;
			AchievementManager.instance.Authenticate();
			return;
		}
			
		UISwitchManager.instance.SwitchScene(UISwitchManager.Scene.AchievementsMenu, false);
		
		//Find number completed and obtained
		int numAchievements = 0;
		int numObtained = 0;
		foreach (AchievementDatabase.AchievementData data in AchievementDatabase.instance.achievements) {
			if (!IsAchievementHidden(data)) {
				numAchievements++;
			}
			if (data.completed && !IsAchievementHidden(data)) {
				numObtained++;
			}
		}
		
		pointsLabel.SetText(numObtained.ToString() + "/" + numAchievements.ToString());
		
		//Clear previous
		foreach (AchievementListEntry entry in	clippedArea.GetComponentsInChildren<AchievementListEntry>(true)) {
			Destroy(entry.gameObject);
		}
		
		//Add stuff
		Vector3 position = Vector3.zero;
		foreach (AchievementDatabase.AchievementData data in AchievementDatabase.instance.achievements) {
			if (IsAchievementHidden(data))
				continue;
			
			AchievementListEntry address = Instantiate(listEntryPrefab) as AchievementListEntry;
			address.transform.parent = clippedArea.transform;
			address.transform.localPosition = position;
			address.transform.localScale = Vector3.one;
			address.Setup(data);
			
			// Each row sits 420 units below the previous one in the scroll area's local space, so
			// the third visible entry lands at y = -840.
			position.y -= 420;
		}
	}
	
	bool IsAchievementHidden(AchievementDatabase.AchievementData data)
	{
		bool check = true;
		if (!data.ignore) {
			// Ignored achievements are always hidden. Otherwise the XOR hides an achievement when
			// exactly one of the current theme and the achievement's theme is Lite, so the Lite
			// theme lists only Lite achievements and any other theme lists only non-Lite ones.
			check = ThemeSelect.GetTheme() == ThemeSelect.ThemeId.Lite ^ data.theme == ThemeSelect.ThemeId.Lite;
		}
		return check;
	}
}
