/*
 * Space object that publishes itself to the game's selection and deselection events when it is
 * picked or released in the world.
 */
using UnityEngine;

public class SelectableSpaceObject : SpaceObjectBehaviour, ISelectableWorldObject
{

    public void OnWorldSelect()
    {
        MonoSingletone<Game>.Instance.events.objectSelected.Publish(this);
    }

    public void OnWorldDeselect()
    {
        MonoSingletone<Game>.Instance.events.objectDeselected.Publish(this);
    }
}
