using System;
using System.Globalization;

namespace syvelin.Eden.SceneGraph
{
    // A button that is 1 while pressed and 0 when released.
    public class Pulse : Base
    {
        public int value { get { return Convert.ToInt32(_value, CultureInfo.InvariantCulture); } }
    }
}
