/*
 * Base for guided missiles. ShootRoutine steers toward the target each frame and accelerates up to
 * maxSpeed until its timer runs out or it comes within detonationDistance. It then destroys its
 * space object, whose Destroy calls Explode on its linked shell. Explode stops the flight, applies
 * subclass-defined damage, fades the trail over dissoveTime and pools the shell. Subclasses supply
 * replacement targets through Retarget.
 */
using System.Collections;
using UnityEngine;

public abstract class MissleBase : ShellBehaviour
{
    public float startSpeed;
    public float maxSpeed;
    public float acceleration;

    public float angularSpeed;

    public float detonationTime;
    public float detonationDistance;

    public float damgeRadius;

    public float retargetSqrRadius;

    public bool rotateToTarget;
    public bool detonateIfNegativeDirection;

    public float dissoveTime;

    [SerializeField]
    protected AnimationCurve damageFunction;
    [SerializeField]
    private Renderer missleBodyRenderer;
    [SerializeField]
    private TrailRendererTiling trail;

    [SerializeField]
    protected MissleSpaceObject missleObject;

    private const float RETARGET_COOLDOWN = 0.5f;

    protected abstract SpaceObjectBehaviour Retarget();

    protected override IEnumerator ShootRoutine()
    {
        // The visuals are reset because ExplodeRoutine hides the body and fades the trail on a
        // pooled shell.
        missleBodyRenderer.enabled = true;
        trail.Alpha = 1;
        trail.Clear();

        float detonationTimer = detonationTime;
        float speed = startSpeed;
        // Starting at MaxValue lets the loop run before any target distance is known.
        float targetDistance = float.MaxValue;
        Vector2 targetDir = Vector2.zero;

        if (rotateToTarget) {
            transform.rotation = Quaternion.LookRotation(Vector3.forward,
                Target.transform.position - transform.position);
        }
        else {
            transform.rotation = Shooter.transform.rotation;
        }

        while (detonationTimer > 0 && targetDistance > detonationDistance) {
            // A null or destroyed target triggers a retarget. On that frame the missile keeps
            // steering along the previous direction.
            if (Target?.IsDestroyed ?? true) {
                Target = Retarget();
            }
            else {
                targetDir = Target.Area.Center - (Vector2)transform.position;
                targetDistance = Target.Area.Distance(transform.position);
                if (detonateIfNegativeDirection) {
                    // Scaling by the sign of the dot product makes distance negative once the
                    // target is behind, ending the loop at once.
                    targetDistance *= Mathf.Sign(Vector2.Dot(transform.up, targetDir));
                }
            }

            // Movement, turning and acceleration use the missile's local time scale, while the
            // detonation timer below counts plain game time.
            float scaledDeltaTime = missleObject.localTimeScale * GameTime.DeltaTime;
            transform.position += transform.up * speed * scaledDeltaTime;
            Quaternion targetRotation = Quaternion.LookRotation(Vector3.forward, targetDir);
            // Turns at most angularSpeed degrees per scaled second toward the target direction.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation,
                angularSpeed * scaledDeltaTime);

            if (speed < maxSpeed) {
                speed += acceleration * scaledDeltaTime;
            }

            detonationTimer -= GameTime.DeltaTime;

            yield return null;
        }

        // Reached on timeout, on proximity, or when the negative-direction check makes the
        // distance negative.
        missleObject.Destroy();
    }

    public virtual void Explode()
    {
        // Stopping coroutines ends ShootRoutine, so the missile stops moving while it explodes.
        StopAllCoroutines();
        StartCoroutine(ExplodeRoutine());
    }

    private IEnumerator ExplodeRoutine()
    {
        missleBodyRenderer.enabled = false;

        ApplyDamage();

        float progress = 1;
        // With dissoveTime 0.5, alpha drops by DeltaTime/0.5 per frame and reaches zero after
        // about half a game second.
        while (progress >= 0) {
            progress -= GameTime.DeltaTime / dissoveTime;
            trail.Alpha = progress;
            yield return null;
        }

        PoolManager.PushToPool(this);
    }

    protected abstract override void ApplyDamage();
}
