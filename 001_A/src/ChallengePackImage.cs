using UnityEngine;

//This class takes care of displaying all of the required text on the end of level "Congratulations" screen
public class ChallengePackImage : MonoBehaviour 
{
	//The variables reperesent the individual labels
	public ShadowLabel pharaohLabel;
	public ShadowLabel tombLabel;
	
	public ShadowLabel elLabel;
	public ShadowLabel doradoLabel;
		
	public GameObject egypt;
	public GameObject aztec;
	
	void Awake()
	{		
		//Fetch the game parameters
		GameParameters gameParams = GameParameters.instance;
		
		//Use LocalizationSettings to retrieve the text for the labels
		pharaohLabel.SetText(LocalizationSettings.GetText("ChallengePack_Name1", gameParams.levelTextSheet + "_Egypt"));	
		tombLabel.SetText(LocalizationSettings.GetText("ChallengePack_Name2", gameParams.levelTextSheet + "_Egypt"));;	
		
		elLabel.SetText(LocalizationSettings.GetText("ChallengePack_Name1", gameParams.levelTextSheet + "_Aztec"));;	
		doradoLabel.SetText(LocalizationSettings.GetText("ChallengePack_Name2", gameParams.levelTextSheet + "_Aztec"));;	
	}
	
	public void Init(ThemeSelect.ThemeId _theme)
	{		
		egypt.SetActive(false);
		aztec.SetActive(false);
		
		switch(_theme)
		{
		case ThemeSelect.ThemeId.Egypt:
		case ThemeSelect.ThemeId.Lite:
			egypt.SetActive(true);
			break;
			
		case ThemeSelect.ThemeId.Aztec:
			aztec.SetActive(true);
			break;
		}		
	}
}
