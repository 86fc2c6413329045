/*
 * Slides this object's camera along x and z by animation curves as the scene enters and leaves. It
 * uses real time so it keeps running while timeScale is 0. Curve values are in screen units:
 * Update scales them by twice the orthographic size and, horizontally, by the aspect ratio. It
 * moves the associated panel's anchors by the same values times guiMultiplier. Each transition
 * stops once the latest final key time of its curves has passed.
 */
using UnityEngine;

public class TransitionSlideCamera : SceneTransition {
	
	public AnimationCurve curveInHorizontal;
	public AnimationCurve curveInVertical;
	public AnimationCurve curveOutHorizontal;
	public AnimationCurve curveOutVertical;
	public float movementMultiplier = 1.0f;
	public float guiMultiplier = 0.94f;
	public UIPanel associatedPanel;
	
	TransitionType transitionType;
	
	Vector3 initialPosition;
	
	bool initialPositionSaved;
	float runningTimeCount;
	float transitionInDuration;
	float transitionOutDuration;
	
	enum TransitionType {
		NONE,
		IN,
		OUT
	}
	
	public override float TimeIn()
	{
		// The duration is the later final key time of the two curves, so final keys at 0.4 and 0.6
		// give 0.6; curves with no keys add nothing.
		float duration = 0;
		
		if (curveInHorizontal.length > 0)
			duration = Mathf.Max(duration, curveInHorizontal.keys[curveInHorizontal.keys.Length - 1].time);
		if (curveInVertical.length > 0)
			duration = Mathf.Max(duration, curveInVertical.keys[curveInVertical.keys.Length - 1].time);
		
		return duration;
	}
	
	public override float TimeOut()
	{
		float duration = 0;
		
		if (curveOutHorizontal.length > 0)
			duration = Mathf.Max(duration, curveOutHorizontal.keys[curveOutHorizontal.keys.Length - 1].time);
		if (curveOutVertical.length > 0)
			duration = Mathf.Max(duration, curveOutVertical.keys[curveOutVertical.keys.Length - 1].time);
		
		return duration;
	}
	
	// Use this for initialization
	void OnEnable () {
		// The resting position is captured only on the first enable, so every later slide is
		// measured from that same point.
		if (!initialPositionSaved) {
			initialPosition = transform.position;
			initialPositionSaved = true;
		}
		
		runningTimeCount = Time.realtimeSinceStartup;
		
		transitionType = TransitionType.IN;
		transitionInDuration = TimeIn();
		// Calling Update at once places the camera at the curve's start on this frame.
		Update();
	}
	
	public override void TransitionOut()
	{
		runningTimeCount = Time.realtimeSinceStartup;
		
		transitionType = TransitionType.OUT;
		transitionOutDuration = TimeOut();
		Update ();
	}
	
	// Update is called once per frame
	void Update () {
		float time = Time.realtimeSinceStartup - runningTimeCount;
		
		Vector3 pos = Vector3.zero;
		
		switch (transitionType) {
		case TransitionType.NONE:
			break;
				
		case TransitionType.IN:
			if (curveInHorizontal != null)
				pos.x = curveInHorizontal.Evaluate(time);
			if (curveInVertical != null)
				pos.z = curveInVertical.Evaluate(time);
			if (time > transitionInDuration) {
				transitionType = TransitionType.NONE;
				// Finishing the in slide resets the anchors to zero offset; the panel block below
				// is then skipped because the type is NONE.
				Anchor(Vector2.zero);
			}
			break;
				
		case TransitionType.OUT:
			if (curveOutHorizontal != null)
				pos.x = curveOutHorizontal.Evaluate(time);
			if (curveOutVertical != null)
				pos.z = curveOutVertical.Evaluate(time);
			if (time > transitionOutDuration) transitionType = TransitionType.NONE;
			break;
		}
		
		if (associatedPanel != null && transitionType != TransitionType.NONE) {
			Vector2 panelMovement = Vector2.zero;
			panelMovement.x = pos.x * movementMultiplier * guiMultiplier; 
			// The panel's vertical offset runs opposite to the camera's z offset.
			panelMovement.y = -pos.z * movementMultiplier * guiMultiplier;
			Anchor(panelMovement);
		}
		
		// With aspect scaling, x = 1 is one screen width. On a 16:9 screen with orthographic size
		// 5 and multiplier 1, it moves 16/9 * 10, about 17.8 units, the visible width.
		pos.x *= (float)Screen.width/(float)Screen.height;
		transform.position = initialPosition + (pos * camera.orthographicSize * 2 * movementMultiplier);
	}
	
	void Anchor(Vector2 offset)
	{
		if (associatedPanel == null) return;
		
		foreach (UIAnchor anchor in associatedPanel.GetComponentsInChildren<UIAnchor>()) {
			anchor.relativeOffset = offset;
		}
	}
}
