// Stands in for the Unity engine's UI: UnityEngine.UI.CanvasScaler (nothing is scaled).
namespace UnityEngine.UI
{
    public class CanvasScaler : Behaviour { }
}
