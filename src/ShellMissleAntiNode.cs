/*
 * Missile aimed at allied objects. Its blast damages every ally within damgeRadius, with
 * curve-based falloff and no credited attacker. Retarget picks the first ally closer than the
 * squared retarget radius.
 */
using UnityEngine;

public class ShellMissleAntiNode : MissleBase
{
    protected override void ApplyDamage()
    {
        for (int i = 0; i < MonoSingletone<Game>.Instance.map.AlliesObjects.Count; i++) {
            AreaBase2D area = MonoSingletone<Game>.Instance.map.AlliesObjects[i].Area;
            // Distance is measured to the ally's area when it has one, otherwise to its position.
            float distance = area == null
                ? Vector2.Distance(transform.position,
                    MonoSingletone<Game>.Instance.map.AlliesObjects[i].transform.position)
                : area.Distance(transform.position);
            if (distance <= damgeRadius) {
                MonoSingletone<Game>.Instance.map.AlliesObjects[i].ApplyDamage(damagePower * damageFunction.Evaluate(distance / damgeRadius),
                    null);
            }
        }
    }

    protected override SpaceObjectBehaviour Retarget()
    {
        for (int i = 0; i < MonoSingletone<Game>.Instance.map.AlliesObjects.Count; i++) {
            // List order decides, not nearness: the first match is returned even if another ally
            // is closer.
            if (((Vector2)transform.position).SqrDistance(MonoSingletone<Game>.Instance.map.AlliesObjects[i].transform.position) < retargetSqrRadius) {
                return MonoSingletone<Game>.Instance.map.AlliesObjects[i];
            }
        }
        return null;
    }
}
