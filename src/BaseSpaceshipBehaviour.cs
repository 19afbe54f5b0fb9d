/*
 * Selectable ship that steers toward a stored point. MoveTo records the point and sets a moving
 * flag. Each Update while the flag is set pushes the ship along its up axis and turns it toward
 * the point. Selection is published through the game's events.
 */
using UnityEngine;

public class BaseSpaceshipBehaviour : SpaceObjectBehaviour, ISelectableWorldObject
{
    public float speed;
    public float angularSpeed;

    public bool IsMoving{ get { return isMoving; } }

    private bool isMoving;
    protected Vector2 movePosition;

    protected virtual void MoveTo(Vector2 position)
    {
        isMoving = true;
        movePosition = position;
    }

    protected virtual void StopMoving()
    {
        isMoving = false;
    }

    protected override void Update()
    {
        base.Update();
        // MoveCycle never clears isMoving, so the ship keeps flying until StopMoving is called.
        if (isMoving)
        {
            MoveCycle(movePosition);
        }
    }

    protected virtual void MoveCycle(Vector2 position)
    {
        Vector2 direction = position - (Vector2)transform.position;
        transform.position += transform.up * speed * GameTime.DeltaTime * localTimeScale;
        Quaternion rotation = Quaternion.LookRotation(Vector3.forward, direction);
        // Turns by at most angularSpeed degrees per scaled second, so the ship follows an arc
        // instead of snapping around.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, angularSpeed * GameTime.DeltaTime * localTimeScale);
    }

    public void OnWorldSelect()
    {
        MonoSingletone<Game>.Instance.events.objectSelected.Publish(this);
    }

    public void OnWorldDeselect()
    {
        MonoSingletone<Game>.Instance.events.objectDeselected.Publish(this);
    }
}
