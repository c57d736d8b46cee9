/*
 * Exposes a switch node's value parsed as an invariant-culture integer.
 */
using System;
using System.Globalization;

namespace syvelin.Eden.SceneGraph
{
    public class Switch : Base
    {
        public int value { get { return Convert.ToInt32(_value, CultureInfo.InvariantCulture); } }
    }
}
