/*
 * Area shaped as a union of circles. Each circle is given by a radius and a local offset, and the
 * offset is turned into a world position through the transform on every test.
 */
using UnityEngine;

public class CompositeCircleArea2D : AreaBase2D
{
    [SerializeField]
    private CompositeCircleData[] circles;

    public override float Size
    {
        get
        {
            // Reports Size 0, so other areas' circle tests treat this area as a point at its
            // Center.
            return 0;
        }
    }

    public override bool Overlap(Vector2 worldPosition)
    {
        for (var i = 0; i < circles.Length; i++)
        {
            var worldCenter = transform.TransformPoint(circles[i].offset);
            if (Vector2.Distance(worldCenter, worldPosition) <= circles[i].radius)
            {
                return true;
            }
        }

        return false;
    }

    public override float Distance(Vector2 worldPosition)
    {
        // Starts at float.MaxValue, which is returned unchanged when circles is empty. The result
        // is negative inside a circle; for example, the center of a radius-1 circle gives -1.
        var nearestDistance = float.MaxValue;
        for (var i = 0; i < circles.Length; i++)
        {
            var worldCenter = transform.TransformPoint(circles[i].offset);
            var distance = Vector2.Distance(worldCenter, worldPosition) - circles[i].radius;
            if (distance < nearestDistance)
            {
                nearestDistance = distance;
            }
        }

        return nearestDistance;
    }

    protected override bool Overlap(AreaBase2D area)
    {
        for (var i = 0; i < circles.Length; i++)
        {
            var worldCenter = transform.TransformPoint(circles[i].offset);
            // Each circle is tested against the other area as a circle of radius area.Size around
            // area.Center, and a single hit is enough.
            var distance = Vector2.Distance(worldCenter, area.Center) - area.Size - circles[i].radius;
            if (distance < 0)
            {
                return true;
            }
        }

        return false;
    }
}

/// <summary>
/// Serialized inspector entry for one circle of a composite area.
/// </summary>
[System.Serializable]
public class CompositeCircleData
{
    public float radius;
    public Vector2 offset;
}
