/*
 * Plays the finger hint the first time the player drags this mirror, then hides the finger once
 * the mirror's z rotation differs from its start by more than 10 degrees. After that the component
 * does nothing.
 */
using UnityEngine;

public class MirrorTutorial : MonoBehaviour {

	bool tutorialPlayed = false;
	bool finished = false;
	public Animator fingerController;
	float baseRotation;

	// Use this for initialization
	void Start () {
		baseRotation = transform.rotation.eulerAngles.z;
	}
	
	// Update is called once per frame
	void Update () {
		if (finished)
			return;
		
		if (tutorialPlayed) {
			//If rotated
			if (Mathf.Abs(transform.rotation.eulerAngles.z - baseRotation) > 10) {
				fingerController.gameObject.SetActive(false);
				finished = true;
			}
			return;
		}
			
		if (DragManager.instance.GetActiveGameObject() == gameObject) {
			fingerController.SetTrigger("MirrorTutorial");
			tutorialPlayed = true;
		}
	}
}
