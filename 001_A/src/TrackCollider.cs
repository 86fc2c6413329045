/*
 * Track adds this to its moved object. It sets isColliding when the body's velocity minus a
 * contact's relative velocity points against, or at right angles to, its current velocity. Contact
 * end clears the flag and sets wasColliding, which Track consumes.
 */
using UnityEngine;

public class TrackCollider : MonoBehaviour {
	public bool isColliding;
	public bool wasColliding;
	
	private void OnCollisionEnter2D (Collision2D coll) {

		Vector2 newVelocity = rigidbody2D.velocity - coll.relativeVelocity;
		if(Vector2.Dot(rigidbody2D.velocity, newVelocity) <= 0.0f)
		{
			isColliding = true;
		}
	}
	
	private void OnCollisionStay2D (Collision2D coll) {

		Vector2 newVelocity = rigidbody2D.velocity - coll.relativeVelocity;
		if(Vector2.Dot(rigidbody2D.velocity, newVelocity) <= 0.0f)
		{
			isColliding = true;
		}
	}
	
	private void OnCollisionExit2D (Collision2D coll) {
		
		isColliding = false;
		wasColliding = true;
	}
}
