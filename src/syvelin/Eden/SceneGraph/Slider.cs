/*
 * Exposes a slider node's value parsed as an invariant-culture float.
 */
using System;
using System.Globalization;

namespace syvelin.Eden.SceneGraph
{
    public class Slider : Base
    {
        public float value { get { return Convert.ToSingle(_value, CultureInfo.InvariantCulture); } }
    }
}
