/*
 * Logs an error naming its GameObject as deprecated when the component starts.
 */
using UnityEngine;

public class DeprecatedObject : MonoBehaviour {

	private void Start () {
		Debug.LogError ( "'" + gameObject.name.ToString() + "' is a deprecated object! Please use the correct object from the Game_Aztec folder!" );
	}
}
