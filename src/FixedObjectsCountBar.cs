/*
 * Grows or shrinks a set of icon copies to match a count. New icons are added at the end and extra
 * ones are destroyed from the end, so the earliest icons stay; a count of zero or less removes
 * every icon.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps exactly count copies of an icon under itself.
/// </summary>
public class FixedObjectsCountBar : MonoBehaviour
{
    [SerializeField]
    private GameObject iconPrefab;

    protected List<GameObject> spawnedObjects = new List<GameObject>();

    public virtual void SetCount(int count)
    {
        while (spawnedObjects.Count < count)
        {
            var icon = Instantiate(iconPrefab);
            icon.transform.SetParent(transform, false);
            spawnedObjects.Add(icon);
        }

        while (spawnedObjects.Count > count)
        {
            // Destroy takes effect at the end of the frame, so the list entry is removed at once
            // to keep Count in step.
            Destroy(spawnedObjects[spawnedObjects.Count - 1]);
            spawnedObjects.RemoveAt(spawnedObjects.Count - 1);
        }
    }
}
