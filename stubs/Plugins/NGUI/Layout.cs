// Stand-in for NGUI's UIScrollView, UICenterOnChild, UIGrid and UIAnchor. It is not NGUI: only the members
// the game calls (GridNoUpdate derives from UIGrid), written from the callers; movement is instant.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	Vector3 mMoved;

	// How far the content has been moved since it was at its start.
	internal Vector3 moved { get { return mMoved; } }

	// Moves the content; the panel's clip region stays where it is on screen.
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		mMoved += relative;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
			panel.clipOffset -= new Vector2(relative.x, relative.y);
	}

	// Brings the content back to its start.
	public void ResetPosition()
	{
		MoveRelative(-mMoved);
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;

	// Moves the view so the target sits in its middle, then reports it through onCenter.
	public void CenterOn(Transform target)
	{
		UIScrollView view = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (view != null && target != null)
		{
			Vector3 delta = ViewCentre() - InViewParent(target);
			delta.z = 0f;
			view.MoveRelative(delta);
		}
		if (onCenter != null)
			onCenter(target != null ? target.gameObject : null);
	}

	// The middle of the view's clip region, in the space of the view's parent.
	Vector3 ViewCentre()
	{
		UIScrollView view = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (view == null)
			return Vector3.zero;
		UIPanel panel = view.GetComponent<UIPanel>();
		Vector3 clip = panel != null ? new Vector3(panel.baseClipRegion.x, panel.baseClipRegion.y, 0f) : Vector3.zero;
		return view.transform.localPosition - view.moved + clip;
	}

	Vector3 InViewParent(Transform t)
	{
		UIScrollView view = NGUITools.FindInParents<UIScrollView>(gameObject);
		Transform parent = view != null ? view.transform.parent : null;
		return parent != null ? parent.InverseTransformPoint(t.position) : t.position;
	}
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine = 0;
	public bool hideInactive = true;
	public bool repositionNow = false;

	protected bool mInitDone = false;

	// Lays the children out once.
	protected virtual void Init()
	{
		mInitDone = true;
		Reposition();
	}

	protected virtual void Start()
	{
		if (!mInitDone)
			Init();
	}

	protected virtual void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	// Places the children in cells, in their order, line after line.
	public virtual void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf)
				list.Add(t);
		}
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

public class UIAnchor : MonoBehaviour
{
	Vector2 mRelativeOffset;

	// Offset as a fraction of the screen; a change moves the object by that much.
	public Vector2 relativeOffset
	{
		get { return mRelativeOffset; }
		set
		{
			Vector2 d = value - mRelativeOffset;
			mRelativeOffset = value;
			transform.localPosition += new Vector3(d.x * Screen.width, d.y * Screen.height, 0f);
		}
	}
}
