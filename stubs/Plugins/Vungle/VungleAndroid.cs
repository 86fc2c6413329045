// Stand-in for the Vungle Android plug-in (VungleAndroid, VungleAndroidManager); not the library. Ads are
// not rebuilt: a video is always available, and playing one raises the start and end events at once.
using System;
using UnityEngine;

public static class VungleAndroid
{
	public static void init(string appId)
	{
		Debug.Log("Vungle (stand-in): init " + appId);
	}

	public static bool isVideoAvailable()
	{
		return true;
	}

	public static void playAd(bool incentivized, string user)
	{
		Debug.Log("Vungle (stand-in): playing an ad");
		VungleAndroidManager.AdPlayed();
	}
}

#pragma warning disable 0067 // the cache and view events are never raised
public static class VungleAndroidManager
{
	public static event Action onAdStartEvent;
	public static event Action onAdEndEvent;
	public static event Action onCachedAdAvailableEvent;
	public static event Action<double, double> onVideoViewEvent;

	internal static void AdPlayed()
	{
		if (onAdStartEvent != null)
			onAdStartEvent();
		if (onAdEndEvent != null)
			onAdEndEvent();
	}
}
