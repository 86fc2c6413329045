/*
 * Flings the body toward a click or along a swipe and, on any collision, stops it flat against the
 * surface; gravity scale holds the state, 1 while flying and 0 once stuck.
 */
using UnityEngine;

public class Toss : MonoBehaviour {
	public GameObject visual;
	Rigidbody2D rigidBody;
	
	public bool swipeToJump = false;
	void Start () {
		rigidBody = this.GetComponent<Rigidbody2D>();
		rigidBody.gravityScale = 1f;
		
		visual.GetComponent<Ferr2D_Animator>().PlayAnimation("fly");
		
	}
	
	Vector3 lastPoint;
	// Update is called once per frame
	void Update () {
		if(rigidBody.gravityScale > 0) {
			visual.transform.rotation = Quaternion.FromToRotation(Vector3.right, rigidBody.velocity);
			// Turning back 90 degrees makes the visual's up axis, not its right, point along the
			// velocity.
			visual.transform.eulerAngles -= new Vector3(0,0,90);
		}
		
		if(Input.GetButtonDown("Fire1")) {
			lastPoint = Input.mousePosition; 
		}
		else if(Input.GetButtonUp("Fire1")) {
			// Create a plane facing us at the current Z elevation.
			var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			var enter = 0.0f;
			new Plane(-Vector3.forward, transform.position.z).Raycast(ray, out enter);
			if(swipeToJump) {
				// Force grows with swipe length in pixels: a 100 pixel swipe gives 210.
				rigidBody.AddForce((Input.mousePosition-lastPoint)*2.1f);
			}
			else {
				// Force is 100 times the world distance from body to click.
				rigidBody.AddForce((ray.GetPoint(enter)-transform.position)*100);
			}
			visual.GetComponent<Ferr2D_Animator>().PlayAnimation("jump");
			rigidBody.gravityScale = 1f;
		}
	}
	
	void OnCollisionEnter2D (Collision2D collision) {
		visual.GetComponent<Ferr2D_Animator>().PlayAnimation("land");
		// With no gravity and no velocity, the body stays where it hit.
		rigidBody.gravityScale = 0f;
		rigidBody.velocity = Vector3.zero;
		rigidBody.Sleep();
		
		visual.transform.rotation = Quaternion.FromToRotation(Vector3.right, collision.contacts[0].normal);
		if(visual.transform.eulerAngles.y != 0)
			visual.transform.eulerAngles = new Vector3(0,0,visual.transform.eulerAngles.z-270);
		else
			visual.transform.eulerAngles = new Vector3(0,0,visual.transform.eulerAngles.z-90);
	}
}
