using System;
using System.Globalization;

namespace syvelin.Eden.SceneGraph
{
    // A colour light; its value is the colour as a 32-bit number.
    public class RGBLight : Base
    {
        public uint value { get { return Convert.ToUInt32(_value, CultureInfo.InvariantCulture); } }
    }
}
