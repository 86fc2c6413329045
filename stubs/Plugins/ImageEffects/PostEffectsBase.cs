// Stand-in for the Standard Assets image-effect base PostEffectsBase (the UnityScript one, as the game's
// 002 files use it, with the members they override declared virtual); not the library. Effects are always
// supported; the material is made from the shader; nothing is rendered.
using UnityEngine;

public class PostEffectsBase : MonoBehaviour
{
	protected bool isSupported = true;

	public virtual bool CheckResources()
	{
		return isSupported;
	}

	public bool CheckSupport(bool needDepth)
	{
		isSupported = true;
		return isSupported;
	}

	public Material CheckShaderAndCreateMaterial(Shader shader, Material material)
	{
		if (material != null && material.shader == shader)
			return material;
		return new Material(shader);
	}

	public void ReportAutoDisable()
	{
		Debug.Log("The image effect " + name + " is not supported and is disabled");
	}

	public virtual void Awake()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
	}

	public virtual void Main()
	{
	}

	public virtual void CurveActive(bool doIntensity)
	{
	}

	public virtual void ResetTexture()
	{
	}

	public virtual void ColourMode(int mode)
	{
	}

	public virtual void LookupTexture(Texture2D texture)
	{
	}
}
