/*
 * Fills the scene with a grid of cubes that have no colliders. Four seconds after Awake, it calls
 * K on an FPSGraphC component taken from the same object.
 */
using UnityEngine;
using System;
using System.Collections;

public class FPSExamplePerformanceBreakdown : MonoBehaviour {
    private int cubeCount = 6000;
    // Use this for initialization
    void Awake() {
        StartCoroutine(TriggerGraphAfterDelay(4));
    }

    void Start() {
        int cubeIndex = 0;
        // The cube root of 6000 is about 18.17, which Convert.ToInt32 rounds to 18, so the grid
        // holds 18×18×18 = 5832 cubes.
        var requiredCubes = Convert.ToInt32(Mathf.Pow(cubeCount * 1.0f, 1.0f / 3.0f));
        for (var i = 0; i < requiredCubes; i++) {
            for (var j = 0; j < requiredCubes; j++) {
                for (var z = 0; z < requiredCubes; z++) {
                    var cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    Destroy(cube.GetComponent(typeof(BoxCollider)));
                    // Cubes sit three units apart on each axis.
                    var position = new Vector3(i * 3, j * 3, z * 3);
                    cube.transform.position = position;
                    cube.name = "cube" + cubeIndex;
                    cubeIndex++;
                }
            }
        }
    }

    IEnumerator TriggerGraphAfterDelay(float delay) {
        var waitTime = delay;
        yield return new WaitForSeconds(waitTime);
        var fpsGraph = gameObject.GetComponent<FPSGraphC>();
        fpsGraph.K();
    }
}
