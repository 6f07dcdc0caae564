// Stand-in for the Unity engine, not the engine: plain overlap physics on axis-aligned boxes, with no
// rotation, scale, gravity or bounce.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        internal bool Overlaps(Bounds other)
        {
            return Near(center.x, size.x, other.center.x, other.size.x)
                && Near(center.y, size.y, other.center.y, other.size.y)
                && Near(center.z, size.z, other.center.z, other.size.z);
        }

        static bool Near(float a, float sizeA, float b, float sizeB)
        {
            return System.Math.Abs(a - b) < (sizeA + sizeB) / 2f;
        }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;

        public abstract Bounds bounds { get; }

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            Bounds b = bounds;
            return new Vector3(Clamp(position.x, b.center.x, b.size.x), Clamp(position.y, b.center.y, b.size.y),
                Clamp(position.z, b.center.z, b.size.z));
        }

        static float Clamp(float value, float center, float size)
        {
            return System.Math.Clamp(value, center - size / 2f, center + size / 2f);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        public override Bounds bounds => new Bounds(transform.position + center, size);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        /// <summary>
        /// The sphere is tested as its bounding cube, so near the cube's corners it overlaps where
        /// a Unity SphereCollider would not.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position + center, new Vector3(2f * radius, 2f * radius, 2f * radius));
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    /// <summary>
    /// What an object touched: the other object, its transform and its collider.
    /// </summary>
    public class Collision
    {
        internal Collision(Collider other)
        {
            collider = other;
        }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }
}
