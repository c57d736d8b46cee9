// Stands in for the Unity engine: UnityEngine.Camera, always an orthographic camera looking along +z
// (its rotation is ignored); orthographicSize is half the screen height in world units.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        // z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float u = 2f * orthographicSize / Screen.height;
            return transform.position + new Vector3((p.x - Screen.width * 0.5f) * u, (p.y - Screen.height * 0.5f) * u, p.z);
        }

        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), Vector3.forward); }
    }
}
