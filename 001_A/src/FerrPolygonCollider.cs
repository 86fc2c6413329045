/*
 * At Start, sets this object's PolygonCollider2D points to the path vertices of the parent's
 * Ferr2D_Path, so the collider takes the path's shape.
 */
using UnityEngine;

public class FerrPolygonCollider : MonoBehaviour{
	void Start(){
		PolygonCollider2D polygon = base.collider2D as PolygonCollider2D;
		polygon.points = base.transform.parent.GetComponent<Ferr2D_Path>().pathVerts.ToArray();
	}
}
