// The level scenes (gameplay): every level that Resources/LevelDatabase.json lists gets a scene, built
// from one of a few layouts that its number in the pack picks. Each layout is a short list of the game's
// own objects: the Bootstrap a level scene holds, a GameLight with its Light2D, walls that cast shadows,
// a draggable rotatable mirror, the light target, star targets, and the background collider DragManager
// places dragged objects on. World units: the camera sees x -11.4..11.4, y -6.4..6.4.
using System;
using UnityEngine;

public static partial class Scenes
{
	static readonly int shadowLayer = LayerMask.NameToLayer("LightBlocker"), triggerLayer = LayerMask.NameToLayer("LightTrigger"), mirrorLayer = LayerMask.NameToLayer("Light");
	// The layers a scene puts lenses, portals, prisms and the background dragged objects are placed on (the
	// project names none of them in code).
	const int lensLayer = 15, portalLayer = 16, prismLayer = 17, placementLayer = 18;

	static partial void RegisterLevels()
	{
		RegisterLevels(LevelDatabase.instance.egypt, ThemeSelect.ThemeId.Egypt);
		RegisterLevels(LevelDatabase.instance.aztec, ThemeSelect.ThemeId.Aztec);
	}

	static void RegisterLevels(LevelDatabase.LevelPack[] packs, ThemeSelect.ThemeId theme)
	{
		foreach (LevelDatabase.LevelPack pack in packs)
		{
			for (int i = 0; i < pack.levels.Length; i++)
				Level(pack.levels[i], theme, Layout(i + 1));
		}
	}

	// The layout of a level by its number in the pack. In the mirror layouts the light sits left of a
	// wall that hides the target; the mirror, moved above the wall and turned to face down (to (0, 4),
	// 180 degrees), sends the beam over it, onto the target and the level's two stars.
	static Action Layout(int number)
	{
		switch (number)
		{
		case 6: return LensLevel;
		case 7: return PortalLevel;
		case 8: return PrismLevel;
		case 9: return BlockerLevel;
		case 10: return BreakableLevel;
		case 11: return TurntableLevel;
		case 12: return TrackLevel;
		case 13: return PressurePadLevel;
		case 14: return SwitchLevel;
		case 15: return SpongeLevel;
		case 16: return BalloonLevel;
		case 17: return ChargerOverShelf;
		case 18: return WalkerInTheOpen;
		case 19: return AngelOverShelf;
		case 20: return GhostWall;
		}
		switch ((number - 1) % 3)
		{
		case 0:
			return () => MirrorOverWall(90f, LevelStar(3f, 0f), LevelStar(9f, -5f));
		case 1:
			// Here the beam must miss the anti-target below it: over the wall it lights it, a unit further right not.
			return () => MirrorOverWall(0f, LevelStar(9f, -5f), LevelStar(5f, 0f), () => LevelTarget(LightTarget.TargetType.Antitarget, 4f, -5f));
		default:
			return () => MirrorOverWall(0f, LevelStar(5f, -1.5f), LevelStar(9f, -5f));
		}
	}

	static Action LevelStar(float x, float y)
	{
		return () => LevelTarget(LightTarget.TargetType.Star, x, y);
	}

	// A level scene: its Bootstrap, the background dragged objects are placed on, and the layout's objects.
	static void Level(string name, ThemeSelect.ThemeId theme, Action layout)
	{
		EngineLoop.RegisterScene(name, () =>
		{
			Bootstrap bootstrap = Object(null, "Bootstrap", typeof(Bootstrap)).GetComponent<Bootstrap>();
			bootstrap.internalName = name;
			bootstrap.internalTheme = theme;
			GameObject background = Object(null, "Background", typeof(BoxCollider2D));
			background.GetComponent<BoxCollider2D>().size = new Vector2(30f, 20f);
			background.layer = placementLayer;
			layout();
			LevelServices(name);
		});
	}

	// The mirror layouts: the light at (-6, -3), a wall at x = 0 up to y = 1, the target at (7, -3) in the
	// wall's shadow, a star the light reaches at once, the mirror at (-8, 4) turned by mirrorAngle, and the
	// level's own targets.
	static void MirrorOverWall(float mirrorAngle, params Action[] targets)
	{
		LevelWall(0f, -3f, 0.4f, 8f);
		LevelLight(-6f, -3f, GameLight.LightColour.White);
		LevelMirror(-8f, 4f, mirrorAngle);
		LevelTarget(LightTarget.TargetType.Target, 7f, -3f);
		LevelTarget(LightTarget.TargetType.Star, -3f, 3f);
		foreach (Action target in targets)
			target();
	}

	// A wall that casts a shadow, centred at (x, y).
	static GameObject LevelWall(float x, float y, float width, float height)
	{
		GameObject wall = LevelPiece("Wall", x, y, shadowLayer, typeof(BoxCollider2D));
		wall.GetComponent<BoxCollider2D>().size = new Vector2(width, height);
		return wall;
	}

	// A light of a colour, looking at every layer a level uses.
	static Light2D LevelLight(float x, float y, GameLight.LightColour colour)
	{
		GameObject light = LevelPiece("Light", x, y, 0, typeof(Animator), typeof(GameLight), typeof(Light2D));
		light.GetComponent<GameLight>().colour = colour;
		Light2D light2D = light.GetComponent<Light2D>();
		light2D.EnableEvents = true;
		light2D.ShadowLayer = 1 << shadowLayer;
		light2D.TriggerLayer = 1 << triggerLayer;
		light2D.MirrorLayer = 1 << mirrorLayer;
		light2D.LensLayer = 1 << lensLayer;
		light2D.PortalLayer = 1 << portalLayer;
		light2D.PrismLayer = 1 << prismLayer;
		return light2D;
	}

	// A mirror two units long that a player drags and turns.
	static GameObject LevelMirror(float x, float y, float angle)
	{
		GameObject mirror = MirrorSurface(LevelPiece("Mirror", x, y, mirrorLayer, typeof(EdgeCollider2D), typeof(DraggableScript), typeof(MirrorBase)));
		mirror.tag = "Mirror";
		mirror.transform.rotation = Quaternion.Euler(0f, 0f, angle);
		mirror.GetComponent<DraggableScript>().rotateable = true;
		mirror.GetComponent<DraggableScript>().dragRadius = 1.5f;
		return mirror;
	}

	// A mirror's surface two units long, on the mirror layer: an object with an EdgeCollider2D and a MirrorBase.
	static GameObject MirrorSurface(GameObject mirror)
	{
		mirror.layer = mirrorLayer;
		mirror.GetComponent<EdgeCollider2D>().points = new[] { new Vector2(-1f, 0f), new Vector2(1f, 0f) };
		Placeholders.Fill(mirror.GetComponent<MirrorBase>());
		return mirror;
	}

	static GameObject LevelPiece(string name, float x, float y, int layer, params Type[] components)
	{
		GameObject go = Object(null, name, components);
		go.transform.position = new Vector3(x, y, 0f);
		go.layer = layer;
		return go;
	}

	// A target of any colour: a light trigger with its sprite and animator; it counts as lit after half a second of light.
	static LightTarget LevelTarget(LightTarget.TargetType type, float x, float y)
	{
		GameObject go = LevelPiece(type.ToString(), x, y, triggerLayer, typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(Animator), typeof(LightTarget));
		LightTarget target = go.GetComponent<LightTarget>();
		target.type = type;
		target.desiredColour = GameLight.LightColour.Any;
		target.activationDelay = 0.5f;
		return target;
	}
}
