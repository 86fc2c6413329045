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
	
		//Use the LanguageManager to retrieve the text for the labels
		congratsLabel.TextString = LanguageManager.instance.GetString("Congrat_Levels_Congratulations");
		shareLabel.TextString = LanguageManager.instance.GetString("Congrat_Share");
	}
	
	void OnEnable()
	{	
		ThemeSelect.ThemeType theme = ThemeSelect.GetTheme();
		if(theme == ThemeSelect.ThemeType.None)
		{
			return;
		}

		BuildParameters buildParams = BuildParameters.instance;
		
		//Set the challenge pack
		challengePack.Init(theme);
		
		string starsString = LanguageManager.instance.GetString("Congrat_GetReadyForChallenge", GameParameters.instance.levelTextSheet + "_" + theme.ToString());							
		starsLabel.TextString = starsString;
		
		string levelString = LanguageManager.instance.GetString("Congrat_Levels_Levels");
		levelLabel.TextString = levelString.Replace("COUNT", ((buildParams.GetPackCount() * buildParams.normalLevelsPerPack).ToString()));
	}
}
