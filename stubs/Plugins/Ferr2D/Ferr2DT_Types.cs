// Stand-in for Ferr2D's small types (Ferr2DT_TerrainDirection, Ferr2DT_TerrainMaterial,
// IFerr2DPathComponent, Ferr2D_Animator); not the library. The terrain material is only handed around;
// the animator animates nothing.
using UnityEngine;

public enum Ferr2DT_TerrainDirection
{
	Top,
	Left,
	Right,
	Bottom,
	None
}

public class Ferr2DT_TerrainMaterial : ScriptableObject
{
}

public interface IFerr2DPathComponent
{
	void OnPathUpdate(bool regenerate);
}

public class Ferr2D_Animator : MonoBehaviour
{
	public void PlayAnimation(string animationName)
	{
	}
}
