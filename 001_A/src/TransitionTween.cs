/*
 * Tweens this object's local position between the relativeFrom and relativeTo offsets around its
 * resting position. Enabling jumps to the from offset and tweens to the to offset. TransitionOut
 * tweens back. Each direction has its own curve, duration and delay, and each finished tween
 * component is destroyed.
 */
using UnityEngine;

public class TransitionTween : SceneTransition {
	
	public Vector3 relativeFrom;
	public Vector3 relativeTo;
	
	public AnimationCurve curveIn;
	public AnimationCurve curveOut;
	public float durationIn;
	public float durationOut;
	public float delayIn;
	public float delayOut;
	
	/// <summary>
	/// Vector3.one marks the resting position as not yet captured; OnEnable records the real local
	/// position the first time it runs.
	/// </summary>
	Vector3 initialPosition = Vector3.one;
	
	public override float TimeIn()
	{
		return durationIn + delayIn;
	}
	
	public override float TimeOut()
	{
		return durationOut + delayOut;
	}
	
	public void DestroyTweenPositionWhenFinished()
	{
		Destroy (GetComponent<TweenPosition>());
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.Invalidate(true);
	}
	
	public void DisableAndDestroyTweenPositionWhenFinished()
	{
		DestroyTweenPositionWhenFinished();
	}
	
	// Use this for initialization
	void OnEnable () {
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) {
			widget.UpdateAnchors();
			widget.UpdateAnchors();
		}
		if (initialPosition == Vector3.one) {
			initialPosition = transform.localPosition;
		}
		transform.localPosition = initialPosition + relativeFrom;
		if (widget != null) {
			// The left and right anchors' absolute offsets are shifted by the from x offset,
			// truncated to an int.
			GetComponent<UIRect>().leftAnchor.absolute += (int)relativeFrom.x;
			GetComponent<UIRect>().rightAnchor.absolute += (int)relativeFrom.x;
		}
		
		TransitionIn();
	}
	
	/// <summary>
	/// Replaces the resting position with offset and restarts the in tween from it.
	/// </summary>
	public void SetInitialOffset(Vector3 offset)
	{
		initialPosition = offset;
		transform.localPosition = initialPosition + relativeFrom;	
		TransitionIn();
	}
	
	void TransitionIn()
	{
		// The tween runs to the resting position plus relativeTo, starting after delayIn.
		TweenPosition tween = TweenPosition.Begin(gameObject, durationIn, initialPosition + relativeTo);
		tween.animationCurve = curveIn;
		tween.delay = delayIn;
		EventDelegate.Add(tween.onFinished, DestroyTweenPositionWhenFinished);
	}
	
	public override void TransitionOut()
	{
		// Snapping to the to offset first makes the out tween start from the end point of the in
		// tween, even if that tween had not finished.
		transform.localPosition = initialPosition + relativeTo;
		TweenPosition tween = TweenPosition.Begin(gameObject, durationOut, initialPosition + relativeFrom);
		tween.animationCurve = curveOut;
		tween.delay = delayOut;
		
		EventDelegate.Add(tween.onFinished, DisableAndDestroyTweenPositionWhenFinished);
	}
}
