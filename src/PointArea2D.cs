/*
 * Zero-size area standing for a single point; it overlaps a position only when that position is
 * almost exactly at its Center.
 */
using System;
using UnityEngine;

public class PointArea2D : AreaBase2D
{
    private const float OVERLAP_SQR_EPSILON = 0.001f;

    public override bool Overlap(Vector2 worldPosition)
    {
        // A squared distance below 0.001 means the position is within about 0.03 units.
        var delta = Math.Abs((Center - worldPosition).sqrMagnitude);
        return delta < OVERLAP_SQR_EPSILON;
    }

    protected override bool Overlap(AreaBase2D area)
    {
        // Asks the other area whether it contains this point.
        return area.Overlap(Center);
    }

    public override float Distance(Vector2 worldPosition)
    {
        return Vector2.Distance(Center, worldPosition);
    }

    public override float Size
    {
        get
        {
            return 0;
        }
    }
}
