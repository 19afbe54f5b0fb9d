/*
 * Singleton catalogue of object data. It finds an entry by type, sums upgrade prices and spawns
 * pooled prefabs for a given type and level.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectsData : MonoSingletone<ObjectsData>
{
    public List<ObjectData> objectsList;

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Sums mineralsRequired over the first level entries: with costs 10, 20 and 30, level 2 gives
    /// 30. Unknown types give 0, and levels beyond the list sum every entry.
    /// </summary>
    public int GetObjectFullPrice(SpaceObjectType type, int level)
    {
        int fullPrice = 0;
        ObjectData data = GetObjectDataByType(type);

        if (data != null)
        {
            for (int i = 0; (i < level) && (i < data.levels.Count); i++)
            {
                fullPrice += data.levels[i].mineralsRequired;
            }
        }

        return fullPrice;
    }

    /// <summary>
    /// Linear search that returns the first entry with that type, or null.
    /// </summary>
    public ObjectData GetObjectDataByType(SpaceObjectType type)
    {
        for (int i = 0; i < objectsList.Count; i++)
        {
            if (objectsList[i].objectType == type)
            {
                return objectsList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns null for unknown types. GetLevelData clamps the level, and the pooled object gets
    /// the type's data attached.
    /// </summary>
    public SpaceObjectBehaviour CreateObjectByType(SpaceObjectType type, int level = 1)
    {
        ObjectData data = GetObjectDataByType(type);

        if (data != null)
        {
            SpaceObjectBehaviour go = PoolManager.GetFromPool(data.GetLevelData(level).objectPrefab);

            if (go != null)
            {
                go.objectData = data;
            }

            return go;
        }

        return null;
    }
}
