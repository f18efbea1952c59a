// Stand-in for the Unity engine: 2D and 3D physics queries on world-aligned box colliders, and rigid bodies with no simulation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
        public Vector2 offset { get; set; }

        // The world box that holds the collider, turned and scaled with its transform.
        internal (Vector2 min, Vector2 max) Bounds()
        {
            Vector3 center = transform.TransformPoint(offset);
            Vector3 x = transform.TransformPoint(new Vector2(size.x / 2, 0) + offset) - center;
            Vector3 y = transform.TransformPoint(new Vector2(0, size.y / 2) + offset) - center;
            Vector2 half = new Vector2(Mathf.Abs(x.x) + Mathf.Abs(y.x), Mathf.Abs(x.y) + Mathf.Abs(y.y));
            return ((Vector2)center - half, (Vector2)center + half);
        }

        // Whether the point is inside the turned box itself.
        internal bool Contains(Vector2 point)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * ((Vector3)point - transform.TransformPoint(offset));
            Vector3 half = transform.TransformPoint(size / 2 + offset) - transform.TransformPoint(offset);
            half = Quaternion.Inverse(transform.rotation) * half;
            return Mathf.Abs(local.x) <= Mathf.Abs(half.x) && Mathf.Abs(local.y) <= Mathf.Abs(half.y);
        }

        internal bool Overlaps(BoxCollider2D other)
        {
            var (a, b) = (Bounds(), other.Bounds());
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
        }

        internal Vector2 ClosestPoint(Vector2 point)
        {
            var (min, max) = Bounds();
            return new Vector2(Mathf.Clamp(point.x, min.x, max.x), Mathf.Clamp(point.y, min.y, max.y));
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics2D
    {
        internal static IEnumerable<BoxCollider2D> Colliders() => Host.Active<BoxCollider2D>().Where(c => c.enabled);

        // Only the point query that the game makes: with Vector2.zero, the collider under the origin.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            new RaycastHit2D { collider = Colliders().FirstOrDefault(c => c.Contains(origin)) };

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Colliders().Where(c => Vector2.Distance(c.ClosestPoint(point), point) <= radius).ToArray<Collider2D>();
    }

    public abstract class Collider : Component
    {
        internal abstract (Vector3 min, Vector3 max) Bounds();

        public Vector3 ClosestPoint(Vector3 position)
        {
            var (min, max) = Bounds();
            return new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override (Vector3 min, Vector3 max) Bounds()
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 half = transform.TransformPoint(center + size / 2) - c;
            half = new Vector3(Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z));
            return (c - half, c + half);
        }

        // Distance along the ray to where it enters the box, or null when it misses or starts inside.
        internal float? Entry(Vector3 origin, Vector3 direction)
        {
            var (min, max) = Bounds();
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return null;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            }
            return enter > 0 && enter <= exit ? enter : null;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public float distance { get; internal set; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        static IEnumerable<BoxCollider> Colliders(int layerMask) => Host.Active<BoxCollider>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0);

        /// <summary>
        /// The default mask here takes every layer, while Unity's default leaves out the Ignore
        /// Raycast layer; Linecast inherits this default.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = ~0)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            foreach (BoxCollider c in Colliders(layerMask))
            {
                float? t = c.Entry(origin, dir);
                if (t <= maxDistance && (hitInfo.collider == null || t < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = t.Value };
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) => Raycast(origin, direction, out _, maxDistance, layerMask);

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) => Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end));

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Colliders(layerMask).Where(c => Vector3.Distance(c.ClosestPoint(position), position) <= radius).ToArray<Collider>();
    }

    public class Rigidbody : Component
    {
        public float mass { get; set; } = 1;
        public Vector3 velocity { get; set; }

        // An impulse away from the centre, falling off to nothing at the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (distance > explosionRadius) return;
            // This changes the velocity directly, while Unity's default mode treats the value as a
            // force spread over the physics step.
            velocity += away.normalized * explosionForce * (1 - distance / explosionRadius) / mass;
        }
    }
}
