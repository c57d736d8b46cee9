using System;
using System.Globalization;

namespace syvelin.Eden.SceneGraph
{
    // A seeker row: back (-1) and forward (1).
    public class Seeker : Base
    {
        public int value { get { return Convert.ToInt32(_value, CultureInfo.InvariantCulture); } }
    }
}
