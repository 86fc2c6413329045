/*
 * Moves the camera around its start position by the mouse's offset from screen centre.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {
	Vector3 origCameraPos;
	// Use this for initialization
	void Start () {
		origCameraPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// At 0.01 per pixel, a mouse 200 pixels off centre moves the camera 2 units.
		this.transform.position = origCameraPos + 
			(Input.mousePosition - new Vector3(Screen.width/2, Screen.height/2, 0))*.01f;
		
	}
}
