/*
 * Gives a random upward start speed, then pushes right each frame and removes the object past x =
 * 30.
 */
using UnityEngine;

public class TumbleweedMotion : MonoBehaviour {
	float dir = 7f;
	// Use this for initialization
	void Start() {
		rigidbody.velocity = new Vector3(0, Random.value*2, 0);
	}
	
	// Update is called once per frame
	void Update () {
		rigidbody.AddForceAtPosition(new Vector3(dir, 2,0), transform.position);
		if(transform.position.x > 30)
			Destroy(gameObject);
	}
}
