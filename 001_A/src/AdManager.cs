/*
 * Initializes Vungle when enabled and listens for ad start and end. Music is muted while an ad
 * plays. Every ad end grants a free hint and unmutes the music. Video readiness is asked of Vungle
 * directly, and the interstitial flag is only read and cleared here.
 */
using UnityEngine;

public class AdManager : MonoBehaviour 
{
	
	//===============
	// PROPERTIES
	//===============
	
	public bool interstitialAdAvailable = false;
	public bool videoAdAvailable = false;
	
	//===============
	// IMPLEMENTATION
	//===============
	
	private static AdManager _instance;
	public static AdManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GeneralUtils.FindOrCreateInstance<AdManager>();
			}
			return _instance;	
		}
	}

	private void OnEnable()
	{
		VungleAndroid.init("VUNGLE_APP_ID");
		VungleAndroidManager.onAdStartEvent += onAdStartEvent;
		VungleAndroidManager.onAdEndEvent += onAdEndEvent;
		VungleAndroidManager.onCachedAdAvailableEvent += onCachedAdAvailableEvent;
		VungleAndroidManager.onVideoViewEvent += onVideoViewEvent;
	}
	
	private void OnDisable()
	{
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	public void Update()
	{
	}
	
	void OnApplicationPause(bool paused)
	{
	}

	/// <summary>
	/// Reports availability only; the flag stays set until ClearInterstitialAdAvailable is called.
	/// </summary>
	public bool IsInterstitialAdAvailable()
	{
		return interstitialAdAvailable;
	}

	public void ClearInterstitialAdAvailable()
	{
		interstitialAdAvailable = false;
	}



	
	public void RequestVideoAd()
	{
	}
	
	public bool IsVideoReady()
	{
		return VungleAndroid.isVideoAvailable();
	}

	public void ShowVideoAd()
	{
	}

	// No banner network is wired in, so there is no banner to show or hide.
	public void ShowBanner(bool show)
	{
	}

	public void PlayVideoAd()
	{
		// The outcome arrives through onAdStartEvent and onAdEndEvent.
		VungleAndroid.playAd(false, string.Empty);
	}
	
	public void OnSPBrandEngageResponseReceived(bool offersAvailable)
	{
		videoAdAvailable = offersAvailable;
		if (!offersAvailable)
		{
			Debug.Log("SponsorPay: No video ads available");
		}
		
	}
	
	public void OnSPBrandEngageErrorReceived(string errorMessage)
	{
		Debug.Log("SponsorPay Error: "+errorMessage);
	}
	
	/// <summary>
	/// A hint is granted for any result; the message text is not checked.
	/// </summary>
	public void OnMBEResultReceived(string message)
	{
		Globals.instance.hintMenu.GiveFreeHint();
	}

	private void onAdStartEvent()
	{
		MusicController.instance.PauseMusic();
	}
	
	private void onAdEndEvent()
	{
		// A hint is given on every ad end, whether or not the video was watched through, since
		// onVideoViewEvent ignores its values.
		Globals.instance.hintMenu.GiveFreeHint();
		MusicController.instance.ResumeMusic();
	}
	
	private void onCachedAdAvailableEvent()
	{
	}
	
	private void onVideoViewEvent(double watched, double length)
	{
	}
}
