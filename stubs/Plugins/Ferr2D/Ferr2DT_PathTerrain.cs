// Stand-in for Ferr2D's Ferr2DT_PathTerrain component; not the library. No mesh is drawn: regenerating the
// terrain refreshes its collider (the points of a PolygonCollider2D on the object, if there is one) from the
// Ferr2D_Path beside it. That path class is the game's own, so it is reached by name (reflection).
using System.Collections.Generic;
using UnityEngine;

public class Ferr2DT_PathTerrain : MonoBehaviour, IFerr2DPathComponent
{
	private static List<Ferr2DT_TerrainDirection> fauxList = new List<Ferr2DT_TerrainDirection>();

	// A list of None (no known direction) long enough for any path, for callers that have none.
	public static List<Ferr2DT_TerrainDirection> FAUXLIST
	{
		get
		{
			while (fauxList.Count < 4096)
				fauxList.Add(Ferr2DT_TerrainDirection.None);
			return fauxList;
		}
	}

	public bool createCollider = true;

	public Ferr2DT_TerrainMaterial TerrainMaterial { get; set; }

	public void Start()
	{
		RegenerateMesh(false);
	}

	public void OnPathUpdate(bool regenerate)
	{
		if (regenerate)
			RegenerateMesh(false);
	}

	public void RegenPath(bool fullBuild)
	{
		RegenerateMesh(fullBuild);
	}

	public void RegenerateMesh(bool fullBuild)
	{
		if (createCollider)
			RecalculateCollider();
	}

	public void RecalculateCollider()
	{
		PolygonCollider2D polygon = GetComponent<PolygonCollider2D>();
		List<Vector2> verts = PathVerts();
		if (polygon != null && verts != null)
			polygon.points = verts.ToArray();
	}

	public int ClosestIndex(Vector2 point)
	{
		Component path = GetComponent("Ferr2D_Path");
		if (path == null)
			return -1;
		return (int)path.GetType().GetMethod("ClosestIndexToPoint").Invoke(path, new object[] { point });
	}

	private List<Vector2> PathVerts()
	{
		Component path = GetComponent("Ferr2D_Path");
		return path == null ? null : path.GetType().GetField("pathVerts").GetValue(path) as List<Vector2>;
	}
}
