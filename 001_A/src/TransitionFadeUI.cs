/*
 * Cross-fades two panel sets over duration seconds. On enable the scene's panels follow the in
 * curve and the previous scene's panels get one minus that value. TransitionOut swaps the roles
 * and uses the out curve. Alpha stops changing once the duration has passed.
 */
using UnityEngine;

public class TransitionFadeUI : SceneTransition {
	
	public float duration = 0.5f;
	public AnimationCurve tweenInCurve = new AnimationCurve(new Keyframe[]{new Keyframe(0,0,0,1), new Keyframe(1,1,1,0)});
	public AnimationCurve tweenOutCurve = new AnimationCurve(new Keyframe[2]{new Keyframe(1,1,1,0), new Keyframe(0,0,0,1)});
	public UIPanel[] scenePanels;
	public UIPanel[] previousScenePanels;
	
	private float transitionTime;
	private TransitionType transitionType;
	
	enum TransitionType {
		NONE,
		IN,
		OUT
	}
	
	public override float TimeIn()
	{
		return duration;
	}
	
	public override float TimeOut()
	{
		return duration;
	}
	
	// Use this for initialization
	void OnEnable () {
		transitionType = TransitionType.IN;
		transitionTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if (transitionType == TransitionType.NONE) return;
		
		AnimationCurve curveToUse = transitionType == TransitionType.OUT ? tweenOutCurve : tweenInCurve;
		
		// Elapsed time is turned into a 0 to 1 fraction of the duration, so 0.25 s into 0.5 s
		// evaluates the curve at 0.5.
		float value = curveToUse.Evaluate(Mathf.Clamp01((Time.time - transitionTime)/duration));
		
		foreach (UIPanel panel in transitionType == TransitionType.OUT ? previousScenePanels : scenePanels) {
			panel.alpha = value;
		}
		
		value = 1 - value;
		foreach (UIPanel panel in transitionType == TransitionType.OUT ? scenePanels : previousScenePanels) {
			panel.alpha = value;
		}
		
		// The last frame still applies the curve at its clamped end before stopping, so panels
		// finish at their final alpha.
		if (Time.time >= transitionTime + duration) {
			transitionType = TransitionType.NONE;
		}
	}
	
	public override void TransitionOut()
	{
		transitionType = TransitionType.OUT;
		transitionTime = Time.time;
	}
}
