/*
 * Drives a drone that hovers around one node and heals it while it is damaged. Init places the
 * drone on the node, picks a random nearby destination and subscribes to the node's destruction,
 * so the drone destroys itself along with the node. Each Update runs a state machine: when idle it
 * drifts, and when the node is hurt it turns toward the node, slows until it faces the node within
 * 5 degrees, then accelerates until it is close. It heals each frame until health is full, after
 * which NONE picks a new random point and the drone returns to idle.
 */
using System.Collections;
using UnityEngine;

public class RepairDrone : BaseSpaceshipBehaviour {
    public float acceleration;
    /// <summary>
    /// Health restored per game second, scaled by localTimeScale.
    /// </summary>
    public float repairPerSecond = 1.0F;

    private enum DroneAIState : byte {
        NONE,
        IDLE,
        ROTATE_TO_TARGET,
        MOVE_TO_TARGET,
        REPAIR_TARGET
    }

    /// <summary>
    /// Throttle fraction from 0 to 1, which is multiplied by speed.
    /// </summary>
    private float currentSpeed;

    private NodeBehaviour targetStructure;

    /// <summary>
    /// Recomputed in MoveCycle; NearToTarget reads it.
    /// </summary>
    private Vector2 targetDirection;
    private Quaternion targetRotation;

    private IEnumerator repairingRoutine;
    private DroneAIState currentAIState;

    private const float REPAIR_COOLDOWN = 1f;
    private const float ROTATION_THRESHOLD = 5.0F; // градус

    /// <summary>
    /// Must run before the first Update, because the state machine reads targetStructure.
    /// </summary>
    public void Init(NodeBehaviour target) {
        targetStructure = target;

        transform.position = targetStructure.transform.position;

        MoveToRandom();
        targetStructure.onDestroy += CheckForNodeDestroy;
    }

    private void Dispose() {
        if (targetStructure != null) {
            targetStructure.onDestroy -= CheckForNodeDestroy;
            targetStructure = null;
        }
    }

    protected override void Update() {
        base.Update();
        AICycle();
    }
    
    /// <summary>
    /// Turns by at most angularSpeed times the frame time and moves along the drone's current
    /// facing, so the path curves toward the goal. Example: speed 4, throttle 0.5 and a frame time
    /// of 0.02 give a step of 0.04 units.
    /// </summary>
    protected override void MoveCycle(Vector2 position) {
        targetDirection = position - (Vector2)transform.position;
        targetRotation = Quaternion.LookRotation(Vector3.forward, targetDirection);

        transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation,
                                                      angularSpeed * GameTime.DeltaTime * localTimeScale);
        transform.position += transform.up * currentSpeed * speed * GameTime.DeltaTime * localTimeScale;
    }

    private void AICycle() { SwitchAIState(currentAIState); }

    /// <summary>
    /// Calls itself, so one frame can pass through several states, for example NONE, then IDLE,
    /// then REPAIR_TARGET.
    /// </summary>
    private void SwitchAIState(DroneAIState state) {
        currentAIState = state;
        switch (currentAIState) {
            case DroneAIState.NONE:
                MoveToRandom();
                SwitchAIState(DroneAIState.IDLE);
                break;
            case DroneAIState.IDLE: {
                if (NeedToRepair) {
                    if (NearToTarget) {
                        SwitchAIState(DroneAIState.REPAIR_TARGET);
                        return;
                    }
                    
                    MoveTo(targetStructure.transform.position);
                    SwitchAIState(DroneAIState.ROTATE_TO_TARGET);
                } else {
                    AccelerateMove();
                }
            }
                break;
            case DroneAIState.ROTATE_TO_TARGET:
                // The drone slows while still turning, so it does not overshoot the target.
                if (Quaternion.Angle(transform.rotation, targetRotation) > ROTATION_THRESHOLD) { DecelerateMove(); }
                else { SwitchAIState(DroneAIState.MOVE_TO_TARGET); }
                break;
            case DroneAIState.MOVE_TO_TARGET:
                if (NearToTarget) {
                    StopMoving();
                    SwitchAIState(DroneAIState.REPAIR_TARGET);
                } else { AccelerateMove(); }
                break;
            case DroneAIState.REPAIR_TARGET:
                if (NeedToRepair) {
                    // Example: 1 per second at a frame time of 0.02 and time scale 1 heals 0.02
                    // per frame.
                    targetStructure.Heal(repairPerSecond * GameTime.DeltaTime * localTimeScale);
                } else { SwitchAIState(DroneAIState.NONE); }
                break;
        }
    }

    /// <summary>
    /// Uses the direction from the last MoveCycle call, compared with the node's Area size.
    /// </summary>
    private bool NearToTarget { get { return targetDirection.magnitude <= targetStructure.Area.Size; } }
    private bool NeedToRepair { get { return targetStructure.Health < targetStructure.MaxHealth; } }

    private void MoveToRandom() {
        // The offset lies on a diagonal: with size 1.5 and a random value of 0.5, dist is 1 and
        // the offset is (-1, 1).
        float dist = 2 * Random.Range(-targetStructure.Area.Size, targetStructure.Area.Size);
        var pos = new Vector2(-dist, dist);
        MoveTo(targetStructure.transform.position + (Vector3)pos);
    }

    private void AccelerateMove() {
        if (currentSpeed < 1F) {
            currentSpeed += acceleration * GameTime.DeltaTime * localTimeScale;
            // Keeps the throttle within 0 to 1.
            currentSpeed = Mathf.Clamp01(currentSpeed);
        }
    }

    private void DecelerateMove() {
        if (currentSpeed > 0) {
            currentSpeed -= acceleration * GameTime.DeltaTime * localTimeScale;
            currentSpeed = Mathf.Clamp01(currentSpeed);
        }
    }

    protected override void StopMoving() {
        base.StopMoving();
        currentSpeed = 0;
    }

    private void CheckForNodeDestroy(SpaceObjectBehaviour spaceObject) {
        if (targetStructure.Equals(spaceObject)) { Destroy(); }
    }

    /// <summary>
    /// Unsubscribes from the node only after the base teardown.
    /// </summary>
    public override void DestroyImmediate() {
        base.DestroyImmediate();
        Dispose();
    }
}
