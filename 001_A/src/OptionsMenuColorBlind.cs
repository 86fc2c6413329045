using UnityEngine;
using System;

public class OptionsMenuColorBlind : MonoBehaviour {

	public ShadowLabel titleLabel;
	public ShadowLabel colourModeSelected;
	private String[] colourModes;
	private int selMode;
	public UITexture[] targets;

	// Awake
	void Awake()
	{
		transform.localPosition = new Vector3(0, 0, transform.localPosition.z);

		titleLabel.SetText(LocalizationSettings.GetText("Options_Title_ColourBlind"));
	}

	//OnEnable
	void OnEnable()
	{		
		//colour modes
		colourModes = Enum.GetNames(typeof(GameParameters.ColourMode));
		selMode = (int)Globals.instance.colourMode;
		
		//change current mode text
		colourModeSelected.SetText(LocalizationSettings.GetText(colourModes[selMode]));
		
		//set current lut and colours
		SetColourMode();
	}
		
	// Modes
	
	//left tap
	public void OnModeLeft()
	{
		if(--selMode < 0)
			selMode = colourModes.Length - 1;
		
		//set current mode
		Globals.instance.colourMode = (GameParameters.ColourMode)selMode;
		PlayerPrefs.SetInt("colourMode", selMode);
		PlayerPrefs.Save();
		
		//change current mode text
		colourModeSelected.SetText(LocalizationSettings.GetText(colourModes[selMode]));
		
		//set current lut and colours
		SetColourMode();
	}
	
	//right tap
	public void OnModeRight()
	{
		if(++selMode >= colourModes.Length)
			selMode = 0;
		
		//set current mode
		Globals.instance.colourMode = (GameParameters.ColourMode)selMode;
		PlayerPrefs.SetInt("colourMode", selMode);
		PlayerPrefs.Save();
		
		//change current mode text
		colourModeSelected.SetText(LocalizationSettings.GetText(colourModes[selMode]));
		
		//set current lut and colours
		SetColourMode();
	}

	//set current lut and colours
	void SetColourMode()
	{
		if(ThemeSelect.GetTheme() == ThemeSelect.ThemeId.None)
			return;

		//get the current one
		int cM = (int)Globals.instance.colourMode;

		//look up the effect
		ScreenOverlayLighting mCam = LevelManager.instance.mainCamera;

		// turn on lighting to give it LUT
		bool camActive = mCam.gameObject.activeSelf;
		mCam.gameObject.SetActive(true);	// need to activate camera so static vars are correct in the script
		mCam.UpdateBlendMode((int)Globals.instance.colourMode);
		mCam.UpdateLookupTexture(ThemeSelect.GetThemeSet().colourModes[cM].lookupTexture);
		mCam.UpdateColour(ThemeSelect.GetThemeSet().colourModes[cM].luminanceColour);
		mCam.gameObject.SetActive(camActive);

		//update targets
		for(int i = 0; i < targets.Length; i++)
		{
			targets[i].material = ThemeSelect.GetColourMode().uiMaterials[i];
		}
	}
}
