/*
 * Base for projectiles. Shoot records the shooter, the target and a damage multiplier, then
 * restarts the subclass ShootRoutine. The default ApplyDamage hits the target with damagePower
 * scaled by that multiplier, crediting the shooter.
 */
using System.Collections;
using UnityEngine;

public abstract class ShellBehaviour : BaseBehaviour
{
    public float damagePower;

    private Coroutine shotRoutine;
    private float damageMultiplier;

    public virtual void Shoot(SpaceObjectBehaviour shellShooter, SpaceObjectBehaviour shootTarget, float multiplier = 1)
    {
        Shooter = shellShooter;
        Target = shootTarget;

        damageMultiplier = multiplier;

        // Stopping the earlier routine keeps a reused shell from running two routines at once.
        if (shotRoutine != null) {
            StopCoroutine(shotRoutine);
        }
        shotRoutine = StartCoroutine(ShootRoutine());
    }

    protected abstract IEnumerator ShootRoutine();

    protected virtual void ApplyDamage()
    {
        if (Target != null) {
            Target.ApplyDamage(damagePower * damageMultiplier, Shooter);
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // References are cleared on disable so a pooled shell does not keep pointing at old
        // objects.
        Target = null;
        Shooter = null;
    }

    public SpaceObjectBehaviour Shooter { get; protected set; }
    public SpaceObjectBehaviour Target { get; protected set; }
}
