using UnityEngine;

public class NotificationTop : MonoBehaviour {

	public ShadowLabel text;
	public AnimationCurve slideInCurve;
	public AnimationCurve slideOutCurve;
    public GameObject optionsButton;

	private float showDuration;
	private float showStartTime;
	private float hideStartTime;
	private Vector3 offScreenPosition;

	// Start
	void Start () {

        optionsButton.SetActive(false);
        
        gameObject.SetActive(false);
	}

	// Awake
	void Awake()
	{
		//keep our off screen position, centred horizontally
		offScreenPosition = transform.localPosition;
		offScreenPosition.x = 0;
		transform.localPosition = offScreenPosition;
	}
	
	// Update
	void Update () {
		
		bool showing = showStartTime > hideStartTime;

		//calculate the time
		float time = Time.realtimeSinceStartup - (showing ? showStartTime : hideStartTime);
		
		//see where on the curve we are
		float percent;
		if(showing)
			percent = slideInCurve.Evaluate(time);
		else
			percent = slideOutCurve.Evaluate(time);
		
		transform.localPosition = percent * offScreenPosition;

		//hide once the duration has elapsed
		if(showing && showDuration > 0)
		{			
			if(Time.realtimeSinceStartup >= showStartTime + Extensions.length(slideInCurve) + showDuration)
				HideNotification();
		}
		if(!showing && percent == 1.0f)
		{
			if(gameObject.activeInHierarchy)
			{
				gameObject.SetActive(false);
				Globals.instance.notificationManager.ShowNextTop();
			}
		}
	}

	// Notification

	// Shows the notification with text _text_ for the duration _duration_ or until 
	// _HideNotification_ is called if _duration_ is not greater than 0. Calls _callback_ 
	// when the notification is shown.
	public void ShowNotification(string text, float duration, NotificationManager.NotificationCallback callback)
	{
		gameObject.SetActive(true);
		this.text.SetText(text);

		showDuration = duration;
		showStartTime = Time.realtimeSinceStartup;
		
		if(callback != null)
			callback();
	}

	//Start sliding the notification out
	public void HideNotification ()
	{
		hideStartTime = Time.realtimeSinceStartup;
	}
}
