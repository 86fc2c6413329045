// Stand-in for the Localytics plug-in; not the library. Analytics are not rebuilt: events are logged.
using UnityEngine;

public static class Localytics
{
	public static void TagEvent(string eventName)
	{
		Debug.Log("Localytics (stand-in): " + eventName);
	}
}
