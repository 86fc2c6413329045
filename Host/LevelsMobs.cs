// The mob, ghost and set-dressing layouts (level numbers 17 to 20 of a pack) and the tutorial objects of the
// first levels. In these layouts the light is dragged over the wall that hides the target (from (-6, -3) to
// (4, -3), where it lights the target and the level's three stars); the mobs wait where a light placed
// elsewhere falls on them. In the ghost layout a ghost light dragged to (2, 4) makes the wall passable.
using System;
using UnityEngine;

public static partial class Scenes
{
	// The book in the playing screen; the level sets which tutorial it opens.
	static SimpleTutorialButton tutorialButton;

	// Level 17: a charging mob above a shelf that hides it from the light; a light dragged above the shelf
	// (e.g. to (-3, 4)) wakes it.
	static void ChargerOverShelf()
	{
		LightOverWall();
		LevelWall(-5.5f, 2f, 7f, 0.4f);
		LevelCharger(-6f, 5f).collisionLayers = 1 << shadowLayer;
	}

	// Level 18: a walker the light sees from the start; once the light is over the wall it walks to it.
	static void WalkerInTheOpen()
	{
		LightOverWall();
		LevelFollower(LightTarget.TargetType.Walker, -9f, 4f);
	}

	// Level 19: an angel above the shelf; a light dragged above the shelf (e.g. to (-9, 4.5)) sets it walking.
	static void AngelOverShelf()
	{
		LightOverWall();
		LevelWall(-5.5f, 2f, 7f, 0.4f);
		LevelFollower(LightTarget.TargetType.Angel, -5f, 5f);
	}

	// Level 20: the white light behind a ghost wall, a shelf over the target and its stars, and a ghost light
	// above the shelf that the player drags down to its left end; a set-dressing urn in the top left corner.
	static void GhostWall()
	{
		LevelLight(-6f, -3f, GameLight.LightColour.White);
		LevelWall(6.2f, 2f, 10.4f, 0.4f);
		GhostObject wall = LevelPiece("GhostWall", 0f, -3f, shadowLayer, typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(GhostRendererBlocker), typeof(GhostObject)).GetComponent<GhostObject>();
		wall.GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 8f);
		wall.ghostType = GhostObject.GhostType.FadeOut;
		wall.startActive = true;
		// What sees the light on the wall: a light trigger a little wider than the wall, so rays meet it first.
		GameObject detector = Object(wall.gameObject, "LightDetect", typeof(BoxCollider2D), typeof(LightTarget), typeof(OverlapTrigger));
		detector.layer = triggerLayer;
		detector.transform.localPosition = Vector3.zero;
		detector.GetComponent<BoxCollider2D>().size = new Vector2(0.6f, 8f);
		wall.lightDetect = detector.GetComponent<LightTarget>();
		wall.lightDetect.type = LightTarget.TargetType.GhostObject;
		wall.lightDetect.desiredColour = GameLight.LightColour.Any;
		wall.overlapTrigger = detector.GetComponent<OverlapTrigger>();
		Placeholders.Fill(wall.GetComponent<GhostRendererBlocker>());
		DraggableLight(9f, 4f, GameLight.LightColour.Ghost);
		LevelTarget(LightTarget.TargetType.Target, 7f, -3f);
		LevelStar(9f, -5f)();
		LevelStar(4f, -5f)();
		LevelStar(3f, 0f)();
		GameObject urn = LevelPiece("SetDressing", -9f, 5f, 0, typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(AchievementTrigger));
		urn.GetComponent<BoxCollider2D>().isTrigger = true;
	}

	// The light at (-6, -3) left of the wall that hides the target at (7, -3); over the wall at (4, -3) it
	// also lights the stars at (9, -5), (2, -5) and (9, 3).
	static void LightOverWall()
	{
		LevelWall(0f, -3f, 0.4f, 8f);
		DraggableLight(-6f, -3f, GameLight.LightColour.White);
		LevelTarget(LightTarget.TargetType.Target, 7f, -3f);
		LevelStar(9f, -5f)();
		LevelStar(2f, -5f)();
		LevelStar(9f, 3f)();
	}

	// A light the player drags; a mob that runs into it wins.
	static Light2D DraggableLight(float x, float y, GameLight.LightColour colour)
	{
		Light2D light = LevelLight(x, y, colour);
		light.gameObject.AddComponent<DraggableScript>().dragRadius = 1.5f;
		light.gameObject.AddComponent<CircleCollider2D>();
		return light;
	}

	static FollowingMob LevelFollower(LightTarget.TargetType type, float x, float y)
	{
		FollowingMob mob = LevelPiece(type.ToString(), x, y, triggerLayer, typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(Animator), typeof(FollowingMob)).GetComponent<FollowingMob>();
		mob.type = type;
		mob.desiredColour = GameLight.LightColour.Any;
		mob.collisionLayers = 1 << shadowLayer;
		return mob;
	}

	// The book in the playing screen, hidden until a level with a tutorial shows it.
	static void BuildTutorialButton(GameObject playing)
	{
		GameObject book = Object(playing, "TutorialButton", typeof(UIButton), typeof(UISprite), typeof(Animator), typeof(SimpleTutorialButton));
		book.GetComponent<UISprite>().spriteName = "book";
		tutorialButton = book.GetComponent<SimpleTutorialButton>();
		tutorialButton.book = book.GetComponent<Animator>();
		tutorialButton.glow = Object(book, "Glow", typeof(UISprite));
		tutorialButton.glow.GetComponent<UISprite>().spriteName = "book_glow";
		EventDelegate.Add(book.GetComponent<UIButton>().onClick, tutorialButton.OnClickTutorial);
		book.SetActive(false);
	}

	// The tutorial objects of a level: in the first, the book opens its tutorial and a finger shows how to
	// turn the mirror; in the fourth, the colour-blind prompt.
	static void LevelTutorials(string name)
	{
		tutorialButton.gameObject.SetActive(false);
		if (name == "Egypt_01")
		{
			tutorialButton.panelID = TutorialPanelManager.TutorialPanelID.Tut01MoveLight;
			tutorialButton.gameObject.SetActive(true);
			GameObject mirror = GameObject.Find("Mirror");
			GameObject finger = Object(mirror, "Finger", typeof(SpriteRenderer), typeof(Animator));
			finger.transform.localPosition = Vector3.zero;
			mirror.AddComponent<MirrorTutorial>().fingerController = finger.GetComponent<Animator>();
		}
		else if (name == "Egypt_04")
			Object(null, "ColourBlindTutorial", typeof(ColourBlindTutorial));
	}
}
