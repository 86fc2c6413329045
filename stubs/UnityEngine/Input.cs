// Stand-in for Unity's Input, Touch, TouchPhase and KeyCode. The host sets the pointer and keys for the next
// frame (SetMousePosition, SetMouseButton, PressKey); edges are computed per frame. Mouse button 0 is also
// reported as one touch (finger 0), as a phone would report the same press.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>
	/// Only Escape is defined here, while Unity's KeyCode names every key.
	/// </summary>
	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		static Vector3 nextMouse, mouse, lastMouse;
		static readonly bool[] nextButtons = new bool[3], buttons = new bool[3], lastButtons = new bool[3];
		static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
		static Touch[] m_touches = new Touch[0];

		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition { get { return mouse; } }
		public static Touch[] touches { get { return (Touch[])m_touches.Clone(); } }
		public static int touchCount { get { return m_touches.Length; } }

		public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return GetMouseButton(button) && !lastButtons[button]; }
		public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && !buttons[button] && lastButtons[button]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// Every button name gives false in this stub, while Unity reads the named button from the
		/// project's input settings and throws for one that is not set up.
		/// </summary>
		public static bool GetButtonDown(string buttonName) { return false; }
		public static bool GetButtonUp(string buttonName) { return false; }

		// ---- host side ----
		public static void SetMousePosition(Vector3 position) { nextMouse = position; }
		public static void SetMouseButton(int button, bool down) { nextButtons[button] = down; }
		public static void PressKey(KeyCode key) { nextKeys.Add(key); }

		internal static void BeginFrame()
		{
			lastMouse = mouse;
			mouse = nextMouse;
			for (int i = 0; i < 3; i++)
			{
				lastButtons[i] = buttons[i];
				buttons[i] = nextButtons[i];
			}
			keys.Clear();
			keys.UnionWith(nextKeys);
			nextKeys.Clear();
			if (!buttons[0] && !lastButtons[0])
			{
				m_touches = new Touch[0];
				return;
			}
			Touch t = new Touch();
			t.fingerId = 0;
			t.position = mouse;
			t.deltaPosition = lastButtons[0] ? (Vector2)(mouse - lastMouse) : Vector2.zero;
			t.deltaTime = Time.unscaledDeltaTime;
			t.tapCount = 1;
			t.phase = !lastButtons[0] ? TouchPhase.Began : !buttons[0] ? TouchPhase.Ended : mouse != lastMouse ? TouchPhase.Moved : TouchPhase.Stationary;
			m_touches = new[] { t };
		}

		internal static void Reset()
		{
			nextMouse = mouse = lastMouse = Vector3.zero;
			for (int i = 0; i < 3; i++)
				nextButtons[i] = buttons[i] = lastButtons[i] = false;
			nextKeys.Clear();
			keys.Clear();
			m_touches = new Touch[0];
			multiTouchEnabled = true;
		}
	}
}
