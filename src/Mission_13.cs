/*
 * Mission that places three retranslator objects on the map when it begins and adds no waves,
 * dialogs or timers of its own.
 */
using UnityEngine;

public class Mission_13 : MissionBase
{
    public SpaceObjectBehaviour retranslator_1;
    public SpaceObjectBehaviour retranslator_2;
    public SpaceObjectBehaviour retranslator_3;

    public override void Begin()
    {
        base.Begin();

        Game.Instance.map.AddSpaceObject(retranslator_1);
        Game.Instance.map.AddSpaceObject(retranslator_2);
        Game.Instance.map.AddSpaceObject(retranslator_3);
    }
}
