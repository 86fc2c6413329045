/*
 * Rotates the object at a fixed rate per axis. With a rigidbody it moves in FixedUpdate through
 * MoveRotation; without one it moves in Update by setting the transform's rotation.
 */
using UnityEngine;

/// <summary>
/// Example script showing how to spin something based on the rigidbody's angular velocity.
/// </summary>

[AddComponentMenu("NGUI/Examples/Spin")]
public class Spin : MonoBehaviour
{
	Rigidbody mRb;
	Transform mTrans;

	public Vector3 rotationsPerSecond = new Vector3(0f, 0.1f, 0f);
	public bool ignoreTimeScale = false;

	void Start ()
	{
		mTrans = transform;
		// The choice made here decides whether Update or FixedUpdate drives the spin.
		mRb = rigidbody;
	}

	void Update ()
	{
		if (mRb == null)
		{
			var deltaTime = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
			OnUpdate(deltaTime);
		}
	}

	void FixedUpdate ()
	{
		if (mRb != null)
		{
			OnUpdate(Time.deltaTime);
		}
	}

	public void OnUpdate (float delta)
	{
		// Turns rotations into degrees: with y = 0.1 and a one-second delta, the object turns 0.1
		// × 360 = 36° about Y.
		delta *= 360f;

		// Calculate the quaternion for the rotation
		var rot = Quaternion.Euler(rotationsPerSecond * delta);

		if (mRb == null)
		{
			// Manual transform
			mTrans.rotation = mTrans.rotation * rot;
		}
		else
		{
			// Rigidbody movement
			mRb.MoveRotation(mRb.rotation * rot);
		}
	}
}
