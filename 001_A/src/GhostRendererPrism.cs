/*
 * Switches a prism's base, pivot and prism sprites between the sprites they hold at Start and
 * faded versions, as the ghost object calls SetSolid and SetGhost.
 */
using UnityEngine;

[RequireComponent(typeof(PrismBase))]
public class GhostRendererPrism : GhostRenderer
{
	public Sprite fadedOutBase;
	public Sprite fadedOutPivot;
	public Sprite fadedOutPrism;
	
	private Sprite defaultBase;
	private Sprite defaultPivot;
	private Sprite defaultPrism;
	
	public SpriteRenderer rendererBase;
	public SpriteRenderer rendererPivot;
	public SpriteRenderer rendererPrism;
	
	void Awake()
	{
		
	}
	
	void Start()
	{
		// Defaults are read in Start, after every Awake, so any sprite assigned to these renderers
		// during Awake is the one SetSolid restores.
		defaultBase = rendererBase.sprite;
		defaultPivot = rendererPivot.sprite;
		defaultPrism = rendererPrism.sprite;
	}
	
	public override void SetSolid()
	{
		rendererBase.sprite = defaultBase;
		rendererPivot.sprite = defaultPivot;
		rendererPrism.sprite = defaultPrism;
	}
	
	public override void SetGhost()
	{
		rendererBase.sprite = fadedOutBase;
		rendererPivot.sprite = fadedOutPivot;
		rendererPrism.sprite = fadedOutPrism;
	}
}
