using UnityEngine;

//This class takes care of displaying all of the required text on the end of level "Congratulations" screen
public class CongratulationsLitePanel : MonoBehaviour 
{
	//The variables reperesent the individual labels	
	public ShadowLabel congratsLabel;
	public ShadowLabel buyLabel;
	public ShadowLabel levelLabel;
	public ShadowLabel wantMoreLabel;
	public ShadowLabel starsLabel;
	public ShadowLabel shareLabel;
	
	void Awake()
	{
		transform.localPosition = new Vector3(0.0f, 0.0f, transform.localPosition.z);
	
		//Use LocalizationSettings to retrieve the text for the labels
		congratsLabel.SetText(LocalizationSettings.GetText("Congrat_Levels_Congratulations"));
		levelLabel.SetText(LocalizationSettings.GetText("Congrat_Lite_Levels"));		
		wantMoreLabel.SetText(LocalizationSettings.GetText("Congrat_Lite_Want_More"));
		buyLabel.SetText(LocalizationSettings.GetText("Congrat_Lite_Buy_Full_Game"));
		shareLabel.SetText(LocalizationSettings.GetText("Congrat_Share"));
	}
}
