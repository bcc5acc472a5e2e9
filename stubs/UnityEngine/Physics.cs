// Stand-in for the Unity engine: colliders, rigidbodies, contacts and physics queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // World shape: a sphere (centre c, radius h.x) or a world-axis-aligned box (centre c, half extents h).
    internal struct Shape { public bool sphere; public Vector3 c, h; }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        [NonSerialized] internal int id = ++Physics.ids;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal bool Live => this && enabled && gameObject.activeInHierarchy;
        internal virtual Shape Shape() => new Shape { c = transform.position };
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        /// <summary>
        /// The sphere is centred exactly on the transform's position. Unity's SphereCollider has a
        /// center offset, which this stub has no field for.
        /// </summary>
        internal override Shape Shape()
        {
            Vector3 s = transform.lossyScale;
            float m = Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            return new Shape { sphere = true, c = transform.position, h = new Vector3(radius * m, 0, 0) };
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        /// <summary>
        /// The box stays aligned to the world axes at the transform's position, so the transform's
        /// rotation is ignored. Unity's BoxCollider turns with its transform and has a center
        /// offset.
        /// </summary>
        internal override Shape Shape()
        {
            Vector3 s = transform.lossyScale;
            return new Shape { c = transform.position, h = new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), size.z * Math.Abs(s.z)) * 0.5f };
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1, maxAngularVelocity = 7;
        public bool useGravity = true, isKinematic;
        public RigidbodyConstraints constraints;
        [NonSerialized] Vector3 force, torque;

        public bool freezeRotation
        {
            get => (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation;
            set => constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation;
        }

        public void AddForce(Vector3 f) => force += f;

        public void AddRelativeForce(Vector3 f) => AddForce(transform.TransformDirection(f));

        public void AddTorque(Vector3 t) => torque += t;

        // Pushes away from the centre, falling off linearly to nothing at the radius (radius 0: full force anywhere).
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0)
        {
            Vector3 p = transform.position;
            float d = (p - explosionPosition).magnitude;
            if (explosionRadius > 0 && d > explosionRadius) return;
            Vector3 dir = (p - explosionPosition + new Vector3(0, upwardsModifier, 0)).normalized;
            AddForce(dir * (explosionForce * (explosionRadius > 0 ? 1 - d / explosionRadius : 1)));
        }

        /// <summary>
        /// Velocities are never damped here, while Unity gives a Rigidbody an angular drag of 0.05
        /// by default. Torque is divided by mass here, not applied through an inertia tensor.
        /// </summary>
        internal void Integrate(float dt)
        {
            Vector3 f = force, t = torque;
            force = torque = Vector3.zero;
            if (isKinematic) return;
            velocity += f * (dt / mass);
            if (useGravity) velocity += Physics.gravity * dt;
            angularVelocity += t * (dt / mass);
            var c = constraints;
            if ((c & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((c & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((c & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
            if ((c & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0;
            if ((c & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0;
            if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0;
            float w = angularVelocity.magnitude;
            if (w > maxAngularVelocity) { angularVelocity *= maxAngularVelocity / w; w = maxAngularVelocity; }
            transform.position += velocity * dt;
            if (w > 0)
            {
                Vector3 a = angularVelocity / w;
                float h = w * dt / 2, s = MathF.Sin(h);
                transform.rotation = new Quaternion(a.x * s, a.y * s, a.z * s, MathF.Cos(h)) * transform.rotation;
            }
        }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
        public Rigidbody rigidbody;
        public Vector3 relativeVelocity;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Rigidbody rigidbody => collider ? collider.attachedRigidbody : null;
        public Transform transform { get { var r = rigidbody; return r ? r.transform : collider ? collider.transform : null; } }
    }

    public static class Physics
    {
        internal static int ids;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static Dictionary<long, (Collider a, Collider b)> pairs = new Dictionary<long, (Collider, Collider)>();
        static HashSet<long> ignored = new HashSet<long>();

        static long Key(Collider a, Collider b) => a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
        static bool In(Collider c, int mask) => (mask & (1 << c.gameObject.layer)) != 0;

        internal static void Reset() { pairs.Clear(); ignored.Clear(); }

        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
        {
            if (ignore) ignored.Add(Key(a, b)); else ignored.Remove(Key(a, b));
        }

        static List<Collider> Live()
        {
            var l = new List<Collider>();
            foreach (Object o in Object.FindObjectsOfType(typeof(Collider))) if (((Collider)o).Live) l.Add((Collider)o);
            return l;
        }

        static bool Overlap(Shape a, Shape b)
        {
            if (a.sphere && b.sphere) return (a.c - b.c).sqrMagnitude <= (a.h.x + b.h.x) * (a.h.x + b.h.x);
            if (!a.sphere && !b.sphere)
                return Math.Abs(a.c.x - b.c.x) <= a.h.x + b.h.x && Math.Abs(a.c.y - b.c.y) <= a.h.y + b.h.y && Math.Abs(a.c.z - b.c.z) <= a.h.z + b.h.z;
            if (a.sphere) (a, b) = (b, a);
            var q = new Vector3(Math.Clamp(b.c.x, a.c.x - a.h.x, a.c.x + a.h.x), Math.Clamp(b.c.y, a.c.y - a.h.y, a.c.y + a.h.y), Math.Clamp(b.c.z, a.c.z - a.h.z, a.c.z + a.h.z));
            return (q - b.c).sqrMagnitude <= b.h.x * b.h.x;
        }

        // Ray (unit direction d) against a shape; a ray starting inside does not hit it, as in Unity.
        static bool Cast(Shape s, Vector3 o, Vector3 d, float max, out float t, out Vector3 n)
        {
            t = 0; n = Vector3.zero;
            if (s.sphere)
            {
                Vector3 oc = o - s.c;
                float b = Vector3.Dot(oc, d), cc = oc.sqrMagnitude - s.h.x * s.h.x, disc = b * b - cc;
                if (cc <= 0 || b > 0 || disc < 0) return false;
                t = -b - MathF.Sqrt(disc);
                n = (o + d * t - s.c).normalized;
                return t <= max;
            }
            float[] O = { o.x - s.c.x, o.y - s.c.y, o.z - s.c.z }, D = { d.x, d.y, d.z }, H = { s.h.x, s.h.y, s.h.z }, N = new float[3];
            float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
            int ax = -1;
            for (int i = 0; i < 3; i++)
            {
                if (D[i] == 0) { if (Math.Abs(O[i]) > H[i]) return false; continue; }
                float p = (-H[i] - O[i]) / D[i], q = (H[i] - O[i]) / D[i];
                if (p > q) (p, q) = (q, p);
                if (p > t0) { t0 = p; ax = i; }
                if (q < t1) t1 = q;
            }
            if (ax < 0 || t0 < 0 || t0 > t1 || t0 > max) return false;
            N[ax] = D[ax] > 0 ? -1 : 1;
            t = t0; n = new Vector3(N[0], N[1], N[2]);
            return true;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
        {
            var q = new Shape { sphere = true, c = position, h = new Vector3(radius, 0, 0) };
            return Live().FindAll(c => In(c, layerMask) && Overlap(q, c.Shape())).ToArray();
        }

        // Hits sorted nearest first.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = -5)
        {
            // Unity's RaycastAll gives its hits in no set order, so code that relies on this
            // sorting would not hold there.
            var r = new List<RaycastHit>();
            Vector3 d = ray.direction.normalized;
            foreach (var c in Live())
                if (In(c, layerMask) && Cast(c.Shape(), ray.origin, d, maxDistance, out float t, out Vector3 n))
                    r.Add(new RaycastHit { point = ray.origin + d * t, normal = n, distance = t, collider = c });
            r.Sort((a, b) => a.distance.CompareTo(b.distance));
            return r.ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5)
        {
            var all = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = all.Length > 0 ? all[0] : default;
            return all.Length > 0;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = -5) =>
            Raycast(new Ray(start, end - start), out hitInfo, (end - start).magnitude, layerMask);

        // One fixed step: integrate every rigidbody on an active object, then report contacts.
        internal static void Step(float dt)
        {
            foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
                if (((Rigidbody)o).gameObject.activeInHierarchy) ((Rigidbody)o).Integrate(dt);

            var cs = Live();
            int n = cs.Count;
            var rb = new Rigidbody[n];
            var sh = new Shape[n];
            var live = new HashSet<int>();
            for (int i = 0; i < n; i++) { rb[i] = cs[i].attachedRigidbody; sh[i] = cs[i].Shape(); live.Add(cs[i].id); }
            // Overlapping bodies are only reported and never pushed apart, unlike Unity, which
            // resolves contacts. Collisions give only OnCollisionEnter here, never OnCollisionStay
            // or OnCollisionExit.
            var now = new Dictionary<long, (Collider, Collider)>();
            var ev = new List<(Collider a, Collider b, string m)>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    if ((rb[i] == null && rb[j] == null) || ReferenceEquals(rb[i], rb[j])) continue;
                    long k = Key(cs[i], cs[j]);
                    if (ignored.Contains(k) || !Overlap(sh[i], sh[j])) continue;
                    now[k] = (cs[i], cs[j]);
                    bool trig = cs[i].isTrigger || cs[j].isTrigger;
                    if (!pairs.ContainsKey(k)) ev.Add((cs[i], cs[j], trig ? "OnTriggerEnter" : "OnCollisionEnter"));
                    else if (trig) ev.Add((cs[i], cs[j], "OnTriggerStay"));
                }
            // Pairs that stopped overlapping while both colliders still take part end with OnTriggerExit;
            // destroyed, disabled or deactivated ones are dropped quietly.
            foreach (var kv in pairs)
            {
                var (a, b) = kv.Value;
                if (!now.ContainsKey(kv.Key) && live.Contains(a.id) && live.Contains(b.id) && (a.isTrigger || b.isTrigger))
                    ev.Add((a, b, "OnTriggerExit"));
            }
            pairs = now;
            foreach (var (a, b, m) in ev) { Send(a, b, m); Send(b, a, m); }
        }

        static void Send(Collider self, Collider other, string m)
        {
            if (!self || !other) return;
            Rigidbody me = self.attachedRigidbody, it = other.attachedRigidbody;
            object arg = other;
            if (m == "OnCollisionEnter")
                arg = new Collision
                {
                    collider = other, rigidbody = it, gameObject = it ? it.gameObject : other.gameObject,
                    relativeVelocity = (it ? it.velocity : Vector3.zero) - (me ? me.velocity : Vector3.zero)
                };
            EngineHost.Send(self.gameObject, m, arg);
            if (me && me.gameObject != self.gameObject) EngineHost.Send(me.gameObject, m, arg);
        }
    }
}
