using UnityEngine;
using System.Collections;

public partial class UISwitchManager
{
	// Once the transition time has passed: hides the panel of a popped scene, then shows the new scene's panel and its scene objects.
	private IEnumerator ToggleObjectStateForTransition(Scene oldScene, Scene newScene, float transitionTime, bool popped)
	{
		if (transitionTime > 0f)
			yield return new WaitForSeconds(transitionTime);

		if (popped)
		{
			GameObject oldPanel = PanelForScene(oldScene);
			if (oldPanel != null)
				NGUITools.SetActive(oldPanel, false);
		}

		EnablePanelForScene(newScene);

		foreach (GameObject sceneObject in SceneObjectsForScene(newScene))
		{
			NGUITools.SetActive(sceneObject, true);
		}
	}

	// The first screen, with the menu background of its theme; What's new in its place when the flag is set,
	// as the theme screen's other buttons switch to their screens.
	void Start()
	{
		PushScene(Scene.ThemeSelect);
		if (displayWhatsNew)
			SwitchScene(Scene.WhatsNew, true);
		currentTheme = ThemeSelect.GetTheme();
		CreateBackground();
		TransitionInCurrentBackground();
	}

	// Hides a scene's panel at once, without a transition.
	private void DisableScene(Scene scene)
	{
		GameObject panel = PanelForScene(scene);
		if (panel != null)
			NGUITools.SetActive(panel, false);
	}
}
