/*
 * Portal counterpart of the base setup. At Awake it picks the base and portal sprites from the
 * DraggableScript and isDoubleSided. Each frame it starts or stops a pulse animation on both this
 * portal and its connected portal while this one is the object being dragged. LateUpdate keeps the
 * base and pivot upright.
 */
using UnityEngine;

public class PortalBase : MonoBehaviour
{
    public Sprite staticBase;
    public Sprite movableBase;
    public Sprite singlePortal;
    public Sprite doublePortal;
    public GameObject baseObject;
    public GameObject pivotObject;
    public GameObject portalObject;
    public bool isDoubleSided = false;
    public GameObject secondSide;
    public PortalBase connectedPortal;

    public Animator pulseAnimator;

	// Use this for initialization
	void Awake ()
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
        pivotObject.SetActive(script.rotateable);
        secondSide.SetActive(isDoubleSided);
        renderer = portalObject.GetComponent<SpriteRenderer>();
        if (renderer != null)
        {
            if (isDoubleSided)
                renderer.sprite = doublePortal;
            else
                renderer.sprite = singlePortal;
        }
    }

    /// <summary>
    /// pulsingActive holds this frame's dragged check and pulsingPrevious holds the last frame's,
    /// so the animators are set only on a change.
    /// </summary>
    bool pulsingActive = false;
    bool pulsingPrevious = false;

    void Update()
    {
        pulsingPrevious = pulsingActive;
        pulsingActive = DragManager.instance.GetActiveGameObject() == this.gameObject;
        if(pulsingActive != pulsingPrevious)
        {
            pulseAnimator.SetBool("isActive", pulsingActive);
            // The linked portal pulses in step with this one, so connectedPortal must be assigned.
            connectedPortal.pulseAnimator.SetBool("isActive", pulsingActive);
        }
    }

    void LateUpdate()
    {
        baseObject.transform.rotation = Quaternion.identity;
        pivotObject.transform.rotation = Quaternion.identity;
    }
}
