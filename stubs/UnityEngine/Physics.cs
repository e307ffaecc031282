// A stand-in for the Unity engine: plain box physics (colliders, rigidbodies, character
// controller, triggers, collisions, raycasts) and a straight-line navigation agent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }
        public Vector3 size { get { return extents * 2; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        // True when the boxes overlap by more than the margin (a negative margin counts a near touch).
        internal bool Overlaps(Bounds b, float margin)
        {
            Vector3 d = center - b.center, e = extents + b.extents;
            return Math.Abs(d.x) < e.x - margin && Math.Abs(d.y) < e.y - margin && Math.Abs(d.z) < e.z - margin;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Bounds LocalBox() { return new Bounds(Vector3.zero, Vector3.one); }

        // The world box around the local box as the transform turns and scales it.
        public Bounds bounds
        {
            get
            {
                Bounds local = LocalBox();
                Vector3 s = transform.lossyScale;
                Vector3 e = new Vector3(local.extents.x * Math.Abs(s.x), local.extents.y * Math.Abs(s.y), local.extents.z * Math.Abs(s.z));
                Vector3 r = transform.right, u = transform.up, f = transform.forward;
                Vector3 world = new Vector3(
                    Math.Abs(r.x) * e.x + Math.Abs(u.x) * e.y + Math.Abs(f.x) * e.z,
                    Math.Abs(r.y) * e.x + Math.Abs(u.y) * e.y + Math.Abs(f.y) * e.z,
                    Math.Abs(r.z) * e.x + Math.Abs(u.z) * e.y + Math.Abs(f.z) * e.z);
                return new Bounds(transform.TransformPoint(local.center), world * 2);
            }
        }

        internal bool Live { get { return this && enabled && gameObject.activeInHierarchy; } }

        internal Rigidbody Body()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Rigidbody rb = t.GetComponent<Rigidbody>();
                if (rb != null) return rb;
            }
            return null;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Bounds LocalBox() { return new Bounds(center, size); }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        public Vector3 center = Vector3.zero;
        /// <summary>
        /// The capsule is an axis-aligned box here and always stands along local y, whereas Unity
        /// collides with the rounded shape and lets the capsule lie along any local axis.
        /// </summary>
        internal override Bounds LocalBox() { return new Bounds(center, new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2)); }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        public Vector3 center = Vector3.zero;
        public float stepOffset = 0.3f;
        public bool isGrounded;
        internal override Bounds LocalBox() { return new Bounds(center, new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2)); }

        // Moves the transform, stopping on the top of a solid collider below.
        public void Move(Vector3 motion)
        {
            float bottomBefore = bounds.min.y;
            transform.position += motion;
            isGrounded = false;
            if (motion.y > 0) return;
            Bounds me = bounds;
            float top = float.NegativeInfinity;
            foreach (Collider c in Physics.LiveColliders())
            {
                if (c == this || c.isTrigger || c.gameObject == gameObject) continue;
                Bounds b = c.bounds;
                if (Math.Abs(me.center.x - b.center.x) >= me.extents.x + b.extents.x) continue;
                if (Math.Abs(me.center.z - b.center.z) >= me.extents.z + b.extents.z) continue;
                if (me.min.y <= b.max.y && bottomBefore >= b.max.y - stepOffset) top = Math.Max(top, b.max.y);
            }
            if (top > float.NegativeInfinity)
            {
                transform.position += new Vector3(0, top - me.min.y, 0);
                isGrounded = true;
            }
        }
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
        public Collider thisCollider, otherCollider;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public float drag;
        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (mode == ForceMode.VelocityChange) velocity += force;
            else if (mode == ForceMode.Impulse) velocity += force / mass;
            else if (mode == ForceMode.Acceleration) velocity += force * Time.deltaTime;
            else velocity += force * Time.deltaTime / mass;
        }

        internal void Integrate(float dt)
        {
            // Gravity is fixed at -9.81 on y, where Unity uses the settable Physics.gravity.
            // Bodies never turn here, so the rotation constraints have no effect.
            if (useGravity) velocity += new Vector3(0, -9.81f * dt, 0);
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
            transform.position += velocity * dt;
            velocity = velocity * Mathf.Clamp01(1 - drag * dt);
        }
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> s_contacts = new HashSet<(Collider, Collider)>();
        const float Touch = -0.01f;

        internal static List<Collider> LiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Engine.Objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_components)
                        if (c is Collider && ((Collider)c).Live) list.Add((Collider)c);
            return list;
        }

        static bool Dynamic(Rigidbody rb) { return rb != null && !rb.isKinematic; }

        internal static void Simulate(float dt)
        {
            List<Collider> colliders = LiveColliders();
            foreach (GameObject go in Engine.Objects)
                if (go.activeInHierarchy)
                {
                    Rigidbody rb = go.GetComponent<Rigidbody>();
                    if (Dynamic(rb)) { rb.Integrate(dt); PushOut(rb, colliders); }
                    NavMeshAgent agent = go.GetComponent<NavMeshAgent>();
                    if (agent != null) agent.Advance(dt);
                }

            HashSet<(Collider, Collider)> seen = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.transform.root == b.transform.root) continue;
                    Rigidbody ra = a.Body(), rbb = b.Body();
                    if (ra != null && ra == rbb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (trigger && ra == null && rbb == null && !(a is CharacterController) && !(b is CharacterController)) continue;
                    if (!trigger && !Dynamic(ra) && !Dynamic(rbb)) continue;
                    if (!a.bounds.Overlaps(b.bounds, trigger ? 0 : Touch)) continue;
                    var key = (a, b);
                    seen.Add(key);
                    // Solid contacts only ever send enter messages: OnCollisionStay and
                    // OnCollisionExit are never sent here, unlike Unity.
                    if (s_contacts.Add(key))
                    {
                        if (trigger) { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); }
                        else { Send(a, "OnCollisionEnter", Contact(a, b)); Send(b, "OnCollisionEnter", Contact(b, a)); }
                    }
                    else if (trigger) { Send(a, "OnTriggerStay", b); Send(b, "OnTriggerStay", a); }
                }
            foreach (var key in new List<(Collider, Collider)>(s_contacts))
            {
                if (seen.Contains(key)) continue;
                s_contacts.Remove(key);
                Collider a = key.Item1, b = key.Item2;
                if (a.Live && b.Live && (a.isTrigger || b.isTrigger)) { Send(a, "OnTriggerExit", b); Send(b, "OnTriggerExit", a); }
            }
        }

        static void Send(Collider to, string message, object value)
        {
            if (to) to.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
        }

        static Collision Contact(Collider self, Collider other)
        {
            Bounds a = self.bounds, b = other.bounds;
            Vector3 lo = new Vector3(Math.Max(a.min.x, b.min.x), Math.Max(a.min.y, b.min.y), Math.Max(a.min.z, b.min.z));
            Vector3 hi = new Vector3(Math.Min(a.max.x, b.max.x), Math.Min(a.max.y, b.max.y), Math.Min(a.max.z, b.max.z));
            // Gives a single contact point at the centre of the overlap box, where Unity reports
            // the actual contact points of the shapes.
            ContactPoint p = new ContactPoint { point = (lo + hi) / 2, normal = (a.center - b.center).normalized, thisCollider = self, otherCollider = other };
            return new Collision { collider = other, contacts = new ContactPoint[] { p } };
        }

        // Moves a dynamic body out of the solid colliders it sinks into, along the shallowest axis.
        static void PushOut(Rigidbody rb, List<Collider> colliders)
        {
            foreach (Collider mine in colliders)
            {
                if (mine.isTrigger || mine.Body() != rb) continue;
                foreach (Collider other in colliders)
                {
                    if (other.isTrigger || other.Body() == rb || Dynamic(other.Body()) || other is CharacterController) continue;
                    Bounds a = mine.bounds, b = other.bounds;
                    if (!a.Overlaps(b, 0)) continue;
                    Vector3 d = a.center - b.center, e = a.extents + b.extents;
                    float px = e.x - Math.Abs(d.x), py = e.y - Math.Abs(d.y), pz = e.z - Math.Abs(d.z);
                    if (py <= px && py <= pz) { rb.transform.position += new Vector3(0, d.y >= 0 ? py : -py, 0); rb.velocity.y = 0; }
                    else if (px <= pz) { rb.transform.position += new Vector3(d.x >= 0 ? px : -px, 0, 0); rb.velocity.x = 0; }
                    else { rb.transform.position += new Vector3(0, 0, d.z >= 0 ? pz : -pz); rb.velocity.z = 0; }
                }
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            // A mask of -1 includes every layer, whereas Unity's default raycast mask leaves out
            // the Ignore Raycast layer.
            return Raycast(new Ray(origin, direction), out hitInfo, Mathf.Infinity, -1);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            RaycastHit[] hits = Cast(ray, distance, layerMask);
            hitInfo = new RaycastHit();
            foreach (RaycastHit h in hits)
                if (hitInfo.collider == null || h.distance < hitInfo.distance) hitInfo = h;
            return hitInfo.collider != null;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
        {
            // The mask of -1 here also covers the Ignore Raycast layer, which Unity's default
            // leaves out.
            return Cast(new Ray(origin, direction), distance, -1);
        }

        // Every live collider on a layer in the mask whose box the ray enters within the distance.
        static RaycastHit[] Cast(Ray ray, float distance, int layerMask)
        {
            // Each collider is tested as its axis-aligned world box, not its actual shape as in
            // Unity.
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                Vector3 normal = Vector3.zero;
                bool missed = false;
                for (int axis = 0; axis < 3 && !missed; axis++)
                {
                    float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
                    float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
                    float lo = axis == 0 ? b.min.x : axis == 1 ? b.min.y : b.min.z;
                    float hi = axis == 0 ? b.max.x : axis == 1 ? b.max.y : b.max.z;
                    if (Math.Abs(d) < 1e-8f) { missed = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                    if (t1 > enter)
                    {
                        enter = t1;
                        normal = axis == 0 ? new Vector3(-Math.Sign(d), 0, 0) : axis == 1 ? new Vector3(0, -Math.Sign(d), 0) : new Vector3(0, 0, -Math.Sign(d));
                    }
                    exit = Math.Min(exit, t2);
                }
                if (missed || enter > exit || enter < 0 || enter > distance) continue;
                hits.Add(new RaycastHit { point = ray.GetPoint(enter), normal = normal, distance = enter, collider = c });
            }
            return hits.ToArray();
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool updatePosition = true;
        public bool updateRotation = true;
        public int walkableMask = -1;
        bool m_hasDestination;
        Vector3 m_destination;

        public Vector3 destination { get { return m_destination; } set { m_destination = value; m_hasDestination = true; } }

        // Walks straight toward the destination on the ground plane.
        internal void Advance(float dt)
        {
            // No path is planned: the agent walks straight at a constant speed through anything
            // and never reads walkableMask. Unity's agent follows the navigation mesh, with
            // acceleration and a stopping distance.
            if (!enabled || !m_hasDestination) return;
            Vector3 to = m_destination - transform.position;
            to.y = 0;
            float distance = to.magnitude;
            if (distance < 1e-4f) return;
            if (updateRotation) transform.rotation = Quaternion.LookRotation(to);
            if (updatePosition) transform.position += to / distance * Math.Min(distance, speed * dt);
        }
    }

    public static class NavMesh
    {
        public static int GetNavMeshLayerFromName(string name) { return Engine.NavMeshLayerIndex(name); }
    }
}
