// Stand-in for NGUI's EventDelegate. It is not NGUI: a callback kept in a list, the list run in order;
// only the members the game calls, written from the callers.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public void Execute()
	{
		if (mCallback != null)
			mCallback();
	}

	// Runs every delegate of the list; delegates added while it runs wait for the next time.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		foreach (EventDelegate del in list.ToArray())
			if (del != null)
				del.Execute();
	}

	// Adds the callback unless the list holds it already.
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null)
			return null;
		foreach (EventDelegate del in list)
			if (del != null && del.mCallback == callback)
				return del;
		EventDelegate d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}

	// Makes the callback the only one of the list.
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null)
			return null;
		list.Clear();
		return Add(list, callback);
	}
}
