// Stands in for the Unity engine: UnityEngine.BoxCollider, an axis-aligned box (rotation is ignored).
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        // Slab test against the world box: transform's world position + center, size scaled by the world scale.
        // A ray that starts inside the box does not hit it, as in Unity.
        internal override float Hit(Ray ray)
        {
            Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(s, center), h = Vector3.Scale(s, size) * 0.5f;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] mid = { c.x, c.y, c.z }, half = { Mathf.Abs(h.x), Mathf.Abs(h.y), Mathf.Abs(h.z) };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float lo = mid[i] - half[i], hi = mid[i] + half[i];
                if (d[i] == 0f) { if (o[i] < lo || o[i] > hi) return -1f; continue; }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            return near <= far && near >= 0f ? near : -1f;
        }
    }
}
