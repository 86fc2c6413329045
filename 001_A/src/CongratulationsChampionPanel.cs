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
	
		//Use the LanguageManager to retrieve the text for the labels
		amazingLabel.TextString = LanguageManager.instance.GetString("Congrat_Amazing_Amazing");
		aztecLabel.TextString = LanguageManager.instance.GetString("AztecPack_Name1");
		ruinsLabel.TextString = LanguageManager.instance.GetString("AztecPack_Name2");
		closingLineLabel.TextString = LanguageManager.instance.GetString("Congrat_Amazing_ClosingLine");
		shareLabel.TextString = LanguageManager.instance.GetString("Congrat_Share");
	}
	
	void OnEnable()
	{		
		ThemeSelect.ThemeType theme = ThemeSelect.GetTheme();
		if(theme == ThemeSelect.ThemeType.None)
		{
			return;
		}
		
		bool aztec = theme == ThemeSelect.ThemeType.Aztec;
		
		string themeName = LanguageManager.instance.GetString("Congrat_ThemeName", GameParameters.instance.levelTextSheet + "_" + theme.ToString());							
		threeStarLabel.TextString = LanguageManager.instance.GetString("Congrat_Amazing_Stars").Replace("THEME_NAME", themeName);
		
		aztecLabel.transform.parent.gameObject.SetActive(!aztec);
        closingLineLabel.gameObject.SetActive(!aztec);
		
		totemFamily.SetActive(aztec);	
	}
}
