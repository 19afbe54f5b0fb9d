/*
 * Blast shell that destroys its own shooter and damages every ally within a squared radius. It
 * then plays a pooled explosion and returns itself to the pool one frame later.
 */
using System.Collections;
using UnityEngine;

public class KamikazeBombShell : ShellBehaviour
{
    public float damgeSqrRadius;

    [SerializeField]
    protected AnimationCurve damageFunction;
    [SerializeField]
    private ExplosionEffect explosionPrefab;

    public override void Shoot(SpaceObjectBehaviour shellShooter, SpaceObjectBehaviour shootTarget, float multiplier = 1)
    {
        base.Shoot(shellShooter, shootTarget, multiplier);

        ApplyDamage();

        var effect = PoolManager.GetFromPool<ExplosionEffect>(explosionPrefab,
            MonoSingletone<Game>.Instance.map);
        effect.Play(transform.position);
    }

    protected override void ApplyDamage()
    {
        Shooter.Destroy();

        for (int i = 0; i < MonoSingletone<Game>.Instance.map.AlliesObjects.Count; i++) {
            // Falloff is sampled on squared distance over squared radius, so at half the radius
            // the curve is read at 0.25, not 0.5.
            float sqrDistance = ((Vector2)transform.position).SqrDistance(MonoSingletone<Game>.Instance.map.AlliesObjects[i].transform.position);

            if (sqrDistance <= damgeSqrRadius) {
                // No attacker is passed as the damage source.
                MonoSingletone<Game>.Instance.map.AlliesObjects[i].ApplyDamage(damagePower * damageFunction.Evaluate(sqrDistance / damgeSqrRadius), null);
            }
        }
    }

    protected override IEnumerator ShootRoutine()
    {
        // Pooling waits one frame, so the shell is returned after the blast frame rather than
        // inside Shoot.
        yield return null;
        PoolManager.PushToPool(this);
    }
}
