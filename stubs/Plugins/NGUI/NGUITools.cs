// Stand-in for NGUI's NGUITools, NGUIMath, RealTime and the static Localization.Get. It is not NGUI: only
// the members the game calls, written from the callers. Localization hands each key on to the game's
// own text service through Localization.Source (set by the host).
using UnityEngine;

public static class NGUITools
{
	// The first T on the object or on one of its parents.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null)
				return comp;
		}
		return null;
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
			go.SetActive(state);
	}

	// A new child object of parent (same layer, no offset) carrying a T.
	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.layer = parent.layer;
		}
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go.AddComponent<T>();
	}

	// A new child widget drawn above the widgets already under parent.
	public static T AddWidget<T>(GameObject parent) where T : UIWidget
	{
		int depth = -1;
		if (parent != null)
			foreach (UIWidget w in parent.GetComponentsInChildren<UIWidget>(true))
				depth = Mathf.Max(depth, w.depth);
		T widget = AddChild<T>(parent);
		widget.depth = depth + 1;
		return widget;
	}
}

public static class NGUIMath
{
	// The world-space box around the active widgets under t (t included), from their size and pivot.
	public static Bounds CalculateAbsoluteWidgetBounds(Transform t)
	{
		bool any = false;
		Bounds b = new Bounds(t.position, Vector3.zero);
		foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled)
				continue;
			int p = (int)w.pivot;
			float px = (p % 3) * 0.5f;
			float py = 1f - (p / 3) * 0.5f;
			float x0 = -px * w.width, y0 = -py * w.height;
			for (int i = 0; i < 4; i++)
			{
				Vector3 c = w.transform.TransformPoint(new Vector3(x0 + (i % 2) * w.width, y0 + (i / 2) * w.height, 0f));
				if (any)
					b.Encapsulate(c);
				else
					b = new Bounds(c, Vector3.zero);
				any = true;
			}
		}
		return b;
	}
}

public static class RealTime
{
	public static float time { get { return Time.realtimeSinceStartup; } }
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

public static class Localization
{
	// The game's own lookup; without it a key stands for itself.
	public static System.Func<string, string> Source;

	public static string Get(string key)
	{
		return Source != null ? Source(key) : key;
	}
}
