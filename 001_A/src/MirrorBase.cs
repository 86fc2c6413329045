/*
 * Sets up a mirror's sprites once at Awake from its DraggableScript: the base sprite depends on
 * whether the mirror can move, the pivot shows only if it can rotate, and the reflector is single
 * or double sided. LateUpdate keeps the base and pivot upright after the parent rotates.
 */
using UnityEngine;

public class MirrorBase : MonoBehaviour {

	public Sprite staticBase;
	public Sprite movableBase;
	public GameObject baseObject;
	public GameObject pivot;
    public bool isDoubleSided;
    public GameObject secondSide;
    public GameObject reflectorSprite;
    public Sprite singleReflector;
    public Sprite doubleReflector;
    

    // Use this for initialization
    void Awake ()
    {
        DraggableScript script = GetComponent<DraggableScript>();
        // Without a DraggableScript, none of the sprite or pivot setup runs.
        if (script == null)
            return;
        SpriteRenderer renderer = baseObject.GetComponent<SpriteRenderer>();
        if(renderer != null)
        {
            if (script.moveable)
                renderer.sprite = movableBase;
            else
                renderer.sprite = staticBase;
        }
        pivot.SetActive(script.rotateable);
        secondSide.SetActive(isDoubleSided);
        renderer = reflectorSprite.GetComponent<SpriteRenderer>();
        if(renderer != null)
        {
            if (isDoubleSided)
                renderer.sprite = doubleReflector;
            else
                renderer.sprite = singleReflector;
        }
    }

    void LateUpdate()
    {
        // This runs after the frame's rotation updates, so the base and pivot stay at identity
        // rotation while the mirror itself turns.
        baseObject.transform.rotation = Quaternion.identity;
        pivot.transform.rotation = Quaternion.identity;
    }
}
