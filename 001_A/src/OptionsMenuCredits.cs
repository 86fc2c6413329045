/*
 * Shows the localised credits text and scrolls it through a clipped panel each time the page is
 * enabled. The scroll length and speed are derived from the label's size, so a longer text scrolls
 * further and for longer.
 */
using UnityEngine;

public class OptionsMenuCredits : MonoBehaviour {

	public ShadowLabel titleLabel;
	public TweenPosition creditsScroller;
	public ShadowLabel creditsLabel;
	
	
	// Awake
	void Awake()
	{
		transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
		
		titleLabel.SetText(LocalizationSettings.GetText("Options_Title_Credits"));
		creditsLabel.SetText(LocalizationSettings.GetText("Options_Credits"));

	}

	//OnEnable
	void OnEnable()
	{
		//set scrolling stuff
		UIPanel panel = creditsScroller.transform.parent.GetComponent<UIPanel>();
		UILabel label = creditsLabel.GetComponent<UILabel>();	
		// Scroll distance is the scaled text height minus the visible clip height, for example
		// 1200 × 1 − 400 = 800 units.
		creditsScroller.to.y = (label.height * label.transform.localScale.y) - panel.baseClipRegion.w;
		// Duration grows with the number of text lines, for example 1200 / 30 = 40 seconds.
		creditsScroller.duration = (float)label.height / (float)label.fontSize;
		// Rewinds the tween so every visit starts from the top.
		creditsScroller.ResetToBeginning();

		//start play
		creditsScroller.Play(true);
	}
}
