/*
 * Completes when another designated objective completes, and fails as soon as any listed object is
 * destroyed, so its outcome is driven entirely by those events. Init needs completionObjective and
 * every array entry assigned. Dispose must follow Init so that it removes the same subscriptions.
 */
using UnityEngine;

/// <summary> Fail if one of specified objects will be destroyed </summary>
public class ProtectObjectsObjective : ObjectiveBase
{
    [SerializeField]
    protected SpaceObjectBehaviour[] protectedObjects;

    [SerializeField]
    private ObjectiveBase completionObjective;

    public override void Init()
    {
        base.Init();

        completionObjective.onCompleted += Complete;

        for (int i = 0; i < protectedObjects.Length; i++)
        {
            protectedObjects[i].onDestroy += OnObjectDestroyed;
        }
    }

    public override void Dispose()
    {
        base.Dispose();

        completionObjective.onCompleted -= Complete;

        for (int i = 0; i < protectedObjects.Length; i++)
        {
            protectedObjects[i].onDestroy -= OnObjectDestroyed;
        }
    }

    private void Complete()
    {
        IsCompleted = true;
    }

    private void OnObjectDestroyed(SpaceObjectBehaviour spaceObject)
    {
        IsFailed = true;
    }
}
