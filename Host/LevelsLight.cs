// The layouts of the light's own kinds (levels 6 to 10 of each pack): a lens that colours the beam for a
// target of its colour, a pair of portals, a prism that splits the beam, a blocker box dragged into a beam,
// and a breakable pot a charging mob breaks on its charge. Each piece is the game's own components on the
// layer its light looks at; the builders below set what a prefab's inspector would.
using System;
using UnityEngine;

public static partial class Scenes
{
	// A blue light: the blue target takes its light as it is, the red one in line with it takes only red, which
	// the red lens gives the beam once dragged between them facing the light.
	static void LensLevel()
	{
		LevelLight(-6f, -3f, GameLight.LightColour.Blue);
		LevelTarget(LightTarget.TargetType.Target, 6f, -3f).desiredColour = GameLight.LightColour.Red;
		LevelTarget(LightTarget.TargetType.Target, 6f, 3f).desiredColour = GameLight.LightColour.Blue;
		LevelLens(-8f, 4f, 90f, GameLight.LightColour.Red);
		LevelTarget(LightTarget.TargetType.Star, -3f, 3f);
		LevelTarget(LightTarget.TargetType.Star, 3f, 0f);
		LevelTarget(LightTarget.TargetType.Star, 9f, -5f);
	}

	// The target hides behind the wall; the portal beyond it sends out what enters the one the player drags
	// into the beam, facing the light.
	static void PortalLevel()
	{
		LevelWall(0f, -3f, 0.4f, 8f);
		LevelLight(-6f, -3f, GameLight.LightColour.White);
		LevelTarget(LightTarget.TargetType.Target, 7f, -3f);
		LevelPortals(LevelPortal(-8f, 4f, 90f, true), LevelPortal(4f, -3f, -90f, false));
		LevelTarget(LightTarget.TargetType.Star, -3f, 3f);
		LevelTarget(LightTarget.TargetType.Star, 9f, -1.5f);
		LevelTarget(LightTarget.TargetType.Star, 9f, -4.5f);
	}

	// The light shines through a gap between two walls that hide the targets; the prism, dragged into the
	// gap's beam, sends it out of its two other sides, one onto each target.
	static void PrismLevel()
	{
		LevelWall(2f, 3.7f, 0.4f, 5.4f);
		LevelWall(2f, -3.7f, 0.4f, 5.4f);
		LevelLight(-8f, 0f, GameLight.LightColour.White);
		LevelTarget(LightTarget.TargetType.Target, 5.3f, 4f);
		LevelTarget(LightTarget.TargetType.Target, 5.3f, -4f);
		LevelPrism(-8f, 4f, 90f);
		LevelTarget(LightTarget.TargetType.Star, -3f, 3f);
		LevelTarget(LightTarget.TargetType.Star, 6.2f, 5.5f);
		LevelTarget(LightTarget.TargetType.Star, 6.2f, -5.5f);
	}

	// The mirror over the wall lights the target and, behind it, the anti-target: the blocker box, dragged in
	// between them, stops the beam to the anti-target.
	static void BlockerLevel()
	{
		MirrorOverWall(90f, LevelStar(3f, 0f), LevelStar(5f, -1.5f), () => LevelTarget(LightTarget.TargetType.Antitarget, 8.9f, -5f), () => LevelBlocker(-8f, -5f));
	}

	// Turned a little past facing down, the mirror over the wall lights the charging mob at the right; woken,
	// it charges at the mirror and breaks the pot in its way. Facing down, the mirror lights the target alone.
	static void BreakableLevel()
	{
		MirrorOverWall(90f, LevelStar(3f, 0f), LevelStar(9f, -5f), () => LevelCharger(9.5f, 3f), () => LevelBreakable(6f, 3.4f));
	}

	// A box a player drags that casts a shadow; now and then its animator plays the blocker's break.
	static GameObject LevelBlocker(float x, float y)
	{
		return LevelPiece("Blocker", x, y, shadowLayer, typeof(BoxCollider2D), typeof(Animator), typeof(DraggableScript), typeof(BlockerAnimator));
	}

	// A pot that a charging mob breaks; the light passes it.
	static Breakable LevelBreakable(float x, float y)
	{
		return LevelPiece("Breakable", x, y, 0, typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Breakable)).GetComponent<Breakable>();
	}

	// A charging mob: a light target with a body, asleep until lit.
	static ChargingMob LevelCharger(float x, float y)
	{
		GameObject go = LevelPiece("ChargingMob", x, y, triggerLayer, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(Animator), typeof(ChargingMob));
		ChargingMob mob = go.GetComponent<ChargingMob>();
		mob.type = LightTarget.TargetType.ChargingMob;
		mob.desiredColour = GameLight.LightColour.Any;
		Placeholders.Fill(mob);
		return mob;
	}

	// A lens two units long that a player drags and turns: its up axis faces the light it lets through.
	static LensBase LevelLens(float x, float y, float angle, GameLight.LightColour colour)
	{
		GameObject go = LevelPiece("Lens", x, y, 0, typeof(DraggableScript), typeof(LensBase));
		go.transform.rotation = Quaternion.Euler(0f, 0f, angle);
		go.GetComponent<DraggableScript>().rotateable = true;
		go.GetComponent<DraggableScript>().dragRadius = 1.5f;
		LensBase lens = go.GetComponent<LensBase>();
		lens.overrideColour = colour;
		lens.lensA = Slot(go, "LensA", lensLayer, 0f, 0f, 1f, typeof(Lens));
		lens.pivot = Object(go, "pivot", typeof(SpriteRenderer));
		Placeholders.Fill(lens);
		return lens;
	}

	// A portal two units long; its SideA slot, a little in front of it, takes the light its up axis faces.
	static PortalBase LevelPortal(float x, float y, float angle, bool moveable)
	{
		GameObject go = LevelPiece("Portal", x, y, 0, moveable ? new[] { typeof(DraggableScript), typeof(PortalBase) } : new[] { typeof(PortalBase) });
		go.transform.rotation = Quaternion.Euler(0f, 0f, angle);
		if (moveable)
			go.GetComponent<DraggableScript>().dragRadius = 1.5f;
		Slot(go, "SideA", portalLayer, 0f, 0.1f, 1f).tag = "SideA";
		return go.GetComponent<PortalBase>();
	}

	static void LevelPortals(PortalBase a, PortalBase b)
	{
		a.connectedPortal = b;
		b.connectedPortal = a;
		Placeholders.Fill(a);
		Placeholders.Fill(b);
	}

	// A triangular prism a player drags; its sides, a unit and three quarters long, face out at 120 degree
	// steps, the first along the prism's up axis.
	static PrismBase LevelPrism(float x, float y, float angle)
	{
		GameObject go = LevelPiece("Prism", x, y, 0, typeof(DraggableScript), typeof(PrismBase));
		go.transform.rotation = Quaternion.Euler(0f, 0f, angle);
		go.GetComponent<DraggableScript>().dragRadius = 1.5f;
		PrismBase prism = go.GetComponent<PrismBase>();
		prism.Sides = new GameObject[3];
		for (int i = 0; i < 3; i++)
			prism.Sides[i] = Slot(go, "Side" + i, prismLayer, 120f * i, 0.5f, 0.866f);
		Placeholders.Fill(prism);
		return prism;
	}

	// A surface on a layer the light looks at, turned by angle on its piece and set out along its own up axis
	// (the side it takes light from) by distance.
	static GameObject Slot(GameObject piece, string name, int layer, float angle, float distance, float halfLength, params Type[] components)
	{
		GameObject slot = Object(piece, name, components);
		slot.AddComponent<EdgeCollider2D>().points = new[] { new Vector2(-halfLength, 0f), new Vector2(halfLength, 0f) };
		slot.transform.localRotation = Quaternion.Euler(0f, 0f, angle);
		slot.transform.localPosition = slot.transform.localRotation * new Vector3(0f, distance, 0f);
		slot.layer = layer;
		return slot;
	}
}
