/*
 * Singleton list of prefabs, looked up by component type.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefabsFactory : MonoSingletone<PrefabsFactory>
{
#pragma warning disable 649

    [SerializeField]
    private List<BaseBehaviour> prefabs;

#pragma warning restore 649

    /// <summary>
    /// Returns the first entry castable to T, so an entry of a subclass placed earlier also
    /// matches. When nothing matches, it logs an error and returns null.
    /// </summary>
    public T GetPrefab<T>() where T : BaseBehaviour
    {
        for (int i = 0; i < prefabs.Count; i++)
        {
            var prefab = prefabs[i] as T;

            if (prefab != null)
            {
                return prefab;
            }
        }

        Debug.LogErrorFormat("Can't find prefab {0} in list!", typeof(T).ToString());
        return null;
    }
}
