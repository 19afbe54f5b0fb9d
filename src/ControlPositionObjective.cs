/*
 * Completes as soon as the circle trigger reports that something entered it. It has no failure
 * condition, and Dispose removes the listener.
 */
using UnityEngine;
using UnityEngine.Events;

public class ControlPositionObjective : ObjectiveBase
{
    [SerializeField] protected CircleAreaNodeTrigger2D nodeTrigger;

    public override void Init()
    {
        base.Init();
        nodeTrigger.onEnter.AddListener(OnNodeTriggered);
    }

    public override void Dispose()
    {
        base.Dispose();
        nodeTrigger.onEnter.RemoveListener(OnNodeTriggered);
    }

    private void OnNodeTriggered()
    {
        IsCompleted = true;
    }
}
