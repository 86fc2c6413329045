/*
 * Sends Activate or Deactivate to each non-null target, shows or hides the on-state sprite, and
 * plays the switch-on or switch-off sound. Every call with true increments LevelManager's
 * activation count.
 */
using UnityEngine;

public class Switch : MonoBehaviour {
	public SpriteRenderer onState;

	public LevelObject[] targets;

	private bool doSound;

	/// <summary>
	/// The first SetState runs while doSound is still false, so resetting to off at start makes no
	/// sound.
	/// </summary>
	private void Start() {
		SetState(false);

		doSound = true;
	}
		
	public void SetState(bool state)
	{
		foreach(LevelObject target in targets)
		{
			if(target == null)
				continue;

			if(state == true)
			{
				target.Activate();
			}
			else
			{
				target.Deactivate();
			}
		}

		onState.gameObject.SetActive(state);

		if(state && doSound) {
			AudioManager.instance.PlayOneShot(gameObject, GameParameters.instance.switchOn);
		}
		else if(doSound) {
			AudioManager.instance.PlayOneShot(gameObject, GameParameters.instance.switchOff);
		}

		// Counts each call with true, including repeated calls while the switch is already on.
		if(state)
			LevelManager.instance.switchesActivated++;
	}
}
