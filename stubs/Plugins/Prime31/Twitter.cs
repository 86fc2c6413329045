// Stand-in for Prime31's Twitter plug-in (TwitterCombo, TwitterManager, in the global namespace as the game
// calls them); not the library. Sign-in is not rebuilt: nobody is signed in, and the login dialog answers at
// once through loginSucceededEvent, for the one post the game makes before it logs out; a status update is
// written to the log and reported done through requestDidFinishEvent.
using System;
using UnityEngine;

public static class TwitterCombo
{
	public static void init(string consumerKey, string consumerSecret)
	{
		Debug.Log("Twitter (stand-in): init");
	}

	public static bool isLoggedIn()
	{
		return false;
	}

	public static string loggedInUsername()
	{
		return string.Empty;
	}

	public static void showLoginDialog()
	{
		Debug.Log("Twitter (stand-in): login dialog");
		TwitterManager.LoginSucceeded("player");
	}

	public static void logout()
	{
		Debug.Log("Twitter (stand-in): logout");
	}

	public static void postStatusUpdate(string status)
	{
		Debug.Log("Twitter (stand-in): post \"" + status + "\"");
		TwitterManager.RequestDidFinish(status);
	}
}

#pragma warning disable 0067 // neither a login nor a request fails, so these two are never raised
public static class TwitterManager
{
	public static event Action<string> loginSucceededEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action<object> requestDidFinishEvent;
	public static event Action<string> requestDidFailEvent;

	internal static void LoginSucceeded(string username)
	{
		if (loginSucceededEvent != null)
			loginSucceededEvent(username);
	}

	internal static void RequestDidFinish(object result)
	{
		if (requestDidFinishEvent != null)
			requestDidFinishEvent(result);
	}
}
