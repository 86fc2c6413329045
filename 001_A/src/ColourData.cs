/*
 * Asset that holds the colour lookup texture, the luminance colour and the per-colour lens, totem,
 * target, particle and UI materials.
 */
using UnityEngine;

[System.Serializable]
public class ColourData : ScriptableObject {
	public Texture2D lookupTexture;
	public Color luminanceColour;
	public Material tintLensRed;
	public Material tintLensGreen;
	public Material tintLensBlue;
	public Material tintLensGhost;
	public Material tintLensAbsorber;
	
	public Material[] totemMaterials;
	public Material[] targetMaterials;
	public Material[] lightParticles;
	public Material[] uiMaterials;
}
