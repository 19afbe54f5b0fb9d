/*
 * Circle area that invokes onEnter when an overlapping area has a NodeBehaviour whose IsBuilded
 * check passes.
 */
using UnityEngine;
using UnityEngine.Events;

public class CircleAreaNodeTrigger2D : CircleArea2D
{
    public UnityEvent onEnter;
    public bool oneOff;

    private bool isUsed;

    /// <summary>
    /// Checking on stay instead of on enter catches nodes that finish building after they entered.
    /// Without oneOff, the event fires again on every poll while a built node stays inside; with
    /// oneOff, the first hit disposes the area.
    /// </summary>
    protected override void OnAreaStay(AreaBase2D overlapedArea)
    {
        base.OnAreaStay(overlapedArea);

        if (oneOff && isUsed)
            return;

        var node = overlapedArea.GetComponent<NodeBehaviour>();
        if (node != null && node.IsBuilded())
        {
            base.OnAreaEnter(overlapedArea);
            onEnter?.Invoke();

            isUsed = true;

            if (oneOff)
            {
                Dispose();
            }
        }
    }
}
