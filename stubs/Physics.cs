// Part of the Unity engine stand-in: plain physics with axis-aligned boxes. Bodies fall and move by
// their velocity each fixed step, a falling body whose middle was above a solid box it touches rests
// on top of it, and touching pairs get the trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Impulse
    }

    /// <summary>
    /// Mass 1. A kinematic body ignores forces and gravity.
    /// </summary>
    public class Rigidbody : Component
    {
        internal Vector3 velocity;
        bool kinematic;

        /// <summary>
        /// A body made kinematic loses its velocity.
        /// </summary>
        public bool isKinematic
        {
            get => kinematic;
            set
            {
                kinematic = value;
                if (value)
                    velocity = new Vector3(0, 0, 0);
            }
        }
        public bool useGravity = true;
        public Vector3 angularVelocity;

        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));

        /// <summary>
        /// A force acts over one physics step; an impulse changes the velocity at once.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
                velocity += mode == ForceMode.Impulse ? force : force * Loop.fixedStep;
        }

        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        /// <summary>
        /// The Rigidbody on this object or the nearest parent that has one.
        /// </summary>
        internal Rigidbody body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.gameObject.GetComponent<Rigidbody>() is Rigidbody rb)
                        return rb;
                return null;
            }
        }

        internal virtual (Vector3 min, Vector3 max) Box => (transform.position, transform.position);
    }

    /// <summary>
    /// Its box is the object's position plus its center, its size scaled with the object; never rotated.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public Vector3 center;

        internal override (Vector3 min, Vector3 max) Box
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 c = transform.position + Vector3.Scale(center, s);
                Vector3 h = Vector3.Scale(size, s) * 0.5f;
                h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
                return (c - h, c + h);
            }
        }
    }

    public class Collision
    {
        internal Collision(Collider other)
        {
            gameObject = other.gameObject;
            rigidbody = other.body;
        }

        public GameObject gameObject { get; }

        public Rigidbody rigidbody { get; }
    }

    public struct Ray
    {
        internal Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static bool Live(Collider c) => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy;

        static bool Touch((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b)
        {
            return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y
                && a.min.z <= b.max.z && a.max.z >= b.min.z;
        }

        /// <summary>
        /// The nearest collider whose box the ray enters within the distance, triggers included.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (Collider c in Colliders())
            {
                var (min, max) = c.Box;
                float enter = 0, exit = float.MaxValue;
                bool inside = true;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Get(ray.origin, axis), d = Get(ray.direction, axis), lo = Get(min, axis), hi = Get(max, axis);
                    inside &= o >= lo && o <= hi;
                    if (Math.Abs(d) < 1e-8f)
                    {
                        if (o < lo || o > hi)
                            exit = -1;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (!inside && enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }

        static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        static List<Collider> Colliders()
        {
            return Loop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
        }

        /// <summary>
        /// Moves the bodies, rests falling ones on solid boxes, then sends the enter and exit
        /// messages of the pairs that started or stopped touching.
        /// </summary>
        internal static void Step(float dt)
        {
            List<Collider> all = Colliders();
            var bodies = all.Select(c => (c, rb: c.body)).Where(p => p.rb != null).ToList();
            foreach (Rigidbody rb in bodies.Select(p => p.rb).Distinct().Where(b => !b.isKinematic && b.gameObject.activeInHierarchy))
            {
                if (rb.useGravity)
                    rb.velocity += gravity * dt;
                var own = bodies.Where(p => p.rb == rb && !p.c.isTrigger).Select(p => p.c).ToList();
                var middles = own.Select(c => (c.Box.min.y + c.Box.max.y) / 2).ToList();
                rb.transform.position += rb.velocity * dt;
                if (rb.velocity.y > 0)
                    continue;
                for (int i = 0; i < own.Count; i++)
                {
                    foreach (Collider ground in all.Where(g => !g.isTrigger && g.body != rb))
                    {
                        var (min, max) = ground.Box;
                        var box = own[i].Box;
                        if (Touch(box, (min, max)) && middles[i] >= max.y)
                        {
                            rb.transform.position += new Vector3(0, max.y - box.min.y, 0);
                            rb.velocity.y = 0;
                        }
                    }
                }
            }
            var now = new HashSet<(Collider, Collider)>();
            foreach (var (a, rb) in bodies)
                foreach (Collider b in all)
                    if (b != a && b.body != rb && !now.Contains((b, a)) && Touch(a.Box, b.Box))
                        now.Add((a, b));
            foreach (var pair in now.Where(p => !contacts.Contains(p) && !contacts.Contains((p.Item2, p.Item1))).ToList())
                Tell(pair.Item1, pair.Item2, "Enter");
            foreach (var pair in contacts.Where(p => !now.Contains(p) && !now.Contains((p.Item2, p.Item1))).ToList())
                if (Live(pair.Item1) && Live(pair.Item2))
                    Tell(pair.Item1, pair.Item2, "Exit");
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Tell(Collider a, Collider b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            Tell(a, b, trigger, phase);
            if (Live(a) && Live(b))
                Tell(b, a, trigger, phase);
        }

        static void Tell(Collider self, Collider other, bool trigger, string phase)
        {
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody rb = self.body;
            if (rb != null && rb.gameObject != self.gameObject)
                targets.Add(rb.gameObject);
            foreach (GameObject go in targets)
                foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList())
                    Loop.Send(m, trigger ? "OnTrigger" + phase : "OnCollision" + phase, trigger ? other : (object)new Collision(other));
        }
    }
}
