/*
 * Enemy attack ship that targets every object in the map's ally list, not only ships. FindTarget
 * picks the nearest one after random jitter and a penalty for level-0 nodes. UpdateTarget runs
 * when an ally is added or a node is built, and switches to the newcomer if its penalized distance
 * beats the current target's plain distance. Subscriptions are made on enable and removed on
 * disable.
 */
using UnityEngine;

public class EnemyAttackSpaceshipBehaviour : AttackSpaceshipBehaviour
{
    protected override void OnEnable()
    {
        base.OnEnable();
        MonoSingletone<Game>.Instance.map.onAllyAdded += UpdateTarget;
        MonoSingletone<Game>.Instance.events.onNodeBuilded.Subscribe(UpdateTarget);
        weapon.Init();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        attackTarget = null;
        defenseTarget = null;

        if (MonoSingletone<Game>.Instance != null)
        {
            MonoSingletone<Game>.Instance.map.onAllyAdded -= UpdateTarget;
            MonoSingletone<Game>.Instance.events.onNodeBuilded.Unsubscribe(UpdateTarget);
        }
    }

    protected override SpaceObjectBehaviour FindTarget()
    {
        float minDistance = float.MaxValue;
        const float defenseAdditionalRange = 25f;
        // A defense target limits the search to twice the larger of 25 and attackSqrDistance.
        float defenseSqrDistance = defenseTarget == null ? float.MaxValue : Mathf.Max(defenseAdditionalRange, attackSqrDistance) * 2f;
        SpaceObjectBehaviour target = null;

        Vector2 centerTarget = transform.position;
        if(defenseTarget != null && defenseTarget.allegiance != allegiance)
        {
            centerTarget = defenseTarget.transform.position;
        }

        for (int i = 0; i < MonoSingletone<Game>.Instance.map.AlliesObjects.Count; i++)
        {
            float distance = centerTarget.SqrDistance(MonoSingletone<Game>.Instance.map.AlliesObjects[i].transform.position) + Random.Range(0f, targerRandomSqrDistance) + SqrDistanceFineToTarget(MonoSingletone<Game>.Instance.map.AlliesObjects[i]);
            if (distance < minDistance && distance <= defenseSqrDistance)
            {
                minDistance = distance;
                target = MonoSingletone<Game>.Instance.map.AlliesObjects[i];
            }
        }

        return target;
    }

    protected override void UpdateTarget(SpaceObjectBehaviour obj)
    {
        if (obj != null)
        {
            // Only the newcomer carries the penalty. For example, with the current target at 900
            // and a new level-0 node at 100, the node's total is at least 40100, so no switch
            // happens.
            float sqrDistanceToNewTarget = this.SqrDistance(obj) + SqrDistanceFineToTarget(obj);
            if (attackTarget == null || (attackTarget != null && sqrDistanceToNewTarget < this.SqrDistance(attackTarget)))
            {
                attackTarget = obj;
                MoveTo(AttackPosition(attackTarget));
            }
        }
    }

    protected float SqrDistanceFineToTarget(SpaceObjectBehaviour target)
    {
        NodeBehaviour node = target as NodeBehaviour;
        // Level-0 nodes get a random 40000–100000 added, so they rank behind other allies unless
        // those are much farther away.
        if(node != null && node.Level == 0)
        {
            return Random.Range(40000f, 100000f);
        }

        return 0f;
    }
}
