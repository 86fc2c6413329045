/*
 * On start, rebuilds the mesh of the Ferr2DT_PathTerrain on this object.
 */
using UnityEngine;
using Ferr;

public class WireSorting : MonoBehaviour {

	// Use this for initialization
	private void Start () {
		
		Ferr2DT_PathTerrain terrainScript = GetComponent<Ferr2DT_PathTerrain>();
		terrainScript.RegenerateMesh(true);
	}
}
