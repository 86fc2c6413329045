/*
 * Turntable adds this to each turned object. It uses only the first contact point and measures the
 * relative velocity along the perpendicular to the line from that point to the parent's position.
 * It sets isColliding when that component is negative for clockwise or positive otherwise; contact
 * end clears the flag.
 */
using UnityEngine;

public class TurnCollider : MonoBehaviour {
	public bool isColliding;
	public bool clockwise;
	
	private void OnCollisionEnter2D (Collision2D coll) {
		
		Vector2 direction = (Vector2)transform.parent.position - coll.contacts[0].point;
		direction.Normalize();
		// Rotates the direction 90 degrees counterclockwise: (x, y) becomes (−y, x).
		Vector2 left = new Vector2(-direction.y, direction.x);
		
		float dot = Vector2.Dot(coll.relativeVelocity, left);
		
		if((clockwise == true) && (dot < 0.0f))
			isColliding = true;
		else if((clockwise == false) && (dot > 0.0f))
			isColliding = true;
	}
	
	private void OnCollisionStay2D (Collision2D coll) {
		
		Vector2 direction = (Vector2)transform.parent.position - coll.contacts[0].point;
		direction.Normalize();
		Vector2 left = new Vector2(-direction.y, direction.x);
		
		float dot = Vector2.Dot(coll.relativeVelocity, left);
		
		if((clockwise == true) && (dot < 0.0f))
			isColliding = true;
		else if((clockwise == false) && (dot > 0.0f))
			isColliding = true;
	}
	
	private void OnCollisionExit2D () {
		isColliding = false;
	}
}
