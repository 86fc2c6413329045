/*
 * Saves each child mesh's starting material colour in Awake, so the congratulations tint can be
 * applied and later undone by restoring those saved colours.
 */
using UnityEngine;

public class BackgroundSwitch : MonoBehaviour
{
	public ThemeSelect.ThemeId thisTheme = ThemeSelect.ThemeId.None;
	public bool canSubAnimatiorPlay = false;
	
	[HideInInspector] public Animator animator = null;		// hide the field in inspector as we wont really use it
	
	private MeshRenderer[] meshRenderers = null;
	Color[] originalTints = null;
	
	void Awake()
	{
		meshRenderers = GetComponentsInChildren<MeshRenderer>();
		animator = GetComponent<Animator>();
		// originalTints is indexed in step with meshRenderers, so ApplyDefaultTint relies on the
		// set of child renderers not changing after Awake.
		originalTints = new Color[meshRenderers.Length];
		for (int i = 0; i < originalTints.Length; ++ i)
		{
			originalTints[i] = meshRenderers[i].material.color;
		}
	}
	
	public void ApplyCongratulationsPanelTint()
	{
		foreach (MeshRenderer meshRenderer in meshRenderers)
		{
			meshRenderer.material.color = GameParameters.instance.congratulationsBackgroundTint;
		}
	}
	
	public void ApplyDefaultTint()
	{
		for (int i = 0; i < originalTints.Length; ++ i)
		{
			meshRenderers[i].material.color = originalTints[i];
		}
	}
}
