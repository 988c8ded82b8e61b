// Stand-in for Unity's physics (UnityEngine), kept plain: every collider is an axis-aligned box
// around its object's position plus its center, rigidbodies move by their velocity each fixed step
// with no gravity and no collision response, and raycasts find the nearest solid collider.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Colliders are measured only by their bounds, so a capsule acts as a box; Raycast tests those
    /// boxes, and Step moves each body found through Engine.
    /// </summary>
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        public Bounds bounds
        {
            get { return new Bounds(transform.position + center, Size); }
        }

        internal virtual Vector3 Size { get { return Vector3.zero; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 Size { get { return size; } }
    }

    public class CapsuleCollider : Collider
    {
        public float height = 2f;
        public float radius = 0.5f;

        internal override Vector3 Size { get { return new Vector3(radius * 2f, height, radius * 2f); } }
    }

    public class CharacterController : CapsuleCollider
    {
        /// <summary>
        /// Always true in this stub, unlike Unity, which reports whether the last Move touched
        /// ground; Move here also passes through colliders.
        /// </summary>
        public bool isGrounded { get { return true; } }

        public void Move(Vector3 motion)
        {
            transform.position += motion;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public Vector3 centerOfMass;

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force:
                    velocity += force * (Time.fixedDeltaTime / mass);
                    break;
                case ForceMode.Acceleration:
                    velocity += force * Time.fixedDeltaTime;
                    break;
                case ForceMode.Impulse:
                    velocity += force / mass;
                    break;
                case ForceMode.VelocityChange:
                    velocity += force;
                    break;
            }
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        /// <summary>
        /// The nearest non-trigger collider of the mask's layers that the ray enters within
        /// maxDistance; colliders that hold the ray's origin are passed over.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool isHit = false;
            foreach (Collider c in ActiveColliders())
            {
                Bounds b = c.bounds;
                float distance;
                // Triggers are always skipped here, whereas Unity's raycasts hit them by default.
                if (c.isTrigger || ((1 << c.gameObject.layer) & layerMask) == 0 || b.Contains(ray.origin))
                {
                    continue;
                }
                if (b.IntersectRay(ray, out distance) && distance <= maxDistance && (!isHit || distance < hitInfo.distance))
                {
                    hitInfo.point = ray.GetPoint(distance);
                    hitInfo.distance = distance;
                    hitInfo.collider = c;
                    isHit = true;
                }
            }
            return isHit;
        }

        internal static List<Collider> ActiveColliders()
        {
            List<Collider> found = new List<Collider>();
            foreach (Object o in Engine.FindAll(typeof(Collider)))
            {
                if (((Collider)o).enabled)
                {
                    found.Add((Collider)o);
                }
            }
            return found;
        }

        internal static void Step(float delta)
        {
            foreach (Object o in Engine.FindAll(typeof(Rigidbody)))
            {
                Rigidbody body = (Rigidbody)o;
                body.transform.position += body.velocity * delta;
            }
        }
    }
}
