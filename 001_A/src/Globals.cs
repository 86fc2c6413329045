/*
 * Keeps session-wide settings and scene references on a component fetched once from the
 * GameManager object and cached. The static isShuttingDown flag is set on application quit. After
 * that, GameManager.Get returns null instead of logging a missing object.
 */
using UnityEngine;

public class Globals : MonoBehaviour {
	private static Globals _instance = null;
	public  static Globals instance {
		get {
			if( _instance == null )
				_instance = A.GameManager.Get<Globals>();
			return _instance;
		}
	}

	public int                      levelsCompletedThisSession;
	public string                   languageCode="EN";
	public bool                     bDisableAds;
	public bool 					bDisableTutorial;
	public bool						disableNotifications;

	public static bool				isShuttingDown = false;

	public GameParameters.ColourMode colourMode = GameParameters.ColourMode.MODE_NORMAL;

	public bool						postingSocialSharing = false;

	public HintMenu					hintMenu;
	public NotificationManager 		notificationManager;

	public delegate void delegateNotificationTutorial(TutorialEvent.Type type, int levelType);

	private void OnApplicationQuit() { 
		isShuttingDown = true;
	}

}
