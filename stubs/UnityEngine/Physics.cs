// Stand-in for the Unity engine: box colliders, rays, rigid bodies and contacts, no more.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
    }

    public class Collider : Component
    {
        public bool isTrigger;

        // The axis-aligned world box around the object's unit cube as turned and scaled.
        internal (Vector3 min, Vector3 max) Box()
        {
            var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            var max = min * -1;
            foreach (var p in transform.Corners())
                for (int i = 0; i < 3; i++)
                {
                    min[i] = Math.Min(min[i], p[i]);
                    max[i] = Math.Max(max[i], p[i]);
                }
            return (min, max);
        }
    }

    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        internal Vector3 force;

        // Mass is 1, so a force is an acceleration and an impulse a change of velocity.
        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse) velocity += f;
            else force += f;
        }

        /// <summary>
        /// Torque is ignored here and bodies never turn; Unity changes angularVelocity.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        internal float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            var hits = RaycastAll(ray.origin, ray.direction, float.PositiveInfinity, DefaultRaycastLayers);
            hit = hits.Length > 0 ? hits[0] : default;
            return hits.Length > 0;
        }

        /// <summary>
        /// layerMask is ignored, so every collider is tested; Unity skips colliders on layers
        /// outside the mask.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            var d = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (var c in Colliders())
            {
                var (min, max) = c.Box();
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    if (d[i] == 0)
                    {
                        if (origin[i] < min[i] || origin[i] > max[i]) far = -1;
                        continue;
                    }
                    float a = (min[i] - origin[i]) / d[i], b = (max[i] - origin[i]) / d[i];
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }
                // A ray that starts inside a box, or has no direction, hits nothing of it.
                if (near > 0 && near <= far && near <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = near });
            }
            // Hits come back sorted nearest first here; Unity's RaycastAll gives them in no set
            // order.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (var o in Host.Objects())
                foreach (var c in o.components)
                    if (c is Collider collider) list.Add(collider);
            return list;
        }

        internal static void Clear() => contacts.Clear();

        internal static void Step()
        {
            var colliders = Colliders();
            foreach (var o in Host.Objects())
            {
                var body = o.GetComponent<Rigidbody>();
                if (body == null || body.isKinematic) continue;
                if (body.useGravity) body.force += new Vector3(0, -9.81f, 0);
                body.velocity += body.force * Time.fixedDeltaTime;
                body.force = Vector3.zero;
                for (int i = 0; i < 3; i++)
                    if (((int)body.constraints & (2 << i)) != 0)
                    {
                        var v = body.velocity;
                        v[i] = 0;
                        body.velocity = v;
                    }
                o.transform.position += body.velocity * Time.fixedDeltaTime;
                var own = o.GetComponent<Collider>();
                if (own == null || own.isTrigger) continue;
                foreach (var other in colliders)
                    if (other != own && !other.isTrigger) PushOut(body, own, other);
            }

            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null) && Touch(a, b))
                        now.Add((a, b));
                }
            foreach (var pair in now) Send(pair, contacts.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in contacts)
                if (!now.Contains(pair) && pair.Item1.gameObject.inScene && pair.Item2.gameObject.inScene) Send(pair, "Exit");
            contacts = now;
        }

        // Pushes the body out of a solid box along the shortest way; it loses its speed into it.
        static void PushOut(Rigidbody body, Collider own, Collider other)
        {
            var (amin, amax) = own.Box();
            var (bmin, bmax) = other.Box();
            int axis = 0;
            float depth = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float d = Math.Min(amax[i] - bmin[i], bmax[i] - amin[i]);
                if (d <= 1e-5f) return;
                if (d < depth) { depth = d; axis = i; }
            }
            float sign = amin[axis] + amax[axis] < bmin[axis] + bmax[axis] ? -1 : 1;
            var p = body.transform.position;
            p[axis] += sign * depth;
            body.transform.position = p;
            var v = body.velocity;
            if (v[axis] * sign < 0) v[axis] = 0;
            body.velocity = v;
        }

        // Boxes that overlap or just touch, so that resting on a box counts.
        static bool Touch(Collider a, Collider b)
        {
            var (amin, amax) = a.Box();
            var (bmin, bmax) = b.Box();
            for (int i = 0; i < 3; i++)
                if (amin[i] > bmax[i] + 1e-4f || bmin[i] > amax[i] + 1e-4f) return false;
            return true;
        }

        static void Send((Collider a, Collider b) pair, string kind)
        {
            if (pair.a.isTrigger || pair.b.isTrigger)
            {
                Host.SendTo(pair.a.gameObject, "OnTrigger" + kind, pair.b);
                Host.SendTo(pair.b.gameObject, "OnTrigger" + kind, pair.a);
            }
            else
            {
                Host.SendTo(pair.a.gameObject, "OnCollision" + kind, new Collision { gameObject = pair.b.gameObject });
                Host.SendTo(pair.b.gameObject, "OnCollision" + kind, new Collision { gameObject = pair.a.gameObject });
            }
        }
    }
}
