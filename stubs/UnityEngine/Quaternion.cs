// Stands in for the Unity engine: UnityEngine.Quaternion.
namespace UnityEngine
{
    /// <summary>
    /// Rotation math as in Unity for unit quaternions, but unlike Unity's Quaternion it has no ==
    /// or != operator, and no Normalize, Dot or Angle.
    /// </summary>
    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        // Degrees; Unity's order: z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            float r = Mathf.PI / 360f;
            Quaternion qx = new Quaternion(Mathf.Sin(x * r), 0f, 0f, Mathf.Cos(x * r));
            Quaternion qy = new Quaternion(0f, Mathf.Sin(y * r), 0f, Mathf.Cos(y * r));
            Quaternion qz = new Quaternion(0f, 0f, Mathf.Sin(z * r), Mathf.Cos(z * r));
            return qy * qx * qz;
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        // Turns the point v by q.
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
    }
}
