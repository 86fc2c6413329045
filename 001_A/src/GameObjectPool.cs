/*
 * Recycles instances of one prefab. Start registers the pool under poolName in a static dictionary
 * shared by all pools and preloads preloadCount inactive copies. Spawn hands out stored copies
 * last-in first-out or creates new ones within maxCount, and Disable returns a copy to storage.
 * Components on each copy receive OnPoolCreate and OnPoolRelease messages, which
 * PooledParticleSystem uses to reset effects.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using A;

public class GameObjectPool : MonoBehaviour
{
    #region fields

    private static readonly Dictionary<string, GameObjectPool> pools = new Dictionary<string, GameObjectPool>();
    public static GameObjectPool GetPool(string name)
    {
        // The indexer throws KeyNotFoundException when no pool with that name has started; if two
        // pools share a name, the one that started later stays registered.
        return pools[name];
    }

    [SerializeField] private GameObject prefab = null;
    private int createdCount = 0;

    [SerializeField] private bool parentToPool = false;
    [SerializeField] private bool instanceMaterials = false;
    [SerializeField] private string poolName = string.Empty;
    [SerializeField] private int preloadCount = 10; // The number of objects to preload at game start.
    /// <summary>
    /// createdCount includes preloaded objects, so with preloadCount 10 and maxCount 15 Spawn can
    /// create five more; at 0 or the default -1 it never creates beyond the preload.
    /// </summary>
    [SerializeField] private int maxCount = -1; // Maximum number of objects created after preloading.

    private readonly Stack<GameObject> available = new Stack<GameObject>();

    #endregion fields

    #region Unity methods

    // Use this for initialization
    private void Start()
    {
        pools[poolName] = this;
        
        if (prefab == null)
        {
            Debug.LogError(string.Format("GameObjectPool {0} has no assigned prefab", poolName));
            return;
        }

        // Preload pool with objects to get around garbage collection.
        for (int i = 0; i < preloadCount; i++)
        {
            GameObject controlPoints;

            controlPoints = Create();
            // Passing each copy through Enable and Disable sends it the same messages as a real
            // use and leaves it inactive in storage.
            Enable(controlPoints);
            Disable(controlPoints);
        }
    }

    #endregion Unity methods

    #region public

    /// Find an object in the pool and make it active in the game world, or instantiate a new one while below the limit.
    public GameObject Spawn(Vector3 position = new Vector3())
    {
        GameObject controlPoints = null;

        // If there are any available object in storage, return them.
        if (available.Count > 0)
        {
            controlPoints = available.Pop();
        }
        else if (maxCount > 0 && createdCount < maxCount)
        {
            // Otherwise Spawn returns null, and callers must handle that.
            controlPoints = Create();
        }
        else
        {
            return null;
        }

        // Position and enable Gameobject.
        controlPoints.transform.position = position;
        Enable(controlPoints);

        return controlPoints;
    }


    /// Convenience method for initial setup and fallback if no object is available.
    private GameObject Create()
    {
        GameObject obj = UnityEngine.Object.Instantiate(prefab) as GameObject;

        if (obj.GetComponentInChildren<ParticleSystem>() != null)
            obj.AddComponent<PooledParticleSystem>();

        if (instanceMaterials)
        {
            // Create material instances to get around redundant shader changes based on sharedMaterial.
            Renderer[] componentsInChildren = obj.GetComponentsInChildren<Renderer>();
            foreach (Renderer renderer in componentsInChildren)
            {
                if (renderer.sharedMaterial != null)
                {
                    renderer.sharedMaterial = new Material(renderer.sharedMaterial);
                }
            }
        }
        createdCount++;
        return obj;
    }

    // Make an object active in the game world.
    private void Enable(GameObject obj)
    {
        if (parentToPool)
            obj.transform.parent = transform;

        // The object is activated before the broadcast so the message reaches its components.
        obj.SetActive(true);
        obj.BroadcastMessage("OnPoolCreate", this, SendMessageOptions.DontRequireReceiver);
    }

    /// Return an active object from the game world and store it in the pool.
    public void Disable(GameObject obj)
    {
        // Release each spawned object only once: releasing it twice pushes it twice, and two later
        // Spawn calls would return the same instance.
        obj.BroadcastMessage("OnPoolRelease", this, SendMessageOptions.DontRequireReceiver);
        obj.SetActive(false);
        available.Push(obj);
    }


    #endregion public
}
