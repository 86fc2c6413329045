// Stand-in for UniRate (the app-rating prompt); not the library. No prompt is shown: what the game asks is
// written to the log.
using UnityEngine;

public class UniRate
{
	private static UniRate _instance = new UniRate();

	public static UniRate Instance
	{
		get { return _instance; }
	}

	public void LogEvent(bool canPromptForRating)
	{
		Debug.Log("UniRate (stand-in): event, may prompt: " + canPromptForRating);
	}

	public void Reset()
	{
		Debug.Log("UniRate (stand-in): reset");
	}
}
