using UnityEngine;

public class TrialTutorial : MonoBehaviour {
	
	public GotoLevelButton gotoLevelButton;
	
	public ShadowLabel labelTop;
	public ShadowLabel labelBottom;
	public string labelTopKey;
	public string labelBottomKey;
	
	void Start()
	{
		gotoLevelButton.SetPackAndLevel(1, 21);
		gotoLevelButton.SetDisplay();
		gotoLevelButton.particles.SetActive(false);
		
		labelTop.SetText(TextDB.instance.GetText(labelTopKey, GameParameters.instance.GetSheet(ThemeSelect.Theme.Egypt)));
		labelBottom.SetText(TextDB.instance.GetText(labelBottomKey, GameParameters.instance.GetSheet(ThemeSelect.Theme.Egypt)));
	}
}
