// Stand-in for the Unity engine's physics, cameras and input: box colliders as world-aligned
// boxes, raycasts, trigger enter/exit, rigidbodies moved by velocity and forces (no gravity, no
// contacts), a perspective camera, the screen, and mouse and touch input set by the host side.
// Unity is the host and is not rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
        public Transform transform => collider.transform;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual (Vector3 center, Vector3 extents) Box() => (transform.position, transform.lossyScale * 0.5f);

        /// <summary>The world-aligned box around the collider, as Unity's bounds.</summary>
        internal (Vector3 min, Vector3 max) Bounds()
        {
            (Vector3 c, Vector3 e) = Box();
            Quaternion r = transform.rotation;
            Vector3 ax = Abs(r * Vector3.right) * e.x, ay = Abs(r * Vector3.up) * e.y, az = Abs(r * Vector3.forward) * e.z;
            Vector3 ext = ax + ay + az;
            return (c - ext, c + ext);
        }

        static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));

        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            if (!enabled) return false;
            (Vector3 min, Vector3 max) = Bounds();
            // Starting the span at zero makes a ray that begins inside the box hit it at distance
            // zero; Unity's raycasts do not detect a collider that contains the ray's origin.
            float near = 0f, far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i], lo = min[i], hi = max[i];
                if (Math.Abs(d) < 1e-8f)
                {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            hit = new RaycastHit { collider = this, distance = near, point = ray.origin + ray.direction * near };
            return true;
        }

        internal bool Overlaps(Collider other)
        {
            (Vector3 a0, Vector3 a1) = Bounds();
            (Vector3 b0, Vector3 b1) = other.Bounds();
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override (Vector3 center, Vector3 extents) Box() =>
            (transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size) * 0.5f);
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public enum RigidbodyConstraints { None = 0, FreezePositionY = 4 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public float mass = 1f;
        public RigidbodyConstraints constraints;
        internal Vector3 force, torque;

        /// <summary>
        /// The mode is ignored, so every call, Impulse and VelocityChange included, is summed as a
        /// force and applied over the next step divided by mass; Unity applies Impulse and
        /// VelocityChange at once, and Acceleration and VelocityChange ignore mass.
        /// </summary>
        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) => force += f;
        public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) => torque += new Vector3(x, y, z);
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() => touching.Clear();

        static List<Collider> Colliders() => Host.ActiveComponents().OfType<Collider>().Where(c => c.enabled).ToList();

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity);

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            RaycastHit[] hits = RaycastAll(ray.origin, ray.direction, maxDistance);
            hit = hits.OrderBy(h => h.distance).FirstOrDefault();
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            Ray ray = new Ray(origin, direction);
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Colliders())
                if (c.Raycast(ray, out RaycastHit h, maxDistance)) hits.Add(h);
            return hits.ToArray();
        }

        /// <summary>The fixed step: forces and velocities move the bodies, then triggers are told of new and ended overlaps.</summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Host.ActiveComponents().OfType<Rigidbody>().ToList())
            {
                if (!body.isKinematic)
                {
                    body.velocity += body.force / body.mass * dt;
                    body.angularVelocity += body.torque / body.mass * dt;
                    if ((body.constraints & RigidbodyConstraints.FreezePositionY) != 0) body.velocity.y = 0f;
                    body.transform.position += body.velocity * dt;
                    float angle = body.angularVelocity.magnitude * Mathf.Rad2Deg * dt;
                    if (angle > 0f) body.transform.rotation = Quaternion.AngleAxis(angle, body.angularVelocity) * body.transform.rotation;
                }
                body.force = body.torque = Vector3.zero;
            }
            List<Collider> all = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            // Trigger pairs count here even when neither object has a Rigidbody, whereas Unity
            // sends trigger messages only when at least one of the two has one.
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && all[i].Overlaps(all[j]))
                        now.Add((all[i], all[j]));
            List<(Collider, Collider)> ended = touching.Where(p => !now.Contains(p) && all.Contains(p.Item1) && all.Contains(p.Item2)).ToList();
            List<(Collider, Collider)> begun = now.Where(p => !touching.Contains(p)).ToList();
            touching.Clear();
            touching.UnionWith(now);
            // Only enter and exit are sent; Unity also sends OnTriggerStay on every step that the
            // pair still overlaps.
            foreach ((Collider a, Collider b) in begun) Tell(a, b, "OnTriggerEnter");
            foreach ((Collider a, Collider b) in ended) Tell(a, b, "OnTriggerExit");
        }

        static void Tell(Collider a, Collider b, string message)
        {
            if (a && a.gameObject.activeInHierarchy) Host.Send(a.gameObject, message, b, false);
            if (b && b.gameObject.activeInHierarchy) Host.Send(b.gameObject, message, a, false);
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 800;
        public static int height { get; set; } = 480;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float far = 1000f;
        /// <summary>
        /// Nothing here reads this flag, so rays and points are always projected in perspective;
        /// Unity switches to an orthographic projection.
        /// </summary>
        public bool isOrthoGraphic;

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main => Host.ActiveComponents().OfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        float TanHalf => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
        float Aspect => Screen.width / (float)Screen.height;

        Vector3 Local(Vector3 p) => new Vector3((2f * p.x / Screen.width - 1f) * TanHalf * Aspect, (2f * p.y / Screen.height - 1f) * TanHalf, 1f);

        public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position, transform.rotation * Local(p));

        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + transform.rotation * (Local(p) * p.z);

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            return new Vector3((l.x / (l.z * TanHalf * Aspect) + 1f) * Screen.width / 2f, (l.y / (l.z * TanHalf) + 1f) * Screen.height / 2f, l.z);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>Input as the host side sets it between frames; presses and releases count for one frame.</summary>
    public static class Input
    {
        static readonly bool[] held = new bool[3], wasHeld = new bool[3], down = new bool[3], up = new bool[3];
        static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; set; }
        public static int touchCount => touches.Length;

        public static void SetMouseButton(int button, bool pressed) => held[button] = pressed;
        public static void SetTouches(params Touch[] current) => touches = current;

        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static Touch GetTouch(int index) => touches[index];

        internal static void BeginFrame()
        {
            for (int i = 0; i < held.Length; i++)
            {
                down[i] = held[i] && !wasHeld[i];
                up[i] = !held[i] && wasHeld[i];
                wasHeld[i] = held[i];
            }
        }

        internal static void Reset()
        {
            Array.Clear(held);
            Array.Clear(wasHeld);
            Array.Clear(down);
            Array.Clear(up);
            touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }
}
