using UnityEngine;

public static class RaycastUtils
{
	// Clears a hit record to "no hit".
	public static void Reset(ref RaycastHit hit)
	{
		hit = new RaycastHit();
	}
}
