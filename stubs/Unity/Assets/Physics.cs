// Stand-in for the Unity engine: colliders, raycasts and trigger events (plain .NET replacement, members the
// project calls). Raycasts test boxes and mesh triangles exactly; triggers fire when world bounds overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
    }

    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        protected abstract Bounds LocalBounds { get; }
        public Bounds bounds => WorldBounds(LocalBounds, transform.localToWorldMatrix);
        internal static Bounds WorldBounds(Bounds b, Matrix4x4 m)
        {
            Vector3 c = m.MultiplyPoint3x4(b.center), e = b.extents, r = Vector3.zero;
            for (int i = 0; i < 3; i++) r[i] = Math.Abs(m[i, 0]) * e.x + Math.Abs(m[i, 1]) * e.y + Math.Abs(m[i, 2]) * e.z;
            return new Bounds(c, r * 2f);
        }
        // Tests the ray in the collider's local space; hit point, normal and distance come back in world space.
        protected abstract bool LocalRaycast(Vector3 o, Vector3 d, out float t, out Vector3 normal);
        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            Matrix4x4 m = transform.localToWorldMatrix, inv = m.inverse;
            if (!LocalRaycast(inv.MultiplyPoint3x4(ray.origin), inv.MultiplyVector(ray.direction), out float t, out Vector3 n)) return false;
            Vector3 p = m.MultiplyPoint3x4(inv.MultiplyPoint3x4(ray.origin) + inv.MultiplyVector(ray.direction) * t);
            float dist = Vector3.Distance(ray.origin, p);
            if (dist > maxDistance) return false;
            Vector3 wn = inv.transpose.MultiplyVector(n).normalized;
            if (Vector3.Dot(wn, ray.direction) > 0) wn = -wn;
            hit = new RaycastHit { point = p, normal = wn, distance = dist, collider = this };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        protected override Bounds LocalBounds => new Bounds(center, size);
        protected override bool LocalRaycast(Vector3 o, Vector3 d, out float t, out Vector3 normal)
        {
            normal = Vector3.zero; var b = LocalBounds;
            if (!b.IntersectRay(new Ray(o, d), out float s)) { t = 0; return false; }
            t = s / d.magnitude; Vector3 p = o + d * t, q = p - b.center; int axis = 0; float best = -1;
            for (int i = 0; i < 3; i++) { float e = b.extents[i] == 0 ? 0 : Math.Abs(q[i]) / b.extents[i]; if (e > best) { best = e; axis = i; } }
            normal[axis] = Math.Sign(q[axis]) == 0 ? 1 : Math.Sign(q[axis]);
            return true;
        }
    }

    public class MeshCollider : Collider
    {
        Mesh mesh;
        public Mesh sharedMesh { get => mesh ?? (mesh = GetComponent<MeshFilter>()?.sharedMesh); set => mesh = value; }
        protected override Bounds LocalBounds => sharedMesh == null ? new Bounds(Vector3.zero, Vector3.zero) : sharedMesh.bounds;
        // Möller-Trumbore against every triangle (both faces), keeping the nearest hit.
        protected override bool LocalRaycast(Vector3 o, Vector3 d, out float t, out Vector3 normal)
        {
            // Back faces count as hits here, unlike Unity, where raycasts by default do not hit
            // back faces of mesh colliders.
            t = float.MaxValue; normal = Vector3.zero; var m = sharedMesh; if (m == null) return false;
            Vector3[] v = m.vertices; int[] tri = m.triangles; bool hit = false;
            for (int i = 0; i + 2 < tri.Length; i += 3)
            {
                Vector3 a = v[tri[i]], e1 = v[tri[i + 1]] - a, e2 = v[tri[i + 2]] - a, p = Vector3.Cross(d, e2);
                float det = Vector3.Dot(e1, p); if (Math.Abs(det) < 1e-12f) continue;
                Vector3 s = o - a; float u = Vector3.Dot(s, p) / det; if (u < 0 || u > 1) continue;
                Vector3 q = Vector3.Cross(s, e1); float w = Vector3.Dot(d, q) / det; if (w < 0 || u + w > 1) continue;
                float k = Vector3.Dot(e2, q) / det;
                if (k >= 0 && k < t) { t = k; normal = Vector3.Cross(e1, e2); hit = true; }
            }
            return hit;
        }
    }

    public static class Physics
    {
        static List<Collider> Live() => Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
        public static bool Raycast(Ray ray) => Raycast(ray, out _, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default; bool any = false;
            foreach (var c in Live())
                if (c.Raycast(ray, out RaycastHit h, maxDistance) && (!any || h.distance < hitInfo.distance)) { hitInfo = h; any = true; }
            return any;
        }

        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        /// <summary>One physics step: sends OnTriggerEnter / OnTriggerExit (with the other collider) to both objects of
        /// each pair, one of them a trigger, whose world bounds begin or stop overlapping. The frame driver calls it.</summary>
        public static void Simulate(float step)
        {
            // step is ignored and no OnTriggerStay is sent, whereas Unity sends it on every step
            // while a pair keeps overlapping.
            var live = Live(); var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    // Overlap is tested on axis-aligned world bounds rather than collider shapes,
                    // and no Rigidbody is needed, unlike Unity, which requires one on at least one
                    // of the pair.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.bounds.Intersects(b.bounds)) now.Add((a, b));
                }
            foreach (var p in now) if (!touching.Contains(p)) Send(p, "OnTriggerEnter");
            foreach (var p in touching) if (!now.Contains(p) && p.Item1 != null && p.Item2 != null) Send(p, "OnTriggerExit");
            touching.Clear(); touching.UnionWith(now);
        }
        static void Send((Collider a, Collider b) p, string msg)
        {
            if (p.a != null && p.b != null) p.a.gameObject.SendMessage(msg, p.b, SendMessageOptions.DontRequireReceiver);
            if (p.a != null && p.b != null) p.b.gameObject.SendMessage(msg, p.a, SendMessageOptions.DontRequireReceiver);
        }
    }
}
