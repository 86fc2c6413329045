/*
 * Makes a portal's ghost behaviour follow its paired portal. It counts as lit whenever the
 * partner's ghost object is lit, and after each update it tells its Animator whether the timer is
 * in the solid range.
 */
using UnityEngine;

[RequireComponent(typeof(PortalBase))]
public class GhostObjectPortal : GhostObject
{
	private PortalBase thisPortal;
	private GhostObject connectedPortal;
	private GhostObject connectedObject;
	private Animator animator;
	
	protected override void Awake()
	{
		base.Awake();
		GetVariables();
	}
	
	private void GetVariables()
	{
		thisPortal = GetComponent<PortalBase>();
		connectedObject = thisPortal.connectedPortal.GetComponent<GhostObject>();
		connectedPortal = connectedObject.GetComponent<GhostObject>();
		
		animator = GetComponent<Animator>();
	}
	
	public override bool LightingFilterAgent()
	{
		return connectedPortal.IsIlluminated;
	}
	
	public override void PostUpdate()
	{
		animator.SetBool("isPhasedIn", (timer <= fadePoint));
	}
}
