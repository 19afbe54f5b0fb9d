/*
 * Timed area that multiplies each entering object's local time scale by multiplier and removes
 * that same factor on exit. Each entry must therefore be paired with an exit.
 */
using UnityEngine;

public class LocalTimeScaleEffect : DurableAreaOfEffect {

	public float multiplier;
	
    protected override void StartEffect(SpaceObjectBehaviour spaceObject)
    {
        base.StartEffect(spaceObject);
        spaceObject.localTimeScale.AddMultiplier(multiplier);
    }

    protected override void EndEffect(SpaceObjectBehaviour spaceObject)
    {
        base.EndEffect(spaceObject);
        spaceObject.localTimeScale.RemoveMultiplier(multiplier);
    }
}
