/*
 * Ally attack ship that hunts enemy ships. FindTarget scans the map's enemy list for the nearest
 * BaseSpaceshipBehaviour. While the ship is enabled, UpdateTarget is hooked to the map's
 * onEnemyAdded event and switches to a newly added enemy when it is closer than the current
 * target. Both targets are cleared on disable.
 */
using UnityEngine;

public class AllyAttackSpaceshipBehaviour : AttackSpaceshipBehaviour
{ 
    protected override void OnEnable()
    {
        base.OnEnable();
        MonoSingletone<Game>.Instance.map.onEnemyAdded += UpdateTarget;
        weapon.Init();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        attackTarget = null;
        defenseTarget = null;

        if (MonoSingletone<Game>.Instance != null)
        {
            MonoSingletone<Game>.Instance.map.onEnemyAdded -= UpdateTarget;
        }
    }

    protected override SpaceObjectBehaviour FindTarget()
    {
        float minDistance = float.MaxValue;
        const float defenseAdditionalRange = 25f;
        // With a defense target set, the search is limited to twice the larger of 25 and
        // attackSqrDistance. For example, attackSqrDistance 16 gives a limit of 50. Without a
        // defense target, any distance qualifies.
        float defenseSqrDistance = defenseTarget == null ? float.MaxValue : Mathf.Max(defenseAdditionalRange, attackSqrDistance) * 2f;
        SpaceObjectBehaviour target = null;

        Vector2 centerTarget = transform.position;
        // The search centres on the defense target only when that target has a different
        // allegiance; otherwise it centres on this ship.
        if(defenseTarget != null && defenseTarget.allegiance != allegiance)
        {
            centerTarget = defenseTarget.transform.position;
        }

        for (int i = 0; i < MonoSingletone<Game>.Instance.map.EnemiesObjects.Count; i++)
        {
            if (MonoSingletone<Game>.Instance.map.EnemiesObjects[i] is BaseSpaceshipBehaviour)
            {
                // Adds random jitter of up to targerRandomSqrDistance, so candidates at nearly
                // equal range are ranked randomly.
                float distance = centerTarget.SqrDistance(MonoSingletone<Game>.Instance.map.EnemiesObjects[i].transform.position) + Random.Range(0f, targerRandomSqrDistance);
                if (distance < minDistance && distance <= defenseSqrDistance)
                {
                    minDistance = distance;
                    target = MonoSingletone<Game>.Instance.map.EnemiesObjects[i];
                }
            }
        }

        return target;
    }

    protected override void UpdateTarget(SpaceObjectBehaviour obj)
    {
        if (attackTarget == null || (attackTarget != null && this.SqrDistance(obj) < this.SqrDistance(attackTarget)))
        {
            attackTarget = obj;
            MoveTo(AttackPosition(attackTarget));
        }
    }
}
