/*
 * Holds a base value and the buffs currently applied to it; Value folds them over baseValue in
 * list order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Buffable<T> : MonoBehaviour
{
    public CharacteristicType characteristic;
    public T baseValue;
    public List<Buff<T>> buffs = new List<Buff<T>>();

    public T Value()
    {
        // Example: baseValue 10 with multiplier buffs 2 then 1.5 gives 30. An empty list returns
        // baseValue unchanged.
        return buffs.Aggregate(baseValue, (cur, buff) => buff.Buffed(cur));
    }

    public static implicit operator T(Buffable<T> buffable)
    {
        return buffable.Value();
    }
}
