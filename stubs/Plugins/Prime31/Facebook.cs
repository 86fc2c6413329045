// Stand-in for Prime31's Facebook plug-in (Facebook, FacebookCombo, FacebookManager, P31Error); not the
// library. Sign-in is not rebuilt: nobody is signed in; a post is written to the log and its completion is
// reported without error. The failure events exist for the game to subscribe to and are never raised.
using System;
using UnityEngine;

namespace Prime31
{
	public class P31Error
	{
	}

	public class Facebook
	{
		private static Facebook _instance = new Facebook();

		public static Facebook instance
		{
			get { return _instance; }
		}

		public void postMessageWithLink(string message, string link, string linkName, Action<string, object> completionHandler)
		{
			Debug.Log("Facebook (stand-in): post \"" + message + "\" with link " + linkName + " " + link);
			if (completionHandler != null)
				completionHandler(null, "posted");
		}
	}

	public static class FacebookCombo
	{
		public static void logout()
		{
			Debug.Log("Facebook (stand-in): logout");
		}
	}

#pragma warning disable 0067 // the failure events are never raised: nothing fails
	public static class FacebookManager
	{
		public static event Action<P31Error> loginFailedEvent;
		public static event Action<P31Error> graphRequestFailedEvent;
		public static event Action<P31Error> reauthorizationFailedEvent;
	}
}

namespace P31.ThreadSafety
{
	// Holds nothing: the game only names the namespace in a using directive.
	internal static class Empty
	{
	}
}
