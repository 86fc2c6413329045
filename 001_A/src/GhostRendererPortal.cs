/*
 * Switches a portal's base, pivot and portal sprites between solid and faded versions. Unlike the
 * other ghost renderers, it keeps a double-sided sprite for both states and picks one by
 * PortalBase.isDoubleSided on each call.
 */
using UnityEngine;

[RequireComponent(typeof(PortalBase))]
public class GhostRendererPortal : GhostRenderer
{
	public Sprite fadedOutBase;
	public Sprite fadedOutPivot;
	public Sprite fadedOutPortal;
	public Sprite fadedOutPortalDouble;
	
	private Sprite defaultBase;
	private Sprite defaultPivot;
	private Sprite defaultPortal;
	private Sprite defaultPortalDouble;
	
	public SpriteRenderer rendererBase;
	public SpriteRenderer rendererPivot;
	public SpriteRenderer rendererPortal;
	
	private PortalBase portalBase;
	
	void Awake()
	{
		portalBase = GetComponent<PortalBase>();
	}
	
	void Start()
	{
		defaultBase = rendererBase.sprite;
		defaultPivot = rendererPivot.sprite;
		defaultPortal = rendererPortal.sprite;
		// The double-sided solid sprite is taken from PortalBase.doublePortal rather than from the
		// renderer, so SetSolid can restore either shape.
		defaultPortalDouble = portalBase.doublePortal;
	}
	
	public override void SetSolid()
	{
		rendererBase.sprite = defaultBase;
		rendererPivot.sprite = defaultPivot;
		rendererPortal.sprite = (portalBase.isDoubleSided) ? defaultPortalDouble : defaultPortal;
	}
	
	public override void SetGhost()
	{
		rendererBase.sprite = fadedOutBase;
		rendererPivot.sprite = fadedOutPivot;
		rendererPortal.sprite = (portalBase.isDoubleSided) ? fadedOutPortalDouble : fadedOutPortal;
	}
}
