using UnityEngine;

public class NotificationModal : MonoBehaviour {

	public ShadowLabel text;
	public ShadowLabel buttonLabel;

	// Start
	void Start () {
		gameObject.SetActive(false);
	}

	// Awake
	void Awake()
	{
		transform.localPosition = Vector3.zero;

		buttonLabel.SetText(LocalizationSettings.GetText("Menu_continue"));
	}
	
	// Show / Hide

	// Show the modal notification
	public void ShowNotificationModal(string text)
	{
		gameObject.SetActive(true);
		this.text.SetText(text);
	}

	// User tapped on the button, hide the modal notification
	public void OnButtonClick()
	{
		gameObject.SetActive(false);
		Globals.instance.notificationManager.ShowNextModal();
	}
}
