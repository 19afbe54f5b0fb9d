/*
 * Shows a progress value as the number of active objects in an array, and changes object states
 * only when that number changes.
 */
using UnityEngine;

public class ObjectsVisibilityProgressAnimator : MonoBehaviour
{
    public GameObject[] objects;
    /// <summary>
    /// Starting at int.MaxValue makes the first call apply states, since normal progress never
    /// reaches that count.
    /// </summary>
    int lastProgressIndex = int.MaxValue;

    public void SetProgress(float currentValue, float maxValue)
    {
        SetProgress(currentValue / maxValue);
    }

    public void SetProgress(float normProgress)
    {
        // With 5 objects, progress 0.3 gives ceil(1.5) = 2, so objects 0 and 1 are active; any
        // progress above 0 shows at least one.
        var currentProgressIndex = Mathf.CeilToInt(normProgress * objects.Length);
        if (currentProgressIndex != lastProgressIndex)
        {
            lastProgressIndex = currentProgressIndex;
            for (int i = 0; i < objects.Length; i++)
                objects[i].SetActive(i < currentProgressIndex);
        }
    }
}
