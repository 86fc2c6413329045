/*
 * Covers Egypt levels 11 to 16, where a box on a pad or a lit switch drives a mechanism: a
 * turntable, a track, a lamp, a sponge that keeps its colour, and a shrinking balloon.
 * GameplayTests.Seconds advances game time so that an animated mechanism can pass a midpoint and
 * then finish before the target is checked. The start, pad and over-the-wall positions are shared
 * between tests. Every test except the Egypt_13 pad-and-lamp test ends by winning with three
 * stars.
 */
using UnityEngine;
using Xunit;

public class MechanismsTests
{
	// The box (levels 11 and 13) starts at (-8, 4), the pad lies at (-8, -5); the mirror (levels 12, 14 to 16)
	// starts at (-8, 4) and at (0, 4) facing down sends the beam over the wall.
	static readonly Vector2 start = new Vector2(-8f, 4f), pad = new Vector2(-8f, -5f), overTheWall = new Vector2(0f, 4f);

	static LevelManager Level { get { return LevelManager.instance; } }

	/// <summary>
	/// Finds the target by name and x position through GameplayTests.Target, then reports its
	/// CheckTimer result.
	/// </summary>
	static bool Lit(string name, float x) { return GameplayTests.Target(name, x).CheckTimer(); }

	/// <summary>
	/// Returns the first GameLight whose x equals the given value exactly as a float, or null if
	/// none does.
	/// </summary>
	static GameLight LightAt(float x)
	{
		foreach (GameLight light in Object.FindObjectsOfType<GameLight>())
			if (light.transform.position.x == x)
				return light;
		return null;
	}

	[Fact]
	public void TheBoxOnThePressurePadSetsTheTurntableWhichTurnsItsMirrorOntoTheTarget()
	{
		GameplayTests.Play("Egypt_11");
		Transform mirror = GameObject.Find("Turntable/Mirror").transform;
		// The last argument of Assert.Equal is the number of decimal places compared, so this
		// checks 90 rounded to a whole degree.
		Assert.Equal(90f, mirror.eulerAngles.z, 0);
		GameplayTests.Drag(start, pad);
		GameplayTests.Seconds(1f);
		// One second after the box lands, the mirror is partway through its turn, and the target
		// is still dark.
		Assert.InRange(mirror.eulerAngles.z, 110f, 130f);
		Assert.False(Lit("Target", 7f));
		GameplayTests.Seconds(2.5f);
		// By 3.5 seconds the turn has reached 180 degrees, which is the angle that lights the
		// target.
		Assert.Equal(180f, mirror.eulerAngles.z, 0);
		Assert.True(Lit("Target", 7f));
		GameplayTests.WinWithThreeStars();
	}

	[Fact]
	public void TheLitSwitchSetsTheTrackWhichCarriesTheBlockOutOfTheTargetsLight()
	{
		GameplayTests.Play("Egypt_12");
		Transform block = GameObject.Find("Block").transform;
		GameplayTests.Seconds(1f);
		// With the switch unlit, the block has not moved after a second.
		Assert.Equal(-7.5f, block.position.x);
		GameplayTests.PlaceMirror(overTheWall, 180f);
		Assert.True(Lit("Switch", 7f));
		Assert.False(Lit("Target", -9f));
		GameplayTests.Seconds(3.5f);
		// About 3.5 seconds after the switch is lit, the track has carried the block to x near
		// -10.4 and y -0.5.
		Assert.InRange(block.position.x, -10.5f, -10.3f);
		Assert.Equal(-0.5f, block.position.y, 3);
		Assert.True(Lit("Target", -9f));
		GameplayTests.WinWithThreeStars();
	}

	[Fact]
	public void ABoxOnThePressurePadWakesTheLightItSetsAndTakenOffPutsItToSleep()
	{
		GameplayTests.Play("Egypt_13");
		GameLight lamp = LightAt(4f);
		Assert.False(lamp.IsActivated());
		GameplayTests.Drag(start, pad);
		Assert.True(lamp.IsActivated());
		// The level counts the pads that are pressed: 1 while the box sits on the pad, and 0 once
		// it is taken off.
		Assert.Equal(1, Level.pressurePadsActive);
		GameplayTests.Seconds(1f);
		Assert.True(Lit("Target", 7f));

		GameplayTests.Drag(pad, start);
		Assert.False(lamp.IsActivated());
		Assert.Equal(0, Level.pressurePadsActive);
		Assert.False(Lit("Target", 7f));

		// the light, on the default layer, presses it too
		GameplayTests.Drag(new Vector2(-6f, -3f), pad);
		Assert.True(lamp.IsActivated());
		Assert.Equal(1, Level.pressurePadsActive);
	}

	[Fact]
	public void TheSwitchLitByTheMirrorWakesTheLightItSets()
	{
		GameplayTests.Play("Egypt_14");
		GameLight lamp = LightAt(5f);
		Assert.False(lamp.IsActivated());
		GameplayTests.PlaceMirror(overTheWall, 180f);
		Assert.True(Lit("Switch", 7f));
		Assert.True(lamp.IsActivated());
		// Lighting the switch is counted once in switchesActivated.
		Assert.Equal(1, Level.switchesActivated);
		GameplayTests.Seconds(1f);
		Assert.True(Lit("Target", 8f));
		GameplayTests.WinWithThreeStars();
	}

	[Fact]
	public void TheSpongeLitLongEnoughTakesTheColourAndKeepsLightingTheTargetWhenTheMirrorGoes()
	{
		GameplayTests.Play("Egypt_15");
		GameLight sponge = GameObject.Find("SpongeLight").GetComponent<GameLight>();
		GameplayTests.PlaceMirror(overTheWall, 180f);
		Assert.True(Lit("Sponge", 7f));
		Assert.Equal(GameLight.LightColour.None, sponge.colour);
		// Waiting 0.3 seconds past SpongeChargeDelay lets the sponge's charge complete. Its colour
		// then turns from None to White.
		GameplayTests.Seconds(GameParameters.instance.SpongeChargeDelay + 0.3f);
		Assert.Equal(GameLight.LightColour.White, sponge.colour);
		GameplayTests.Seconds(0.5f);
		Assert.True(Lit("Target", 7f));

		// The mirror goes back to its start, but the sponge keeps White and goes on lighting the
		// target.
		GameplayTests.Drag(overTheWall, start);
		GameplayTests.Seconds(1f);
		Assert.Equal(GameLight.LightColour.White, sponge.colour);
		Assert.True(Lit("Target", 7f));
		GameplayTests.WinWithThreeStars();
	}

	[Fact]
	public void TheBalloonLitByTheMirrorShrinksAndUncoversTheTarget()
	{
		GameplayTests.Play("Egypt_16");
		Transform balloon = GameObject.Find("Balloon").transform;
		GameplayTests.PlaceMirror(overTheWall, 180f);
		GameplayTests.Seconds(0.3f);
		// For the first 0.3 seconds the balloon keeps full scale and still covers the target.
		Assert.Equal(1f, balloon.localScale.x);
		Assert.False(Lit("Target", 7f));
		// After BalloonChargeDelay plus 1.2 seconds, the balloon has shrunk to half scale and the
		// target is lit.
		GameplayTests.Seconds(GameParameters.instance.BalloonChargeDelay + 1.2f);
		Assert.Equal(0.5f, balloon.localScale.x);
		Assert.True(Lit("Target", 7f));
		GameplayTests.WinWithThreeStars();
	}
}
