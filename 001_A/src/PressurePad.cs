/*
 * Turns a box area into an on/off switch driven by colliders on light-related layers. Start
 * measures the box and sets the initial state. Update calls Activate whenever the overlap result
 * changes. Activate adjusts LevelManager.pressurePadsActive, activates or deactivates each linked
 * LevelObject, shows the on sprite and plays a press or release sound. invertActivation swaps
 * which state counts as active for the counter and the targets.
 */
using UnityEngine;

public class PressurePad : MonoBehaviour
{
	public LevelObject[] targets;
	public bool invertActivation = false;
    public SpriteRenderer onState;
	Collider2D[] hits = new Collider2D[10];
	Vector2 topLeft;
	Vector2 botRight;
	int lightMask;
	bool activeStatusRecentlyChanged = false;
	bool wasActive = false;

	// Use this for initialization
	void Start ()
	{
        BoxCollider2D collider = GetComponent<BoxCollider2D>();
        // Corners come from the collider's centre and half its size, added to the pad's world
        // position.
        topLeft = (Vector2)transform.position + collider.center - collider.size / 2;
        botRight = (Vector2)transform.position + collider.center + collider.size / 2;
		// A bitmask with one bit for each of the six named layers.
		lightMask = (1 << LayerMask.NameToLayer("Light"))
			+ (1 << LayerMask.NameToLayer("Default"))
			+ (1 << LayerMask.NameToLayer("RenderLights"))
			+ (1 << LayerMask.NameToLayer("LightBlocker"))
			+ (1 << LayerMask.NameToLayer("LightTrigger"))
			+ (1 << LayerMask.NameToLayer("LightBlockerAndTrigger"));
        //this is really dumb, the pressurePadsActives for each level aren't being
        //reset because pressure pads are being recalculated
        int activeBack = LevelManager.instance.pressurePadsActive;
        // Only whether anything overlaps matters, so the ten-slot buffer is enough.
        Activate(Physics2D.OverlapAreaNonAlloc(topLeft, botRight, hits, lightMask) > 0);
        if(LevelManager.instance.pressurePadsActive < activeBack)
        {
            LevelManager.instance.pressurePadsActive = activeBack;
        }
        
    }

    public void Activate(bool activated)
    {
        activeStatusRecentlyChanged = activated;
        // XOR with invertActivation: a covered normal pad, or an uncovered inverted pad, counts as
        // active.
        if (activated ^ invertActivation)
            LevelManager.instance.pressurePadsActive++;
        else
            LevelManager.instance.pressurePadsActive--;

        foreach (LevelObject _objectToChange in targets)
        {
            
            if (_objectToChange == null)
                continue;
            
            if (activated ^ invertActivation)
                _objectToChange.Activate();
            else
                _objectToChange.Deactivate();
        }

        // The on sprite follows physical coverage, not the inverted result.
        onState.gameObject.SetActive(activated);

        // wasActive is false until the first Update, so the initial Activate from Start plays no
        // sound.
        if( activated && wasActive)
        {
            AudioManager.instance.PlayOneShot(gameObject, GameParameters.instance.pressurePadDown);
        }
        else if(wasActive)
        {
            AudioManager.instance.PlayOneShot(gameObject, GameParameters.instance.pressurePadUp);
        }
    }

	// Update is called once per frame
	public void Update ()
	{
        bool active = Physics2D.OverlapAreaNonAlloc(topLeft, botRight, hits, lightMask) > 0;
		if (active != activeStatusRecentlyChanged)
        {
            Activate(active);
        }
		wasActive = true;
		activeStatusRecentlyChanged = active;
	}
}
