/*
 * Turns the overlap callbacks of CircleArea2D into start, update and end hooks for space objects.
 * Each callback looks up a SpaceObjectBehaviour on the overlapping area and ignores areas that
 * have none. The three virtual hooks are empty here, so a subclass overrides only the phases it
 * needs.
 */
using UnityEngine;

public class AreaOfEffect : CircleArea2D
{
    protected override void OnAreaEnter(AreaBase2D overlapedArea)
    {
        var spaceObject = overlapedArea.GetComponent<SpaceObjectBehaviour>();

        if (spaceObject != null)
        {
            StartEffect(spaceObject);
        }
    }

    protected override void OnAreaExit(AreaBase2D overlapedArea)
    {
        var spaceObject = overlapedArea.GetComponent<SpaceObjectBehaviour>();

        if (spaceObject != null)
        {
            EndEffect(spaceObject);
        }
    }

    protected override void OnAreaStay(AreaBase2D overlapedArea)
    {
        var spaceObject = overlapedArea.GetComponent<SpaceObjectBehaviour>();

        if (spaceObject != null)
        {
            UpdateEffect(spaceObject);
        }
    }

    protected virtual void UpdateEffect(SpaceObjectBehaviour spaceObject) { }

    protected virtual void StartEffect(SpaceObjectBehaviour spaceObject) { }

    protected virtual void EndEffect(SpaceObjectBehaviour spaceObject) { }
}
