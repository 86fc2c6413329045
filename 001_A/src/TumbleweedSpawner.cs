/*
 * Spawns a tumbleweed at this object's position on the first frame, then after random waits of 0
 * to 5 seconds.
 */
using UnityEngine;

public class TumbleweedSpawner : MonoBehaviour {
	public GameObject tumbleweedPrefab;
	float spawnTimeout;
	// Update is called once per frame
	void Update () {
		spawnTimeout -= Time.deltaTime;
		if(spawnTimeout <= 0) {
			spawnTimeout = Random.value*5;
			Instantiate(tumbleweedPrefab,
				transform.position, 
				Quaternion.identity);
		}
	}
}
