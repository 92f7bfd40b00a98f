// Stand-in for Unity's engine (not rebuilt here): plain physics. Bodies move by their velocity with
// no gravity, bounce or friction; colliders that start to overlap get their trigger or collision
// messages; rays find the nearest solid collider. Boxes are taken as axis-aligned.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force || mode == ForceMode.Impulse)
                force /= mass;
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration)
                force *= Time.fixedDeltaTime;
            velocity += force;
        }

        /// <summary>The push at a point, without the spin it would give: nothing here reads a body's rotation.</summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) => AddForce(force, mode);
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        /// <summary>The world box around the collider; a sphere's extents are its radius.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 scale = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
                if (this is SphereCollider)
                    scale = Vector3.one * Math.Max(scale.x, Math.Max(scale.y, scale.z));
                return new Bounds(transform.TransformPoint(center), Vector3.Scale(scale, LocalSize));
            }
        }

        internal abstract Vector3 LocalSize { get; }

        public Rigidbody attachedRigidbody
        {
            get
            {
                Rigidbody body = null;
                for (Transform t = transform; body == null && t != null; t = t.parent)
                    body = t.GetComponent<Rigidbody>();
                return body;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalSize => size;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 LocalSize => new Vector3(2 * radius, 2 * radius, 2 * radius);
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 LocalSize => new Vector3(2 * radius, height, 2 * radius);
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size / 2;
        }

        public Vector3 min => center - extents;
        public Vector3 max => center + extents;

        public Vector3 ClosestPoint(Vector3 point) => Vector3.Min(Vector3.Max(point, min), max);
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public Vector3 relativeVelocity;

        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        private static HashSet<(int, int)> s_touching = new HashSet<(int, int)>();

        /// <summary>The nearest solid collider on the ray; triggers, and colliders the ray starts in, are left out.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            Vector3 dir = direction.normalized;
            // Triggers are always skipped here. With Unity's default settings, a ray hits trigger
            // colliders too.
            foreach (Collider collider in Engine.LiveComponents().OfType<Collider>().Where(c => c.enabled && !c.isTrigger))
            {
                Bounds b = collider.bounds;
                float near = 0f, far = float.MaxValue;
                if (collider is SphereCollider)
                {
                    Vector3 toCenter = b.center - origin;
                    float along = Vector3.Dot(toCenter, dir);
                    float halfChord2 = b.extents.x * b.extents.x - (toCenter.sqrMagnitude - along * along);
                    if (halfChord2 < 0)
                        continue;
                    near = along - (float)Math.Sqrt(halfChord2);
                    far = along + (float)Math.Sqrt(halfChord2);
                }
                else
                {
                    float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
                    float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
                    near = float.MinValue;
                    for (int i = 0; i < 3; i++)
                    {
                        if (Math.Abs(d[i]) < 1e-8f)
                        {
                            if (o[i] < lo[i] || o[i] > hi[i])
                                far = -1f;
                            continue;
                        }
                        float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                        near = Math.Max(near, Math.Min(t1, t2));
                        far = Math.Min(far, Math.Max(t1, t2));
                    }
                }
                if (near >= 0 && near <= far && near < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = collider, point = origin + dir * near, distance = near };
            }
            return hitInfo.collider != null;
        }

        /// <summary>One physics step: bodies move, then colliders that started to overlap get their messages.</summary>
        internal static void Step()
        {
            Component[] live = Engine.LiveComponents();
            // Only position is integrated. angularVelocity is never applied, so bodies here never
            // turn, whereas Unity rotates them by it.
            foreach (Rigidbody body in live.OfType<Rigidbody>().Where(b => b.constraints != RigidbodyConstraints.FreezeAll))
                body.transform.position += body.velocity * Time.fixedDeltaTime;

            Collider[] colliders = live.OfType<Collider>().Where(c => c.enabled).ToArray();
            Rigidbody[] bodies = colliders.Select(c => c.attachedRigidbody).ToArray();
            Bounds[] boxes = colliders.Select(c => c.bounds).ToArray();
            HashSet<(int, int)> touching = new HashSet<(int, int)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j] || !Touch(a, boxes[i], b, boxes[j], out Vector3 point))
                        continue;
                    (int, int) pair = (a.GetInstanceID(), b.GetInstanceID());
                    touching.Add(pair);
                    // A pair that was already touching in the last step gets no message, and
                    // neither does a pair that has just parted. Unity sends the Stay and Exit
                    // trigger and collision messages in these cases.
                    if (s_touching.Contains(pair))
                        continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Engine.SendToObject(a.gameObject, "OnTriggerEnter", b);
                        Engine.SendToObject(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Vector3 relative = (bodies[i]?.velocity ?? Vector3.zero) - (bodies[j]?.velocity ?? Vector3.zero);
                        ContactPoint[] contacts = { new ContactPoint { point = point } };
                        Engine.SendToObject(a.gameObject, "OnCollisionEnter", new Collision { collider = b, contacts = contacts, relativeVelocity = relative });
                        Engine.SendToObject(b.gameObject, "OnCollisionEnter", new Collision { collider = a, contacts = contacts, relativeVelocity = -relative });
                    }
                }
            s_touching = touching;
        }

        private static bool Touch(Collider a, Bounds boxA, Collider b, Bounds boxB, out Vector3 point)
        {
            if (a is SphereCollider && b is SphereCollider)
            {
                Vector3 between = boxB.center - boxA.center;
                point = boxA.center + between.normalized * boxA.extents.x;
                return between.magnitude < boxA.extents.x + boxB.extents.x;
            }
            if (a is SphereCollider || b is SphereCollider)
            {
                Bounds sphere = a is SphereCollider ? boxA : boxB, box = a is SphereCollider ? boxB : boxA;
                point = box.ClosestPoint(sphere.center);
                return (point - sphere.center).magnitude < sphere.extents.x;
            }
            Vector3 low = Vector3.Max(boxA.min, boxB.min), high = Vector3.Min(boxA.max, boxB.max);
            point = (low + high) / 2;
            return low.x < high.x && low.y < high.y && low.z < high.z;
        }
    }
}
