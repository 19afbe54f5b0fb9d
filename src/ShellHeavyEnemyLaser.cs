/*
 * Beam shell that damages its target on each Shoot and stays visible until endTime. UpdateEndTime
 * sets endTime to LIFE_TIME past the current game time, and HeavyLaserWeapon calls it before every
 * shot. Disabling raises onDisable so the owner can drop its reference.
 */
using System;
using System.Collections;
using UnityEngine;

public class ShellHeavyEnemyLaser : ShellBehaviour
{
    [SerializeField]
    private LineRenderer laserLine;
    [SerializeField]
    private ParticleSystem ps;

    private float endTime;

    private const float LIFE_TIME = 0.2f;

    public event Action onDisable;

    protected override IEnumerator ShootRoutine()
    {
        laserLine.enabled = true;

        laserLine.SetPosition(0, transform.position);
        laserLine.SetPosition(1, Target.transform.position);
        ps.transform.position = Target.transform.position;

        ApplyDamage();

        // Only endTime is watched here, so repeated UpdateEndTime calls keep the beam up: shots
        // every 0.1 s sustain it, and a gap longer than 0.2 s ends it.
        while (GameTime.Time <= endTime) {
            yield return null;
        }

        laserLine.enabled = false;
        PoolManager.PushToPool(this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (onDisable == null) {
            return;
        }
        onDisable();
    }

    public void UpdateEndTime()
    {
        endTime = GameTime.Time + LIFE_TIME;
    }
}
