/*
 * Sets up the trial tutorial screen. The go-to-level button gets arguments 1 and 21, is unlocked
 * and has its particles hidden, and both labels are read from the Egypt theme's text sheet.
 */
using UnityEngine;

public class TrialTutorial : MonoBehaviour {
	
	public GotoLevelButton gotoLevelButton;
	
	public ShadowLabel labelTop;
	public ShadowLabel labelBottom;
	public string labelTopKey;
	public string labelBottomKey;
	
	void Start()
	{
		gotoLevelButton.SetLevel(1, 21);
		gotoLevelButton.Unlock();
		gotoLevelButton.particles.SetActive(false);
		
		labelTop.SetText(LocalizationSettings.GetText(labelTopKey, GameParameters.instance.GetThemeTextSheetName(ThemeSelect.ThemeId.Egypt)));
		labelBottom.SetText(LocalizationSettings.GetText(labelBottomKey, GameParameters.instance.GetThemeTextSheetName(ThemeSelect.ThemeId.Egypt)));
	}
}
