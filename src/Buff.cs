/*
 * Typed buff that registers itself on matching Buffable components, whose Value then passes
 * through Buffed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class Buff<T> : NonGenericBuff
{
    public abstract T Buffed(T value);

    public override void Apply(SpaceObjectBehaviour obj)
    {
        // Targets every Buffable<T> on the object or its children whose characteristic matches.
        // List.Add allows duplicates, so applying the same buff twice counts it twice.
        var buffables = obj.GetComponentsInChildren<Buffable<T>>().Where(
            buffable => buffable.characteristic == characteristic).ToList();
        buffables.ForEach(b => b.buffs.Add(this));
    }

    public override void Unapply(SpaceObjectBehaviour obj)
    {
        var buffables = obj.GetComponentsInChildren<Buffable<T>>().Where(
            buffable => buffable.characteristic == characteristic).ToList();
        // Remove drops one occurrence, which balances one earlier Apply.
        buffables.ForEach(b => b.buffs.Remove(this));
    }
}
