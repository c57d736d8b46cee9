using System;
using System.Globalization;

namespace syvelin.Eden.SceneGraph
{
    // A lock, closed (0) or open (1): a row with a closed and an open icon.
    public class Lock : Base
    {
        public int value { get { return Convert.ToInt32(_value, CultureInfo.InvariantCulture); } }
    }
}
