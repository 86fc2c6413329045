/*
 * A light target that sleeps until lit, then charges in a fixed straight line toward one randomly
 * chosen lighting source. Update runs the states: WAKING moves to ACTIVATING after the wake delay,
 * ACTIVATING moves to CHARGING after the transition clip's length, and STUNNED returns to SLEEPING
 * after the stun delay, waking again at once if still lit. Update also drives the animator flags
 * and the particle objects. FixedUpdate sets a fixed charging speed and adds a sideways force that
 * IncrementalMove computes from raycasts. The collision handlers decide whether a hit is head-on,
 * let pushable or breakable objects absorb the charge, report a win on reaching a Light2D, and
 * stun the mob on glancing or stuck hits.
 */
using UnityEngine;

public class ChargingMob : LightTarget {
	#region fields

	static float lastThudSize;

	public enum ChargeState { SLEEPING, WAKING, ACTIVATING, CHARGING, STUNNED }
	public ChargeState chargeState = ChargeState.SLEEPING;
	ChargeState previousState = ChargeState.SLEEPING;

	public ParticleSystem stunned;
	public ParticleSystem wakingUp;
	public ParticleSystem activeLoop;

	public ParticleSystem stunnedSlide;
	public ParticleSystem waitingOn;
	public GameObject moveToTargetSound;
	public GameObject moveToTargetParticle;

	AudioSource audio_wakeup;
	AudioSource audio_move;
	AudioSource audio_stunned;


	public LayerMask collisionLayers;

	/// <summary>
	/// Both are set once at wake time: the chosen light's world position and the unit direction
	/// toward it, which stays fixed for the whole charge.
	/// </summary>
	Vector2 targetPos = (Vector2)Vector3.zero;
	Vector2 moveVector = Vector2.zero;

	public AnimationClip transition;
	/// <summary>
	/// A value of -1 means no deadline is pending. GetWokenUp only sets a deadline when it sees -1,
	/// and the same field later holds the ACTIVATING deadline.
	/// </summary>
	float wakeupTimer = -1;
	float stunnedTimer = -1;

	/// <summary>
	/// Sideways correction in world space from IncrementalMove, applied as a force in FixedUpdate.
	/// </summary>
	Vector2 refResult = Vector2.zero;
	Vector2[] corners = new Vector2[4];

	void Start () {
		base.Start();

		type = TargetType.ChargingMob;
		chargeState = ChargeState.SLEEPING;
		previousState = chargeState;

		BoxCollider2D bc2 = GetComponent<BoxCollider2D>();
		// Corners are taken relative to the object, with the box stretched 1.2 times from its
		// minimum corner: [0] bottom-right, [1] top-right, [2] top-left, [3] bottom-left. For a
		// 1x1 box centred at 0, [1] is (0.7, 0.7).
		Vector2 v1 = bc2.center-bc2.size/2;
		Vector2 v2 = bc2.size*1.2f;
		corners[0] = v1;
		corners[0].x+=v2.x;
		corners[1] = v1;
		corners[1].x+=v2.x;
		corners[1].y+=v2.y;
		corners[2] = v1;
		corners[2].y+=v2.y;
		corners[3] = v1;
		}

	void Update() {
		// At level end the mob stops, fires Win or Lose, then sets NoAction so that trigger isn't
		// fired again, and hides its particles.
		if(LevelManager.instance.levelEndedCompletely) {
			rigidbody2D.velocity = Vector2.zero;
			
			if(state == ObjectState.FinalWin) {
				animator.SetTrigger("Win");
			}else if (state == ObjectState.Lose) {
				animator.SetTrigger("Lose");
			}
			state = ObjectState.NoAction;
			
			waitingOn.gameObject.SetActive(false);
			stunned.gameObject.SetActive(false);
			wakingUp.gameObject.SetActive(false);
			activeLoop.gameObject.SetActive(false);
			return;
		}

		if(chargeState == ChargeState.WAKING) {
			if(Time.time-wakeupTimer>0) {
				wakeupTimer = Time.time + transition.length;
				chargeState = ChargeState.ACTIVATING;
				LevelManager.instance.chargersWoke++;
				
				// Integer Random.Range excludes the upper bound, so the index is always inside the
				// list, which must be non-empty here. The light's projecting object is preferred,
				// and its colour projector is the fallback.
				int lightSelect = Random.Range(0, illuminatedTriggers.Count);
				var target = illuminatedTriggers[lightSelect].Value.objectProjectingLight;
				if(target == null) {
					target = illuminatedTriggers[lightSelect].Value.colourProjectingLight;
				}
				targetPos = target.transform.position;
				var trans = targetPos -(Vector2)transform.position;
				moveVector = trans.normalized;

				audio_move = AudioManager.instance.PlayOneShotLoop(gameObject, ThemeSelect.GetThemeSet().sfxSet.chargerMove);
			}
		}

		if(chargeState == ChargeState.ACTIVATING) {
			if(Time.time-wakeupTimer>0) {
				// Cleared so the first stay callback of the charge can't match a stale position
				// and be taken as stuck.
				lastPos = Vector3.zero;
				chargeState = ChargeState.CHARGING;
				wakeupTimer = -1;
				LevelManager.instance.chargersCharged++;

				// Near-immovable mass, so objects it rams barely slow it down.
				rigidbody2D.mass = 999999;
				rigidbody2D.velocity = Vector2.zero;
			}
		}

		// Keeps the waking particle hidden when the mob wakes straight out of a stun.
		bool wakingAfterStun = false;
		if(chargeState == ChargeState.STUNNED) {
			if(Time.time-stunnedTimer>0) {
				stunnedTimer = -1;
				chargeState = ChargeState.SLEEPING;
				stunnedSlide.gameObject.SetActive(false);
				if(CheckTimer()) {
					GetWokenUp();
					
					wakingAfterStun = true;
				}
			}
		}

		animator.SetBool("illuminated", CheckTimer());
		animator.SetBool("stunned", chargeState==ChargeState.STUNNED);
		animator.SetBool("charging", chargeState == ChargeState.CHARGING || chargeState == ChargeState.ACTIVATING);
		animator.SetBool("hasGhostLight", hasGhostLight);
		

		//shut off object until needed
		if(hasGhostLight && waitingOn.isPlaying) {
			waitingOn.Stop();
		}else if(!hasGhostLight && waitingOn.isStopped) {
			waitingOn.Play();
		}

		// Effects are switched only when the state changes, not every frame.
		if(previousState != chargeState) {
			moveToTargetSound.SetActive(CheckTimer () && chargeState == ChargeState.WAKING);
			moveToTargetParticle.SetActive(CheckTimer () && chargeState == ChargeState.WAKING);
			waitingOn.gameObject.SetActive(chargeState==ChargeState.SLEEPING);
			stunned.gameObject.SetActive(chargeState==ChargeState.STUNNED);
			wakingUp.gameObject.SetActive(chargeState==ChargeState.WAKING && !wakingAfterStun);
			activeLoop.gameObject.SetActive(chargeState == ChargeState.CHARGING);
		}
		previousState = chargeState;
	}

	void FixedUpdate() {
		if(LevelManager.instance.levelEndedCompletely) {
			rigidbody2D.velocity = Vector2.zero;
			return;
		}

		// The mob is frozen in place whenever the game is not on the playing-level scene.
		if(UISwitchManager.instance.currentScene != UISwitchManager.Scene.PlayingLevel) {
			rigidbody2D.velocity = Vector2.zero;
			return;
		}

		if(chargeState == ChargeState.CHARGING) {
			rigidbody2D.isKinematic = false;
			
			IncrementalMove();

			// Velocity is reset to 6 units per second along moveVector every step. With mass
			// 999999, a force of 1e8 gives about 100 units per second squared of sideways push.
			rigidbody2D.velocity = moveVector*6;
			rigidbody2D.AddForce(refResult*100000000);
		}else if(chargeState == ChargeState.ACTIVATING) {
			rigidbody2D.isKinematic = false;
			rigidbody2D.velocity = Vector2.zero;
		}else{
			rigidbody2D.isKinematic = false;
		}
	}
	void IncrementalMove() {
		Vector2 endPoint;
		Vector2 sidePoint;

		// The quadrant of moveVector picks a leading corner (endPoint) and its diagonal opposite
		// (sidePoint). For example, moving up-right uses the top-left and bottom-right corners.
		var upDot = Vector2.Dot(Vector2.up, moveVector);
		var rightDot = Vector2.Dot(Vector2.right, moveVector);

		if(upDot > 0 && rightDot > 0) {
			endPoint = corners[2]+(Vector2)transform.position;
			sidePoint = corners[0]+(Vector2)transform.position;
		}else if(upDot <= 0 && rightDot > 0) {
			endPoint = corners[1]+(Vector2)transform.position;
			sidePoint = corners[3]+(Vector2)transform.position;
		}else if(upDot <= 0 && rightDot <= 0) {
			endPoint = corners[0]+(Vector2)transform.position;
			sidePoint = corners[2]+(Vector2)transform.position;
		}else{
			endPoint = corners[3]+(Vector2)transform.position;
			sidePoint = corners[1]+(Vector2)transform.position;
		}
		
		refResult = Vector2.zero;
		var diff = endPoint-targetPos;
		// Rays reach at most 3 units, and no further than that corner's distance to the target.
		float dist = Mathf.Min(3, diff.magnitude);
		RaycastHit2D[] straightList = Physics2D.RaycastAll(endPoint, moveVector, dist, collisionLayers);
		// A hit from the leading corner pushes local left and a hit from the side corner pushes
		// local right; when both hit, the pushes cancel.
		if(straightList.Length > 0) {
			refResult -= Vector2.right;
		}
		diff = sidePoint-targetPos;
		dist = Mathf.Min(3, diff.magnitude);
		RaycastHit2D[] sideList = Physics2D.RaycastAll(sidePoint, moveVector, dist, collisionLayers);
		if(sideList.Length > 0) {
			refResult += Vector2.right;		
		}
		
		// The rotation is swapped for one facing moveVector just long enough to turn the local
		// push into world space, then put back.
		var lookRot = Quaternion.LookRotation(moveVector, Vector3.forward);
		var tempQ = transform.rotation;
		transform.rotation = lookRot;
		refResult = transform.TransformDirection(refResult);
		transform.rotation = tempQ;
	}

	/// <summary>
	/// Only a sleeping mob can be woken, and a deadline that is already pending is kept.
	/// </summary>
	public void GetWokenUp() {
		if(chargeState == ChargeState.SLEEPING) { 
			chargeState = ChargeState.WAKING;
			audio_wakeup = AudioManager.instance.PlayOneShot(gameObject, ThemeSelect.GetThemeSet().sfxSet.chargerWake);
			
			if(wakeupTimer == -1) {
				wakeupTimer = Time.time + GameParameters.instance.ChargingMobWakeDelay;
			}	
		}
	}

	/// <summary>
	/// Cancels a wake only while still WAKING, fading the wake sound out through an added
	/// AudioClipFade.
	/// </summary>
	public void Ungetwokenup() {
		if(chargeState == ChargeState.WAKING) {
			chargeState = ChargeState.SLEEPING;
			wakeupTimer = -1;
			AudioClipFade fade = gameObject.AddComponent<AudioClipFade>();
			fade.clipSound = audio_wakeup;
			fade.clipFade = true;
			audio_wakeup = null;
		}
	}

	Vector3 lastPos;
	void OnCollisionEnter2D(Collision2D coll){
		bool wasCharging = chargeState == ChargeState.CHARGING;
		bool isHeadon = true;
		foreach(ContactPoint2D cp in coll.contacts) {
			// isHeadon stays true only if every contact's dot is below 0.4. A dot of exactly 0
			// becomes 1 and so fails that test, and with no contacts it stays true.
			float angle = Vector2.Dot(cp.normal,  -coll.relativeVelocity.normalized);
			if(angle == 0) { angle = 1; }
			isHeadon = angle < 0.4f && isHeadon;
		}
		bool absorbed = CheckCollider(coll.collider.gameObject, isHeadon);
		// When the other object absorbs the charge and has a rigidbody, it is pushed along the
		// reflected velocity, 20 times over per contact, and the mob stops.
		if(coll.rigidbody != null && absorbed) {
			foreach(ContactPoint2D cp in coll.contacts) {
				Vector3 rV = Vector3.Reflect(-coll.relativeVelocity, cp.normal);
				coll.rigidbody.AddForce(rV*20);
			}
			rigidbody2D.velocity = Vector2.zero;
		}
		if(wasCharging) {
			// A charge that is not absorbed, or that is head-on, stops the mob and kicks it back
			// hard off each contact.
			if(!absorbed || isHeadon) {
				rigidbody2D.velocity = Vector2.zero;
				foreach(ContactPoint2D cp in coll.contacts) {
					Vector3 rV = Vector3.Reflect(coll.relativeVelocity, cp.normal);
					rigidbody2D.AddForce(rV*9999999);
				}
			}
		}

		if(!isHeadon) {
			stunnedSlide.gameObject.SetActive(true);
		}
	}
	void OnCollisionStay2D(Collision2D coll){
		bool wasCharging = chargeState == ChargeState.CHARGING;
		bool isHeadon = true;
		foreach(ContactPoint2D cp in coll.contacts) {
			float angle = Vector2.Dot(cp.normal,  -coll.relativeVelocity.normalized);
			if(angle == 0) { angle = 1; }
			isHeadon = angle < 0.4f && isHeadon;
		}
		// Staying at the same position between stay callbacks while charging means the mob is
		// stuck, so the hit counts as glancing and stuns it.
		if(lastPos==transform.position && wasCharging) {
			isHeadon = false;
		}
		lastPos = transform.position;

		if(!isHeadon && wasCharging) {
			foreach(ContactPoint2D cp in coll.contacts) {
				Vector3 rV = Vector3.Reflect(coll.relativeVelocity, cp.normal);
				rigidbody2D.AddForce(rV*9999999);
			}

			chargeState = ChargeState.STUNNED;
			stunnedTimer = Time.time + GameParameters.instance.ChargingMobStunDelay;

			AudioManager.instance.RemoveAudioSource(audio_move);
			if(audio_stunned == null) {
				AudioManager.instance.PlayOneShot(gameObject, ThemeSelect.GetThemeSet().sfxSet.chargerStun);
			}
		}
	}

	/// <summary>
	/// Each component is checked on its own. The return value says whether the charge was absorbed:
	/// by a moveable draggable, or by a Breakable with breakThrough, which also spares the mob its
	/// stun. Hitting another ChargingMob forces isHeadon false, so a charging mob is stunned by it.
	/// </summary>
	bool CheckCollider(GameObject go, bool isHeadon) {
		bool absorbedCharge = false;
		bool breakThroughCharge = false;
		if(go != null) {
			Light2D l2 = go.GetComponent<Light2D>();
			DraggableScript ds = go.GetComponent<DraggableScript>();
			Breakable b = go.GetComponent<Breakable>();
			ChargingMob cm = go.GetComponent<ChargingMob>();
			GameLight gl = go.GetComponent<GameLight>();

			if(gl != null) {
				if(gl.colour == GameLight.LightColour.Ghost) {
					if(chargeState == ChargeState.CHARGING) {
						AchievementManager.Unlock("charger_ghost_collide");
					}
				}
			}

			if(l2 != null) {
				// Touching a light reports a win and stuns the mob when it has no ghost light or
				// is charging.
				if(!hasGhostLight || chargeState == ChargeState.CHARGING) {
					LevelManager.instance.ChargingWin(gameObject);
					AudioManager.instance.RemoveAudioSource(audio_move);
					chargeState = ChargeState.STUNNED;
					stunnedTimer = Time.time + GameParameters.instance.ChargingMobStunDelay;
				}
			}
			if(ds != null) {
				if(chargeState == ChargeState.CHARGING) {
					ds.MobPushed();
					absorbedCharge = ds.moveable;
				}
			}
			if(b != null) {
				if(chargeState == ChargeState.CHARGING) {
					b.Break();
					absorbedCharge = b.breakThrough;
					breakThroughCharge = b.breakThrough;
				}
			}
			if(cm != null) {
				AchievementManager.Unlock("charger_crash");
				isHeadon = false;
			}
			if(go.tag == "GhostObject") {
				AchievementManager.Unlock("charger_ghostobject_collide");
			}
		}

		if(chargeState == ChargeState.CHARGING && !breakThroughCharge && !isHeadon) {
			chargeState = ChargeState.STUNNED;
			stunnedTimer = Time.time + GameParameters.instance.ChargingMobStunDelay;

			AudioManager.instance.RemoveAudioSource(audio_move);
			if(audio_stunned == null) {
				AudioManager.instance.PlayOneShot(gameObject, ThemeSelect.GetThemeSet().sfxSet.chargerStun);
			}
		}

		return absorbedCharge;
	}
	#endregion
}
