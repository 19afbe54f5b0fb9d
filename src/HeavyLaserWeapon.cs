/*
 * Fires a continuous enemy laser that reuses one pooled shell while the target stays inside the
 * attack sector. Each successful shot pushes back the shell's end time. When the shell disables
 * itself, its onDisable event clears the cached reference, so the next shot pulls a fresh shell
 * from the pool.
 */
using UnityEngine;

public class HeavyLaserWeapon : Weapon
{
    [SerializeField]
    protected float attackSectorWidthSqr;

    private ShellHeavyEnemyLaser laser;

    public override bool TryToShot(SpaceObjectBehaviour shellShooter, SpaceObjectBehaviour shootTarget)
    {
        // The cooldown is divided by the shooter's local time scale, so a slowed shooter waits
        // longer: a 1 s cooldown at scale 0.5 becomes 2 s.
        if (GameTime.Time - lastShotTime >= coolDownTimer / shellShooter.localTimeScale) {
            lastShotTime = GameTime.Time;
            UseWeapon(shellShooter, shootTarget);
            return true;
        }
        return false;
    }

    protected override void UseWeapon(SpaceObjectBehaviour shellShooter, SpaceObjectBehaviour shootTarget)
    {
        var distance = Vector3.Distance(shellShooter.transform.position, shootTarget.transform.position);
        // This is the point straight ahead of the shooter at the target's distance. The target is
        // in the sector only if it lies within the square root of attackSectorWidthSqr of that
        // point.
        var direction = shellShooter.transform.position + shellShooter.transform.up * distance;

        if ((shootTarget.transform.position - direction).sqrMagnitude > attackSectorWidthSqr) {
            return;
        }

        // Only a new shell is positioned, subscribed and given the sound; an existing one just
        // gets its end time extended.
        if (laser == null) {
            laser = PoolManager.GetFromPool(shell as ShellHeavyEnemyLaser, MonoSingletone<Game>.Instance.map);
            laser.transform.position = GetShellPosition();
            SignLaser(laser);
            sound.Play();
        }

        laser.UpdateEndTime();
        laser.Shoot(shellShooter, shootTarget);
    }

    private void SignLaser(ShellHeavyEnemyLaser heavyLaser)
    {
        heavyLaser.onDisable += UnsignLaser;
    }

    private void UnsignLaser()
    {
        if (laser != null) {
            laser.onDisable -= UnsignLaser;
            laser = null;
        }
    }

    private void OnDisable()
    {
        UnsignLaser();
    }
}
