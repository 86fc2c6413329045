/*
 * Sets up a lens from its DraggableScript: it picks the base sprite, shows the pivot only if
 * rotation is allowed, and copies the colour to child lenses. Start then applies the tint
 * material.
 */
using UnityEngine;

public class LensBase : MonoBehaviour 
{
    #region Public accessors

    public Sprite staticBase;
    public Sprite movableBase;

    public GameObject baseObject;
    public SpriteRenderer colouredLens;
    public GameObject pivot;
    
    public GameObject lensA;
    public GameObject lensB;

    public GameLight.LightColour overrideColour;

    #endregion

    #region Class constructors

    void Awake()
	{
        DraggableScript draggable = GetComponent<DraggableScript>();
        if (draggable == null)
        {
            // Without a DraggableScript none of the Awake setup runs, including copying the colour
            // to child lenses.
            return;
        }

        //Set sprite of base
        SpriteRenderer renderer = baseObject.GetComponent<SpriteRenderer>();
        if (renderer != null)
        {
            if (draggable.moveable)
            {
                renderer.sprite = movableBase;
            }
            else
            {
                renderer.sprite = staticBase;
            }
        }

        //If not rotateable, disable pivot
        pivot.SetActive(draggable.rotateable);

        //Get all projection components of lens
        Lens[] lenses = GetComponentsInChildren<Lens>();
        foreach (Lens lens in lenses)
        {
            lens.overrideColour = overrideColour;
        }
	}

    void Start()
    {
        //Resolve materials
        Renderer lensRenderer = colouredLens;
        Renderer pivotRenderer = pivot.GetComponent<SpriteRenderer>();
        Material mat = BuildParameters.instance.getTintLensMat(overrideColour);

        lensRenderer.sharedMaterial = mat;
        // sharedMaterial assigns the common material rather than a copy, so both renderers use the
        // one tint material.
        pivotRenderer.sharedMaterial = mat;
    }
	
    void LateUpdate()
    {
        //Keep base and pivot upright
        baseObject.transform.rotation = Quaternion.identity;
        pivot.transform.rotation = Quaternion.identity;
    }

    #endregion
}
