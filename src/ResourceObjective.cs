/*
 * Adds up the amounts of one resource type that the game reports as added, and completes once the
 * total reaches the target. Each change is also pushed as the raw total to
 * onResourceProgressChanged.
 */
using System;
using UnityEngine;

/// <summary>
/// Objective whcih specify how much resource should be mined by player to accomplish mission
/// </summary>
public class ResourceObjective : ObjectiveBase
{
    public Action<int> onResourceProgressChanged;

    [SerializeField]
    private int targetResourceCount;
    private int resourceProgress;

    [SerializeField]
    private ResourceType resourceType = ResourceType.MINERAL;

    public override void Init()
    {
        base.Init();
        // The total restarts from zero on every Init.
        resourceProgress = 0;
        Game.Instance.resources.onAddNew += TrackResources;
    }

    public override void Dispose()
    {
        base.Dispose();
        Game.Instance.resources.onAddNew -= TrackResources;
    }

    private void TrackResources(ResourceType resType, int count)
    {
        if (resType == resourceType)
        {
            resourceProgress += count;
            // Re-evaluated on every add; the setter fires onCompleted only on the false-to-true
            // change. Example: with a target of 1000, adds of 600 then 500 give 1100 and complete
            // on the second add.
            IsCompleted = resourceProgress >= targetResourceCount;
            OnProgressChanged();
        }
    }

    protected override void OnProgressChanged()
    {
        base.OnProgressChanged();
        onResourceProgressChanged?.Invoke(resourceProgress);
    }

    public override string FormatProgress()
    {
        return string.Format(PROGRESS_FORMAT, resourceProgress, targetResourceCount);
    }
}
