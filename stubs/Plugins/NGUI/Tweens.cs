// Stand-in for NGUI's UITweener, TweenPosition, TweenAlpha, TweenScale and TweenRotation. It is not NGUI:
// only the members the game calls, written from the callers. A tween moves its factor over its duration
// in Update (unscaled time unless ignoreTimeScale is off), after its delay, and when it is done it
// disables itself and runs onFinished once.
using System.Collections.Generic;
using UnityEngine;

public class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor = 0f;
	float mDirection = 1f;
	bool mStarted = false;
	float mStartTime = 0f;

	void Update()
	{
		float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? RealTime.time : Time.time;
		// The tween counts from the frame before its first update, so it moves in that update.
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = time - delta + delay;
		}
		if (time <= mStartTime)
			return;

		mFactor += (duration > 0f ? 1f / duration : 1000f) * mDirection * Mathf.Min(delta, time - mStartTime);

		if (style == Style.Loop)
		{
			if (mFactor > 1f || mFactor < 0f)
				mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 2f - mFactor;
				mDirection = -mDirection;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mDirection = -mDirection;
			}
		}

		// The small margin keeps float sums such as 30 x (1/30) from needing one more frame.
		if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f - 1e-4f : mFactor <= 1e-4f))
		{
			mFactor = mDirection > 0f ? 1f : 0f;
			Sample(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else
			Sample(mFactor, false);
	}

	// Applies the tween at the given factor (0 = start, 1 = end). A curve with no keys reads as a line.
	public void Sample(float factor, bool isFinished)
	{
		float f = Mathf.Clamp01(factor);
		if (animationCurve != null && animationCurve.keys.Length > 0)
			f = animationCurve.Evaluate(f);
		OnUpdate(f, isFinished);
	}

	protected virtual void OnUpdate(float factor, bool isFinished)
	{
	}

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	// Back to the start of the current direction; the delay counts again from the next frame.
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection > 0f ? 0f : 1f;
		Sample(mFactor, false);
	}

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.duration = duration;
		comp.enabled = true;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	// A tween given no range holds the object where it is (as one freshly added in the editor).
	void Awake()
	{
		if (from == to)
			from = to = transform.localPosition;
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = from + (to - from) * factor;
	}

	// Tweens the object from where it is to pos over the duration (none: done on its first update).
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		return comp;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	void Awake()
	{
		UIRect rect = GetComponent<UIRect>();
		if (from == to && rect != null)
			from = to = rect.alpha;
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null)
			rect.alpha = from + (to - from) * factor;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	void Awake()
	{
		if (from == to)
			from = to = transform.localScale;
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localScale = from + (to - from) * factor;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	void Awake()
	{
		if (from == to)
			from = to = transform.localEulerAngles;
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Euler(from + (to - from) * factor);
	}
}
