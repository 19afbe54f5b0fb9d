/*
 * Keeps an enemy missile registered on the game map while it is active. Enabling adds it to the
 * map, and disabling or immediate destruction removes it again.
 */
using UnityEngine;

public class EnemyMissleSpaceObject : MissleSpaceObject
{
    protected override void OnEnable()
    {
        base.OnEnable();
        MonoSingletone<Game>.Instance.map.Add(this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Removal on disable is skipped when no Game instance exists.
        if (MonoSingletone<Game>.Instance != null) {
            MonoSingletone<Game>.Instance.map.Remove(this);
        }
    }

    public override void DestroyImmediate()
    {
        base.DestroyImmediate();
        MonoSingletone<Game>.Instance.map.Remove(this);
    }
}
