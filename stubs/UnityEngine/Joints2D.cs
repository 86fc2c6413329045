// Stand-in for Unity's 2D joints (Joint2D, AnchoredJoint2D, HingeJoint2D, SliderJoint2D) and their motor
// and limit records: they keep the values they are given; the physics step (Physics2DStep) turns a body by
// the motor of its hinge joint, and holds no body to a joint's anchor, angle or limits.
namespace UnityEngine
{
	public struct JointMotor2D
	{
		float m_MotorSpeed, m_MaximumMotorTorque;

		public float motorSpeed { get { return m_MotorSpeed; } set { m_MotorSpeed = value; } }
		public float maxMotorTorque { get { return m_MaximumMotorTorque; } set { m_MaximumMotorTorque = value; } }
	}

	public struct JointTranslationLimits2D
	{
		float m_LowerTranslation, m_UpperTranslation;

		public float min { get { return m_LowerTranslation; } set { m_LowerTranslation = value; } }
		public float max { get { return m_UpperTranslation; } set { m_UpperTranslation = value; } }
	}

	public class Joint2D : Behaviour
	{
	}

	public class AnchoredJoint2D : Joint2D
	{
		public Vector2 anchor { get; set; }
	}

	public class HingeJoint2D : AnchoredJoint2D
	{
		public bool useMotor { get; set; }
		public JointMotor2D motor { get; set; }
	}

	public class SliderJoint2D : AnchoredJoint2D
	{
		public float angle { get; set; }
		public bool useLimits { get; set; }
		public JointTranslationLimits2D limits { get; set; }
	}
}
