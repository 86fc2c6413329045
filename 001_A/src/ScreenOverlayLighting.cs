/*
 * Image effect that blends the blend camera's light texture over the screen. Awake finds the blend
 * camera. Update picks up that camera's target texture when none is set and advances an animated
 * intensity. OnRenderImage passes the intensity, lookup texture, luminance colour and wrapped
 * shimmer and wave phases to the overlay material, then blits with the selected pass.
 */
using UnityEngine;

[AddComponentMenu ("Image Effects/Other/Screen Overlay Lighting")]
[ExecuteInEditMode]
[RequireComponent (typeof (Camera))]
public class ScreenOverlayLighting : PostEffectsBaseC
{
	public AnimationCurve intensityCurve;
	
	[HideInInspector]
	public float intensityCurveTime = -1.0f;
	
	public bool intensityCurveActive;

	public float intensity = 1.0f;
	public int blendMode = 0;
	
	/// Basically, the output of light rendering.
	public RenderTexture texture = null;
	
	public Texture2D lookupTexture;
	
	public Color luminanceColour = Color.black;
	
	public float shimmerSpeed = 1.0f;
	public float waveSpeed = 1.0f;
	public Vector2 waveFrequency = new Vector2(100,100);
	public Vector2 waveIntensity = new Vector2(0.0015f,0.0015f);
	
	
	public Shader overlayShader;
	public Material overlayMaterial;
	
	private Camera blendCam;
	private Camera intensityCam;
	
	public void OnEnable () {
		// Keywords are set globally, so this choice affects every shader that uses the GHOSTWAVE
		// keywords, not only this material.
		bool lowPerformance = PerformanceController.instance.GetResolutionScale() < 1f;
		if (lowPerformance) {
			Shader.EnableKeyword ("GHOSTWAVE_OFF");
			Shader.DisableKeyword ("GHOSTWAVE_ON");	
		}
		else {
			Shader.EnableKeyword ("GHOSTWAVE_ON");
			Shader.DisableKeyword ("GHOSTWAVE_OFF");
		}
	}
	
	private enum BlendMode
	{
		ScreenBlend = 1,
		Multiply = 2,
		Overlay = 3,
		AlphaBlend = 4
	}
	
	public override bool CheckResources ()
	{
		CheckSupport (false);
		
		if (overlayMaterial == null)
			overlayMaterial = CheckShaderAndCreateMaterial (overlayShader,overlayMaterial);		
		if (!isSupported)
			ReportAutoDisable ();
		return isSupported;
	}
	
	public void DeactivateIntensityCurve() {
		intensityCurveActive = false;
	}
	
	public void UpdateIntensityCurve(bool setting) {
		intensityCurveActive = setting;
	}
	
	public void RenderTexture() {
		// Clearing the texture makes the next Update fetch the blend camera's current target
		// texture again.
		texture = null;
	}
	
	public void UpdateBlendMode(int val) {
		blendMode = val;
	}
	
	public void UpdateLookupTexture(Texture2D tex) {
		lookupTexture = tex;
	}
	
	public void UpdateColour(Color col) {
		luminanceColour = col;
	}
	
	public void Awake() {
		GameObject blendCamObj = GameObject.Find("BlendCamera");
		blendCam = blendCamObj.camera;
	}
	
	public void Update () {
		if (texture == null && blendCam != null) {
			texture = blendCam.targetTexture;
		}
		
		if (intensityCurveActive) {
			intensityCurveTime += Time.deltaTime;
		}
		else {
			intensityCurveTime = 0.0f;
		}
		
		// Intensity always comes from the curve, so any value set directly is overwritten every
		// frame. While the curve is inactive, intensity holds the curve's value at time 0.
		intensity = intensityCurve.Evaluate(intensityCurveTime);
	}
	
	// Called by camera to apply image effect
	public void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		if( CheckResources() == false )
		{
			Graphics.Blit (source, destination); // do nothing
			return;
		}
		
		Vector4 uv_transform = new Vector4(1.0f,0.0f,0.0f,1.0f);
		overlayMaterial.SetVector ("_UV_Transform", uv_transform);
		
		overlayMaterial.SetFloat ("_Intensity", intensity);
			
		overlayMaterial.SetTexture ("_Lookup", lookupTexture);
		overlayMaterial.SetTexture ("_Overlay", texture);
		
		overlayMaterial.SetColor ("_LuminanceColour",luminanceColour);
		
		// The phases wrap into [0, 2π) so the shader gets small values even after long play; at
		// time 10 with speed 1 the phase is about 3.72.
		overlayMaterial.SetFloat ("_ShimmerSpeed", Mathf.Repeat(Time.time*shimmerSpeed, 2*Mathf.PI) );
		overlayMaterial.SetFloat ("_WaveSpeed", Mathf.Repeat(Time.time*waveSpeed, 2*Mathf.PI) );
		overlayMaterial.SetVector ("_WaveFrequency", waveFrequency);
		overlayMaterial.SetVector ("_WaveIntensity", waveIntensity);
	
		// blendMode is the shader pass index, and the default 0 selects the first pass.
		Graphics.Blit (source, destination, overlayMaterial, blendMode);
	}
}
