// Stands in for the Unity engine: UnityEngine.MeshFilter.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        private Mesh _mesh;

        // As in Unity, a new mesh is made when none is assigned.
        public Mesh mesh { get { return _mesh ?? (_mesh = new Mesh()); } set { _mesh = value; } }
    }
}
