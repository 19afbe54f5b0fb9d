/*
 * Pools inactive instances in stacks keyed by prefab instance ID. GetFromPool pops a stored
 * instance, or instantiates the prefab and stamps PoolId with the prefab's ID. PushToPool
 * deactivates the object and pushes it onto the stack for its PoolId, so later gets reuse
 * instances last in, first out. Every returned object is activated.
 */
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
    private static Dictionary<int, Stack<BaseBehaviour>> globalPool = new Dictionary<int, Stack<BaseBehaviour>>();

    public static T GetFromPool<T>(T prefab) where T : BaseBehaviour
    {
        T fromPool = null;
        int instanceId = prefab.GetInstanceID();
        Stack<BaseBehaviour> pool = null;

        if (globalPool.TryGetValue(instanceId, out pool))
        {
            if ((pool != null) && (pool.Count > 0))
            {
                fromPool = (T)pool.Pop();
            }
        }

        if (fromPool == null)
        {
            fromPool = Object.Instantiate(prefab);
            // PoolId ties the copy back to its prefab's stack when it is pushed.
            fromPool.PoolId = prefab.GetInstanceID();
        }

        fromPool.gameObject.SetActive(true);
        return fromPool;
    }

    public static T GetFromPool<T>(T prefab, MonoBehaviour parent) where T : BaseBehaviour
    {
        return GetFromPool(prefab, parent.transform);
    }

    /// <summary>
    /// Sets the parent after activation; the position and other state from earlier use are not
    /// reset.
    /// </summary>
    public static T GetFromPool<T>(T prefab, Transform parent) where T : BaseBehaviour
    {
        var fromPool = GetFromPool(prefab);
        fromPool.transform.SetParent(parent);

        return fromPool;
    }

    public static void PushToPool<T>(T obj) where T : BaseBehaviour
    {
        obj.gameObject.SetActive(false);
        Stack<BaseBehaviour> pool = null;

        if (!globalPool.TryGetValue(obj.PoolId, out pool))
        {
            pool = new Stack<BaseBehaviour>();
            globalPool.Add(obj.PoolId, pool);
        }
        else if (pool == null)
        {
            pool = new Stack<BaseBehaviour>();
        }

        pool.Push(obj);
    }
}
