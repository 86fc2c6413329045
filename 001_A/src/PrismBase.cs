/*
 * At Awake, chooses the prism's base sprite from whether its DraggableScript allows moving, and
 * shows the pivot only if it allows rotating. PrismSides reports how many side objects are
 * assigned.
 */
using UnityEngine;

public class PrismBase : MonoBehaviour {

    public Sprite staticBase;
    public Sprite movableBase;
    public GameObject baseObject;
    public GameObject pivot;
    public GameObject prism;
    public GameObject[] Sides;

    public int PrismSides
    {
        get
        {
            return Sides.Length;
        }
    }

    // Use this for initialization
    void Awake()
    {
        DraggableScript script = GetComponent<DraggableScript>();
        if (script == null)
            return;
        SpriteRenderer renderer = baseObject.GetComponent<SpriteRenderer>();
        if (renderer != null)
        {
            if (script.moveable)
                renderer.sprite = movableBase;
            else
                renderer.sprite = staticBase;
        }
        pivot.SetActive(script.rotateable);
    }
}
