/*
 * Tracks the non-NoPlacement objects whose colliders currently touch this trigger. Overlapping
 * reports whether there is at least one. The list is cleared each physics step and refilled by the
 * stay callbacks, so it only holds current contacts.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class OverlapTrigger : MonoBehaviour
{
	public bool Overlapping
	{
		get { return _overlapping.Count > 0; }
	}

	List<GameObject> _overlapping;

	// Use this for initialization
	void Start ()
	{
		_overlapping = new List<GameObject>();
	}

	void FixedUpdate ()
	{
		// Clearing before the step's trigger callbacks means objects that stopped touching without
		// an exit event still drop out.
		_overlapping.Clear();
	}

	void OnTriggerEnter2D( Collider2D triggerInfo )
	{
		AddIfNew(triggerInfo.gameObject);
        Activate(triggerInfo);
	}

	void OnTriggerExit2D(Collider2D triggerInfo)
	{
		RemoveSafe(triggerInfo.gameObject);
	}

	void OnTriggerStay2D(Collider2D triggerInfo)
	{
		AddIfNew(triggerInfo.gameObject);
	}

	void AddIfNew(GameObject goInTrigger)
	{
		// Objects on the NoPlacement layer never count as overlapping.
		int placementMask = LayerMask.NameToLayer("NoPlacement");

		if (!_overlapping.Contains(goInTrigger))
		{
			if (goInTrigger.layer != placementMask)
				_overlapping.Add(goInTrigger);
		}
	}

	void RemoveSafe(GameObject goInTrigger)
	{
		if (_overlapping.Contains(goInTrigger))
		{
			_overlapping.Remove(goInTrigger);
		}
	}

    /// <summary>
    /// Unlocks an achievement when a Ghost-coloured GameLight enters this trigger.
    /// </summary>
    void Activate(Collider2D goInTrigger)
    {
        GameLight light = goInTrigger.GetComponent<GameLight>();
        if(light != null)
        {
            if(light.colour == GameLight.LightColour.Ghost)
            {
                AchievementManager.Unlock("ghost_light_through_object");
            }
        }
    }
}
