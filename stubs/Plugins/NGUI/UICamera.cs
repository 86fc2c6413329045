// Stand-in for NGUI's UICamera (with MouseOrTouch and ClickNotification). It is not NGUI: only the
// members the game calls, written from the callers; Notify is how the host's clicks reach a widget.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always }

	public class MouseOrTouch
	{
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	static List<UICamera> list = new List<UICamera>();
	static Camera mCurrentCamera;

	// The touch being handled.
	public static MouseOrTouch currentTouch = new MouseOrTouch();

	// The camera of the event being handled; between events, that of the first UI camera.
	public static Camera currentCamera
	{
		get
		{
			if (mCurrentCamera != null)
				return mCurrentCamera;
			foreach (UICamera c in list)
				if (c != null && c.camera != null)
					return c.camera;
			return null;
		}
		set { mCurrentCamera = value; }
	}

	void OnEnable()
	{
		if (!list.Contains(this))
			list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	// The UI camera that draws the given layer.
	public static UICamera FindCameraForLayer(int layer)
	{
		list.RemoveAll(c => c == null);
		foreach (UICamera c in list)
		{
			Camera cam = c.camera;
			if (cam != null && (cam.cullingMask & (1 << layer)) != 0)
				return c;
		}
		return null;
	}

	// Sends an NGUI event (OnPress, OnClick, ...) to the object, as when a touch lands on it; an object
	// that is not active in the hierarchy gets nothing.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy)
			return;
		Camera old = mCurrentCamera;
		UICamera uc = FindCameraForLayer(go.layer);
		if (uc != null)
			mCurrentCamera = uc.camera;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		mCurrentCamera = old;
	}
}
