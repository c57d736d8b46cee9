// Stands in for the Unity engine: UnityEngine.Renderer and UnityEngine.MeshRenderer (nothing is drawn).
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material _material;
        private bool _own;

        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get { return _material; } set { _material = value; _own = false; } }
        // As in Unity, the first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get { if (_material != null && !_own) { _material = new Material(_material); _own = true; } return _material; }
            set { sharedMaterial = value; }
        }
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public bool useLightProbes { get; set; } = true;
        public ReflectionProbeUsage reflectionProbeUsage { get; set; } = ReflectionProbeUsage.BlendProbes;
    }

    public class MeshRenderer : Renderer { }
}
