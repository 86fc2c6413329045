/*
 * Composites two render textures, taken from helper cameras named BlendCamera and MistBlendCamera,
 * onto this camera's image in one shader pass. Awake locates both objects, and Update fills each
 * texture lazily while it is null. OnRenderImage hands both textures to the material each frame,
 * or copies the image unchanged if the shader is unsupported.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class ScreenOverlayMist : PostEffectsBase
{
	[HideInInspector]
	public RenderTexture textureLight; // The overlay texture - result of render to texture camera
	[HideInInspector]
	public RenderTexture textureMist;
	GameObject lightBlendCamera;
	GameObject mistBlendCamera;

	public Shader overlayShader; // Overlay shader (straightforward blend with texture)
	[HideInInspector]
	public Material overlayMaterial; // Overlay material (containing overlay shader)
	
	public override bool CheckResources ()
	{
		// Standard check to make sure shader is supported
		
		CheckSupport (false);

		overlayMaterial = CheckShaderAndCreateMaterial (overlayShader, overlayMaterial);

		if (!isSupported)
			ReportAutoDisable ();
		return isSupported;
	}

	public override void ResetTexture() // Set texture to null
	{
		// Only the light texture is cleared, so only it is fetched again on the next Update; the
		// mist texture keeps the one first taken.
		textureLight = null;
	}

	public override void Awake() // Assign the components
	{
		lightBlendCamera = GameObject.Find ("BlendCamera");
		mistBlendCamera = GameObject.Find("MistBlendCamera");
	}

	public override void Update () // Update texture
	{
		// If a camera object is missing from the scene, its texture stays null, and the shader
		// receives null for it.
		if (textureLight == null) // If the texture has been nulled
			if (lightBlendCamera != null) // And the camera is present
						textureLight = lightBlendCamera.camera.targetTexture; //Get the targetTexture
		if (textureMist == null) // If the texture has been nulled
						if (mistBlendCamera != null)
								textureMist = mistBlendCamera.camera.targetTexture;
	}

	// Called by camera to apply image effect
	public override void OnRenderImage (RenderTexture source, RenderTexture destination) 
	{
		if (CheckResources () == false) 	{
			Graphics.Blit (source, destination);
			return;
		}
		
		// Overlay parameters (inputted into the shader as a Vector4)
		Vector4 vec = new Vector4(1,0,0,1);
		overlayMaterial.SetTexture ("_LightOverlay", textureLight);
		overlayMaterial.SetTexture ("_MistOverlay", textureMist);
		overlayMaterial.SetVector ("_UV_Transform", vec);
		Graphics.Blit (source, destination, overlayMaterial, 0);
	}

	public override void Main ()
	{
	}
}
