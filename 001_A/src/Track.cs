/*
 * Moves a separate object along the points of this object's Ferr2D path, using a SliderJoint2D
 * that is re-aimed at the current segment each physics step. Awake starts from the path node
 * nearest the object. Activate and Deactivate set movedState and, for MoveToEnd, the travel
 * direction. FixedUpdate sets the velocity toward the next node, advances nodes through
 * IncreasePoint, and freezes the object while its TrackCollider reports a blocking contact. A
 * looped sound plays while the object moves and fades out after it stops.
 */
using UnityEngine;
using System.Collections.Generic;
using Ferr;

public class Track : LevelObject {
	public enum WorkingLogic
	{
		MoveToEnd,
		MoveWhileOn
    };
	
	public float movementSpeed = 1;
	
	public WorkingLogic type;
	
	public bool dontReverse;
	
	public GameObject movedObject;
	private DraggableScript draggableScript;
	private TrackCollider trackCollider;
	
	private Vector3 prevMovedPos;
	
	/// <summary>
	/// Path points relative to this transform; adding transform.position gives world positions, and
	/// rotation or scale of the track is not applied.
	/// </summary>
	private List<Vector2> nodes;
	private bool movedState;
	/// <summary>
	/// True means stepping toward lower node indices.
	/// </summary>
	private bool direction;
	private int currPoint;
	private int nextPoint;
	
	private SliderJoint2D sliderJoint;
	
	private bool isFinished;
	private bool isDestroyed;
	
	public Ferr2DT_TerrainMaterial MTE;
	public Ferr2DT_TerrainMaterial MTENR;
	public Ferr2DT_TerrainMaterial MWO;
	public Ferr2DT_TerrainMaterial MWONR;

	private float arcStartTime = -1f;
	private float arcFadeInTime = 0.5f;
	private AudioSource loopedSound = null;
	private float volume;
	private float arcStopTime = -1;
	private bool arcFadingUp = false;
	private float arcFadeUpTime = 0.3f;

	private void Awake() 
	{
		trackCollider = movedObject.AddComponent<TrackCollider>();
		draggableScript = movedObject.GetComponent<DraggableScript>();
		
		sliderJoint = movedObject.AddComponent<SliderJoint2D>();
		
		nodes = GetComponent<Ferr2D_Path>().CopyPathPoints();
		
		// The i == 0 branch seeds closest, so the loop keeps the node with the smallest squared
		// distance to the moved object.
		float closest = 0;
		
		for(int i = 0; i < nodes.Count; i++)
		{
			Vector2 node = nodes[i] + (Vector2)transform.position;
			Vector2 dist = node - (Vector2)movedObject.transform.position;
			
			if((i == 0) || (dist.sqrMagnitude < closest))
			{
				currPoint = i;
				closest = dist.sqrMagnitude;
			}
		}
		
		// Example: for MoveToEnd, movedState is still false here, so stepping forward from node 0
		// turns around to index -1, which is clamped to 0, and the next point equals the current
		// one until activation.
		nextPoint = IncreasePoint(currPoint);
	}
	
	protected override void Start() 
	{
		base.Start();

		if(draggableScript != null)
			draggableScript.enabled = false;

		// A very large mass keeps other bodies from noticeably pushing the object off its track.
		movedObject.rigidbody2D.mass = 100000000;
		
		SoundCollider soundCollider = movedObject.GetComponent<SoundCollider>();
		if(soundCollider != null)
			Destroy(soundCollider);

		Ferr2DT_PathTerrain terrainScript = GetComponent<Ferr2DT_PathTerrain>();
		// Picks one of four terrain materials from the combination of dontReverse and the working
		// logic.
		if(dontReverse)
		{
			if(type == WorkingLogic.MoveToEnd)
			{
				terrainScript.TerrainMaterial = MTENR;
			}
			else
			{
				terrainScript.TerrainMaterial = MWONR;
			}
		}
		else
		{
			if(type == WorkingLogic.MoveToEnd)
			{
				terrainScript.TerrainMaterial = MTE;
			}
			else
			{
				terrainScript.TerrainMaterial = MWO;
			}
		}
		
		// Rebuilds the terrain mesh so the chosen material shows.
		terrainScript.RegenerateMesh(true);
		MoveTrackPoints();
		
		prevMovedPos = movedObject.transform.position;
	}

	/// <summary>
	/// Anchors the slider joint at the current node, expressed in the moved object's local space.
	/// It aims the joint along the segment to the next node and limits travel to that segment's
	/// length. Vector2.Angle gives 0 to 180 degrees from up, so rightward segments are mirrored.
	/// Example: a segment pointing right gives 90, which becomes 270; one pointing left stays 90. A
	/// segment from (0,0) to (3,4) gets limits 0 to 5.
	/// </summary>
	private void MoveTrackPoints()
	{
		if(movedObject == null)
			return;
			
		Vector2 currP = nodes[currPoint] + (Vector2)transform.position;
		Vector2 nextP = nodes[nextPoint] - nodes[currPoint];
		
		Vector3 movedJointPosition = movedObject.transform.InverseTransformPoint(currP);
		Vector3 fromJointPosition = movedObject.transform.InverseTransformPoint(Vector3.zero);
		
		currP = fromJointPosition - movedJointPosition;
		
		sliderJoint.anchor = currP;
		
		float angle = Vector2.Angle(Vector2.up, nextP);
		if(nextP.x > 0)
		{
			angle = 360-angle;
		}
		
		sliderJoint.angle = angle;
		
		JointTranslationLimits2D limits = sliderJoint.limits;
		limits.min = 0;
		limits.max = (nodes[nextPoint] - nodes[currPoint]).magnitude;
		sliderJoint.limits = limits;
		sliderJoint.useLimits = true;
		sliderJoint.enabled = true;
	}
	
	private void FixedUpdate()
	{
		if(isDestroyed)
		{
			movedObject.rigidbody2D.isKinematic = true;

			if(loopedSound != null) {
				AudioManager.instance.RemoveAudioSource(loopedSound);
				loopedSound = null;
			}

			return;
		}
		
		MoveTrackPoints();

		Rigidbody2D movedRigidbody = movedObject.rigidbody2D;
		
		// The body is kinematic while a MoveWhileOn track is off, once MoveToEnd has finished, or
		// while a blocking contact is reported.
		movedRigidbody.isKinematic = (((movedState == false) && (type == WorkingLogic.MoveWhileOn)) || (isFinished == true) || (trackCollider.isColliding == true));

		bool playSound = false;
		bool wasColliding = trackCollider.wasColliding;
		
		// A contact has just ended, so the object is put back where it was on the previous step
		// and the flag is consumed.
		if(trackCollider.wasColliding)
		{
			movedObject.transform.position = prevMovedPos;
			trackCollider.wasColliding = false;
		}		
		
		if(trackCollider.isColliding)
		{
			movedObject.rigidbody2D.isKinematic = true;
			movedObject.rigidbody2D.velocity = Vector2.zero;
		}
		else if((movedState == true) && (type == WorkingLogic.MoveWhileOn))
		{
			Vector2 nextP = nodes[nextPoint] + (Vector2)transform.position;
			Vector2 dirrVector = nextP - (Vector2)movedObject.transform.position;
			
			// When the next node is nearer than one step's travel, the velocity is set to land
			// exactly on it this step, and the segment advances. Example: speed 1 and a fixed step
			// of 0.02 s give a threshold of 0.02 units.
			if(dirrVector.magnitude < movementSpeed * Time.fixedDeltaTime)
			{
				movedObject.rigidbody2D.velocity = dirrVector / Time.fixedDeltaTime;
				currPoint = nextPoint;
				nextPoint = IncreasePoint(currPoint);
				
				MoveTrackPoints();
			}
			else
			{
				movedObject.rigidbody2D.velocity = dirrVector.normalized * movementSpeed;
			}

			// The sound plays only if there was no contact this step or on the contact-ended step.
			playSound = (!wasColliding) && (!trackCollider.isColliding);
		}
		else if(type == WorkingLogic.MoveToEnd)
		{
			playSound = !wasColliding;

			int oldCurrPoint = currPoint;
			int oldNextPoint = nextPoint;
			
			Vector2 nextP = nodes[nextPoint] + (Vector2)transform.position;
			Vector2 dirrVector = nextP - (Vector2)movedObject.transform.position;
			
			// Here the velocity stays at full speed when the node is reached. If IncreasePoint
			// hands back the same next index as before, the path end is reached. Example: with 3
			// nodes, activated and moving forward at index 2, the step gives 3, which clamps to 2.
			// The object then stops, turns kinematic, keeps its previous current point, is marked
			// finished and goes silent.
			if(dirrVector.magnitude < movementSpeed * Time.fixedDeltaTime)
			{
				movedObject.rigidbody2D.velocity = dirrVector.normalized * movementSpeed;
				currPoint = nextPoint;
				nextPoint = IncreasePoint(currPoint);
				
				if(nextPoint == oldNextPoint)
				{
					movedObject.rigidbody2D.velocity = Vector2.zero;
					movedObject.rigidbody2D.isKinematic = true;
					currPoint = oldCurrPoint;
					
					isFinished = true;
					
					playSound = false;
				}
				
				MoveTrackPoints();
			}
			else
			{
				movedObject.rigidbody2D.velocity = dirrVector.normalized * movementSpeed;
			}
		}
		else
		{
			movedObject.rigidbody2D.velocity = Vector2.zero;
		}
		
		prevMovedPos = movedObject.transform.position;

		if(playSound)
		{
			// The base volume is stored so the fade can scale from it.
			if(loopedSound == null) {
				loopedSound = AudioManager.instance.PlayOneShotLoop( movedObject, GameParameters.instance.trackActivated );
				volume = loopedSound.volume;

				arcStartTime = Time.realtimeSinceStartup;
				arcStopTime = -1f;
				arcFadingUp = false;
			}
		}

		if (loopedSound != null)
		{
			if(!playSound && !arcFadingUp) {
				arcFadingUp = true;
				arcStopTime = Time.realtimeSinceStartup;
			}
			else if(playSound) {
				arcFadingUp = false;
				arcStopTime = -1;
			}

			// Fade timing counts from the moment movement stopped, and nothing changes while the
			// sound is younger than arcFadeInTime. Example: 0.15 s after stopping, the volume is
			// base × (1 − 0.15 / 0.3), which is half; after 0.3 s the source is removed.
			if(arcFadingUp)
			{
				float t = Time.realtimeSinceStartup - arcStartTime;
				if(t < arcFadeInTime) {
					// nothing
				}
				else if(arcStopTime < 0) {
					arcStopTime = Time.realtimeSinceStartup;
				}
				else if(arcStopTime > 0)
				{
					t = Time.realtimeSinceStartup - arcStopTime;

					if(t > arcFadeUpTime)
					{
						AudioManager.instance.RemoveAudioSource(loopedSound);
						loopedSound = null;

						arcStartTime = -1f;
						arcStopTime = -1f;

						arcFadingUp = false;
					} 
					else
					{
						loopedSound.volume = volume * (1 - t/arcFadeUpTime);
					}
				}
			}
			else
			{
				arcStopTime = -1;
				loopedSound.volume = volume;
			}
		}
	}

	/// <summary>
	/// Steps one index in the current direction and may flip the direction. Going back, MoveWhileOn
	/// bounces off index 0 (−1 becomes 1), and an active MoveToEnd turns forward. Going forward,
	/// MoveWhileOn bounces off the end unless dontReverse (with 3 nodes, 3 becomes 1), and an
	/// inactive MoveToEnd turns back. The result is clamped into the node range.
	/// </summary>
	private int IncreasePoint(int value)
	{
		if( direction == true)
		{
			value--;
			
			if(((type == WorkingLogic.MoveWhileOn) && (value < 0)) ||
				((type == WorkingLogic.MoveToEnd) && (movedState == true)))
			{
				direction = false;
				value+=2;
			}
		}
		else
		{
			value++;
			
			if((dontReverse == false) || ((type == WorkingLogic.MoveToEnd) && (value <= 1)))
			{
				if(((type == WorkingLogic.MoveWhileOn) && (value >= nodes.Count)) ||
					((type == WorkingLogic.MoveToEnd) && (movedState == false)))
				{
					direction = true;
					value-=2;
				}
			}
		}
		
		value = Mathf.Clamp(value, 0, nodes.Count - 1);
		
		return value;
	}
	
	/// <summary>
	/// Any current contact is moved into wasColliding, so the next FixedUpdate restores the
	/// previous position. For MoveToEnd, only an off-to-on change sets a forward direction, clears
	/// finished and advances from the current target.
	/// </summary>
	public override void Activate() {
		bool wasActive = IsActivated();
		
		movedState = true;
		
		trackCollider.wasColliding = trackCollider.isColliding;
		trackCollider.isColliding = false;
		
		if(type != WorkingLogic.MoveWhileOn)
		{
			if(wasActive == false)
			{
				direction = false;
				
				isFinished = false;
				
				currPoint = nextPoint;
				nextPoint = IncreasePoint(currPoint);
				
				MoveTrackPoints();
			}
		}
	}

	/// <summary>
	/// Only a reversible MoveToEnd track reacts, and only on an on-to-off change: it heads backward
	/// from its current target.
	/// </summary>
	public override void Deactivate()
	{
		bool wasActive = IsActivated();
		
		movedState = false;
		
		if(dontReverse == false)
		{
			if(type == WorkingLogic.MoveToEnd)
			{
				if(wasActive)
				{
					direction = true;
					
					isFinished = false;
					
					currPoint = nextPoint;
					nextPoint = IncreasePoint(currPoint);
					
					MoveTrackPoints();
				}
			}
		}
	}

	public override bool IsActivated()
	{
		return movedState;
	}

	/// <summary>
	/// Afterwards FixedUpdate only makes the moved object kinematic and removes the looped sound.
	/// </summary>
	public override void DestroyEffects() {
		base.DestroyEffects();

		isDestroyed = true;
	}
}
