// Stand-in for the Standard Assets image-effect base PostEffectsBase (the UnityScript one, as the game's
// 002 files use it, with the members they override declared virtual); not the library. Its checks are those
// of the PostEffectsBaseC stand-in (the same members), so it builds on that one; nothing is rendered.
using UnityEngine;

public class PostEffectsBase : PostEffectsBaseC
{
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

	public virtual void ResetTexture()
	{
	}
}
