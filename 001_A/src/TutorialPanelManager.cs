/*
 * Shows one tutorial panel at a time and pushes the Tutorial scene so the back button can close
 * it. Every panel starts hidden; ShowPanel hides them all, then enables the one at the id's index.
 */
using UnityEngine;

public class TutorialPanelManager : MonoBehaviour {
	
	static TutorialPanelManager _instance;
	
	public static TutorialPanelManager instance {
		get {
			if (_instance == null)
				_instance = (TutorialPanelManager)FindObjectOfType(typeof(TutorialPanelManager));
			return _instance;
		}
	}
	
	/// <summary>
	/// Ordered to match TutorialPanelID, so id n selects element n; Tut10Hint uses element 9.
	/// </summary>
	public UIWidget[] tutorialPanels;

	public enum TutorialPanelID
	{
		Tut01MoveLight = 0,
		Tut02LightBaby,
		Tut03ProgressBar,
		Tut04Stars,
		Tut05MultiTargets,
		Tut06Pits,
		Tut07ColouredTargets,
		Tut08ColourMixing,
		Tut09BlockerMove,
		Tut10Hint,
		Tut11MirrorRotate,
		Tut12MirrorMove,
		Tut13AntiTarget,
		Tut14Switch,
		Tut153Colours,
		Tut16Lens,
		Tut17HintBox,
		Tut18HintMirror,
		Tut19PressurePads,
		Tut20ChargerMove,
		Tut21ChargerTarget,
		Tut22ChargerHit,
		Tut23HintCharger,
		Tut24HintOrder,
		Tut25Trial,
		Tut26Tutorial,
		Tut27GhostLight,
		Tut28GhostDeactivation,
		Tut29BlockersLightAll,
		Tut30MirrorReflectLightAll,
		Tut31TwoLightsGhost,
		Tut32PressurePadGhost,
		Tut33GhostLightSwitch,
		Tut34GhostBlockers,
		Tut35MoveThroughGhostObjects,
		Tut36GhostMirrorRotateNotMove,
		Tut37LensesGhostLight,
		Tut38GhostLensesActivation,
		Tut39SpongeLight,
		Tut40SpongeLightLens,
		Tut41GhostLightSpongeWipe,
		Tut42ChargerTarget,
		Tut43ChargerMove,
		Tut44ChargerHit,
		Tut45ChargerDeactivation,
		Tut46ChargerCollideCharging,
	}
	
	void Awake()
	{
		foreach (UIWidget widget in tutorialPanels) {
			widget.gameObject.SetActive(false);
		}
	}
	
	public void ShowPanel(TutorialPanelID panel) {
		foreach (UIWidget widget in tutorialPanels) {
			widget.gameObject.SetActive(false);
		}
		
		// An id past the array's end throws IndexOutOfRangeException after all panels have already
		// been hidden.
		tutorialPanels[(int)panel].gameObject.SetActive(true);
		
		// Pushing the Tutorial scene is what lets the back button pop it and send the panel-closed
		// event.
		UISwitchManager.instance.PushScene(UISwitchManager.Scene.Tutorial, false);
	}
}
