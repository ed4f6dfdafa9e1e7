// Stand-in for Unity's cameras, colliders and ray casts (old 3.x API). No physics runs here: the host
// moves bodies and reports contacts through GameObject.SendMessage.
using System;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    /// <summary>A plain orthographic camera: screen pixel (x, y) is the point (x, y) of its own x-y plane.</summary>
    public class Camera : Component
    {
        public static Camera mainCamera
        {
            get { return Engine.Live<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return (N.Vector3)transform.position + N.Vector3.Transform(p, transform.rotation);
        }

        /// <summary>The ray starts on the camera's plane and runs along its forward.</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray { origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), direction = N.Vector3.Transform(N.Vector3.UnitZ, transform.rotation) };
        }
    }

    public struct Ray
    {
        internal N.Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Collider collider;
        internal float distance;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>Finds the nearest active collider that the ray hits.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            foreach (Collider c in Engine.Live<Collider>())
                if (c.Raycast(ray, out RaycastHit h, Mathf.Infinity) && (hit.collider is null || h.distance < hit.distance)) hit = h;
            return !(hit.collider is null);
        }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;

        /// <summary>The world-aligned box around the collider.</summary>
        internal abstract (N.Vector3 min, N.Vector3 max) Bounds();

        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            var (min, max) = Bounds();
            N.Vector3 t1 = (min - ray.origin) / ray.direction, t2 = (max - ray.origin) / ray.direction;
            N.Vector3 near = N.Vector3.Min(t1, t2), far = N.Vector3.Max(t1, t2);
            float enter = Math.Max(Math.Max(near.X, near.Y), Math.Max(near.Z, 0)), exit = Math.Min(Math.Min(far.X, far.Y), far.Z);
            hit = enter <= exit && enter <= maxDistance ? new RaycastHit { collider = this, distance = enter } : default;
            return !(hit.collider is null);
        }

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            var (min, max) = Bounds();
            return N.Vector3.Clamp(position, min, max);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;

        internal override (N.Vector3 min, N.Vector3 max) Bounds()
        {
            N.Quaternion r = transform.rotation;
            N.Vector3 c = (N.Vector3)transform.position + N.Vector3.Transform(center, r), h = (N.Vector3)size / 2;
            N.Vector3 e = N.Vector3.Abs(N.Vector3.Transform(new N.Vector3(h.X, 0, 0), r)) + N.Vector3.Abs(N.Vector3.Transform(new N.Vector3(0, h.Y, 0), r))
                + N.Vector3.Abs(N.Vector3.Transform(new N.Vector3(0, 0, h.Z), r));
            return (c - e, c + e);
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
    }

    /// <summary>What the host hands with OnCollisionEnter, Stay and Exit: the other object's collider.</summary>
    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }
}
