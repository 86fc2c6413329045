/*
 * Defines the tutorial event kinds passed through TutorialManager.TutorialNotifier; the class has
 * no behaviour and only scopes the Type enum.
 */
using UnityEngine;

public class TutorialEvent : MonoBehaviour {
	
	public enum Type {
		SceneOpened,
		SceneReloaded,
		NameDismissed,
		ObjectLit,
		TargetLit,
		TargetActivated,
		StarLit,
		AntiTargetLit,
		AntiTargetActivated,
		ObjectUnlit,
		TargetUnlit,
		StarUnlit,
		AntiTargetUnlit,
		ProgressBarDisplayed,
		ProgressBarHidden,
		LevelSuccess,
		LevelFailed,
		HintMenuOpened,
		TutorialPanelClosed
	}
}
