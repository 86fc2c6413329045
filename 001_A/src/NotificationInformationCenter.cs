/*
 * Shows a text notice for a set time. Show activates it with a real-time deadline, so it still
 * expires while timeScale is 0. Update hides it once past, and Hide informs the notification
 * manager.
 */
using UnityEngine;

public class NotificationInformationCenter : MonoBehaviour 
{
	public ShadowLabel text;
	
	private float stopTime = 0;
	
	void Start()
	{
		gameObject.SetActive(false);
	}
	
	void Update()
	{
		if (Time.realtimeSinceStartup > stopTime)
		{
			Hide();
		}
	}
// Public Functions ___________________________________________________________

	void Awake()
	{
		// Center the gameobject
		transform.localPosition = Vector3.zero; 
	}
	
	public void Show(string theText, float theDuration)
	{
		gameObject.SetActive (true);
		
		text.SetText(theText);
		
		stopTime = Time.realtimeSinceStartup + theDuration;
	}
	
	public void Hide()
	{
		gameObject.SetActive (false);
		
		Globals.instance.notificationManager.OnInformationCenterHidden();
	}
}
