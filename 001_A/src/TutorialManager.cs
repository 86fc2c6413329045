/*
 * Scene-wide hub for tutorial events. Components subscribe to notificationDelegate, directly or
 * through the add and remove methods, and TutorialNotifier forwards each event and level type to
 * every subscriber.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {
	
	static TutorialManager _instance;
	
	public static TutorialManager instance {
		get {
			// The instance is found by a scene search and cached. It stays null when no
			// TutorialManager exists, which is why OnDisable handlers check it.
			if (_instance == null)
				_instance = (TutorialManager)FindObjectOfType(typeof(TutorialManager));
			return _instance;
		}
	}
	
	public event Globals.delegateNotificationTutorial notificationDelegate;
	
	public void AddNotificationListener(Globals.delegateNotificationTutorial listener)
	{
		notificationDelegate += listener;
	}
	
	public void RemoveNotificationListener(Globals.delegateNotificationTutorial listener)
	{
		notificationDelegate -= listener;
	}
	
	public void TutorialNotifier(TutorialEvent.Type type, int levelType = 0)
	{
		// The null check skips the call when nobody is subscribed.
		if (notificationDelegate != null)
			notificationDelegate(type, levelType);
	}
}
