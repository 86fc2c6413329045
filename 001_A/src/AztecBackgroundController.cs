/*
 * Fires a random bird animation trigger at random intervals between the min and max times, only
 * while the sibling BackgroundSwitch allows sub-animations; an overdue trigger waits and fires on
 * the first frame it is allowed.
 */
using UnityEngine;

public class AztecBackgroundController : MonoBehaviour {

	public Animator birdAnimator;
	
	public string[] animationTriggers;
	
	float trigger = -1.0f;
	
	BackgroundSwitch bga;
	
	public float minTimeBetweenAnimation = 5.0f;
	public float maxTimeBetweenAnimation = 15.0f;
	
	void Awake()
	{
		trigger = Time.time + Random.Range(minTimeBetweenAnimation, maxTimeBetweenAnimation);
		
		bga = GetComponent<BackgroundSwitch>();
	}
	
	void Update()
	{
		if (Time.time - trigger > 0.0f) {
			if (bga.canSubAnimatiorPlay) {
				// Integer Random.Range excludes the upper bound, so any index from 0 to Length-1
				// can be picked.
				string animationTrigger = animationTriggers[Random.Range(0,animationTriggers.Length)];
				
				birdAnimator.SetTrigger(animationTrigger);
				
				trigger = Time.time + Random.Range(minTimeBetweenAnimation, maxTimeBetweenAnimation);
			}
		}
	}
}
