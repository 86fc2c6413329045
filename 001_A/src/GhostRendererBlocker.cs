/*
 * Gives a blocker its ghost look by swapping its one SpriteRenderer between the sprite it holds at
 * Start and the faded sprite.
 */
using UnityEngine;

public class GhostRendererBlocker : GhostRenderer
{
	public Sprite fadedOutBlocker;
	
	private Sprite defaultBlocker;
	private SpriteRenderer defaultRenderer;
	
	void Awake()
	{
		defaultRenderer = GetComponent<SpriteRenderer>();
	}
	
	void Start()
	{
		defaultBlocker = defaultRenderer.sprite;
	}
	
	public override void SetSolid()
	{
		defaultRenderer.sprite = defaultBlocker;
	}
	
	public override void SetGhost()
	{
		defaultRenderer.sprite = fadedOutBlocker;
	}
}
