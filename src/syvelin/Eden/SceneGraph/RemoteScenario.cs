using System;
using System.Globalization;

namespace syvelin.Eden.SceneGraph
{
    // A scenario run on a remote server when it is set to 1.
    public class RemoteScenario : Base
    {
        public int value { get { return Convert.ToInt32(_value, CultureInfo.InvariantCulture); } }
    }
}
