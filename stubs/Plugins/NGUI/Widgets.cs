// Stand-in for NGUI's UIRect, UIWidget, UILabel, UISprite, UITexture, UIPanel and UIAtlas. It is not
// NGUI: only the members the game calls, written from the callers. Widgets keep their state and draw
// nothing.
using System;
using UnityEngine;

public class UIRect : MonoBehaviour
{
	[Serializable]
	public class AnchorPoint
	{
		public int absolute;
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();

	public Transform cachedTransform { get { return transform; } }

	public virtual float alpha { get; set; } = 1f;

	// Nothing is laid out against a target here, so the rect stays where it is.
	public void UpdateAnchors()
	{
	}
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft = 0, Center = 4 }	// NGUI's numbers: NGUIMath reads them as a 3 x 3 grid

	Color mColor = Color.white;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth { get; set; }
	public int width { get; set; } = 100;
	public int height { get; set; } = 100;
	public Pivot pivot { get; set; } = Pivot.Center;

	// Nothing is drawn, so there is no geometry to rebuild.
	public virtual void Invalidate(bool includeChildren)
	{
	}

	// Snaps the widget to whole units.
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
	}
}

public class UILabel : UIWidget
{
	public enum Effect { Shadow }
	public enum Overflow { ResizeFreely }

	string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public int fontSize { get; set; } = 16;
	public Font trueTypeFont { get; set; }
	public Effect effectStyle { get; set; }
	public Color effectColor { get; set; } = Color.black;
	public Vector2 effectDistance { get; set; } = new Vector2(1f, 1f);
	public Overflow overflowMethod { get; set; }
}

public class UISprite : UIWidget
{
	public UIAtlas atlas { get; set; }
	public string spriteName { get; set; } = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }
	public Material material { get; set; }
}

public class UIPanel : UIRect
{
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;
}

public class UIAtlas : MonoBehaviour
{
	// The atlas the sprites drawn with this one take their images from instead.
	public UIAtlas replacement { get; set; }
}
