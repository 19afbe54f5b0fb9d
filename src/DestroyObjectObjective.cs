/*
 * Completes when the given space object reports its destruction; Dispose removes the handler
 * unless the reference is null.
 */
using UnityEngine;

public class DestroyObjectObjective : ObjectiveBase
{
	[SerializeField] protected SpaceObjectBehaviour spaceObject;

	public override void Init ()
	{
		base.Init ();
		spaceObject.onDestroy += OnObjectDestroyed;
	}

	public override void Dispose ()
	{
		base.Dispose ();
		if (spaceObject != null) {
			spaceObject.onDestroy -= OnObjectDestroyed;
		}
	}

	private void OnFlightFinished ()
	{
		IsFailed = true;
	}

	private void OnObjectDestroyed (SpaceObjectBehaviour obj)
	{
		IsCompleted = true;
	}
}
