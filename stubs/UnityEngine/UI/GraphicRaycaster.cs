// Stands in for the Unity engine's UI: UnityEngine.UI.GraphicRaycaster (UI graphics are not hit).
namespace UnityEngine.UI
{
    public class GraphicRaycaster : Behaviour { }
}
