// Stand-in for the Unity engine (not Unity's code): colliders as axis-aligned boxes, rays, rigidbodies
// that move by their velocity, and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;
        [NonSerialized] internal Vector3 sweepFrom;
        [NonSerialized] internal bool swept;

        internal void Box(out Vector3 min, out Vector3 max)
        {
            var c = transform.TransformPoint(center);
            var s = Vector3.Scale(transform.lossyScale, size);
            var h = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
            min = c - h;
            max = c + h;
            if (!swept) return;
            var d = sweepFrom - transform.position;
            min = new Vector3(Math.Min(min.x, min.x + d.x), Math.Min(min.y, min.y + d.y), Math.Min(min.z, min.z + d.z));
            max = new Vector3(Math.Max(max.x, max.x + d.x), Math.Max(max.y, max.y + d.y), Math.Max(max.z, max.z + d.z));
        }
    }

    public class BoxCollider : Collider { }
    /// <summary>
    /// A capsule collider is tested here as the same axis-aligned box as a box collider, unlike
    /// Unity, which uses its capsule shape and turns colliders with their transform's rotation.
    /// </summary>
    public class CapsuleCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Live() => GameObject.FindObjects<Collider>().Where(c => c.enabled).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var d = direction.normalized;
            if (d.sqrMagnitude == 0) return false;
            float best = maxDistance;
            foreach (var c in Live())
            {
                c.Box(out var min, out var max);
                float enter = 0, exit = float.MaxValue;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    float o = Axis(origin, i), v = Axis(d, i), lo = Axis(min, i), hi = Axis(max, i);
                    inside &= o > lo && o < hi;
                    if (Math.Abs(v) < 1e-7f)
                    {
                        if (o < lo || o > hi) exit = -1;
                        continue;
                    }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (inside || enter > exit || enter > best) continue;
                best = enter;
                hitInfo = new RaycastHit { collider = c, distance = enter, point = origin + d * enter };
            }
            return hitInfo.collider != null;
        }

        static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        // Moves rigidbodies, then sends OnTriggerEnter for each pair that has just begun to overlap.
        // A moving body is tested over the whole box it swept this step, so a fast one cannot skip a hero.
        internal static void Step()
        {
            // Rigidbodies here move only by their velocity, with no gravity, unlike Unity, where
            // gravity applies by default.
            foreach (var rb in GameObject.FindObjects<Rigidbody>())
            {
                foreach (var c in rb.GetComponents<Collider>()) { c.sweepFrom = rb.transform.position; c.swept = true; }
                rb.transform.position += rb.velocity * Time.deltaTime;
            }
            var all = Live();
            var now = new HashSet<(Collider, Collider)>();
            // Trigger pairs here need no Rigidbody on either collider, unlike Unity. Only
            // OnTriggerEnter is sent, never Stay or Exit.
            foreach (var t in all.Where(c => c.isTrigger))
            {
                t.Box(out var a0, out var a1);
                foreach (var o in all)
                {
                    if (o.gameObject == t.gameObject || (o.isTrigger && o.id < t.id)) continue;
                    o.Box(out var b0, out var b1);
                    if (!(a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z)) continue;
                    now.Add((t, o));
                    if (touching.Contains((t, o))) continue;
                    foreach (var b in t.GetComponents<MonoBehaviour>()) Host.Send(b, "OnTriggerEnter", o);
                    foreach (var b in o.GetComponents<MonoBehaviour>()) Host.Send(b, "OnTriggerEnter", t);
                }
            }
            foreach (var c in all) c.swept = false;
            touching = now;
        }

        internal static void Clear() => touching.Clear();
    }
}
