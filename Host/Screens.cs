// The stand-in for a renderer: describes what a player would see, as text: the UISwitchManager scene
// stack, the active panels, the texts of their active labels and the names of their active sprites, and
// the pieces of a level.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Screens
{
	public static string Describe()
	{
		StringBuilder text = new StringBuilder();
		UISwitchManager switcher = UISwitchManager.instance;
		text.AppendLine("level: " + Application.loadedLevelName);
		if (switcher != null)
		{
			var stack = (Stack<UISwitchManager.Scene>)typeof(UISwitchManager)
				.GetField("sceneStack", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(switcher);
			text.AppendLine("scenes: " + string.Join(" > ", stack.Reverse()));
		}
		foreach (GameObject panel in Panels())
		{
			text.AppendLine("[" + panel.name + "]");
			foreach (UILabel label in panel.GetComponentsInChildren<UILabel>())
			{
				if (label.enabled && !string.IsNullOrEmpty(label.text))
					text.AppendLine("  " + Path(label.transform, panel.transform) + ": " + label.text.Replace("\n", " / "));
			}
			foreach (UISprite sprite in panel.GetComponentsInChildren<UISprite>())
				if (sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
					text.AppendLine("  " + Path(sprite.transform, panel.transform) + ": [" + sprite.spriteName + "]");
		}
		Pieces(text);
		return text.ToString();
	}

	// The pieces of a level a player sees: where each stands and how it is turned, and the light each target
	// glows with; the mirror tutorial's finger once its animation is set off.
	static void Pieces(StringBuilder text)
	{
		List<Component> pieces = new List<Component>(Object.FindObjectsOfType<LevelObject>());
		foreach (DraggableScript draggable in Object.FindObjectsOfType<DraggableScript>())
			if (draggable.GetComponent<LevelObject>() == null)
				pieces.Add(draggable);
		foreach (MirrorTutorial tutorial in Object.FindObjectsOfType<MirrorTutorial>())
			if (tutorial.fingerController.gameObject.activeInHierarchy && tutorial.fingerController.GetBool("MirrorTutorial"))
				pieces.Add(tutorial.fingerController);
		if (pieces.Count == 0)
			return;
		text.AppendLine("[Level]");
		foreach (Component piece in pieces)
		{
			if (piece.GetComponent<Renderer>() != null && !piece.GetComponent<Renderer>().enabled)
				continue;
			Vector3 p = piece.transform.position;
			string line = "  " + piece.name + " (" + Round(p.x) + ", " + Round(p.y) + ")";
			float angle = Mathf.Round(piece.transform.eulerAngles.z) % 360f;
			if (angle != 0f)
				line += " turned " + angle;
			LightTarget target = piece as LightTarget;
			if (target != null && target.CheckTimer())
				line += ": lit " + target.IlluminatedColour;
			text.AppendLine(line);
		}
	}

	// The active panels: every active child of the UI root but its camera.
	public static IEnumerable<GameObject> Panels()
	{
		GameObject root = GameObject.Find(Scenes.UIRoot);
		if (root == null)
			yield break;
		foreach (Transform child in root.transform)
		{
			if (child.gameObject.activeInHierarchy && child.GetComponent<Camera>() == null)
				yield return child.gameObject;
		}
	}

	static string Round(float f) { return (Mathf.Round(f * 10f) / 10f + 0f).ToString("0.#"); }

	static string Path(Transform t, Transform panel)
	{
		string path = t.name;
		for (Transform p = t.parent; p != null && p != panel; p = p.parent)
			path = p.name + "/" + path;
		return path;
	}
}
