/*
 * Rotates this body with a HingeJoint2D motor; a TurnCollider on each turned object stops it while
 * blocked. TurnWhileOn turns while activated and reverses each time it crosses a marker angle.
 * TurnToMarker turns after each on or off change and stops at the first marker crossed. Activate
 * and Deactivate set the turning sense through revertRotation. FixedUpdate sets the kinematic
 * state and the motor, and plays a looped motor sound that fades after stopping.
 */
using UnityEngine;
using System.Collections.Generic;

public class Turntable : LevelObject {
	
	
	public enum WorkingLogic
	{
		TurnToMarker,
		TurnWhileOn
    };
	
	/// <summary>
	/// Marker angles in degrees; when both are equal, no marker checks are made.
	/// </summary>
	public float angleMarker1 = 0;
	public float angleMarker2 = 0;
	
	public float turnSpeed = 30;
	
	public bool turnClockwise = false;
	
	public WorkingLogic type = WorkingLogic.TurnToMarker;
	
	public GameObject turnedObject;
	public GameObject[] turnedObjects;

	private List<TurnCollider> turnColliders = new List<TurnCollider>();
	private HingeJoint2D hingeJoint;
	
	private bool movedState;
	/// <summary>
	/// The motor speed is +turnSpeed when revertRotation XOR turnClockwise is true, and −turnSpeed
	/// otherwise.
	/// </summary>
	private bool revertRotation = true;
	
	private float prevRotation;
	/// <summary>
	/// Once set, a TurnToMarker body stays kinematic until Activate or Deactivate clears it.
	/// </summary>
	private bool endTurnOnNextZeroCollision;
	private bool isFinished;
	
	private AudioSource motorSound = null;
	private float motorStartTime = -1f;
	private float motorEndTime = -1f;
	private float motorFadeUpTime = 0.5f;
	private float motorFadeDownTime = 0.3f;
	private float lastMotorVolume;
	private bool isMotorFadingDown = false;

	private void Awake()
	{
		hingeJoint = gameObject.AddComponent<HingeJoint2D>();
		foreach(GameObject turned in turnedObjects)
			turnColliders.Add(turned.AddComponent<TurnCollider>());
	}

	private void FixedUpdate () {
		
		if(isFinished)
		{
			if(motorSound != null) {
				AudioManager.instance.RemoveAudioSource(motorSound);
				motorSound = null;
			}

			return;
		}
		
		// True when the rotation from last step's angle to the current one crossed a marker.
		bool isBetweenMarkers = Turn_InRange(prevRotation, transform.rotation.eulerAngles.z);
		
		bool isCollidingDown = IsAnyTurnColliderColliding();
		
		bool isSoundPlaying = false;
		
		if(type == WorkingLogic.TurnWhileOn)
		{
			rigidbody2D.isKinematic = (isCollidingDown == true) || (movedState == false);
			hingeJoint.useMotor = (isCollidingDown == false) && (movedState == true);
			
			isSoundPlaying = (isCollidingDown == false) && (movedState == true);
			
			// Crossing a marker flips the sense and snaps back to the previous angle. It negates
			// the angular velocity, holds the body kinematic for this step, and updates the motor
			// sign and collider direction.
			if((angleMarker1 != angleMarker2) && (isBetweenMarkers == true))
			{
				revertRotation = !revertRotation;
				
				Vector3 finalRotation = transform.rotation.eulerAngles;
				finalRotation.z = prevRotation;
				transform.rotation = Quaternion.Euler(finalRotation);
				
				rigidbody2D.velocity = Vector3.zero;
				rigidbody2D.angularVelocity = -rigidbody2D.angularVelocity;
				rigidbody2D.isKinematic = true;
				
				JointMotor2D newMotor = hingeJoint.motor;
				
				if(revertRotation ^ turnClockwise)
					newMotor.motorSpeed = turnSpeed;
				else
					newMotor.motorSpeed = -turnSpeed;
				
				newMotor.maxMotorTorque = 9999;	
				hingeJoint.motor = newMotor;
				
				SwapTurnCollidersDirection();
			}
			else
			{
				prevRotation = transform.rotation.eulerAngles.z;
			}
		}
		else if(type == WorkingLogic.TurnToMarker)
		{
			if((angleMarker1 != angleMarker2) && (isBetweenMarkers == true))
			{
				Vector3 finalRotation = transform.rotation.eulerAngles;
				finalRotation.z = prevRotation;
				transform.rotation = Quaternion.Euler(finalRotation);
				
				rigidbody2D.velocity = Vector3.zero;
				rigidbody2D.angularVelocity = 0;
				rigidbody2D.isKinematic = true;
				
				endTurnOnNextZeroCollision = true;
			}
			else
			{
				// Stays still while blocked or after stopping at a marker; otherwise prevRotation
				// follows the body.
				rigidbody2D.isKinematic = (isCollidingDown == true) || (endTurnOnNextZeroCollision == true);
				
				prevRotation = transform.rotation.eulerAngles.z;
			}
			
			// The motor runs, and the sound plays, only while the body is dynamic.
			hingeJoint.useMotor = !rigidbody2D.isKinematic;

			isSoundPlaying = !rigidbody2D.isKinematic;

			if(hingeJoint.useMotor)
			{
				JointMotor2D newMotor = hingeJoint.motor;
				
				if(revertRotation ^ turnClockwise)
					newMotor.motorSpeed = turnSpeed;
				else
					newMotor.motorSpeed = -turnSpeed;
				
				newMotor.maxMotorTorque = 9999;	
				hingeJoint.motor = newMotor;

				SwapTurnCollidersDirection();
			}
		}
		else
		{
			rigidbody2D.isKinematic = true;
			hingeJoint.useMotor = false;
			
			prevRotation = transform.rotation.eulerAngles.z;
		}
		
		if (isSoundPlaying)
		{
			if(motorSound == null) {
				motorSound             = AudioManager.instance.PlayOneShotLoop( gameObject, GameParameters.instance.turntableActivated );
				lastMotorVolume        = motorSound.volume;
				motorStartTime         = Time.realtimeSinceStartup;
				motorEndTime           = -1f;
				isMotorFadingDown = false;
			}
		}
		
		// Fading works as in Track: nothing changes before motorFadeUpTime has passed since the
		// start. After that the volume drops linearly from the stop time. Example: 0.15 s after
		// stopping, it is 1 − 0.15 / 0.3, which is half; past 0.3 s the source is removed.
		if (motorSound != null)
		{
			if(!isSoundPlaying && !isMotorFadingDown) {
				isMotorFadingDown = true;
				motorEndTime = Time.realtimeSinceStartup;
			}
			else if(isSoundPlaying) {
				isMotorFadingDown = false;
				motorEndTime = -1;
			}

			if (isMotorFadingDown)
			{
				float t = Time.realtimeSinceStartup - motorStartTime;
				if (t < motorFadeUpTime) {
					// nothing
				}
				else if (motorEndTime < 0) {
					motorEndTime = Time.realtimeSinceStartup;
				}
				else if (motorEndTime > 0)
				{
					t = Time.realtimeSinceStartup - motorEndTime;

					if (t > motorFadeDownTime)
					{
						AudioManager.instance.RemoveAudioSource(motorSound);
						motorSound = null;
						
						motorStartTime        = -1f;
						motorEndTime          = -1f;
						isMotorFadingDown = false;
					} 
					else
					{
						motorSound.volume = lastMotorVolume * (1f - t / motorFadeDownTime);
					}
				}
			}
			else
			{
				motorEndTime          = -1;
				motorSound.volume = lastMotorVolume;
			}
		}
	}

	/// <summary>
	/// An empty collider list gives false.
	/// </summary>
	private bool IsAnyTurnColliderColliding()
	{
		bool isColliding = false;
		
		foreach(TurnCollider turnCollider in turnColliders)
		{
			isColliding = isColliding || turnCollider.isColliding;
		}
		
		return isColliding;
	}
	
	/// <summary>
	/// Keeps each collider's clockwise flag equal to the same XOR that chose the motor sign, so
	/// contacts are judged against the current turning sense.
	/// </summary>
	private void SwapTurnCollidersDirection()
	{
		foreach(TurnCollider turnCollider in turnColliders)
		{
			turnCollider.clockwise = revertRotation ^ turnClockwise;
		}
	}
	
	private bool Turn_InRange(float prev, float curr)
	{
		return Turn_InRange(prev, curr, angleMarker1) || Turn_InRange(prev, curr, angleMarker2);
	}
	
	/// <summary>
	/// Wraps both angles relative to the marker into about −180 to 180. It reports a crossing only
	/// if the previous angle lay within 10 degrees and the sign changed. Example: marker 90,
	/// previous 85 and current 92 give −5 and 2, which is true; previous 95 and current 88 give 5
	/// and −2, which is also true.
	/// </summary>
	private bool Turn_InRange(float prev, float curr, float marker)
	{
		float angleP = (prev - marker) % 360;
		float angleC = (curr - marker) % 360;
		
		if(angleP > 180)
			angleP -= 360;
		else if(angleP < -180)
			angleP += 360;
		
		if(angleC > 180)
			angleC -= 360;
		else if(angleC < -180)
			angleC += 360;
		
		return (Mathf.Abs(angleP) < 10) &&  (((angleP < 0) && (angleC >= 0)) || ((angleP > 0) && (angleC <= 0)));
	}
	
	/// <summary>
	/// For TurnToMarker, only an off-to-on change sets the forward sense, clears the marker stop
	/// and zeroes the motion.
	/// </summary>
	public override void Activate() {
		
		bool wasActive = IsActivated();
		
		movedState = true;
		
		if(type != WorkingLogic.TurnWhileOn)
		{
			if(wasActive == false)
			{
				revertRotation = false;
                endTurnOnNextZeroCollision = false;

				rigidbody2D.velocity = Vector3.zero;
				rigidbody2D.angularVelocity = 0;
			}
		}
    }

	/// <summary>
	/// Mirrors Activate: an on-to-off change sets revertRotation, clears the marker stop and zeroes
	/// the motion.
	/// </summary>
	public override void Deactivate()
	{
		bool wasActive = IsActivated();
		
		movedState = false;
		
		if(type != WorkingLogic.TurnWhileOn)
		{
			if(wasActive == true)
			{
				revertRotation = true;
                endTurnOnNextZeroCollision = false;

				rigidbody2D.velocity = Vector3.zero;
				rigidbody2D.angularVelocity = 0;
			}
		}
	}

	public override bool IsActivated()
	{
		return movedState;
	}

	/// <summary>
	/// From here on FixedUpdate only removes the motor sound, and the body stays still and
	/// kinematic.
	/// </summary>
	public override void DestroyEffects() {
		base.DestroyEffects();

		isFinished = true;
		rigidbody2D.velocity = Vector3.zero;
		rigidbody2D.angularVelocity = 0;
		rigidbody2D.isKinematic = true;
	}
}
