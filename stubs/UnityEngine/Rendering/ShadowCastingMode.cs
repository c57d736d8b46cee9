// Stands in for the Unity engine: UnityEngine.Rendering.ShadowCastingMode and ReflectionProbeUsage.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }

    public enum ReflectionProbeUsage { Off, BlendProbes, BlendProbesAndSkybox, Simple }
}
