// Stand-in for ELAN (Easy Local Android Notifications: ELANManager, ELANNotification); not the library.
// Local notifications are not rebuilt: what the game asks is written to the log; send returns an id number.
using System;
using UnityEngine;

public static class ELANManager
{
	public static void CancelLocalNotification(int id)
	{
		Debug.Log("ELAN (stand-in): cancel notification " + id);
	}
}

public class ELANNotification
{
	private static int lastId;
	private DateTime fireDate;

	public string fullClassName;
	public string title;
	public string message;

	public void setFireDate(DateTime date)
	{
		fireDate = date;
	}

	public int send()
	{
		Debug.Log("ELAN (stand-in): notification \"" + title + "\" / \"" + message + "\" at " + fireDate.ToString("u"));
		return ++lastId;
	}
}
