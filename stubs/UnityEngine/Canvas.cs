// Stands in for the Unity engine: UnityEngine.Canvas. As in Unity, its GameObject gets a RectTransform.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        internal override void Added() { gameObject.MakeRect(); }
    }
}
