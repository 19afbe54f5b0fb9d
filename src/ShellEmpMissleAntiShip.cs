/*
 * Anti-ship missile whose blast damages every enemy spaceship in range and also slows each one.
 * The closer the hit, the more damage and the longer the slowdown. The slow runs as a coroutine on
 * the hit ship, so it keeps going after the missile returns to the pool.
 */
using System.Collections;
using UnityEngine;

public class ShellEmpMissleAntiShip : ShellMissleAntiShip
{
    [SerializeField]
    private float effectDuration;

    protected override void ApplyDamage()
    {
        for (int i = 0; i < MonoSingletone<Game>.Instance.map.EnemiesObjects.Count; i++) {
            if (MonoSingletone<Game>.Instance.map.EnemiesObjects[i] is BaseSpaceshipBehaviour) {
                AreaBase2D area = MonoSingletone<Game>.Instance.map.EnemiesObjects[i].Area;
                // Distance is measured to the ship's area when it has one, otherwise to its
                // position.
                float distance = area == null
                    ? Vector2.Distance(transform.position,
                        MonoSingletone<Game>.Instance.map.EnemiesObjects[i].transform.position)
                    : area.Distance(transform.position);
                if (distance <= damgeRadius) {
                    // At 3 units inside a 6-unit radius the curve is read at 0.5. Its output
                    // scales both the damage and the slow duration.
                    float distanceModifier = damageFunction.Evaluate(distance / damgeRadius);
                    MonoSingletone<Game>.Instance.map.EnemiesObjects[i].ApplyDamage(damagePower * distanceModifier,
                        Shooter);
                    MonoSingletone<Game>.Instance.map.EnemiesObjects[i].StartCoroutine(EffectRoutine(MonoSingletone<Game>.Instance.map.EnemiesObjects[i],
                        effectDuration * distanceModifier));
                }
            }
        }
    }

    private IEnumerator EffectRoutine(SpaceObjectBehaviour target, float duration)
    {
        // The ramp runs from 1 down to 0 over about one game second, waits duration, then climbs
        // back to 1.
        float progress = 1;
        while (progress > 0) {
            // Each frame's value is added before the yield and removed after it, so one ramp step
            // applies per frame: 1, 0.98, 0.96 at 0.02 s frames.
            float previousMultiplier = progress;
            progress -= GameTime.DeltaTime;
            progress = progress < 0 ? 0 : progress;
            target.localTimeScale.AddMultiplier(progress);
            yield return null;
            target.localTimeScale.RemoveMultiplier(previousMultiplier);
        }

        // The wait between the downward and upward ramps lasts duration game seconds.
        yield return new WaitForGameSeconds(duration);

        while (progress < 1) {
            float previousMultiplier = progress;
            progress += GameTime.DeltaTime;
            progress = progress > 1 ? 1 : progress;
            target.localTimeScale.AddMultiplier(progress);
            yield return null;
            target.localTimeScale.RemoveMultiplier(previousMultiplier);
        }
    }
}
