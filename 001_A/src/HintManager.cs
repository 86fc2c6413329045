/*
 * Tracks the HintScript objects registered for the current level, highlights the hint the player
 * taps, and animates a hint button to prompt the player. Update runs the button animation, records
 * the last level that is not "EmptyBackground", then sends taps to the hint-select check or, when
 * nothing is being dragged, to the highlight check. OnLevelWasLoaded stores each hint's Hidden()
 * state before Reset clears the list, so RegisterHint can re-show hints by registration order when
 * the same level loads again.
 */
using UnityEngine;
using System.Collections.Generic;

public class HintManager : MonoBehaviour {
	
	private static HintManager _instance;

	/// <summary>
	/// Finds the scene's HintManager on first use and caches it; this is null if the scene has
	/// none.
	/// </summary>
	public static HintManager instance {
		get
        {
            if(_instance == null)
				_instance = GameObject.FindObjectOfType<HintManager>();
			return _instance;
        }
	}

	/// <summary>
	/// buttonTranform needs a TweenRotation on itself and a TweenAlpha in its children, or the
	/// lines after each lookup throw.
	/// </summary>
	void Awake() {
		buttonTween = buttonTranform.GetComponent<TweenRotation>();
		buttonTween.enabled = false;
		buttonAlpha = buttonTranform.GetComponentInChildren<TweenAlpha>();
		buttonAlpha.gameObject.SetActive(false);
	}
	
	public GameObject hintArrowsPrefab;
	public Color highlightColour;
	public Color lowlightColour;
	public Transform buttonTranform;
	
	TweenRotation buttonTween;
	TweenAlpha buttonAlpha;
	
	private List<HintScript> hints = new List<HintScript>();
	
	/// <summary>
	/// Hidden() state of each hint at the last level load, indexed by registration order.
	/// </summary>
	private List<bool> oldHintsUsed = new List<bool>();
	/// <summary>
	/// Counts consecutive loads of the same level; at 2 it starts the button prompt once and is
	/// reset to 0.
	/// </summary>
	private int attemptScene;
	private int lastHintsUsed;
	
	private int previousLevel;
	private int lastLevel;
	
	public bool tutorialHints = false;
	public bool tutoriaForced = false;
	
	/// <summary>
	/// -1 means no button animation is running.
	/// </summary>
	private float lastButtonAnimTime = -1;
	/// <summary>
	/// Start time of the prompt delay, set on each level load and each time the first-hint prompt
	/// fires.
	/// </summary>
	private float lastHintUsed = -1;
	
	private HintScript activeHint;
	
	void Update() {
		UpdateButtonAnimation();
		
		// Skipping "EmptyBackground" keeps lastLevel on the real level, so OnLevelWasLoaded can
		// detect a reload.
		if(Application.loadedLevelName != "EmptyBackground")
			lastLevel = Application.loadedLevel;

		if(UISwitchManager.instance.currentScene == UISwitchManager.Scene.HintSelect) {
			CheckHintSelectTouch();
		}
		else if(DragManager.instance.GetActiveGameObject() == null) {
			CheckHintTouch();
		}
		else {
			// While an object is being dragged, no hint stays active.
			activeHint = null;
		}
	}
		
	void CheckHintTouch() {
		HintScript selectHint = null;

		Touch[] touches = Input.touches;
		for(int i=0; i<touches.Length; i++) {
			Touch t = touches[i];
			if(!t.isTap())
				continue;

			if(Camera.main == null)
				break;
			
			if(t.phase == TouchPhase.Canceled || t.phase == TouchPhase.Ended)
				return; // the user let go of this touch before it was recognised as a tap.

			Ray ray = Camera.main.ScreenPointToRay(t.position);
			RaycastHit2D hit = Physics2D.GetRayIntersection(ray, 25f);
			Vector2 pos = hit.point;

			float closest = float.MaxValue;
			foreach(HintScript hint in hints) {
				Vector2 vector = (Vector2)hint.transform.position - pos;
				float sqrMag = vector.sqrMagnitude;
				// Keeps the nearest active hint within a squared distance of 0.5, about 0.71
				// units: a hint 0.6 units away (0.36) qualifies, one 0.8 away (0.64) does not.
				// closest restarts for each touch, so a later tap's pick replaces an earlier one.
				if(hint.gameObject.activeSelf && sqrMag < closest && sqrMag <= 0.5f) {
					closest = sqrMag;
					selectHint = hint;
				}
			}
		}

		if(selectHint != null) {
			if(selectHint.HasHints() && !selectHint.Hidden()) {
				activeHint = selectHint;
			}
		}
		else if(touches.Length > 0) {
			activeHint = null;
			SetActiveHint(null);
		}

		// Re-applied every frame so the highlight stays on the active hint.
		if(activeHint != null) {
			SetActiveHint(activeHint);
		}
	}
	
	void CheckHintSelectTouch() {
		HintScript selectHint = null;

		Touch[] touches = Input.touches;
		for(int i=0; i<touches.Length; i++) {
			Touch t = touches[i];
			if(!t.isTap())
				continue;

			if(Camera.main == null)
				break;
			
			if(t.phase == TouchPhase.Canceled || t.phase == TouchPhase.Ended)
				return; // the user let go of this touch before it was recognised as a tap.

			Ray ray = Camera.main.ScreenPointToRay(t.position);
			RaycastHit2D hit = Physics2D.GetRayIntersection(ray, 25f);
			Vector2 pos = hit.point;

			float closest = float.MaxValue;
			foreach(HintScript hint in hints) {
				Vector2 vector = (Vector2)hint.transform.position - pos;
				float sqrMag = vector.sqrMagnitude;
				if(hint.gameObject.activeSelf && sqrMag < closest && sqrMag <= 0.5f) {
					closest = sqrMag;
					selectHint = hint;
				}
			}
		}		

		// Only a visible hint that has hints and reports Hidden() is shown; the arrows then fade
		// and the select scene is popped.
		if(selectHint != null) {
			if(selectHint.HintVisible()) {
				if(selectHint.HasHints()) {
					if(selectHint.Hidden()) {
						selectHint.ShowHints();
						FadeArrows();
						UISwitchManager.instance.PopScene(false, UISwitchManager.Scene.None);
					}
				}
			}
		}
	}
	
	void OnLevelWasLoaded(int level) {
		tutorialHints = false;
		tutoriaForced = false;
		
		lastHintsUsed = 0;
		
		// Filled before Reset clears hints, because RegisterHint reads it while the new level
		// registers.
		oldHintsUsed.Clear();
		foreach(HintScript hint in hints) {
			oldHintsUsed.Add(hint.Hidden());
		}

		if(Application.loadedLevelName != "EmptyBackground")
			Reset();
		
		// lastLevel still holds the level shown before this load.
		if(lastLevel == Application.loadedLevel)
			attemptScene++;
		else
			attemptScene = 0;

		lastHintUsed = Time.time;
		
		// Kept so RegisterHint can tell whether this load repeats the previous level.
		previousLevel = lastLevel;
	}
	
	public void Reset() {
		hints.Clear();
			
		buttonTween.enabled = false;
		buttonAlpha.gameObject.SetActive(false);

		buttonTranform.localRotation = Quaternion.identity;
		lastButtonAnimTime = -1;
	}
	
	void UpdateButtonAnimation() {
		bool dontForceHints = (Time.time - DragManager.instance.lastTouchTime) > 30f;
		bool tooManyAttempts = attemptScene == 2;
		bool firstHint = (Time.time - lastHintUsed) > Bootstrap.hintPromptDelayStatic;
		
		int hintsUsed = getHintsUsed();
		// True when the used count fell since the previous frame.
		bool hintUsedSinceFirstAttempt = hintsUsed < lastHintsUsed;
		lastHintsUsed = hintsUsed;
		
		// True once the animation has run over 7 seconds and the player touched within the last
		// second.
		bool tooManyButtonAnimations = lastButtonAnimTime > 0 && (Time.time - lastButtonAnimTime) > 7f && (Time.time - DragManager.instance.lastTouchTime) < 1f;
		
		// The stop branch takes priority, and with no used hints the button never animates.
		if(tooManyButtonAnimations || hintUsedSinceFirstAttempt || hintsUsed == 0) {
			buttonTween.enabled = false;
			buttonAlpha.gameObject.SetActive(false);
			
			buttonTranform.localRotation = Quaternion.identity;
			lastButtonAnimTime = -1;
		}
		else if(dontForceHints || tooManyAttempts || firstHint) {
			if(tooManyAttempts) {
				attemptScene = 0;
			}
			
			if(firstHint) {
				lastHintUsed = Time.time;
			}
			
			// Starting only when disabled keeps the tween from restarting every frame.
			if(!buttonTween.enabled) {
				buttonTween.enabled = true;
				buttonTween.ResetToBeginning();
				buttonTween.PlayForward();

				lastButtonAnimTime = Time.time;
				
				buttonAlpha.gameObject.SetActive(true);
			}
		}
	}

	public void RegisterHint(HintScript hint) {
		hints.Add(hint);
		
		// On a reload, the nth registered hint is shown again if its stored Hidden() state was
		// false, which relies on hints registering in the same order.
		if(previousLevel == Application.loadedLevel && oldHintsUsed.Count >= hints.Count) {
			if(oldHintsUsed[hints.Count-1] == false)
				hint.ShowHints();
		}
	}
	
	public void CreateArrows() {
		foreach(HintScript hint in hints) {
			hint.ShowOverride(hintArrowsPrefab);
		}
	}

	public void FadeArrows() {
		foreach(HintScript hint in hints) {
			hint.HideOverride();
		}
	}
	
	public void SetActiveHint(HintScript hint) {
		if(Application.loadedLevelName == "EmptyBackground")
			return;

		// Passing null removes the highlight from every hint.
		foreach(HintScript h in hints) {
			h.Highlight(h == hint);
		}
	}
	
	public int getNumHints() {
		return hints.Count;
	}
	
	public int getHintsUsed() {
		int hintsUsed = 0;
		foreach(HintScript hint in hints) {
			if(hint.HasHints()) {
				if(hint.Hidden())
					hintsUsed++;
			}
		}
		return hintsUsed;
	}
	
}
