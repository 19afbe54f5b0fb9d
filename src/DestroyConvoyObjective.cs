/*
 * The reverse of the escort objective: destroying the enemy convoy ship completes it, and the ship
 * finishing its flight fails it. Unlike the escort objective, it stays subscribed after either
 * outcome until Dispose runs.
 */
using UnityEngine;

public class DestroyConvoyObjective : ObjectiveBase
{
	[SerializeField] protected EscortedShip enemyConvoyShip;

	public override void Init ()
	{
		base.Init ();
		enemyConvoyShip.onFlightFinished += OnFlightFinished;
		enemyConvoyShip.onDestroy += OnShipDestroyed;
	}

	public override void Dispose ()
	{
		base.Dispose ();
		if (enemyConvoyShip != null) {
			enemyConvoyShip.onFlightFinished -= OnFlightFinished;
			enemyConvoyShip.onDestroy -= OnShipDestroyed;
		}
	}

	private void OnFlightFinished ()
	{
		IsFailed = true;
	}

	private void OnShipDestroyed (SpaceObjectBehaviour spaceObject)
	{
		IsCompleted = true;
	}
}
