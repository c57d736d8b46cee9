using System;
using System.Globalization;

namespace syvelin.Eden.SceneGraph
{
    // A scenario the server runs when it is set to 1.
    public class Scenario : Base
    {
        public int value { get { return Convert.ToInt32(_value, CultureInfo.InvariantCulture); } }
    }
}
