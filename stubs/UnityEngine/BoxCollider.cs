// Stands in for the Unity engine: UnityEngine.BoxCollider, a box turned with its transform's rotation.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        // Slab test in the box's turned frame: transform's world position + center, size scaled by the world scale.
        // A ray that starts inside the box does not hit it, as in Unity.
        internal override float Hit(Ray ray)
        {
            Quaternion q = Quaternion.Inverse(transform.rotation);
            Vector3 s = transform.lossyScale, c = Vector3.Scale(s, center), h = Vector3.Scale(s, size) * 0.5f;
            Vector3 ro = q * (ray.origin - transform.position), rd = q * ray.direction;
            float[] o = { ro.x, ro.y, ro.z }, d = { rd.x, rd.y, rd.z };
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
