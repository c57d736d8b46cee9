// Stands in for the Unity engine: UnityEngine.Collider, the colliders Physics.Raycast can hit.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        internal override void Added() { Physics._colliders.Add(this); }
        internal override void Removed() { Physics._colliders.Remove(this); }

        // Distance along the ray to where it enters this collider, or -1.
        internal virtual float Hit(Ray ray) { return -1f; }
    }
}
