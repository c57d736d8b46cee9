// Stands in for the Unity engine: UnityEngine.Texture2D. It keeps the bytes it was loaded with; created empty it is a blank placeholder.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        private byte[] _data;

        public Texture2D(int width, int height) { _width = width; _height = height; }

        // Keeps the bytes and takes the size from a PNG or JPEG header; false when neither is found.
        public bool LoadImage(byte[] data)
        {
            _data = data;
            if (data == null) return false;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                _width = bigEndian16(data, 16) << 16 | bigEndian16(data, 18);
                _height = bigEndian16(data, 20) << 16 | bigEndian16(data, 22);
                return true;
            }
            for (int i = 2; data.Length > 1 && data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length && data[i] == 0xFF; i += 2 + bigEndian16(data, i + 2))
            {
                int m = data[i + 1];
                if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                {
                    _height = bigEndian16(data, i + 5);
                    _width = bigEndian16(data, i + 7);
                    return true;
                }
            }
            return false;
        }

        // The bytes it was loaded with (empty for a blank texture).
        public byte[] EncodeToPNG() { return _data ?? new byte[0]; }

        static int bigEndian16(byte[] d, int i) { return d[i] << 8 | d[i + 1]; }
    }
}
