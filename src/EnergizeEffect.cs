/*
 * Timed area that adds energyPerPeriod to nodes in deficit on each stay callback. A node at -1
 * with 3 per period ends at 2 and then stops receiving.
 */
using UnityEngine;

public class EnergizeEffect : DurableAreaOfEffect
{
    public int energyPerPeriod = 1;

    protected override void UpdateEffect(SpaceObjectBehaviour spaceObject)
    {
        base.UpdateEffect(spaceObject);

        var node = spaceObject as NodeBehaviour;

        if (node != null && node.EnergyBalance < 0)
            node.EnergyBalance += energyPerPeriod;
    }
}
