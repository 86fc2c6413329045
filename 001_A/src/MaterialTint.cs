/// <summary>
/// At start, tints each listed renderer's material with the congratulations background colour from
/// GameParameters, and logs an error and skips tinting when no array is assigned.
/// </summary>
public class MaterialTint : UnityEngine.MonoBehaviour {
    public UnityEngine.MeshRenderer[] meshRenderersToEffect;

    private void Start() {
        if(this.meshRenderersToEffect == null) {
            UnityEngine.Debug.LogError("You forgot to set MeshRenderers on UI Background for Congratulation Panels.");
            return;
        }
        foreach(UnityEngine.MeshRenderer meshRenderer in this.meshRenderersToEffect) {
            meshRenderer.material.color = GameParameters.instance.congratulationsBackgroundTint;
        }
    }
}
