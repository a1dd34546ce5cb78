// Stand-in for the Unity engine's physics and camera, written from what the game's scripts call:
// axis-aligned box colliders, raycasts, trigger enter/exit, and a camera looking straight down.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    /// <summary>The box follows its object's position and scale and stays axis-aligned.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal Vector3 min => world_center - half;
        internal Vector3 max => world_center + half;
        Vector3 world_center => transform.position + transform.rotation * Vector3.Scale(scale, center);
        Vector3 half { get { var s = Vector3.Scale(scale, size) / 2; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }

        Vector3 scale
        {
            get
            {
                var s = Vector3.one;
                for (var t = transform; t != null; t = t.parent)
                {
                    s = Vector3.Scale(s, t.localScale);
                }
                return s;
            }
        }

        internal bool contains(Vector3 p) => p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;

        internal bool overlaps(BoxCollider o) =>
            min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y && min.z < o.max.z && o.min.z < max.z;

        /// <summary>Distance along the ray to the box's surface, or null when the ray misses it.</summary>
        internal float? entry(Ray ray)
        {
            double near = 0, far = double.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                    {
                        return null;
                    }
                    continue;
                }
                double a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return near <= far ? (float)near : (float?)null;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        /// <summary>The nearest enabled collider of an active scene object along the ray, skipping one that holds the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = hits(new Ray(origin, direction), maxDistance).FirstOrDefault();
            return hitInfo.transform != null;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);

        internal static List<RaycastHit> hits(Ray ray, float maxDistance)
        {
            var found = new List<RaycastHit>();
            foreach (var box in colliders())
            {
                float? d = box.contains(ray.origin) ? null : box.entry(ray);
                if (d.HasValue && d.Value <= maxDistance)
                {
                    found.Add(new RaycastHit { transform = box.transform, point = ray.origin + ray.direction * d.Value, distance = d.Value });
                }
            }
            return found.OrderBy(h => h.distance).ToList();
        }

        static List<BoxCollider> colliders() => Engine.active_components().OfType<BoxCollider>().Where(b => b.enabled).ToList();

        internal static void reset() => touching.Clear();

        /// <summary>Overlapping boxes where one is a trigger enter; a pair that stops overlapping leaves. A pair whose collider is disabled, deactivated or destroyed is dropped with no exit, and enters again when it comes back overlapping.</summary>
        internal static void step_triggers()
        {
            var boxes = colliders();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var a = boxes[i];
                    var b = boxes[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.overlaps(b))
                    {
                        now.Add(touching.Contains((b, a)) ? (b, a) : (a, b));
                    }
                }
            }
            var live = new HashSet<BoxCollider>(boxes);
            foreach (var pair in touching.Where(p => !now.Contains(p) && live.Contains(p.Item1) && live.Contains(p.Item2)).ToList())
            {
                send(pair, "OnTriggerExit");
            }
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
            {
                send(pair, "OnTriggerEnter");
            }
            touching = now;
        }

        static void send((BoxCollider a, BoxCollider b) pair, string message)
        {
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                if (!self.destroyed)
                {
                    foreach (var script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    {
                        Engine.message(script, message, other);
                    }
                }
            }
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera of the scene's objects tagged "MainCamera".</summary>
        public static Camera main => Engine.active_components().OfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        /// <summary>The camera looks straight down: a screen point (x, y) is the ground point (x, y) seen from above.</summary>
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(new Vector3(pos.x, transform.position.y, pos.y), Vector3.down);

        internal static Ray tap_ray(Vector3 pos) => main != null ? main.ScreenPointToRay(pos) : new Ray(new Vector3(pos.x, 1000, pos.y), Vector3.down);
    }
}
