// Stand-in for the Unity engine, not Unity itself: colliders as boxes of their transform's position
// and localScale (rotation ignored), raycasts, trigger entries, OnMouseDown and Camera.main. No
// rigid-body physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        internal Vector3 min => transform.position - Half;
        internal Vector3 max => transform.position + Half;
        Vector3 Half => new Vector3(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y), Math.Abs(transform.localScale.z)) / 2;
    }

    public class BoxCollider : Collider
    {
    }

    public class MeshCollider : Collider
    {
        public bool convex { get; set; }
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Adds the full motion with no collision, step or slope handling, unlike Unity's
        /// CharacterController, which stops and slides against colliders.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class Rigidbody : Component
    {
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    /// <summary>
    /// Carries only the collider; Unity's RaycastHit also gives the point, normal and distance of
    /// the hit.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first active, enabled camera tagged "MainCamera".</summary>
        public static Camera main => Host.Live<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = MathF.Tan(fieldOfView * Mathf.PI / 360f);
            var local = new Vector3((pos.x / Input.ScreenWidth * 2 - 1) * tan * Input.ScreenWidth / Input.ScreenHeight, (pos.y / Input.ScreenHeight * 2 - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);

        /// <summary>The nearest box that the ray enters within maxDistance; a box holding the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            direction = direction.normalized;
            foreach (var collider in Colliders())
            {
                float distance = Enter(collider, origin, direction);
                if (distance >= 0 && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo = new RaycastHit { collider = collider };
                }
            }
            return hitInfo.collider;
        }

        static float Enter(Collider box, Vector3 origin, Vector3 direction)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] min = { box.min.x, box.min.y, box.min.z }, max = { box.max.x, box.max.y, box.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return -1;
                    continue;
                }
                float a = (min[i] - o[i]) / d[i], b = (max[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return near > 0 && near <= far ? near : -1;
        }

        static Collider[] Colliders() => Host.Live<Collider>().Where(c => c.enabled).ToArray();

        static bool Overlap(Collider a, Collider b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;

        /// <summary>Sends OnTriggerEnter to both objects when two boxes, one a trigger, start to overlap.</summary>
        internal static void Triggers()
        {
            var colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // A pair needs only a trigger here, unlike Unity, which also needs a Rigidbody
                    // or CharacterController on one of the two before it sends trigger messages.
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // Only entries are reported; Unity also sends OnTriggerStay and OnTriggerExit.
                    Host.Send(a.gameObject, "OnTriggerEnter", b);
                    Host.Send(b.gameObject, "OnTriggerEnter", a);
                }
            }
            touching = now;
        }

        /// <summary>Sends OnMouseDown to the object under the mouse on the frame the left button goes down.</summary>
        internal static void MouseDown()
        {
            if (Input.GetMouseButtonDown(0) && Camera.main && Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out var hit))
            {
                Host.Send(hit.collider.gameObject, "OnMouseDown");
            }
        }

        internal static void Reset() => touching.Clear();
    }
}
