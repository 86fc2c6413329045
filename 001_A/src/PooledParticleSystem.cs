/*
 * Resets every child particle system when the pool hands out or takes back its object: on spawn,
 * playback restarts from time zero; on release, it stops and the particles are cleared.
 */
using UnityEngine;

public class PooledParticleSystem : MonoBehaviour
{
    private void OnPoolCreate(GameObjectPool pool)
    {
        var particleSystem = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem ps in particleSystem)
        {
            ps.time = 0.0f;
            ps.Clear(true);
            ps.Play(true);
        }
    }

    private void OnPoolRelease()
    {
        var particleSystem = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem ps in particleSystem)
        {
            ps.Stop();
            ps.time = 0.0f;
            ps.Clear(true);
        }
    }
}
