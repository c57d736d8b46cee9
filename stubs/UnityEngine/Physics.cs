// Stands in for the Unity engine: UnityEngine.Physics, ray casts against the enabled colliders of active GameObjects.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        internal static readonly List<Collider> _colliders = new List<Collider>();

        // Hits the nearest collider the ray enters within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = new RaycastHit();
            foreach (Collider c in _colliders)
            {
                if (c._destroyed || !c.enabled || !c.gameObject.activeInHierarchy) continue;
                float t = c.Hit(ray);
                if (t >= 0f && t <= maxDistance && (hitInfo.collider == null || t < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t) };
            }
            return hitInfo.collider != null;
        }
    }
}
