using UnityEngine;

public abstract class SceneTransition : MonoBehaviour
{
	public abstract float E();
	public abstract float F();
	public abstract void G();
}

public class TransitionAnimation : SceneTransition
{    
	public Animation objectToAnimate;
	public AnimationClip tweenInAnimation;
	public AnimationClip tweenOutAnimation;
	public bool reverseTweenOutAnimation = false;

	public override float E()
    {
        return tweenInAnimation.length;
    }
    
    public override float F()
    {
        return tweenOutAnimation.length;
    }
	
	private void OnEnable()
	{
		AnimationState state = objectToAnimate[tweenInAnimation.name];
        state.speed = Mathf.Abs(state.speed);
        state.normalizedTime = 0f;
        state.enabled = true;
        state.weight = 1f;
	}
	
	public override void G()
	{
		AnimationState state = objectToAnimate[tweenOutAnimation.name];
        state.enabled = true;
        state.weight = 1f;
        if (reverseTweenOutAnimation)
        {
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
