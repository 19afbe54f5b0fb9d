/*
 * Missile aimed at enemy spaceships. Only enemies that are BaseSpaceshipBehaviour are damaged or
 * picked as new targets, so other enemy objects are ignored. The blast credits the shooter, and
 * damage falls off through damageFunction evaluated at distance over radius.
 */
using UnityEngine;

public class ShellMissleAntiShip : MissleBase
{
    protected override void ApplyDamage()
    {
        for (int i = 0; i < MonoSingletone<Game>.Instance.map.EnemiesObjects.Count; i++) {
            if (MonoSingletone<Game>.Instance.map.EnemiesObjects[i] is BaseSpaceshipBehaviour) {
                AreaBase2D area = MonoSingletone<Game>.Instance.map.EnemiesObjects[i].Area;
                float distance = area == null
                    ? Vector2.Distance(transform.position,
                        MonoSingletone<Game>.Instance.map.EnemiesObjects[i].transform.position)
                    : area.Distance(transform.position);
                // A ship 2 units away inside a 4-unit radius reads the curve at 0.5.
                if (distance <= damgeRadius) {
                    MonoSingletone<Game>.Instance.map.EnemiesObjects[i].ApplyDamage(damagePower * damageFunction.Evaluate(distance / damgeRadius),
                        Shooter);
                }
            }
        }
    }

    protected override SpaceObjectBehaviour Retarget()
    {
        for (int i = 0; i < MonoSingletone<Game>.Instance.map.EnemiesObjects.Count; i++) {
            // Returns the first qualifying ship in list order within the squared radius. It
            // returns null otherwise, and ShootRoutine then tries again on the next frame.
            if (MonoSingletone<Game>.Instance.map.EnemiesObjects[i] is BaseSpaceshipBehaviour &&
                ((Vector2)transform.position).SqrDistance(
                MonoSingletone<Game>.Instance.map.EnemiesObjects[i].transform.position) < retargetSqrRadius) {
                return MonoSingletone<Game>.Instance.map.EnemiesObjects[i];
            }
        }
        return null;
    }
}
