/*
 * SceneTransition is the common contract for scene transitions: each reports in and out durations
 * and starts an exit. TransitionAnimation fulfils it with legacy Animation clips. The in clip
 * restarts forward on enable, and TransitionOut plays the out clip either forward from the start
 * or backward from the end.
 */
using UnityEngine;

public abstract class SceneTransition : MonoBehaviour
{
	public abstract float TimeIn();
	public abstract float TimeOut();
	public abstract void TransitionOut();
}

public class TransitionAnimation : SceneTransition
{    
	public Animation objectToAnimate;
	public AnimationClip tweenInAnimation;
	public AnimationClip tweenOutAnimation;
	public bool reverseTweenOutAnimation = false;

	public override float TimeIn()
    {
        // The clip length is returned without regard to the state's speed, so a changed speed
        // changes the real duration.
        return tweenInAnimation.length;
    }
    
    public override float TimeOut()
    {
        return tweenOutAnimation.length;
    }
	
	private void OnEnable()
	{
		AnimationState state = objectToAnimate[tweenInAnimation.name];
        // Taking the absolute value undoes a negative speed left by a reversed out transition that
        // used the same clip.
        state.speed = Mathf.Abs(state.speed);
        state.normalizedTime = 0f;
        state.enabled = true;
        state.weight = 1f;
	}
	
	public override void TransitionOut()
	{
		AnimationState state = objectToAnimate[tweenOutAnimation.name];
        state.enabled = true;
        state.weight = 1f;
        if (reverseTweenOutAnimation)
        {
            // A negative speed starting at normalized time 1 plays the clip from its end back to
            // its start.
            state.speed = -Mathf.Abs(state.speed);
            state.normalizedTime = 1f;
        }
        else
        {
            state.speed = Mathf.Abs(state.speed);
            state.normalizedTime = 0f;
        }
	}
}
