/*
 * Vector helpers: squared distances between two points or two components' positions, and a test
 * for whether two line segments cross strictly inside both.
 */
using UnityEngine;

public static class Extensions
{
    public const float EPS = 0.001f;

    public static float SqrDistance(this Vector2 a, Vector2 b)
    {
        return Vector2.SqrMagnitude(b - a);
    }

    /// <summary>
    /// The Vector3 positions convert implicitly to Vector2, so z is ignored.
    /// </summary>
    public static float SqrDistance(this MonoBehaviour a, MonoBehaviour b)
    {
        return SqrDistance(a.transform.position, b.transform.position);
    }

    /// <summary>
    /// Solves a + r(b−a) = c + s(d−c). Near-parallel segments (|denominator| &lt; EPS) count as not
    /// crossing even when they overlap. Both r and s must lie in (0.001, 0.999), so touching at or
    /// near an endpoint does not count.
    /// </summary>
    public static bool IsLinePartsIntersected(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
    {
        var denominator = ((b.x - a.x) * (d.y - c.y)) - ((b.y - a.y) * (d.x - c.x));
        float upperBound = 0.999f;

        if (Mathf.Abs(denominator) < EPS)
        {
            return false;
        }

        var numerator1 = ((a.y - c.y) * (d.x - c.x)) - ((a.x - c.x) * (d.y - c.y));
        var numerator2 = ((a.y - c.y) * (b.x - a.x)) - ((a.x - c.x) * (b.y - a.y));

        // For a(0,0) b(2,2) c(0,2) d(2,0): denominator = −8 and both numerators are −4, so r = s =
        // 0.5 and the result is true.
        var r = numerator1 / denominator;
        var s = numerator2 / denominator;

        if (r > EPS && r < upperBound && s > EPS && s < upperBound)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

}
