using UnityEngine;

//This class takes care of displaying all of the required text on the end of level "Congratulations" screen
public class CongratulationsChampionPanel : MonoBehaviour 
{
	public GameObject totemFamily;
	
	//The variables reperesent the individual labels
	public ShadowLabel amazingLabel;
	public ShadowLabel aztecLabel;
	public ShadowLabel ruinsLabel;
	public ShadowLabel threeStarLabel;
	public ShadowLabel closingLineLabel;
	public ShadowLabel shareLabel;
	
	void Awake()
	{
		transform.localPosition = new Vector3(0.0f, 0.0f, transform.localPosition.z);
	
		//Use LocalizationSettings to retrieve the text for the labels
		amazingLabel.SetText(LocalizationSettings.GetText("Congrat_Amazing_Amazing"));
		aztecLabel.SetText(LocalizationSettings.GetText("AztecPack_Name1"));
		ruinsLabel.SetText(LocalizationSettings.GetText("AztecPack_Name2"));
		closingLineLabel.SetText(LocalizationSettings.GetText("Congrat_Amazing_ClosingLine"));
		shareLabel.SetText(LocalizationSettings.GetText("Congrat_Share"));
	}
	
	void OnEnable()
	{		
		ThemeSelect.ThemeId theme = ThemeSelect.GetTheme();
		if(theme == ThemeSelect.ThemeId.None)
		{
			return;
		}
		
		bool aztec = theme == ThemeSelect.ThemeId.Aztec;
		
		string themeName = LocalizationSettings.GetText("Congrat_ThemeName", GameParameters.instance.levelTextSheet + "_" + theme.ToString());							
		threeStarLabel.SetText(LocalizationSettings.GetText("Congrat_Amazing_Stars").Replace("THEME_NAME", themeName));
		
		aztecLabel.transform.parent.gameObject.SetActive(!aztec);
        closingLineLabel.gameObject.SetActive(!aztec);
		
		totemFamily.SetActive(aztec);	
	}
}
