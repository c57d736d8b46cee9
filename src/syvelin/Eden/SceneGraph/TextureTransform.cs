namespace syvelin.Eden.SceneGraph
{
    // The part of an icon's texture to show: size and offset as fractions of the texture.
    public class TextureTransform
    {
        private float[] _size, _offset;
        public float[] size { get { return _size; } }
        public float[] offset { get { return _offset; } }

        public TextureTransform(float[] size, float[] offset) { _size = size; _offset = offset; }
    }
}
