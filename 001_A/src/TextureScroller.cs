/*
 * Scrolls the main texture of the first child renderer's material at a constant speed, measured
 * from the last enable or pool creation.
 */
using UnityEngine;

public class TextureScroller : MonoBehaviour
{
	public Vector2 scrollSpeed = new Vector2(0.5f, 0f);
	public float timeOffset;
	private float startTime;
	private Material material;
	
	private void OnEnable()
	{
		Restart();
	}
	
	private void OnPoolCreate()
	{
		Restart();
	}
	
	private void Restart()
	{
		startTime = Time.time;
		if (material == null)
		{
			Renderer renderer = GetComponentInChildren<Renderer>();
			// The shared material is copied once, so scrolling does not move other renderers that
			// used it. Later restarts reuse the copy.
			renderer.sharedMaterial = new Material(renderer.sharedMaterial);
			material = renderer.sharedMaterial;
		}
		Update();
	}
				
	private void Update()
	{
		// After 2 seconds, with timeOffset 0 and speed (0.5, 0), the offset is (1, 0).
		material.mainTextureOffset = (Time.time - startTime + timeOffset) * scrollSpeed;
	}
}
