using UnityEngine;

//This class takes care of displaying all of the required text on the end of level "Congratulations" screen
public class CongratulationsLevelsPanel : MonoBehaviour 
{
	//The variables reperesent the individual labels
	public ChallengePackImage challengePack;
	
	public ShadowLabel congratsLabel;	
	public ShadowLabel levelLabel;
	public ShadowLabel starsLabel;
	public ShadowLabel shareLabel;
	
	void Awake()
	{
		transform.localPosition = new Vector3(0.0f, 0.0f, transform.localPosition.z);
	
		//Use LocalizationSettings to retrieve the text for the labels
		congratsLabel.SetText(LocalizationSettings.GetText("Congrat_Levels_Congratulations"));
		shareLabel.SetText(LocalizationSettings.GetText("Congrat_Share"));
	}
	
	void OnEnable()
	{	
		ThemeSelect.ThemeId theme = ThemeSelect.GetTheme();
		if(theme == ThemeSelect.ThemeId.None)
		{
			return;
		}

		BuildParameters buildParams = BuildParameters.instance;
		
		//Set the challenge pack
		challengePack.Init(theme);
		
		string starsString = LocalizationSettings.GetText("Congrat_GetReadyForChallenge", GameParameters.instance.levelTextSheet + "_" + theme.ToString());							
		starsLabel.SetText(starsString);
		
		string levelString = LocalizationSettings.GetText("Congrat_Levels_Levels");
		levelLabel.SetText(levelString.Replace("COUNT", ((buildParams.totalPacks() * buildParams.normalLevelsPerPack).ToString())));
	}
}
