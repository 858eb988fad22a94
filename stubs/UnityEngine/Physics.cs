// Stand-in for Unity's Physics (the engine can't be had here): RaycastAll against box colliders taken as axis-aligned boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each enabled box on an active object is tested as an axis-aligned box scaled by the product
    /// of local scales, so rotation is ignored, unlike Unity's oriented colliders.
    /// </summary>
    public sealed class Physics
    {
        // Active, enabled boxes on a layer in the mask, nearest first; a ray starting inside a box does not hit it.
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (GameObject go in Host.s_objects)
            {
                if (go.m_destroyed || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component c in go.m_components)
                {
                    BoxCollider box = c as BoxCollider;
                    if (box == null || !box.enabled) continue;
                    Vector3 s = go.transform.lossyScale;
                    Vector3 centre = go.transform.position + Mul(box.center, s);
                    Vector3 half = Mul(box.size, s) * 0.5f;
                    float t;
                    int axis;
                    if (Hit(ray, centre, half, out t, out axis) && t <= distance)
                    {
                        float[] n = new float[3];
                        n[axis] = Get(ray.direction, axis) > 0 ? -1f : 1f;
                        var hit = new RaycastHit();
                        hit.point = ray.GetPoint(t);
                        hit.normal = new Vector3(n[0], n[1], n[2]);
                        hit.distance = t;
                        hit.collider = box;
                        hits.Add(hit);
                    }
                }
            }
            // Unity's RaycastAll returns hits in no guaranteed order, while this stub sorts them
            // by distance.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        static bool Hit(Ray ray, Vector3 centre, Vector3 half, out float tNear, out int axis)
        {
            tNear = float.NegativeInfinity;
            float tFar = float.PositiveInfinity;
            axis = 0;
            for (int i = 0; i < 3; i++)
            {
                float o = Get(ray.origin, i), d = Get(ray.direction, i);
                float lo = Get(centre, i) - Math.Abs(Get(half, i)), hi = Get(centre, i) + Math.Abs(Get(half, i));
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (Math.Min(t1, t2) > tNear) { tNear = Math.Min(t1, t2); axis = i; }
                tFar = Math.Min(tFar, Math.Max(t1, t2));
            }
            return tNear <= tFar && tNear >= 0;
        }

        static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
    }
}
