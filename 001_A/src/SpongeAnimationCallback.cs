/*
 * Starts and stops the breath-out and breath-in particle systems. It also applies the stored
 * colour to both particle materials and to the "_Color" of every sprite renderer listed.
 */
using UnityEngine;

public class SpongeAnimationCallback : MonoBehaviour {

  [HideInInspector]
  public Color colour;

  public ParticleSystem _particleSystemOut;
  public ParticleSystem _particleSystemIn;
  public SpriteRenderer[] spriteRenderers;

  public void PlayBreathOut() { _particleSystemOut.Play(); }
  public void StopBreathOut() { _particleSystemOut.Stop(); }
  public void PlayBreathIn() { _particleSystemIn.Play(); }
  public void StopBreathIn() { _particleSystemIn.Stop(); }

  public void UpdateColour() {
    _particleSystemOut.renderer.material.color = colour;
    _particleSystemIn.renderer.material.color = colour;

    foreach ( SpriteRenderer spriteRenderer in spriteRenderers )
      spriteRenderer.material.SetColor( "_Color", colour );
  }

  /// <summary>
  /// Takes the colour of the light-cavity material for GameLight.LightColour.None, then pushes it
  /// to all renderers through UpdateColour.
  /// </summary>
  public void ResetColour() {
    colour = BuildParameters.instance.getLightCavityMat( GameLight.LightColour.None ).color;
    UpdateColour();
  }
}
