/*
 * Completes when the escorted ship finishes its flight, and fails if the ship is destroyed first.
 */
using UnityEngine;

public class ConvoyTheShipObjective : ObjectiveBase
{
    [SerializeField] protected EscortedShip escortedShip;

    public override void Init()
    {
        base.Init();
        escortedShip.onFlightFinished += OnFlightFinished;
        escortedShip.onDestroy += OnShipDestroyed;
    }

    public override void Dispose()
    {
        base.Dispose();
        // Skips unsubscribing when the ship reference is null.
        if (escortedShip != null)
        {
            escortedShip.onFlightFinished -= OnFlightFinished;
            escortedShip.onDestroy -= OnShipDestroyed;
        }
    }

    private void OnFlightFinished()
    {
        IsCompleted = true;
        // Disposing right after completion removes both handlers, so a later destruction of the
        // ship cannot mark the objective as failed.
        Dispose();
    }

    private void OnShipDestroyed(SpaceObjectBehaviour spaceObject)
    {
        IsFailed = true;
    }
}
