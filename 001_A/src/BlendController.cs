/*
 * Keeps the "BlendCamera" object active so it renders every frame at update rate 1; at any other
 * rate it disables the object and renders it by hand on demand.
 */
using UnityEngine;

public class BlendController : MonoBehaviour {
	
	static BlendController _instance;
	public static BlendController instance {
		get {
			if (_instance == null) {
				_instance = GameObject.FindObjectOfType<BlendController>();
			}
			return _instance;
		}
	}
	
	[HideInInspector]
	public GameObject blendCamera;
	
	[HideInInspector]
	public bool requiresRender = true;
	
	[HideInInspector]
	public int updateRate = 1;
	
	[HideInInspector]
	public bool forceRender;
	
	void Start() {
		blendCamera = GameObject.Find("BlendCamera");
	}
	
	void LateUpdate() {
		bool updateRateTarget = updateRate == 1;
		blendCamera.SetActive(updateRateTarget);
		
		// At updateRate 3, a pending render waits for a frame divisible by 3 and then clears
		// requiresRender; forceRender bypasses both checks.
		if ( !updateRateTarget && (forceRender || (requiresRender && Time.frameCount % updateRate == 0)) ) {
			Camera cam = blendCamera.camera;
			cam.Render();
			requiresRender = false;
		}
	}
	
}
