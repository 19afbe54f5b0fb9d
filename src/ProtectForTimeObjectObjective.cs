/*
 * Timed objective that also fails as soon as its protected object reports destruction; completion
 * still comes from the inherited timer. Init and Dispose hook and unhook that object's onDestroy.
 * With no object assigned, it cannot fail this way.
 */
using System;
using UnityEngine;

public class ProtectForTimeObjectObjective : TimeObjectiveBase
{
    /// <summary> Object which must be protected </summary>
    [SerializeField]
    protected SpaceObjectBehaviour m_protectedObject;

    public SpaceObjectBehaviour ProtectedObject { get { return m_protectedObject; } protected set { m_protectedObject = value; } }

    public override void Init()
    {
        base.Init();

        if (ProtectedObject != null)
        {
            ProtectedObject.onDestroy += OnObjectDestroyed;
        }
    }

    public override void Dispose()
    {
        base.Dispose();
        if (ProtectedObject != null)
        {
            ProtectedObject.onDestroy -= OnObjectDestroyed;
        }
    }

    private void OnObjectDestroyed(SpaceObjectBehaviour spaceObject)
    {
        IsFailed = true;
    }
}
