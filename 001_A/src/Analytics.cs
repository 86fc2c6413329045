/*
 * The game's own wrapper for design events: each event is handed on to GameAnalytics.
 */
public static class Analytics
{
	public static void LogDesignEvent(string eventName)
	{
		GA.API.Design.NewEvent(eventName);
	}

	public static void LogDesignEvent(string eventName, float eventValue)
	{
		GA.API.Design.NewEvent(eventName, eventValue);
	}
}
