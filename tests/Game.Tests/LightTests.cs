/*
 * Covers Egypt levels 6 to 10. Each test loads a level with GameplayTests.Play, drags a level
 * object with the mouse, and then asks LightTarget.CheckTimer whether a target counts as lit.
 * TargetAt finds targets by their world position, so the tests depend on each level placing its
 * targets at exactly those coordinates. The first four tests end by winning with three stars. The
 * charging-mob test ends once the broken pot has been destroyed.
 */
using UnityEngine;
using Xunit;

// The light's own kinds of level object, each in its level of Egypt pack 1 (6 to 10), moved with the mouse.
public class LightTests
{
	static LevelManager Level { get { return LevelManager.instance; } }

	/// <summary>
	/// This property looks the light up again on every use, so it always refers to the level that
	/// is currently loaded.
	/// </summary>
	static Light2D Light { get { return Object.FindObjectOfType<Light2D>(); } }

	/// <summary>
	/// This is a linear search over every LightTarget in the scene. Unity's Vector3 == tests
	/// approximate equality, so small float drift still matches. It returns null when no target
	/// sits at the point, and the caller then fails with a null reference instead of an assertion.
	/// </summary>
	static LightTarget TargetAt(float x, float y)
	{
		foreach (LightTarget target in Object.FindObjectsOfType<LightTarget>())
			if (target.transform.position == new Vector3(x, y, 0f))
				return target;
		return null;
	}

	[Fact]
	public void TheRedLensColoursTheBlueBeamAndOnlyThroughItTheRedTargetLights()
	{
		GameplayTests.Play("Egypt_06");
		LightTarget red = TargetAt(6f, -3f), blue = TargetAt(6f, 3f);
		// Before the lens moves, the blue beam reaches the red target, but CheckTimer stays false
		// because the colour does not match.
		Assert.Equal(GameLight.LightColour.Blue, red.IlluminatedColour);
		Assert.False(red.CheckTimer());
		Assert.True(blue.CheckTimer());

		// The lens is dragged from its start at (-8, 4) into the beam at (0, -3).
		GameplayTests.Drag(new Vector2(-8f, 4f), new Vector2(0f, -3f));
		Assert.Equal(GameLight.LightColour.Red, red.IlluminatedColour);
		Assert.True(red.CheckTimer());
		// The dragged lens is the first entry in the light's list of lenses.
		Assert.Equal(GameObject.Find("Lens/LensA"), Light.getLenses()[0]);
		GameplayTests.WinWithThreeStars();
	}

	[Fact]
	public void TheBeamThatEntersTheDraggedPortalLeavesTheOtherBehindTheWall()
	{
		GameplayTests.Play("Egypt_07");
		LightTarget target = TargetAt(7f, -3f);
		Assert.False(target.CheckTimer());

		GameplayTests.Drag(new Vector2(-8f, 4f), new Vector2(-3f, -3f));
		Assert.True(target.CheckTimer());
		// The first portal the light records is the one at (4, -3), past the wall, not the dragged
		// one at (-3, -3).
		Assert.Equal(new Vector3(4f, -3f, 0f), Light.getPortals()[0].transform.position);
		Assert.True(TargetAt(9f, -1.5f).CheckTimer() && TargetAt(9f, -4.5f).CheckTimer());
		GameplayTests.WinWithThreeStars();
	}

	[Fact]
	public void ThePrismInTheBeamSendsItOutOfItsTwoOtherSidesOntoBothTargets()
	{
		GameplayTests.Play("Egypt_08");
		Assert.False(TargetAt(5.3f, 4f).CheckTimer() || TargetAt(5.3f, -4f).CheckTimer());

		GameplayTests.Drag(new Vector2(-8f, 4f), new Vector2(3f, 0f));
		// Once the prism is in the beam, the light records two prisms.
		Assert.Equal(2, Light.getPrisms().Count);
		Assert.True(TargetAt(5.3f, 4f).CheckTimer() && TargetAt(5.3f, -4f).CheckTimer());
		GameplayTests.WinWithThreeStars();
	}

	[Fact]
	public void TheBlockerDraggedIntoTheBeamKeepsTheAntiTargetDark()
	{
		GameplayTests.Play("Egypt_09");
		// A mirror turned to 180 at (0, 4) lights the anti-target before the blocker moves.
		GameplayTests.PlaceMirror(new Vector2(0f, 4f), 180f);
		LightTarget anti = TargetAt(8.9f, -5f);
		Assert.True(anti.CheckTimer());

		GameplayTests.Drag(new Vector2(-8f, -5f), new Vector2(7.9f, -4f));
		// The blocker's drag counts as a box move.
		Assert.Equal(1, Level.boxMovesTaken);
		Assert.False(anti.CheckTimer());
		Assert.True(TargetAt(7f, -3f).CheckTimer());
		GameplayTests.WinWithThreeStars();
	}

	[Fact]
	public void TheChargingMobWokenByTheMirrorBreaksThePotInItsWayAndChargesOn()
	{
		GameplayTests.Play("Egypt_10");
		ChargingMob mob = Object.FindObjectOfType<ChargingMob>();
		Breakable pot = Object.FindObjectOfType<Breakable>();
		GameplayTests.PlaceMirror(new Vector2(0f, 4f), 200f);
		// Placing the mirror only wakes the mob. It is not charging yet.
		Assert.Equal(ChargingMob.ChargeState.WAKING, mob.chargeState);

		// Head-on into the pot: it breaks, and the mob charges on.
		World.FramesUntil(() => !pot.collider2D.enabled);
		Assert.Equal(ChargingMob.ChargeState.CHARGING, mob.chargeState);
		Assert.Equal(1, Level.chargersCharged);
		// A destroyed Unity object compares equal to null, so this waits until the pot is actually
		// gone.
		World.FramesUntil(() => pot == null);
	}
}
