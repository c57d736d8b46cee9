// Stands in for the Unity engine: UnityEngine.Mesh. It keeps the arrays; as in Unity, the getters return copies.
namespace UnityEngine
{
    public class Mesh : Object
    {
        private Vector3[] _vertices = new Vector3[0];
        private Vector2[] _uv = new Vector2[0], _uv2 = new Vector2[0];
        private Color[] _colors = new Color[0];
        private int[] _triangles = new int[0];

        public Vector3[] vertices { get { return (Vector3[])_vertices.Clone(); } set { _vertices = (Vector3[])value.Clone(); } }
        /// <summary>
        /// Unity rejects a uv or uv2 array sized differently from vertices; any length is kept
        /// here.
        /// </summary>
        public Vector2[] uv { get { return (Vector2[])_uv.Clone(); } set { _uv = (Vector2[])value.Clone(); } }
        public Vector2[] uv2 { get { return (Vector2[])_uv2.Clone(); } set { _uv2 = (Vector2[])value.Clone(); } }
        public Color[] colors { get { return (Color[])_colors.Clone(); } set { _colors = (Color[])value.Clone(); } }
        /// <summary>
        /// Unlike Unity, assigning triangles neither checks indices against the vertex count nor
        /// recalculates bounds.
        /// </summary>
        public int[] triangles { get { return (int[])_triangles.Clone(); } set { _triangles = (int[])value.Clone(); } }
        public int vertexCount { get { return _vertices.Length; } }
        public Bounds bounds { get; set; }

        public void Clear()
        {
            _vertices = new Vector3[0];
            _uv = _uv2 = new Vector2[0];
            _colors = new Color[0];
            _triangles = new int[0];
        }

        public void RecalculateBounds()
        {
            if (_vertices.Length == 0) { bounds = new Bounds(); return; }
            Vector3 lo = _vertices[0], hi = lo;
            foreach (Vector3 v in _vertices)
            {
                lo = new Vector3(Mathf.Min(lo.x, v.x), Mathf.Min(lo.y, v.y), Mathf.Min(lo.z, v.z));
                hi = new Vector3(Mathf.Max(hi.x, v.x), Mathf.Max(hi.y, v.y), Mathf.Max(hi.z, v.z));
            }
            bounds = new Bounds((lo + hi) * 0.5f, hi - lo);
        }
    }
}
