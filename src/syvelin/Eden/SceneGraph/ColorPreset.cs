using System;
using System.Globalization;

namespace syvelin.Eden.SceneGraph
{
    // One of the scene's colour presets; its value is the colour as a 32-bit number.
    public class ColorPreset : Base
    {
        public uint value { get { return Convert.ToUInt32(_value, CultureInfo.InvariantCulture); } }
    }
}
