/*
 * Instant laser shell that draws a beam from its position to the target and waits 0.04 game
 * seconds. It then hides the beam, damages the target and returns to the pool.
 */
using System.Collections;
using UnityEngine;

public class ShellEnemyLaser : ShellBehaviour
{
    [SerializeField]
    private LineRenderer laserLine;
    [SerializeField]
    private ParticleSystem ps;

    protected override IEnumerator ShootRoutine()
    {
        laserLine.enabled = true;
        laserLine.SetPosition(1, Target.transform.position);
        laserLine.SetPosition(0, transform.position);
        // The hit particle system is optional for this shell.
        if (ps != null) {
            ps.transform.position = Target.transform.position;
        }

        yield return new WaitForGameSeconds(0.04f);

        laserLine.enabled = false;

        ApplyDamage();

        PoolManager.PushToPool(this);
    }
}
