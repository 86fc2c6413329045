/*
 * Switches a lens's four sprite layers (base, pivot, lens and glow) between their starting sprites
 * and faded versions whenever its ghost object turns solid or ghost.
 */
using UnityEngine;

[RequireComponent(typeof(LensBase))]
public class GhostRendererLens : GhostRenderer
{
	public GameObject glowObject;
	public Sprite fadedOutBase;
	public Sprite fadedOutPivot;
	public Sprite fadedOutLens;
	public Sprite fadedOutGlow;
	
	private Sprite defaultGlow;
	private Sprite defaultLens;
	private Sprite defaultBase;
	private Sprite defaultPivot;
	
	public SpriteRenderer rendererBase;
	public SpriteRenderer rendererPivot;
	public SpriteRenderer rendererLens;
	public SpriteRenderer rendererGlow;
	
	void Awake()
	{
		
	}
	
	void Start()
	{
		// The solid sprites are whatever the four renderers show at Start, and SetSolid puts
		// exactly these back, overwriting any sprite set on a renderer after that.
		defaultBase = rendererBase.sprite;
		defaultPivot = rendererPivot.sprite;
		defaultLens = rendererLens.sprite;
		defaultGlow = rendererGlow.sprite;
	}
	
	public override void SetSolid()
	{
		rendererBase.sprite = defaultBase;
		rendererPivot.sprite = defaultPivot;
		rendererLens.sprite = defaultLens;
		rendererGlow.sprite = defaultGlow;
	}
	
	public override void SetGhost()
	{
		rendererBase.sprite = fadedOutBase;
		rendererPivot.sprite = fadedOutPivot;
		rendererLens.sprite = fadedOutLens;
		rendererGlow.sprite = fadedOutGlow;
	}
}
