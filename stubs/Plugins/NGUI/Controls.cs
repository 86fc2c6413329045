// Stand-in for NGUI's UIButton, UIEventTrigger, UIToggle, UIInput, UIPopupList and UIProgressBar. It is not NGUI: only
// the members the game calls (and the callback lists a scene wires to them), written from the callers.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public string normalSprite { get; set; } = "";

	// A disabled button takes no touches: its collider, if it has one, is switched off with it.
	public bool isEnabled
	{
		get
		{
			if (!enabled)
				return false;
			Collider c = GetComponent<Collider>();
			if (c != null)
				return c.enabled;
			Collider2D c2 = GetComponent<Collider2D>();
			return c2 == null || c2.enabled;
		}
		set
		{
			Collider c = GetComponent<Collider>();
			Collider2D c2 = GetComponent<Collider2D>();
			if (c != null)
				c.enabled = value;
			if (c2 != null)
				c2.enabled = value;
			if (c == null && c2 == null)
				enabled = value;
		}
	}

	void OnClick()
	{
		if (isEnabled)
			EventDelegate.Execute(onClick);
	}
}

// Runs its lists when a touch presses or releases the object (how a scene wires a hold-to-act button).
public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();

	void OnPress(bool pressed)
	{
		EventDelegate.Execute(pressed ? onPress : onRelease);
	}
}

public class UIToggle : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mValue;

	public bool value
	{
		get { return mValue; }
		set
		{
			if (mValue == value)
				return;
			mValue = value;
			EventDelegate.Execute(onChange);
		}
	}

	// A click flips the toggle.
	void OnClick()
	{
		if (enabled)
			value = !value;
	}
}

public class UIInput : MonoBehaviour
{
	string mDefaultText = "";

	public UILabel label { get; set; }
	public string value { get; set; } = "";

	// The hint shown in the label while nothing is typed.
	public string defaultText
	{
		get { return mDefaultText; }
		set
		{
			mDefaultText = value;
			if (label != null && string.IsNullOrEmpty(this.value))
				label.text = value;
		}
	}
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	string mValue;

	// The selection; a change runs onChange with current set to this list.
	public string value
	{
		get { return mValue; }
		set
		{
			if (mValue == value)
				return;
			mValue = value;
			UIPopupList old = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = old;
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	float mValue = 1f;

	// Between 0 and 1; a change runs onChange with current set to this bar.
	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v)
				return;
			mValue = v;
			UIProgressBar old = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = old;
		}
	}
}
