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

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		LeftShift = 304, LeftControl = 306, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		static Vector3 nextMouse, mouse, lastMouse;
		static readonly bool[] nextButtons = new bool[3], buttons = new bool[3], lastButtons = new bool[3];
		static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
		static Touch[] m_touches = new Touch[0];

		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool anyKeyDown { get { return keys.Count > 0 || GetMouseButtonDown(0) || GetMouseButtonDown(1); } }
		public static bool anyKey { get { return keys.Count > 0 || buttons[0] || buttons[1] || buttons[2]; } }
		public static Touch[] touches { get { return (Touch[])m_touches.Clone(); } }
		public static int touchCount { get { return m_touches.Length; } }
		public static Touch GetTouch(int index) { return m_touches[index]; }

		public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return GetMouseButton(button) && !lastButtons[button]; }
		public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && !buttons[button] && lastButtons[button]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetKeyDown(string name) { return false; }
		public static bool GetButtonDown(string buttonName) { return false; }
		public static bool GetButtonUp(string buttonName) { return false; }
		public static bool GetButton(string buttonName) { return false; }
		public static float GetAxis(string axisName) { return 0f; }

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
