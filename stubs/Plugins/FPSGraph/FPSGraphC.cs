// Stand-in for FPS Graph's FPSGraphC component; not the library. No graph is drawn: the call is logged.
// K() is the name the game calls to show the performance breakdown.
using UnityEngine;

public class FPSGraphC : MonoBehaviour
{
	public void K()
	{
		Debug.Log("FPSGraph (stand-in): performance breakdown asked for");
	}
}
