namespace syvelin.Eden.SceneGraph
{
    // An image of the scene: its id and its bytes.
    public class ImageData
    {
        private string _id;
        private byte[] _data;
        public string id { get { return _id; } }
        public byte[] data { get { return _data; } }

        public ImageData(string id, byte[] data) { _id = id; _data = data; }
    }
}
