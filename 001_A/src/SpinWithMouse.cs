/*
 * Dragging turns the target, or this object when no target is set, about its local Y axis in
 * proportion to horizontal drag.
 */
using UnityEngine;

/// <summary>
/// Example script showing how to rotate an object using the mouse.
/// </summary>

[AddComponentMenu("NGUI/Examples/Spin With Mouse")]
public class SpinWithMouse : MonoBehaviour
{
	public Transform target;
	public float speed = 1f;

	Transform mTrans;

	void Start () { mTrans = transform; }

	void OnDrag (Vector2 delta)
	{
		// Clearing the notification stops the release after a drag from also being reported as a
		// click.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;

		if (target != null)
		{
			// With a drag of delta.x = 10 and speed 1, the object turns by −5° about Y.
			target.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * target.localRotation;
		}
		else
		{
			mTrans.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * mTrans.localRotation;
		}
	}
}
