/*
 * Railgun shell that draws its beam to a randomly offset point near the target and moves the hit
 * particles there. It still damages the target outright, so the offset is only visual.
 */
using System.Collections;
using UnityEngine;

public class ShellRailgun : ShellBehaviour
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
        // The spread is the target area's size, or DEVIATION when the target has no area.
        var spread = Target.Area == null ? DEVIATION : Target.Area.Size;
        var random = Random.Range(-spread, spread);
        // One random value offsets both axes, so the end point lies on the diagonal through the
        // target.
        var deviation = new Vector2(random + Target.transform.position.x, random + Target.transform.position.y);
        laserLine.SetPosition(1, deviation);
        ps.transform.position = deviation;

        ApplyDamage();

        yield return new WaitForGameSeconds(lifeTime);

        laserLine.enabled = false;
        PoolManager.PushToPool(this);
    }

    private const float DEVIATION = 0.05f;
}
