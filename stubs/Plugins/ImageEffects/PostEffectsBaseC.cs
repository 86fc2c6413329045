// Stand-in for the C# image-effect base PostEffectsBaseC (a C# port of Standard Assets' PostEffectsBase, as
// 001_A/src/ScreenOverlayLighting.cs uses it); not the library. Effects are always supported; the material
// is made from the shader; nothing is rendered.
using UnityEngine;

public class PostEffectsBaseC : MonoBehaviour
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
}
