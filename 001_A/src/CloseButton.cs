using UnityEngine;

public class CloseButton : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// need this to enable checkbox
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
