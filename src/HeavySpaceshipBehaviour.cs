/*
 * Attack ship that eases toward its move target. It accelerates while farther than the threshold
 * distance and brakes to exactly zero inside it, and it can attack only when stopped. It faces its
 * attack target when one exists, otherwise its move target.
 */
using UnityEngine;

public class HeavySpaceshipBehaviour : EnemyAttackSpaceshipBehaviour
{
    public float accelerationSqrDistanceThreshold;
	public float acceleration;
	[HideInInspector] public float currentSpeed;

	protected override void MoveCycle(Vector2 targetPosition)
	{
		Vector2 ownToTargetDir = targetPosition - (Vector2)transform.position;
        float time = GameTime.DeltaTime * localTimeScale;

        if (ownToTargetDir.sqrMagnitude > accelerationSqrDistanceThreshold)
		{
			if(currentSpeed < 1)
				currentSpeed += acceleration * time;
		}
		else if(currentSpeed > 0)
		{
			currentSpeed -= acceleration * time;
			currentSpeed = Mathf.Clamp(currentSpeed, 0, currentSpeed);
		}

        transform.position += transform.up * currentSpeed * speed * time;

        Vector2 lookAtTargetDir = (attackTarget != null) ? ((Vector2)attackTarget.transform.position - (Vector2)transform.position) : ownToTargetDir;

        Quaternion targetRotation = Quaternion.LookRotation(Vector3.forward, lookAtTargetDir);
        transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, angularSpeed * time);
	}

	protected override bool CanAttack()
	{
		// The clamp in MoveCycle lets currentSpeed reach exactly zero, which this equality test
		// needs.
		return base.CanAttack() && currentSpeed == 0;
	}

    protected override Vector2 AttackPosition(SpaceObjectBehaviour target)
    {
		//Calculating position to stay closer at target than convergenceDistance
		float currentDistanceBetweenObjects = Vector2.Distance(target.transform.position, transform.position);
		if(currentDistanceBetweenObjects > convergenceDistance)
		{
			// Returns the point on the line from the target toward this ship at
			// convergenceDistance from the target. For example, a target at the origin, the ship
			// at (10,0) and distance 4 give (4,0).
			return target.transform.position + (transform.position - target.transform.position).normalized * convergenceDistance;
		}
		else
		{
			return	transform.position;
		}
    }
}
