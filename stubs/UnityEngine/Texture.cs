// Stands in for the Unity engine: UnityEngine.Texture and the texture kinds the app names (no pixels are drawn).
namespace UnityEngine
{
    public class Texture : Object
    {
        internal int _width, _height;

        public int width { get { return _width; } }
        public int height { get { return _height; } }
    }

    public class WebCamTexture : Texture { }

    public class RenderTexture : Texture { }
}
