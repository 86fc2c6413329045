/*
 * The progress bar's value sets how long every child tween lasts, so filling the bar speeds them
 * up.
 */
using UnityEngine;

public class Tutorial5 : MonoBehaviour
{
	/// <summary>
	/// Progress bar callback: sets the duration of all child tweens from the progress bar's current value.
	/// </summary>
	public void OnProgress()
	{
		UITweener[] tweens = GetComponentsInChildren<UITweener>();
		
		foreach (UITweener tween in tweens)
		{
			// A value of 0 gives 2 s, 1 gives 0.5 s, and 0.5 gives 1.25 s.
			tween.duration = Mathf.Lerp(2.0f, 0.5f, UIProgressBar.current.value);
		}
	}
}
