/*
 * Shows a centred yes/no prompt with localised button labels and passes the user's answer to
 * whichever callbacks came with the prompt. Awake places it and sets the labels, Start hides it,
 * and each button handler hides the object before calling its callback, which may be null.
 */
using UnityEngine;

public class NotificationYesNoModal : MonoBehaviour {

	public ShadowLabel text;
	public ShadowLabel yesLabel;
	public ShadowLabel noLabel;

	/// <summary>
	/// Replaced on every show, so only the callbacks of the latest prompt are ever invoked.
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
	public void ShowNotificationYesNoModal(string text, NotificationManager.NotificationYesCallback yes, NotificationManager.NotificationNoCallback no)
	{
		gameObject.SetActive(true);
		this.text.SetText(text);
		
		yesCallback = yes;
		noCallback = no;
	}
	
	// Tapped on the yes button
	public void OnYes()
	{
		// Hiding comes first so that a callback which opens this modal again leaves it visible.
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
