using UnityEngine;

//This class takes care of displaying all of the required text on the end of level "Congratulations" screen
public class CongratulationsUnlockPanel : MonoBehaviour 
{
	//The variables reperesent the individual labels
	public ChallengePackImage challengePack;
	
	public ShadowLabel congratsLabel;	
	public ShadowLabel unlockLabel;
    public ShadowLabel challengeLabel;
	public ShadowLabel shareLabel;
	
	void Awake()
	{
		transform.localPosition = new Vector3(0.0f, 0.0f, transform.localPosition.z);
		challengePack.Init(ThemeSelect.GetTheme());
	
		//Use LocalizationSettings to retrieve the text for the labels
		congratsLabel.SetText(LocalizationSettings.GetText("Congrat_Levels_Congratulations"));
		challengeLabel.SetText(LocalizationSettings.GetText("Congrat_Unlock_GreaterChallenge"));
		shareLabel.SetText(LocalizationSettings.GetText("Congrat_Share"));
	}
	
	void OnEnable()
	{
		ThemeSelect.ThemeId theme = ThemeSelect.GetTheme();
		if(theme == ThemeSelect.ThemeId.None)
		{
			return;
		}
		
		//Set the challenge pack
		challengePack.Init(ThemeSelect.GetTheme());
		
		//Set the unlock label
		string unlockString = LocalizationSettings.GetText("Congrat_YouHaveUnlocked", GameParameters.instance.levelTextSheet + "_" + theme.ToString());							
		unlockLabel.SetText(unlockString);
    }
}
