/*
 * Circle-shaped area whose radius, limited to 0–50 in the inspector, also serves as its Size.
 */
using UnityEngine;

public class CircleArea2D : AreaBase2D
{
    [Range(0, 50)]
    public float radius;

    public override bool Overlap(Vector2 worldPosition)
    {
        // Compares squared lengths to avoid a square root; a point exactly on the rim counts as
        // inside.
        float delta = (Center - worldPosition).sqrMagnitude - radius * radius;
        return delta <= 0.0f;
    }

    protected override bool Overlap(AreaBase2D area)
    {
        // Treats the other area as a circle of radius area.Size. For example, radii 2 and 1 with
        // centers 3 apart give 0, which is not an overlap because touching circles don't count.
        float distance = Vector2.Distance(Center, area.Center) - area.Size - Size;
        return distance < 0;
    }

    public override float Distance(Vector2 worldPosition)
    {
        float distance = Vector2.Distance(Center, worldPosition) - radius;
        if (distance < 0)
        {
            distance = 0;
        }

        return distance;
    }

    public override float Size
    {
        get
        {
            return radius;
        }
    }
}
