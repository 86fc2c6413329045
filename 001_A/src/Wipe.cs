/*
 * Iris transition drawn on a quad sized to the main orthographic camera view times scale. Reset
 * sets the start and target radius and centre, each divided by scale because the quad is larger
 * than the screen. Update eases the radius along irisCurve over duration in real time, pushes it
 * to the material, and forces blend renders while the wipe runs.
 */
using UnityEngine;

public class Wipe : MonoBehaviour {

	Material _material;
	
	[HideInInspector]
	public float targetDistance = 0.1f;
	Vector4 targetCentre = new Vector4(0.5f,0.5f,1.0f,1.0f);
	
	[HideInInspector]
	public float currentDistance = 0.25f;
	
	[HideInInspector]
	public float startDistance =  0.1f;

	[HideInInspector]
	public float startTime =  -1.0f;

	[HideInInspector]
	public float duration =  1.0f;
	
	[HideInInspector]
	public float scale = 2.0f;
	
	public AnimationCurve irisCurve;
	
	Vector4 baseCentre = new Vector4(0.5f,0.5f,1.0f,1.0f);
	
	void Start () {
		Camera cam = Camera.main;
		float height = (cam.orthographicSize*2) * scale;
		float width = height * cam.aspect;
		transform.localScale = new Vector3(width,height,1);
	
		// renderer.material gives this object its own material instance, so these settings leave
		// the shared asset untouched.
		_material = renderer.material;
		
		Reset(baseCentre,1.5f,0.0f,2.0f);	
	}
	
	public void Reset (Vector4 centre, float distance, float start, float _duration) {
		targetDistance =  distance/scale;

		// The centre is rescaled about (0.5,0.5); with scale 2, a centre of (1,0.5) becomes
		// (0.75,0.5).
		targetCentre = centre - baseCentre;
		targetCentre/=scale;
		targetCentre+=baseCentre;
		
		currentDistance = start/scale;
		startDistance = start/scale;
		startTime = Time.realtimeSinceStartup;
		duration = _duration;
	}
	
	void Update () {
		
		// Real time keeps the wipe moving when timeScale is 0.
		float diff = Time.realtimeSinceStartup - startTime;
		float p = diff/duration;
		float val = irisCurve.Evaluate(p);
		
		float dDiff = targetDistance - startDistance;
		currentDistance = startDistance + (dDiff * val);
		
		UpdateMaterial();
		
		// p passes 1 once duration has elapsed, and until then forceRender makes BlendController
		// render the blend camera every frame.
		if (p <= 1.0f) {
			BlendController.instance.forceRender = true;
		}
		else {
			BlendController.instance.forceRender = false;
		}
	}
	
	void UpdateMaterial () {
		Vector4 uv_transform = new Vector4(1.0f,0.0f,0.0f,1.0f);
		_material.SetVector ("_UV_Transform", uv_transform);
		
		_material.SetVector ("_Centre",targetCentre);
		_material.SetFloat ("_Distance",currentDistance);
	}
}
