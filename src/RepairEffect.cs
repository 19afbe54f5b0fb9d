/*
 * Area that heals nodes entering it by a fraction of their maximum health, then returns itself to
 * the pool three seconds after being enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RepairEffect : AreaOfEffect
{
    [Range(0, 1)]
    public float repairPercent = 0;

    [SerializeField]
    private Animator animator;

    protected override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(LifeTimeRoutine());
    }

    private IEnumerator LifeTimeRoutine()
    {
        // The realtime wait ignores Time.timeScale.
        yield return new WaitForSecondsRealtime(3);
        PoolManager.PushToPool(this);
    }

    protected override void StartEffect(SpaceObjectBehaviour spaceObject)
    {
        base.StartEffect(spaceObject);

        if (spaceObject is NodeBehaviour)
        {
            // Example: MaxHealth 200 with repairPercent 0.25 heals 50. Healing happens once per
            // entry.
            spaceObject.Heal(spaceObject.MaxHealth * repairPercent);
        }
    }
}
