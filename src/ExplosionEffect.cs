/*
 * A pooled one-shot explosion. Play moves it, starts the particles and the sound, and a coroutine
 * waits until every particle, children included, has died before returning the object to
 * PoolManager.
 */
using System.Collections;
using UnityEngine;

public class ExplosionEffect : BaseBehaviour
{
    [SerializeField]
    private ParticleSystem particles;

    [SerializeField]
    private RandPlayableClip clip;

    public void Play(Vector3 position)
    {
        transform.position = position;
        particles.Play();
        clip.Play();
        StartCoroutine(LiveRoutine());
    }

    private IEnumerator LiveRoutine()
    {
        while (particles.IsAlive(true))
        {
            yield return null;
        }
        // Only the particle lifetime decides when the object goes back to the pool; the sound is
        // not waited for.
        PoolManager.PushToPool(this);
    }
}
