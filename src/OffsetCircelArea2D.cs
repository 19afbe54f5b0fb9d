/*
 * Circle area whose center is a local offset transformed into world space.
 */
using UnityEngine;

public class OffsetCircelArea2D : CircleArea2D
{
    public Vector2 offset;

    public override Vector2 Center
    {
        get
        {
            return transform.TransformPoint(offset);
        }
    }
}
