/*
 * Creates this camera's render target at the default size scaled by the performance value, with a
 * 16-bit depth buffer, no mipmaps and point filtering.
 */
using UnityEngine;

public class MakeRenderTexture : MonoBehaviour {
	
	public RenderTexture _texture;
	
	void Start () {
		Generate();
	}
	
	public void Generate() {
		float val = PerformanceController.instance.GetResolutionScale();
		
		float width = PerformanceController.instance.defaultWidth * val;
		float height = PerformanceController.instance.defaultHeight * val;
	
		// A value of 0.5 on a 1280x720 default gives 640x360; the casts drop any fractions.
		_texture = new RenderTexture( (int)width, (int)height, 16 );
		_texture.useMipMap = false;
		
		_texture.filterMode = FilterMode.Point;		
		
		camera.targetTexture = _texture;
	}
	
}
