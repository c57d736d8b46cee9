// Stands in for the Unity engine: UnityEngine.Rect.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Rect, it lacks xMin, yMin, center and size.
    /// </summary>
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public float xMax { get { return x + width; } }
        public float yMax { get { return y + height; } }
        public bool Contains(Vector2 p) { return p.x >= x && p.x < xMax && p.y >= y && p.y < yMax; }
    }
}
