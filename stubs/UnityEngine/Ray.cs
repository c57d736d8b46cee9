// Stands in for the Unity engine: UnityEngine.Ray and UnityEngine.RaycastHit.
namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 _direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; _direction = direction.normalized; }

        public Vector3 origin { get; set; }
        public Vector3 direction { get { return _direction; } set { _direction = value.normalized; } }
        public Vector3 GetPoint(float distance) { return origin + _direction * distance; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        /// <summary>
        /// Always the collider's transform, whereas Unity gives the rigidbody's transform when the
        /// collider has one.
        /// </summary>
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }
}
