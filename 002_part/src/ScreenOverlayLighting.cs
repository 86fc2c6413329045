/*
 * Blends the target texture of a helper camera named BlendCamera over this camera's image,
 * choosing the shader pass by blendMode. Awake must find that camera before Update runs. Update
 * re-fetches the overlay whenever it is null and drives intensity from an animation curve.
 * OnRenderImage copies intensity, lookup and overlay into the material every frame, or copies the
 * image unchanged when the shader is unsupported.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("Image Effects/Other/Screen Overlay Lighting")]
[ExecuteInEditMode]
public class ScreenOverlayLighting : PostEffectsBase
{
	public AnimationCurve intensityCurve;	// Animation curve for light intensity over time

	/// <summary>
	/// Starts at -1, but the first Update replaces it. It becomes 0 when animation is off, or grows
	/// from -1 by deltaTime when animation is on.
	/// </summary>
	public float intensityCurveTime = -1;	// Time to advance the intensity animation curve

	public bool intensityCurveActive;	// Should we be animating the light intensity?

	public int blendMode;	// Blend mode for overlay texture

	public float intensity = 1;	// Intensity of effect on image

	public RenderTexture texture;	// The overlay texture - result of render to texture camera
	
	public Texture2D lookupTexture;	// Lookup texture - lookups determine how to process colour

	public Shader overlayShader;	// Overlay shader (straightforward blend with texture)

	public Material overlayMaterial;	// Overlay material (containing overlay shader)
	
	private Camera blendCamera; // The lighting blend camera
	
	private Camera antiBlendCamera; // Blend camera with antialias shader

	public override bool CheckResources ()
	{
		// Standard check to make sure shader is supported
		
		CheckSupport (false);

		overlayMaterial = CheckShaderAndCreateMaterial (overlayShader, overlayMaterial);

		if (!isSupported)
			ReportAutoDisable ();

		return isSupported;
	}

	public override void CurveActive(bool doIntensity) // Start animating intensity if doIntensity
	{
		this.intensityCurveActive = doIntensity;
	}

	/// <summary>
	/// Clearing the texture makes the next Update take BlendCamera's current target texture again.
	/// </summary>
	public override void ResetTexture() // Set texture to null
	{
		this.texture = null;
	}


	public override void ColourMode (int mode) // Set the blendMode
	{
		blendMode = mode;
	}

	public override void LookupTexture (Texture2D tex) // Set the lookupTexture to the parameter texture
	{
		lookupTexture = tex;
	}


	public override void Awake () // Set the blendCamera component
	{
		blendCamera = GameObject.Find ("BlendCamera").camera; // Find the blend camera in the scene
	}


	public override void Update () // Update texture and intensity
	{
		if (texture == null)
			texture = blendCamera.targetTexture;
		// While active, the curve time adds up frame time, so 0.02 s frames give 0.02, 0.04, 0.06;
		// when inactive it is held at 0, so intensity keeps the curve's value at time 0.
		if (intensityCurveActive) {
			intensityCurveTime += Time.deltaTime;
		} else {
			intensityCurveTime = 0;
		}
		intensity = intensityCurve.Evaluate (intensityCurveTime);
	}


	// Called by camera to apply image effect
	public override void OnRenderImage (RenderTexture source, RenderTexture destination) 
	{
		if (CheckResources () == false) {
			Graphics.Blit (source, destination);
			return;
		}
		
		// Overlay parameters (inputted into the shader as a Vector4)
		Vector4 vec = new Vector4(1,0,0,1);
		overlayMaterial.SetVector ("_UV_Transform", vec);
		overlayMaterial.SetFloat ("_Intensity", intensity);
		overlayMaterial.SetTexture ("_Lookup", lookupTexture);
		overlayMaterial.SetTexture ("_Overlay", texture);
		// blendMode goes straight in as the shader pass index, so it must name a pass that the
		// overlay shader has.
		Graphics.Blit (source, destination, overlayMaterial, blendMode);
	}

	public override void Main ()
	{
	}

	// Enum for different blend mode types
	[Serializable]
	public enum OverlayBlendMode
	{
		ScreenBlend = 1,
		Multiply = 2,
		Overlay = 3,
		AlphaBlend = 4
	}
}
