// Stand-in for the GameAnalytics Unity SDK's GA (GA.SettingsGA, GA.API.Design); not the library.
// Analytics are not rebuilt: what the game reports is written to the log.
using UnityEngine;

public static class GA
{
	public static class SettingsGA
	{
		public static void SetCustomArea(string customArea)
		{
			Debug.Log("GameAnalytics (stand-in): area " + customArea);
		}
	}

	public static class API
	{
		public static class Design
		{
			public static void NewEvent(string eventName)
			{
				Debug.Log("GameAnalytics (stand-in): design event " + eventName);
			}

			public static void NewEvent(string eventName, float eventValue)
			{
				Debug.Log("GameAnalytics (stand-in): design event " + eventName + " = " + eventValue);
			}
		}
	}
}
