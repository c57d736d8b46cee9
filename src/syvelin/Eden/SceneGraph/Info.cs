/*
 * Exposes a node's value as text, with an empty string for a missing value.
 */
using System;
using System.Globalization;

namespace syvelin.Eden.SceneGraph
{
    public class Info : Base
    {
        public string value { get { return Convert.ToString(_value ?? "", CultureInfo.InvariantCulture); } }
    }
}
