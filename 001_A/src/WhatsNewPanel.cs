/*
 * Fills the What's New panel's five labels with localized text once, when the panel awakes.
 */
using UnityEngine;

public class WhatsNewPanel : MonoBehaviour 
{
	public ShadowLabel title;
	public ShadowLabel line1;
	public ShadowLabel line2;
	public ShadowLabel line3;
	public ShadowLabel shareLabel;
	
    void Awake()
	{
		// Recentres the panel on x and y while keeping its own z depth.
		transform.localPosition = new Vector3(0f, 0f, transform.localPosition.z);

		title.SetText(LocalizationSettings.GetText("New_Title"));
		line1.SetText(LocalizationSettings.GetText("New_Line1"));
		line2.SetText(LocalizationSettings.GetText("New_Line2"));
		line3.SetText(LocalizationSettings.GetText("New_Line3"));
		shareLabel.SetText(LocalizationSettings.GetText("New_Share"));
    }
}
