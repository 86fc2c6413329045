// Stand-in for Unity's Rigidbody2D and Rigidbody: a body keeps the values it is given, and a force changes
// the velocity by force / mass * fixedDeltaTime; Physics2DStep moves a 2D body by its velocity.
namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }
	public enum ForceMode { Force, Impulse, Acceleration }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public float gravityScale { get; set; } = 1f;
		public float mass { get; set; } = 1f;

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (isKinematic) return;
			float m = mass > 0f ? mass : 1f;
			velocity += mode == ForceMode2D.Impulse ? force / m : force / m * Time.fixedDeltaTime;
		}

		public void Sleep() { velocity = Vector2.zero; angularVelocity = 0f; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public float mass { get; set; } = 1f;
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			float m = mode == ForceMode.Force || mode == ForceMode.Impulse ? (mass > 0f ? mass : 1f) : 1f;
			velocity += mode == ForceMode.Force || mode == ForceMode.Acceleration ? force / m * Time.fixedDeltaTime : force / m;
		}

		// the force goes into the velocity; the torque part is not simulated
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force, ForceMode.Force); }
		public void MoveRotation(Quaternion q) { transform.rotation = q; }
	}
}
