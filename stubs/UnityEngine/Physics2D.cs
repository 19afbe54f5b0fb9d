// Stand-in for the Unity engine: 2D colliders without a physics simulation. Physics2D answers
// overlap queries over the active colliders and sends trigger stay and exit messages for pairs
// that overlap, where one of the two has a Rigidbody2D.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public bool isKinematic;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal bool Active => enabled && gameObject.activeInHierarchy && Engine.IsLive(gameObject);
        internal Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        /// <summary>The shape in world space: its centre, its half extents along its axes and
        /// those axes.</summary>
        internal abstract void Shape(out Vector2 center, out Vector2 halfSize, out Vector2 axisX, out Vector2 axisY, out bool circle);

        internal bool OverlapCircle(Vector2 point, float radius)
        {
            Shape(out var c, out var h, out var ax, out var ay, out var circle);
            if (circle) return (point - c).magnitude <= h.x + radius;
            var d = point - c;
            var lx = Mathf.Clamp(Vector2.Dot(d, ax), -h.x, h.x);
            var ly = Mathf.Clamp(Vector2.Dot(d, ay), -h.y, h.y);
            var closest = c + ax * lx + ay * ly;
            return (point - closest).magnitude <= radius;
        }

        internal bool Overlaps(Collider2D other)
        {
            Shape(out var c1, out var h1, out var x1, out var y1, out var circle1);
            other.Shape(out var c2, out var h2, out var x2, out var y2, out var circle2);
            if (circle1) return other.OverlapCircle(c1, h1.x);
            if (circle2) return OverlapCircle(c2, h2.x);
            foreach (var axis in new[] { x1, y1, x2, y2 })
            {
                float r1 = h1.x * Mathf.Abs(Vector2.Dot(x1, axis)) + h1.y * Mathf.Abs(Vector2.Dot(y1, axis));
                float r2 = h2.x * Mathf.Abs(Vector2.Dot(x2, axis)) + h2.y * Mathf.Abs(Vector2.Dot(y2, axis));
                if (Mathf.Abs(Vector2.Dot(c2 - c1, axis)) > r1 + r2) return false;
            }
            return true;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override void Shape(out Vector2 center, out Vector2 halfSize, out Vector2 axisX, out Vector2 axisY, out bool circle)
        {
            var scale = transform.lossyScale;
            center = transform.TransformPoint(offset);
            halfSize = new Vector2(radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y)), 0);
            axisX = Vector2.right;
            axisY = Vector2.up;
            circle = true;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override void Shape(out Vector2 center, out Vector2 halfSize, out Vector2 axisX, out Vector2 axisY, out bool circle)
        {
            var scale = transform.lossyScale;
            center = transform.TransformPoint(offset);
            halfSize = new Vector2(Mathf.Abs(size.x * scale.x) / 2f, Mathf.Abs(size.y * scale.y) / 2f);
            axisX = ((Vector2)transform.right).normalized;
            axisY = ((Vector2)transform.up).normalized;
            circle = false;
        }
    }

    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore)
            {
                ignoredLayers.Add((layer1, layer2));
                ignoredLayers.Add((layer2, layer1));
            }
            else
            {
                ignoredLayers.Remove((layer1, layer2));
                ignoredLayers.Remove((layer2, layer1));
            }
        }

        private static List<Collider2D> ActiveColliders() => Engine.LiveObjects()
            .SelectMany(go => go.components.OfType<Collider2D>()).Where(c => !c.destroyed && c.Active).ToList();

        public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask)
        {
            int count = 0;
            foreach (var c in ActiveColliders())
            {
                if (count >= results.Length) break;
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapCircle(point, radius)) results[count++] = c;
            }
            return count;
        }

        /// <summary>
        /// Only OnTriggerStay2D and OnTriggerExit2D are sent. The first frame a pair overlaps, it
        /// gets a Stay message, not an Enter one. In Unity, OnTriggerEnter2D comes first on that
        /// frame, and Stay follows on later frames.
        /// </summary>
        internal static void Step()
        {
            var colliders = ActiveColliders();
            var bodies = colliders.Where(c => c.attachedRigidbody != null).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in bodies)
            {
                foreach (var b in colliders)
                {
                    // Pairs where neither collider is a trigger are skipped. So two solid
                    // colliders never exchange messages here, unlike Unity, which sends
                    // OnCollisionEnter2D, OnCollisionStay2D and OnCollisionExit2D for such
                    // contacts.
                    if (a == b || a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
                    if (ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
                    if (now.Contains((b, a)) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                }
            }
            foreach (var (a, b) in touching)
            {
                if (now.Contains((a, b)) || now.Contains((b, a))) continue;
                if (!a.destroyed) Messages.Send(a.gameObject, "OnTriggerExit2D", b);
                if (!b.destroyed) Messages.Send(b.gameObject, "OnTriggerExit2D", a);
            }
            foreach (var (a, b) in now)
            {
                Messages.Send(a.gameObject, "OnTriggerStay2D", b);
                Messages.Send(b.gameObject, "OnTriggerStay2D", a);
            }
            touching = now;
        }

        internal static void Reset()
        {
            touching.Clear();
            ignoredLayers.Clear();
        }
    }
}
