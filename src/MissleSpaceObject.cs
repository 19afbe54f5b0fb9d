/*
 * Space object body of a missile whose Destroy takes effect only once. It marks itself destroyed,
 * plays the optional destroy effect at its position and tells the linked shell to explode.
 */
using UnityEngine;

public class MissleSpaceObject : SpaceObjectBehaviour
{
    [SerializeField]
    private MissleBase missleShell;

    public override void Destroy()
    {
        if (!IsDestroyed) {
            IsDestroyed = true;
            if (destroyEffectPrefab != null) {
                var effect = PoolManager.GetFromPool<ExplosionEffect>(destroyEffectPrefab,
                    MonoSingletone<Game>.Instance.map);
                effect.Play(transform.position);
            }
            missleShell.Explode();
        }
    }
}
