/*
 * Gives this renderer the shared totem material that matches the colour of the GameLight on its
 * parent.
 */
using UnityEngine;

public class IdolMaterialSetter : MonoBehaviour
{
	GameLight gLight;
	
	void Start ()
	{
		gLight = transform.parent.GetComponent<GameLight>();
		Material mat = BuildParameters.instance.getLevelTotemMat(gLight.colour);
		renderer.sharedMaterial = mat;
	}
	
	public void UpdateMaterial() {
		// gLight is set only in Start, so calls made before Start do nothing.
		if (gLight) {
			Material mat = BuildParameters.instance.getLevelTotemMat(gLight.colour);
			renderer.sharedMaterial = mat;
		}
	}	
}
