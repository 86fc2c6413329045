/*
 * Shows a centred unlock prompt with a title, subtitle, prompt text and a required count, then
 * passes a yes or no tap to the callbacks supplied with it. Like the plain yes/no modal, Awake
 * sets position and localised labels, Start hides it, and each handler hides the object before
 * calling its callback.
 */
using UnityEngine;

public class NotificationYesNoUnlockModal : MonoBehaviour {

	public ShadowLabel title;
	public ShadowLabel subTitle;
	public ShadowLabel needed;
	public ShadowLabel prompt;
	public ShadowLabel yesLabel;
	public ShadowLabel noLabel;
	
	/// <summary>
	/// Replaced on every show; a null callback is skipped when its button is tapped.
	/// </summary>
	private NotificationManager.NotificationYesCallback yesCallback;
	private NotificationManager.NotificationNoCallback noCallback;

	// Start
	void Start () {
		gameObject.SetActive(false);
	}
	
	// Awake
	void Awake()
	{
		transform.localPosition = Vector3.zero;
		
		yesLabel.SetText(LocalizationSettings.GetText("Menu_yes"));
		noLabel.SetText(LocalizationSettings.GetText("Menu_no"));
	}
	
	// Show/Hide
	
	// Show
	public void ShowNotificationYesNoUnlockModal(string title, string subTitle, string prompt, int needed, NotificationManager.NotificationYesCallback yes, NotificationManager.NotificationNoCallback no)
	{
		gameObject.SetActive(true);
		this.title.SetText(title);
		this.subTitle.SetText(subTitle);
		// The count is shown as plain digits, for example 5 becomes "5", with no localisation or
		// formatting.
		this.needed.SetText(needed.ToString());
		this.prompt.SetText(prompt);
		
		yesCallback = yes;
		noCallback = no;
	}
	
	// Tapped on the yes button
	public void OnYes()
	{
		// Deactivating before the callback lets the callback reopen this modal without it being
		// hidden again.
		gameObject.SetActive(false);
		
		if(yesCallback != null)
		{
			yesCallback();
		}	
	}
	
	// Tapped on the no button
	public void OnNo()
	{
		gameObject.SetActive(false);
		
		if(noCallback != null)
		{
			noCallback();
		}	
	}
}
