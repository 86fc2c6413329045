/*
 * Switches a mirror's base, pivot and mirror sprites between their starting sprites and faded
 * versions. It uses a separate faded mirror sprite when MirrorBase marks the mirror double-sided.
 */
using UnityEngine;

[RequireComponent(typeof(MirrorBase))]
public class GhostRendererMirror : GhostRenderer
{
	public Sprite fadedOutBase;
	public Sprite fadedOutPivot;
	public Sprite fadedOutMirror;
	public Sprite fadedOutMirrorDouble;
	
	private Sprite defaultBase;
	private Sprite defaultPivot;
	private Sprite defaultMirror;
	
	public SpriteRenderer rendererBase;
	public SpriteRenderer rendererPivot;
	public SpriteRenderer rendererMirror;
	
	private MirrorBase mirrorBase;
	
	void Awake()
	{
		mirrorBase = GetComponent<MirrorBase>();
	}
	
	void Start()
	{
		defaultBase = rendererBase.sprite;
		defaultPivot = rendererPivot.sprite;
		defaultMirror = rendererMirror.sprite;
	}
	
	public override void SetSolid()
	{
		rendererBase.sprite = defaultBase;
		rendererPivot.sprite = defaultPivot;
		rendererMirror.sprite = defaultMirror;
	}
	
	public override void SetGhost()
	{
		rendererBase.sprite = fadedOutBase;
		rendererPivot.sprite = fadedOutPivot;
		// isDoubleSided is read on each call, so a mirror changed to double-sided gets the
		// matching faded sprite the next time it turns ghost.
		rendererMirror.sprite = (mirrorBase.isDoubleSided) ? fadedOutMirrorDouble : fadedOutMirror;
	}
}
