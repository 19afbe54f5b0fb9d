/*
 * Beam shell that draws a line to its target, moves the hit particles there and damages the target
 * at once. The beam stays visible for lifeTime game seconds before the shell returns to the pool.
 */
using System.Collections;
using UnityEngine;

public class ShellImpulseLaser : ShellBehaviour
{
    [SerializeField]
    private LineRenderer laserLine;
    [SerializeField]
    private float lifeTime;
    [SerializeField]
    private ParticleSystem ps;

    protected override IEnumerator ShootRoutine()
    {
        laserLine.enabled = true;

        laserLine.SetPosition(0, transform.position);
        laserLine.SetPosition(1, Target.transform.position);
        ps.transform.position = Target.transform.position;

        ApplyDamage();

        yield return new WaitForGameSeconds(lifeTime);

        laserLine.enabled = false;
        PoolManager.PushToPool(this);
    }
}
