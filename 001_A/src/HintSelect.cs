/*
 * Sets the hint select screen's title from localization on Start.
 */
using UnityEngine;

public class HintSelect : MonoBehaviour 
{
	public ShadowLabel title;
	
	void Start()
	{
		title.SetStr(Localization.instance.Get ("Hints_Select_Title"));
	}
	
}
