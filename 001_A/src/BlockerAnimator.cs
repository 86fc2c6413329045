/*
 * Fires the animator's "Breaker" trigger at random intervals of minTime to maxTime seconds,
 * choosing a new interval each time it fires.
 */
using UnityEngine;

public class BlockerAnimator : MonoBehaviour {

	Animator animator;
	
	float breakTime;
	void Start() {
		animator = GetComponent<Animator>();
		
		if(animator == null) {
			Debug.LogError("BlockerAnimator: animator could not be found");
		}
		
		breakTime = Time.time+Random.Range(minTime, maxTime);
	}
	
	public float minTime = 10;
	public float maxTime = 30;
	void Update() {
		if(breakTime-Time.time < 0) {
			breakTime = Time.time+Random.Range(minTime, maxTime);
			animator.SetTrigger("Breaker");
		}
	}
}
