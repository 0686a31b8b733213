// Stand-in for the Unity engine (not the engine): the orthographic camera and picking in the x-y plane.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => EngineLoop.ActiveObjects().Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        // The same mapping as an orthographic camera's: the screen spans 2 * orthographicSize in height.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float h = orthographicSize * 2, w = h * Screen.width / Screen.height;
            Vector3 p = transform.position + new Vector3((pos.x / Screen.width - 0.5f) * w, (pos.y / Screen.height - 0.5f) * h, 0);
            return new Ray(p, new Vector3(0, 0, 1));
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        // The distance along the ray to where it meets the collider, or null where it misses.
        internal abstract float? Hit(Ray ray);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public Vector3 center;

        internal override float? Hit(Ray ray)
        {
            Vector3 c = transform.position + center, s = transform.localScale;
            bool inside = Math.Abs(ray.origin.x - c.x) <= size.x * s.x / 2 && Math.Abs(ray.origin.y - c.y) <= size.y * s.y / 2;
            return inside ? c.z - size.z * s.z / 2 - ray.origin.z : null;
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;

        // A hit is within half the line's width of the polyline.
        internal override float? Hit(Ray ray)
        {
            if (sharedMesh == null) return null;
            var v = sharedMesh.vertices;
            for (int i = 0; i + 1 < v.Length; i++)
            {
                if (Distance(ray.origin, v[i], v[i + 1]) <= sharedMesh.width / 2) return v[i].z - ray.origin.z;
            }
            return null;
        }

        private static double Distance(Vector3 p, Vector3 a, Vector3 b)
        {
            double dx = b.x - a.x, dy = b.y - a.y, len = dx * dx + dy * dy;
            double t = len == 0 ? 0 : Math.Clamp(((p.x - a.x) * dx + (p.y - a.y) * dy) / len, 0, 1);
            double ex = a.x + t * dx - p.x, ey = a.y + t * dy - p.y;
            return Math.Sqrt(ex * ex + ey * ey);
        }
    }

    public static class Physics
    {
        // The enabled colliders of live, active objects under the ray's point, nearest first.
        public static RaycastHit[] RaycastAll(Ray ray)
        {
            var hits = new List<RaycastHit>();
            foreach (var g in EngineLoop.ActiveObjects())
            {
                foreach (var c in g.components.OfType<Collider>().Where(c => c.enabled))
                {
                    float? d = c.Hit(ray);
                    if (d != null) hits.Add(new RaycastHit { collider = c, distance = d.Value });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }
}
