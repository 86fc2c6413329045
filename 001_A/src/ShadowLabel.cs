/*
 * Colours a label and its shadow labels from the current theme's colour sets, chosen when the
 * object is enabled, and sets one text on all of its labels.
 */
using UnityEngine;

/// <summary>
/// Shadow label that controls colors (ShadowLabels contain a black shadow underneath
/// the main label that renders a shadow).
/// </summary>
public class ShadowLabel : MonoBehaviour
{
	#region Class members.
	
	public A.ColourSetName normalSetIndex = A.ColourSetName.Null;
	public A.ColourSetName challengeSetIndex = A.ColourSetName.Null;
	
	private ColourSet normalColours;
	private ColourSet challengeColours;
		
	#endregion

	#region MonoBehaviour implementation.
	
	void OnEnable()
	{
		if(normalSetIndex != A.ColourSetName.Null)
		{
			// The enum value indexes the theme's colour set list; Null leaves the set unassigned.
			normalColours = ThemeSelect.GetThemeSet().colourSets[(int)normalSetIndex];
		}
		if(challengeSetIndex != A.ColourSetName.Null)
		{
			challengeColours = ThemeSelect.GetThemeSet().colourSets[(int)challengeSetIndex];
		}
		
		// Challenge colours apply only during a challenge level and only when assigned; otherwise
		// the normal set is used, and if that is null the colours stay unchanged.
		ColourSet set = BuildParameters.instance.IsPlayingChallengeLevel()
			&& challengeColours != null ? challengeColours : normalColours;
		
		ApplyLabelColours(set);
		
		ApplyShadowColours(set);
	}
	
	#endregion
	
	public void SetText(string text)
	{
		// Includes inactive children so the shadow labels keep the same text as the main label.
		foreach(UILabel label in GetComponentsInChildren<UILabel>(true))
		{
			label.text = text;
		}
	}
	
	void ApplyLabelColours(ColourSet colours)
	{
		if(colours==null)
			return;
		
		UILabel mainLabel = GetComponent<UILabel>();
		mainLabel.color = colours.labelColour;
		mainLabel.effectColor = colours.labelOutline;
		 
	}
	
	void ApplyShadowColours(ColourSet colours)
	{
		if(colours==null)
			return;
		
		foreach(UILabel label in GetComponentsInChildren<UILabel>(true))
		{
			// Skips the main label, which takes the label colours instead.
			if(label.gameObject == gameObject)
				continue;
			
			label.color = colours.shadowColour;
			label.effectColor = colours.shadowOutline;
		}
	}


}
