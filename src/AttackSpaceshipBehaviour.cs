/*
 * Shared attack AI for ships. Each frame, Update moves the ship and then runs the handler of the
 * current AI state again. In IDLE the ship asks the subclass's FindTarget for a target and
 * switches to ATTACK on success; otherwise it heads for defenseTarget. In ATTACK it fires when in
 * range, re-paths when the target moves, and falls back to IDLE when the target is gone. Taking
 * damage can redirect it at the attacker.
 */
using UnityEngine;

public abstract class AttackSpaceshipBehaviour : BaseSpaceshipBehaviour
{
    public float attackSqrDistance;
    public float moveErrorDistance;
    public float convergenceDistance;
    public float targerRandomSqrDistance;

    public Weapon weapon;

    protected SpaceshipAIState CurrentAIState { get; private set; }
    
    protected SpaceObjectBehaviour attackTarget;
    public SpaceObjectBehaviour defenseTarget;
    protected Vector3 previousTargetPosition;

    protected abstract SpaceObjectBehaviour FindTarget();
    protected abstract void UpdateTarget(SpaceObjectBehaviour obj);

    protected override void MoveTo(Vector2 position)
    {
        // Shifts the destination by a random amount of up to moveErrorDistance on each axis before
        // storing it.
        position += new Vector2(Random.Range(moveErrorDistance, -moveErrorDistance), Random.Range(moveErrorDistance, -moveErrorDistance));
        base.MoveTo(position);
    }

    protected virtual void AICycle()
    {
        SwitchAIState(CurrentAIState);
    }

    protected virtual bool CanAttack()
    {
        return this.SqrDistance(attackTarget) <= attackSqrDistance;
    }

    protected override void Update()
    {
        base.Update();
        AICycle();
    }

    private void SwitchAIState(SpaceshipAIState newAiState)
    {
        CurrentAIState = newAiState;
        switch (CurrentAIState)
        {
            case SpaceshipAIState.IDLE:
            default:
                attackTarget = FindTarget();
                if (attackTarget != null)
                {
                    CurrentAIState = SpaceshipAIState.ATTACK;
                    MoveTo(AttackPosition(attackTarget));
                }
                else if (defenseTarget != null)
                {
                    MoveTo(defenseTarget.transform.position);
                }
                break;
            case SpaceshipAIState.ATTACK:
                // Drops to IDLE, and the recursive call runs the IDLE target search in the same
                // frame.
                if (attackTarget == null || attackTarget.IsDestroyed)
                {
                    SwitchAIState(SpaceshipAIState.IDLE);
                    return;
                }

                if (CanAttack())
                {
                    if (weapon.TryToShot(this, attackTarget))
                    {
                        if (attackTarget == null)
                        {
                            SwitchAIState(SpaceshipAIState.IDLE);
                        }
                        else
                        {
                            MoveTo(AttackPosition(attackTarget));
                        }
                    }
                }
                else if (previousTargetPosition != attackTarget.transform.position)
                {
                    MoveTo(AttackPosition(attackTarget));
                }
                break;     
        }
    }

    public override void ApplyDamage(float damage, SpaceObjectBehaviour damager = null)
    {
        base.ApplyDamage(damage, damager);

        if(IsDestroyed == false && damager != null)
        {
            // Keeps the current target unless the damager is at least as close. For example, with
            // the current target 10 units away and the damager 6 away, the ship switches to the
            // damager.
            attackTarget = attackTarget == null ? damager : Vector2.SqrMagnitude(damager.transform.position - transform.position) > Vector2.SqrMagnitude(attackTarget.transform.position - transform.position) ? attackTarget : damager;
            // Sets ATTACK directly, so the IDLE search is skipped.
            CurrentAIState = SpaceshipAIState.ATTACK;
            MoveTo(AttackPosition(attackTarget));
        }
    }

    protected virtual Vector2 AttackPosition(SpaceObjectBehaviour target)
    {
        previousTargetPosition = target.transform.position;
        // Returns the point convergenceDistance away from the target, on the line toward this
        // ship. For example, a target at (0,0), a ship at (10,0) and a distance of 3 give (3,0).
        return previousTargetPosition + (transform.position - previousTargetPosition).normalized * convergenceDistance;
    }

    public override void DestroyImmediate()
    {
        MonoSingletone<Game>.Instance.map.Remove(this);
        base.DestroyImmediate();
    }
}
