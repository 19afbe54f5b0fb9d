/*
 * Timed area that deals damagePerPeriod on each stay callback to enemy attack spaceships inside
 * it, passing no damager. Other space objects are ignored.
 */
using UnityEngine;

public class DamageOverTimeEffect : DurableAreaOfEffect
{
    public int damagePerPeriod = 1;

    protected override void UpdateEffect(SpaceObjectBehaviour spaceObject)
    {
        base.UpdateEffect(spaceObject);

        var spaceship = spaceObject as EnemyAttackSpaceshipBehaviour;

        if (spaceship != null)
        {
            spaceship.ApplyDamage(damagePerPeriod, null);
        }
    }
}
