/*
 * A level object that, on Break, turns off its collider and renderer, shows a debris particle
 * effect, and destroys itself after that effect's duration.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Breakable : LevelObject {
	float breakTime;
	
	GameObject debris;
	
	Renderer breakRenderer;

	public bool breakThrough;
	
	protected override void Start () {
		base.Start ();

		debris = Extensions.SpawnParticleEffect(transform, GameParameters.instance.debris, Vector3.zero).gameObject;
		debris.SetActive(false);
		// EndLevel waits this long so the debris can finish playing before the object is
		// destroyed.
		breakTime = debris.particleSystem.duration;
		
		breakRenderer = GetComponentInChildren<Renderer>();
	}
	
	public void Break () {
		collider2D.enabled = false;
		breakRenderer.enabled = false;
		DoSound();
		StartCoroutine(EndLevel());
	}
	
	public void DoSound() {
		SetDebris(true);
	}

	IEnumerator EndLevel() {
		yield return(new WaitForSeconds(breakTime));
		Destroy(gameObject);
	}
	
	void SetDebris(bool state) {
		debris.SetActive(state);
	}
}
