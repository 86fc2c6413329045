/*
 * Steers a mob towards a light with seek-and-avoid physics, driven by three states: sleeping,
 * waking, and moving. Activate starts a wake timer, Update switches to moving once the timer
 * passes, and FixedUpdate calls Steer only while moving. The light enter and exit overrides choose
 * the destination: Walker mobs retarget to the nearest source lighting them, while Angel mobs head
 * for the stored position of the light that just left them. Touching a Light2D collider reports to
 * LevelManager and forces the moving state.
 */
using System.Collections.Generic;
using UnityEngine;

public class FollowingMob : LightTarget{
	public LayerMask collisionLayers;
	public float velocityMax = 1.5f;
	public float seekForceMax = 4;
	public float steerForce = 10;
	public float avoidForceMax = 5;
	public float avoidForce = 10;
	public float dampening = 0.95f;
	public float rayRadius = 0.5f;
	private float arriveRadius = 0.5f;
	private bool targetNearestLight = true;
	/// <summary>
	/// When set, Steer reads the saved position instead of the live target transform, so an Angel
	/// heads for where a light was.
	/// </summary>
	private bool useStoredTarget;
	private FollowingMob.MobState state;
	private float wakeTime = -1;
	private float wakeDelay;
	private Transform target;
	private Vector2 targetPosition;
	private enum MobState{
		SLEEPING,
		WAKING,
		MOVING,
	}
	void Start(){
		base.Start();
		state = FollowingMob.MobState.SLEEPING;
		CircleCollider2D circle = GetComponent<CircleCollider2D>();
		if(circle!=null){
			arriveRadius = circle.radius;
		}
		// Other types keep the defaults: a wake delay of zero and nearest-light targeting.
		if(type==TargetType.Walker){
			wakeDelay = GameParameters.instance.WalkerMobWakeDelay;
			targetNearestLight = true;
			useStoredTarget = false;
		}else if(type==TargetType.Angel){
			wakeDelay = GameParameters.instance.WeepingAngelMobWakeDelay;
			targetNearestLight = false;
			useStoredTarget = true;
		}
	}
	void Update(){
		if(LevelManager.instance.levelEndedCompletely){
			base.rigidbody2D.velocity = Vector2.zero;
			return;
		}
		if(state==FollowingMob.MobState.WAKING){
			float now = Time.time;
			// wakeTime was set by Activate to the current time plus wakeDelay.
			if(now-wakeTime > 0){
				wakeTime = -1;
				state = FollowingMob.MobState.MOVING;
				base.rigidbody2D.velocity = Vector2.zero;
			}
		}
	}
	void FixedUpdate(){
		if(LevelManager.instance.levelEndedCompletely){
			return;
		}
		if(state==FollowingMob.MobState.MOVING){
			base.rigidbody2D.isKinematic = false;
			Steer();
		}else if(state==FollowingMob.MobState.WAKING){
			base.rigidbody2D.isKinematic = false;
			base.rigidbody2D.velocity = Vector2.zero;
		}else{
			// While sleeping, the velocity decays each step; at 0.95 and 50 steps per second,
			// about 0.077 of it remains after one second.
			base.rigidbody2D.isKinematic = false;
			base.rigidbody2D.velocity = base.rigidbody2D.velocity * dampening;
		}
	}
	void OnCollisionEnter2D(Collision2D coll){
		if(coll.collider!=null){
			Light2D light = coll.collider.GetComponent<Light2D>();
			if(light!=null){
				LevelManager.instance.ChargingWin(base.gameObject);
				state = FollowingMob.MobState.MOVING;
			}
		}
	}
	private void Steer(){
		Vector2 v;
		if(useStoredTarget){
			v = targetPosition;
		}else{
			// On this path, target must already have been set by Retarget or OnExit before the mob
			// starts moving.
			v = (Vector2)target.position;
		}
		Vector2 destination = v;
		Vector2 position = (Vector2)base.transform.position;
		Vector2 toTarget = destination - position;
		// Inside the collider's radius the mob only slows down, so it settles instead of circling
		// the destination.
		if(toTarget.magnitude < arriveRadius){
			base.rigidbody2D.velocity *= dampening;
			return;
		}
		toTarget = toTarget.normalized;
		// With an unrotated transform, forward is +z, so side is (y,-x) scaled by 1.1; a heading
		// of (1,0) gives (0,-1.1).
		Vector2 side = (Vector2)Vector3.Cross(toTarget,base.transform.forward) * 1.1f;
		Vector2 rayStart = position + toTarget * 0.65f;
		Vector2 desiredVelocity = toTarget * velocityMax;
		Vector2 velocity = base.rigidbody2D.velocity;
		Vector2 seek = desiredVelocity - velocity;
		seek *= steerForce;
		seek = Vector2.ClampMagnitude(seek,seekForceMax);
		Vector2 avoid = Vector2.zero;
		// Two short feelers angle to either side of the heading, and a hit on one side pushes the
		// mob towards the other. The first feeler is checked first, so at most one correction
		// applies per step.
		RaycastHit2D firstHit = Physics2D.Raycast(rayStart,toTarget+side,rayRadius,collisionLayers);
		if(firstHit.collider!=null){
			avoid += -side;
		}else{
			RaycastHit2D secondHit = Physics2D.Raycast(rayStart,toTarget-side,rayRadius,collisionLayers);
			if(secondHit.collider!=null){
				avoid += side;
			}
		}
		avoid *= avoidForce;
		avoid = Vector2.ClampMagnitude(avoid,avoidForceMax);
		Vector2 steering = seek+avoid;
		// Seek and avoid are each clamped, and the final speed never exceeds velocityMax.
		base.rigidbody2D.velocity = Vector2.ClampMagnitude(velocity + steering*Time.fixedDeltaTime,velocityMax);
	}
	public void Activate(){
		if(state!=FollowingMob.MobState.SLEEPING){
			return;
		}
		state = FollowingMob.MobState.WAKING;
		wakeTime = Time.time+wakeDelay;
	}
	public void Deactivate(){
		if(state!=FollowingMob.MobState.WAKING&&state!=FollowingMob.MobState.MOVING){
			return;
		}
		state = FollowingMob.MobState.SLEEPING;
		wakeTime = -1;
	}
	/// <summary>
	/// Chooses the nearest light source among illuminatedTriggers, taking objectProjectingLight
	/// when present and colourProjectingLight otherwise. An empty list keeps the old target. Only
	/// mobs that track the nearest light use it.
	/// </summary>
	private void Retarget(){
		if(!targetNearestLight){
			return;
		}
		if(illuminatedTriggers.Count > 0){
			GameObject source = illuminatedTriggers[0].Value.objectProjectingLight;
			if(source==null){
				source = illuminatedTriggers[0].Value.colourProjectingLight;
			}
			target = source.transform;
			foreach(KeyValuePair<Light2D,Light2D.LightDataClass> entry in illuminatedTriggers){
				GameObject candidate = entry.Value.objectProjectingLight;
				if(candidate==null){
					candidate = entry.Value.colourProjectingLight;
				}
				if((candidate.transform.position-base.transform.position).sqrMagnitude < (target.position-base.transform.position).sqrMagnitude){
					target = candidate.transform;
				}
			}
			targetPosition = (Vector2)target.position;
		}
	}
	protected override GameLight.LightColour OnEnter(Light2D light,Light2D.LightDataClass info){
		GameLight.LightColour result = base.OnEnter(light,info);
		Retarget();
		return result;
	}
	protected override GameLight.LightColour OnExit(Light2D light,Light2D.LightDataClass info){
		GameLight.LightColour result = base.OnExit(light,info);
		// Angel mobs head for the position of the light that just stopped lighting them, captured
		// at this moment.
		if(!targetNearestLight){
			if(info.objectProjectingLight!=null){
				target = info.objectProjectingLight.transform;
			}else{
				target = light.lightTransform;
			}
			targetPosition = (Vector2)target.position;
		}else{
			Retarget();
		}
		return result;
	}
}
