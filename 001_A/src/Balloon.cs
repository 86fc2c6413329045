/*
 * Scales a balloon along a shared charge curve, depending on whether plain light, meaning light
 * with neither the Ghost nor the Absorber bit, is falling on it. Global Light2D enter and exit
 * events keep a list of lights on this object. Each change recomputes the combined colour, sets
 * isIlluminated, and restarts a delay when that flag flips. Once the delay has run out, each
 * Update moves localTime forward or back according to scaleMode, and UpdateScale turns localTime
 * into the x and y scale. While the balloon is inflating, the drag script marks it kinematic and
 * its mass is raised unless it is the object being dragged.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody2D))]
public class Balloon : MonoBehaviour {
	/// <summary>
	/// Pairs are added on enter and removed on exit; Remove looks for a pair equal to the added
	/// one, so an exit must carry the same light and data as its enter.
	/// </summary>
	List<KeyValuePair<Light2D,Light2D.LightDataClass>> lights = new List<KeyValuePair<Light2D, Light2D.LightDataClass>>();

	public enum ScaleMode{
		GROW,SHRINK
	}

	/// <summary>
	/// In GROW, light inflates the balloon and darkness deflates it; SHRINK reverses this.
	/// </summary>
	public ScaleMode scaleMode = ScaleMode.GROW;
	bool isIlluminated;
	/// <summary>
	/// Position on the charge curve; UpdateScale evaluates the curve here every frame, so the scale
	/// only changes through localTime.
	/// </summary>
	float localTime;

	AnimationCurve curve;
	/// <summary>
	/// Set to delay whenever illumination flips; CheckLightEvents makes no scale change until it
	/// falls to zero or below.
	/// </summary>
	float growTimer;
	float startTime;
	float endTime;
	float delay;
	
	bool isTouchingBlock;
	DraggableScript drag;
	float originalMass;
	
	void Start () {
		Light2D.AddEvent(eventStayExit.onEnter, OnLightEnter);
		Light2D.AddEvent(eventStayExit.OnExit, OnLightExit);	
		
		curve = GameParameters.instance.BalloonChargeCurve;
		delay = GameParameters.instance.BalloonChargeDelay;
		
		growTimer=0;
		// The first and last curve keys bound localTime in Grow and Shrink; with keys at 0 and 2,
		// lit growth stops at 2 and lit shrinking stops at 0.
		startTime = curve.keys[0].time;
		endTime = curve.keys[curve.length-1].time;
		drag = GetComponent<DraggableScript>();
		
		// Kept so RemoveDrag, and CreateDrag for the dragged balloon, can restore the normal mass.
		originalMass = rigidbody2D.mass;
	}

	void OnDestroy() {
		Light2D.removeEvent(eventStayExit.onEnter, OnLightEnter);
		Light2D.removeEvent(eventStayExit.OnExit, OnLightExit);		
	}
		
	void Update() {
		if(LevelManager.instance.levelEndedCompletely) {
			return;
		}
		CheckLightEvents();
		UpdateScale();
	}
	
	void OnCollisionEnter2D(Collision2D coll){
		isTouchingBlock = true;
	}

	void OnCollisionExit2D(Collision2D coll){		
		isTouchingBlock = false;
	}
	
	
	void OnLightEnter(Light2D light, Light2D.LightDataClass le) {
		// The events fire for every lit object, so anything other than this balloon is ignored.
		if(le.objectInLight!=gameObject || Globals.isShuttingDown){
			return;
		}
		
		EnlightenedEnter(light, le);
		CheckLightState();
	}

	void OnLightExit(Light2D light, Light2D.LightDataClass le) {
		if(le.objectInLight!=gameObject || Globals.isShuttingDown){
			return;
		}
		
		EnlightenedExit(light, le);
		CheckLightState();
	}
	
	void CheckLightEvents() {
		growTimer-=Time.deltaTime;
		if(growTimer>0) {
			return;
		}
		switch(scaleMode) {
		case ScaleMode.GROW:
			if(isIlluminated) {
				Grow();
			}else{
				InflateOrDeflate(-1);
			}
			break;
		case ScaleMode.SHRINK:
			if(isIlluminated) {
				Shrink();
			}else{
				InflateOrDeflate(1);
			}	
			break;
		}
	}
	
	void UpdateScale() {		
		// The curve's output is used directly as a uniform x and y scale, and z is left untouched.
		float curveTime = curve.Evaluate(localTime);
		Vector3 newScale = new Vector3(curveTime, curveTime, transform.localScale.z);
		transform.localScale = newScale;				
	}
			
	void Grow() {
		// The balloon is pinned before the touching check, so it stays fixed even while a block
		// stops it growing.
		CreateDrag();
	
		if(isTouchingBlock) {
			return;
		}
		localTime+=Time.deltaTime;
		localTime = Mathf.Min(localTime, endTime);
	}

	void Shrink() {
		RemoveDrag();

		localTime-=Time.deltaTime;
		localTime = Mathf.Max(localTime, startTime);
	}


	/// <summary>
	/// A negative argument rewinds localTime, floors it at 0 and frees the balloon; any other value
	/// advances it unless a block is touching and pins the balloon.
	/// </summary>
	void InflateOrDeflate(float i) {
		if(i < 0) {
			localTime-=Time.deltaTime;
			localTime = Mathf.Max(localTime, 0);
			RemoveDrag();
		}else{
			if(isTouchingBlock) { return; }
			localTime+=Time.deltaTime;
			localTime = Mathf.Min(localTime,0);
			
			CreateDrag();
		}
	}

	void CreateDrag() {
		if(DragManager.instance.GetActiveGameObject() == gameObject) {
			rigidbody2D.mass = originalMass;
		}else{
			// Non-dragged balloons get a huge mass so collisions hardly move them, while the
			// dragged one keeps its own mass so it still follows the player.
			rigidbody2D.mass = 1000000;
		}
		drag.FakeKinematic = true;
	}
	
	void RemoveDrag() {
		rigidbody2D.mass = originalMass;
		drag.FakeKinematic = false;
	}
	
	void CheckLightState() {
		var state = ReturnLightPolarities();
		// Only a flip of isIlluminated restarts the delay, so further lights arriving while
		// already lit don't postpone growth.
		if(state != GameLight.LightColour.None && !IsColoured(state)) {
			if(!isIlluminated) {
				growTimer = delay;
			}
			isIlluminated = true;
		}else{
			if(isIlluminated) {
				growTimer = delay;
			}
			isIlluminated = false;
		}
	}

	bool IsColoured(GameLight.LightColour state) {
		bool showcolour = (state & GameLight.LightColour.Ghost) == GameLight.LightColour.Ghost;
		bool showposcolour = (state & GameLight.LightColour.Absorber) == GameLight.LightColour.Absorber;
		return showcolour || showposcolour;
	}
	
	void EnlightenedEnter(Light2D light, Light2D.LightDataClass le) {
		lights.Add(new KeyValuePair<Light2D, Light2D.LightDataClass>(light, le));
	}
	
	void EnlightenedExit(Light2D light, Light2D.LightDataClass le) {			
		lights.Remove(new KeyValuePair<Light2D, Light2D.LightDataClass>(light, le));
	}
	
	/// <summary>
	/// Combines every live light's colour with bitwise OR. A Lens override beats a GameLight
	/// colour, which is looked up first on the projecting object and then on the light itself. When
	/// GhostDeactivatesTargets is false, Ghost and Absorber lights are skipped, so they never
	/// darken the balloon; when it is true, their bits reach IsColoured and the balloon counts as
	/// unlit.
	/// </summary>
	GameLight.LightColour ReturnLightPolarities()
	{		
		int colour = (int)GameLight.LightColour.None;
		foreach(KeyValuePair<Light2D, Light2D.LightDataClass> sl in lights) {
			if(sl.Key == null || sl.Value.colourProjectingLight == null) {
				continue;
			}
			GameLight.LightColour col = GameLight.LightColour.None;
			
			Lens lens = sl.Value.colourProjectingLight.GetComponent<Lens>();
			GameLight gl = (sl.Value.colourProjectingLight.GetComponent<GameLight>());
			if(gl == null) {
				gl = sl.Key.GetComponent<GameLight>();
			}
			if(gl != null) {
				col = gl.colour;
			}
			if(lens != null) {
				col = lens.overrideColour;
			}

			if((!GameParameters.instance.GhostDeactivatesTargets) && (col == GameLight.LightColour.Absorber || col == GameLight.LightColour.Ghost)) {
				continue; //we safely ignore these.
			}
			colour |= (int)col;

		}
		return (GameLight.LightColour)colour;
	}	
}
