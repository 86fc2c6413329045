/*
 * Slides a UIAnchor's relative offset along animation curves when the object is enabled and when
 * TransitionOut is called. Each phase starts a real-time clock, and Update evaluates that phase's
 * horizontal and vertical curves against the elapsed time. Once the elapsed time passes the phase
 * duration, the state returns to NONE. After the in phase the offset is reset to zero; after the
 * out phase the GameObject is deactivated.
 */
using UnityEngine;

public class SlideAnchor : SceneTransition 
{
	public AnimationCurve curveInHorizontal;
	public AnimationCurve curveInVertical;
	public AnimationCurve curveOutHorizontal;
	public AnimationCurve curveOutVertical;
	public float movementMultiplier = 1f;
	private UIAnchor anchor;
	
	private SlideState state;
	private float startTime;
	private float inDuration;
	private float outDuration;
	
    /// <summary>
    /// The in duration is the latest final key time of the two in curves. Curves ending at 0.4 and
    /// 0.6 give 0.6, and a null or empty curve adds nothing.
    /// </summary>
    public override float TimeIn()
    {
        float duration = 0f;
        if (curveInHorizontal != null)
        {
            if (curveInHorizontal.length > 0)
            {
                duration = Mathf.Max(duration, curveInHorizontal.keys[curveInHorizontal.keys.Length - 1].time);
            }
        }
        if (curveInVertical != null)
        {
            if (curveInVertical.length > 0)
            {
                duration = Mathf.Max(duration, curveInVertical.keys[curveInVertical.keys.Length - 1].time);
            }
        }
        return duration;
    }
    
    public override float TimeOut()
    {
        float duration = 0f;
        if (curveOutHorizontal != null)
        {
            if (curveOutHorizontal.length > 0)
            {
                duration = Mathf.Max(duration, curveOutHorizontal.keys[curveOutHorizontal.keys.Length - 1].time);
            }
        }
        if (curveOutVertical != null)
        {
            if (curveOutVertical.length > 0)
            {
                duration = Mathf.Max(duration, curveOutVertical.keys[curveOutVertical.keys.Length - 1].time);
            }
        }
        return duration;
    }
					
	public bool IsTransitioning()
	{
		return state != SlideState.NONE;
	}
	
	private void OnEnable()
	{
		// Without a UIAnchor nothing starts, and Update returns early every frame.
		anchor = GetComponent<UIAnchor>();
		if (anchor != null)
		{
			// Real time since startup keeps the slide running even when Time.timeScale is zero.
			startTime = Time.realtimeSinceStartup;
			state = SlideState.IN;
			inDuration = TimeIn();
			// Calling Update at once applies the offset for time zero before the first frame is
			// drawn.
			Update();
		}
	}
	
	public override void TransitionOut()
	{
		startTime = Time.realtimeSinceStartup;
		state = SlideState.OUT;
		// The duration is stored here so the out phase can end even if the curves are changed
		// later.
		outDuration = TimeOut();
		Update();
	}
	
	private void Update()
	{
		if (anchor == null)
		{
			return;
		}

		float elapsed = Time.realtimeSinceStartup - startTime;
		// An axis whose curve is null stays at zero.
		Vector2 offset = Vector2.zero;
		switch (state)
		{
		    case SlideState.NONE:
		        break;
		    case SlideState.IN:
		        if (curveInHorizontal != null)
		        {
		            offset.x = curveInHorizontal.Evaluate(elapsed);
		        }
		        if (curveInVertical != null)
		        {
		            offset.y = curveInVertical.Evaluate(elapsed);
		        }
		        // Ending the phase needs a strictly greater elapsed time; the reset offset is not
		        // overwritten below because the state is already NONE.
		        if (elapsed > inDuration)
		        {
		            state = SlideState.NONE;
		            anchor.relativeOffset = Vector2.zero;
		        }
		        break;
		    case SlideState.OUT:
		        if (curveOutHorizontal != null)
		        {
		            offset.x = curveOutHorizontal.Evaluate(elapsed);
		        }
		        if (curveOutVertical != null)
		        {
		            offset.y = curveOutVertical.Evaluate(elapsed);
		        }
		        if (elapsed > outDuration)
		        {
		            state = SlideState.NONE;
		            // Deactivating the object ends the out phase, and a later enable starts the in
		            // phase again through OnEnable.
		            NGUITools.SetActive(gameObject, false);
		        }
		        break;
		}
		if (state != SlideState.NONE)
        {
            anchor.relativeOffset = offset;
        }
	}
	
	private enum SlideState
	{
		NONE,
		IN,
		OUT
	}
}
