// The mechanism layouts, level numbers 11 to 16 of a pack: a turntable, a track, a pressure pad, a switch, a
// sponge and a balloon, each in the plainest level where it shows in play and the level is won with three
// stars. As in the mirror layouts the light sits at (-6, -3) left of a wall at x = 0 that hides the target.
using UnityEngine;

public static partial class Scenes
{
	static readonly int blockerAndTriggerLayer = LayerMask.NameToLayer("LightBlockerAndTrigger");

	// 11: a box dragged onto the pressure pad sets the turntable, which turns its mirror from upright to
	// facing down, and the beam goes over the wall onto the target and two stars.
	static void TurntableLevel()
	{
		LevelWall(0f, -3f, 0.4f, 8f);
		LevelLight(-6f, -3f, GameLight.LightColour.White);
		Turntable turntable = LevelTurntable(0f, 4f, 91f, 90f, 180f);
		LevelBox(-8f, 4f);
		LevelPad(-8f, -5f, turntable);
		LevelTarget(LightTarget.TargetType.Target, 7f, -3f);
		MechanismStars();
	}

	// 12: the mirror over the wall lights the switch behind it, which sets the track: the track carries the
	// block that shades the target out of the light.
	static void TrackLevel()
	{
		LevelWall(0f, -3f, 0.4f, 8f);
		LevelLight(-6f, -3f, GameLight.LightColour.White);
		LevelMirror(-8f, 4f, 90f);
		GameObject block = LevelWall(-7.5f, -0.5f, 1f, 1f);
		block.name = "Block";
		LevelSwitch(7f, -3f, LevelTrack(-7.5f, -0.5f, block, Vector2.zero, new Vector2(-3f, 0f)));
		LevelTarget(LightTarget.TargetType.Target, -9f, 2f);
		MechanismStars();
	}

	// 13: a box (or the light, which the player drags too) on the pressure pad wakes the second light, which
	// lights the target behind the wall.
	static void PressurePadLevel()
	{
		LevelWall(0f, -3f, 0.4f, 8f);
		DraggableLight(-6f, -3f, GameLight.LightColour.White);
		GameLight lamp = LevelLight(4f, 3f, GameLight.LightColour.White).GetComponent<GameLight>();
		LevelBox(-8f, 4f);
		LevelPad(-8f, -5f, lamp);
		LevelTarget(LightTarget.TargetType.Target, 7f, -3f);
		MechanismStars();
	}

	// 14: the mirror over the wall lights the switch behind it, which wakes the second light, and that
	// lights the target high on the right.
	static void SwitchLevel()
	{
		LevelWall(0f, -3f, 0.4f, 8f);
		LevelLight(-6f, -3f, GameLight.LightColour.White);
		GameLight lamp = LevelLight(5f, 5f, GameLight.LightColour.White).GetComponent<GameLight>();
		LevelMirror(-8f, 4f, 90f);
		LevelSwitch(7f, -3f, lamp);
		LevelTarget(LightTarget.TargetType.Target, 8f, 4f);
		MechanismStars();
	}

	// 15: the mirror over the wall lights the sponge behind it; charged, the sponge lights the target above it.
	static void SpongeLevel()
	{
		LevelWall(0f, -3f, 0.4f, 8f);
		LevelLight(-6f, -3f, GameLight.LightColour.White);
		LevelMirror(-8f, 4f, 90f);
		LevelSponge(7f, -3f);
		LevelTarget(LightTarget.TargetType.Target, 7f, 3f);
		MechanismStars();
	}

	// 16: the balloon hides the target from the mirror's beam; lit by it, the balloon shrinks and the beam
	// reaches the target. The light's shadows and triggers take in the balloon's layer.
	static void BalloonLevel()
	{
		LevelWall(0f, -3f, 0.4f, 8f);
		Light2D light = LevelLight(-6f, -3f, GameLight.LightColour.White);
		light.ShadowLayer |= 1 << blockerAndTriggerLayer;
		light.TriggerLayer |= 1 << blockerAndTriggerLayer;
		LevelMirror(-8f, 4f, 90f);
		LevelBalloon(5f, -1f, 0.7f);
		LevelTarget(LightTarget.TargetType.Target, 7f, -3f);
		MechanismStars();
	}

	// The stars: one the light reaches at once, two the mirror over the wall (at (0, 4), facing down) lights.
	static void MechanismStars()
	{
		LevelTarget(LightTarget.TargetType.Star, -3f, 3f);
		LevelTarget(LightTarget.TargetType.Star, 3f, 0f);
		LevelTarget(LightTarget.TargetType.Star, 9f, -5f);
	}

	// A draggable box that casts a shadow.
	static void LevelBox(float x, float y)
	{
		LevelPiece("Box", x, y, shadowLayer, typeof(BoxCollider2D), typeof(DraggableScript)).GetComponent<DraggableScript>().dragRadius = 1f;
	}

	// A pressure pad, one unit square, that sets its targets while something lies on it; it lies on a layer
	// that it does not look at itself.
	static void LevelPad(float x, float y, params LevelObject[] targets)
	{
		PressurePad pad = LevelPiece("PressurePad", x, y, LayerMask.NameToLayer("Ignore Raycast"), typeof(BoxCollider2D), typeof(PressurePad)).GetComponent<PressurePad>();
		pad.targets = targets;
		Placeholders.Fill(pad);
	}

	// A light switch: a target that sets its targets while it is lit.
	static void LevelSwitch(float x, float y, params LevelObject[] targets)
	{
		Switch button = LevelTarget(LightTarget.TargetType.Switch, x, y).gameObject.AddComponent<Switch>();
		button.targets = targets;
		Placeholders.Fill(button);
	}

	// A turntable turned to angle, carrying a fixed mirror two units long; set, it turns it between its markers.
	static Turntable LevelTurntable(float x, float y, float angle, float marker1, float marker2)
	{
		GameObject go = LevelPiece("Turntable", x, y, 0, typeof(Rigidbody2D), typeof(Turntable));
		go.transform.rotation = Quaternion.Euler(0f, 0f, angle);
		GameObject mirror = MirrorSurface(Object(go, "Mirror", typeof(EdgeCollider2D), typeof(MirrorBase)));
		mirror.transform.localPosition = Vector3.zero;
		mirror.transform.localRotation = Quaternion.identity;
		Turntable turntable = go.GetComponent<Turntable>();
		turntable.turnedObjects = new[] { mirror };
		turntable.angleMarker1 = marker1;
		turntable.angleMarker2 = marker2;
		return turntable;
	}

	// A track along nodes (from its position) that moves the moved object, a body, from the first node to the last.
	static Track LevelTrack(float x, float y, GameObject moved, params Vector2[] nodes)
	{
		GameObject go = LevelPiece("Track", x, y, 0, typeof(Ferr2D_Path), typeof(Ferr2DT_PathTerrain), typeof(Track));
		go.GetComponent<Ferr2D_Path>().pathVerts.AddRange(nodes);
		moved.AddComponent<Rigidbody2D>();
		Track track = go.GetComponent<Track>();
		track.movedObject = moved;
		Placeholders.Fill(track);
		return track;
	}

	// A sponge: a target under a light of no colour, which takes the colour of the light it holds long enough.
	static void LevelSponge(float x, float y)
	{
		GameObject light = LevelLight(x, y, GameLight.LightColour.None).gameObject;
		light.name = "SpongeLight";
		GameObject go = Object(light, "Sponge", typeof(CircleCollider2D), typeof(Animator), typeof(SpongeAnimationCallback), typeof(Sponge));
		go.transform.localPosition = Vector3.zero;
		go.layer = triggerLayer;
		Object(go, "flash");
		Placeholders.Fill(go.GetComponent<SpongeAnimationCallback>());
		go.GetComponent<Sponge>().type = LightTarget.TargetType.Sponge;
	}

	// A balloon that shrinks while it is lit: a draggable body that casts a shadow and is lit.
	static void LevelBalloon(float x, float y, float radius)
	{
		GameObject go = LevelPiece("Balloon", x, y, blockerAndTriggerLayer, typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(DraggableScript), typeof(Balloon));
		go.GetComponent<CircleCollider2D>().radius = radius;
		go.GetComponent<Balloon>().scaleMode = Balloon.ScaleMode.SHRINK;
	}
}
