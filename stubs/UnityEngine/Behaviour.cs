// Stands in for the Unity engine: UnityEngine.Behaviour, a component that can be enabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }
}
