// Stand-in for the Unity engine: 2D physics values, with no simulation; the linecast is real.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CollisionDetectionMode2D { Discrete, Continuous }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float mass = 1f;
        public float gravityScale = 1f;
        public CollisionDetectionMode2D collisionDetectionMode;
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class EdgeCollider2D : Collider2D
    {
        Vector2[] edgePoints = new Vector2[0];

        public Vector2[] points { get { return (Vector2[])edgePoints.Clone(); } set { edgePoints = (Vector2[])value.Clone(); } }

        public int pointCount { get { return edgePoints.Length; } }
    }

    public class PolygonCollider2D : Collider2D
    {
        Vector2[] pathPoints = new Vector2[0];

        public Vector2[] points { get { return (Vector2[])pathPoints.Clone(); } set { pathPoints = (Vector2[])value.Clone(); } }

        public int GetTotalPointCount() { return pathPoints.Length; }
    }

    public class Collision2D
    {
        public readonly GameObject gameObject;
        public readonly Rigidbody2D rigidbody;

        internal Collision2D(GameObject other)
        {
            gameObject = other;
            rigidbody = other.GetComponent<Rigidbody2D>();
        }
    }

    public class SpringJoint2D : Behaviour
    {
        public float dampingRatio;
        public float distance = 1f;
        public Rigidbody2D connectedBody;
        public float frequency = 1f;
        public Vector2 anchor;
        public Vector2 connectedAnchor;
        public float breakForce = float.PositiveInfinity;
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
    }

    public static class LayerMask
    {
        /// <summary>
        /// Unity's built-in layers, then the project's own from layer 8.
        /// </summary>
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "BreakDraw" };

        public static int NameToLayer(string name) { return Array.IndexOf(layers, name); }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The segment against the edges of active polygon and edge colliders on the masked layers,
        /// nearest hit first.
        /// </summary>
        public static int LinecastNonAlloc(Vector2 start, Vector2 end, RaycastHit2D[] results, int layerMask)
        {
            var hits = new List<float>();
            foreach (var go in Engine.objects.Where(go => go.activeInHierarchy && (layerMask & 1 << go.layer) != 0))
            {
                Vector2 origin = go.transform.position;
                // Only polygon and edge colliders give points here, so circle colliders are never
                // hit, unlike Unity, whose linecast hits any enabled 2D collider.
                foreach (var c in go.components.OfType<Collider2D>().Where(c => c.enabled))
                {
                    var polygon = c as PolygonCollider2D;
                    var edge = c as EdgeCollider2D;
                    var pts = polygon != null ? polygon.points : edge != null ? edge.points : new Vector2[0];
                    int count = polygon != null ? pts.Length : pts.Length - 1;
                    for (int i = 0; i < count; i++)
                    {
                        float t;
                        // Each crossed edge adds its own hit, so a segment through a polygon
                        // reports both entry and exit, where Unity reports at most one hit per
                        // collider.
                        if (Cross(start, end, origin + pts[i], origin + pts[(i + 1) % pts.Length], out t)) hits.Add(t);
                    }
                }
            }
            hits.Sort();
            int n = Math.Min(hits.Count, results.Length);
            for (int i = 0; i < n; i++) results[i].point = start + (end - start) * hits[i];
            return n;
        }

        static bool Cross(Vector2 p, Vector2 p2, Vector2 q, Vector2 q2, out float t)
        {
            Vector2 r = p2 - p, s = q2 - q, qp = q - p;
            float d = r.x * s.y - r.y * s.x;
            t = (qp.x * s.y - qp.y * s.x) / d;
            float u = (qp.x * r.y - qp.y * r.x) / d;
            return d != 0 && t >= 0 && t <= 1 && u >= 0 && u <= 1;
        }
    }
}
