using UnityEngine;

//This script is used to centre a game object
public class CentreGameObject : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		//The transform is simply set to zero to ensure that it is centred in its parent.
		transform.localPosition = Vector3.zero;
	}
}
