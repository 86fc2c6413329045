/*
 * A click projects the mouse onto the z = 0 plane, inserts a path point after the nearest one, then
 * rebuilds the terrain.
 */
using UnityEngine;

public class ProceduralInsert : MonoBehaviour {
	public Ferr2DT_PathTerrain terrain;
	void Update () {
		if(Input.GetButtonDown("Fire1")) {
			// Create a plane facing us at the current Z elevation.
			var p = new Plane(new Vector3(0,0,1), Vector3.zero);
			// Create a ray from the mouse position.
			var r = Camera.main.ScreenPointToRay(Input.mousePosition);
			var enter = 0.0f;
			if(p.Raycast(r,out enter)) {
				
				// Get the point that is clicked.
				var hitPoint = r.GetPoint(enter)-terrain.transform.position;
				var index = terrain.ClosestIndex(new Vector2(hitPoint.x, hitPoint.y));
				terrain.GetComponent<Ferr2D_Path>().pathVerts.Insert(index + 1, new Vector2(hitPoint.x, hitPoint.y));
				
				terrain.RegenPath(false);
				terrain.Start();
			}
		}
	}
}
