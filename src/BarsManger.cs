/*
 * Keeps at most one bar per object in barsMap and decides when a bar exists. UpdateBar creates a
 * bar for an object once its value drops below 1 and updates it while the value stays below. It
 * returns the bar to the pool when the value reaches 1 again. Subclasses supply CreateBar and call
 * RemoveObjectBar when an object leaves.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class BarsManger<T> : MonoBehaviour where T : SpaceObjectBehaviour
{
    protected Dictionary<T, AbstractObjectBar> barsMap = new Dictionary<T, AbstractObjectBar>();

    protected void UpdateBar(SpaceObjectBehaviour spaceObj, float normValue)
    {
        T barOwner = spaceObj as T;

        if (!barsMap.ContainsKey(barOwner))
        {
            // A full or negative value makes no bar: for example, 1.0 stays hidden while 0.6
            // creates one.
            if (normValue >= 1.0f || normValue < 0.0f)
                return;

            AbstractObjectBar barObj = CreateBar(barOwner);
            barsMap.Add(barOwner, barObj);
        }
        else
        {
            if (normValue >= 1.0f)
            {
                RemoveObjectBar(barOwner);
                return;
            }
        }

        barsMap[barOwner].UpdateBar(normValue);
    }

    protected void RemoveObjectBar(T spaceObj)
    {
        AbstractObjectBar bar = null;
        if (barsMap.TryGetValue(spaceObj, out bar))
        {
            barsMap.Remove(spaceObj);
            PoolManager.PushToPool(bar);
        }
    }

    protected abstract AbstractObjectBar CreateBar(T spaceObj);
}
