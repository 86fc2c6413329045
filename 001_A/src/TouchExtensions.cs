/*
 * Touch helpers used by the hint touch checks.
 */
using UnityEngine;

public static class TouchExtensions
{
	/// <summary>
	/// A tap is a touch that has just landed.
	/// </summary>
	public static bool isTap(this Touch touch)
	{
		return touch.phase == TouchPhase.Began;
	}
}
