/*
 * Flies a ship through the waypoints of a ShipPath. InitShip sets the path and resets to the first
 * waypoint, StartMoving heads for it, and each Update advances to the next waypoint once the ship
 * is within range. After the last waypoint it stops and raises onFlightFinished. If removeOnFlyEnd
 * is set, it also destroys itself and removes itself from the map.
 */
using UnityEngine;

public class EscortedShip : BaseSpaceshipBehaviour
{
	public float acceleration = 1;
	public bool removeOnFlyEnd;
	public System.Action onFlightFinished;
    float currentSpeed;
    ShipPath path;
	int currentWaypointIndex;
	const float SQR_THRESHOLD = 0.1f;

	public void InitShip(ShipPath path)
	{
		this.path = path;
        currentWaypointIndex = 0;
	}

	protected override void MoveCycle(Vector2 position)
	{
		Vector2 lookAtTargetDir = position - (Vector2)transform.position;
		float time = GameTime.DeltaTime * localTimeScale;

		// Speed ramps up by acceleration times the scaled delta. The turning rate is multiplied by
		// currentSpeed, so a stopped ship cannot turn. With acceleration 1 at 50 frames per
		// second, reaching speed 1 takes about 50 frames.
		if(lookAtTargetDir.sqrMagnitude > SQR_THRESHOLD && IsMoving)
		{
			if(currentSpeed < 1)
				currentSpeed += acceleration * time;
			
            Quaternion targetRotation = Quaternion.LookRotation(Vector3.forward, lookAtTargetDir);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, angularSpeed * time * currentSpeed);
		} 
		else if(currentSpeed > 0)
		{
			currentSpeed -= acceleration * time;
			currentSpeed = Mathf.Clamp(currentSpeed, 0, currentSpeed);
		}

        transform.position += transform.up * currentSpeed * speed * time;
	}

    protected override void Update()
    {
		if(IsMoving)
		{
			if(CheckDistance())
			{
                int nextIndex = currentWaypointIndex + 1;
                if (nextIndex < path.wayPoints.Length)
                {
                    StartFlyingToTargetPoint(path.wayPoints[nextIndex]);
                    currentWaypointIndex = nextIndex;
                }
                else
                {
                    StopMoving();
                    onFlightFinished?.Invoke();
                    if(removeOnFlyEnd)
                        DestroyImmediate();
                }
			}
		}
        MoveCycle(movePosition);
    }

    public void StartMoving()
    {
		MoveTo(path.wayPoints[currentWaypointIndex]);
    }

    void StartFlyingToTargetPoint(Vector3 targetPoint)
    {
		MoveTo(targetPoint);
    }

    bool CheckDistance()
    {
		// The range is the square root of SQR_THRESHOLD, about 0.32 units, and z is dropped from
		// the comparison.
		return Vector2.SqrMagnitude(path.wayPoints[currentWaypointIndex] - transform.position) <= SQR_THRESHOLD;
    }

    public override void DestroyImmediate()
    {
        base.DestroyImmediate();
        Game.Instance.map.Remove(this);
    }
}
