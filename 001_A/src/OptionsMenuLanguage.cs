/*
 * Lets the player step left or right through the available languages, applying and saving each
 * choice at once. Awake loads the saved language code, or the detected one if none is saved, and
 * makes it current. OnEnable finds that language's index in the name list. The arrow handlers wrap
 * the index around, set the new language, store its code in PlayerPrefs and refresh the labels in
 * it.
 */
using UnityEngine;
using System;

public class OptionsMenuLanguage : MonoBehaviour {

	public ShadowLabel titleLabel;
	public ShadowLabel langSelected;
	public ShadowLabel langHint;
	private String[] languages;
	private int selLang;
	
	// Awake
	void Awake()
	{
		transform.localPosition = new Vector3(0, 0, transform.localPosition.z);

		// The saved code wins; the detected device language is only the fallback on first run.
		Globals.instance.languageCode = PlayerPrefs.GetString("languageCode", LocalizationSettings.DetectedLanguageCode().ToString());

		//languages
		languages = LocalizationSettings.GetLanguageNames();
		// Set before the title is read so the title appears in the chosen language.
		LocalizationSettings.SetCurrentLanguage(Globals.instance.languageCode);
		
		titleLabel.SetText(LocalizationSettings.GetText("Options_Title_Language"));	
	}
	
	//OnEnable
	void OnEnable()
	{		
		//change current language text
		langSelected.SetText(LocalizationSettings.GetText("Options_Lang_Language"));
		langHint.SetText(LocalizationSettings.GetText("Options_Lang_Restart"));
		
		// If no name matches the current language, the loop ends with selLang equal to
		// languages.Length, so Left then moves to the last entry and Right wraps to the first.
		LanguageCode languageCode = LocalizationSettings.currentLanguage;
		for(selLang = 0; selLang < languages.Length; selLang++)
		{
			if(LocalizationSettings.GetLanguageCode(languages[selLang]) == languageCode)
				break;
		}
	}
	
	// Languages
	
	//on migrate left
	public void OnLangLeft()
	{
		// Wraps from the first entry to the last, for example 0 becomes Length − 1.
		if(--selLang < 0)
			selLang = languages.Length - 1;
		
		//set current language
		Globals.instance.languageCode = LocalizationSettings.GetLanguageCode(languages[selLang]).ToString();
		// Applied before the labels below are refreshed so they show the new language.
		LocalizationSettings.SetCurrentLanguage(languages[selLang]);
		PlayerPrefs.SetString("languageCode", Globals.instance.languageCode);
		PlayerPrefs.Save();

		//set up buttons title
		titleLabel.SetText(LocalizationSettings.GetText("Options_Title_Language"));	

		//change current language text
		langSelected.SetText(LocalizationSettings.GetText("Options_Lang_Language"));
		langHint.SetText(LocalizationSettings.GetText("Options_Lang_Restart"));
	}
	
	// on migrate right
	public void OnLangRight()
	{
		// Wraps past the last entry back to 0.
		if(++selLang >= languages.Length)
			selLang = 0;
		
		//set current language
		Globals.instance.languageCode = LocalizationSettings.GetLanguageCode(languages[selLang]).ToString();
		LocalizationSettings.SetCurrentLanguage(languages[selLang]);
		PlayerPrefs.SetString("languageCode", Globals.instance.languageCode);
		PlayerPrefs.Save();
		
		//set up buttons title
		titleLabel.SetText(LocalizationSettings.GetText("Options_Title_Language"));	
		
		//change current language text
		langSelected.SetText(LocalizationSettings.GetText("Options_Lang_Language"));
		langHint.SetText(LocalizationSettings.GetText("Options_Lang_Restart"));
	}
}
