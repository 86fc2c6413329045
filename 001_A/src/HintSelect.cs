/*
 * Sets the hint select screen's title from localization on Start.
 */
using UnityEngine;

public class HintSelect : MonoBehaviour 
{
	public ShadowLabel title;
	
	void Start()
	{
		title.SetText(LocalizationSettings.GetText ("Hints_Select_Title"));
	}
	
}
