// The level scenes (gameplay) named in Resources/LevelDatabase.json: each a short list of the game's own
// objects: the Bootstrap a level scene holds, a GameLight with its Light2D, walls that cast shadows, a
// draggable rotatable mirror, the light target, star targets, an anti-target in some, and the background
// collider DragManager places dragged objects on. World units: the camera sees x -11.4..11.4, y -6.4..6.4.
using System;
using UnityEngine;

public static partial class Scenes
{
	static readonly int shadowLayer = LayerMask.NameToLayer("LightBlocker"), triggerLayer = LayerMask.NameToLayer("LightTrigger"), mirrorLayer = LayerMask.NameToLayer("Light");

	static partial void RegisterLevels()
	{
		// The light sits left of a wall that hides the target; the mirror, moved above the wall and
		// turned to face down (to (0, 4), 180 degrees), sends the beam over it. Its stars: one the
		// light reaches at once, and two more where the level puts them.
		Level("Egypt_01", ThemeSelect.ThemeId.Egypt, 90f, LevelStar(3f, 0f), LevelStar(10f, 5.5f));
		// Here the beam must miss the anti-target below it: over the wall it lights it, a unit further right not.
		Level("Egypt_02", ThemeSelect.ThemeId.Egypt, 0f, LevelStar(9f, -5f), LevelStar(10f, 5.5f), () => LevelTarget(LightTarget.TargetType.Antitarget, 4f, -5f));
		Level("Egypt_03", ThemeSelect.ThemeId.Egypt, 0f, LevelStar(5f, -1.5f), LevelStar(9f, -5f));
		Level("Aztec_01", ThemeSelect.ThemeId.Aztec, 90f, LevelStar(3f, 0f), LevelStar(10f, 5.5f));
		Level("Aztec_02", ThemeSelect.ThemeId.Aztec, 0f, LevelStar(9f, -5f), LevelStar(10f, 5.5f));
		Level("Aztec_03", ThemeSelect.ThemeId.Aztec, 0f, LevelStar(5f, -1.5f), LevelStar(9f, -5f));
	}

	static Action LevelStar(float x, float y)
	{
		return () => LevelTarget(LightTarget.TargetType.Star, x, y);
	}

	// What every level holds, then the level's own targets: the light at (-6, -3), a wall at x = 0 up to
	// y = 1, the target at (7, -3) in the wall's shadow, a star the light reaches at once, and the mirror
	// at (-8, 4) turned by mirrorAngle.
	static void Level(string name, ThemeSelect.ThemeId theme, float mirrorAngle, params Action[] targets)
	{
		EngineLoop.RegisterScene(name, () =>
		{
			Bootstrap bootstrap = Object(null, "Bootstrap", typeof(Bootstrap)).GetComponent<Bootstrap>();
			bootstrap.internalName = name;
			bootstrap.internalTheme = theme;
			Object(null, "Background", typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().size = new Vector2(30f, 20f);
			LevelPiece("Wall", 0f, -3f, shadowLayer, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 8f);

			GameObject light = LevelPiece("Light", -6f, -3f, 0, typeof(Animator), typeof(GameLight), typeof(Light2D));
			light.GetComponent<GameLight>().colour = GameLight.NG.White;
			Light2D light2D = light.GetComponent<Light2D>();
			light2D.EnableEvents = true;
			light2D.ShadowLayer = 1 << shadowLayer;
			light2D.TriggerLayer = 1 << triggerLayer;
			light2D.MirrorLayer = 1 << mirrorLayer;

			GameObject mirror = LevelPiece("Mirror", -8f, 4f, mirrorLayer, typeof(EdgeCollider2D), typeof(DraggableScript), typeof(MirrorBase));
			mirror.tag = "Mirror";
			mirror.transform.rotation = Quaternion.Euler(0f, 0f, mirrorAngle);
			mirror.GetComponent<EdgeCollider2D>().points = new[] { new Vector2(-1f, 0f), new Vector2(1f, 0f) };
			mirror.GetComponent<DraggableScript>().rotateable = true;
			mirror.GetComponent<DraggableScript>().dragRadius = 1.5f;
			Placeholders.Fill(mirror.GetComponent<MirrorBase>());

			LevelTarget(LightTarget.TargetType.Target, 7f, -3f);
			LevelTarget(LightTarget.TargetType.Star, -3f, 3f);
			foreach (Action target in targets)
				target();
			LevelServices(name);
		});
	}

	static GameObject LevelPiece(string name, float x, float y, int layer, params Type[] components)
	{
		GameObject go = Object(null, name, components);
		go.transform.position = new Vector3(x, y, 0f);
		go.layer = layer;
		return go;
	}

	// A target of any colour: a light trigger with its sprite and animator; it counts as lit after half a second of light.
	static void LevelTarget(LightTarget.TargetType type, float x, float y)
	{
		GameObject go = LevelPiece(type.ToString(), x, y, triggerLayer, typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(Animator), typeof(LightTarget));
		LightTarget target = go.GetComponent<LightTarget>();
		target.type = type;
		target.desiredColour = GameLight.NG.Any;
		target.activationDelay = 0.5f;
	}
}
