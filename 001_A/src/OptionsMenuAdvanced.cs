using UnityEngine;

public class OptionsMenuAdvanced : MonoBehaviour {

	public ShadowLabel titleLabel;
	
	//labels
	public UIButton resetButton;
	public ShadowLabel resetText;	
	public UIButton restoreButton;
	public ShadowLabel restoreText;
	public ShadowLabel versionText;
	
	// Awake
	void Awake()
	{
		transform.localPosition = new Vector3(0, 0, transform.localPosition.z);

		titleLabel.SetText(LocalizationSettings.GetText("Options_Title_Advanced"));	

		//buttons
		resetText.SetText(LocalizationSettings.GetText("Options_Button_Reset"));	
		restoreText.SetText(LocalizationSettings.GetText("Options_Button_Restore"));	
		
		//setup text
		versionText.SetText(BuildParameters.instance.version);
	}
	
	// Button Handlers
	
	//on touch the reset button..
	public void OnReset()
	{
		UISwitchManager.instance.SwitchScene(UISwitchManager.Scene.OptionsMenuReset, false);	
	}
	
	//on touch the restore button..
	public void OnRestore()
	{
		Debug.Log("Restore Purchases");

		if(Unibiller.Initialised == true)
		{
			restoreButton.isEnabled = false;
			Unibiller.restoreTransactions();
		}
		else
		{
			Debug.Log("Unibiller not Initialised");
		}
	}	
	
	//re-enable restore button once the restore has completed
	public void OnRestoreComplete()
	{		
		restoreButton.isEnabled = true;
	}
}
