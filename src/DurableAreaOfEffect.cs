/*
 * Area that returns itself to the pool lifeTime after it is enabled. Pooled objects are enabled
 * again on reuse, so each reuse restarts the timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DurableAreaOfEffect : AreaOfEffect
{
    [SerializeField]
    private float lifeTime;

    protected override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(LifeTimeRoutine());
    }

    private IEnumerator LifeTimeRoutine()
    {
        yield return new WaitForGameSeconds(lifeTime);

        // PushToPool deactivates the object, which also stops its coroutines.
        PoolManager.PushToPool(this);
    }
}
